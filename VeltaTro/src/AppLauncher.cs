using System;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Diagnostics;

namespace VeltaTro
{
	/// <summary>
	/// The purpose of this class is to abstract the code required to launch a application on the user's behalf.
	/// </summary>
	public class AppLauncher
	{
		private static System.Diagnostics.Process process;

		/// <summary>
		/// An empty appPath means the path is built from the install folder in the registry; a
		/// missing key or value throws rather than returning false. A missing file shows a message
		/// box and returns false.
		/// </summary>
		public static bool LaunchApplication( string applicationName, string appPath, string arguments )
		{
			string path = appPath;
			if ( "" == path)
			{
				string PathKey = "SOFTWARE\\MellaDor\\DigitalImaging";
				RegistryKey hpqPath = Registry.LocalMachine.OpenSubKey( PathKey );
				if ( hpqPath == null )
				{
					throw new Exception( "No key found = " + PathKey );
				}
				string ProgramPath = (string) hpqPath.GetValue( "InstallFolder" );
				hpqPath.Close();
				if ( ProgramPath == null )
				{
					throw new Exception( "No ProgamPath = " + PathKey + @"\ProgramDir" );
				}
				// The install folder is concatenated directly, so its registry value must already
				// end with a backslash.
				path = ProgramPath + @"Digital Imaging\bin\" + applicationName + ".exe";
			}
			if ( !File.Exists( path ) )
			{
				MessageBox.Show( "Could not launch the program " + path);
				return false;
			}

			if (process != null)
				process.Dispose();
			process = Process.Start(path , arguments);
			// Waits up to two minutes (120000 ms) for the new program to reach an idle input loop,
			// and kills it if it does not. Mono has no input-idle state (its wait always times
			// out), so there the wait is skipped.
			if (Type.GetType("Mono.Runtime") == null && ! process.WaitForInputIdle(120000))
			{
				process.Kill();
				throw new Exception("Did not start program " + path);
			}

			return true;
		}
		/// <summary>
		/// Blocks until the launched program exits. A program that could not be found yields 1, so
		/// callers cannot tell it apart from a program that exited with code 1.
		/// </summary>
		public static int RunApplication(string applicationName, string appPath, string arguments)
		{
			if (LaunchApplication(applicationName, appPath, arguments))
			{
				// The process is held in a static field, so overlapping calls from two threads
				// would wait on whichever process was started last.
				process.WaitForExit();
				return process.ExitCode;
			}
			else
			{
				return 1;
			}

		}
	}
}
