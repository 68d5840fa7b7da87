/*
 * Shows the progress of an unload run by the shared Unloader. The constructor subscribes to the
 * Unloader's status, init-done, progress, done and error events, then builds either a
 * single-picture view or a thumbnail gallery from the "unload/ProgressPanel" option. Initialize
 * starts the Unloader, or goes straight to OnInitDone if it is already initialized; OnInitDone
 * sizes the progress bar and calls StartUnload. Each finished file flows through OnProgress and
 * AddNewImage into the chosen view, and in single mode thumbnails come back from GalleryAdder on
 * another thread and are marshalled to the GUI thread with BeginInvoke. OnDone fills the bar, sets
 * the static stopped flag and raises AllDoneHandler, and Dispose ends the unload and detaches
 * every handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using ZendaLin;
using IXVEVO.CUE.Unload;

namespace IXVEVO.CUE.DIA
{
	public class ProgressViewPanel : System.Windows.Forms.UserControl
	{
		#region Fields

		public delegate void AllDone();
		/// <summary>
		/// Backing delegate for the static AllDoneHandler event, shared by all instances.
		/// </summary>
		private static AllDone _allDone;
		public static bool stopped = false;

		protected Unloader unloader;
		private string progressPanelMode;
		/// <summary>
		/// Wired to OnThumbnailReady only in "Single" mode, but Dispose disposes it in every mode.
		/// </summary>
		private GalleryAdder galleryAdder = new GalleryAdder(400, 400);
		private GalleryPanel gallery;

		#region controls
		protected System.Windows.Forms.Label statusLabel;
		protected System.Windows.Forms.Panel panel1;
		protected System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label1;
		private PictureControl pictureControl1;
		#endregion

		/// <summary>
		/// Set only in "Single" mode and cleared in Dispose, so a null value tells OnThumbnailReady
		/// to drop late thumbnails.
		/// </summary>
		private System.Windows.Forms.MethodInvoker adder;
		private System.Windows.Forms.MethodInvoker ExitInvoker;
		/// <summary>
		/// Latest thumbnail path handed from the GalleryAdder thread to OnAddNextImage on the GUI
		/// thread.
		/// </summary>
		private string imageToAdd;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructors
		public ProgressViewPanel() 
		{
			Log.Append("ProgressViewPanel", "new ProgressViewPanel() -- Begin");

			InitializeComponent();
			DiaForm.Mode = DiaForm.FormMode.UNLOADING;

			// Unloader is a singleton, so these handlers must be removed in Dispose. The removals
			// there work because delegates with the same target and method compare equal.
			unloader = Unloader.Instance;
			unloader.HandleStatus += new Unloader.EventInitializing(OnStatus);
			unloader.HandleInitDone += new Unloader.EventOccurred(OnInitDone);
			unloader.HandleProgress += new Unloader.EventOccurred(OnProgress);
			unloader.HandleDone += new Unloader.EventOccurred(OnDone);
			unloader.HandleError += new Unloader.EventOccurred(OnError);

			// Virtual call: a derived override runs here, before the derived constructor body.
			CreateProgressPanel();

			ButtonPanel.ShowHelpButton(true);

			ExitInvoker = new MethodInvoker(OnExit);

			Log.Append("ProgressViewPanel", "new ProgressViewPanel() -- End");
		}
		#endregion

		#region Properties
		#endregion

		#region Public methods

		public void Initialize()
		{
			Log.Append("ProgressViewPanel", "Initialize()");
			// When the Unloader is already initialized, OnInitDone is called directly, and being
			// virtual its overrides run. Otherwise the HandleInitDone subscription is this class's
			// route to OnInitDone.
			if (!unloader.IsInitialized)
			{
				Log.Append("ProgressViewPanel", "unloader.Initialize()");
				unloader.Initialize();
			}
			else
				OnInitDone();
		}
		#endregion

		#region Events

		public static event AllDone AllDoneHandler
		{
			// Synchronized on a static accessor locks on the type, so concurrent subscribe and
			// unsubscribe calls don't lose updates to _allDone.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _allDone += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _allDone -= value; }
		}
		#endregion

		#region Event handlers
		private void OnError()
		{
			// A hidden panel ignores error events.
			if(!Visible)
				return;
			Log.Append("ProgressViewPanel", "Unload Error: " + unloader.ErrorString);

			MessageBox.Show(unloader.ErrorString, ZendaLin.Res.StrErrTitle);
			pictureControl1.Hide();
			progressBar1.Hide();

			// Exit is queued with BeginInvoke so it runs from the message loop after this handler
			// returns.
			BeginInvoke(ExitInvoker);
		}

		private void OnExit()
		{
			Log.Append("ProgressViewPanel", "OnExit");
			Application.Exit();
		}

		private void OnStatus(string message, bool alert)
		{
			Log.Append("ProgressViewPanel", "OnStatus(" + message + ")");
			statusLabel.Text = message;
		}

		private void OnProgress()
		{
			Log.Append("ProgressViewPanel", "OnProgress()");

			// The bar runs at 10 units per file. For example, file 3 at 45 % gives (3-1)*10 +
			// 45/10 = 24 of a 50 maximum for 5 files, with integer division dropping the
			// remainder.
			progressBar1.Value = 
				(unloader.CurrentFile - 1)*10 +
				unloader.Percent/10;

			Log.Append("ProgressViewPanel", "ProgressBar = " + (float)progressBar1.Value / 10);

			// Only a file reported at 100 % with a non-empty name is added to the view.
			if (unloader.Percent == 100 && unloader.FileName != "")
			{
				AddNewImage();
			}
		}

		private void OnDone()
		{
			Log.Append("ProgressViewPanel", "OnDone");

			OnStatus(Res.StrTransferred1(unloader.TotalFiles), false);
			progressBar1.Value = unloader.CurrentFile;
			// The final value is the full scale FilesFound*10, matching the Maximum set in
			// OnInitDone.
			progressBar1.Value = unloader.FilesFound*10;
			// Blocks the thread raising OnDone for a second before the bar is hidden.
			Thread.Sleep(1000);  // let the user see that progressBar = 100%
			progressBar1.Hide();
			stopped = true;

			if(_allDone != null)	// if there are any subscribers
				_allDone();
		}


		protected virtual void OnInitDone()
		{
			Log.Append("ProgressViewPanel", "OnInitDone");

			DateCheck.UpdateCandidateList();

			// If a command line is supplied here, then non-interactive mode is chosen.
			// Otherwise, assume Interactive mode.

			if (CommandLine.RunNonInteractive)
				Options.SetOption(DeviceSelection.CurrentDevice, "Interactive", 
					"false");
			else 
				Options.SetOption(DeviceSelection.CurrentDevice, "Interactive", 
					"true");

			int filesFound = unloader.FilesFound;
			OnStatus(Res.StrOnDevice(filesFound), false);
			// Ten units per file, the scale OnProgress and OnDone also use.
			progressBar1.Maximum = filesFound*10;

			// StartUnload comes last so the bar's Maximum is set before the first progress event.
			unloader.StartUnload();
		}
		#endregion

		#region implementation

		protected virtual void CreateProgressPanel()
		{
			Log.Append("ProgressViewPanel", "CreateProgressPanel() - begin");

			// Get mode from option file, defaulting to CopiesGallery
			// Single shows single images as they come in;
			// any other mode shows a gallery of the images

			progressPanelMode = Options.GetOption("unload", 
				"ProgressPanel", "CopiesGallery");

			// Any value other than "Single", including the default, builds a GalleryPanel.
			if (progressPanelMode == "Single") 
			{
				adder = new MethodInvoker(OnAddNextImage);
				galleryAdder.EventReadyHandler += 
					new GalleryAdder.EventReady(OnThumbnailReady);
				galleryAdder.UseOnlyLast = true;
				Controls.Add(pictureControl1);
			}
			else
			{
				gallery = new GalleryPanel();
				gallery.Dock = System.Windows.Forms.DockStyle.Fill;
				gallery.AutoScroll = true;
				gallery.DockPadding.All = 15;
				Controls.Add(gallery);
			}
			Controls.Add(panel1);

			Log.Append("ProgressViewPanel", "CreateProgressPanel() - end");
		}


		private void AddNewImage()
		{
			string pcPath = unloader.FileName;
			string cameraName = unloader.CameraName;
			// Records the PC path to camera name mapping before the image is shown; Rename later
			// updates this mapping when it moves a file.
			FileNameMapping.SetNameMapping(pcPath, cameraName);

			Log.Append("ProgressViewPanel", 
				string.Format("AddNewImage({0})", pcPath));

			OnStatus(
				string.Format(Res.StrTransferred2, unloader.CurrentFile) + 
				Res.StrTransferred1(unloader.TotalFiles), false);

			// progressPanelMode is also null when a derived CreateProgressPanel skips the base
			// one, which takes this gallery branch too.
			if (progressPanelMode != "Single") 
				AddToGallery(pcPath, cameraName);
			else
				galleryAdder.AddThumbnail(pcPath);

			Log.Append("ProgressViewPanel", 
				string.Format("AddNewImage({0}) done", pcPath));
		}

		// Here we execute in a separate thread

		private void OnThumbnailReady(string filePath)
		{
			Log.Append("ProgressViewPanel", "OnThumbnailReady " + filePath);

			if (adder == null)
				return;	// It's too late; we're probably exiting.

			// Each call overwrites this value, so if several thumbnails arrive before the GUI
			// thread runs the invoker, only the latest is shown.
			imageToAdd = filePath;
			// The action will run in the main GUI thread.
			BeginInvoke(adder);

			Log.Append("ProgressViewPanel", "OnThumbnailReady done");
		}

		// Add the image to the gallery.  It has to happen in GUI thread.

		private void OnAddNextImage()
		{
			Log.Append("ProgressViewPanel", "OnAddNextImage");

			if (imageToAdd == null)
				return;
			pictureControl1.IsCached = true;
			pictureControl1.Path = imageToAdd;

			Log.Append("ProgressViewPanel", "OnAddNextImage done");
		}

		protected virtual void AddToGallery(string pcName, string cameraName)
		{
			Log.Append("ProgressViewPanel", "AddToGallery()");
			// gallery exists only when CreateProgressPanel took its non-Single branch.
			gallery.AddThumbnail(pcName);

			Log.Append("ProgressViewPanel", "AddToGallery done");
		}

		#endregion

		#region Misc methods


		protected override void Dispose( bool disposing )
		{
			Log.Append("ProgressViewPanel",  "Dispose(" + disposing + ")" );
			if( disposing )
			{
				galleryAdder.Dispose();
				// Clearing adder makes OnThumbnailReady drop any thumbnail still arriving from
				// GalleryAdder after disposal.
				adder = null;
				unloader.EndUnload();
				unloader.HandleStatus -= new Unloader.EventInitializing(OnStatus);
				unloader.HandleInitDone -= new Unloader.EventOccurred(OnInitDone);
				unloader.HandleProgress -= new Unloader.EventOccurred(OnProgress);
				unloader.HandleDone -= new Unloader.EventOccurred(OnDone);
				unloader.HandleError -= new Unloader.EventOccurred(OnError);
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProgressViewPanel));
			statusLabel = new System.Windows.Forms.Label();
			panel1 = new System.Windows.Forms.Panel();
			progressBar1 = new System.Windows.Forms.ProgressBar();
			label1 = new System.Windows.Forms.Label();
			pictureControl1 = new ZendaLin.PictureControl();
			panel1.SuspendLayout();
			// 
			// statusLabel
			// 
			statusLabel.AccessibleDescription = resources.GetString("statusLabel.AccessibleDescription");
			statusLabel.AccessibleName = resources.GetString("statusLabel.AccessibleName");
			statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("statusLabel.Anchor")));
			statusLabel.AutoSize = ((bool)(resources.GetObject("statusLabel.AutoSize")));
			statusLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("statusLabel.Dock")));
			statusLabel.Enabled = ((bool)(resources.GetObject("statusLabel.Enabled")));
			statusLabel.Font = ((System.Drawing.Font)(resources.GetObject("statusLabel.Font")));
			statusLabel.Image = ((System.Drawing.Image)(resources.GetObject("statusLabel.Image")));
			statusLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("statusLabel.ImageAlign")));
			statusLabel.ImageIndex = ((int)(resources.GetObject("statusLabel.ImageIndex")));
			statusLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("statusLabel.ImeMode")));
			statusLabel.Location = ((System.Drawing.Point)(resources.GetObject("statusLabel.Location")));
			statusLabel.Name = "statusLabel";
			statusLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("statusLabel.RightToLeft")));
			statusLabel.Size = ((System.Drawing.Size)(resources.GetObject("statusLabel.Size")));
			statusLabel.TabIndex = ((int)(resources.GetObject("statusLabel.TabIndex")));
			statusLabel.Text = resources.GetString("statusLabel.Text");
			statusLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("statusLabel.TextAlign")));
			statusLabel.Visible = ((bool)(resources.GetObject("statusLabel.Visible")));
			// 
			// panel1
			// 
			panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
			panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
			panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
			panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
			panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
			panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
			panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			panel1.Controls.Add(progressBar1);
			panel1.Controls.Add(label1);
			panel1.Controls.Add(statusLabel);
			panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
			panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
			panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
			panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
			panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
			panel1.Name = "panel1";
			panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
			panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
			panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
			panel1.Text = resources.GetString("panel1.Text");
			panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
			// 
			// progressBar1
			// 
			progressBar1.AccessibleDescription = resources.GetString("progressBar1.AccessibleDescription");
			progressBar1.AccessibleName = resources.GetString("progressBar1.AccessibleName");
			progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("progressBar1.Anchor")));
			progressBar1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("progressBar1.BackgroundImage")));
			progressBar1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("progressBar1.Dock")));
			progressBar1.Enabled = ((bool)(resources.GetObject("progressBar1.Enabled")));
			progressBar1.Font = ((System.Drawing.Font)(resources.GetObject("progressBar1.Font")));
			progressBar1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("progressBar1.ImeMode")));
			progressBar1.Location = ((System.Drawing.Point)(resources.GetObject("progressBar1.Location")));
			progressBar1.Name = "progressBar1";
			progressBar1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("progressBar1.RightToLeft")));
			progressBar1.Size = ((System.Drawing.Size)(resources.GetObject("progressBar1.Size")));
			progressBar1.TabIndex = ((int)(resources.GetObject("progressBar1.TabIndex")));
			progressBar1.Text = resources.GetString("progressBar1.Text");
			progressBar1.Visible = ((bool)(resources.GetObject("progressBar1.Visible")));
			// 
			// label1
			// 
			label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			label1.AccessibleName = resources.GetString("label1.AccessibleName");
			label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			label1.Name = "label1";
			label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			label1.Text = resources.GetString("label1.Text");
			label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// pictureControl1
			// 
			pictureControl1.AccessibleDescription = resources.GetString("pictureControl1.AccessibleDescription");
			pictureControl1.AccessibleName = resources.GetString("pictureControl1.AccessibleName");
			pictureControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureControl1.Anchor")));
			pictureControl1.AutoScroll = ((bool)(resources.GetObject("pictureControl1.AutoScroll")));
			pictureControl1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pictureControl1.AutoScrollMargin")));
			pictureControl1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pictureControl1.AutoScrollMinSize")));
			pictureControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureControl1.BackgroundImage")));
			pictureControl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureControl1.Dock")));
			pictureControl1.DockPadding.All = 15;
			pictureControl1.Enabled = ((bool)(resources.GetObject("pictureControl1.Enabled")));
			pictureControl1.Font = ((System.Drawing.Font)(resources.GetObject("pictureControl1.Font")));
			pictureControl1.Image = null;
			pictureControl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureControl1.ImeMode")));
			pictureControl1.IsCached = false;
			pictureControl1.IsSelected = false;
			pictureControl1.Location = ((System.Drawing.Point)(resources.GetObject("pictureControl1.Location")));
			pictureControl1.Name = "pictureControl1";
			pictureControl1.Path = null;
			pictureControl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureControl1.RightToLeft")));
			pictureControl1.Size = ((System.Drawing.Size)(resources.GetObject("pictureControl1.Size")));
			pictureControl1.TabIndex = ((int)(resources.GetObject("pictureControl1.TabIndex")));
			pictureControl1.Visible = ((bool)(resources.GetObject("pictureControl1.Visible")));
			// 
			// ProgressViewPanel
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.GrayText;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ProgressViewPanel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			panel1.ResumeLayout(false);

		}
		#endregion
	}
}
