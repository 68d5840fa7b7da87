// Stand-in for hpqprntw.exe, the photo printing program (PrintRequester starts it with
// -intent <PrintJob.xml>, the wizard's Print page with -order <PrintOrder.xml>). It reads the
// print job or order and lists each picture with the prints ordered, then the totals; it prints
// nothing on paper.
using System;
using System.Text;
using System.Xml;

namespace Stubs
{
  public class hpqprntw
  {
    public static int Run( string[] args )
    {
      string job = StandInReport.Option( args, "-intent" );
      string order = StandInReport.Option( args, "-order" );
      if ( order != null )
        return PrintOrder( order );
      if ( job == null )
      {
        Console.Error.WriteLine( "hpqprntw: usage: hpqprntw -intent <print job file> | -order <print order file>" );
        return 1;
      }
      XmlDocument doc = new XmlDocument();
      doc.Load( job );
      StringBuilder text = new StringBuilder( "hpqprntw: print job " + job + " from " + doc.SelectSingleNode( "/BinPackData/Originator" ).InnerText + "\n" );
      XmlNodeList photos = doc.SelectNodes( "/BinPackData/PhotoList/Photo" );
      int prints = 0;
      foreach ( XmlNode photo in photos )
      {
        foreach ( XmlNode size in photo.SelectNodes( "PhotoSizeList/PhotoSize" ) )
        {
          int quantity = int.Parse( size.SelectSingleNode( "Quantity" ).InnerText );
          prints += quantity;
          text.Append( "  " + photo.SelectSingleNode( "Path" ).InnerText + ": " + quantity + " x " + size.SelectSingleNode( "StandardSize" ).InnerText + "\n" );
        }
      }
      text.Append( "hpqprntw: " + photos.Count + " pictures, " + prints + " prints\n" );
      StandInReport.Write( "hpqprntw", text.ToString() );
      return 0;
    }

    // The wizard's order: <PrintOrder><ImageOrder><FilePath/><NumCopies/></ImageOrder>...</PrintOrder>
    static int PrintOrder( string order )
    {
      XmlDocument doc = new XmlDocument();
      doc.Load( order );
      StringBuilder text = new StringBuilder( "hpqprntw: print order " + order + "\n" );
      XmlNodeList images = doc.SelectNodes( "/PrintOrder/ImageOrder" );
      int prints = 0;
      foreach ( XmlNode image in images )
      {
        int copies = int.Parse( image.SelectSingleNode( "NumCopies" ).InnerText );
        prints += copies;
        text.Append( "  " + image.SelectSingleNode( "FilePath" ).InnerText + ": " + copies + "\n" );
      }
      text.Append( "hpqprntw: " + images.Count + " pictures, " + prints + " prints\n" );
      StandInReport.Write( "hpqprntw", text.ToString() );
      return 0;
    }
  }
}
