// Stand-in for the image editor the reviewer's Edit button runs (option unload/ImageEditor,
// mspaint.exe on Windows): started with the picture's path in quotes. Shows the picture; Rotate
// turns it a quarter turn, Save writes it back to the same file in its own format, Close ends.
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Stubs
{
  public class ImageEditor
  {
    static PictureBox picture;
    static string file;
    static ImageFormat format;

    public static int Run( string[] args )
    {
      file = String.Join( " ", args ).Trim( '"' );
      picture = new PictureBox();
      picture.Dock = DockStyle.Fill;
      picture.SizeMode = PictureBoxSizeMode.Zoom;
      // Read into memory so the file can be written back while it is shown; edits work on a
      // plain bitmap copy, saved back in the file's own format.
      Image loaded = Image.FromStream( new MemoryStream( File.ReadAllBytes( file ) ) );
      format = loaded.RawFormat;
      if ( format.Guid == ImageFormat.MemoryBmp.Guid ) format = ImageFormat.Jpeg;
      picture.Image = new Bitmap( loaded );

      FlowLayoutPanel buttons = new FlowLayoutPanel();
      buttons.Dock = DockStyle.Top;
      buttons.Height = 32;
      AddButton( buttons, "Rotate", new EventHandler( OnRotate ) );
      AddButton( buttons, "Save", new EventHandler( OnSave ) );
      AddButton( buttons, "Close", new EventHandler( OnClose ) );

      Form form = new Form();
      form.Text = Path.GetFileName( file ) + " - Image Editor";
      form.ClientSize = new Size( 640, 480 );
      form.Controls.Add( picture );
      form.Controls.Add( buttons );
      Application.Run( form );
      return 0;
    }

    static void AddButton( Control parent, string text, EventHandler click )
    {
      Button b = new Button();
      b.Text = text;
      b.Click += click;
      parent.Controls.Add( b );
    }

    static void OnRotate( object sender, EventArgs e )
    {
      picture.Image.RotateFlip( RotateFlipType.Rotate90FlipNone );
      picture.Invalidate();
    }

    static void OnSave( object sender, EventArgs e )
    {
      picture.Image.Save( file, format );
    }

    static void OnClose( object sender, EventArgs e )
    {
      Application.Exit();
    }
  }
}
