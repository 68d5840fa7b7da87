// Stand-in for the panorama stitching program that PanoramaRequester finds through its
// XML_Import registry keys (both the stitching software's and Panorama Maker's). It is started
// with the settings file it reads: the pictures (files/file) and the result's folder and name
// (parameters/save). It sets the pictures side by side, left to right at a common height, and
// writes the JPEG. Exit codes as the requester reads them: 0 stitched, 2 it could not start
// (settings or a picture unreadable, or the result not writable).
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;

namespace Stubs
{
  public class stitcher
  {
    public static int Run( string[] args )
    {
      // The settings file is the one argument; a path with spaces must come quoted.
      string settings = args.Length > 0 ? args[0] : "";
      ArrayList pictures = new ArrayList();
      try
      {
        XmlDocument doc = new XmlDocument();
        doc.Load( settings );
        string output = Path.Combine( doc.SelectSingleNode( "*/parameters/save/outputfolder" ).InnerText,
          doc.SelectSingleNode( "*/parameters/save/outputfile" ).InnerText );
        int width = 0, height = int.MaxValue;
        foreach ( XmlNode file in doc.SelectNodes( "*/files/file" ) )
        {
          Image picture = Image.FromStream( new MemoryStream( File.ReadAllBytes( file.InnerText ) ) );
          pictures.Add( picture );
          height = Math.Min( height, picture.Height );
        }
        foreach ( Image picture in pictures )
        {
          width += picture.Width * height / picture.Height;
        }
        Bitmap panorama = new Bitmap( width, height );
        Graphics g = Graphics.FromImage( panorama );
        int x = 0;
        foreach ( Image picture in pictures )
        {
          int w = picture.Width * height / picture.Height;
          g.DrawImage( picture, x, 0, w, height );
          x += w;
        }
        g.Dispose();
        panorama.Save( output, ImageFormat.Jpeg );
        panorama.Dispose();
        StandInReport.Write( "stitcher", "stitcher: " + pictures.Count + " pictures stitched into " + output + " (" + width + "x" + height + ")\n" );
        return 0;
      }
      catch ( Exception e )
      {
        StandInReport.Write( "stitcher", "stitcher: cannot stitch " + settings + ": " + e.Message + "\n" );
        return 2;
      }
      finally
      {
        foreach ( Image picture in pictures )
        {
          picture.Dispose();
        }
      }
    }
  }
}
