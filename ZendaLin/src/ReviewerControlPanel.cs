/*
 * A strip of controls for stepping through a photo list, showing the current photo by raising the
 * static SelectFileHandler event and keeping a separate list of ticked photos. Setting Photos
 * rebuilds that list, with every photo ticked when DefaultSelection is true, then fills the combo
 * box and shows the photo at currentPhoto. The busy flag keeps SelectNewPhoto from re-entering
 * while it updates the combo box and checkbox. Edit runs an external editor on a worker thread and
 * disables the controls until OnEditDone runs back on the UI thread.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace ZendaLin
{
	/// <summary>
	/// Summary description for ReviewerControlPanel.
	/// </summary>
	public class ReviewerControlPanel : System.Windows.Forms.UserControl
	{
		#region members
		/// <summary>
		/// The list being reviewed; currentPhoto indexes its Photos array, and the combo box items
		/// follow the same order.
		/// </summary>
		private PhotoImageList photoList;
		/// <summary>
		/// The ticked photos, which SelectionList hands out; a new list replaces it whenever Photos
		/// is set.
		/// </summary>
		private PhotoImageList selections = new PhotoImageList();
		private int currentPhoto = 0;

		/// <summary>
		/// appName, args and done carry the editor call from editButton_Click to EditThread,
		/// because ThreadStart takes no parameters.
		/// </summary>
		private string appName;
		private string args;
		private MethodInvoker done;
		/// <summary>
		/// True while SelectNewPhoto updates the controls, so a combo box index change raised
		/// meanwhile does not move currentPhoto or start a nested update.
		/// </summary>
		private bool busy = false;
		/// <summary>
		/// Read only inside the Photos setter, so it has to be set before Photos to have any
		/// effect.
		/// </summary>
		private bool defaultSelection = true;

		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button previousButton;
		private System.Windows.Forms.ComboBox fileListBox;
		private System.Windows.Forms.CheckBox selectedCheckBox;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button doneButton;
		private System.ComponentModel.Container components = null;

		// Events
		public delegate void SelectFile(string filePath);
		/// <summary>
		/// Static, so each subscriber receives the photos chosen by every panel instance.
		/// </summary>
		public static event SelectFile SelectFileHandler;

		#endregion
		#region constructors

		public ReviewerControlPanel()
		{
			InitializeComponent();
		}

		#endregion
		#region properties

		public PhotoImageList Photos
		{
			set
			{
				// The selection is rebuilt before FillFileList and SelectNewPhoto, because
				// SelectNewPhoto reads it to set the checkbox.
				photoList = value;
				selections = new PhotoImageList();			
				if (defaultSelection)
				{
					// A copy, so every photo starts ticked and unticking one keeps it in the list.
					foreach(String p in photoList.Photos)
						selections.Add(p);
				}

				FillFileList();
				SelectNewPhoto();
			}
		}

		public PhotoImageList SelectionList
		{
			get
			{
				// Returns the live list, so later ticks and unticks show up in what the caller
				// already holds.
				return selections;
			}
		}

		public bool DefaultSelection
		{
			set
			{
				defaultSelection = value;
			}
			get
			{
				return defaultSelection;
			}
		}

		#endregion
		#region event handlers

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			Log.Append("ReviewerControlPanel", "nextButton_Click -- begin");

			// Stepping past the last photo reports all done instead of wrapping, and currentPhoto
			// stays on the last photo.
			if(photoList.Photos.Length == 0 || currentPhoto + 1 >= photoList.Photos.Length)
			{
				// With 5 photos and currentPhoto 4, 4 + 1 >= 5, so this handler runs;
				// ReviewerWindow raises the same handler when it closes.
				if(ReviewerWindow.AllDoneSelectingHandler != null)
				{
					ReviewerWindow.AllDoneSelectingHandler();
				}
			}
			else
			{
				currentPhoto++;
				SelectNewPhoto();
			}

			Log.Append("ReviewerControlPanel", "nextButton_Click -- end");
		}

		private void previousButton_Click(object sender, System.EventArgs e)
		{
			Log.Append("ReviewerControlPanel", "previousButton_Click -- begin");
			

			if(photoList.Photos.Length == 0){
				return;
			}

			// Previous wraps around: with 5 photos, stepping back from index 0 gives -1 and then
			// 4.
			if(--currentPhoto < 0)
			{
				currentPhoto = photoList.Photos.Length - 1;
			}
			SelectNewPhoto();

			Log.Append("ReviewerControlPanel", "previousButton_Click -- end");
		}

		private void FileIndexChanged(object sender, System.EventArgs e)
		{
			Log.Append("ReviewerControlPanel", "FileIndexChanged -- begin");
			
			if(!busy)
			{
				// The combo box items are built in Photos order, so SelectedIndex maps straight
				// back to a photo index.
				currentPhoto = fileListBox.SelectedIndex;
				SelectNewPhoto();
			}

			Log.Append("ReviewerControlPanel", "FileIndexChanged -- end");
		}

		private void SelectedCheckBoxChanged(object sender, System.EventArgs e)
		{
			Log.Append("ReviewerControlPanel", "SelectedCheckBoxChanged " + photoList.Photos[currentPhoto]);
			// This also runs when SelectNewPhoto changes Checked, which writes back the state just
			// read and refreshes the count.
			if(selectedCheckBox.Checked)
			{
				selections.Add(photoList.Photos[currentPhoto]);
			}
			else
			{
				selections.Remove(photoList.Photos[currentPhoto]);
			}
			label2.Text = String.Format(
				Res.StrNumSelected,
				selections.Count);

			Log.Append("ReviewerControlPanel", label2.Text);
		}

		/// <summary>
		/// User has decided to edit the picture, ask him what app to use
		/// </summary>

		private void editButton_Click(object sender, System.EventArgs e)
		{
			String defEditor = Options.GetOption("unload", "ImageEditor", @"C:\WINDOWS\system32\mspaint.exe");
			String editor = ConfirmAppWindow.ApplicationName("ImageEditor", Res.StrSelectEditor);

			// A null or empty name means no editor was chosen, so nothing is disabled or launched.
			if(editor == null || editor == "")
			{
				return;
			}
				
			String selectedFile = photoList.Photos[currentPhoto];
			
			// Disable buttons
			editButton.Enabled = false;
			// These stay disabled until OnEditDone, so the current photo and the selection cannot
			// change while the editor has the file.
			nextButton.Enabled = false;
			previousButton.Enabled = false;
			fileListBox.Enabled = false;
			selectedCheckBox.Enabled = false;
			doneButton.Enabled = false;

			appName = editor;
			// The path is quoted so that spaces in it stay inside one argument.
			args = "\"" + selectedFile + "\"";

			done = new MethodInvoker(OnEditDone);
				
			// RunApplication runs off the UI thread, and control returns to the UI thread through
			// BeginInvoke.
			Thread t = new Thread(new ThreadStart(this.EditThread));
			t.Start();
		}

		private void EditThread()
		{
			AppLauncher.RunApplication(appName, args);
			// BeginInvoke needs a window handle; if none exists, OnEditDone is not queued and the
			// buttons stay disabled.
			if(IsHandleCreated)
			{
				BeginInvoke(done);
			}
		}

		private void OnEditDone()
		{
			// Enable buttons
			editButton.Enabled = true;
			nextButton.Enabled = true;
			previousButton.Enabled = true;
			fileListBox.Enabled = true;
			selectedCheckBox.Enabled = true;
			doneButton.Enabled = true;
		}

		private void OnDoneButton(object sender, System.EventArgs e)
		{
			// Disposes the hosting container rather than just this panel, which closes the whole
			// reviewer window.
			Parent.Dispose();
		}

		#endregion
		#region methods

		private void FillFileList()
		{
			fileListBox.Items.Clear();
			foreach(String p in photoList.Photos)
			{
				// Only file names are shown; the full paths stay in photoList.
				fileListBox.Items.Add(Path.GetFileName(p));
			}
		}

		private void SelectNewPhoto()
		{
			Log.Append("ReviewerControlPanel", "SelectNewPhoto");
			if(busy || photoList.Count == 0)
				return;
			busy = true;

			Log.Append("ReviewerControlPanel", "SelectNewPhoto -- begin");
			// The position is shown 1-based: currentPhoto 2 of 7 photos gives 3 and 7 to
			// Res.StrNumPhotos.
			label1.Text = String.Format(
				Res.StrNumPhotos,
				currentPhoto + 1,
				photoList.Count);

			String s = photoList.Photos[currentPhoto];

			Log.Append("ReviewerControlPanel", label1.Text + " : " + s);

			// Get form to select new photo.
			SelectFileHandler(s);

			fileListBox.Text = Path.GetFileName(s);
			// Changing Checked here raises SelectedCheckBoxChanged, which is why busy is still set
			// at this point.
			selectedCheckBox.Checked = selections.Find(s);
			busy = false;
			Log.Append("ReviewerControlPanel", "SelectNewPhoto -- end");
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}				
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.nextButton = new System.Windows.Forms.Button();
			this.previousButton = new System.Windows.Forms.Button();
			this.fileListBox = new System.Windows.Forms.ComboBox();
			this.selectedCheckBox = new System.Windows.Forms.CheckBox();
			this.editButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.doneButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// nextButton
			// 
			this.nextButton.Location = new System.Drawing.Point(96, 8);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(64, 23);
			this.nextButton.TabIndex = 0;
			this.nextButton.Text = "Next >";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// previousButton
			// 
			this.previousButton.Location = new System.Drawing.Point(16, 8);
			this.previousButton.Name = "previousButton";
			this.previousButton.Size = new System.Drawing.Size(64, 23);
			this.previousButton.TabIndex = 1;
			this.previousButton.Text = "< Prev";
			this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
			// 
			// fileListBox
			// 
			this.fileListBox.Location = new System.Drawing.Point(184, 8);
			this.fileListBox.Name = "fileListBox";
			this.fileListBox.Size = new System.Drawing.Size(160, 21);
			this.fileListBox.TabIndex = 2;
			this.fileListBox.Text = "comboBox1";
			this.fileListBox.SelectedIndexChanged += new System.EventHandler(this.FileIndexChanged);
			// 
			// selectedCheckBox
			// 
			this.selectedCheckBox.Location = new System.Drawing.Point(376, 16);
			this.selectedCheckBox.Name = "selectedCheckBox";
			this.selectedCheckBox.Size = new System.Drawing.Size(72, 16);
			this.selectedCheckBox.TabIndex = 3;
			this.selectedCheckBox.Text = "Selected";
			this.selectedCheckBox.CheckedChanged += new System.EventHandler(this.SelectedCheckBoxChanged);
			// 
			// editButton
			// 
			this.editButton.BackColor = System.Drawing.SystemColors.Highlight;
			this.editButton.Location = new System.Drawing.Point(568, 8);
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(64, 23);
			this.editButton.TabIndex = 4;
			this.editButton.Text = "Edit";
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(648, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "label1";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(472, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "0 Selected";
			// 
			// doneButton
			// 
			this.doneButton.Location = new System.Drawing.Point(784, 8);
			this.doneButton.Name = "doneButton";
			this.doneButton.TabIndex = 7;
			this.doneButton.Text = "Done";
			this.doneButton.Click += new System.EventHandler(this.OnDoneButton);
			// 
			// ReviewerControlPanel
			// 
			this.BackColor = System.Drawing.SystemColors.Highlight;
			this.Controls.Add(this.doneButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.selectedCheckBox);
			this.Controls.Add(this.fileListBox);
			this.Controls.Add(this.previousButton);
			this.Controls.Add(this.nextButton);
			this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.Name = "ReviewerControlPanel";
			this.Size = new System.Drawing.Size(888, 40);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
