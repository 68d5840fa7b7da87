/*
 * A user control holding five check boxes, one per file identity criterion: directory, file name,
 * length, date and content. Each is exposed as a read-only bool property. File, length and date
 * start checked and the other two start unchecked, as set in InitializeComponent.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZendaLin
{
  public class FileIdentityPanel : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Each property reads its box's Checked state at the moment of the call, so it reflects the
    /// user's latest clicks.
    /// </summary>
    public bool Directory{get{return directoryBox.Checked;}}
    public bool File{get{return fileBox.Checked;}}
    public bool Length{get{return lengthBox.Checked;}}
    public bool Date{get{return dateBox.Checked;}}
    public bool Content{get{return contentBox.Checked;}}

    private System.Windows.Forms.CheckBox directoryBox;
    private System.Windows.Forms.CheckBox fileBox;
    private System.Windows.Forms.CheckBox lengthBox;
    private System.Windows.Forms.CheckBox dateBox;
    private System.Windows.Forms.CheckBox contentBox;
    private System.ComponentModel.Container components = null;

    public FileIdentityPanel()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Owned components are released only on an explicit dispose; base.Dispose runs either way.
      if( disposing ){
        if(components != null)
          components.Dispose();
      }
      base.Dispose( disposing );
    }

#region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.directoryBox = new System.Windows.Forms.CheckBox();
      this.fileBox = new System.Windows.Forms.CheckBox();
      this.lengthBox = new System.Windows.Forms.CheckBox();
      this.dateBox = new System.Windows.Forms.CheckBox();
      this.contentBox = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // directoryBox
      // 
      this.directoryBox.Location = new System.Drawing.Point(24, 8);
      this.directoryBox.Name = "directoryBox";
      this.directoryBox.TabIndex = 0;
      this.directoryBox.Text = "Directory";
      // 
      // fileBox
      // 
      this.fileBox.Checked = true;
      this.fileBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.fileBox.Location = new System.Drawing.Point(128, 8);
      this.fileBox.Name = "fileBox";
      this.fileBox.TabIndex = 1;
      this.fileBox.Text = "File";
      // 
      // lengthBox
      // 
      this.lengthBox.Checked = true;
      this.lengthBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.lengthBox.Location = new System.Drawing.Point(232, 8);
      this.lengthBox.Name = "lengthBox";
      this.lengthBox.TabIndex = 2;
      this.lengthBox.Text = "Length";
      // 
      // dateBox
      // 
      this.dateBox.Checked = true;
      this.dateBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.dateBox.Location = new System.Drawing.Point(336, 8);
      this.dateBox.Name = "dateBox";
      this.dateBox.TabIndex = 3;
      this.dateBox.Text = "Date";
      // 
      // contentBox
      // 
      this.contentBox.Location = new System.Drawing.Point(440, 8);
      this.contentBox.Name = "contentBox";
      this.contentBox.TabIndex = 4;
      this.contentBox.Text = "Content";
      // 
      // FileIdentityPanel
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.contentBox,
                                                                  this.dateBox,
                                                                  this.lengthBox,
                                                                  this.fileBox,
                                                                  this.directoryBox});
      this.Name = "FileIdentityPanel";
      this.Size = new System.Drawing.Size(552, 40);
      this.ResumeLayout(false);

    }
#endregion
  }
}
