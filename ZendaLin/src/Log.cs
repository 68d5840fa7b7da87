using System;
using System.Windows.Forms;
using HpqLog;

namespace ZendaLin {
	/// <summary>
	/// This is the wrapper of the Logging OCX.
	/// </summary>
	public class Log {
		private static Log _instance;
		private HpqLog.ILog logger;
		private bool loggingEnabled = true;

		/// <summary>
		/// Application.Exit only requests shutdown. Construction still returns after the message
		/// box.
		/// </summary>
		private Log() {
			loggingEnabled = true;
			if (loggingEnabled) 
			{
				try {
					logger = new HpqLog.CHpqLogClass();
					if (logger == null) throw new Exception("Could not create Log COM object");
				}
				catch (Exception) 
				{
					MessageBox.Show("Could not create Log COM object.  The HpqLog.DLL may not be registered.");
					loggingEnabled = false;	// Append then logs nothing until the exit
					Application.Exit();	// no biggie - just go ahead and exit
				}
			}
		}

		/// <summary>
		/// The first Append from any class creates the single instance and with it the COM logger.
		/// </summary>
		public static void Append(string type, string message) {
			if (_instance == null) {
				_instance = new Log();
			}
			if (_instance.loggingEnabled) _instance.logger.Log(type, message);
		}
	}
}
