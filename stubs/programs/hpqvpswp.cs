// Stand-in for hpqvpswp.exe, the gallery's picture viewer (GalleryLauncher starts it with
// -view <VPSFile.xml>). It reads the list and shows, in order, each picture it would display,
// noting those that are missing, then the count.
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Stubs
{
  public class hpqvpswp
  {
    public static int Run( string[] args )
    {
      string list = StandInReport.Option( args, "-view" );
      if ( list == null )
      {
        Console.Error.WriteLine( "hpqvpswp: usage: hpqvpswp -view <picture list file>" );
        return 1;
      }
      XmlDocument doc = new XmlDocument();
      doc.Load( list );
      StringBuilder text = new StringBuilder( "hpqvpswp: viewing " + list + "\n" );
      XmlNodeList files = doc.SelectNodes( "/printlist/files/file" );
      foreach ( XmlNode file in files )
      {
        text.Append( "  " + file.Attributes["sequence"].Value + " " + file.InnerText + ( File.Exists( file.InnerText ) ? "" : " (missing)" ) + "\n" );
      }
      text.Append( "hpqvpswp: " + files.Count + " pictures\n" );
      StandInReport.Write( "hpqvpswp", text.ToString() );
      return 0;
    }
  }
}
