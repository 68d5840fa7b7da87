/*
 * An NUnit fixture plus static helpers that give other tests a folder of sample images. Directory
 * reads the saved option, and when that folder is missing it prompts for a new one and stores it;
 * Images lists the picture files found there.
 */
using System;
using System.IO;
using NUnit.Framework;

namespace ZendaLin {
	[TestFixture]
	public class Test {
		public static String Directory {
			get {
				String s = Options.GetOption(
					"unload", 
					"TestDirectory", 
					@"c:\temp\test");

				if (!System.IO.Directory.Exists(s)) {
					System.Windows.Forms.MessageBox.Show(Res.StrPromptTestDir);
					s = PathPrompt.PromptForDirectory(Res.StrTitleTestFolder, @"c:\");
					// Saved through the setter, so later reads find the chosen folder without
					// prompting again.
					Directory = s;
				}

				return s;
			}
			set {
				Options.SetOption("unload", "TestDirectory", value);
			}
		}

		public static String[] Images {
			get {
				if (!System.IO.Directory.Exists(Directory)) {
					throw new Exception(
						"Need to have test images in " + Directory);
				}

				PhotoImageList pil = new PhotoImageList();
				
				pil.ListMediaFiles(
					Directory, 
					MediaType.Picture, 
					true);

				return pil.Photos;
			}
		}

		public static int NumImages {
			get {
				return Images.Length;
			}
		}

		public static void Sleep(float seconds) {
			System.Threading.Thread.Sleep((int)(seconds * 1000));
		}

		[Test] public void DoTest() {
			Assert.IsTrue(System.IO.Directory.Exists(Directory), 
				"Invalid directory, " + Directory);
			int n = NumImages;
			// Passes only with 4 to 19 images in the folder.
			Assert.IsTrue(n > 3 && n < 20, "TestDirectoryListing");
		}
	}
}
