/*
 * Creates and caches thumbnail files under a thumbnails folder in the system temp path, copying
 * each source path's folders so that same-named files from different folders get different cache
 * files. Thumbnail creates a file only when none exists and writes a placeholder image if
 * down-sampling throws; Clear deletes the whole folder.
 */
using System;
using System.IO;
using NUnit.Framework;

namespace ZendaLin {
	[TestFixture]
	public class ThumbnailCache {
		const long JpegQuality = 100;

		public ThumbnailCache() {}

		public static String Thumbnail(String path, int size) {
			return Thumbnail(path, size, size);
		}

		public static String Thumbnail(String path, int width, int height) {
			String thumbnailPath = ThumbnailFileName(path);			

			Log.Append("ThumbnailCache", "Thumbnail (" + thumbnailPath + ")");

			// An existing thumbnail is returned whatever size is asked for now.
			if(!File.Exists(thumbnailPath)) {
				try {
					PhotoImage.DownSample(path, thumbnailPath, width, height, JpegQuality);

					return thumbnailPath;
				}
				catch(Exception) {};

				// If the file is corrupted we cannot down sample, so place a good dummy
				// image in its place.
				PhotoImage pi = new PhotoImage();

				pi.ImageData = PictureControl.ArtworkBadImage;
				
				pi.Save(thumbnailPath);
			}

			return thumbnailPath;
		}

		public static void Clear() {
			try {
				if(Directory.Exists(ThumbnailDirectory)) {
					Directory.Delete(ThumbnailDirectory, true);
				}
			}
			catch(Exception exc) {
				Log.Append("ThumbnailCache", "**Exception: " + exc.Message);
			}
		}

		static String ThumbnailDirectory {
			get {
				return Path.GetTempPath() + "thumbnails";
			}
		}

		static String ThumbnailFileName(String path) {
			Log.Append("ThumbnailCache", "ThumbnailFileName (" + path + ")");
			// For C:\photos\a.jpg, the first replace gives C\\photos\a.jpg and the second gives
			// C\photos\a.jpg, so the cache file is <temp>thumbnails\C\photos\a.jpg.
			String s = path.Replace(":", @"\");
			s = s.Replace(@"\\", @"\");

			String dir = ThumbnailDirectory + Path.DirectorySeparatorChar + Path.GetDirectoryName(s);
			Log.Append("ThumbnailCache", "dir = " + dir + "");
			return dir + Path.DirectorySeparatorChar + Path.GetFileName(path);
		}

		[Test] public void TestDownSampling() {
			String path = Test.Images[0];

			Log.Append("ThumbnailCache", "TestDownSampling (" + path + ")");

			String thumbnailPath = ThumbnailFileName(path);

			// Deleting first makes Thumbnail do the down-sampling rather than return a cached
			// file.
			if(File.Exists(thumbnailPath)) {
				File.Delete(thumbnailPath);
			}
			thumbnailPath = Thumbnail(path, 100);
			
			// The test passes as long as building a PhotoImage from the new thumbnail does not
			// throw.
			PhotoImage pi = new PhotoImage(thumbnailPath);
		}
	}
}
