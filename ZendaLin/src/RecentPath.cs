/*
 * Keeps a combo box of recent paths and a browse button in step with one current path held in
 * _path. The constructor reads the options section name. Setting OptionVariable then loads the
 * saved slots through FillRecentList, which selects the first usable one or falls back to the
 * default folder. Browsing, picking from the list, leaving typed text and setting DefaultPath all
 * end in SetPath, the only place _path is assigned. SetPath checks the path, adds it to the list
 * if it is new, selects it and raises DirectoryChangedHandler. SaveRecentList writes the current
 * path and the other listed entries back to options.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.ComponentModel;

namespace ZendaLin
{
  /// <summary>
  /// Pairs a drop-down of recent paths with a browse button. The recent list is kept in options
  /// under the _device section, with keys made from OptionVariable plus a slot index, e.g.
  /// "RecentPath0".
  /// </summary>
  public class RecentPath : UserControl
  {
    #region Data Members
    /// <summary>
    /// Used only by the program-file prompt when IsDir is false; the folder prompt takes its title
    /// from a resource string.
    /// </summary>
    string _prompt = "Select your directory.";
    bool _isDir = true;
    /// <summary>
    /// Mirrors DropDownStyle; the default false matches the DropDownList style set in
    /// InitializeComponent.
    /// </summary>
    bool _allowTyping = false;
    /// <summary>
    /// Null until the first SetPath call; the DefaultPath setter relies on this to tell whether a
    /// path has been chosen.
    /// </summary>
    string _path;
    /// <summary>
    /// Filled with the My Pictures folder on first need, by SetPath(null) or by the DefaultPath
    /// getter.
    /// </summary>
    string _defaultDir;

    bool  _isValidated     = false;
    bool  _isOneVoice      = false;
    private string _optionVariable = "RecentPath";
    /// <summary>
    /// Limits how many slots FillRecentList reads and how many list items SaveRecentList looks at.
    /// </summary>
    private int _numRecentChoices = 4;
    private System.Windows.Forms.Button _browseButton;
    private System.Windows.Forms.ComboBox _pathSelect;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    /// <summary>
    /// Assigned only by SetButtonStyle.
    /// </summary>
    private ButtonHighlight _highlighter;
    string _device;
    #endregion

    #region Events/Delegates
    private DirectoryChanged _directoryChanging;
    public event DirectoryChanged DirectoryChanging
    {
      // Synchronized add and remove lock on the instance, so handlers added or removed at the same
      // time from other threads are not lost.
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { _directoryChanging += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { _directoryChanging -= value; }
    }
    /// <summary>
    /// Raised by SetPath once a path has passed ValidPath and been selected in the list.
    /// </summary>
    private DirectoryChanged _directoryChanged;
    public event DirectoryChanged DirectoryChangedHandler
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { _directoryChanged += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { _directoryChanged -= value; }
    }
    /// <summary>
    /// Carries no data, so a listener reads the new value through GetPath.
    /// </summary>
    public delegate void DirectoryChanged();

    /// <summary>
    /// Base.Dispose disposes the child controls; components is checked for null before it is
    /// disposed.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }
    #endregion Events/Delegates

    public RecentPath()
    {
      Log.Append( "RecentPath", "RecentPath ()" );
      // Must run first because it creates _pathSelect, which the Validating hookup below uses.
      InitializeComponent();

      // Every recent-path option is read from and written to this section name, so it must be set
      // before FillRecentList or SaveRecentList run.
      _device  = Options.GetOption( "unload", "UnloadDevice", "unload" );

      // Validating is hooked here, while SelectedIndexChanged is hooked inside
      // InitializeComponent.
      this._pathSelect.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
    }

    #region External Interface
    /// <summary>
    /// Returns null until SetPath has run, and can return a path that ValidPath rejected.
    /// </summary>
    public string GetPath()
    {
      Log.Append( "RecentPath", "Path --> " + _path );
      return _path;
    }
    /// <summary>
    /// A null path means the default folder: DefaultPath if set, otherwise My Pictures. A rejected
    /// path is still kept in _path, but the list is not changed and no listener is called.
    /// </summary>
    public void SetPath( string path )
    {
      Log.Append( "RecentPath", "Path <-- " + path );
      // Example: with DefaultPath never set, SetPath(null) stores the My Pictures folder in both
      // _defaultDir and _path.
      if( path == null )
      {
        Log.Append( "RecentPath", "Path <-- Using default path" );
        if( _defaultDir == null )
        {
          _defaultDir = Environment.GetFolderPath( Environment.SpecialFolder.MyPictures );
        }
        _path = _defaultDir;
      }
      else
      {
        _path = path;
      }

      if( !ValidPath( _path ) )
      {
        Log.Append( "RecentPath", "Path is not valid " + _path );
        return;
      }

      if( _path != null )
      {
        // FindStringExact ignores case, so a path that differs only in case reuses the existing
        // entry.
        int pos = _pathSelect.FindStringExact( _path );
        // insert the text in the path combo box and full the list
        if( pos == -1  )
        {
          // Logs the argument, which is null when the default folder is being added.
          Log.Append( "RecentPath", "Adding Path " + path );
          _pathSelect.Items.Add( _path );
          pos = _pathSelect.Items.Count - 1;
        }
        // This raises SelectedIndexChanged. OnSelectionChange returns at once because _path
        // already matches the text, which stops the loop back into here.
        _pathSelect.SelectedIndex  = pos;
        // Listeners are raised even when the path was already listed, for example when the same
        // folder is browsed to twice.
        if ( _directoryChanged != null )
        {
          _directoryChanged();
        }

      }
    }
    /// <summary>
    /// Slot 0 always holds the current path, and the other listed paths follow in list order. For
    /// example, items A, B, C with B current write RecentPath0=B, RecentPath1=A, RecentPath2=C.
    /// </summary>
    public void SaveRecentList()
    {
      Log.Append( "RecentPath", "SaveRecentList " );

      // The post-increment makes the first name "RecentPath0" and leaves option at 1 for the next
      // slot.
      int option        = 0;
      string optName    = _optionVariable + option++;

      Options.SetOption( _device, optName, _path );
      for( int i = 0; i < _numRecentChoices; i++ )
      {
        if( i < _pathSelect.Items.Count )
        {
          string dir = (string) _pathSelect.Items[ i ];
          // The != test is case-sensitive, so a listed entry that differs from _path only in case
          // is written to its own slot.
          if( dir != _path )
          {
            optName = _optionVariable + option++;
            Options.SetOption( _device, optName, dir );
          }
        }
      }
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// Typed text reaches the path only through OnValidating, which does nothing unless IsValidated
    /// is true.
    /// </summary>
    [Category( "RecentPath" )]
    [Description( "Let the user type input into the control" )]
    public bool AllowTyping
    {
      get { return _allowTyping; }
      set
      {
        _allowTyping = value;
        // DropDownList allows only listed items to be chosen; DropDown adds an editable text box
        // whose text is checked by OnValidating.
        if( _allowTyping )
        {
          _pathSelect.DropDownStyle = ComboBoxStyle.DropDown;
        }
        else
        {
          _pathSelect.DropDownStyle = ComboBoxStyle.DropDownList;
        }
      }
    }

    [Category( "RecentPath" )]
    [Description( "Setting for the current path location" )]
    public string DefaultPath
    {
      get
      {
        Log.Append( "RecentPath", "DefaultPath --> " + _path );
        if( _defaultDir == null )
        {
          _defaultDir = Environment.GetFolderPath( Environment.SpecialFolder.MyPictures );
        }
        return _defaultDir;
      }
      // Null or empty values are ignored. A new default becomes the path only while no path has
      // been set yet.
      set
      {
        if( value != null && value != "" )
        {
          _defaultDir = value;
          Log.Append( "RecentPath", "DefaultPath <-- " + value );
          // True only before the first SetPath call, so a later DefaultPath does not replace a
          // chosen path.
          if( GetPath() == null )
          {
            SetPath( _defaultDir );
          }
        }
      }
    }

    /// <summary>
    /// Setting this reloads the list through ValidPath, so IsDir and IsValidated should already
    /// hold their final values.
    /// </summary>
    [Description( "Name of the options variable")]
    [Category( "RecentPath" )]
    public string OptionVariable
    {
      get { return _optionVariable; }
      set
      {
        _optionVariable = value;
        // A null name skips the reload and leaves the current list as it is.
        if( _optionVariable != null )
        {
          FillRecentList();
        }
      }
    }

    [Category( "RecentPath" )]
    [Description( "Prompt string used by the path picker." )]
    public string Prompt
    {
      get { return _prompt; }
      set { _prompt = value; }
    }

    /// <summary>
    /// Chooses the folder prompt and Directory.Exists when true, or the program-file prompt and
    /// File.Exists when false.
    /// </summary>
    [Category( "RecentPath" )]
    [Description( "Directory selector mode" )]
    public bool IsDir
    {
      get { return _isDir; }
      set { _isDir = value; }
    }

    /// <summary>
    /// When false, every path is accepted and OnValidating checks nothing.
    /// </summary>
    [Description( "Force validation of path")]
    [Category( "RecentPath" )]
    public bool IsValidated
    {
      get
      {
        return _isValidated;
      }
      set
      {
        _isValidated = value;
      }
    }

    [Category( "RecentPath" )]
    [Description( "Force validation of path")]
    public bool IsOneVoiceStyle
    {
      get
      {
        return _isOneVoice;
      }
      set
      {
        _isOneVoice = value;
        // Switching back to false later resets the width and text but keeps the colours and font
        // that SetButtonStyle applied.
        if( _isOneVoice )
        {
          SetButtonStyle( _browseButton );
        }
        else
        {
          // The panel is kept 10 pixels wider than the button: 40 + 10 = 50.
          _browseButton.Width  = 40;
          _browseButton.Text   = "...";
          panel2.Width         = _browseButton.Width + 10;
        }
      }
    }
    #endregion Public Properties
    #region Styles
    private void SetButtonStyle( Button button )
    {
      // The highlighter is built on _browseButton rather than on the button argument; the only
      // caller passes _browseButton, so the two are the same.
      _highlighter = new ButtonHighlight( _browseButton );
      button.BackColor = Color.FromArgb (117,145,172);
      button.ForeColor = Color.White;
      button.Font = new Font( "Arial", 10.0f, FontStyle.Bold );
      button.Height    = 23;
    }
    #endregion
    #region Controller
    /// <summary>
    /// Setting e.Cancel keeps focus in the combo box until the typed text names an existing folder,
    /// or an existing file when IsDir is false.
    /// </summary>
    private void OnValidating( object sender, CancelEventArgs e )
    {
      Log.Append( "RecentPath", String.Format( "Validating ({0})", _pathSelect.Text ) );
      if( !_isValidated )
      {
        Log.Append( "RecentPath", "Control not validated" );
        return;
      }

      // Example: with IsDir true and text naming an existing file, Directory.Exists returns false,
      // so the message is shown and focus stays.
      if( _isDir ? Directory.Exists( _pathSelect.Text ) : File.Exists( _pathSelect.Text ) )
      {
        Log.Append( "RecentPath", String.Format( "Validated ({0})", _pathSelect.Text ) );
        // Skipping an unchanged path stops DirectoryChangedHandler from firing again each time the
        // box loses focus.
        if( _path != _pathSelect.Text )
        {
          SetPath( _pathSelect.Text );
        }
      }
      else
      {
        Log.Append( "RecentPath", String.Format( "Invalid value   ({0})", _pathSelect.Text ) );
        MessageBox.Show( string.Format( Res.StrErrorFolder, _pathSelect.Text ), Res.StrErrTitle );
        e.Cancel = true;
      }
    }
    private bool ValidPath( string path )
    {
      if( !_isValidated )
      {
        return true;
      }

      if( path == null )
      {
        return false;
      }

      if( _isDir )
      {
        int maxLength = 255;
        // 255 - 15 = 240, so a 241-character folder is refused, and the message quotes 255.
        if( path.Length > ( maxLength - 15 ) )
        {
          MessageBox.Show( Res.StrErrorFolderLength( path, maxLength ), Res.StrErrTitle );
          return false;
        }

        // Directory.Exists and File.Exists return false rather than throwing on malformed or
        // inaccessible paths.
        return Directory.Exists( path );
      }
      else
      {
        return File.Exists( path );
      }
    }

    /// <summary>
    /// DirectoryChanging is raised before the dialog opens, even if the user then cancels. A null
    /// or empty result leaves everything unchanged.
    /// </summary>
    private void OnBrowseButton( object sender, System.EventArgs e)
    {
      Log.Append( "RecentPath", "OnBrowseButton" );
      if( _directoryChanging != null )
      {
        _directoryChanging();
      }

      string path;
      // Both prompts open at the current _path.
      if( _isDir )
      {
        path = PathPrompt.PromptForDirectory( Res.StrSelectDirectory, _path );
      }
      else
      {
        path = PathPrompt.PromptForExeFile( _prompt, _path );
      }


      if( (path != null) && (path != "" ) )
      {
        Log.Append( "RecentPath", "OnBrowseButton " + path );
        SetPath( path );
      }
    }

    private void OnSelectionChange(object sender, System.EventArgs e)
    {
      if( _path == _pathSelect.Text )
      {
        return;
      }
      Log.Append( "RecentPath", "OnSelectionChange " + _pathSelect.Text );
      // A list choice goes through SetPath, so a saved entry is checked by ValidPath again before
      // it becomes the path.
      SetPath( _pathSelect.Text );
    }

    /// <summary>
    /// Reading stops at the first missing slot, so a gap ends the list. Paths that fail ValidPath
    /// are skipped without stopping.
    /// </summary>
    private void FillRecentList()
    {
      Log.Append( "RecentPath", "FillRecentList " );
      // Clearing first drops any entry that SetPath added before OptionVariable was set.
      _pathSelect.Items.Clear();
      for( int i = 0; i < _numRecentChoices; i++ )
      {
        string optName = _optionVariable + i;
        // The null default tells a missing slot apart from a stored empty string; an empty string
        // is not null, so it does not end the loop.
        string path    = Options.GetOption( _device, optName, null );
        if( path == null )
        {
          break;
        }
        if( ValidPath( path ) )
        {
          _pathSelect.Items.Add( path );
        }
      }
      if( _pathSelect.Items.Count > 0 )
      {
        Log.Append( "RecentPath", "Selecting the first" );
        // This goes through OnSelectionChange and SetPath, so the first entry becomes the path and
        // DirectoryChangedHandler is raised.
        _pathSelect.SelectedIndex = 0;
      }
      else
      {
        Log.Append( "RecentPath", "Selecting the default" );
        // With no usable saved entries, the default folder is selected.
        SetPath( null );
      }
    }
    #endregion

    #region windows crap
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Most layout values come from the resource file through ResourceManager, while the
    /// DropDownList style and the 400-pixel drop-down width are set here. panel1 holds the combo
    /// box and panel2, and panel2 holds the browse button. Layout is suspended for all three
    /// containers and resumed only after every property is set.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RecentPath));
      this._pathSelect = new System.Windows.Forms.ComboBox();
      this._browseButton = new System.Windows.Forms.Button();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // _pathSelect
      // 
      this._pathSelect.AccessibleDescription = resources.GetString("_pathSelect.AccessibleDescription");
      this._pathSelect.AccessibleName = resources.GetString("_pathSelect.AccessibleName");
      this._pathSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_pathSelect.Anchor")));
      this._pathSelect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_pathSelect.BackgroundImage")));
      this._pathSelect.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_pathSelect.Dock")));
      this._pathSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._pathSelect.DropDownWidth = 400;
      this._pathSelect.Enabled = ((bool)(resources.GetObject("_pathSelect.Enabled")));
      this._pathSelect.Font = ((System.Drawing.Font)(resources.GetObject("_pathSelect.Font")));
      this._pathSelect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_pathSelect.ImeMode")));
      this._pathSelect.IntegralHeight = ((bool)(resources.GetObject("_pathSelect.IntegralHeight")));
      this._pathSelect.ItemHeight = ((int)(resources.GetObject("_pathSelect.ItemHeight")));
      this._pathSelect.Location = ((System.Drawing.Point)(resources.GetObject("_pathSelect.Location")));
      this._pathSelect.MaxDropDownItems = ((int)(resources.GetObject("_pathSelect.MaxDropDownItems")));
      this._pathSelect.MaxLength = ((int)(resources.GetObject("_pathSelect.MaxLength")));
      this._pathSelect.Name = "_pathSelect";
      this._pathSelect.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_pathSelect.RightToLeft")));
      this._pathSelect.Size = ((System.Drawing.Size)(resources.GetObject("_pathSelect.Size")));
      this._pathSelect.TabIndex = ((int)(resources.GetObject("_pathSelect.TabIndex")));
      this._pathSelect.Text = resources.GetString("_pathSelect.Text");
      this._pathSelect.Visible = ((bool)(resources.GetObject("_pathSelect.Visible")));
      this._pathSelect.SelectedIndexChanged += new System.EventHandler(this.OnSelectionChange);
      // 
      // _browseButton
      // 
      this._browseButton.AccessibleDescription = resources.GetString("_browseButton.AccessibleDescription");
      this._browseButton.AccessibleName = resources.GetString("_browseButton.AccessibleName");
      this._browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_browseButton.Anchor")));
      this._browseButton.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
      this._browseButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_browseButton.BackgroundImage")));
      this._browseButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_browseButton.Dock")));
      this._browseButton.Enabled = ((bool)(resources.GetObject("_browseButton.Enabled")));
      this._browseButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_browseButton.FlatStyle")));
      this._browseButton.Font = ((System.Drawing.Font)(resources.GetObject("_browseButton.Font")));
      this._browseButton.Image = ((System.Drawing.Image)(resources.GetObject("_browseButton.Image")));
      this._browseButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_browseButton.ImageAlign")));
      this._browseButton.ImageIndex = ((int)(resources.GetObject("_browseButton.ImageIndex")));
      this._browseButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_browseButton.ImeMode")));
      this._browseButton.Location = ((System.Drawing.Point)(resources.GetObject("_browseButton.Location")));
      this._browseButton.Name = "_browseButton";
      this._browseButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_browseButton.RightToLeft")));
      this._browseButton.Size = ((System.Drawing.Size)(resources.GetObject("_browseButton.Size")));
      this._browseButton.TabIndex = ((int)(resources.GetObject("_browseButton.TabIndex")));
      this._browseButton.Tag = "Browse for new folder";
      this._browseButton.Text = resources.GetString("_browseButton.Text");
      this._browseButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_browseButton.TextAlign")));
      this._browseButton.Visible = ((bool)(resources.GetObject("_browseButton.Visible")));
      this._browseButton.Click += new System.EventHandler(this.OnBrowseButton);
      // 
      // panel1
      // 
      this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
      this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
      this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
      this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
      this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
      this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
      this.panel1.Controls.Add(this._pathSelect);
      this.panel1.Controls.Add(this.panel2);
      this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
      this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
      this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
      this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
      this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
      this.panel1.Name = "panel1";
      this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
      this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
      this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
      this.panel1.Text = resources.GetString("panel1.Text");
      this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
      // 
      // panel2
      // 
      this.panel2.AccessibleDescription = resources.GetString("panel2.AccessibleDescription");
      this.panel2.AccessibleName = resources.GetString("panel2.AccessibleName");
      this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel2.Anchor")));
      this.panel2.AutoScroll = ((bool)(resources.GetObject("panel2.AutoScroll")));
      this.panel2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMargin")));
      this.panel2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMinSize")));
      this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
      this.panel2.Controls.Add(this._browseButton);
      this.panel2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel2.Dock")));
      this.panel2.Enabled = ((bool)(resources.GetObject("panel2.Enabled")));
      this.panel2.Font = ((System.Drawing.Font)(resources.GetObject("panel2.Font")));
      this.panel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel2.ImeMode")));
      this.panel2.Location = ((System.Drawing.Point)(resources.GetObject("panel2.Location")));
      this.panel2.Name = "panel2";
      this.panel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel2.RightToLeft")));
      this.panel2.Size = ((System.Drawing.Size)(resources.GetObject("panel2.Size")));
      this.panel2.TabIndex = ((int)(resources.GetObject("panel2.TabIndex")));
      this.panel2.Text = resources.GetString("panel2.Text");
      this.panel2.Visible = ((bool)(resources.GetObject("panel2.Visible")));
      // 
      // RecentPath
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.panel1);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "RecentPath";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
