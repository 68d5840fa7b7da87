using System;
using System.IO;
using System.Threading;

namespace ZendaLin {
	/// <summary>
	/// Class to allow for signaling amongst applications
	/// </summary>
	public class Signal {
		public static void SendCloseApplication() {
			SendSignal(closeSignal);
		}

		public static event AppSignal CloseApplicationHandler;

		public delegate void AppSignal();
		public const String closeSignal = "closeapplication";  // no spaces or case sensitivity issues here.

		#region constructors

		/// <summary>
		/// Call this method to have this instance of Unload wait for events from other instances
		/// </summary>
		public static void ListenForEvent() {
			// NT with major version above 4, and Unix, use a FileSystemWatcher. Older systems fall
			// back to polling.
			if(IsXP()) {
				Log.Append("Signal", "ListenForEvent -- Begin");
				FileSystemWatcher watcher = new FileSystemWatcher();
				watcher.Path = Path.GetTempPath();
				watcher.Filter = "*.signal";
 
				watcher.Created += new FileSystemEventHandler(OnSignal);
 
				// Begin watching.
				watcher.EnableRaisingEvents = true;
				Log.Append("Signal", "ListenForEvent -- End");
			}
			else {
				ListenOnWindows2K();
			}
		}

		#endregion

		#region private methods

		private static String SignalName(String signal) {
			return Path.GetTempPath() + signal + ".signal";
		}

		private static void SendSignal(String signal) {
			String s = SignalName(signal);
			Log.Append("Signal", "SendSignal (" + s + ")");

			// Deleting first makes Create produce a new file, so a Created event fires even if an
			// old signal file was left behind.
			if(File.Exists(s)) {
				File.Delete(s);
			}
			
			FileStream fs = new FileStream(s, FileMode.Create);
			fs.Close();
		}

		private static void OnSignal(object sender, FileSystemEventArgs e) {
			// Matched by prefix on the name without ".signal". Any other name throws.
			String name = Path.GetFileNameWithoutExtension(e.Name);

			Log.Append("Signal", "OnSignal (" + name + ")");

			if(name.StartsWith(closeSignal)) {
				// Called with no null check, on the watcher's thread rather than the UI thread.
				CloseApplicationHandler();
			}
			else {
				throw new Exception("Unknown Application Signal ," + name);
			}
		}

		// Windows 2K synthentic 'file-create' event

		private static bool IsXP() {
			return Environment.OSVersion.Platform == PlatformID.Win32NT
				&& Environment.OSVersion.Version.Major > 4
				|| Environment.OSVersion.Platform == PlatformID.Unix;
		}

		private static void ListenOnWindows2K() {
			String s = SignalName(closeSignal);
			// A leftover file is removed first, so polling does not fire at once.
			if(File.Exists(s)) {
				File.Delete(s);
			}
			Log.Append("Signal", "ListenOnWindows2K");
			// A background thread, so polling does not keep the process alive after its windows close.
			new Thread(new ThreadStart(ListenThread)) { IsBackground = true }.Start();
		}

		private static void ListenThread() {
			while(true) {
				Log.Append("Signal", "ListenThread - Checking for signal");
				// Polls every 100 ms. The file is removed before the handler runs, so each signal
				// fires once.
				Thread.Sleep(100);
				if(File.Exists(SignalName(closeSignal))) {
					File.Delete(SignalName(closeSignal));
					CloseApplicationHandler();
				}
			}
		}
		#endregion
	}
}
