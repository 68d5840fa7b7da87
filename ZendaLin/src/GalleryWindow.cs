/*
 * A form that hosts a thumbnail gallery with a File menu for browsing to a folder or exiting, and
 * that doubles as an NUnit fixture. The constructor that takes a flag subscribes the form to the
 * selector's static click event, and Dispose removes that subscription. Automation starts a
 * background thread that only reaches the form through BeginInvoke: first it loads the test
 * images, and later it runs the selection checks and closes the form, which ends Application.Run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using NUnit.Framework;

namespace ZendaLin {
	/// <summary>
	/// Photo Thumbnail Gallery.  Provides a "gallery" window
	/// </summary>
	[TestFixture]
	public class GalleryWindow
		: System.Windows.Forms.Form
	{
		/// <summary>
		/// Docked to fill the client area, so it resizes with the form.
		/// </summary>
		private GallerySelector gallery;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;

		/// <summary>
		/// Created in Automate and handed to BeginInvoke from autoThread, so their bodies run on
		/// the UI thread.
		/// </summary>
		MethodInvoker closer;
		MethodInvoker adder;
		System.Threading.Thread autoThread;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set in Dispose before the thread is aborted, so AutoThread's catch shows no message box
		/// for the abort it causes.
		/// </summary>
		private bool canceling = false;

		public GalleryWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only this constructor subscribes OnSelected to the static selection event. The
		/// parameterless one used by NUnit does not. Dispose unsubscribes it.
		/// </summary>
		public GalleryWindow (bool automation) {
			InitializeComponent();
			// The event is static, so this window receives clicks from every GallerySelector
			// instance until Dispose removes the handler.
			GallerySelector.SelectionHandler += new GallerySelector.Selection(OnSelected);
			if (automation) Automate();
		}

		/// <summary>
		/// Flips the clicked thumbnail's selection and puts its path in the title bar.
		/// </summary>
		private void OnSelected (PictureControl thumbnail) {
			thumbnail.ToggleSelection();
			this.Text = thumbnail.Path;
		}

		private void BrowseToDirectory (object sender, System.EventArgs e) {
			string prompt = Res.StrSelectDirectory;
			string currentPath = @"C:\";
			// Whatever the dialog leaves in SelectedPath is opened, including the starting path
			// when the user cancels.
			gallery.OpenDirectory (
				PathPrompt.PromptForDirectory(
					prompt, currentPath
				)
			);
		}

		private void Exit (object sender, System.EventArgs e) {
			Application.Exit();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				canceling = true;
				// A new delegate with the same target and method compares equal, so this removes
				// the handler added in the constructor.
				GallerySelector.SelectionHandler -= new GallerySelector.Selection(OnSelected);
				if (autoThread != null && autoThread.IsAlive)
					autoThread.Abort();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gallery = new ZendaLin.GallerySelector();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// gallery
			// 
			this.gallery.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gallery.Location = new System.Drawing.Point(0, 0);
			this.gallery.Name = "gallery";
			this.gallery.Size = new System.Drawing.Size(480, 310);
			this.gallery.TabIndex = 0;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem2,
																					  this.menuItem3});
			this.menuItem1.Text = "File";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "Browse &Directory...";
			this.menuItem2.Click += new System.EventHandler(this.BrowseToDirectory);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "E&xit";
			this.menuItem3.Click += new System.EventHandler(this.Exit);
			// 
			// GalleryWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 310);
			this.Controls.Add(this.gallery);
			this.Menu = this.mainMenu1;
			this.Name = "GalleryWindow";
			this.Text = "GalleryWindow";
			this.ResumeLayout(false);

		}
		#endregion

		[Test]
		public void TestAutoRun () {
			// Passing false skips Automate in the constructor, so it is called once here, before
			// Run blocks until CloseGallery closes the window.
			GalleryWindow window = new GalleryWindow(false);
			window.Automate();
			Application.Run(window);
		}

		public void Automate () {
			adder = new System.Windows.Forms.MethodInvoker (AddThumbnails);
			closer = new System.Windows.Forms.MethodInvoker(CloseGallery);
			autoThread = new Thread(new ThreadStart(AutoThread));
			autoThread.Start();
		}

		private void AutoThread () {
			try {
				// Each step waits first, then queues work on the UI thread without waiting for it
				// to finish.
				Test.Sleep(1);
				BeginInvoke(adder);
				Test.Sleep(5);
				BeginInvoke(closer);
			} catch (Exception e) {
				if (!canceling) 
					MessageBox.Show(
						"GalleryWindow.AutoThread exception occurred.\n\n" + 
						e.Message + 
						"\n\nStack Trace: \n" + 
						e.StackTrace, 
						Res.StrErrTitle
					);
			}
		}

		/// <summary>
		/// Runs on the UI thread through adder.
		/// </summary>
		private void AddThumbnails () {
			gallery.OpenDirectory (Test.Directory);
			Test.Sleep(1);
			gallery.AddThumbnails(Test.Images);
			this.Width=700;
		}

		private void CloseGallery () {
			SelectThumbnailsTest();
			Close();
		}

		public void SelectThumbnailsTest () {
			int expectedNumImages = Test.NumImages;
			// Two thumbnails are expected per test image, e.g. 6 images give 12.
			int expectedThumbnails = expectedNumImages*2;
			Assert.AreEqual (expectedThumbnails, gallery.Count, "Added thumbnails");
			// Fresh thumbnails toggle from unselected to selected, so after two toggles exactly
			// two are selected.
			for (int i=0; i<2; i++) 
				gallery.SelectThumbnail(i);
			Assert.AreEqual (2, gallery.SelectedCount, "Selected thumbnails");
			gallery.SelectAllThumbnails();
			Assert.AreEqual(expectedThumbnails, gallery.SelectedCount, "Selected thumbnails");
		}

		[Test]
		public void TestBadThumbnail () {
			bool caughtExc = false;
			try {
				// Passes only if adding a path that is not an image file throws.
				gallery.AddThumbnail("Bad File");
			} catch (Exception) {
				caughtExc = true;
			}
			if (!caughtExc) throw new Exception("Did not catch bad thumbnail");
		}
	}
}
