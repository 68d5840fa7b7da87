using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZendaLin {

	/// <summary>
	/// Summary description for Gallery selector.
	/// </summary>
	public class GallerySelector : GalleryPanel {

		public delegate void Selection (PictureControl thumbnail);
		/// <summary>
		/// The handler list is static, so one subscriber receives clicks from every GallerySelector
		/// instance.
		/// </summary>
		private static Selection userSelection;

		public static event Selection SelectionHandler {
			add { userSelection += value; }
			remove { userSelection -= value; }
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GallerySelector()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "GallerySelector";
			this.Size = new System.Drawing.Size(168, 160);

		}
		#endregion

		/// <summary>
		/// Each thumbnail click is only forwarded to SelectionHandler subscribers. Toggling the
		/// selection is left to them.
		/// </summary>
		protected override void RegisterClick (PictureControl thumbnail) {
			thumbnail.ClickHandler += new PictureControl.Clicked(ClickedThumbnail);
		}

		private void ClickedThumbnail (PictureControl photo) {
			Log.Append("Gallery", "ClickedThumbnail (" +photo.Path+ ")");
			if (userSelection != null) {
				userSelection(photo);
			}
		}

		/// <summary>
		/// index is a zero-based index into Controls. Values at or past Count throw here.
		/// </summary>
		public void SelectThumbnail(int index) {
			if (index >= this.Controls.Count) {
				throw new Exception ("ZendaLin.Gallery.SelectThumbnail");
			}
			// Every child control must be a PictureControl. Any other child makes this cast throw.
			PictureControl thumbnail = (PictureControl)this.Controls[index];
			Log.Append("Gallery", "SelectThumbnail (" + thumbnail.Path + ")");
			thumbnail.ToggleSelection();
		}

		public void SelectNoThumbnails() {
			for (int i = 0; i < this.Controls.Count; i++) 
				((PictureControl) this.Controls[i]).IsSelected = false;
			Log.Append("Gallery", "SelectNoThumbnails");
		}

		public void SelectAllThumbnails() {
			for (int i = 0; i < this.Controls.Count; i++) 
				((PictureControl) this.Controls[i]).IsSelected = true;
			Log.Append("Gallery", "SelectAllThumbnails (count=" + this.Controls.Count + ")");
		}

		/// <summary>
		/// Thumbnails come back in Controls order, or as an empty array when none are selected.
		/// Each read logs and rebuilds the list.
		/// </summary>
		public PictureControl[] SelectedThumbnails {
			get {
				Log.Append("Gallery", "SelectedThumbnails");
				ArrayList list = new ArrayList();
				foreach (Control c in this.Controls)
					if (((PictureControl) c).IsSelected) list.Add(c);
				return (PictureControl[])list.ToArray(typeof(PictureControl));
			}
		}

		public int SelectedCount {
			get {
				// This builds the whole selected array just to count it.
				return this.SelectedThumbnails.Length;
			}
		}

	}
}
