/*
 * A form that hosts a ReviewerControlPanel above a PictureControl, passes the photo list and the
 * default-selection flag to the panel, and shows each file the panel picks through the static
 * SelectFileHandler event. Closing the form raises the static AllDoneSelectingHandler, which the
 * panel also raises when Next moves past the last photo. SelectByDefault has to be set before
 * Photos.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZendaLin
{
	/// <summary>
	/// Summary description for ReviewerWindow.
	/// </summary>
	public class ReviewerWindow : System.Windows.Forms.Form
	{
		#region members
		private PhotoImageList photoList;
		private ReviewerControlPanel reviewerControlPanel1;
		private PictureControl pictureControl1;

		// Events
		public delegate void AllDoneSelectingEvent();
		/// <summary>
		/// A public static delegate field rather than an event, so any code, including
		/// ReviewerControlPanel, can invoke or replace it.
		/// </summary>
		public static AllDoneSelectingEvent AllDoneSelectingHandler;

		#endregion
		#region constructors

		public ReviewerWindow()
		{
			InitializeComponent();
			// Static subscription, so this window receives file selections from any
			// ReviewerControlPanel instance until it is disposed.
			ReviewerControlPanel.SelectFileHandler += new ReviewerControlPanel.SelectFile(OnSelectFile);
		}
		#endregion
		#region properties

		public bool SelectByDefault
		{
			set
			{
				// The flag is passed to the panel before the check, so it is changed even when the
				// exception is thrown.
				reviewerControlPanel1.DefaultSelection = value;
				if(photoList != null)
					throw new Exception("ReviewerWindow.SelectByDefault: Set SelectByDefault before the Photos property.");
			}
		}

		public PhotoImageList Photos
		{
			set
			{
				photoList = value;
				reviewerControlPanel1.Photos = value;
			}
		}

		public PhotoImageList SelectionList
		{
			get
			{
				return reviewerControlPanel1.SelectionList;
			}
		}

		#endregion
		#region event handlers

		public void OnSelectFile(String filePath)
		{
			Log.Append("ReviewerWindow", "file=" + filePath);
			// Runs for selections from any ReviewerControlPanel, because the subscription is
			// static.
			pictureControl1.Path = filePath;
		}

		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(AllDoneSelectingHandler != null)
			{
				AllDoneSelectingHandler();
			}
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
				// A new delegate for the same target and method removes the earlier subscription;
				// without it, the static event would keep this disposed window reachable and keep
				// calling it.
				ReviewerControlPanel.SelectFileHandler -= new ReviewerControlPanel.SelectFile(OnSelectFile);
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.reviewerControlPanel1 = new ReviewerControlPanel();
			this.pictureControl1 = new PictureControl();
			this.SuspendLayout();
			// 
			// reviewerControlPanel1
			// 
			this.reviewerControlPanel1.BackColor = System.Drawing.SystemColors.Highlight;
			this.reviewerControlPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.reviewerControlPanel1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.reviewerControlPanel1.Location = new System.Drawing.Point(0, 0);
			this.reviewerControlPanel1.Name = "reviewerControlPanel1";
			this.reviewerControlPanel1.Size = new System.Drawing.Size(888, 48);
			this.reviewerControlPanel1.TabIndex = 0;
			// 
			// pictureControl1
			// 
			this.pictureControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureControl1.IsCached = false;
			this.pictureControl1.IsSelected = false;
			this.pictureControl1.Location = new System.Drawing.Point(0, 48);
			this.pictureControl1.Name = "pictureControl1";
			this.pictureControl1.Path = null;
			this.pictureControl1.Size = new System.Drawing.Size(888, 662);
			this.pictureControl1.TabIndex = 1;
			// 
			// ReviewerWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(888, 710);
			this.Controls.Add(this.pictureControl1);
			this.Controls.Add(this.reviewerControlPanel1);
			this.Name = "ReviewerWindow";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
