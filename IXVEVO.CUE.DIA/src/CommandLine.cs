using System;
using System.Windows.Forms;

using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// The wizard's command line:
	///   HpqDIA.exe [/Monitor] [/NonInteractive] [/ShareConfig] ["device ID"]
	/// The device ID is the one argument that is no switch. /Monitor: started by the device monitor
	/// when the device was plugged in. /NonInteractive: transfer at once, with no questions.
	/// /ShareConfig: run the share setup for the device instead of the wizard.
	/// </summary>
	public class CommandLine
	{
		private static string _contextID;
		private static bool _launchedFromMonitor;
		private static bool _runNonInteractive;
		private static bool _shareConfig;

		public static void ParseCommandLine(string[] args)
		{
			_contextID = null;
			_launchedFromMonitor = false;
			_runNonInteractive = false;
			_shareConfig = false;

			foreach (string arg in args)
			{
				string lower = arg.ToLower();
				if (lower == "/monitor")
					_launchedFromMonitor = true;
				else if (lower == "/noninteractive")
					_runNonInteractive = true;
				else if (lower == "/shareconfig")
					_shareConfig = true;
				else if (arg != "")
					_contextID = arg;
			}
			Log.Append("CommandLine", "ContextID = " + _contextID + " monitor = " + _launchedFromMonitor
				+ " noninteractive = " + _runNonInteractive + " shareconfig = " + _shareConfig);
		}

		/// <summary>
		/// The device ID, null when none was given.
		/// </summary>
		public static string ContextID
		{
			get { return _contextID; }
		}

		public static bool LaunchedFromMonitor
		{
			get { return _launchedFromMonitor; }
		}

		public static bool RunNonInteractive
		{
			get { return _runNonInteractive; }
		}

		public static bool ShareConfig
		{
			get { return _shareConfig; }
		}
	}

	/// <summary>
	/// Looks whether the command line asks for the share setup instead of the wizard. It is asked
	/// before the message loop starts; RunShareMenuConfig ends that loop, so it runs once the loop is
	/// idle.
	/// </summary>
	public class ConfigCheck
	{
		public static void CheckConfigMode()
		{
			if (CommandLine.ShareConfig)
			{
				Log.Append("ConfigCheck", "share setup asked for");
				Application.Idle += new EventHandler(OnIdle);
			}
		}

		private static void OnIdle(object sender, EventArgs e)
		{
			Application.Idle -= new EventHandler(OnIdle);
			DiaApplication.RunShareMenuConfig();
		}
	}
}
