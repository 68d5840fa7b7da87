/*
 * Drives the transfer engine's single instance directly. Each SetUp makes a fresh card under a
 * unique temp folder with a new device id, points the options at it, resets the engine and
 * attaches five handlers that append one text line per event to a synchronized list. The init,
 * done and error handlers also set an AutoResetEvent, so Finished can pump window events until one
 * of them fires. Tests compare the recorded lines, the copied files and each file's status from
 * the engine's details XML, and TearDown resets the engine before deleting the folder so no worker
 * or listener outlives the test.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Xml;
using NUnit.Framework;
using ZendaLin;
using IXVEVO.CUE.Unload;

namespace Tests
{
	/// <summary>
	/// The transfer engine through its own calls, on the stand-in's sample card: 3 pictures in
	/// DCIM/100CAMRA taken 2024-03-20 (IMG_0002.JPG read-only), 2 in DCIM/101CAMRA taken
	/// 2024-04-04, a DPOF order of 3 prints, one share and one panorama intent, and 3 MISC files.
	/// </summary>
	[TestFixture]
	public class UnloadTests
	{
		/// <summary>
		/// Counts cards across the fixture's tests so each test gets a new device id (UNL1, UNL2,
		/// ...), and options saved for one test's device never apply to the next.
		/// </summary>
		static int devices;
		string dir, cards, output, device;
		ArrayList events;
		AutoResetEvent finished;
		Unloader unloader = Unloader.Instance;

		[SetUp]
		public void SetUp()
		{
			dir = Path.Combine(Path.GetTempPath(), "UnloadTests-" + Guid.NewGuid().ToString("N"));
			cards = Path.Combine(dir, "cards");
			output = Path.Combine(dir, "pictures");
			device = "UNL" + (++devices);
			// The card answers at once (-connect 0); SubfolderIndex 2, as the test cases show,
			// puts the pictures directly in output.
			Stubs.makecard.Run(new string[] { device, "-dir", cards, "-taken", "2024-03-20", "-connect", "0" });
			Options.SetOption("unload", "CardsFolder", cards);
			DeviceSelection.CurrentDevice = device;
			Options.SetOption(device, "UnloadDir0", output);
			Options.SetOption(device, "SubfolderIndex", "2");
			Options.SetOption(device, "Delete", "false");
			// Reset comes before the handlers are attached, because ResetEngine sets the handler
			// fields to null and would drop them.
			Shared.ResetEngine();

			// Synchronized because the handlers and the test can reach the list from different
			// threads.
			events = ArrayList.Synchronized(new ArrayList());
			// Init, done and error all set it; WaitOne(0) consumes the signal it sees, so each
			// later wait needs a new event.
			finished = new AutoResetEvent(false);
			unloader.HandleStatus += new Unloader.EventInitializing(OnStatus);
			unloader.HandleInitDone += new Unloader.EventOccurred(OnInitDone);
			unloader.HandleProgress += new Unloader.EventOccurred(OnProgress);
			unloader.HandleDone += new Unloader.EventOccurred(OnDone);
			unloader.HandleError += new Unloader.EventOccurred(OnError);
		}

		[TearDown]
		public void TearDown()
		{
			Shared.ResetEngine();
			Shared.DeleteCards(dir);
		}

		void OnStatus(string message, bool alert) { events.Add("status " + message); }
		void OnInitDone() { events.Add("init"); finished.Set(); }
		/// <summary>
		/// One line per progress event holds the file's number, its percent and its destination,
		/// e.g. "1 0 " when picture 1 starts, with an empty name, and "1 100 &lt;path&gt;" once it
		/// is copied.
		/// </summary>
		void OnProgress() { events.Add(string.Format("{0} {1} {2}", unloader.CurrentFile, unloader.Percent, unloader.FileName)); }
		void OnDone() { events.Add("done"); finished.Set(); }
		void OnError() { events.Add("error " + unloader.ErrorString); finished.Set(); }

		// Until the engine signals that it is done.
		bool Finished()
		{
			// WaitOne(0) only polls, and Until handles window messages between polls, so events
			// raised through the window still arrive.
			return Shared.Until(delegate { return finished.WaitOne(0); }, 10);
		}

		void Initialize()
		{
			unloader.Initialize();
			Assert.IsTrue(Finished(), "no init event");
			Assert.AreEqual("init", events[events.Count - 1]);
			// Drops the init line so that later assertions see only the transfer's own events.
			events.Clear();
		}

		void Unload()
		{
			Initialize();
			unloader.StartUnload();
			Assert.IsTrue(Finished(), "no done event");
		}

		string[] CardPictures()
		{
			// File names only, sorted, so the comparison does not depend on folder order; files
			// outside DCIM are not counted.
			string[] files = Directory.GetFiles(Path.Combine(Path.Combine(cards, device), "DCIM"), "*", SearchOption.AllDirectories);
			for (int i = 0; i < files.Length; i++)
				files[i] = Path.GetFileName(files[i]);
			Array.Sort(files);
			return files;
		}

		string Status(string cameraPath)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(unloader.Details);
			// Reads the status of the file entry whose camerapath matches, e.g. "transferred",
			// "deleted" or "found".
			return doc.SelectSingleNode("fileInfo/file[camerapath='" + cameraPath + "']/status").InnerText;
		}

		/// <summary>
		/// Index 1 names the subfolder from the pictures' year and month, index 2 adds no subfolder
		/// and ignores the subdirectory text, and index 3 uses that text.
		/// </summary>
		[TestCase("1", "ignored", "2024-03", "2024-04")]
		[TestCase("2", "ignored", "", "")]
		[TestCase("3", "Trip", "Trip", "Trip")]
		public void StartUnloadCopiesEveryPictureIntoTheChosenSubfolder(string index, string subfolder, string march, string april)
		{
			Options.SetOption(device, "SubfolderIndex", index);
			Options.SetOption(device, "UnloadSubdirectory", subfolder);
			Unload();

			string[] names = { "IMG_0001.JPG", "IMG_0002.JPG", "IMG_0003.JPG", "IMG_0101.JPG", "IMG_0102.JPG" };
			ArrayList expected = new ArrayList();
			for (int i = 0; i < names.Length; i++)
			{
				// The first three names lie in the card's first folder and the last two in its
				// second, so they split between march and april.
				string pcPath = Path.Combine(Path.Combine(output, i < 3 ? march : april), names[i]);
				string cameraPath = (i < 3 ? "DCIM/100CAMRA/" : "DCIM/101CAMRA/") + names[i];
				// Each picture raises two progress events, at 0 and at 100, numbered from 1 in
				// card order.
				expected.Add((i + 1) + " 0 ");
				expected.Add((i + 1) + " 100 " + pcPath);
				Assert.AreEqual(File.ReadAllBytes(Path.Combine(Path.Combine(cards, device), cameraPath)), File.ReadAllBytes(pcPath));
				Assert.AreEqual("transferred", Status(cameraPath));
			}
			expected.Add("done");
			Assert.AreEqual(expected.ToArray(), events.ToArray());
			// The print order file is reported as found but not copied, and with Delete off all
			// five pictures stay on the card.
			Assert.AreEqual("found", Status("MISC/AUTPRINT.MRK"));
			Assert.AreEqual(5, CardPictures().Length);
		}

		[Test]
		public void DeleteKeepsOnlyTheReadOnlyPicture()
		{
			Options.SetOption(device, "Delete", "true");
			Unload();

			// Four of the five pictures are deleted. The read-only one is counted as
			// write-protected, stays on the card and keeps the status transferred instead of
			// deleted.
			Assert.AreEqual(new string[] { "IMG_0002.JPG" }, CardPictures());
			Assert.AreEqual(4, unloader.FilesDeleted);
			Assert.AreEqual(1, unloader.FilesWriteProtected);
			Assert.AreEqual("transferred", Status("DCIM/100CAMRA/IMG_0002.JPG"));
			Assert.AreEqual("deleted", Status("DCIM/101CAMRA/IMG_0102.JPG"));
			// All five copies sit in output itself, since SetUp's SubfolderIndex 2 adds no
			// subfolder.
			Assert.AreEqual(5, Directory.GetFiles(output).Length);
		}

		[Test]
		public void DeviceWithoutCardGivesTheError()
		{
			// No card folder exists for this id, so Initialize ends with the error event instead
			// of init, carrying the resource message built from the id.
			DeviceSelection.CurrentDevice = "NOCARD";
			unloader.Initialize();
			Assert.IsTrue(Finished());
			Assert.AreEqual("error " + IXVEVO.CUE.Unload.Res.StrErrorNoDevice("NOCARD"), events[events.Count - 1]);
		}

		[Test]
		public void UnwritableDestinationStopsWithAnError()
		{
			Directory.CreateDirectory(dir);
			// A file where the output folder should be makes the first picture's copy fail; the
			// error names that picture and done is never raised.
			File.WriteAllText(output, "a file, not a folder");
			Unload();
			string last = (string)events[events.Count - 1];
			StringAssert.StartsWith("error", last);
			StringAssert.Contains("IMG_0001.JPG", last);
			Assert.IsFalse(events.Contains("done"));
		}

		[Test]
		public void PictureOfTheSameNameIsNotOverwritten()
		{
			Directory.CreateDirectory(output);
			// The file already there keeps its content, and the card's picture is copied under the
			// same name with _1 before the extension.
			File.WriteAllText(Path.Combine(output, "IMG_0001.JPG"), "older picture");
			Unload();
			Assert.AreEqual("older picture", File.ReadAllText(Path.Combine(output, "IMG_0001.JPG")));
			Assert.IsTrue(events.Contains("1 100 " + Path.Combine(output, "IMG_0001_1.JPG")));
		}

		[Test]
		public void StopUnloadEndsAfterTheCurrentPictureWithoutDone()
		{
			Initialize();
			// Used as a progress handler, StopUnload asks the engine to stop on the first event,
			// and that picture is still copied to the end.
			unloader.HandleProgress += new Unloader.EventOccurred(unloader.StopUnload);
			unloader.StartUnload();
			// Waits for the worker to end instead of using Finished, because no done event follows
			// a stop.
			Assert.IsTrue(Shared.EngineDone());
			// Detached again so that the stop does not carry into later tests.
			unloader.HandleProgress -= new Unloader.EventOccurred(unloader.StopUnload);
			Assert.IsFalse(finished.WaitOne(0), "no done event");
			Assert.AreEqual(new object[] { "1 0 ", "1 100 " + Path.Combine(output, "IMG_0001.JPG") }, events.ToArray());
			Assert.AreEqual(1, Directory.GetFiles(output).Length);
		}
	}
}
