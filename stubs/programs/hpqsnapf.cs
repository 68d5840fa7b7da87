// Stand-in for hpqsnapf.exe, the online photo service's uploader, which the wizard starts after a
// transfer begun with the Start page's Snapfish button (the wizard shows that button only when this
// program is at InstallFolder + "Digital Imaging\bin\"). Started with -upload <list file>, one
// picture path a line. The service can't be had here, so the "upload" copies each picture into the
// album folder <temp folder>\Snapfish\ and reports it. Exit code 0 when every picture was
// uploaded, 1 when the list or a picture is missing, 2 without a list.
using System;
using System.IO;
using System.Text;

namespace Stubs
{
  public class hpqsnapf
  {
    public static int Run( string[] args )
    {
      string list = StandInReport.Option( args, "-upload" );
      if ( list == null )
      {
        Console.Error.WriteLine( "hpqsnapf: usage: hpqsnapf -upload <picture list file>" );
        return 2;
      }
      if ( !File.Exists( list ) )
      {
        StandInReport.Write( "hpqsnapf", "hpqsnapf: no list " + list + "\n" );
        return 1;
      }

      string album = Path.Combine( Path.GetTempPath(), "Snapfish" );
      Directory.CreateDirectory( album );
      StringBuilder text = new StringBuilder( "hpqsnapf: uploading " + list + "\n" );
      int uploaded = 0, missing = 0;
      foreach ( string line in File.ReadAllLines( list ) )
      {
        string picture = line.Trim();
        if ( picture == "" )
          continue;
        if ( !File.Exists( picture ) )
        {
          text.Append( "  " + picture + " (missing)\n" );
          missing++;
          continue;
        }
        // The wizard's paths may be joined with '\' as on Windows.
        string name = picture.Substring( picture.LastIndexOfAny( new char[] { '\\', '/' } ) + 1 );
        File.Copy( picture, Path.Combine( album, name ), true );
        text.Append( "  " + picture + "\n" );
        uploaded++;
      }
      text.Append( "hpqsnapf: " + uploaded + " pictures uploaded to " + album + "\n" );
      StandInReport.Write( "hpqsnapf", text.ToString() );
      return missing == 0 ? 0 : 1;
    }
  }
}
