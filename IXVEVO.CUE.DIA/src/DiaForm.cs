/*
 * Starts a single-instance wizard window and drives its page flow. Main runs DiaMain under an
 * error wrapper, and any message that wrapper returns goes to LogRedBox. DiaMain takes a global
 * named mutex. A later launch for the same context signals the running instance to close and waits
 * briefly for that mutex. RunApplication checks the device from the command line, runs DiaForm in
 * a message loop, then releases the mutex and may start configuration. DiaForm moves through
 * UserFlow pages on Next, Back and Cancel, and keeps the unload stage in a static Mode that the
 * close-signal handler also reads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
 
using IXVEVO.CUE.Unload;
using ZendaLin;
using HPQUTILLib;
using VeltaTro;


/**
 * @file DiaForm.cs
 */
namespace IXVEVO.CUE.DIA
{
  public class DiaApplication
  {
    /// <summary>
    /// Held for the whole run and released at the end of RunApplication, whichever path leaves the
    /// message loop.
    /// </summary>
    private System.Threading.Mutex      _mutex;
    private System.Windows.Forms.Form   _form;
    private bool                        _doConfig;

    private static string[]             _args;
    /// <summary>
    /// Static so that the static RunShareMenuConfig can reach the running instance and set its
    /// _doConfig flag.
    /// </summary>
    private static DiaApplication       _instance;

    [STAThread]
    public static void Main( string[] args )
    {
      _args = args;
      _instance = new DiaApplication();
      string message = ErrorHandler.ProtectedMain( new ErrorHandler.MainFunction( _instance.DiaMain ), @"c:\BriveZo.txt" );
      if ( message != null )
        DiaForm.LogRedBox(message);
    }

    // attempt to get a mutex
    // if so, run the application
    // otherwise:
    public void DiaMain()
    {
      Log.Append("DiaApplication", "arguments = " + String.Join( " ", _args ) );

      CommandLine.ParseCommandLine( _args );
      
      bool        createdNew;
      bool        differentUser = false;
      try
      {
        // Asks for initial ownership. createdNew is true only when this call made the mutex, and
        // only then does this process own it. An exception here is taken as the mutex being held
        // under another user.
        _mutex = new System.Threading.Mutex( true, @"Global\HPDia", out createdNew );
      }
      catch ( System.Exception )
      {
        differentUser = true;
        createdNew = false;
      }
      if ( createdNew )
        RunApplication();
      else if ( differentUser )
      {
        Log.Append("DiaApplication", "Error: differentUser" );
        MessageBox.Show( Res.StrErrorAlreadyRunning, ZendaLin.Res.StrErrTitle );
      }
      else if ( IsSameContextID )
      {
        Log.Append("DiaApplication", "Signal.SendCloseApplication" );
        Signal.SendCloseApplication();
        // Waits up to 2000 ms for the running instance to release the mutex. The running instance
        // exits on the signal only when its Mode is ALLOW_CLOSE (see OnCloseSignal). Otherwise
        // this wait times out.
        if ( _mutex.WaitOne( 2000, false ) )
        {
          Log.Append("DiaApplication", "Got the mutex after shutdown signal" );
          RunApplication();
        }
        else if ( !CommandLine.LaunchedFromMonitor )
        {
          Log.Append("DiaApplication", "Not launch from monitor - app already running" );
          MessageBox.Show( Res.StrErrorAlreadyRunning, ZendaLin.Res.StrErrTitle );
        }
      }
      else // running on different machine, not allowed
      {
        Log.Append("DiaApplication", "Error: not the same context Id" );
        MessageBox.Show( Res.StrErrorAlreadyRunning, ZendaLin.Res.StrErrTitle );
      }
    }

    // if mutex is OK
    // check the device
    // run the form
    private void RunApplication()
    {
      Log.Append("DiaApplication", "RunApplication -- Begin"  );

      // Reset before the loop, so StartConfig runs only if RunShareMenuConfig was called during
      // this run.
      _doConfig = false;

      if (IsDeviceOK)
      {
        // CheckConfig returns false after its check, so this call leads on to the form branch
        // below.
        if (DiaForm.CheckConfig())
        {
          _doConfig = true;
        }
        else
        {
          // Hooked up before the loop, so a close signal from a later launch reaches OnCloseSignal
          // while the form is shown.
          Signal.CloseApplicationHandler += new Signal.AppSignal(OnCloseSignal);
          Signal.ListenForEvent();
    
          _form = new DiaForm();
          Log.Append("DiaApplication", "Run -- Begin"  );
          // Blocks until Application.Exit is called from EndApplication, OnCloseSignal or
          // RunShareMenuConfig.
          System.Windows.Forms.Application.Run( _form );
          Log.Append("DiaApplication", "Run -- Done"  );
        }
      }

      // Set by RunShareMenuConfig after Application.Run returns. Mutex ownership was gained either
      // at creation or through WaitOne, and is released here, so a relaunch can take it.
      if (_doConfig)
      {
          _mutex.ReleaseMutex();
          DiaForm.StartConfig();
      }
      else
        _mutex.ReleaseMutex();

      Log.Append("DiaApplication", "RunApplication -- Done"  );
    }

    // is there a selected device ?
    // if not, exit the application
    private bool IsDeviceOK
    {
      get
      {
        // A null context ID still returns true and only clears IsDeviceSelected. A present one
        // becomes the current device, and false comes back only when that device is locked, which
        // skips the form. The lock message box is not shown when the app was launched from the
        // monitor.
        string contextID = CommandLine.ContextID;
        Log.Append("DiaApplication", "IsDeviceOK " + contextID );
        if (contextID == null)
        {
          if (CommandLine.LaunchedFromMonitor)
          {
            Application.Exit();
          }
          DiaForm.IsDeviceSelected = false;
        }
        else
        {
          DiaForm.IsDeviceSelected = true;
          DeviceSelection.CurrentDevice = contextID;
          if ( DeviceSelection.IsDeviceLocked( contextID ) )        // locked by another application
          {
            if ( !CommandLine.LaunchedFromMonitor )
              MessageBox.Show( Res.StrErrorShareRunning, ZendaLin.Res.StrErrTitle );
            Log.Append("DiaApplication", "Device is locked " + contextID );
            return false;
          }
        }
        Log.Append("DiaApplication", "Device is NOT locked " + contextID );
        return true;
      }
    }
    
    private bool IsSameContextID
    {
      get
      {
        Log.Append("DiaApplication", "IsSameContextID");
        // Compares the current device with the command-line context. DiaMain uses the result to
        // choose between signalling the running instance and refusing to start.
        return (DeviceSelection.CurrentDevice == CommandLine.ContextID);
      }
    }

    // close signal was received
    private void OnCloseSignal()
    {
      Log.Append("DiaApplication", "OnCloseSignal -- Begin"  );
      // The constructor sets ALLOW_CLOSE after loading the first page. In any other mode the
      // window stays up and is only brought forward, so the waiting launch gets no mutex.
      if ( DiaForm.Mode == DiaForm.FormMode.ALLOW_CLOSE )
      {
        Log.Append("DiaApplication", "Exiting from the application"  );
        Application.Exit();
      }
      else
      {
        Log.Append("DiaApplication", "Activating the form window"  );
        _form.Activate();
      }
      Log.Append("DiaApplication", "OnCloseSignal -- Done"  );
    }

    public static void RunShareMenuConfig()
    {
      Log.Append("DiaApplication", "RunShareMenuConfig"  );
      // Leaves the message loop. RunApplication then sees _doConfig, releases the mutex and calls
      // StartConfig.
      _instance._doConfig = true;
      Application.Exit();
    }
  }

	public class DiaForm : System.Windows.Forms.Form
	{
    /// <summary>
    /// Stage of the run, read by OnCancelButton and OnCloseSignal. In this class it is set by the
    /// constructor, OnAllDone and OnCancelButton.
    /// </summary>
    public enum FormMode
    {
      ALLOW_CLOSE = 0,
      START,
      UNLOADING,
      UNLOAD_DONE,
      SKIP_PRINT,
      SKIP_TO_SUMMARY
    }

    /// <summary>
    /// While true, Next, Cancel and closing the window are refused with a message.
    /// </summary>
    public static  bool       _settingsOpen = false;
    private static DiaForm    Instance;
    private static bool       _deviceSelected;
    private static FormMode   _mode;
    private static bool       _autoNext;

		private System.Windows.Forms.MethodInvoker DoneInvoker;
		private System.Windows.Forms.MethodInvoker NextInvoker;

    private UserFlow _userFlow = new UserFlow();

    /// <summary>
    /// Read-and-clear: a read returns true once after a set and false after that. For example,
    /// after a set to true, HandleButtonModes reads true and advances, and the next page's read
    /// gets false unless the flag is set again.
    /// </summary>
    public static bool AutoNext
    {
      get
      {
        if ( _autoNext )
        {
          _autoNext = false;
          return true;
        }
        else
          return false;
      }
      set
      {
        _autoNext = value;
      }
    }

    public DiaForm()
		{
      // Set first, so the static OnNext can post to this form.
      Instance = this;
			InitializeComponent();
      PlaceWindow();

      DoneInvoker = new System.Windows.Forms.MethodInvoker(OnAllDone);
      NextInvoker = new System.Windows.Forms.MethodInvoker(OnNextButton);

      ButtonPanel.HelpEvent     += new ButtonPanel.ButtonPushed( OnHelpButton );
      ButtonPanel.SettingsEvent += new ButtonPanel.ButtonPushed( OnSettingsButton );
      ButtonPanel.BackEvent     += new ButtonPanel.ButtonPushed( OnBackButton );
      ButtonPanel.NextEvent     += new ButtonPanel.ButtonPushed( OnNextButton );
      ButtonPanel.CancelEvent   += new ButtonPanel.ButtonPushed( OnCancelButton );

      // Loads the first UserFlow page before Mode is set. It may chain on through more pages when
      // AutoNext is set.
      OnNextButton();         // load first page
      _mode  = FormMode.ALLOW_CLOSE;

      // Unloader status events can restart the flow (see OnRestart).
      Unloader.Instance.HandleStatus += new Unloader.EventInitializing( OnRestart );

      string showKeyword = Options.GetOption( DeviceSelection.CurrentDevice, "ShowKeyword", "false" );
    }

    public static void LogRedBox(string message)
    {
      new RedBoxLoggerClass().LogEvent(1, 1, message);
    }
      
    public static bool CheckConfig()
    {
      ConfigCheck.CheckConfigMode();
      return false;
    }

    public static void StartConfig()
    {
      new EServiceRequester().Configure(CommandLine.ContextID);
    }

    public static FormMode Mode
    {
      get { return _mode;      }
      set { _mode = value;      }
    }

    public static bool IsDeviceSelected
    {
      get { return _deviceSelected;      }
      set { _deviceSelected = value;      }
    }

    // if we are on the "fetching" page, go back to the beginning
    private void OnRestart( string message, bool alert )
    {
      // Matches the unloader's connecting status. The inner if limits the restart to flows not on
      // the Start page, which then go back to the first step and load it.
      if ( message == IXVEVO.CUE.Unload.Res.StrConnecting )
        if (_userFlow.PageName != "Start")
      {
        _userFlow.Restart();
        OnNextButton();
      }
    }

    private void OnHelpButton()
    {
      HelpHandler.ShowHelp( this, centerPanel1.GetPanelType() );
    }

    private void OnSettingsButton()
    {

    }

    private void OnBackButton()
    {
      string previous = _userFlow.PreviousStep;
      // A null previous step leaves the current page in place.
      if ( previous != null ) LoadPage( previous );
    }

    private void OnNextButton()
    {
      Log.Append("DiaForm", "OnNextButton"  );

      if ( _settingsOpen )
      {
        Log.Append("DiaForm", "OnNextButton -- settings dialog is still open"  );
        MessageBox.Show( Res.StrSettingsOpen, ZendaLin.Res.StrErrTitle );
        return;
      }
      // A null next step means the flow has ended, and the application closes.
      string nextPage = _userFlow.NextStep;
      if ( nextPage != null )
      {
        Log.Append("DiaForm", "Page = " + nextPage     );

        LoadPage( nextPage );
        HandleButtonModes( nextPage );
      }
      else
        EndApplication();
    }

    private void OnCancelButton()
    {
      Log.Append("DiaForm", "OnCancelButton"     );

      if ( _settingsOpen )
      {
        Log.Append("DiaForm", "OnCancelButton -- settings dialog is still open"  );
        MessageBox.Show( Res.StrSettingsOpen, ZendaLin.Res.StrErrTitle );
        return;
      }

      // At ALLOW_CLOSE or START, Cancel stops any unload and exits. After the unload is done it
      // only skips printing. In the other stages it stops the unload and jumps to the summary. The
      // non-exit branches set Mode before they advance.
      if ( Mode == FormMode.ALLOW_CLOSE || Mode == FormMode.START )
      {
        Unloader.Instance.StopUnload();
        EndApplication();
      }
      else if ( Mode == FormMode.UNLOAD_DONE )
      {
        MessageBox.Show( Res.StrPrintCancel );
        Mode = FormMode.SKIP_PRINT;
        OnNextButton();
      }
      else
      {
        Unloader.Instance.StopUnload();
        MessageBox.Show( Res.StrUserCancel );
        Mode = FormMode.SKIP_TO_SUMMARY;
        OnNextButton();
      }
    }

    private void SaveWindow()
    {
      Options.SetOption( "unload", "WindowX",       Location.X.ToString() );
      Options.SetOption( "unload", "WindowY",       Location.Y.ToString() );
      Options.SetOption( "unload", "WindowWidth",   Size.Width.ToString() );
      Options.SetOption( "unload", "WindowHeight",  Size.Height.ToString() );
    }

    private void PlaceWindow()
    {
      // A missing option defaults to 0,0, which counts as no saved place and centres the window.
      // int.Parse throws if a stored value is not numeric.
      Location   = new Point( int.Parse( Options.GetOption( "unload", "WindowX", "0" ) ),
                              int.Parse( Options.GetOption( "unload", "WindowY", "0" ) ) );

      if ( Location == new Point( 0, 0 ) )
      {
        CenterToScreen();
      }

      // The size defaults to 780 by 570 when none was saved.
      Size   = new Size( int.Parse( Options.GetOption( "unload", "WindowWidth",  "780" ) ),
                         int.Parse( Options.GetOption( "unload", "WindowHeight", "570" ) ) );
    }

  // load/reload a panel into the form

    private void LoadPage( string page )
    {
      Log.Append("DiaForm", "LoadPage " + page  );

      centerPanel1.LoadPage( page );
      headerPanel1.LoadPage( page );
    }

    private void HandleButtonModes(string page)
    {
      if (page == "Device")
        ButtonPanel.ButtonMode = ButtonPanel.Mode.DEVICE;
      else if (page == "Start")
        ButtonPanel.ButtonMode = ButtonPanel.Mode.START;
      else if (page == "Progress")
      {
        // Registered once, however often the flow comes back to this page.
        ProgressViewPanel.AllDoneHandler -= new ProgressViewPanel.AllDone( OnWorkerDone );
        ProgressViewPanel.AllDoneHandler += new ProgressViewPanel.AllDone( OnWorkerDone );
        Log.Append("DiaForm", "Register AllDoneHandler"  );
        ButtonPanel.ButtonMode = ButtonPanel.Mode.UNLOAD;
      }
      else if (page == "Summary")
        ButtonPanel.ButtonMode = ButtonPanel.Mode.DONE;
      else
        ButtonPanel.ButtonMode = ButtonPanel.Mode.WIZARD;

      if ( AutoNext ) OnNextButton();
    }

    private void OnWorkerDone()
    {
      // BeginInvoke queues OnAllDone on the thread that owns the form, whichever thread raises
      // AllDone.
      BeginInvoke( DoneInvoker );
    }

    public static void OnNext()
    {
      Log.Append("DiaForm", "OnNext -- Begin"  );

      // Posts rather than calls, so the page change runs later on the form's thread. The
      // constructor must already have set Instance.
      Instance.BeginInvoke(Instance.NextInvoker);

      Log.Append("DiaForm", "OnNext -- End"  );
    }

    private void OnAllDone()
    {
      ButtonPanel.ButtonMode  = ButtonPanel.Mode.WIZARD;
      Mode                    = FormMode.UNLOAD_DONE;
      
      // With the CopiesGallery progress panel the page stays for the user. Any other value, or no
      // value, advances at once.
      if ( Options.GetOption( "unload", "ProgressPanel", "" ) != "CopiesGallery" ) OnNextButton();
    }


    private void EndApplication()
    {
      Log.Append("DiaForm", "EndApplication -- Begin"  );

      // Saved before exit, so PlaceWindow restores the window on the next launch. Application.Exit
      // returns, so the log line after it still runs.
      SaveWindow();
      ThumbnailCache.Clear();
      Application.Exit();

      Log.Append("DiaForm", "EndApplication -- End"  );
    }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DiaForm));
      this.buttonPanel1 = new IXVEVO.CUE.DIA.ButtonPanel();
      this.headerPanel1 = new IXVEVO.CUE.DIA.HeaderPanel();
      this.centerPanel1 = new IXVEVO.CUE.DIA.CenterPanel();
      this.SuspendLayout();
      // 
      // buttonPanel1
      // 
      this.buttonPanel1.AccessibleDescription = resources.GetString("buttonPanel1.AccessibleDescription");
      this.buttonPanel1.AccessibleName = resources.GetString("buttonPanel1.AccessibleName");
      this.buttonPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonPanel1.Anchor")));
      this.buttonPanel1.AutoScroll = ((bool)(resources.GetObject("buttonPanel1.AutoScroll")));
      this.buttonPanel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("buttonPanel1.AutoScrollMargin")));
      this.buttonPanel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("buttonPanel1.AutoScrollMinSize")));
      this.buttonPanel1.BackColor = System.Drawing.SystemColors.Control;
      this.buttonPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonPanel1.BackgroundImage")));
      this.buttonPanel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonPanel1.Dock")));
      this.buttonPanel1.Enabled = ((bool)(resources.GetObject("buttonPanel1.Enabled")));
      this.buttonPanel1.Font = ((System.Drawing.Font)(resources.GetObject("buttonPanel1.Font")));
      this.buttonPanel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonPanel1.ImeMode")));
      this.buttonPanel1.Location = ((System.Drawing.Point)(resources.GetObject("buttonPanel1.Location")));
      this.buttonPanel1.Name = "buttonPanel1";
      this.buttonPanel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonPanel1.RightToLeft")));
      this.buttonPanel1.Size = ((System.Drawing.Size)(resources.GetObject("buttonPanel1.Size")));
      this.buttonPanel1.TabIndex = ((int)(resources.GetObject("buttonPanel1.TabIndex")));
      this.buttonPanel1.Visible = ((bool)(resources.GetObject("buttonPanel1.Visible")));
      // 
      // headerPanel1
      // 
      this.headerPanel1.AccessibleDescription = resources.GetString("headerPanel1.AccessibleDescription");
      this.headerPanel1.AccessibleName = resources.GetString("headerPanel1.AccessibleName");
      this.headerPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("headerPanel1.Anchor")));
      this.headerPanel1.AutoScroll = ((bool)(resources.GetObject("headerPanel1.AutoScroll")));
      this.headerPanel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("headerPanel1.AutoScrollMargin")));
      this.headerPanel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("headerPanel1.AutoScrollMinSize")));
      this.headerPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("headerPanel1.BackgroundImage")));
      this.headerPanel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("headerPanel1.Dock")));
      this.headerPanel1.Enabled = ((bool)(resources.GetObject("headerPanel1.Enabled")));
      this.headerPanel1.Font = ((System.Drawing.Font)(resources.GetObject("headerPanel1.Font")));
      this.headerPanel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("headerPanel1.ImeMode")));
      this.headerPanel1.Location = ((System.Drawing.Point)(resources.GetObject("headerPanel1.Location")));
      this.headerPanel1.Name = "headerPanel1";
      this.headerPanel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("headerPanel1.RightToLeft")));
      this.headerPanel1.Size = ((System.Drawing.Size)(resources.GetObject("headerPanel1.Size")));
      this.headerPanel1.TabIndex = ((int)(resources.GetObject("headerPanel1.TabIndex")));
      this.headerPanel1.Visible = ((bool)(resources.GetObject("headerPanel1.Visible")));
      // 
      // centerPanel1
      // 
      this.centerPanel1.AccessibleDescription = resources.GetString("centerPanel1.AccessibleDescription");
      this.centerPanel1.AccessibleName = resources.GetString("centerPanel1.AccessibleName");
      this.centerPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("centerPanel1.Anchor")));
      this.centerPanel1.AutoScroll = ((bool)(resources.GetObject("centerPanel1.AutoScroll")));
      this.centerPanel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("centerPanel1.AutoScrollMargin")));
      this.centerPanel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("centerPanel1.AutoScrollMinSize")));
      this.centerPanel1.BackColor = System.Drawing.SystemColors.Window;
      this.centerPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("centerPanel1.BackgroundImage")));
      this.centerPanel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("centerPanel1.Dock")));
      this.centerPanel1.Enabled = ((bool)(resources.GetObject("centerPanel1.Enabled")));
      this.centerPanel1.Font = ((System.Drawing.Font)(resources.GetObject("centerPanel1.Font")));
      this.centerPanel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("centerPanel1.ImeMode")));
      this.centerPanel1.Location = ((System.Drawing.Point)(resources.GetObject("centerPanel1.Location")));
      this.centerPanel1.Name = "centerPanel1";
      this.centerPanel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("centerPanel1.RightToLeft")));
      this.centerPanel1.Size = ((System.Drawing.Size)(resources.GetObject("centerPanel1.Size")));
      this.centerPanel1.TabIndex = ((int)(resources.GetObject("centerPanel1.TabIndex")));
      this.centerPanel1.Visible = ((bool)(resources.GetObject("centerPanel1.Visible")));
      // 
      // DiaForm
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackColor = System.Drawing.SystemColors.Control;
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
      this.Controls.Add(this.centerPanel1);
      this.Controls.Add(this.headerPanel1);
      this.Controls.Add(this.buttonPanel1);
      this.DockPadding.All = 5;
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
      this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
      this.Name = "DiaForm";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = resources.GetString("$this.Text");
      this.Closing += new System.ComponentModel.CancelEventHandler(this.DiaForm_Closing);
      this.ResumeLayout(false);

    }
		#endregion

		private System.ComponentModel.Container components = null;
    private ButtonPanel buttonPanel1;
    private HeaderPanel headerPanel1;
    private CenterPanel centerPanel1;

    private void DiaForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (_settingsOpen)
      {
        Log.Append("DiaForm", "DiaForm_Closing -- settings dialog is still open"  );
        MessageBox.Show(Res.StrSettingsOpen);
        // Stops the close while settings are open, matching the checks in Next and Cancel.
        e.Cancel = true;
      }
    }
	}
}
