// Stand-in for hpqisiex.exe, the share program that sends photos to online services
// (EServiceRequester starts it with [-exec <execute.xml>] -CtxID <device>). It reads the
// intents and lists each one with its files; it sends nothing.
using System;
using System.Text;
using System.Xml;

namespace Stubs
{
  public class hpqisiex
  {
    public static int Run( string[] args )
    {
      string exec = StandInReport.Option( args, "-exec" );
      StringBuilder text = new StringBuilder( "hpqisiex: share for device " + StandInReport.Option( args, "-CtxID" ) + "\n" );
      int files = 0;
      if ( exec != null )
      {
        XmlDocument doc = new XmlDocument();
        doc.Load( exec );
        foreach ( XmlNode intent in doc.SelectNodes( "/ExecIntentList/Intent" ) )
        {
          XmlNodeList names = intent.SelectNodes( "FileList/FileProperties/FileName" );
          text.Append( "  intent " + intent.SelectSingleNode( "IntentId" ).InnerText + " \"" + intent.SelectSingleNode( "Label" ).InnerText +
            "\" (" + intent.SelectSingleNode( "Type" ).InnerText + "): " + names.Count + " files\n" );
          foreach ( XmlNode name in names )
          {
            text.Append( "    " + name.InnerText + "\n" );
            files++;
          }
        }
      }
      text.Append( "hpqisiex: " + files + " files to share\n" );
      StandInReport.Write( "hpqisiex", text.ToString() );
      return 0;
    }
  }
}
