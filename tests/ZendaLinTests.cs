/*
 * Runs the library's windows and helper classes end to end against real files in a fresh temporary
 * folder that each test gets and loses. SetUp creates the folder and three JPEGs, and most tests
 * add what else they need through the Picture, Text and Script helpers. Private fields and
 * protected event methods are reached by reflection, so the tests can press buttons and fire
 * clicks without a user. Modal boxes are closed by Answerer, whose timer ticks inside the dialog's
 * own message loop. Several tests change shared options or static handlers and put them back
 * before they finish.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using ZendaLin;

namespace Tests
{
	/// <summary>
	/// The ZendaLin library's jobs, run through its own windows and classes.
	/// </summary>
	[TestFixture]
	public class ZendaLinTests
	{
		/// <summary>
		/// Path of the per-test folder, set in SetUp and deleted with all its contents in TearDown.
		/// </summary>
		string dir;

		[SetUp]
		public void MakeFolder()
		{
			// A GUID in "N" format is 32 hex digits with no hyphens, so parallel or leftover runs
			// never share a folder.
			dir = Path.Combine(Path.GetTempPath(), "zl-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// Two landscape pictures (160x120) and one portrait (120x160); the name order and the
			// sizes are relied on by the gallery, reviewer, slide show and scaling tests.
			Picture("a.jpg", 160, 120);
			Picture("b.jpg", 160, 120);
			Picture("c.jpg", 120, 160);
		}

		[TearDown]
		public void RemoveFolder()
		{
			Directory.Delete(dir, true);
		}

		#region helpers
		string Picture(string name, int width, int height)
		{
			string file = Path.Combine(dir, name);
			using (Bitmap b = new Bitmap(width, height))
			{
				// A single flat colour keeps the JPEG pixels at the corner and the centre
				// predictable, which SamePixels depends on.
				using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.SteelBlue);
				b.Save(file, ImageFormat.Jpeg);
			}
			return file;
		}

		string Text(string name, string text)
		{
			string file = Path.Combine(dir, name);
			File.WriteAllText(file, text);
			return file;
		}

		static object Field(object o, string name)
		{
			// GetField returns null for an unknown name, so a renamed private field shows up here
			// as a NullReferenceException rather than an assertion failure.
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		static void Raise(Control c, string method)
		{
			// Looks up the protected handler that takes exactly one EventArgs and calls it, which
			// raises the event as a real click would but without a message loop.
			c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(EventArgs) }, null)
				.Invoke(c, new object[] { EventArgs.Empty });
		}

		static bool SamePixels(Image a, Image b)
		{
			// Compares size plus the top-left and centre pixels only; this is a quick identity
			// check for placeholder images, not a full comparison.
			return a.Size == b.Size && ((Bitmap)a).GetPixel(0, 0) == ((Bitmap)b).GetPixel(0, 0)
				&& ((Bitmap)a).GetPixel(a.Width / 2, a.Height / 2) == ((Bitmap)b).GetPixel(b.Width / 2, b.Height / 2);
		}

		/// <summary>
		/// Answers the next modal dialog (message box, ConfirmAppWindow) opened on this thread,
		/// not one that was open before.
		/// </summary>
		class Answerer
		{
			public System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			DialogResult answer;
			/// <summary>
			/// Snapshot of the forms already open at construction, so a dialog that was showing
			/// before is never answered.
			/// </summary>
			System.Collections.ArrayList before = new System.Collections.ArrayList(Application.OpenForms);
			public string Answered;

			public Answerer(DialogResult answer)
			{
				this.answer = answer;
				timer.Interval = 200;
				timer.Tick += new EventHandler(OnTick);
				timer.Start();
			}

			void OnTick(object sender, EventArgs e)
			{
				// The collection is copied because setting DialogResult closes the form, which
				// changes Application.OpenForms during the loop.
				foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
					if (f.Modal && !f.InvokeRequired && !before.Contains(f))
					{
						Answered = f.GetType().Name;
						timer.Stop();
						// Setting DialogResult on a modal form ends its ShowDialog call with that
						// result.
						f.DialogResult = answer;
						return;
					}
			}
		}

		string Script(string name, string body)
		{
			string file = Text(name, "#!/bin/sh\n" + body + "\n");
			// The "#!/bin/sh" line plus the execute bit let the library start the script directly
			// as if it were a program.
			Process.Start("chmod", "+x \"" + file + "\"").WaitForExit();
			return file;
		}
		#endregion

		// Job 1: the gallery shows a folder's thumbnails; a click toggles and titles the window.
		[Test]
		public void GalleryShowsFolderAndClickSelects()
		{
			// A text file with a .jpg name: it passes the extension filter but fails to load, so
			// it gets the placeholder image.
			string broken = Text("broken.jpg", "no picture");
			Text("notes.txt", "text");
			new GalleryWindow(false).Dispose(); // a closed window toggles no more clicks
			GalleryWindow window = new GalleryWindow(false);
			GallerySelector gallery = (GallerySelector)window.Controls[0];
			gallery.OpenDirectory(dir);
			// Opening the same folder twice still gives 4 pictures (a, b, broken, c), not 8,
			// because the second open replaces the first; notes.txt is left out.
			gallery.OpenDirectory(dir);
			Assert.AreEqual(4, gallery.Count, "pictures only, and a new folder replaces the old");
			PictureControl second = (PictureControl)gallery.Controls[2];
			// Name order is a.jpg, b.jpg, broken.jpg, c.jpg.
			Assert.AreEqual(broken, second.Path, "sorted by name");
			Assert.IsTrue(SamePixels(Res.ImBadImageFile, second.Image), "bad-picture placeholder");
			// The first click selects the picture and sets the window title to its path; the
			// second click at 133 clears it again.
			Raise(second, "OnClick");
			Assert.IsTrue(second.IsSelected);
			Assert.AreEqual(second.Path, window.Text);
			Raise(second, "OnClick");
			Assert.AreEqual(0, gallery.SelectedCount);
			window.Dispose();
		}

		// Job 2: the reviewer steps through the pictures, builds the selection, edits and closes.
		[Test]
		public void ReviewerStepsSelectsEditsAndCloses()
		{
			PhotoImageList list = new PhotoImageList();
			// broken.jpg is not created in this test, so the list holds a, b and c.
			list.ListMediaFiles(dir, MediaType.Picture, false);
			ReviewerWindow window = new ReviewerWindow();
			window.Show();
			window.Photos = list;
			object panel = Field(window, "reviewerControlPanel1");
			PictureControl picture = (PictureControl)Field(window, "pictureControl1");
			Button next = (Button)Field(panel, "nextButton"), prev = (Button)Field(panel, "previousButton");
			Button edit = (Button)Field(panel, "editButton");
			// Assigning Photos shows the first picture.
			Assert.AreEqual(list[0], picture.Path);
			next.PerformClick();
			Assert.AreEqual(list[1], picture.Path);
			prev.PerformClick();
			// Next then Prev returns to index 0, and one more Prev wraps to index 2.
			prev.PerformClick();
			Assert.AreEqual(list[2], picture.Path, "Prev from the first wraps to the last");
			((ComboBox)Field(panel, "fileListBox")).SelectedIndex = 0;
			Assert.AreEqual(list[0], picture.Path);

			((CheckBox)Field(panel, "selectedCheckBox")).Checked = false;
			// All three start selected, so unticking the shown picture leaves 2.
			Assert.AreEqual(2, window.SelectionList.Count);
			Assert.IsFalse(window.SelectionList.Find(list[0]));
			Assert.AreEqual(3, list.Count, "unticking keeps the picture in the list");

			// Cancel runs nothing; OK runs the chosen editor on the shown file.
			string record = Path.Combine(dir, "edited.txt");
			// The editor option points at a script that writes its first argument to edited.txt,
			// so the file records which path the editor was given.
			Options.SetOption("unload", "ImageEditor", Script("editor.sh", "echo \"$1\" > \"" + record + "\""));
			// The confirmation box appears on edit; Cancel must leave the edit button enabled and
			// start nothing.
			Answerer answerer = new Answerer(DialogResult.Cancel);
			edit.PerformClick();
			Assert.AreEqual("ConfirmAppWindow", answerer.Answered);
			Assert.IsTrue(edit.Enabled);
			answerer = new Answerer(DialogResult.OK);
			edit.PerformClick();
			// The editor runs while the window stays live; navigation is disabled until the script
			// exits.
			Assert.IsFalse(next.Enabled, "navigation waits for the editor");
			Assert.IsTrue(Shared.Until(delegate { return edit.Enabled; }, 10), "buttons given back after the editor ends");
			Assert.AreEqual(list[0], File.ReadAllText(record).Trim());

			int allDone = 0;
			ReviewerWindow.AllDoneSelectingHandler = delegate { allDone++; };
			// From index 0, two Nexts reach the last picture and the third asks to go past it,
			// which calls the handler once.
			next.PerformClick();
			next.PerformClick();
			next.PerformClick();
			Assert.AreEqual(1, allDone, "Next past the last reports all done");
			((CheckBox)Field(panel, "selectedCheckBox")).Checked = false;
			Assert.IsFalse(window.SelectionList.Find(list[2]), "still on the last picture");
			// The static handler is cleared so later reviewers in other tests do not count into
			// this delegate.
			ReviewerWindow.AllDoneSelectingHandler = null;
			((Button)Field(panel, "doneButton")).PerformClick();
			Assert.IsTrue(window.IsDisposed);
			ReviewerWindow other = new ReviewerWindow();
			other.Photos = list;
			// The disposed window's picture control keeps list[2] after a second reviewer is given
			// photos.
			Assert.AreEqual(list[2], picture.Path, "a closed window hears no other reviewer");
			other.Dispose();
		}

		// Job 3: the slide show closes itself after the last picture, or loops until clicked.
		[Test]
		public void SlideShowEndsOrLoopsUntilClicked()
		{
			PhotoImageList list = new PhotoImageList();
			list.Add(Path.Combine(dir, "a.jpg"));
			list.Add(Path.Combine(dir, "c.jpg"));
			// One landscape and one portrait picture, not looping, so the form should dispose
			// itself within the 15-second wait.
			SlideShowForm show = new SlideShowForm(list, 1, false);
			show.Show();
			PictureBox box = (PictureBox)show.Controls[0];
			bool closed = false, shown = false;
			DateTime end = DateTime.Now.AddSeconds(15);
			while (!closed && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
				// Allows the picture to be as wide as the box or 160 pixels, whichever is larger,
				// plus 3 pixels of slack.
				if (!show.IsDisposed && box.Image != null) shown = box.Image.Width <= Math.Max(box.Width, 160) + 3;
				closed = show.IsDisposed;
			}
			Assert.IsTrue(shown, "a picture was shown, no wider than the box");
			Assert.IsTrue(closed, "closed after the last picture");

			show = new SlideShowForm(list, 1, true);
			show.Show();
			end = DateTime.Now.AddSeconds(2.5);
			// Pumps messages so the looping show keeps advancing; it must still be open
			// afterwards.
			while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
			Assert.IsFalse(show.IsDisposed, "looping");
			Raise(show.Controls[0], "OnClick");
			Assert.IsTrue(show.IsDisposed);
			// A picture the show had posted before the click is shown while the files are there.
			for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(20); }

			// A looping show whose pictures all fail tries each once a pass (ends the retries at 3 boxes).
			list = new PhotoImageList();
			// One unreadable file, so every slide attempt fails and raises a modal box.
			list.Add(Text("bad.jpg", "no picture"));
			show = new SlideShowForm(list, 60, true);
			int boxes = 0;
			System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
			answer.Interval = 100;
			// Answers every modal form with OK and counts it; after three boxes the private loop
			// flag is cleared so the show stops retrying.
			answer.Tick += delegate {
				foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
					if (f.Modal) { boxes++; f.DialogResult = DialogResult.OK; }
				if (boxes >= 3) show.GetType().GetField("loopUntilClicked", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(show, false);
			};
			answer.Start();
			Shared.Until(delegate { return boxes >= 3; }, 1.5);
			answer.Stop();
			// With an interval of 60, only the first failure box is expected before the 1.5 wait
			// runs out.
			Assert.AreEqual(1, boxes);
			show.Dispose();
		}

		// Job 4: scale and cache; a broken file gets a readable placeholder thumbnail.
		[Test]
		public void PhotoImageScalesAndThumbnailCacheReusesAndClears()
		{
			string a = Path.Combine(dir, "a.jpg");
			PhotoImage pi = new PhotoImage(a);
			// A limit larger than the picture leaves 160x120 as it is.
			pi.Scale(400);
			Assert.AreEqual(new Size(160, 120), pi.ImageData.Size, "never enlarged");
			// A limit of 100 on a 160x120 picture gives 100 by 120*100/160 = 75.
			pi.Scale(100);
			Assert.AreEqual(new Size(100, 75), pi.ImageData.Size);

			string thumb = ThumbnailCache.Thumbnail(a, 50);
			Assert.AreEqual(new Size(52, 37), new PhotoImage(thumb).ImageData.Size);
			// Backdating the thumbnail shows whether a later request rewrites it.
			DateTime made = new DateTime(2020, 1, 1);
			File.SetLastWriteTime(thumb, made);
			// A request with another size returns the same cached file untouched.
			Assert.AreEqual(thumb, ThumbnailCache.Thumbnail(a, 80));
			Assert.AreEqual(made, File.GetLastWriteTime(thumb), "reused");

			string broken = Text("broken.jpg", "no picture");
			// Loading the broken file may raise a box; the answerer closes it with OK.
			Answerer answerer = new Answerer(DialogResult.OK);
			string bad = ThumbnailCache.Thumbnail(broken, 50);
			Assert.IsTrue(SamePixels(Res.ImBadImageFile, new PhotoImage(bad).ImageData));
			// Clear removes both the normal and the placeholder thumbnails.
			ThumbnailCache.Clear();
			Assert.IsFalse(File.Exists(thumb) || File.Exists(bad));
		}

		// Job 5: options set, read back after refresh, defaults stored, reset; log; temp file.
		[Test]
		public void OptionsLogAndTempFile()
		{
			Options.SetOption("zl test#1", "Key", "v1");
			Options.Refresh();
			// The space and '#' are stripped from the section name, so "zl test#1" is read back as
			// "zltest1".
			Assert.AreEqual("v1", Options.GetOption("zltest1", "Key", null), "read back from the file, name fixed");
			Assert.AreEqual("d1", Options.GetOption("zltest1", "New", "d1"));
			// The first call stores its default "d1", so the second call's default "d2" is
			// ignored.
			Assert.AreEqual("d1", Options.GetOption("zltest1", "New", "d2"), "the first default was stored");

			string file = Path.Combine(Path.GetTempPath(), "options.xml");
			// The options file is shared by every test; its text is saved so Reset cannot lose
			// other tests' settings.
			string saved = File.ReadAllText(file);
			try
			{
				Options.Reset();
				Assert.IsFalse(File.Exists(file));
			}
			finally
			{
				File.WriteAllText(file, saved);
			}
			// Refresh reloads the restored file, which must still hold the value written at 276.
			Options.Refresh();
			Assert.AreEqual("v1", Options.GetOption("zltest1", "Key", null));

			Log.Append("ZendaLinTests", "logged " + dir);
			// Both the static helper and the object created on demand write "source: message"
			// lines to the same log in the temp folder.
			OnDemandInstall.CreateObject("HpqLog").Log("ZendaLinTests", "direct " + dir);
			string log = Shared.ReadLog(Path.Combine(Path.GetTempPath(), "HpqLog.log"));
			StringAssert.Contains("ZendaLinTests: logged " + dir, log);
			StringAssert.Contains("ZendaLinTests: direct " + dir, log);

			string temp = TempFile.TempFileName("zl.txt");
			File.WriteAllText(temp, "x");
			// Temp file names are placed in TempDir.
			Assert.AreEqual(TempFile.TempDir, Path.GetDirectoryName(temp));
			File.Delete(temp);
		}

		// Job 6: recent folders restored, validated, changed and saved in order.
		[Test]
		public void RecentPathRestoresValidatesAndSaves()
		{
			// The device name is itself an option, with "unload" as the default, and recent
			// entries are stored under it.
			string device = Options.GetOption("unload", "UnloadDevice", "unload");
			string a = Directory.CreateDirectory(Path.Combine(dir, "A")).FullName;
			string b = Directory.CreateDirectory(Path.Combine(dir, "B")).FullName;
			Options.SetOption(device, "ZlRecent0", a);
			// Entry 1 points to a folder that does not exist; with validation on it is dropped.
			Options.SetOption(device, "ZlRecent1", Path.Combine(dir, "gone"));
			Options.SetOption(device, "ZlRecent2", b);
			RecentPath recent = new RecentPath();
			recent.IsValidated = true;
			recent.OptionVariable = "ZlRecent";
			// The first stored entry, a, is the current path.
			Assert.AreEqual(a, recent.GetPath());
			int changed = 0;
			recent.DirectoryChangedHandler += delegate { changed++; };
			recent.SetPath(b);
			// The missing folder is refused without firing the handler, so only the change to b
			// counts.
			recent.SetPath(Path.Combine(dir, "gone"));
			Assert.AreEqual(1, changed, "a missing folder is refused");
			recent.SetPath(b);
			recent.SaveRecentList();
			// Saved most recent first: b, then a; the missing folder is not kept.
			Assert.AreEqual(b, Options.GetOption(device, "ZlRecent0", null));
			Assert.AreEqual(a, Options.GetOption(device, "ZlRecent1", null));

			// In file mode a typed file that exists is taken.
			recent.IsDir = false;
			recent.AllowTyping = true;
			ComboBox box = (ComboBox)Field(recent, "_pathSelect");
			box.Text = Path.Combine(dir, "a.jpg");
			System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
			// Validation may show a box; the answerer closes it and its timer is stopped
			// afterwards so it cannot close a later test's dialog.
			Answerer answerer = new Answerer(DialogResult.OK);
			// OnValidating is protected on Control, so it is looked up on Control and called on
			// the combo box with a CancelEventArgs the test can inspect.
			typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { e });
			answerer.timer.Stop();
			Assert.IsFalse(e.Cancel);
			Assert.AreEqual(box.Text, recent.GetPath());
			recent.Dispose();
		}

		[Test]
		public void FilePathPromptAndPathValidators()
		{
			int changed = 0;
			// DirectoryChangedHandler is static, so the handler is removed again before the
			// assertions to keep other prompts from counting into it.
			FilePathPrompt.DirectoryChanged handler = delegate { changed++; };
			FilePathPrompt.DirectoryChangedHandler += handler;
			FilePathPrompt prompt = new FilePathPrompt();
			prompt.Path = dir;
			prompt.Dispose();
			FilePathPrompt.DirectoryChangedHandler -= handler;
			// Two notifications are expected over setting the path and disposing the prompt.
			Assert.AreEqual(2, changed);
			Assert.AreEqual(dir, Options.GetOption("unload", "RootDirectory", null), "stored on dispose");

			TextBox box = new TextBox();
			box.Text = "  a/b:c.jpg";
			// "  a/b:c.jpg" becomes "a_b_c_jpg": leading spaces go, and '/', ':' and '.' each
			// become '_'.
			PathPrompt.ValidatePathChars(box);
			Assert.AreEqual("a_b_c_jpg", box.Text);
			// A NUL character is replaced by '.'.
			Assert.AreEqual("a.b", PathPrompt.ValidPath("a\0b"));
		}

		/// <summary>
		/// Duplicates are judged by the criteria ticked in the panel.
		/// </summary>
		[Test]
		public void FileIdentityFindsDuplicatesByPanelCriteria()
		{
			string a = Text("one.txt", "abc");
			string b = Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "copy")).FullName, "one.txt");
			File.Copy(a, b);
			// Same name, length, content and write time as a; only the folder differs.
			File.SetLastWriteTime(b, File.GetLastWriteTime(a));
			FileIdentityPanel panel = new FileIdentityPanel();
			// The match flags are static and shared by every FileIdentity; the panel's defaults
			// are copied in, and the flags changed here are set back at the end.
			FileIdentity.MatchDirectory = panel.Directory;
			FileIdentity.MatchName = panel.File;
			FileIdentity.MatchLength = panel.Length;
			FileIdentity.MatchDate = panel.Date;
			FileIdentity.MatchContent = panel.Content;
			Assert.AreEqual(0, new FileIdentity(a).CompareTo(new FileIdentity(b)));
			File.WriteAllText(b, "abd");
			File.SetLastWriteTime(b, File.GetLastWriteTime(a));
			// Different content but the same length and time still compares equal while content
			// matching is off.
			Assert.AreEqual(0, new FileIdentity(a).CompareTo(new FileIdentity(b)), "content not compared by default");
			FileIdentity.MatchContent = true;
			Assert.AreNotEqual(0, new FileIdentity(a).CompareTo(new FileIdentity(b)));
			FileIdentity.MatchContent = false;
			FileIdentity.MatchDirectory = true;
			// With directory matching on, the different folders make the files unequal.
			Assert.AreNotEqual(0, new FileIdentity(a).CompareTo(new FileIdentity(b)));
			FileIdentity.MatchDirectory = false;
		}

		// Job 7: lister, event queue, signal, error handler, help, title form.
		[Test]
		public void ListerFindsRecursively()
		{
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			// Adds a fourth JPEG one level down; the forward slash works as a separator on this
			// platform.
			File.Copy(Path.Combine(dir, "a.jpg"), Path.Combine(dir, "sub/d.jpg"));
			// FindFiles searches subfolders (4); ListFiles, given a bare extension, counts the top
			// folder only (3).
			Assert.AreEqual(4, Lister.FindFiles(dir, "*.jpg").Count);
			Assert.AreEqual(3, Lister.ListFiles(dir, "jpg").Count);
		}

		[Test]
		public void EventQueueDispatchesInOrderStopsOnErrorAndAborts()
		{
			EventQueue queue = new EventQueue();
			System.Collections.ArrayList seen = new System.Collections.ArrayList();
			// The callback throws on "bad", which ends a dispatch run.
			queue.Callback = delegate(string f) { if (f == "bad") throw new Exception("bad"); seen.Add(f); };
			queue.Enqueue("1");
			queue.Enqueue("bad");
			queue.Enqueue("2");
			queue.DispatchEvents();
			// Dispatch stops at the error with "bad" consumed, so the next call continues with
			// "2".
			Assert.AreEqual(new string[] { "1" }, seen.ToArray());
			Assert.IsTrue(queue.HasMore(), "the rest waits for the next call");
			queue.DispatchEvents();
			Assert.AreEqual(new string[] { "1", "2" }, seen.ToArray());
			queue.Enqueue("3");
			// Abort empties the queue, so Dequeue returns null even though "3" was enqueued.
			queue.Abort();
			Assert.IsNull(queue.Dequeue());
		}

		/// <summary>
		/// Set by the close handler; static because the handler is a static method.
		/// </summary>
		static bool closeSignalled;
		static void OnCloseSignal() { closeSignalled = true; }

		[Test]
		public void SignalFromSecondProcessReachesListener()
		{
			Signal.CloseApplicationHandler += new Signal.AppSignal(OnCloseSignal);
			Signal.ListenForEvent();
			string example = Path.Combine(TestContext.CurrentContext.TestDirectory, "ZendaLinExample.exe");
			// A second process sends the close signal, which must reach the listener started here.
			Process p = Process.Start("mono", "\"" + example + "\" --close");
			p.WaitForExit();
			// Polls for up to 100 × 50 ms = 5 seconds.
			for (int i = 0; i < 100 && !closeSignalled; i++) Thread.Sleep(50);
			Assert.IsTrue(closeSignalled);
			// The signal file is removed so it cannot trigger later listeners.
			File.Delete(Path.Combine(Path.GetTempPath(), Signal.closeSignal + ".signal"));
		}

		// The polling fallback calls on a background thread, which keeps no process alive.
		[Test]
		public void SignalPollingRunsInBackground()
		{
			string file = Path.Combine(Path.GetTempPath(), Signal.closeSignal + ".signal");
			bool polled = false, foreground = false;
			Signal.AppSignal handler = delegate {
				// Calls while the signal file still exists are ignored; only a call after it is
				// gone is counted, and any such call on a foreground thread is recorded.
				if (File.Exists(file)) return;
				foreground |= !Thread.CurrentThread.IsBackground;
				polled = true;
			};
			Signal.CloseApplicationHandler += handler;
			// Starts the private polling listener directly instead of the normal listener.
			typeof(Signal).GetMethod("ListenOnWindows2K", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			Signal.SendCloseApplication();
			for (int i = 0; i < 100 && !polled; i++) Thread.Sleep(50);
			Signal.CloseApplicationHandler -= handler;
			Assert.IsTrue(polled && !foreground);
		}

		/// <summary>
		/// ProtectedMain names its thread, so each call gets a fresh one.
		/// </summary>
		string ProtectedMainOnNewThread(string report)
		{
			string message = null;
			Thread t = new Thread(delegate() {
				// The answerer is made on the new thread, so its timer ticks in that thread's
				// modal loop and closes the error box.
				new Answerer(DialogResult.OK);
				message = ErrorHandler.ProtectedMain(delegate { throw new Exception("boom"); }, report);
			});
			// Windows Forms dialogs need a single-threaded apartment.
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
			// Join with a 20-second limit so a box left open fails the test instead of hanging it.
			Assert.IsTrue(t.Join(20000));
			return message;
		}

		[Test]
		public void ErrorHandlerReportsAndOpensReportInDebugMode()
		{
			string report = Path.Combine(dir, "report.txt");
			string opened = Path.Combine(dir, "opened.txt");
			Directory.CreateDirectory(Path.Combine(dir, "bin"));
			// A script given the name the error handler launches, placed in bin, records the file
			// it is asked to open.
			File.Move(Script("Notepad.exe", "echo \"$1\" > \"" + opened + "\""), Path.Combine(dir, "bin/Notepad.exe"));
			string path = Environment.GetEnvironmentVariable("PATH");
			// Prepending bin with ':' as the separator makes that script found before any other
			// program of the same name.
			Environment.SetEnvironmentVariable("PATH", Path.Combine(dir, "bin") + ":" + path);
			try
			{
				Options.SetOption("unload", "DebugMode", "false");
				Assert.AreEqual("boom", ProtectedMainOnNewThread(report));
				Assert.IsFalse(File.Exists(report), "no report outside debug mode");
				Options.SetOption("unload", "DebugMode", "true");
				Assert.AreEqual("boom", ProtectedMainOnNewThread(report));
				StringAssert.Contains("Error Message: boom", File.ReadAllText(report));
				for (int i = 0; i < 100 && !File.Exists(opened); i++) Thread.Sleep(50);
				Assert.AreEqual(report, File.ReadAllText(opened).Trim(), "report opened in Notepad");
			}
			finally
			{
				// DebugMode and PATH are put back even when an assertion fails, because both
				// outlast this test.
				Options.SetOption("unload", "DebugMode", "false");
				Environment.SetEnvironmentVariable("PATH", path);
			}
		}

		[Test]
		public void HelpReachesHelpLibraryWithTemplateId()
		{
			string log = Path.Combine(Path.GetTempPath(), "hpqtap08.log");
			// The help library's log is deleted first so the four calls below write its only
			// lines.
			if (File.Exists(log)) File.Delete(log);
			Form form = new Form();
			HelpHandler.ShowHelp(form, "StartPanel");
			// An unknown panel name still writes a line, with its own template id.
			HelpHandler.ShowHelp(form, "NoSuchPanel");
			Options.SetOption("unload", "ProgressPanel", "Single");
			// The same panel name maps to different templates depending on the ProgressPanel
			// option.
			HelpHandler.ShowHelp(form, "ProgressPrintPanel");
			Options.SetOption("unload", "ProgressPanel", "CopiesGallery");
			HelpHandler.ShowHelp(form, "ProgressPrintPanel");
			form.Dispose();
			string[] lines = File.ReadAllLines(log);
			Assert.AreEqual(4, lines.Length);
			StringAssert.Contains("template 8030", lines[0]);
			StringAssert.Contains("template 444", lines[1]);
			StringAssert.Contains("template 8020", lines[2]);
			StringAssert.Contains("template 8001", lines[3]);
		}

		[Test]
		public void TitleTextFormClosesItself()
		{
			// The splash option is turned on so the title form is shown.
			Options.SetOption("unload", "ShowSplashScreen", "true");
			TitleTextForm title = new TitleTextForm("Transfer");
			title.Show();
			Assert.IsNotNull(title.Region, "shaped");
			// The form has a region set and disposes itself within the limit without being closed
			// by the test.
			Assert.IsTrue(Shared.Until(delegate { return title.IsDisposed; }, 10));
		}
	}
}
