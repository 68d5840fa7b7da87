/*
 * Keeps one process-wide table from PC file names to upper-cased camera file names, with lookups
 * both ways and renaming on the PC side. The table is created on first use by any static method
 * except Count, which reports 0 until then.
 */
using System;
using System.Collections;

using ZendaLin;


namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// takes a pc file name such as 00000123.JPG and converts it to the filename as seen from the camera
	/// such as P1080123.JPG
	/// </summary>

public class FileNameMapping
{
    static FileNameMapping _instance;

    private FileNameMapping()
    {
        Log.Append("FileNameMapping", "FileNameMapping ()"         );
        fileMap = new Hashtable();
    }

    // PC 0000123.JPG, digi P1080123.JPG

    public static void SetNameMapping( string pcName, string cameraName )
    {
      Log.Append("FileNameMapping", String.Format( "SetNameMapping (pcName={0}, cameraName={1})", pcName, cameraName )  );

        // create instance
        if (_instance == null)
          _instance = new FileNameMapping();

        // set
        if (_instance.fileMap.ContainsKey( pcName ) )
          throw new System.Exception( "Multiple transfers for image " + pcName );

        // Duplicate PC names throw above. The camera name is stored upper-cased, so PcName can
        // match it whatever case the caller uses.
        _instance.fileMap.Add( pcName, cameraName.ToUpper() );
    }

    public static string CameraName( string pcName )
    {
        if (_instance == null)
          _instance = new FileNameMapping();

        // The Hashtable indexer gives null for an unknown key, so an unmapped name returns null
        // instead of throwing.
        string cameraName = (string) _instance.fileMap[ pcName ];

        Log.Append("FileNameMapping", String.Format( "CameraName ({0}) = {1}", pcName, cameraName )  );

        return cameraName;
    }


    public static string PcName( string cameraName )
    {
        string pcName = null;

        if (_instance == null)
          _instance = new FileNameMapping();

        Hashtable fileMap = _instance.fileMap;
        // For example, "p1080123.jpg" becomes P1080123.JPG, which is mapped to 00000123.JPG.
        // PC-name keys themselves are compared exactly.
        string upperCameraName = cameraName.ToUpper();

        // Linear scan of the values. If several keys share a camera name, the first in Hashtable
        // enumeration order wins.
        foreach( string key in fileMap.Keys )
        {
            if ( (string) fileMap[ key ] == upperCameraName )
            {
                pcName = key;
                break;
            }
        }

        Log.Append("FileNameMapping", String.Format( "PcName ({0}) = {1}", cameraName, pcName )  );

        return pcName;
    }


    public static void RenameFile( string oldName, string newName )
    {
        if (_instance == null)
          _instance = new FileNameMapping();

        if ( !_instance.fileMap.ContainsKey( oldName ) )
          throw new System.Exception( "Renaming a non-existant file " + oldName );

        // The new key is added before the old one is removed. If newName already exists, Add
        // throws and the old entry remains.
        _instance.fileMap.Add( newName, CameraName( oldName ) );
        _instance.fileMap.Remove( oldName );
    }

    
    public static int Count
    {
      get
      {
        if ( _instance == null )
          return 0;
          
        return _instance.fileMap.Count;
      }
    }

    private  Hashtable  fileMap;
}
}
