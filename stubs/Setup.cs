// Registry setup for the stand-ins (run as: mono bin/Stubs.exe setup [arcsoft]). Writes the
// HKLM values the programs' callers read, pointing at bin/standins: the install folder
// AppLauncher builds "Digital Imaging\bin\<name>.exe" from, the gallery's ProgramPath that
// PrintRequester.Available checks (the viewer stand-in, file version 5 as set below), and the
// XML_Import keys PanoramaRequester finds its stitcher by: the stitching software's, or with
// "arcsoft" Panorama Maker's (each removes the other, as the stitching software's keys win).
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

// The gallery's version check needs file major version 5 or more.
[assembly: AssemblyFileVersion( "5.0.0.0" )]

namespace Stubs
{
  public class setup
  {
    const string StitchingKey = @"SOFTWARE\Velvito-Calmelix\DigitalImaging\Panorama Stitching\XML_Import";
    const string PanoramaMakerKey = @"SOFTWARE\ArcSoft\Panorama Maker\XML_Import";

    public static int Run( string[] args )
    {
      string standins = Path.Combine( Path.GetDirectoryName( typeof(setup).Assembly.Location ), "standins" );
      string programs = Path.Combine( Path.Combine( standins, "Digital Imaging" ), "bin" );
      Write( @"SOFTWARE\MellaDor\DigitalImaging", "InstallFolder", standins + Path.DirectorySeparatorChar );
      Write( @"Software\MellaDor\DigitalImaging\HP Photo & Imaging Gallery", "ProgramPath", Path.Combine( programs, "hpqvpswp.exe" ) );
      if ( args.Length > 0 && args[0] == "arcsoft" )
      {
        Registry.LocalMachine.DeleteSubKeyTree( StitchingKey, false );
        Write( PanoramaMakerKey, "XmlVersion", "2.0" );
        Write( PanoramaMakerKey, "AppName", Path.Combine( programs, "stitcher.exe" ) );
      }
      else
      {
        Registry.LocalMachine.DeleteSubKeyTree( PanoramaMakerKey, false );
        Write( StitchingKey, "XmlVersion", "1.0" );
        // The requester joins AppFolder and AppName as they stand and takes the working folder
        // from the last backslash, so AppFolder ends in one (Mono's MONO_IOMAP=all reads it).
        Write( StitchingKey, "AppFolder", programs + "\\" );
        Write( StitchingKey, "AppName", "stitcher.exe" );
      }
      return 0;
    }

    static void Write( string key, string name, string value )
    {
      RegistryKey k = Registry.LocalMachine.CreateSubKey( key );
      k.SetValue( name, value );
      k.Close();
      Console.WriteLine( @"HKLM\" + key + " " + name + " = " + value );
    }
  }
}
