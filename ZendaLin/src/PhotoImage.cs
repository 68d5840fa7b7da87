using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using NUnit.Framework;

namespace ZendaLin {
	/// <summary>
	/// A utility class for manipulating images.
	/// </summary>
	[TestFixture]
	public class PhotoImage {

		/// <summary>
		/// Image data
		/// </summary>
		protected Image image;

		/// <summary>
		/// Path+Filename set
		/// </summary>
		protected string pathName;
		
		/// <summary>
		/// Default Constructor
		/// </summary>
		public PhotoImage ()
		{
    }

		/// <summary>
		/// Convenience constructor
		/// </summary>
		/// <param name="path"></param>
		public PhotoImage (string path) {
			Open (path);
		}

		/// <summary>
		/// Image accessor
		/// </summary>
		public Image ImageData {
			get {
				return image;		
			}
			set {
				image = value;
			}
		}

		/// <summary>
		/// Path+Filename accessor
		/// </summary>
		public string PathName {
			get {
				return pathName;	
			}
			set {
				pathName = value;
			}
		}

		/// <summary>
		/// Open an image from a path set
		/// </summary>
		public void Open () {
      Log.Append("PhotoImage", String.Format("Open ({0})", PathName));
			string err = null;
			try {
				// The whole file is read and closed before decoding, so the file is not held open.
				// FromStream needs its stream to live as long as the Image, hence the MemoryStream
				// copy.
				FileStream fs = new FileStream (PathName, FileMode.Open, FileAccess.Read, FileShare.Read);
				long lLen = fs.Length;
				byte[] data = new byte[lLen];
				// The cast to int limits files to int.MaxValue bytes.
				fs.Read (data, 0, (int) lLen);
				fs.Close();
				MemoryStream memory = new MemoryStream (data);
				BufferedStream bs = new BufferedStream (memory);
				image = Image.FromStream (bs);
			} catch (Exception e) {
				Log.Append("PhotoImage", String.Format("Failed to Open ({0})", PathName));
				err = String.Format(Res.StrImageError, PathName, "");
				MessageBox.Show (err, Res.StrErrTitle);
				err = e.Message;
			}
			if (err != null) throw new Exception(err);
		}
	
		/// <summary>
		/// Open an image from the specified path set
		/// </summary>
		/// <param name="path"></param>
		public void Open (string path) {
			PathName = path;
			Open ();
		}

		/// <summary>
		/// Saves the image out to the specified path set
		/// </summary>
		public void Save () {
      Log.Append("PhotoImage", String.Format("Save ({0})", PathName));
			image.Save (PathName);
		}

		/// <summary>
		/// Saves the image out to the specified set
		/// </summary>
		/// <param name="path"></param>
		public void Save (string path) {
			PathName = path;
			Save ();
		}

		/// <summary>
		/// Scales an image to the given pixel size.  One calculation
    /// scales assuming that pixels is just for the width.  The second
    /// treats it as both.
		/// </summary>
		/// <param name="pixels"></param>
		public void Scale (int pixels) {
			// Fits the image inside a square box pixels wide and pixels high.
			Scale(pixels, pixels);
		}

		/// <summary>
    /// Scales an image to the specified width and height.
		/// </summary>
		/// <param name="pixels"></param>
		public void Scale (int wpixels, int hpixels) {

      Log.Append("PhotoImage", String.Format("Scale ({0}, {1})", wpixels, hpixels));

			// Only an image strictly smaller in both dimensions is left untouched. Otherwise the
			// fit below never enlarges it.
			if (wpixels > image.Width && hpixels > image.Height) {
				return;
			}

			int height, width;
			// Aspect ratios are compared by cross-multiplying to stay in integers, so these
			// products must fit in int. Example: 4000x3000 into 1000x1000 gives 1000x750 (fit by
			// width).
			if (image.Width*hpixels < image.Height*wpixels) {
				width  = hpixels * image.Width / image.Height;
				height = hpixels;
			} else {
				height = wpixels * image.Height / image.Width;
				width  = wpixels;
			}

      // Mod to next biggest integral quantum of memory
      width = ((width+3)/4)*4;

			Image old = image;
			image = new Bitmap(old, width, height);
			old.Dispose();
		}


		/// <summary>
		/// Uses the same limit for width and height.
		/// </summary>
		public static void DownSample (string oldFile, string newFile, int pixels, long quality) {
			DownSample (oldFile, newFile, pixels, pixels, quality);
		}

		/// <summary>
		/// Takes image files, scales them to the appropriate width and height, and saves them in a
		/// jpg format
		/// </summary>
		/// <param name="oldFile"></param>
		/// <param name="newFile"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		public static void DownSample (string oldFile, string newFile, int width, int height, long quality) {		
      
      Log.Append("PhotoImage", String.Format("DownSample ({0}, {1})", oldFile, newFile));

			// Open reads the whole file into memory first, so newFile may equal oldFile.
			PhotoImage scaledImage = new PhotoImage(oldFile);
			scaledImage.Scale(width, height);
			PhotoImage.SaveCompressed (scaledImage.ImageData, newFile, quality);
			scaledImage.ImageData.Dispose();
		}

		/// <summary>
		/// Stitches two images together horizontally, and returns the resulting image
		/// </summary>
		/// <param name="source1"></param>
		/// <param name="source2"></param>
		/// <returns></returns>
		private static Image GenerateSplicedImage(Image source1, Image source2) {
			// The result takes source1's height. Any of source2 below that is cut off.
			Bitmap newSource = new Bitmap(source1.Width + source2.Width, source1.Height);

			using (Graphics g = Graphics.FromImage(newSource)) {
				g.DrawImage(source1,0,0);
				g.DrawImage(source2,source1.Width,0);
			}
			return newSource;
		}

		/// <summary>
		/// Saves the image out as a given file with jpeg compression and the specified quality
		/// </summary>
		/// <param name="newfile"></param>
		/// <param name="image"></param>
		/// <param name="quality"></param>
		private static void SaveCompressed (Image image, string newfile, long quality) {
      Log.Append("PhotoImage", String.Format("SaveCompressed ({0})", newfile)); 

			// Create the directory, one level deep from here
			string dir = Path.GetDirectoryName(newfile);
			// CreateDirectory also creates missing parents. An empty directory part means the file
			// goes to the current directory.
			if (dir != null && dir != "") Directory.CreateDirectory (dir);

			// Kill the file if it exists
			if (File.Exists(newfile)) File.Delete (newfile);

			// Create an encoder parameter for jpeg output
			System.Drawing.Imaging.EncoderParameters eps = new EncoderParameters(1);
			// JPEG quality runs from 0 to 100. It must be a long to select the EncoderParameter
			// overload the encoder accepts.
			eps.Param[0] = new EncoderParameter (Encoder.Quality, quality);

			// Save the image
			image.Save(newfile, EncoderInfo("image/jpeg"), eps);
		}

		/// <summary>
		/// Checks the image file encoders for one of a specified mimeType.
		/// </summary>
		/// <returns></returns>
		private static ImageCodecInfo EncoderInfo(string mimeType) {
			// Returns the first encoder with an exact MIME type match, or null if there is none.
			ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
			for (int j = 0; j < encoders.Length; ++j) {
					if (encoders[j].MimeType == mimeType) return encoders[j];
			}
			return null;
		}

		[Test]
		public void TestDownSample () {
			string file1 = Test.Images[0];
			string file2 = TempFile.TempFileName("temp.jpg");
			PhotoImage.DownSample(file1, file2, 1000, 50);
			
			// Downsamples the file onto itself. This relies on Open having read it fully before
			// SaveCompressed deletes it.
			for (int i=0; i<2; i++) {
				PhotoImage.DownSample(file2, file2, 200, 50);
				Assert.IsTrue (File.Exists(file2));
			}

			File.Delete(file2);
		}
	}
}
