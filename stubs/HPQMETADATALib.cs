// Stand-in for HPQMETADATALib (hpqmtdat.dll), the COM library that writes a photo's metadata.
// SetDate gives the file the photo's date: its creation and last-write times, and, in a JPEG
// that carries EXIF dates, DateTimeOriginal, DateTimeDigitized and DateTime, rewritten in place.
using System;
using System.IO;
using System.Text;

namespace HPQMETADATALib
{
  public class MetadataAccessClass
  {
    public void SetDate( string file, DateTime date )
    {
      byte[] data = File.ReadAllBytes( file );
      if ( SetExifDates( data, Encoding.ASCII.GetBytes( date.ToString( "yyyy:MM:dd HH:mm:ss" ) ) ) )
      {
        File.WriteAllBytes( file, data );
      }
      File.SetCreationTime( file, date );
      File.SetLastWriteTime( file, date );
    }

    // Finds the EXIF block (APP1 "Exif") of a JPEG and overwrites each 19-character date it holds.
    static bool SetExifDates( byte[] d, byte[] text )
    {
      if ( d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8 )
      {
        return false;
      }
      int pos = 2;
      while ( pos + 10 < d.Length && d[pos] == 0xFF && d[pos + 1] != 0xDA )
      {
        int length = ( d[pos + 2] << 8 ) | d[pos + 3];
        if ( d[pos + 1] == 0xE1 && Encoding.ASCII.GetString( d, pos + 4, 4 ) == "Exif" )
        {
          int tiff = pos + 10;
          bool little = d[tiff] == 'I';
          bool changed = SetIfdDates( d, tiff, little, Read( d, tiff + 4, 4, little ), text );
          return changed;
        }
        pos += 2 + length;
      }
      return false;
    }

    static bool SetIfdDates( byte[] d, int tiff, bool little, int ifd, byte[] text )
    {
      bool changed = false;
      int count = Read( d, tiff + ifd, 2, little );
      for ( int i = 0; i < count; i++ )
      {
        int entry = tiff + ifd + 2 + i * 12;
        int tag = Read( d, entry, 2, little );
        if ( tag == 0x8769 )
        {
          changed |= SetIfdDates( d, tiff, little, Read( d, entry + 8, 4, little ), text );
        }
        else if ( ( tag == 0x0132 || tag == 0x9003 || tag == 0x9004 ) && Read( d, entry + 4, 4, little ) >= 20 )
        {
          Array.Copy( text, 0, d, tiff + Read( d, entry + 8, 4, little ), 19 );
          changed = true;
        }
      }
      return changed;
    }

    static int Read( byte[] d, int at, int size, bool little )
    {
      int value = 0;
      for ( int i = 0; i < size; i++ )
      {
        value |= d[at + ( little ? i : size - 1 - i )] << ( 8 * i );
      }
      return value;
    }
  }
}
