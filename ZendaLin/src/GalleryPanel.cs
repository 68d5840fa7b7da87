using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZendaLin
{
	/// <summary>
	/// A scrolling panel of PictureControl thumbnails laid out in rows. Its Controls hold only
	/// the thumbnails, in the order they were added.
	/// </summary>
	public class GalleryPanel : System.Windows.Forms.UserControl
	{
		private const int ThumbnailSize = 100;
		private const int Spacing = 8;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GalleryPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public int Count
		{
			get { return this.Controls.Count; }
		}

		/// <summary>
		/// Replaces the thumbnails with the pictures of dir. A missing folder leaves the panel
		/// empty.
		/// </summary>
		public void OpenDirectory(string dir)
		{
			Log.Append("GalleryPanel", "OpenDirectory (" + dir + ")");
			PhotoImageList pil = new PhotoImageList();
			pil.ListMediaFiles(dir, MediaType.Picture, false);

			this.SuspendLayout();
			while (this.Controls.Count > 0)
				this.Controls[0].Dispose();
			AutoScrollPosition = new Point(0, 0);
			this.ResumeLayout(false);
			AddThumbnails(pil.Photos);
		}

		public void AddThumbnails(string[] paths)
		{
			this.SuspendLayout();
			foreach (string path in paths)
				AddThumbnail(path);
			this.ResumeLayout(true);
		}

		/// <summary>
		/// A missing file throws. A file that cannot be shown as a picture gets placeholder
		/// artwork from PictureControl.
		/// </summary>
		public void AddThumbnail(string path)
		{
			Log.Append("GalleryPanel", "AddThumbnail (" + path + ")");
			if (!File.Exists(path))
				throw new FileNotFoundException("ZendaLin.GalleryPanel.AddThumbnail: no such file", path);

			PictureControl thumbnail = new PictureControl();
			thumbnail.Size = new Size(ThumbnailSize, ThumbnailSize);
			thumbnail.DockPadding.All = 4;
			thumbnail.Location = ThumbnailLocation(this.Controls.Count, thumbnail.Size);
			thumbnail.Path = path;
			RegisterClick(thumbnail);
			this.Controls.Add(thumbnail);
		}

		/// <summary>
		/// Called once for each new thumbnail, before it joins the panel.
		/// </summary>
		protected virtual void RegisterClick(PictureControl thumbnail)
		{
		}

		/// <summary>
		/// The size is the thumbnail's own, as the form's auto-scaling may have changed it.
		/// </summary>
		private Point ThumbnailLocation(int index, Size size)
		{
			int columns = Math.Max(1, (ClientSize.Width - DockPadding.Left - DockPadding.Right - Spacing) / (size.Width + Spacing));
			return new Point(
				DockPadding.Left + Spacing + (index % columns) * (size.Width + Spacing) + AutoScrollPosition.X,
				DockPadding.Top + Spacing + (index / columns) * (size.Height + Spacing) + AutoScrollPosition.Y);
		}

		/// <summary>
		/// Rows are refilled whenever the width changes.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			for (int i = 0; i < this.Controls.Count; i++)
				this.Controls[i].Location = ThumbnailLocation(i, this.Controls[i].Size);
			base.OnLayout(levent);
		}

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Name = "GalleryPanel";
			this.Size = new System.Drawing.Size(400, 300);
		}
		#endregion
	}
}
