using System;
using System.IO;
using System.Collections;

namespace ZendaLin
{
	/// <summary>
	/// Kind of media file that PhotoImageList.ListMediaFiles collects.
	/// </summary>
	public enum MediaType
	{
		Picture
	}

	/// <summary>
	/// An ordered list of media file paths. The reviewer uses one list for the photos and one for
	/// the selection; Find and Remove compare paths exactly.
	/// </summary>
	public class PhotoImageList
	{
		private ArrayList photos = new ArrayList();

		internal static string[] PictureSuffixes = { ".jpg", ".jpeg", ".jpe", ".bmp", ".gif", ".png", ".tif", ".tiff" };
		internal static string[] VideoSuffixes = { ".avi", ".mov", ".mpg", ".mpeg", ".asf", ".wmv", ".mp4" };

		public PhotoImageList()
		{
		}

		/// <summary>
		/// Adds the files of dir (and of its subfolders when recursive) whose suffix marks them as
		/// the given media type, sorted by path. A missing folder adds nothing.
		/// </summary>
		public void ListMediaFiles(string dir, MediaType type, bool recursive)
		{
			Log.Append("PhotoImageList", "ListMediaFiles (" + dir + ", " + type + ", " + recursive + ")");
			ArrayList files = recursive ? Lister.ListRecursiveFiles(dir) : Lister.ListFiles(dir);
			files.Sort();
			foreach (string file in files)
			{
				if (HasSuffix(file, PictureSuffixes))
					photos.Add(file);
			}
		}

		internal static bool HasSuffix(string file, string[] suffixes)
		{
			string ext = Path.GetExtension(file).ToLower();
			return Array.IndexOf(suffixes, ext) != -1;
		}

		public string[] Photos
		{
			get
			{
				return (string[])photos.ToArray(typeof(string));
			}
		}

		public int Count
		{
			get
			{
				return photos.Count;
			}
		}

		public string this[int index]
		{
			get
			{
				return (string)photos[index];
			}
		}

		/// <summary>
		/// A path already in the list is not added again.
		/// </summary>
		public void Add(string path)
		{
			if (!photos.Contains(path))
				photos.Add(path);
		}

		public void Remove(string path)
		{
			photos.Remove(path);
		}

		public bool Find(string path)
		{
			return photos.Contains(path);
		}
	}
}
