// Stand-in for Notepad.exe, which ZendaLin.ErrorHandler starts on its error report
// (Process.Start("Notepad.exe", file)). Shows the text file named by the arguments in a plain,
// read-only window titled "<file> - Notepad".
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace Stubs
{
  public class Notepad
  {
    public static int Run( string[] args )
    {
      string file = String.Join( " ", args ).Trim( '"' );
      TextBox text = new TextBox();
      text.Multiline = true;
      text.ReadOnly = true;
      text.ScrollBars = ScrollBars.Both;
      text.WordWrap = false;
      text.Dock = DockStyle.Fill;
      text.Font = new Font( FontFamily.GenericMonospace, 9 );
      try
      {
        // Windows line ends show as one line each in the text box.
        text.Text = File.ReadAllText( file ).Replace( "\r\n", "\n" ).Replace( "\n", "\r\n" );
      }
      catch ( Exception e )
      {
        text.Text = "Cannot open " + file + ": " + e.Message;
      }
      Form form = new Form();
      form.Text = Path.GetFileName( file ) + " - Notepad";
      form.ClientSize = new Size( 640, 400 );
      form.Controls.Add( text );
      Application.Run( form );
      return 0;
    }
  }
}
