using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using IXVEVO.CUE.DIA;
using IXVEVO.CUE.Unload;

namespace Tests
{
	/// <summary>
	/// An exception on the window's thread that nothing handles would open Mono's exception
	/// dialog, which nobody answers: it is written out instead.
	/// </summary>
	[SetUpFixture]
	public class UiThreadExceptions
	{
		[OneTimeSetUp]
		public void Handle()
		{
			Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e) {
				Console.WriteLine("Exception on the UI thread: " + e.Exception);
			};
		}
	}

	/// <summary>
	/// What the process keeps from one test to the next, set back by the fixtures' SetUp: the one
	/// transfer engine with its worker and the listeners of earlier tests' panels (a page left
	/// listening shows a message box that nobody answers), and what one
	/// wizard run keeps for its life.
	/// </summary>
	static class Shared
	{
		static void Clear(Type type, object o, params string[] fields)
		{
			foreach (string f in fields)
				type.GetField(f, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).SetValue(o, null);
		}

		/// <summary>
		/// Lets the camera go: no listeners, the worker of an earlier test ended, not initialized.
		/// </summary>
		public static void ResetEngine()
		{
			Unloader u = Unloader.Instance;
			u.EndUnload();
			Clear(typeof(Unloader), u, "HandleStatus", "HandleInitDone", "HandleProgress", "HandleDone", "HandleError");
			Assert.IsTrue(EngineDone(), "the engine's worker of an earlier test ended");
			u.EndUnload();
		}

		/// <summary>
		/// Handles the window's events, where the engine raises its own, with pauses until done
		/// holds or the seconds have passed; false when it never held.
		/// </summary>
		public static bool Until(Func<bool> done, double seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!done())
			{
				if (DateTime.Now > end)
					return false;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		/// <summary>
		/// The text of a log, read so that the program's threads can go on writing to it meanwhile.
		/// </summary>
		public static string ReadLog(string path)
		{
			using (StreamReader r = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
				return r.ReadToEnd();
		}

		/// <summary>
		/// Waits up to 10 s for the engine's worker thread to end.
		/// </summary>
		public static bool EngineDone()
		{
			Thread worker = (Thread)typeof(Unloader).GetField("_worker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Unloader.Instance);
			return worker == null || Until(delegate { return !worker.IsAlive; }, 10);
		}

		/// <summary>
		/// The Progress page on form until the engine's transfer is over, the window's events, where
		/// the engine raises its own, handled with pauses meanwhile.
		/// </summary>
		public static ProgressPrintPanel Transfer(Form form)
		{
			ProgressViewPanel.stopped = false;
			ProgressPrintPanel panel = new ProgressPrintPanel();
			panel.Dock = DockStyle.Fill;
			form.Controls.Add(panel);
			panel.Initialize();
			Assert.IsTrue(Until(delegate { return ProgressViewPanel.stopped; }, 30), "transfer done");
			return panel;
		}

		/// <summary>
		/// The engine, the bar's listeners and the pages' choices as a new wizard run finds them.
		/// </summary>
		public static void ResetWizard()
		{
			ResetEngine();
			Clear(typeof(ButtonPanel), null, "HelpEvent", "SettingsEvent", "BackEvent", "NextEvent", "CancelEvent");
			Clear(typeof(KeywordPanel), null, "_selections");
			Clear(typeof(FileNameMapping), null, "_instance");
			Clear(typeof(ProgressViewPanel), null, "_allDone");
			VeltaTro.MpvWriter.GetPanoFiles().Clear();
			PrintCopiesList.Instance.Clear();
			Intent.SnapfishTransfer = false;
			Intent.ViewerLaunched = false;
			Intent.IntentsSkipped = false;
			Intent.Instance.PanoFails = 0;
			DateCheck.FixFirstDate = null;
			DiaForm.AutoNext = false;
		}

		/// <summary>
		/// The first control under parent of the type, with the text unless that is null.
		/// </summary>
		public static Control Find(Control parent, Type type, string text)
		{
			foreach (Control c in parent.Controls)
			{
				if (type.IsInstanceOfType(c) && (text == null || c.Text == text))
					return c;
				Control found = Find(c, type, text);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Deletes a test's folder of cards and pictures, the cards' read-only pictures included.
		/// </summary>
		public static void DeleteCards(string dir)
		{
			foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
				File.SetAttributes(f, FileAttributes.Normal);
			Directory.Delete(dir, true);
		}
	}
}
