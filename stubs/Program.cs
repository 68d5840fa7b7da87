// Stand-in programs: one executable copied under each outside program's name (see README).
// Main runs the class Stubs.<name>.Run(args), where <name> is the file name it was started as;
// started as Stubs.exe, the first argument names the class.
using System;
using System.IO;
using System.Reflection;

namespace Stubs
{
  public class Program
  {
    [STAThread]
    public static int Main( string[] args )
    {
      string name = Path.GetFileNameWithoutExtension( Assembly.GetEntryAssembly().Location );
      if ( name == "Stubs" && args.Length > 0 )
      {
        name = args[0];
        string[] rest = new string[args.Length - 1];
        Array.Copy( args, 1, rest, 0, rest.Length );
        args = rest;
      }
      Type type = typeof(Program).Assembly.GetType( "Stubs." + name, false, true );
      if ( type == null )
      {
        Console.Error.WriteLine( "Stubs: no stand-in named " + name );
        return 2;
      }
      object ret = type.GetMethod( "Run" ).Invoke( null, new object[] { args } );
      return ret is int ? (int)ret : 0;
    }
  }
}
