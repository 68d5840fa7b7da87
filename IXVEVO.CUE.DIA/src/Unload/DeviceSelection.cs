using System;
using System.Diagnostics;
using System.IO;

using ZendaLin;

namespace IXVEVO.CUE.Unload
{
	/// <summary>
	/// The device the wizard works with. Its ID names the option section of the device's settings,
	/// and the folder that holds its card: one subfolder per device ID under the folder that option
	/// unload/CardsFolder names.
	/// </summary>
	public class DeviceSelection
	{
		private static string _currentDevice = null;

		/// <summary>
		/// Setting it also stores unload/UnloadDevice, the section RecentPath keeps its folders in,
		/// so the folder list and StartPanel's UnloadDir0 meet under the current device.
		/// </summary>
		public static string CurrentDevice
		{
			get
			{
				if (_currentDevice == null)
					_currentDevice = Options.GetOption("unload", "UnloadDevice", "unload");
				return _currentDevice;
			}
			set
			{
				Log.Append("DeviceSelection", "CurrentDevice = " + value);
				_currentDevice = value;
				Options.SetOption("unload", "UnloadDevice", value);
			}
		}

		/// <summary>
		/// True while another application holds the device: its card holds DEVICE.LCK naming the
		/// process id of a running process.
		/// </summary>
		public static bool IsDeviceLocked(string id)
		{
			string lockFile = Path.Combine(CardFolder(id), "DEVICE.LCK");
			if (!File.Exists(lockFile))
				return false;
			try
			{
				Process.GetProcessById(int.Parse(File.ReadAllText(lockFile).Trim()));
				Log.Append("DeviceSelection", "IsDeviceLocked(" + id + ") by " + File.ReadAllText(lockFile).Trim());
				return true;
			}
			catch (Exception)
			{
				// the holder has gone away
				return false;
			}
		}

		/// <summary>
		/// The IDs of the devices present: the folders of cards that hold a DEVICE.XML.
		/// </summary>
		public static string[] Devices
		{
			get
			{
				System.Collections.ArrayList ids = new System.Collections.ArrayList();
				if (Directory.Exists(CardsFolder))
				{
					foreach (string folder in Directory.GetDirectories(CardsFolder))
					{
						if (File.Exists(Path.Combine(folder, "DEVICE.XML")))
							ids.Add(Path.GetFileName(folder));
					}
				}
				ids.Sort();
				return (string[])ids.ToArray(typeof(string));
			}
		}

		internal static string CardFolder(string id)
		{
			return Path.Combine(CardsFolder, id);
		}

		private static string CardsFolder
		{
			get { return Options.GetOption("unload", "CardsFolder", Path.Combine(Path.GetTempPath(), "cards")); }
		}
	}
}
