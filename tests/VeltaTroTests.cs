/*
 * Runs the requesters, the gallery launcher, the manifest writer, the date checker and the order
 * parser against real files. SetUp makes three small JPEGs of widths 40, 50 and 60 in a fresh temp
 * folder whose name holds a space and an ampersand, rewrites the registry values, deletes the
 * programs' earlier logs and clears the process-wide panorama list. Details builds the file-info
 * XML that maps camera paths to computer paths, and Log waits for the report an outside program
 * writes. Tests check that report, the job or settings files left in the temp folder, or the
 * images produced, and TearDown restores the working directory that one test changes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using NUnit.Framework;
using VeltaTro;

namespace Tests
{
	/// <summary>
	/// VeltaTro's jobs as a caller runs them: pictures in a temp folder described by a details XML
	/// (as the transfer engine writes it), the registry values of "Stubs.exe setup", and the
	/// outside programs' stand-ins, which report what they got in &lt;program&gt;.log in the temp folder.
	/// </summary>
	[TestFixture]
	public class VeltaTroTests
	{
		string dir, cwd;
		string[] pics;

		[SetUp]
		public void SetUp()
		{
			// With a space and an ampersand in the folder name, every path needs quoting on a
			// command line and escaping in XML, as Details does with SecurityElement.Escape.
			dir = Path.Combine(Path.GetTempPath(), "VeltaTro & Tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// The widths differ so that a stitched width shows which pictures were joined, e.g. 40
			// + 50 + 60 = 150 for all three.
			pics = new string[] { Picture("IMG_0001.JPG", 40), Picture("IMG_0002.JPG", 50), Picture("IMG_0003.JPG", 60) };
			// Restores the registry values the requesters use to find their programs; tests that
			// change those values run setup again at the end.
			Stubs.setup.Run(new string[0]);
			foreach (string program in new string[] { "hpqprntw", "hpqisiex", "hpqiscfg", "hpqvpswp", "stitcher" })
				File.Delete(Path.GetTempPath() + program + ".log");
			// MpvWriter keeps every remembered file for the process.
			MpvWriter.GetPanoFiles().Clear();
			// Saved because one test moves the working directory into the temp folder, which
			// TearDown then deletes.
			cwd = Environment.CurrentDirectory;
		}

		[TearDown]
		public void TearDown()
		{
			Environment.CurrentDirectory = cwd;
			Directory.Delete(dir, true);
		}

		string Picture(string name, int width)
		{
			string path = Path.Combine(dir, name);
			Bitmap b = new Bitmap(width, 30);
			b.Save(path, ImageFormat.Jpeg);
			b.Dispose();
			return path;
		}

		// The transfer engine's details: camera path DCIM/100TEST/<name>, the copy, status, date.
		static string Details(string[] paths, string[] dates)
		{
			string xml = "<fileInfo>";
			for (int i = 0; i < paths.Length; i++)
				xml += "<file><camerapath>DCIM/100TEST/" + Path.GetFileName(paths[i]) + "</camerapath><pcpath>" + System.Security.SecurityElement.Escape(paths[i]) +
					"</pcpath><status>new</status><modified>" + (dates == null ? "01/02/2024 10:00:00" : dates[i]) + "</modified></file>";
			return xml + "</fileInfo>";
		}

		static string Log(string program)
		{
			string log = Path.GetTempPath() + program + ".log";
			// Configure and the TurboApp start do not wait for their program.
			for (int i = 0; i < 200 && !File.Exists(log); i++)
				Thread.Sleep(100);
			return File.ReadAllText(log);
		}

		static string Pano(string file, string panid, int width, string placement)
		{
			// One panorama intent: panid groups files into a sequence, the layout's width is the
			// number of pictures in its single row, and placement "x,0" gives the file's column in
			// that row.
			return "<file path='DCIM/100TEST/" + file + "'><intent id='p' label='Panorama' category='Panorama'><service type='stitch'/>" +
				"<panorama><panid>" + panid + "</panid><layout type='row' width='" + width + "' height='1'/><placement>" + placement +
				"</placement></panorama></intent></file>";
		}

		/// <summary>
		/// Four jobs: 2 standard prints of IMG_0001, an index print of IMG_0002, an unparsable
		/// quantity for IMG_0003 and IMG_0404, and 5 prints of IMG_0001 whose source is not quoted.
		/// </summary>
		const string Order = "[HDR]\r\n[JOB]\r\nPRT TYP = STD\r\nPRT QTY = 002\r\n<IMG SRC = \"../DCIM/100TEST/IMG_0001.JPG\">\r\n" +
			"[JOB]\r\nPRT TYP = IDX\r\n<IMG SRC = \"../DCIM/100TEST/IMG_0002.JPG\">\r\n" +
			"[JOB]\r\nPRT TYP = STD\r\nPRT QTY = x\r\n<IMG SRC = \"../DCIM/100TEST/IMG_0003.JPG\">\r\n<IMG SRC = \"../DCIM/100TEST/IMG_0404.JPG\">\r\n" +
			"[JOB]\r\nPRT QTY = 005\r\n<IMG SRC = ../DCIM/100TEST/IMG_0001.JPG>\r\n";

		[Test]
		public void PrintExecuteOrdersEachPictureFoundAs4x6()
		{
			PrintRequester print = new PrintRequester();
			Assert.IsTrue(print.Available());
			// Count totals every job: 2, 1 for the index print, 1 each for the two images under
			// the bad quantity, and 5.
			Assert.AreEqual(2 + 1 + 1 + 1 + 5, print.Count(Order));
			print.Execute(Order, Details(pics, null), "DEV");
			// The index print and the picture missing from the details are left out, the bad quantity is 1.
			StringAssert.Contains("hpqprntw: 2 pictures, 3 prints", Log("hpqprntw"));
			// What is left is IMG_0001 twice and IMG_0003 once, so 2 pictures and 3 prints. The
			// unquoted last job is not parsed, as the parser test below shows, and the job file
			// orders IMG_0001's 2 copies as 4x6 under its computer path.
			XmlDocument job = new XmlDocument();
			job.Load(Path.GetTempPath() + "PrintJob.xml");
			Assert.AreEqual(pics[0], job.SelectSingleNode("//Photo[PhotoSizeList/PhotoSize/StandardSize='in4x6'][PhotoSizeList/PhotoSize/Quantity='2']/Path").InnerText);
		}

		[Test]
		public void PrintNeedsGalleryVersion5AndAnOrderWithPictures()
		{
			RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\MellaDor\DigitalImaging\HP Photo & Imaging Gallery");
			// A program path to this test assembly, which has no file version, makes Available
			// false.
			key.SetValue("ProgramPath", typeof(PrintRequester).Assembly.Location);
			Assert.IsFalse(new PrintRequester().Available(), "no file version");
			// A path to a file that does not exist also makes it false.
			key.SetValue("ProgramPath", Path.Combine(dir, "gallery.exe"));
			Assert.IsFalse(new PrintRequester().Available(), "missing program");
			key.Close();
			File.Delete(Path.GetTempPath() + "PrintJob.xml");
			// An order whose only job names no image writes no job file, so the file deleted just
			// before stays absent.
			new PrintRequester().Execute("[JOB]\r\nPRT QTY = 1\r\n", Details(pics, null), "DEV");
			Assert.IsFalse(File.Exists(Path.GetTempPath() + "PrintJob.xml"));
		}

		[Test]
		public void PanoramaStitchesEachSequenceByPlacementAndCountsFailures()
		{
			string broken = Path.Combine(dir, "IMG_0009.JPG");
			string intent = "<intents>" + Pano("IMG_0001.JPG", "1", 3, "2,0") + Pano("IMG_0002.JPG", "1", 3, "0,0") +
				Pano("IMG_0003.JPG", "1", 3, "1,0") + Pano("IMG_0009.JPG", "2", 1, "0,0") + "</intents>";
			PanoramaRequester pano = new PanoramaRequester();
			Assert.IsTrue(pano.Available());
			// Count gives the number of sequences, not of pictures.
			Assert.AreEqual(2, pano.Count(intent));
			// The second sequence's picture does not exist: the stitcher exits with 2, one failure.
			Assert.AreEqual(1, pano.SExecute(intent, Details(new string[] { pics[0], pics[1], pics[2], broken }, null), "DEV"));
			string result = Path.Combine(dir, "IMG_0001-P.jpg");
			// The result is named after the sequence's first file in intent order with -P added,
			// and it is the only file remembered for the gallery.
			Assert.AreEqual(new string[] { dir + "\\IMG_0001-P.jpg" }, MpvWriter.GetPanoFiles().ToArray());
			using (Image stitched = Image.FromFile(result))
				Assert.AreEqual(150, stitched.Width);
			Assert.IsTrue(Log("stitcher").IndexOf("cannot stitch") > 0);
		}

		[Test]
		public void PanoramaMakerGetsSortedPictures()
		{
			// Runs setup with the arcsoft argument for this test only; the finally block runs the
			// plain setup again so later tests find the usual values.
			Stubs.setup.Run(new string[] { "arcsoft" });
			try
			{
				// In intent order IMG_0003 comes first but its placement puts it second, so the
				// settings file lists pics[0] first while the result still takes IMG_0003's name.
				string intent = "<intents>" + Pano("IMG_0003.JPG", "7", 2, "0,0") + Pano("IMG_0001.JPG", "7", 2, "1,0") + "</intents>";
				// The settings file in a folder whose name has a space, as the temp folder's may.
				PanoramaRequester pano = new PanoramaRequester();
				typeof(PanoramaRequester).GetField("panXmlFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(pano, Path.Combine(dir, "Panorama.XML"));
				Assert.AreEqual(0, pano.SExecute(intent, Details(pics, null), "DEV"));
				XmlDocument settings = new XmlDocument();
				settings.Load(Path.Combine(dir, "Panorama.XML"));
				Assert.AreEqual(pics[0], settings.SelectSingleNode("printlist/files/file").InnerText);
				using (Image stitched = Image.FromFile(Path.Combine(dir, "IMG_0003-P.jpg")))
					Assert.AreEqual(100, stitched.Width);
			}
			finally
			{
				Stubs.setup.Run(new string[0]);
			}
		}

		[Test]
		public void TestHPStitchingStitchesEachFolderIntoOutput()
		{
			string input = Path.Combine(dir, "input"), output = Path.Combine(dir, "output");
			// Each folder under input is stitched as one panorama; here folder a holds the first
			// two pictures renamed A1 and A2.
			Directory.CreateDirectory(Path.Combine(input, "a"));
			Directory.CreateDirectory(output);
			File.Move(pics[0], Path.Combine(input, "a/A1.JPG"));
			File.Move(pics[1], Path.Combine(input, "a/A2.JPG"));
			// The third argument appears as exposureadj true in the settings file written to the
			// temp folder.
			new PanoramaRequester().TestHPStitching(input, output, true);
			Assert.IsTrue(File.Exists(Path.Combine(output, "A2-P.jpg")));
			XmlDocument settings = new XmlDocument();
			settings.Load(Path.GetTempPath() + "TestPano.XML");
			Assert.AreEqual("true", settings.SelectSingleNode("//exposureadj").InnerText);
		}

		[Test]
		public void EServiceSharesIntentsGroupedAndConfigures()
		{
			// One panorama intent plus a share intent on each of the three pictures; Count gives
			// 3, so only the share files are counted.
			string intent = "<intents>" + Pano("IMG_0001.JPG", "1", 1, "0,0");
			foreach (string p in pics)
				intent += "<file path='DCIM/100TEST/" + Path.GetFileName(p) + "'><intent id='mail' label='E-mail &amp; web' category='Share'><service type='email'/></intent></file>";
			intent += "</intents>";
			EServiceRequester share = new EServiceRequester();
			Assert.IsTrue(share.Available());
			Assert.AreEqual(3, share.Count(intent));
			share.Execute(intent, Details(pics, null), "DEV");
			// The label, escaped as &amp; in the intent XML, reaches the program as a plain
			// ampersand, and all three files go to it as one group for intent mail.
			StringAssert.Contains("intent mail \"E-mail & web\" (email): 3 files", Log("hpqisiex"));
			// The device id passed to Configure is the one that reaches the setup program's
			// report.
			share.Configure("DEV7");
			StringAssert.Contains("for device DEV7", Log("hpqiscfg"));
		}

		[Test]
		public void EServiceWritesTurboAppsTasksAndStartsThem()
		{
			// The task files are written under turboapps in the current directory, here the test
			// folder.
			Environment.CurrentDirectory = dir;
			string intent = "<intents>";
			foreach (string p in pics)
				intent += "<file path='DCIM/100TEST/" + Path.GetFileName(p) + "'><intent id='t' label='Album' category='TurboApps'>" +
					"<service type='turbo'><blades><blade><MakeAlbum/></blade></blades></service></intent></file>";
			// Mono 6.8 opens no document with a program (its fallback to xdg-open never runs), so
			// starting the task file fails there.
			Assert.Throws<System.ComponentModel.Win32Exception>(delegate { new EServiceRequester().Execute(intent + "</intents>", Details(pics, null), "DEV"); });
			// The list file holds each picture's computer path, one per line, in intent order.
			Assert.AreEqual(pics, File.ReadAllLines("turboapps/Album.txt"));
			XmlDocument task = new XmlDocument();
			task.Load("turboapps/Album.trb");
			// The task opens with a blade that loads that list by its full path, and the intent's
			// own MakeAlbum blade follows as the second.
			Assert.AreEqual(dir + "\\turboapps\\Album.txt", task.SelectSingleNode("service/blades/blade/OpenFileList/fileName").InnerText);
			Assert.IsNotNull(task.SelectSingleNode("service/blades/blade[2]/MakeAlbum"));
		}

		[Test]
		public void ProgramsNeedTheInstallFolder()
		{
			RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\MellaDor\DigitalImaging");
			// Without InstallFolder the share program cannot be found, and the gallery launch
			// throws.
			key.DeleteValue("InstallFolder");
			key.Close();
			try
			{
				Assert.IsFalse(new EServiceRequester().Available());
				Exception e = Assert.Throws<Exception>(delegate { new GalleryLauncher().LaunchGallery(Details(pics, null)); });
				StringAssert.StartsWith("No ProgamPath", e.Message);
			}
			finally
			{
				// Restores the deleted value for the tests that follow.
				Stubs.setup.Run(new string[0]);
			}
		}

		[Test]
		public void GalleryViewsNewPicturesThenPanoramas()
		{
			// A remembered panorama file is listed after the new pictures in the viewer's report.
			MpvWriter.RememberFile(pics[0]);
			string details = Details(pics, null);
			int at = details.IndexOf("<status>new");
			// The first picture was found on the computer already, so only the panorama shows it.
			new GalleryLauncher().LaunchGallery(details.Substring(0, at) + "<status>found" + details.Substring(at + 11));
			string[] lines = Log("hpqvpswp").Split('\n');
			Assert.AreEqual(new string[] { "  1 " + pics[1], "  2 " + pics[2], "  3 " + pics[0], "hpqvpswp: 3 pictures" }, new string[] { lines[1], lines[2], lines[3], lines[4] });
		}

		[Test]
		public void MpvManifestsListFilesAndRenditions()
		{
			string manifest = Path.Combine(dir, "a.mpv");
			XmlNamespaceManager ns = new XmlNamespaceManager(new NameTable());
			ns.AddNamespace("mpv", "http://ns.osta.org/mpv/1.0/");
			ns.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
			MpvWriter.RememberFile(pics[0]);
			// A title with & and < has to come back unchanged from the XML, and the remembered
			// file comes first as ID0, ahead of the list's picture.
			Assert.IsTrue(new MpvWriter().CreateXmlFile(manifest, "T & <U>", new ArrayList(new string[] { pics[2] })));
			XmlDocument d = new XmlDocument();
			d.Load(manifest);
			Assert.AreEqual(pics[0], d.SelectSingleNode("//mpv:Still[@mpv:id='ID0']/mpv:LastURL", ns).InnerText);
			Assert.AreEqual("T & <U>", d.SelectSingleNode("//dc:title", ns).InnerText);
			ArrayList many = new ArrayList();
			// Eleven entries cycle through the three pictures, so id numbers reach two digits.
			for (int i = 0; i < 11; i++)
				many.Add(pics[i % 3]);
			// The same list passed three times gives 33 Still entries, and ID10 must appear
			// exactly once among them.
			Assert.IsTrue(new MpvWriter().CreateXmlFile(manifest, "T", many, many, many));
			d.Load(manifest);
			Assert.AreEqual(33, d.SelectNodes("//mpv:AssetList/mpv:Still", ns).Count);
			Assert.AreEqual(1, d.SelectNodes("//mpv:Still[@mpv:id='ID10']", ns).Count, "each id once");
			// The screen rendition of ID2 points by id to another Still, whose LastURL must be the
			// same picture, pics[2].
			string screen = d.SelectSingleNode("//mpv:Still[@mpv:id='ID2']/mpv:Rendition[@mpv:renditionUsage='screen']/mpv:StillRef/@mpv:idRef", ns).Value;
			Assert.AreEqual(pics[2], d.SelectSingleNode("//mpv:Still[@mpv:id='" + screen + "']/mpv:LastURL", ns).InnerText);
			// An empty first list with null renditions writes no manifest and returns false.
			Assert.IsFalse(new MpvWriter().CreateXmlFile(manifest, "T", new ArrayList(), null, null));
		}

		[Test]
		public void PrintJobsCompareWithNull()
		{
			BinPackData none = null;
			// Comparing a null BinPackData with == and != returns these results without throwing.
			Assert.IsTrue(none == null);
			Assert.IsTrue(none != new BinPackData());
		}

		[Test]
		public void DateCheckerFindsRangeSuspiciousDatesAndShiftsThem()
		{
			// Two hundred days before now, formatted like the details' modified values, serves as
			// a device clock that is too far behind.
			string old = DateTime.Now.AddDays(-200).ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
			// The first two pictures' dates are ten days apart, and the third file is moved under
			// MISC so it no longer counts as a camera photo.
			string details = Details(pics, new string[] { "01/02/2024 10:00:00", "01/12/2024 10:00:00", "01/01/2000 00:00:00" })
				.Replace("<camerapath>DCIM/100TEST/IMG_0003.JPG", "<camerapath>MISC/IMG_0003.JPG");
			DateChecker dates = new DateChecker();
			dates.DateInfo = details;
			dates.FileMapping = details;
			Assert.AreEqual(3, dates.NumPhotos);
			Assert.AreEqual(2, dates.NumSuspicious, "the MISC file is not a camera photo");
			Assert.IsTrue(dates.HasSuspiciousDates);
			// First and last dates span the camera photos only, so the MISC file's date plays no
			// part.
			Assert.AreEqual(new DateTime(2024, 1, 2).ToLongDateString(), dates.FirstDate);
			Assert.AreEqual(new DateTime(2024, 1, 12).ToLongDateString(), dates.LastDate);
			dates.NewFirstDate = "03/01/2024 10:00:00";
			// Setting a new first date shifts every photo by the same span, so the last date keeps
			// its ten-day gap, and the details XML carries the shifted times.
			Assert.AreEqual(new DateTime(2024, 3, 11).ToLongDateString(), dates.NewLastDate);
			StringAssert.Contains("<modified>03/11/2024 10:00:00</modified>", dates.GetDateInfoXml());
			dates.AdjustPhotoDates();
			// AdjustPhotoDates writes each shifted date as the file's last-write time.
			Assert.AreEqual(new DateTime(2024, 3, 1, 10, 0, 0), File.GetLastWriteTime(pics[0]));
			// A device clock close to now passes, while one 200 days behind is flagged.
			Assert.IsFalse(dates.BadDeviceDate("<time>" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "</time>"));
			Assert.IsTrue(dates.BadDeviceDate("<time>" + old + "</time>"));
		}

		[Test]
		public void DpofParseKeepsJobsAndImageMapKeepsFirstPath()
		{
			ArrayList items = new DpofParser(Order).Parse();
			Assert.AreEqual(3, items.Count, "the last job's only image is unquoted");
			Assert.AreEqual(2, ((DpofItem)items[0]).Copies);
			Assert.IsTrue(((DpofItem)items[1]).IndexPrint);
			// The third job keeps both of its images as written, including the one that is missing
			// from the details.
			Assert.AreEqual(new string[] { "../DCIM/100TEST/IMG_0003.JPG", "../DCIM/100TEST/IMG_0404.JPG" }, ToArray(((DpofItem)items[2]).GetImages()));
			// A quantity of 0 counts no prints.
			Assert.AreEqual(0, DpofParser.DpofCounter("[JOB]\r\nPRT QTY = 0\r\n<IMG SRC = \"A.JPG\">\r\n"));
			// Two entries share the camera name IMG_0001.JPG, and the map keeps the first entry's
			// path.
			string details = Details(new string[] { pics[0], pics[1] + "x" }, null).Replace("IMG_0002.JPGx</camerapath>", "IMG_0001.JPG</camerapath>");
			Assert.AreEqual(pics[0], ImageMapFile.ImageMap(details)["IMG_0001.JPG"]);
			// The same XML text returns the same map object, not a rebuilt one.
			Assert.AreSame(ImageMapFile.ImageMap(details), ImageMapFile.ImageMap(details));
			Assert.AreEqual(pics[1], ImageMapFile.ImageMap(Details(pics, null))["IMG_0002.JPG"], "another XML builds the map again");
		}

		static string[] ToArray(System.Collections.Specialized.StringCollection c)
		{
			// Copied into an array so that NUnit compares the elements in order.
			string[] a = new string[c.Count];
			c.CopyTo(a, 0);
			return a;
		}
	}
}
