/*
 * Runs a program entry point inside a catch-all so that an unhandled exception is logged and
 * reported to the user instead of escaping. One ProtectedMain overload calls a delegate and
 * returns the caught exception's message. The other runs a Windows Forms message loop and asks the
 * application to exit after a failure. Both name the current thread "Main Thread" first and send
 * any exception to HandleError. HandleError logs it and then, depending on the DebugMode option,
 * either writes a report file and opens it in Notepad or shows only a generic message.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Diagnostics;

namespace ZendaLin
{

  public class ErrorHandler
  {
    public delegate void MainFunction();

    /// <summary>
    /// Returns null when main finishes normally, otherwise the exception's Message after
    /// HandleError has run; textFile is where the debug report is written if debug mode is on.
    /// </summary>
    public static string ProtectedMain(MainFunction main, string textFile)
    {
      string message = null;
      try{
        Thread.CurrentThread.Name="Main Thread";
        main();
      }
      catch(Exception e)
      {
        HandleError(textFile,e);
        message = e.Message;
      }
      return message;
    }

    public static void ProtectedMain(Form form, string textFile)
    {
      try{
        Thread.CurrentThread.Name="Main Thread";
        Application.Run(form);
      }
      catch(Exception e)
      {
        HandleError(textFile,e);
        // After reporting, the application is asked to close and the method returns without
        // rethrowing.
        Application.Exit();
      }
    }

    public static void HandleError(string fileName, Exception e)
    {
      Log.Append("ErrorHandler", "FATAL ERROR: " + e.Message);
      Log.Append("ErrorHandler", "Stack Trace: " + Environment.NewLine +  e.StackTrace);
      // Only the exact string "true" enables the debug path; "True" or any other value falls
      // through to the short message.
      if (Options.GetOption("unload","DebugMode","false")=="true")
      {
        string email = Options.GetOption("unload","DevelopersEmail",Res.StrDefaultEmail);
        // Res.StrLogSend is used as a format string with the report file name as {0} and the email
        // as {1}.
        string dbgMessage = string.Format(Res.StrLogSend,fileName,email);
        // The report is written before the message box and before Notepad is started on it, since
        // both refer to that file.
        WriteDebugFile(fileName,e,email);
        MessageBox.Show(
                        Res.StrProgramError + dbgMessage,
                        Res.StrErrTitle);
        // Runs only after the user dismisses the message box, because MessageBox.Show blocks.
        Process.Start("Notepad.exe",fileName);
      }
      else
      {	
        MessageBox.Show(
                        Res.StrProgramError,
                        Res.StrErrTitle);
      }
    }

    /// <summary>
    /// Creates or overwrites fileName with fixed instructions, then the exception message and stack
    /// trace; Close flushes the text to disk.
    /// </summary>
    private static void WriteDebugFile(string fileName, Exception e, string email)
    {
      TextWriter tw = new StreamWriter(fileName);
      tw.WriteLine("Congratulations you have found a defect in the Image Transfer software.");
      tw.WriteLine("");
      tw.WriteLine("Please capture a log of the problem and send the information to the");
      tw.WriteLine("development team.  First download a copy of LogView.EXE onto your PC");
      tw.WriteLine("from '\\\\fileserver.example\\share\\Projects\\Unloader\\Test'.   Next run LogView to");
      tw.WriteLine("start the logging. Then recreate the problem.  Once you have seen the");
      tw.WriteLine("evil thing happen you can hit the blue arrow and save the log file.");
      tw.WriteLine("This log contains enough information to allow the developer to see what");
      tw.WriteLine("actually happened in the code.");
      tw.WriteLine("");
      tw.WriteLine("");
      tw.WriteLine("A fatal program error has occurred.");
      tw.WriteLine(string.Format("Please email this file to '{0}'.",email));
      tw.WriteLine("");
      tw.WriteLine("Error Message: " + e.Message);
      tw.WriteLine("");
      tw.WriteLine("Stack Trace: ");
      tw.WriteLine("============");
      tw.WriteLine(e.StackTrace);
      tw.Close();
    }
  }
}
