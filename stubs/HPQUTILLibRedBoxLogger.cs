// Stand-in for the HPQUTILLib COM class RedBoxLogger (coclass RedBoxLoggerClass) that
// DiaForm.LogRedBox creates. Each LogEvent(category, level, message) call appends one line to
// RedBox.log in the temp folder (Path.GetTempPath(), which follows TMPDIR under Mono).
using System;
using System.IO;

namespace HPQUTILLib
{
  public class RedBoxLoggerClass
  {
    static object _lock = new object();

    static string LogFile
    {
      get { return Path.Combine( Path.GetTempPath(), "RedBox.log" ); }
    }

    public void LogEvent( int category, int level, string message )
    {
      string line = String.Format( "{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2} {3}",
        DateTime.Now, category, level, message );
      lock ( _lock )
      {
        using ( StreamWriter w = File.AppendText( LogFile ) )
        {
          w.WriteLine( line );
        }
      }
    }
  }
}
