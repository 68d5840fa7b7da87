using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZendaLin
{
	/// <summary>
	/// Shows one picture, scaled to fit inside the control's padding. A selected picture is drawn
	/// on the highlight colour with a highlight frame. Files that cannot be read as pictures show
	/// placeholder artwork instead.
	/// </summary>
	public class PictureControl : System.Windows.Forms.UserControl
	{
		public delegate void Clicked(PictureControl thumbnail);
		public event Clicked ClickHandler;

		private string path;
		private Image image;
		private bool isSelected = false;
		private bool isCached = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PictureControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		#region properties

		/// <summary>
		/// Setting the path loads the picture; null clears it. With IsCached the picture comes
		/// from the thumbnail cache, so IsCached must be set first.
		/// </summary>
		public string Path
		{
			get { return path; }
			set
			{
				path = value;
				Image = LoadPicture(path);
			}
		}

		public Image Image
		{
			get { return image; }
			set
			{
				image = value;
				Invalidate();
			}
		}

		public bool IsSelected
		{
			get { return isSelected; }
			set
			{
				isSelected = value;
				Invalidate();
			}
		}

		public bool IsCached
		{
			get { return isCached; }
			set { isCached = value; }
		}

		public static Image ArtworkBadImage
		{
			get { return Res.ImBadImageFile; }
		}

		#endregion

		#region methods

		public void ToggleSelection()
		{
			IsSelected = !isSelected;
		}

		public static bool IsVideo(string fileName)
		{
			return PhotoImageList.HasSuffix(fileName, PhotoImageList.VideoSuffixes);
		}

		private Image LoadPicture(string file)
		{
			if (file == null)
				return null;
			Log.Append("PictureControl", "LoadPicture (" + file + ")");
			if (IsVideo(file))
				return Res.ImVideoFile;
			if (!PhotoImageList.HasSuffix(file, PhotoImageList.PictureSuffixes))
				return Res.ImNonImageFile;
			try
			{
				if (isCached)
					file = ThumbnailCache.Thumbnail(file, Math.Max(Width, 100), Math.Max(Height, 100));
				// Read into memory, so the file is not held open while the picture is shown.
				byte[] data;
				using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					data = new byte[fs.Length];
					fs.Read(data, 0, data.Length);
				}
				return Image.FromStream(new MemoryStream(data));
			}
			catch (Exception e)
			{
				Log.Append("PictureControl", "Bad picture (" + file + "): " + e.Message);
				return ArtworkBadImage;
			}
		}

		#endregion

		#region event handlers

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (ClickHandler != null)
				ClickHandler(this);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle area = new Rectangle(
				DockPadding.Left, DockPadding.Top,
				ClientSize.Width - DockPadding.Left - DockPadding.Right,
				ClientSize.Height - DockPadding.Top - DockPadding.Bottom);
			if (isSelected)
			{
				g.FillRectangle(SystemBrushes.Highlight, ClientRectangle);
				area.Inflate(-4, -4);
			}
			else
			{
				g.Clear(BackColor);
			}

			if (image != null && area.Width > 0 && area.Height > 0)
			{
				// Fit inside the area, keeping the aspect ratio, and centre.
				int width = area.Width;
				int height = area.Width * image.Height / image.Width;
				if (height > area.Height)
				{
					height = area.Height;
					width = area.Height * image.Width / image.Height;
				}
				g.DrawImage(image,
					area.Left + (area.Width - width) / 2,
					area.Top + (area.Height - height) / 2,
					width, height);
			}

			if (isSelected)
			{
				using (Pen pen = new Pen(SystemColors.HighlightText, 2))
					g.DrawRectangle(pen, 1, 1, ClientSize.Width - 3, ClientSize.Height - 3);
			}
			base.OnPaint(e);
		}

		#endregion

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
			this.Name = "PictureControl";
			this.Size = new System.Drawing.Size(100, 100);
		}
		#endregion
	}
}
