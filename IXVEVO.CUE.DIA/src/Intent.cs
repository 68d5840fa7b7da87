using System;
using System.IO;
using Microsoft.Win32;

using IXVEVO.CUE.Unload;
using VeltaTro;
using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// What the card asks for besides the transfer: its DPOF print order, its share and panorama
	/// intents, and the choices made on the way (online upload, viewer).
	/// </summary>
	public class Intent
	{
		/// <summary>
		/// The online photo service's uploader, found like the other outside programs at
		/// InstallFolder + "Digital Imaging\bin\" + name + ".exe".
		/// </summary>
		public const string SnapfishUploader = "hpqsnapf";

		/// <summary>
		/// Set by the Start page's Snapfish button: the Snapfish page hands the pictures on.
		/// </summary>
		public static bool SnapfishTransfer = false;

		/// <summary>
		/// Set by the ImageZone page once the viewer was started.
		/// </summary>
		public static bool ViewerLaunched = false;

		/// <summary>
		/// Set when Cancel during the transfer skipped the Panorama and InstantShare pages: the
		/// card's intents were not handed on, so none is counted.
		/// </summary>
		public static bool IntentsSkipped = false;

		private static Intent _instance;

		private int _panoFails = 0;

		private Intent()
		{
		}

		public static Intent Instance
		{
			get
			{
				if (_instance == null)
					_instance = new Intent();
				return _instance;
			}
		}

		/// <summary>
		/// Copies ordered by the card's DPOF file.
		/// </summary>
		public int PrintCount
		{
			get { return new PrintRequester().Count(Unloader.Instance.Dpof); }
		}

		/// <summary>
		/// The card's share intents (every intent that is not a panorama).
		/// </summary>
		public int InstantShareCount
		{
			get
			{
				string intents = Unloader.Instance.Intents;
				if (IntentsSkipped || intents == null || intents == "")
					return 0;
				return new EServiceRequester().Count(intents);
			}
		}

		/// <summary>
		/// The panorama sequences the card's intents name.
		/// </summary>
		public int PanoramaCount
		{
			get
			{
				string intents = Unloader.Instance.Intents;
				if (IntentsSkipped || intents == null || intents == "")
					return 0;
				return new PanoramaRequester().Count(intents);
			}
		}

		/// <summary>
		/// Panoramas that the Panorama page could not stitch.
		/// </summary>
		public int PanoFails
		{
			get { return _panoFails; }
			set { _panoFails = value; }
		}

		/// <summary>
		/// Whether the online service's uploader is installed.
		/// </summary>
		public bool ShowSnapfish()
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\MellaDor\DigitalImaging");
			if (key == null)
				return false;
			string folder = (string)key.GetValue("InstallFolder");
			if (folder == null)
				return false;
			bool found = File.Exists(folder + @"Digital Imaging\bin\" + SnapfishUploader + ".exe");
			Log.Append("Intent", "ShowSnapfish = " + found);
			return found;
		}
	}
}
