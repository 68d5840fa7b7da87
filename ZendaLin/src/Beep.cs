using System;
using System.Runtime.InteropServices;

namespace ZendaLin
{
	/// <summary>
	/// Plays a system sound. Where the Windows sound call is missing, it logs that and returns
	/// false.
	/// </summary>
	public class Beep
	{
		public enum MessageBeepType
		{
			Error = 0x00000010
		}

		[DllImport("user32.dll", EntryPoint = "MessageBeep")]
		private static extern bool NativeMessageBeep(int type);

		public static bool MessageBeep(MessageBeepType type)
		{
			try
			{
				return NativeMessageBeep((int)type);
			}
			catch (Exception e)
			{
				Log.Append("Beep", "MessageBeep (" + type + "): " + e.Message);
				return false;
			}
		}
	}
}
