/*
 * A static, process-wide text buffer: Append adds each string followed by a newline, Text returns
 * it all, and Clear empties it.
 */
using System;
using System.Text;

namespace ZendaLin
{
	public class StringBuffer
	{
		public static void Append(String s)
		{
			contents.Append(s + Environment.NewLine);
		}

		public static String Text()
		{
			return contents.ToString();
		}

		public static void Clear()
		{
			contents.Length = 0;
		}

		static StringBuilder contents = new StringBuilder();
	}
}
