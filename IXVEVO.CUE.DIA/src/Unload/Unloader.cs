using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using ZendaLin;

namespace IXVEVO.CUE.Unload
{
	/// <summary>
	/// The transfer engine: connects to the current device, finds the files on its card, its DPOF
	/// order and its intents, and copies the pictures (every file under DCIM) to the PC. The device
	/// is its card folder (see DeviceSelection): DEVICE.XML says what the device is, the rest is
	/// the card. Initialize and StartUnload return at once and work on a worker thread; their events
	/// run on the thread that called them (the window's), as a COM engine's events reach the thread
	/// that subscribed.
	/// </summary>
	public class Unloader
	{
		#region Events
		public delegate void EventInitializing(string message, bool alert);
		public delegate void EventOccurred();

		public event EventInitializing HandleStatus;
		public event EventOccurred HandleInitDone;
		public event EventOccurred HandleProgress;
		public event EventOccurred HandleDone;
		public event EventOccurred HandleError;
		#endregion

		#region Fields
		private const string dateFormat = "MM/dd/yyyy HH:mm:ss";

		private static Unloader _instance;

		private Thread _worker;
		// a control of the thread that started the engine: it runs the events there
		private Control _window;
		private volatile bool _cancel;
		private bool _initialized;
		private string _card;
		private string _deviceId;
		private XmlDocument _deviceInfo;

		private string _device = "";
		private bool _isBedrock;
		private string _deviceTime = "";
		private string _dpof = "";
		private string _intents = "";
		private string _errorString = "";
		private XmlDocument _details;
		private ArrayList _pictures = new ArrayList();

		private int _currentFile;
		private int _percent;
		private int _totalFiles;
		private string _fileName = "";
		private string _cameraName = "";
		private int _filesDeleted;
		private int _filesWriteProtected;

		// read from the options when the transfer starts
		private string _unloadDirectory;
		private string _subfolderIndex;
		private string _subfolder;
		private bool _delete;
		#endregion

		/// <summary>
		/// One file on the card and its entry in the details.
		/// </summary>
		private class CardFile
		{
			public string Path;
			public string CameraPath;
			public DateTime Modified;
			public XmlNode Node;
		}

		private Unloader()
		{
		}

		public static Unloader Instance
		{
			get
			{
				if (_instance == null)
					_instance = new Unloader();
				return _instance;
			}
		}

		#region Device
		public bool IsInitialized
		{
			get { return _initialized; }
		}

		/// <summary>
		/// The device's display name.
		/// </summary>
		public string Device
		{
			get { return _device; }
		}

		public bool IsBedrock
		{
			get { return _isBedrock; }
		}

		/// <summary>
		/// The device's clock when it was connected, as DateChecker.BadDeviceDate reads it.
		/// </summary>
		public string DeviceTime
		{
			get { return _deviceTime; }
		}

		public string Dpof
		{
			get { return _dpof; }
		}

		/// <summary>
		/// The card's share and panorama intents (an &lt;intents&gt; document), "" when none.
		/// </summary>
		public string Intents
		{
			get { return _intents; }
		}

		public int FilesFound
		{
			get { return _pictures.Count; }
		}

		public string ErrorString
		{
			get { return _errorString; }
		}

		/// <summary>
		/// fileInfo/file with camerapath, pcpath, status (found, transferred, deleted) and modified,
		/// for every file on the card; "" before the device was read.
		/// </summary>
		public string Details
		{
			get
			{
				lock (this)
				{
					return _details == null ? "" : _details.OuterXml;
				}
			}
		}
		#endregion

		#region Transfer state
		public int CurrentFile
		{
			get { return _currentFile; }
		}

		public int Percent
		{
			get { return _percent; }
		}

		/// <summary>
		/// The PC path of the current file, set once it is copied.
		/// </summary>
		public string FileName
		{
			get { return _fileName; }
		}

		/// <summary>
		/// The current file's name on the card.
		/// </summary>
		public string CameraName
		{
			get { return _cameraName; }
		}

		public int TotalFiles
		{
			get { return _totalFiles; }
		}

		public int FilesDeleted
		{
			get { return _filesDeleted; }
		}

		public int FilesWriteProtected
		{
			get { return _filesWriteProtected; }
		}

		public static string UnloadDirectory
		{
			get
			{
				return Options.GetOption(DeviceSelection.CurrentDevice, "UnloadDir0",
					Environment.GetFolderPath(Environment.SpecialFolder.CommonPictures));
			}
		}

		/// <summary>
		/// The subfolder as the summary names it: the choice's text for month taken and none,
		/// otherwise the folder name StartPanel stored.
		/// </summary>
		public static string UnloadSubdirectory
		{
			get
			{
				string index = Options.GetOption(DeviceSelection.CurrentDevice, "SubfolderIndex", "1");
				if (index == "1")
					return Res.StrDirMonthTaken;
				if (index == "2")
					return Res.StrDirNone;
				return Options.GetOption(DeviceSelection.CurrentDevice, "UnloadSubdirectory", "");
			}
		}
		#endregion

		#region Operations
		public void Initialize()
		{
			Log.Append("Unloader", "Initialize");
			TakeCallerThread();
			_cancel = false;
			_deviceId = DeviceSelection.CurrentDevice;
			_card = DeviceSelection.CardFolder(_deviceId);
			// the device's name is known before connecting to it
			_deviceInfo = null;
			string deviceFile = Path.Combine(_card, "DEVICE.XML");
			if (File.Exists(deviceFile))
			{
				_deviceInfo = new XmlDocument();
				_deviceInfo.XmlResolver = null;
				_deviceInfo.Load(deviceFile);
				_device = DeviceValue(_deviceInfo, "name", _deviceId);
			}
			_worker = new Thread(new ThreadStart(Connect));
			_worker.IsBackground = true;
			_worker.Start();
		}

		public void StartUnload()
		{
			Log.Append("Unloader", "StartUnload");
			TakeCallerThread();
			string device = DeviceSelection.CurrentDevice;
			_unloadDirectory = UnloadDirectory;
			_subfolderIndex = Options.GetOption(device, "SubfolderIndex", "1");
			_subfolder = Options.GetOption(device, "UnloadSubdirectory", "");
			_delete = (Options.GetOption(device, "Delete", "false") == "true");

			_cancel = false;
			_currentFile = 0;
			_totalFiles = _pictures.Count;
			_filesDeleted = 0;
			_filesWriteProtected = 0;
			_worker = new Thread(new ThreadStart(Transfer));
			_worker.IsBackground = true;
			_worker.Start();
		}

		/// <summary>
		/// Stops the transfer after the file being copied; no done event follows.
		/// </summary>
		public void StopUnload()
		{
			Log.Append("Unloader", "StopUnload");
			_cancel = true;
		}

		/// <summary>
		/// Lets the device go: a transfer still running stops, and the next Initialize connects again.
		/// The results (Details, counts) stay.
		/// </summary>
		public void EndUnload()
		{
			Log.Append("Unloader", "EndUnload");
			_cancel = true;
			_initialized = false;
		}
		#endregion

		#region Worker
		private void Connect()
		{
			try
			{
				RaiseStatus(Res.StrConnecting, false);
				XmlDocument device = _deviceInfo;
				if (device == null)
				{
					Fail(Res.StrErrorNoDevice(_deviceId));
					return;
				}
				Thread.Sleep(int.Parse(DeviceValue(device, "connect", "0")));

				_isBedrock = (DeviceValue(device, "bedrock", "false") == "true");
				DateTime clock = DateTime.Now.AddSeconds(double.Parse(DeviceValue(device, "clockoffset", "0"), CultureInfo.InvariantCulture));
				_deviceTime = "<time>" + clock.ToString(dateFormat, CultureInfo.InvariantCulture) + "</time>";
				_dpof = ReadCardText("MISC/AUTPRINT.MRK");
				_intents = ReadCardText("MISC/INTENTS.XML");
				ReadFiles();

				Log.Append("Unloader", string.Format("Initialized {0}: {1} pictures", _device, _pictures.Count));
				_initialized = true;
				Raise(HandleInitDone);
			}
			catch (ThreadAbortException)
			{
				// the program ends: no device error
			}
			catch (Exception e)
			{
				Fail(Res.StrErrorNoDevice(_deviceId) + " " + e.Message);
			}
		}

		/// <summary>
		/// Lists every file on the card in the details, status found; the pictures are those under DCIM.
		/// </summary>
		private void ReadFiles()
		{
			string[] paths = Directory.GetFiles(_card, "*", SearchOption.AllDirectories);
			Array.Sort(paths, StringComparer.Ordinal);

			XmlDocument details = new XmlDocument();
			details.LoadXml("<fileInfo/>");
			ArrayList pictures = new ArrayList();
			foreach (string path in paths)
			{
				string cameraPath = path.Substring(_card.Length).TrimStart('/', '\\').Replace('\\', '/');
				if (cameraPath == "DEVICE.XML" || cameraPath == "DEVICE.LCK")
					continue;

				CardFile file = new CardFile();
				file.Path = path;
				file.CameraPath = cameraPath;
				file.Modified = DateTaken(path);
				file.Node = details.DocumentElement.AppendChild(details.CreateElement("file"));
				AppendText(file.Node, "camerapath", cameraPath);
				AppendText(file.Node, "pcpath", "");
				AppendText(file.Node, "status", "found");
				AppendText(file.Node, "modified", file.Modified.ToString(dateFormat, CultureInfo.InvariantCulture));
				if (cameraPath.ToUpper().StartsWith("DCIM/"))
					pictures.Add(file);
			}
			lock (this)
			{
				_details = details;
				_pictures = pictures;
			}
		}

		private void Transfer()
		{
			string folder = _unloadDirectory;
			try
			{
				for (int i = 0; i < _totalFiles; i++)
				{
					if (_cancel)
					{
						Log.Append("Unloader", "Transfer stopped");
						return;
					}
					CardFile file = (CardFile)_pictures[i];
					_currentFile = i + 1;
					_cameraName = Path.GetFileName(file.Path);
					_fileName = "";
					_percent = 0;
					RaiseProgress();

					folder = TargetFolder(file.Modified);
					Directory.CreateDirectory(folder);
					string target = FreeName(folder, _cameraName);
					Copy(file.Path, target);
					File.SetLastWriteTime(target, File.GetLastWriteTime(file.Path));
					SetStatus(file, target, "transferred");

					_fileName = target;
					_percent = 100;
					RaiseProgress();

					if (_delete)
					{
						// the device keeps protected pictures
						if ((File.GetAttributes(file.Path) & FileAttributes.ReadOnly) != 0)
							_filesWriteProtected++;
						else
						{
							File.Delete(file.Path);
							_filesDeleted++;
							SetStatus(file, target, "deleted");
						}
					}
				}
				Log.Append("Unloader", string.Format("Transfer done: {0} files, {1} deleted, {2} protected",
					_totalFiles, _filesDeleted, _filesWriteProtected));
				Raise(HandleDone);
			}
			catch (ThreadAbortException)
			{
				// the program ends: no transfer error
			}
			catch (Exception e)
			{
				Fail(Res.StrErrorTransfer(_cameraName, folder, e.Message));
			}
		}

		/// <summary>
		/// Copies in blocks, raising progress as the percentage grows.
		/// </summary>
		private void Copy(string source, string target)
		{
			using (FileStream input = File.OpenRead(source))
			using (FileStream output = File.Create(target))
			{
				byte[] buffer = new byte[65536];
				long done = 0;
				int read;
				while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
				{
					output.Write(buffer, 0, read);
					done += read;
					int percent = (int)(done * 100 / input.Length);
					if (percent > _percent && percent < 100)
					{
						_percent = percent;
						RaiseProgress();
					}
				}
			}
		}

		/// <summary>
		/// SubfolderIndex follows the order StartPanel adds the choices: 0 today's date and 3 a typed
		/// name (both stored as UnloadSubdirectory), 1 the month taken, 2 none.
		/// </summary>
		private string TargetFolder(DateTime taken)
		{
			if (_subfolderIndex == "1")
				return Path.Combine(_unloadDirectory, taken.ToString("yyyy-MM", CultureInfo.InvariantCulture));
			if (_subfolderIndex == "2")
				return _unloadDirectory;
			return Path.Combine(_unloadDirectory, _subfolder);
		}

		/// <summary>
		/// The name on the card, or name_1, name_2... when the folder already holds it.
		/// </summary>
		private static string FreeName(string folder, string name)
		{
			string target = Path.Combine(folder, name);
			for (int n = 1; File.Exists(target); n++)
				target = Path.Combine(folder, Path.GetFileNameWithoutExtension(name) + "_" + n + Path.GetExtension(name));
			return target;
		}
		#endregion

		#region Helpers
		private void SetStatus(CardFile file, string pcPath, string status)
		{
			lock (this)
			{
				file.Node.SelectSingleNode("pcpath").InnerText = pcPath;
				file.Node.SelectSingleNode("status").InnerText = status;
			}
		}

		private void Fail(string message)
		{
			Log.Append("Unloader", "Error: " + message);
			_errorString = message;
			Raise(HandleError);
		}

		private void RaiseStatus(string message, bool alert)
		{
			Raise(HandleStatus, message, alert);
		}

		private void RaiseProgress()
		{
			Raise(HandleProgress);
		}

		/// <summary>
		/// The events run on the calling thread: a control made there hands them on.
		/// </summary>
		private void TakeCallerThread()
		{
			if (_window != null && !_window.InvokeRequired)
				return;
			_window = new Control();
			_window.CreateControl();
		}

		/// <summary>
		/// Runs the handlers on the thread that started the engine and waits for them, so that they
		/// read the properties as they are now. A stopped engine no longer waits: the window's
		/// thread may be the one that stops it.
		/// </summary>
		private void Raise(Delegate handler, params object[] args)
		{
			if (handler == null)
				return;
			IAsyncResult call = _window.BeginInvoke(handler, args);
			while (!call.AsyncWaitHandle.WaitOne(100, false) && !_cancel)
			{
			}
		}

		private string ReadCardText(string cameraPath)
		{
			string path = Path.Combine(_card, cameraPath);
			return File.Exists(path) ? File.ReadAllText(path) : "";
		}

		private static string DeviceValue(XmlDocument device, string name, string defaultValue)
		{
			XmlNode n = device.DocumentElement.SelectSingleNode(name);
			return n == null ? defaultValue : n.InnerText.Trim();
		}

		private static void AppendText(XmlNode parent, string name, string text)
		{
			parent.AppendChild(parent.OwnerDocument.CreateElement(name)).InnerText = text;
		}

		/// <summary>
		/// A picture's EXIF date taken (DateTimeOriginal); for any other file, its time.
		/// </summary>
		private static DateTime DateTaken(string path)
		{
			string extension = Path.GetExtension(path).ToUpper();
			if (extension == ".JPG" || extension == ".JPEG")
			{
				try
				{
					using (FileStream s = File.OpenRead(path))
					using (Image image = Image.FromStream(s, false, false))
					{
						string text = Encoding.ASCII.GetString(image.GetPropertyItem(0x9003).Value).TrimEnd('\0', ' ');
						return DateTime.ParseExact(text, "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture);
					}
				}
				catch (Exception)
				{
					// no date taken
				}
			}
			return File.GetLastWriteTime(path);
		}
		#endregion
	}
}
