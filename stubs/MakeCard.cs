// Stand-in for the camera: these machines have none, so a camera is a folder laid out like its
// memory card, one folder per device ID under the folder that option unload/CardsFolder names
// (default: the temp folder's "cards"). `Stubs.exe makecard <deviceID>` writes a sample card:
//   DEVICE.XML                  what the camera says of itself (name, bedrock, clock offset, connect time)
//   DCIM/100CAMRA/IMG_0001..3.JPG, DCIM/101CAMRA/IMG_0101..2.JPG
//                               small JPEGs with an EXIF date taken; IMG_0002.JPG is read-only
//   MISC/AUTPRINT.MRK           a DPOF print order naming two of the pictures
//   MISC/INTENTS.XML            one share intent and one two-picture panorama
//   MISC/INFO.TXT               a file that is not a picture
// Options: -dir <cardsFolder> -name <display name> -bedrock -taken <yyyy-MM-dd> -clockdays <n> -connect <ms>.
// DEVICE.LCK (not written here) holds the process id of another application holding the camera.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

namespace Stubs
{
  public class makecard
  {
    public static int Run( string[] args )
    {
      if ( args.Length < 1 )
      {
        Console.Error.WriteLine( "usage: makecard <deviceID> [-dir <cardsFolder>] [-name <name>] [-bedrock] [-taken <yyyy-MM-dd>] [-clockdays <n>] [-connect <ms>]" );
        return 2;
      }
      string dir = Path.Combine( Path.GetTempPath(), "cards" );
      string name = "Sample Camera " + args[0];
      string bedrock = "false";
      DateTime taken = DateTime.Today.AddDays( -20 ).AddHours( 10 );
      double clockDays = 0;
      string connect = "1000";
      for ( int i = 1; i < args.Length; i++ )
      {
        switch ( args[i] )
        {
          case "-dir": dir = args[++i]; break;
          case "-name": name = args[++i]; break;
          case "-bedrock": bedrock = "true"; break;
          case "-taken": taken = DateTime.ParseExact( args[++i], "yyyy-MM-dd", CultureInfo.InvariantCulture ).AddHours( 10 ); break;
          case "-clockdays": clockDays = double.Parse( args[++i], CultureInfo.InvariantCulture ); break;
          case "-connect": connect = args[++i]; break;
          default:
            Console.Error.WriteLine( "makecard: unknown option " + args[i] );
            return 2;
        }
      }

      string card = Path.Combine( dir, args[0] );
      if ( Directory.Exists( card ) )
      {
        foreach ( string f in Directory.GetFiles( card, "*", SearchOption.AllDirectories ) )
          File.SetAttributes( f, FileAttributes.Normal );
        Directory.Delete( card, true );
      }
      Directory.CreateDirectory( Path.Combine( card, "MISC" ) );

      File.WriteAllText( Path.Combine( card, "DEVICE.XML" ),
        "<device>\r\n  <name>" + System.Security.SecurityElement.Escape( name ) + "</name>\r\n" +
        "  <bedrock>" + bedrock + "</bedrock>\r\n" +
        "  <clockoffset>" + (long) ( clockDays * 86400 ) + "</clockoffset>\r\n" +
        "  <connect>" + connect + "</connect>\r\n</device>\r\n" );

      // 100CAMRA holds pictures taken on the first day, an hour apart; 101CAMRA two weeks later.
      Color[] colors = { Color.Red, Color.Green, Color.Blue, Color.Orange, Color.Purple };
      string[] files = { "100CAMRA/IMG_0001.JPG", "100CAMRA/IMG_0002.JPG", "100CAMRA/IMG_0003.JPG",
                         "101CAMRA/IMG_0101.JPG", "101CAMRA/IMG_0102.JPG" };
      for ( int i = 0; i < files.Length; i++ )
      {
        DateTime date = i < 3 ? taken.AddHours( i ) : taken.AddDays( 15 ).AddHours( i );
        string path = Path.Combine( Path.Combine( card, "DCIM" ), files[i] );
        Directory.CreateDirectory( Path.GetDirectoryName( path ) );
        File.WriteAllBytes( path, Jpeg( colors[i], date ) );
        File.SetLastWriteTime( path, date );
      }
      string readOnly = Path.Combine( card, "DCIM/100CAMRA/IMG_0002.JPG" );
      File.SetAttributes( readOnly, File.GetAttributes( readOnly ) | FileAttributes.ReadOnly );

      File.WriteAllText( Path.Combine( card, "MISC/AUTPRINT.MRK" ),
        "[HDR]\r\nGEN REV = 01.10\r\nGEN CRT = \"makecard\" -01.00\r\n" +
        "GEN DTM = " + taken.ToString( "yyyy:MM:dd:HH:mm:ss", CultureInfo.InvariantCulture ) + "\r\n\r\n" +
        "[JOB]\r\nPRT PID = 001\r\nPRT TYP = STD\r\nPRT QTY = 002\r\nIMG FMT = EXIF2 -J\r\n" +
        "<IMG SRC = \"../DCIM/100CAMRA/IMG_0001.JPG\">\r\n\r\n" +
        "[JOB]\r\nPRT PID = 002\r\nPRT TYP = STD\r\nPRT QTY = 001\r\nIMG FMT = EXIF2 -J\r\n" +
        "<IMG SRC = \"../DCIM/101CAMRA/IMG_0101.JPG\">\r\n" );

      File.WriteAllText( Path.Combine( card, "MISC/INTENTS.XML" ),
        "<intents>\r\n" +
        "  <file path=\"DCIM/100CAMRA/IMG_0003.JPG\">\r\n" +
        "    <intent id=\"share1\" label=\"Family\" category=\"Email\"><service type=\"email\"/></intent>\r\n" +
        "  </file>\r\n" +
        Pano( "DCIM/101CAMRA/IMG_0101.JPG", "0,0" ) +
        Pano( "DCIM/101CAMRA/IMG_0102.JPG", "1,0" ) +
        "</intents>\r\n" );

      File.WriteAllText( Path.Combine( card, "MISC/INFO.TXT" ), "Camera " + args[0] + "\r\n" );

      Console.WriteLine( "makecard: card for device " + args[0] + " written to " + card );
      return 0;
    }

    static string Pano( string path, string placement )
    {
      return "  <file path=\"" + path + "\">\r\n" +
        "    <intent id=\"pano1\" label=\"Panorama\" category=\"Panorama\"><panorama><panid>1</panid>" +
        "<placement>" + placement + "</placement><layout type=\"row\" width=\"2\" height=\"1\"/></panorama></intent>\r\n" +
        "  </file>\r\n";
    }

    // A 64x48 JPEG of one colour, with an EXIF block (APP1) holding DateTime and DateTimeOriginal.
    static byte[] Jpeg( Color color, DateTime date )
    {
      MemoryStream jpeg = new MemoryStream();
      using ( Bitmap bitmap = new Bitmap( 64, 48 ) )
      {
        using ( Graphics g = Graphics.FromImage( bitmap ) )
        {
          g.Clear( color );
          g.FillRectangle( Brushes.White, 8, 8, 16, 16 );
        }
        bitmap.Save( jpeg, ImageFormat.Jpeg );
      }
      byte[] data = jpeg.ToArray();

      // Little-endian TIFF: IFD0 (DateTime, ExifIFD pointer) at 8, its date at 38;
      // Exif IFD (DateTimeOriginal) at 58, its date at 76.
      byte[] text = Encoding.ASCII.GetBytes( date.ToString( "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture ) + "\0" );
      MemoryStream tiff = new MemoryStream();
      Write( tiff, 0x4949, 2 ); Write( tiff, 42, 2 ); Write( tiff, 8, 4 );
      Write( tiff, 2, 2 );
      Write( tiff, 0x0132, 2 ); Write( tiff, 2, 2 ); Write( tiff, 20, 4 ); Write( tiff, 38, 4 );
      Write( tiff, 0x8769, 2 ); Write( tiff, 4, 2 ); Write( tiff, 1, 4 ); Write( tiff, 58, 4 );
      Write( tiff, 0, 4 );
      tiff.Write( text, 0, 20 );
      Write( tiff, 1, 2 );
      Write( tiff, 0x9003, 2 ); Write( tiff, 2, 2 ); Write( tiff, 20, 4 ); Write( tiff, 76, 4 );
      Write( tiff, 0, 4 );
      tiff.Write( text, 0, 20 );

      // The APP1 segment goes after SOI and the JFIF APP0 segment, if there is one.
      int at = 2;
      if ( data[2] == 0xFF && data[3] == 0xE0 )
        at = 4 + ( ( data[4] << 8 ) | data[5] );
      int length = 2 + 6 + (int) tiff.Length;
      MemoryStream result = new MemoryStream();
      result.Write( data, 0, at );
      result.WriteByte( 0xFF ); result.WriteByte( 0xE1 );
      result.WriteByte( (byte) ( length >> 8 ) ); result.WriteByte( (byte) length );
      result.Write( Encoding.ASCII.GetBytes( "Exif\0\0" ), 0, 6 );
      tiff.WriteTo( result );
      result.Write( data, at, data.Length - at );
      return result.ToArray();
    }

    static void Write( Stream s, int value, int size )
    {
      for ( int i = 0; i < size; i++ )
        s.WriteByte( (byte) ( value >> ( 8 * i ) ) );
    }
  }
}
