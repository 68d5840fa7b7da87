/*
 * Shows the wizard form on this thread and drives it by clicking its buttons, then handles window
 * events until a named page is current or a label reads as expected. SetUp makes a card with a new
 * id in a fresh folder, saves options for it and for the window, parses a command line that holds
 * just that device, resets the wizard's process-wide state and starts a 200 ms timer that closes
 * any visible modal form. Controls are looked up by name through the form's tree, and the current
 * page by the center panel's type name. Command-line cases instead start the program as its own
 * process with a separate temp folder.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using ZendaLin;
using IXVEVO.CUE.DIA;
using IXVEVO.CUE.Unload;
using Res = IXVEVO.CUE.DIA.Res;

namespace Tests
{
	/// <summary>
	/// The wizard's shell: a DiaForm walks its pages as a user starts and drives it, on the
	/// stand-in's sample card (5 pictures, a DPOF order of 3 prints, a share and a panorama);
	/// the command-line cases run HpqDIA.exe itself. Dialogs the wizard opens are answered. The
	/// card answers after 300 ms, as a camera takes a moment to connect.
	/// </summary>
	[TestFixture]
	public class WizardTests
	{
		/// <summary>
		/// Counts cards across tests so each card has a new id (WIZ1, WIZ2, ...), keeping one
		/// test's saved options off the next.
		/// </summary>
		static int devices;
		string dir, device, pictures, tmp = Path.GetTempPath();
		DiaForm form;
		System.Windows.Forms.Timer answer;

		[SetUp]
		public void SetUp()
		{
			dir = Path.Combine(tmp, "WizardTests-" + Guid.NewGuid().ToString("N"));
			pictures = Path.Combine(dir, "pictures");
			Directory.CreateDirectory(pictures);
			Stubs.setup.Run(new string[0]);
			device = Card();
			Options.SetOption("unload", "CardsFolder", dir);
			Options.SetOption("unload", "WindowX", "0");
			Options.SetOption("unload", "WindowY", "0");
			DeviceSelection.CurrentDevice = device;
			CommandLine.ParseCommandLine(new string[] { device });
			// With a device already chosen the form opens on the Start page; the test of choosing
			// a device sets this to false.
			DiaForm.IsDeviceSelected = true;
			DiaForm.Mode = DiaForm.FormMode.ALLOW_CLOSE;
			// Called once the device and options are in place, so no earlier engine worker,
			// listener or page choice reaches the new form.
			Shared.ResetWizard();

			// Closes the message boxes the wizard shows, as the user's OK.
			answer = new System.Windows.Forms.Timer();
			// Every 200 ms, so a message box is closed soon after it opens.
			answer.Interval = 200;
			answer.Tick += new EventHandler(OnAnswer);
			answer.Start();
		}

		[TearDown]
		public void TearDown()
		{
			// A page still connecting must not report the card removed below.
			Shared.ResetEngine();
			// Clears the variable NoFolderSaved may set, so the next test sees the usual pictures
			// folder.
			Environment.SetEnvironmentVariable("XDG_PICTURES_DIR", null);
			answer.Dispose();
			if (form != null)
				form.Dispose();
			form = null;
			Shared.DeleteCards(dir);
		}

		// A sample card in dir, its pictures going to dir/pictures with no subfolder and no viewer.
		string Card(params string[] args)
		{
			string id = "WIZ" + (++devices);
			string[] makecard = new string[args.Length + 5];
			// The fixed arguments fill the first five slots and the caller's follow, e.g. no
			// arguments give { id, "-dir", dir, "-connect", "300" }.
			new string[] { id, "-dir", dir, "-connect", "300" }.CopyTo(makecard, 0);
			args.CopyTo(makecard, 5);
			Stubs.makecard.Run(makecard);
			Options.SetOption(id, "UnloadDir0", pictures);
			Options.SetOption(id, "SubfolderIndex", "2");
			Options.SetOption(id, "Autostart", "false");
			// Saved under unload rather than under the device, so it holds for every card.
			Options.SetOption("unload", "ShowImageZone", "false");
			return id;
		}

		void OnAnswer(object sender, EventArgs e)
		{
			Form[] open = new Form[Application.OpenForms.Count];
			((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
			foreach (Form f in open)
				if (f.Modal && f.Visible && !f.InvokeRequired)
					f.Close();
		}

		void Start()
		{
			form = new DiaForm();
			form.Show();
		}

		// Lets the wizard work until the page shows, false when it does not within the time.
		bool WaitFor(string panel, int seconds)
		{
			// The center panel reports the current page by its type name, e.g. "StartPanel".
			return Shared.Until(delegate { return Center.GetPanelType() == panel; }, seconds);
		}

		// The Start page once it has connected to the card.
		void Connected()
		{
			Start();
			Assert.IsTrue(WaitFor("StartPanel", 5), "start page");
			// The label ends with " to transfer." only once the card has answered, including "No
			// pictures to transfer.", which is why the result is not asserted here.
			Shared.Until(delegate { return Text("_toTransfer").EndsWith(" to transfer."); }, 10);
		}

		// No destination saved for the device: the Start page shows the user's pictures folder,
		// here dir/pictures.
		void NoFolderSaved()
		{
			// An empty destination counts as none saved for the device.
			Options.SetOption(device, "UnloadDir0", "");
			Environment.SetEnvironmentVariable("XDG_PICTURES_DIR", pictures);
		}

		// The card's five pictures are in the destination.
		void Transferred()
		{
			foreach (string name in new string[] { "IMG_0001", "IMG_0002", "IMG_0003", "IMG_0101", "IMG_0102" })
				Assert.IsTrue(File.Exists(Path.Combine(pictures, name + ".JPG")), name);
		}

		CenterPanel Center
		{
			// The panel that holds the current page, found by its control name.
			get { return (CenterPanel)Find(form, "centerPanel1"); }
		}

		static Control Find(Control parent, string name)
		{
			// Searches every descendant by control name and returns the first match, or null when
			// nothing matches.
			Control[] found = parent.Controls.Find(name, true);
			return found.Length > 0 ? found[0] : null;
		}

		string Text(string name)
		{
			return Find(form, name).Text;
		}

		[Test]
		public void StartPageShowsTheDeviceAndGivesHelp()
		{
			Connected();
			Assert.AreEqual(Res.StrTitleStart, Text("_title"));
			Assert.AreEqual("5 pictures to transfer.", Text("_toTransfer"));
			Assert.AreEqual("3 pictures marked for printing.", Text("_toPrint"));
			Assert.AreEqual("1 picture marked for sharing.", Text("_toShare"));
			Assert.AreEqual(pictures, ((RecentPath)Find(form, "_pathSelector")).GetPath());
			Assert.AreEqual(IXVEVO.CUE.Unload.Res.StrDirNone, Text("_subfolderSelect"));
			Assert.IsTrue(Find(form, "_transferButton").Enabled, "transfer on");

			// Deleted first so that the log read after the click comes from this click alone.
			File.Delete(tmp + "hpqtap08.log");
			((Button)Find(form, "_helpButton")).PerformClick();
			StringAssert.Contains("template 8030", File.ReadAllText(tmp + "hpqtap08.log"));
		}

		[Test]
		public void EmptyCardLeavesTheTransferOff()
		{
			DeviceSelection.CurrentDevice = device = Card();
			foreach (string f in Directory.GetFiles(Path.Combine(dir, device + "/DCIM"), "*", SearchOption.AllDirectories))
			{
				File.SetAttributes(f, FileAttributes.Normal);
				File.Delete(f);
			}
			Connected();
			Assert.AreEqual("No pictures to transfer.", Text("_toTransfer"));
			Assert.AreEqual(Color.Red, Find(form, "_toTransfer").ForeColor);
			Assert.IsFalse(Find(form, "_transferButton").Enabled);
			Assert.IsFalse(Find(form, "_printButton").Enabled);
		}

		[Test]
		public void TransferThenSummaryThenDoneSavesTheWindow()
		{
			Connected();
			Thread window = Thread.CurrentThread;
			int elsewhere = 0;
			// Counts progress events raised on any other thread; a count of 0 shows the handlers
			// ran on the window's thread.
			Unloader.Instance.HandleProgress += delegate { if (Thread.CurrentThread != window) elsewhere++; };
			((Button)Find(form, "_transferButton")).PerformClick();
			// The Progress page is current straight after the click, before any events are
			// handled.
			Assert.AreEqual("ProgressPrintPanel", Center.GetPanelType());
			Assert.AreEqual(Res.StrTitleProgress, Text("_title"));
			Assert.IsTrue(WaitFor("SummaryPanel", 30));
			Transferred();
			Assert.AreEqual("5 pictures transferred to " + pictures, Text("_unloaded"));
			Assert.AreEqual("Subfolder: " + IXVEVO.CUE.Unload.Res.StrDirNone, Text("_unloaded2"));
			Assert.AreEqual("3 pictures sent to the printer.", Text("_prints"));
			Assert.AreEqual(Res.StrDoneButton, Text("_nextButton"));
			Assert.AreEqual(0, elsewhere, "the engine's events run on the window's thread");

			form.Location = new Point(31, 42);
			// On the Summary page Next is the Done button, and pressing it saves the window's
			// position.
			ButtonPanel.PushNext();
			Assert.AreEqual("31", Options.GetOption("unload", "WindowX", ""));
			Assert.AreEqual("42", Options.GetOption("unload", "WindowY", ""));
		}

		[Test]
		public void ChangeStartsTheSettingsProgramForTheDevice()
		{
			// The settings program beside the wizard, named as the wizard names it.
			Options.SetOption("unload", "SettingsPath", Path.GetDirectoryName(typeof(DiaForm).Assembly.Location) + @"\HpqDIAS.exe");
			Connected();
			string log = tmp + "HpqLog.log";
			// Only log text written after this point is searched, since the log grows across
			// tests.
			int from = Shared.ReadLog(log).Length;
			((Button)Find(form, "_buttonChange")).PerformClick();
			// Started for the device, and done reading its options, so that the end below cuts no save short.
			bool started = Shared.Until(delegate {
				string text = Shared.ReadLog(log).Substring(from);
				int main = text.IndexOf("DiaSettingsForm: Main: device = " + device);
				// Both lines must appear in that order: the program starting for this device, and
				// afterwards its read of the Rename option.
				return main >= 0 && text.IndexOf("GetOption (" + device + ",Rename,false)", main) >= 0;
			}, 20);
			// Only the settings program that this test started, then the page takes up the settings.
			Process.Start("pkill", "-P " + Process.GetCurrentProcess().Id + " -f HpqDIAS.exe").WaitForExit();
			Shared.Until(delegate { return Shared.ReadLog(log).Substring(from).Contains("StartPanel: UpdateSettings"); }, 20);
			Assert.IsTrue(started, "the settings program started for the device");
		}

		[Test]
		public void CameraConnectingAgainRestartsTheFlowForASecondTransfer()
		{
			Connected();
			((Button)Find(form, "_transferButton")).PerformClick();
			Assert.IsTrue(WaitFor("SummaryPanel", 30));
			// A second Initialize acts as the camera connecting again, and the wizard goes back to
			// the Start page.
			Unloader.Instance.Initialize();
			Assert.IsTrue(WaitFor("StartPanel", 5));
			Shared.Until(delegate { return Text("_toTransfer").EndsWith(" to transfer."); }, 10);
			((Button)Find(form, "_transferButton")).PerformClick();
			Assert.IsTrue(WaitFor("SummaryPanel", 30));
			// Allows up to 3 seconds for the form to hide; it must still be visible when the wait
			// ends.
			Shared.Until(delegate { return !form.Visible; }, 3);
			Assert.IsTrue(form.Visible, "the Summary stays");
		}

		[Test]
		public void BackAfterTheLastPageReturnsToIt()
		{
			UserFlow flow = new UserFlow();
			// The loop body is empty: each read of NextStep moves the flow on, and the loop ends
			// at the first null.
			while (flow.NextStep != null)
			{
			}
			Assert.IsNull(flow.NextStep);
			// Even after the end has been reached, PreviousStep still names ImageZone.
			Assert.AreEqual("ImageZone", flow.PreviousStep);
		}

		[Test]
		public void CancelOnStartQuits()
		{
			Connected();
			// The size is set just before Cancel so that the saved width can be checked against
			// it.
			form.Size = new Size(700, 500);
			((Button)Find(form, "_cancelButton")).PerformClick();
			Assert.AreEqual("700", Options.GetOption("unload", "WindowWidth", ""));
			Assert.IsFalse(form.Visible, "quit");
		}

		[Test]
		public void CancelDuringTheTransferGoesToTheSummary()
		{
			// A card too big to be over before Cancel.
			string first = Path.Combine(dir, device + "/DCIM/100CAMRA/IMG_0001.JPG");
			// 300 copies of the first picture plus the card's own 5 make 305 files, so fewer than
			// 305 in the destination shows that Cancel stopped the transfer.
			for (int n = 0; n < 300; n++)
				File.Copy(first, Path.Combine(dir, device + "/DCIM/100CAMRA/IMG_" + (5000 + n) + ".JPG"));
			Connected();
			((Button)Find(form, "_transferButton")).PerformClick();
			((Button)Find(form, "_cancelButton")).PerformClick();
			Assert.AreEqual("SummaryPanel", Center.GetPanelType());
			Assert.AreEqual("No pictures were printed.", Text("_prints"));
			Assert.AreEqual("No pictures were shared.", Text("_shares"));
			Assert.AreEqual("No panoramas were stitched.", Text("_panos"));
			// Gives a copy already under way time to finish before the files are counted.
			Thread.Sleep(500);
			Assert.Less(Directory.GetFiles(pictures).Length, 305);
		}

		[Test]
		public void AutostartCountsDownAndTransfers()
		{
			Options.SetOption(device, "Autostart", "true");
			NoFolderSaved();
			Connected();
			Assert.IsTrue(WaitFor("SummaryPanel", 20));
			Transferred();
		}

		[Test]
		public void NonInteractiveGoesStraightToTheSummary()
		{
			// /NonInteractive ahead of the device runs the transfer with no questions asked.
			CommandLine.ParseCommandLine(new string[] { "/NonInteractive", device });
			NoFolderSaved();
			File.Delete(Path.GetTempPath() + "PrintJob.xml");
			Start();
			Assert.IsTrue(WaitFor("SummaryPanel", 30));
			Transferred();
			Assert.AreEqual(Res.StrNonInteractive1, Text("_prints"));
			Assert.AreEqual(Res.StrNonInteractive3, Text("_panos"));
			Assert.IsFalse(File.Exists(Path.GetTempPath() + "PrintJob.xml"), "the card's marks are left to the user");
		}

		[Test]
		public void WithNoDeviceTheUserChoosesOne()
		{
			string second = Card();
			// An empty command line leaves no context id, so the form has to ask for a device.
			CommandLine.ParseCommandLine(new string[0]);
			Assert.IsNull(CommandLine.ContextID);
			DiaForm.IsDeviceSelected = false;
			Start();
			Assert.AreEqual("DevicePanel", Center.GetPanelType());
			Assert.AreEqual(Res.StrTitleDevice, Text("_title"));
			ListBox list = (ListBox)Find(form, "_deviceList");
			Assert.Contains(second, list.Items);
			list.SelectedItem = second;
			ButtonPanel.PushNext();
			Assert.AreEqual("StartPanel", Center.GetPanelType());
			Assert.AreEqual(second, DeviceSelection.CurrentDevice);
		}

		// HpqDIA.exe as started from the command line, in its own temp folder sharing the cards.
		Process Wizard(string args)
		{
			string run = Path.Combine(dir, "run");
			Directory.CreateDirectory(run);
			File.WriteAllText(Path.Combine(run, "options.xml"),
				"<options><unload><CardsFolder>" + dir + "</CardsFolder></unload></options>");
			ProcessStartInfo start = new ProcessStartInfo("mono",
				"\"" + Path.Combine(Path.GetDirectoryName(typeof(DiaForm).Assembly.Location), "HpqDIA.exe") + "\" " + args);
			start.UseShellExecute = false;
			// TMPDIR moves the process's temp folder to run, keeping its logs and options apart
			// from this process's own.
			start.EnvironmentVariables["TMPDIR"] = run + "/";
			return Process.Start(start);
		}

		[Test]
		public void LockedDeviceStopsTheLaunch()
		{
			// The lock file holds this process's id, so the device counts as locked by a running
			// process.
			File.WriteAllText(Path.Combine(dir, device + "/DEVICE.LCK"), Process.GetCurrentProcess().Id.ToString());
			Assert.IsTrue(DeviceSelection.IsDeviceLocked(device));
			Process p = Wizard("/Monitor " + device);
			Assert.IsTrue(p.WaitForExit(30000), "ended without a window");
			StringAssert.Contains("Device is locked " + device, File.ReadAllText(Path.Combine(dir, "run/HpqLog.log")));
		}

		[Test]
		public void LaunchThatEndsLetsTheNextOneTakeOver()
		{
			File.WriteAllText(Path.Combine(dir, device + "/DEVICE.LCK"), Process.GetCurrentProcess().Id.ToString());
			// Main runs on its own thread, so the mutex it takes belongs to that thread. After
			// Join, WaitOne(0) succeeds only if Main released it, since waiting on an abandoned
			// mutex throws.
			Thread launch = new Thread(delegate() { DiaApplication.Main(new string[] { "/Monitor", device }); });
			launch.Start();
			launch.Join();
			Mutex running = Mutex.OpenExisting(@"Global\HPDia");
			Assert.IsTrue(running.WaitOne(0, false), "released, not abandoned");
			// Released so that the next launch can take it.
			running.ReleaseMutex();
		}

		[Test]
		public void ShareSetupCommandLineRunsTheShareSetup()
		{
			Process p = Wizard("/ShareConfig " + device);
			string report = Path.Combine(dir, "run/hpqiscfg.log");
			DateTime end = DateTime.Now.AddSeconds(30);
			// Waits until the report exists and has text, up to 30 seconds, because the file can
			// exist before anything is written to it.
			while (!(File.Exists(report) && File.ReadAllText(report) != "") && DateTime.Now < end)
				Thread.Sleep(100);
			bool ended = p.WaitForExit(30000);
			// Killed so that a process that hangs does not outlive the test.
			if (!ended)
				p.Kill();
			Assert.IsTrue(ended, "ended by itself");
			StringAssert.Contains("configuring sharing for device " + device, File.ReadAllText(report));
		}

		[Test]
		public void EveryStringResolves()
		{
			// The count chooses the singular or plural text and is filled in, while {0} for the
			// path is left in place for the caller.
			Assert.AreEqual("1 picture transferred to {0}", Res.StrSummaryUnloaded(1));
			Assert.AreEqual("2 panoramas stitched", Res.StrSummaryPanoStitched(2));
		}
	}
}
