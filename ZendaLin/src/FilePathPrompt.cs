/*
 * A user control pairing a text box with a browse button for choosing a path. It starts from the
 * "RootDirectory" option in the "unload" section and saves the current path back there when
 * disposed. Each text change, typed or made through Path, updates the cached path and raises the
 * static DirectoryChangedHandler event. The browse button opens one of four dialogs chosen by the
 * IsDir, IsPlayListOpen and IsPlayListSave flags.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZendaLin
{
	public class FilePathPrompt : System.Windows.Forms.UserControl {
    public delegate void DirectoryChanged();
    public static event DirectoryChanged DirectoryChangedHandler;

    private System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.Button browseButton;
		private System.ComponentModel.Container components = null;
    private string   prompt;
    private string   path;
    private bool     isDir;
    private bool     playListOpen;
    private bool     playListSave;
    private string   optionVariable;

    /// <summary>
    /// The setter writes only the text box; path follows through textBox1_TextChanged when the text
    /// actually changes.
    /// </summary>
    public string Path{
      get{return path;}
      set{textBox1.Text=value;}
    }

    public string OptionVariable{
      set{optionVariable=value;}
    }

    public string Prompt{
      set{prompt=value;}
    }
    public bool IsDir{
      set{isDir=value;}
    }

		public bool IsPlayListOpen{
			set {playListOpen = value;}
    }

    public bool IsPlayListSave{
      // Setting save on clears open, but IsPlayListOpen does not clear save. The browse button
      // checks open before save.
      set{playListSave=value; if(value) playListOpen=false;}
    }

    public FilePathPrompt() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
      // Runs after InitializeComponent so the text box exists; replacing the designer text raises
      // TextChanged, which fills path.
      Path = Options.GetOption("unload", "RootDirectory", @"c:\temp\test");
		}

		protected override void Dispose(bool disposing) {
			if( disposing ){
				// Saves the last entered path so the next instance starts from it.
				Options.SetOption("unload", "RootDirectory", path);
				if(components != null) {
					components.Dispose();
        }
      }
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.browseButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // textBox1
      // 
      this.textBox1.Location = new System.Drawing.Point(8, 8);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(312, 20);
      this.textBox1.TabIndex = 0;
      this.textBox1.Text = "textBox1";
      this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      // 
      // browseButton
      // 
      this.browseButton.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
      this.browseButton.Location = new System.Drawing.Point(328, 8);
      this.browseButton.Name = "browseButton";
      this.browseButton.Size = new System.Drawing.Size(24, 23);
      this.browseButton.TabIndex = 1;
      this.browseButton.Text = "...";
      this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
      // 
      // FilePathPrompt
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.browseButton,
                                                                  this.textBox1});
      this.Name = "FilePathPrompt";
      this.Size = new System.Drawing.Size(360, 32);
      this.ResumeLayout(false);

    }

    private void browseButton_Click(object sender, System.EventArgs e){
      string result;
      // Order sets precedence: isDir wins over both playlist flags, and open wins over save. With
      // no flag set, an executable file is requested. The directory dialog uses a resource title
      // rather than prompt.
      if (isDir)
         result = PathPrompt.PromptForDirectory(Res.StrSelectDirectory, Path);
      else if (playListOpen)
        result = PathPrompt.PromptForPlayList(prompt, Path);
      else if (playListSave)
        result = PathPrompt.PromptForPlayListSave(prompt, Path);
      else 
        result = PathPrompt.PromptForExeFile(prompt, Path);
      // A null or empty result leaves the current path as it was.
      if ((result != null) && (result != ""))
        Path = result;
    }

    private void textBox1_TextChanged(object sender, System.EventArgs e) {
      path = textBox1.Text;
      // The event is static, so a change in any instance reaches every subscriber, and no sender
      // is passed.
      if (DirectoryChangedHandler != null)
        DirectoryChangedHandler();
    }
  }
}
