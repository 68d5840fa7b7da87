using System.Resources;

namespace IXVEVO.CUE.Unload
{
	/// <summary>
	/// The transfer engine's strings, from the string table IXVEVO.CUE.Unload.strings.
	/// </summary>
	public class Res
	{
		private static ResourceManager _strings =
			new ResourceManager("IXVEVO.CUE.Unload.strings", typeof(Res).Assembly);

		/// <summary>
		/// Status sent while the engine connects to the device. DiaForm compares it by text.
		/// </summary>
		public static string StrConnecting
		{
			get { return GetString("Connecting"); }
		}

		/// <summary>
		/// The four subfolder choices, in the order StartPanel and SettingsPanel3 add them; that
		/// order is the stored SubfolderIndex.
		/// </summary>
		public static string StrDirCurrentDate
		{
			get { return GetString("DirCurrentDate"); }
		}

		public static string StrDirMonthTaken
		{
			get { return GetString("DirMonthTaken"); }
		}

		public static string StrDirNone
		{
			get { return GetString("DirNone"); }
		}

		public static string StrDirSubfolder
		{
			get { return GetString("DirSubfolder"); }
		}

		public static string StrErrorNoDevice(string device)
		{
			return string.Format(GetString("ErrorNoDevice"), device);
		}

		public static string StrErrorTransfer(string cameraName, string folder, string reason)
		{
			return string.Format(GetString("ErrorTransfer"), cameraName, folder, reason);
		}

		private static string GetString(string id)
		{
			return _strings.GetString(id);
		}
	}
}
