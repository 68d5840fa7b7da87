using System;
using System.Diagnostics;

using HpqLog;

namespace ZendaLin {

	/// <summary>
	/// This class can create objects on demand, and register those
	/// objects when needed.  It is useful on Maxen100 installations
	/// where we are only going to register certain OCXs which need
	/// to be control-embedded the registered gallery.
	/// </summary>
	public class OnDemandInstall {

		/// <summary>
		/// This creates the logger. On failure it registers HpqLog silently and retries once, and a
		/// second failure propagates.
		/// </summary>
		public static HpqLog.ILog CreateObject (string dllName) {
			HpqLog.ILog newObject = null;
			try {
				newObject = new HpqLog.CHpqLogClass();
			} catch (Exception) {
				RegisterDll("HpqLog");
				return new HpqLog.CHpqLogClass();
			}
			return newObject;
		}

		private static void RegisterDll (string dll) {
			string dir = Res.StrCommonDir;
			// -s suppresses regsvr32 dialogs. StrCommonDir is joined directly, so it must end with
			// a separator. The wait makes the retry run after registration.
			Process p = Process.Start( "regsvr32.exe" , "-s \"" + dir + dll + ".dll\"");
			p.WaitForExit(); 
		}
	}
}
