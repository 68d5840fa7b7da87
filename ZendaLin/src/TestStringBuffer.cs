/*
 * NUnit tests for StringBuffer, checking that each Append adds a trailing newline, that appends
 * build up in order and that Clear drops the earlier text.
 */
using System;
using NUnit.Framework;

namespace ZendaLin
{
	[TestFixture]
	public class TestStringBuffer
	{
		/// <summary>
		/// StringBuffer is static, so without this each test would also see text left over from
		/// earlier tests.
		/// </summary>
		[SetUp] public void Init() 
		{
			// Clear the StringBuffer contents
			StringBuffer.Clear();
		}


		[Test] public void LogText()
		{
			String teststr = "this is a test";

			// put a simple string in the log
			StringBuffer.Append(teststr);

			Assert.IsTrue(StringBuffer.Text() == teststr + Environment.NewLine, "Bad text in log");
		}



		[Test] public void MultipleAppend()
		{
			String teststr = "this is a test";
			String morestuff = "more stuff";

			StringBuffer.Append(teststr);
			StringBuffer.Append(morestuff);

			Assert.IsTrue(StringBuffer.Text() == 
				teststr + Environment.NewLine +
				morestuff + Environment.NewLine, "Did not append the log properly");
		}

		[Test] public void ClearFeature()
		{
			String teststr = "this is a test";
			String morestuff = "more stuff";

			StringBuffer.Append(teststr);
			StringBuffer.Clear();
			StringBuffer.Append(morestuff);

			Assert.IsTrue(StringBuffer.Text() == morestuff + Environment.NewLine, "Did not clear the log properly");
		}
	}
}
