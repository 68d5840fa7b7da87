using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using ZendaLin;
using IXVEVO.CUE.DIA;
using IXVEVO.CUE.Unload;

namespace Tests
{
	/// <summary>
	/// Transfer and print: the Start page's Print button (progress panel CopiesGallery), Cancel
	/// after the transfer, and a plain transfer of a card with a DPOF order. The card is the
	/// stand-in's sample (its DPOF order: IMG_0001.JPG twice, IMG_0101.JPG once); the print
	/// program's stand-in reports what it got in hpqprntw.log in the temp folder.
	/// </summary>
	[TestFixture]
	public class PrintTests
	{
		static int devices;
		string dir, printLog;
		Form form;

		[SetUp]
		public void SetUp()
		{
			dir = Path.Combine(Path.GetTempPath(), "PrintTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Stubs.setup.Run(new string[0]);
			printLog = Path.GetTempPath() + "hpqprntw.log";
			File.Delete(printLog);
			Shared.ResetWizard();
			form = new Form();
			form.Controls.Add(new ButtonPanel());
			form.Show();
		}

		[TearDown]
		public void TearDown()
		{
			form.Dispose();
			Shared.ResetEngine();
			File.Delete(printLog);
			Shared.DeleteCards(dir);
		}

		// Transfers a new sample card into dir/pictures with the given progress panel, as the Start
		// page's Print (CopiesGallery) and Transfer (Single) buttons do.
		ProgressPrintPanel Transfer(string mode)
		{
			string device = "PRT" + (++devices);
			Stubs.makecard.Run(new string[] { device, "-dir", dir, "-connect", "0" });
			Options.SetOption("unload", "CardsFolder", dir);
			DeviceSelection.CurrentDevice = device;
			Options.SetOption(device, "UnloadDir0", Path.Combine(dir, "pictures"));
			Options.SetOption(device, "SubfolderIndex", "2");
			Options.SetOption("unload", "ProgressPanel", mode);
			Options.SetOption("unload", "DefaultPrints", "1");

			ProgressPrintPanel panel = Shared.Transfer(form);
			DiaForm.Mode = DiaForm.FormMode.UNLOAD_DONE;
			return panel;
		}

		// The Print page, then the page the form goes on to.
		string PrintPage()
		{
			new CenterPanel().LoadPage("Print");
			Assert.IsTrue(DiaForm.AutoNext, "moves on");
			return File.Exists(printLog) ? File.ReadAllText(printLog) : "";
		}

		// The copies selection of the thumbnail of a picture.
		static CopiesSelection Copies(CopiesGallery gallery, string cameraName)
		{
			foreach (PictureControl thumbnail in gallery.Controls)
				if (FileNameMapping.CameraName(thumbnail.Path) == cameraName)
					return (CopiesSelection)Shared.Find(thumbnail, typeof(CopiesSelection), null);
			return null;
		}

		static void Click(Control parent, string text)
		{
			((Button)Shared.Find(parent, typeof(Button), text)).PerformClick();
		}

		[Test]
		public void PrintButtonSetsCopiesAndPrintsThem()
		{
			ProgressPrintPanel panel = Transfer("CopiesGallery");
			Assert.IsTrue(ProgressPrintPanel.IsPrinting);
			CopiesGallery gallery = (CopiesGallery)Shared.Find(panel, typeof(CopiesGallery), null);
			PrintControls controls = gallery.printControls;
			Assert.AreEqual(5, gallery.Count);
			// The DPOF order's counts, the default for the others.
			Assert.AreEqual(2, Copies(gallery, "IMG_0001.JPG").NumCopies);
			Assert.AreEqual(1, Copies(gallery, "IMG_0101.JPG").NumCopies);
			Assert.AreEqual(1, Copies(gallery, "IMG_0003.JPG").NumCopies);
			Assert.AreEqual(6, PrintCopiesList.TotalPrints);
			Assert.IsNotNull(Shared.Find(controls, typeof(Label), "6 prints"));

			// Clear All, also when the default is zero already; then minus and plus.
			Click(controls, "Clear All");
			Assert.AreEqual(0, PrintCopiesList.TotalPrints);
			Assert.AreEqual("0", Options.GetOption("unload", "DefaultPrints", ""));
			CopiesSelection first = Copies(gallery, "IMG_0001.JPG");
			Click(first, "+");
			Click(controls, "Clear All");
			Assert.AreEqual(0, first.NumCopies);
			Assert.IsFalse(Shared.Find(first, typeof(Button), "-").Enabled, "no fewer than none");
			Click(first, "+");
			Click(first, "+");
			Click(first, "+");
			Click(first, "-");
			Assert.AreEqual(2, PrintCopiesList.GetNumCopies("IMG_0001.JPG"));
			// The default count applies to every picture; then one picture gets one more.
			Click(controls, "+");
			Click(controls, "+");
			Assert.AreEqual(10, PrintCopiesList.TotalPrints);
			Click(first, "+");
			Assert.IsNotNull(Shared.Find(controls, typeof(Label), "5 pictures selected"));
			Assert.IsNotNull(Shared.Find(controls, typeof(Label), "11 prints"));

			string order = PrintPage();
			StringAssert.Contains("IMG_0001.JPG: 3", order);
			StringAssert.Contains("5 pictures, 11 prints", order);
			Assert.AreEqual(11, PrintCopiesList.TotalPrints, "the Summary's prints");
		}

		[Test]
		public void CancelAfterTransferSkipsPrinting()
		{
			Transfer("CopiesGallery");
			DiaForm.Mode = DiaForm.FormMode.SKIP_PRINT;
			Assert.AreEqual("", PrintPage());
			Assert.AreEqual(0, PrintCopiesList.TotalPrints, "the Summary's prints");
		}

		[Test]
		public void PlainTransferPrintsTheCardsDpofOrder()
		{
			Transfer("Single");
			Assert.IsFalse(ProgressPrintPanel.IsPrinting);
			Assert.AreEqual(3, Intent.Instance.PrintCount);
			string order = PrintPage();
			StringAssert.Contains(Path.Combine(Path.Combine(dir, "pictures"), "IMG_0001.JPG") + ": 2", order);
			StringAssert.Contains("2 pictures, 3 prints", order);
		}
	}
}
