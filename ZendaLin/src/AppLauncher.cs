using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ZendaLin
{
	/// <summary>
	/// Runs programs the user has chosen and lets the user browse for one.
	/// </summary>
	public class AppLauncher
	{
		/// <summary>
		/// Starts path with args and waits for it to end; returns its exit code. A program that
		/// cannot be started throws. Backslashes become the platform's separator, so that the
		/// program's own folder is found where '\' is no separator.
		/// </summary>
		public static int RunApplication(string path, string args)
		{
			Log.Append("AppLauncher", "RunApplication (" + path + " " + args + ")");
			Process p = Process.Start(path.Replace('\\', System.IO.Path.DirectorySeparatorChar), args);
			p.WaitForExit();
			Log.Append("AppLauncher", "RunApplication exit code " + p.ExitCode);
			return p.ExitCode;
		}

		/// <summary>
		/// Returns the chosen program, or null on cancel. fileName is the name first shown.
		/// </summary>
		public static string BrowseForApplication(string title, string fileName)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = title;
			dlg.Filter = Res.StrExeFileFilter;
			dlg.FileName = fileName;
			dlg.RestoreDirectory = true;
			if (dlg.ShowDialog() != DialogResult.OK)
				return null;
			return dlg.FileName;
		}
	}
}
