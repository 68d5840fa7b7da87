/*
 * Builds ArrayLists of file and directory paths, either from one directory or from a whole
 * directory tree. The recursive forms share a private helper that appends into one list as it
 * walks the tree depth-first. A directory that does not exist yields an empty list rather than an
 * exception.
 */
using System.IO;
using System.Collections;
using NUnit.Framework;

namespace ZendaLin {
	/// <summary>
	/// Subroutines for listing directories and files.  Takes data
	/// regarding a directory and assembles & filters lists of files
	/// and directories.
	/// </summary>
	[TestFixture]
	public class Lister {
		
		public static ArrayList ListFiles () {
			return ListFiles(Directory.GetCurrentDirectory());
		}

		public static ArrayList ListFiles (string dirName) {
			return ListFiles(dirName, "*");
		}
		
		/// <summary>
		/// The suffix becomes the pattern "*."+suffix, so the default "*" gives "*.*" and "jpg"
		/// gives "*.jpg". Subdirectories are not searched.
		/// </summary>
		public static ArrayList ListFiles (string dirName, string suffix) {
			ArrayList list = new ArrayList();
			if ( Directory.Exists(dirName) ) 
				foreach (string file in Directory.GetFiles(dirName, "*."+suffix))
					list.Add(file);
			return list;
		}

		public static ArrayList ListRecursiveFiles () {
			return ListRecursiveFiles(Directory.GetCurrentDirectory());
		}

		public static ArrayList ListRecursiveFiles (string dirName) {
			return ListRecursiveFiles(dirName, "*");
		}
		
		public static ArrayList ListRecursiveFiles (string dirName, string suffix) {
			ArrayList list = new ArrayList();
			ListRecursiveFiles(ref list, dirName, suffix);
			return list;
		}

		/// <summary>
		/// Adds a directory's own matches before descending into each subdirectory, so parent files
		/// come before child files in the list.
		/// </summary>
		private static void ListRecursiveFiles(ref ArrayList list, string dir, string suffix) {
			if ( !Directory.Exists(dir) ) return;

			// First, get all the matching files
			string[] files = Directory.GetFiles(dir , "*."+suffix);
			foreach (string file in files)
				list.Add(file);

			// Then, recurse each directory
			foreach (string d in Directory.GetDirectories(dir)) 
				ListRecursiveFiles(ref list, d, suffix);
		}

		public static ArrayList ListRecursiveDirectories () {
			return ListRecursiveDirectories(Directory.GetCurrentDirectory());
		}

		public static ArrayList ListRecursiveDirectories (string dirName) {
			ArrayList list = new ArrayList();
			ListRecursiveDirectories(ref list, dirName);
			return list;
		}

		/// <summary>
		/// Pre-order walk: the root comes first, then each subtree in turn. For a missing root,
		/// nothing is added.
		/// </summary>
		private static void ListRecursiveDirectories (ref ArrayList list, string dir) {
			if ( !Directory.Exists(dir) ) return;
			list.Add(dir);

			// Then, recurse each directory
			foreach (string d in Directory.GetDirectories(dir)) 
				ListRecursiveDirectories(ref list, d);
		}

		/// <summary>
		/// Unlike ListFiles, the pattern is used as given, with no "*." prefix. Null or empty
		/// inputs fall back to the current directory and "*".
		/// </summary>
		public static ArrayList FindFiles (string dir, string filePattern) {
			if ((dir == null)||(dir == "")) dir = Directory.GetCurrentDirectory();
			if ((filePattern == null)||(filePattern == "")) filePattern = "*";
			ArrayList allfiles = new ArrayList();
			ArrayList dirs = Lister.ListRecursiveDirectories (dir);
			foreach (string directory in dirs)
				foreach (string file in Directory.GetFiles(directory, filePattern))
					allfiles.Add(file);
			return allfiles;
		}

		[Test]
		public void TestDirectoryListing () {
			int expectedNumImages = Test.NumImages;
			// Both bounds are strict, so only 4 through 19 images pass.
			Assert.IsTrue(
				expectedNumImages > 3 	// Expect lots of images
				&& expectedNumImages < 20,	// We only expect a handful
				"Wrong number of test images. Should be between 3 and 20."
			);
		}

	}
}
