using System;
using System.IO;

namespace ZendaLin
{
	public class TempFile
	{
		public static String TempDir
		{
			get
			{
				return Res.StrTempDefault;
			}
		}

		/// <summary>
		/// Creates and returns a temporary file name in the directory
		/// specified
		/// </summary>
		public static String TempFileName(String baseName)
		{
			// Does nothing if the directory exists, so it is safe to call each time.
			Directory.CreateDirectory(TempDir);
			// The name is not made unique: the same baseName always gives the same path.
			return TempDir + Path.DirectorySeparatorChar + baseName;
		}
	}
}
