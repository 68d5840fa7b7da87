/*
 * Runs the settings window in-process against options stored for a fresh device, checking what it
 * shows and what it writes back. Store seeds the device's two folders, subfolder choice and name,
 * rename base, counter and flag. OpenFor mimics Main without a message loop by setting the static
 * _deviceID and the UnloadDevice option before showing the form. SetUp saves UnloadDevice and
 * TearDown restores it, since every test overwrites it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using ZendaLin;
using IXVEVO.CUE.DIASettings;

namespace Tests
{
	/// <summary>
	/// The settings program (HpqDIAS.exe) in-process: its Main for one device, and its window's
	/// OK and Cancel, on options the wizard's Start page reads.
	/// </summary>
	[TestFixture]
	public class SettingsTests
	{
		/// <summary>
		/// Gives each test its own device name (SET1, SET2, ...), so options from earlier tests do
		/// not leak in.
		/// </summary>
		static int devices;
		string dir, near, far, device, savedUnloadDevice;
		string[] seen;

		[SetUp]
		public void SetUp()
		{
			dir = Path.Combine(Path.GetTempPath(), "SettingsTests-" + Guid.NewGuid().ToString("N"));
			near = Path.Combine(dir, "near");
			far = Path.Combine(dir, "far");
			Directory.CreateDirectory(near);
			Directory.CreateDirectory(far);
			device = "SET" + (++devices);
			// "unload" is only the default used when no device was stored.
			savedUnloadDevice = Options.GetOption("unload", "UnloadDevice", "unload");
		}

		[TearDown]
		public void TearDown()
		{
			Options.SetOption("unload", "UnloadDevice", savedUnloadDevice);
			Directory.Delete(dir, true);
		}

		void Store(string subfolderIndex, string subfolder, string renameBase, string counter, string rename)
		{
			// far comes first, so the window shows it as the current folder.
			Options.SetOption(device, "UnloadDir0", far);
			Options.SetOption(device, "UnloadDir1", near);
			Options.SetOption(device, "SubfolderIndex", subfolderIndex);
			Options.SetOption(device, "RecentSubdirectory", subfolder);
			Options.SetOption(device, "RenameBase", renameBase);
			Options.SetOption(device, "RenameCounter", counter);
			Options.SetOption(device, "Rename", rename);
		}

		/// <summary>What Main does, with the window shown without a message loop of its own.</summary>
		DiaSettingsForm OpenFor(string id)
		{
			DiaSettingsForm._deviceID = id;
			Options.SetOption("unload", "UnloadDevice", id);
			DiaSettingsForm form = new DiaSettingsForm();
			form.Show();
			return form;
		}

		static Control Find(Control root, string name)
		{
			// searchAllChildren finds nested controls; a name that matches nothing throws
			// IndexOutOfRangeException at [0].
			return root.Controls.Find(name, true)[0];
		}

		static string Opt(string device, string name)
		{
			// A null default lets asserts tell an unset option from an empty one.
			return Options.GetOption(device, name, null);
		}

		[Test]
		public void StartedForDeviceShowsItsSettingsAndSampleFollowsTyping()
		{
			Store("3", "Trip", "Holiday", "7", "true");
			// The folder list of the device started before, which Main must not show.
			Options.SetOption("unload", "UnloadDevice", device + "x");
			Options.SetOption(device + "x", "UnloadDir0", dir);
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += new EventHandler(ReadWindow);
			timer.Start();
			// Main blocks in its own message loop; the timer's first tick reads the window and
			// closes it, which lets Main return.
			DiaSettingsForm.Main(new string[] { device });
			timer.Dispose();

			// What the window showed: folder far, 2 folders, subfolder choice 3, Trip, Holiday,
			// counter 7, rename on, sample Holiday007.JPG. After typing "Sea/side:" with counter
			// 12, '/' and ':' become '_', giving Sea_side_012.JPG.
			Assert.AreEqual(new string[] { far, "2", "3", "Trip", "Holiday", "7", "True", "Example: Holiday007.JPG",
				"Sea_side_", "Example: Sea_side_012.JPG" }, seen);
			// Main records the device it was started for, replacing the earlier device.
			Assert.AreEqual(device, Opt("unload", "UnloadDevice"));
		}

		void ReadWindow(object sender, EventArgs e)
		{
			((Timer)sender).Stop();
			Form form = null;
			// Picks the settings window out of the open forms.
			foreach (Form open in Application.OpenForms)
				if (open is DiaSettingsForm)
					form = open;
			try
			{
				ComboBox paths = (ComboBox)Find(form, "_pathSelect");
				Control name = Find(form, "_newNameField"), sample = Find(form, "_sampleLabel");
				NumericUpDown counter = (NumericUpDown)Find(form, "_renameCounter");
				seen = new string[] { paths.Text, paths.Items.Count.ToString(),
					((ComboBox)Find(form, "_subFolder")).SelectedIndex.ToString(), Find(form, "_subfolderName").Text,
					name.Text, counter.Value.ToString(), ((CheckBox)Find(form, "_renameCheckBox")).Checked.ToString(),
					sample.Text, null, null };
				name.Text = "Sea/side:";
				counter.Value = 12;
				seen[8] = name.Text;
				seen[9] = sample.Text;
			}
			finally
			{
				// Closing in finally ends Main's loop even if a read throws, so the test cannot
				// hang.
				form.Close();
			}
		}

		[Test]
		public void OkStoresUnderDeviceAndCancelPutsBackTypedSubfolder()
		{
			Store("1", "Trip", "Holiday", "7", "false");
			DiaSettingsForm form = OpenFor(device);
			((ComboBox)Find(form, "_subFolder")).SelectedIndex = 3;
			Find(form, "_subfolderName").Text = "Beach";
			((CheckBox)Find(form, "_renameCheckBox")).Checked = true;
			Find(form, "_newNameField").Text = "Sea";
			((NumericUpDown)Find(form, "_renameCounter")).Value = 40;
			// OK saves and disposes the window.
			form.AcceptButton.PerformClick();
			Assert.IsTrue(form.IsDisposed);

			Assert.AreEqual(far, Opt(device, "UnloadDir0"));
			Assert.AreEqual(near, Opt(device, "UnloadDir1"));
			Assert.AreEqual("3", Opt(device, "SubfolderIndex"));
			Assert.AreEqual("Beach", Opt(device, "UnloadSubdirectory"));
			Assert.AreEqual("Beach", Opt(device, "RecentSubdirectory"));
			Assert.AreEqual("Sea", Opt(device, "RenameBase"));
			Assert.AreEqual("40", Opt(device, "RenameCounter"));
			Assert.AreEqual("true", Opt(device, "Rename"));

			form = OpenFor(device);
			Find(form, "_subfolderName").Text = "Dunes";
			// Typing a subfolder name stores RecentSubdirectory at once, before OK; Cancel then
			// puts back the saved "Beach".
			Assert.AreEqual("Dunes", Opt(device, "RecentSubdirectory"));
			Find(form, "_newNameField").Text = "Gone";
			form.CancelButton.PerformClick();
			Assert.IsTrue(form.IsDisposed);
			Assert.AreEqual("Beach", Opt(device, "RecentSubdirectory"));
			Assert.AreEqual("Beach", Opt(device, "UnloadSubdirectory"));
			Assert.AreEqual("Sea", Opt(device, "RenameBase"));
		}

		[Test]
		public void DateChoiceStoresTodayAndEmptyNameKeepsStoredSubfolder()
		{
			Store("0", "", "", "0", "false");
			Options.SetOption(device, "UnloadSubdirectory", "Old");
			DiaSettingsForm form = OpenFor(device);
			// With rename off, the name field and the counter are disabled.
			Assert.IsFalse(Find(form, "_newNameField").Enabled);
			Assert.IsFalse(Find(form, "_renameCounter").Enabled);
			((ComboBox)Find(form, "_subFolder")).SelectedIndex = 3;
			form.AcceptButton.PerformClick();
			// Choice 3 with an empty subfolder name keeps the stored UnloadSubdirectory.
			Assert.AreEqual("Old", Opt(device, "UnloadSubdirectory"));

			form = OpenFor(device);
			((ComboBox)Find(form, "_subFolder")).SelectedIndex = 0;
			form.AcceptButton.PerformClick();
			// Choice 0 stores today's date in long form as the subfolder.
			Assert.AreEqual(DateTime.Today.ToLongDateString(), Opt(device, "UnloadSubdirectory"));

			// A stored subfolder name leaves the stored date choice as it is.
			Options.SetOption(device, "RecentSubdirectory", "Trip");
			OpenFor(device).AcceptButton.PerformClick();
			Assert.AreEqual(DateTime.Today.ToLongDateString(), Opt(device, "UnloadSubdirectory"));
		}

		[Test]
		public void MissingFolderDropsFromListAndBadStoredValuesThrow()
		{
			Store("1", "", "", "0", "false");
			// A folder that no longer exists is dropped from the list, so only near remains.
			Directory.Delete(far);
			DiaSettingsForm form = OpenFor(device);
			ComboBox paths = (ComboBox)Find(form, "_pathSelect");
			Assert.AreEqual(1, paths.Items.Count);
			Assert.AreEqual(near, paths.Text);
			form.Dispose();

			Options.SetOption(device, "SubfolderIndex", "4");
			// Choice 4 lies beyond the subfolder list; "x" fails to parse; counter 1000 exceeds
			// the counter control's range. Each one throws while the window opens.
			Assert.Throws<ArgumentOutOfRangeException>(delegate { OpenFor(device); });
			Options.SetOption(device, "SubfolderIndex", "x");
			Assert.Throws<FormatException>(delegate { OpenFor(device); });
			Options.SetOption(device, "SubfolderIndex", "1");
			Options.SetOption(device, "RenameCounter", "1000");
			Assert.Throws<ArgumentOutOfRangeException>(delegate { OpenFor(device); });
		}
	}
}
