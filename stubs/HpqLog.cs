// Stand-in for the HpqLog COM logger (HpqLog.dll, interface ILog, coclass CHpqLogClass) that
// ZendaLin.Log and ZendaLin.OnDemandInstall create. Each Log(type, message) call appends one line
// to HpqLog.log in the temp folder (Path.GetTempPath(), which follows TMPDIR under Mono).
using System;
using System.IO;

namespace HpqLog
{
  public interface ILog
  {
    void Log( string type, string message );
  }

  public class CHpqLogClass : ILog
  {
    static object _lock = new object();

    static string LogFile
    {
      get { return Path.Combine( Path.GetTempPath(), "HpqLog.log" ); }
    }

    public void Log( string type, string message )
    {
      string line = String.Format( "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}",
        DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, type, message );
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
