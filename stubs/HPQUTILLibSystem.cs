// Stand-in for the HPQUTILLib COM class System (interface ISystem, coclass SystemClass) that
// VeltaTro.PanoramaRequester creates for its message texts. GetLocalString(id) looks the id up in
// the library's string table, here the ids PanoramaRequester passes; an unknown id gives "".
using System;
using System.Collections;

namespace HPQUTILLib
{
  public interface ISystem
  {
    string GetLocalString( int id );
  }

  public class SystemClass : ISystem
  {
    static Hashtable _strings;

    static SystemClass()
    {
      _strings = new Hashtable();
      _strings[3214] = "Panorama";
      _strings[5402] = "The panorama could not be made: ";
      _strings[5403] = "No panorama stitching software is installed. Install it to make panoramas from these photos.";
      _strings[5404] = "The panorama layout in the photo's print information could not be read. The panorama was not made.";
      _strings[5405] = "The panorama stitching software is not registered correctly. Reinstall it to make panoramas.";
      _strings[5406] = "The settings for stitching the panorama again could not be written.";
      _strings[5407] = "The panorama stitching software stopped before the panorama was finished.";
    }

    public string GetLocalString( int id )
    {
      string s = (string)_strings[id];
      return s == null ? "" : s;
    }
  }
}
