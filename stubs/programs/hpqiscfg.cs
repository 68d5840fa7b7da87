// Stand-in for hpqiscfg.exe, the share setup program (EServiceRequester.Configure starts it
// with the device ID). It reports which device it sets sharing up for.
using System;

namespace Stubs
{
  public class hpqiscfg
  {
    public static int Run( string[] args )
    {
      StandInReport.Write( "hpqiscfg", "hpqiscfg: configuring sharing for device " + String.Join( " ", args ).Trim( '"' ) + "\n" );
      return 0;
    }
  }
}
