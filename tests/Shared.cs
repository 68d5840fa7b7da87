using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using IXVEVO.CUE.DIA;
using IXVEVO.CUE.Unload;

namespace Tests
{
	/// <summary>
	/// A control that fails to paint under Mono (the engine's thread changes a page's controls
	/// while it paints) ends in Application.Exit when nothing handles the exception, which closes
	/// every window of the running tests: the exception is written out instead.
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
	/// listening shows a message box on the engine's thread that nobody answers), and what one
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
		/// Waits up to 10 s for the engine's worker thread to end.
		/// </summary>
		public static bool EngineDone()
		{
			Thread worker = (Thread)typeof(Unloader).GetField("_worker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Unloader.Instance);
			return worker == null || worker.Join(10000);
		}

		/// <summary>
		/// The engine, the bar's listeners and the pages' choices as a new wizard run finds them.
		/// </summary>
		/// <summary>
		/// The Progress page on form until the engine's transfer is over, the window's events handled
		/// with pauses meanwhile (the engine's thread changes the page's controls).
		/// </summary>
		public static ProgressPrintPanel Transfer(Form form)
		{
			ProgressViewPanel.stopped = false;
			ProgressPrintPanel panel = new ProgressPrintPanel();
			panel.Dock = DockStyle.Fill;
			form.Controls.Add(panel);
			panel.Initialize();
			DateTime end = DateTime.Now.AddSeconds(30);
			while (!ProgressViewPanel.stopped && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Assert.IsTrue(ProgressViewPanel.stopped, "transfer done");
			return panel;
		}

		public static void ResetWizard()
		{
			ResetEngine();
			Clear(typeof(ButtonPanel), null, "HelpEvent", "SettingsEvent", "BackEvent", "NextEvent", "CancelEvent");
			Clear(typeof(VeltaTro.ImageMapFile), null, "map");
			Clear(typeof(KeywordPanel), null, "_selections");
			Clear(typeof(FileNameMapping), null, "_instance");
			Clear(typeof(ProgressViewPanel), null, "i");
			VeltaTro.MpvWriter.GetPanoFiles().Clear();
			PrintCopiesList.Instance.Clear();
			Intent.SnapfishTransfer = false;
			Intent.ViewerLaunched = false;
			Intent.Instance.PanoFails = 0;
			DateCheck.FixFirstDate = null;
			DiaForm.AutoNext = false;
		}
	}
}
