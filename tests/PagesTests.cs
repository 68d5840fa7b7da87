/*
 * Drives the wizard's pages one at a time against a freshly made sample card. Each test builds a
 * card with Card, may connect it, runs a transfer through Transfer, then loads later pages through
 * Page and checks the panel shown, the transferred files and the logs the outside programs leave
 * in the temp folder. Page returns DiaForm.AutoNext, so true means the page had nothing to ask.
 * Card must come before Connect and Transfer because it sets the current device and the options
 * they read.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using NUnit.Framework;
using ZendaLin;
using IXVEVO.CUE.DIA;
using IXVEVO.CUE.Unload;

namespace Tests
{
	/// <summary>
	/// The wizard's pages from CamDate to ImageZone, each loaded by CenterPanel.LoadPage as the
	/// wizard loads it, on the stand-in's sample card: DCIM/100CAMRA/IMG_0001..3.JPG taken at
	/// 10, 11 and 12 o'clock, DCIM/101CAMRA/IMG_0101..2.JPG fifteen days later at 13 and 14
	/// o'clock, a DPOF order, a share intent on IMG_0003.JPG and a panorama of IMG_0101 and
	/// IMG_0102. The outside programs' stand-ins report in the temp folder.
	/// </summary>
	[TestFixture]
	public class PagesTests
	{
		/// <summary>
		/// Counts cards across tests so each one gets a new device name (PAG1, PAG2, ...) and its
		/// options sit under a key of their own.
		/// </summary>
		static int devices;
		string dir, card, device, pictures, tmp = Path.GetTempPath();
		Form form;
		CenterPanel center;

		[SetUp]
		public void SetUp()
		{
			// A GUID-named folder per test keeps cards and transferred pictures apart from earlier
			// runs.
			dir = Path.Combine(tmp, "PagesTests-" + Guid.NewGuid().ToString("N"));
			pictures = Path.Combine(dir, "pictures");
			Directory.CreateDirectory(dir);
			Stubs.setup.Run(new string[0]);
			// Clearing old logs lets Report's empty string mean that the program was not started;
			// File.Delete is no error on a missing file.
			foreach (string log in new string[] { "stitcher.log", "hpqisiex.log", "hpqvpswp.log", "hpqsnapf.log" })
				File.Delete(tmp + log);
			Shared.ResetWizard();
			DiaForm.Mode = DiaForm.FormMode.START;

			form = new Form();
			form.Controls.Add(new ButtonPanel());
			center = new CenterPanel();
			form.Controls.Add(center);
			form.Show();
		}

		[TearDown]
		public void TearDown()
		{
			form.Dispose();
			Shared.ResetEngine();
			Shared.DeleteCards(dir);
			// The upload program copies pictures into this temp folder, so it is removed to keep
			// one test's uploads out of the next.
			if (Directory.Exists(tmp + "Snapfish"))
				Directory.Delete(tmp + "Snapfish", true);
		}

		// A new sample card, the current device, transferring into dir/pictures with no subfolder.
		void Card(params string[] args)
		{
			device = "PAG" + (++devices);
			// Builds makecard's arguments: the device, then -dir dir -connect 0, then the extras
			// from index 5. Card("-clockdays", "100") gives 2 + 5 = 7 entries: PAG1 -dir dir
			// -connect 0 -clockdays 100.
			string[] makecard = new string[args.Length + 5];
			makecard[0] = device;
			new string[] { "-dir", dir, "-connect", "0" }.CopyTo(makecard, 1);
			args.CopyTo(makecard, 5);
			Stubs.makecard.Run(makecard);
			// makecard puts the card in a folder named after the device inside dir.
			card = Path.Combine(dir, device);
			Options.SetOption("unload", "CardsFolder", dir);
			DeviceSelection.CurrentDevice = device;
			Options.SetOption(device, "UnloadDir0", pictures);
			Options.SetOption(device, "SubfolderIndex", "2");
			Options.SetOption("unload", "ProgressPanel", "Single");
		}

		// As the Start page: the camera is connected.
		void Connect()
		{
			Unloader.Instance.Initialize();
			Assert.IsTrue(Shared.Until(delegate { return Unloader.Instance.IsInitialized; }, 10), "connected");
		}

		// The Progress page until the transfer is over, then the Print page (which takes the details).
		void Transfer()
		{
			ProgressPrintPanel panel = Shared.Transfer(form);
			// Pumps messages for about 20 x 20 ms so work the transfer posted to the form runs
			// before the panel is disposed.
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			panel.Dispose();
			// The Print page reads this mode; the assert then requires that it moved on.
			DiaForm.Mode = DiaForm.FormMode.UNLOAD_DONE;
			Assert.IsTrue(Page("Print"));
		}

		// Loads the page; true when it moved on at once, false when it shows a panel.
		bool Page(string page)
		{
			center.LoadPage(page);
			return DiaForm.AutoNext;
		}

		string Picture(string name)
		{
			return Path.Combine(pictures, name);
		}

		string Report(string program)
		{
			// A missing log reads as "", so the reports can be concatenated and compared with "".
			return File.Exists(tmp + program + ".log") ? File.ReadAllText(tmp + program + ".log") : "";
		}

		[Test]
		public void PagesMoveOnWhenNothingCallsForThem()
		{
			Card();
			// Without INTENTS.XML the card has no share intent or panorama, and ShowImageZone
			// false keeps the viewer off. Together with the unchanged timestamp and the empty
			// reports, this shows each page passed without doing anything.
			File.Delete(Path.Combine(card, "MISC/INTENTS.XML"));
			Options.SetOption("unload", "ShowImageZone", "false");
			Connect();
			Assert.IsTrue(Page("CamDate"), "camera clock right");
			Assert.IsTrue(Page("PhotoDate"), "pictures of this month");
			Transfer();
			DateTime taken = File.GetLastWriteTime(Picture("IMG_0001.JPG"));
			foreach (string page in new string[] { "Rename", "Panorama", "InstantShare", "DateFix", "Keyword", "ApplyKeyword", "Snapfish", "ImageZone" })
				Assert.IsTrue(Page(page), page);
			Assert.AreEqual("", center.GetPanelType());
			Assert.AreEqual(taken, File.GetLastWriteTime(Picture("IMG_0001.JPG")));
			Assert.AreEqual("", Report("stitcher") + Report("hpqisiex") + Report("hpqvpswp") + Report("hpqsnapf"));
			Assert.IsFalse(Intent.ViewerLaunched);
		}

		[Test]
		public void CamDateWarnsWhenTheCameraClockIsOff()
		{
			// A camera clock 100 days off makes CamDate stop on its panel.
			Card("-clockdays", "100");
			Connect();
			Assert.IsFalse(Page("CamDate"));
			Assert.AreEqual("CamDatePanel", center.GetPanelType());
		}

		[Test]
		public void SuspiciousDatesAreFixedOnTheTransferredPictures()
		{
			// Pictures taken two years ago count as suspicious, so PhotoDate shows its panel.
			Card("-taken", DateTime.Today.AddYears(-2).ToString("yyyy-MM-dd"));
			Connect();
			Assert.IsFalse(Page("PhotoDate"));
			Assert.AreEqual("PhotoDatePanel", center.GetPanelType());
			DateTime first = DateTime.Today.AddDays(-30);
			((CheckBox)Shared.Find(center, typeof(CheckBox), null)).Checked = true;
			((DateTimePicker)Shared.Find(center, typeof(DateTimePicker), null)).Value = first;

			// The Progress page reads the card's dates again; the choice stays.
			Transfer();
			Assert.IsTrue(Page("DateFix"));
			Assert.AreEqual(first, File.GetLastWriteTime(Picture("IMG_0001.JPG")));
			// The spacing between pictures is kept. IMG_0101 was taken 15 days after IMG_0001 and
			// at 13 rather than 10 o'clock, so it lands at first + 15 days + 3 hours.
			Assert.AreEqual(first.AddDays(15).AddHours(3), File.GetLastWriteTime(Picture("IMG_0101.JPG")));
		}

		/// <summary>
		/// Base Trip with counter 7 gives Trip007.JPG for the first picture renamed.
		/// </summary>
		[TestCase("true", "Trip007.JPG")]
		public void RenameAfterTransferAndLaterPagesUseTheNewNames(string rename, string first)
		{
			Card();
			Options.SetOption(device, "Rename", rename);
			Options.SetOption(device, "RenameBase", "Trip");
			Options.SetOption(device, "RenameCounter", "7");
			Options.SetOption("unload", "ShowImageZone", "true");
			Transfer();
			Assert.IsTrue(Page("Rename"));
			// The five transferred pictures are renamed in place, so there are still five files.
			Assert.AreEqual(5, Directory.GetFiles(pictures).Length);
			Assert.IsTrue(File.Exists(Picture(first)));

			Assert.IsTrue(Page("Panorama"));
			Assert.AreEqual(0, Intent.Instance.PanoFails, Report("stitcher"));
			Assert.IsTrue(Page("ImageZone"));
			Assert.IsTrue(Intent.ViewerLaunched);
			StringAssert.Contains(first, Report("hpqvpswp"));
			StringAssert.DoesNotContain("(missing)", Report("hpqvpswp"));
			// Six: one more than the five files counted after renaming.
			StringAssert.Contains("hpqvpswp: 6 pictures", Report("hpqvpswp"));
		}

		[Test]
		public void KeywordsChosenEditedAndApplied()
		{
			Card();
			Options.SetOption(device, "ShowKeyword", "true");
			Transfer();
			// ShowKeyword true makes the Keyword page show its panel rather than move on.
			Assert.IsFalse(Page("Keyword"));
			Assert.AreEqual("KeywordPanel", center.GetPanelType());

			EditKeywords();
			CheckedListBox list = (CheckedListBox)Shared.Find(center, typeof(CheckedListBox), null);
			int i = list.Items.IndexOf(device);
			Assert.AreNotEqual(-1, i, "keyword added");
			Application.DoEvents();  // Mono lays the refilled list out before an item can be selected
			list.SetItemChecked(i, true);
			list.SelectedIndex = i;

			// Edit refills the list with nothing checked: nothing is applied. Then the selected item is checked.
			EditKeywords();
			Application.DoEvents();
			Assert.IsTrue(Page("ApplyKeyword"));
			// With nothing checked, ApplyKeyword writes no entry for the pictures into
			// Keywords.xml.
			StringAssert.DoesNotContain(Picture("IMG_0001.JPG"), File.ReadAllText(tmp + "Keywords.xml"));
			list.SelectedIndex = i;
			list.SetItemChecked(i, true);
			Assert.IsTrue(Page("ApplyKeyword"));

			XmlDocument store = new XmlDocument();
			store.Load(tmp + "Keywords.xml");
			foreach (string name in new string[] { "IMG_0001.JPG", "IMG_0002.JPG", "IMG_0003.JPG", "IMG_0101.JPG", "IMG_0102.JPG" })
				Assert.IsNotNull(store.SelectSingleNode("keywords/file[@path='" + Picture(name) + "'][keyword='" + device + "']"), name);
		}

		// Edit lets the user add a keyword in a dialog, answered here.
		void EditKeywords()
		{
			// PerformClick blocks while the modal dialog runs, and this timer ticks inside that
			// dialog's loop to answer it.
			System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
			answer.Interval = 100;
			answer.Tick += new EventHandler(OnAnswerKeyword);
			answer.Start();
			((Button)Shared.Find(center, typeof(Button), "Edit Keywords...")).PerformClick();
			answer.Dispose();
		}

		void OnAnswerKeyword(object sender, EventArgs e)
		{
			foreach (Form f in Application.OpenForms)
			{
				// Modal picks out the dialog among the open forms. The timer is stopped first so a
				// later tick cannot answer a second time.
				if (f.Modal)
				{
					((System.Windows.Forms.Timer)sender).Stop();
					Shared.Find(f, typeof(TextBox), null).Text = device;
					((Button)f.AcceptButton).PerformClick();
					return;
				}
			}
		}

		/// <summary>
		/// Only the failure case runs. Text in IMG_0101.JPG makes the stitcher's image load fail
		/// and exit with 2, which counts as one panorama failure; the Summary then shows its Help
		/// button.
		/// </summary>
		[TestCase(true)]
		public void PanoramaStitchedOrItsFailureShownInTheSummary(bool unreadable)
		{
			Card();
			Transfer();
			if (unreadable)
				File.WriteAllText(Picture("IMG_0101.JPG"), "not a picture");
			Assert.IsTrue(Page("Panorama"));
			Assert.AreEqual(unreadable ? 1 : 0, Intent.Instance.PanoFails);
			StringAssert.Contains(unreadable ? "cannot stitch" : "2 pictures stitched", Report("stitcher"));

			Assert.IsFalse(Page("Summary"));
			Assert.AreEqual(unreadable, Shared.Find(form, typeof(Button), "Help").Visible, "help button");
		}

		[Test]
		public void ShareIntentsExecutedAndCountedInTheSummary()
		{
			Card();
			Transfer();
			Assert.IsTrue(Page("InstantShare"));
			// The share program's report lists the intent id, the quoted album name, the kind and
			// each file on an indented line.
			StringAssert.Contains("intent share1 \"Family\" (email): 1 files\n    " + Picture("IMG_0003.JPG"), Report("hpqisiex"));
			Assert.IsFalse(Page("Summary"));
			// The Summary's label is its shared-count format filled with 1.
			Assert.IsNotNull(Shared.Find(center, typeof(Label), string.Format(IXVEVO.CUE.DIA.Res.StrSummaryShared, 1)));
		}

		[Test]
		public void SnapfishButtonHandsThePicturesToTheUploader()
		{
			// With InstallFolder pointing into dir, no uploader is there until setup runs again.
			RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\MellaDor\DigitalImaging");
			key.SetValue("InstallFolder", dir + Path.DirectorySeparatorChar);
			key.Close();
			Assert.IsFalse(Intent.Instance.ShowSnapfish(), "no uploader installed");
			Stubs.setup.Run(new string[0]);
			Assert.IsTrue(Intent.Instance.ShowSnapfish());

			Card();
			Transfer();
			// As if the Start page's upload button had begun the transfer; all five pictures are
			// then handed over.
			Intent.SnapfishTransfer = true;
			Assert.IsTrue(Page("Snapfish"));
			StringAssert.Contains("hpqsnapf: 5 pictures uploaded", Report("hpqsnapf"));
		}
	}
}
