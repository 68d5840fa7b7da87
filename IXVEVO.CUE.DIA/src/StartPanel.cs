/*
 * Shows the start screen for one device unload: a destination folder, a subfolder scheme, status
 * counts, and print, transfer and online-upload buttons. The constructor subscribes to the shared
 * unloader's error, status and init-done events and then starts it. Once init reports files, the
 * buttons are enabled. Each way forward (button click, finished countdown, non-interactive run, or
 * a pending autostart) follows the same sequence: write the "ProgressPanel" option, re-store the
 * subfolder through SubfolderSelectionChanged, save the recent-folder list, then call
 * ButtonPanel.PushNext. A settings program runs on a worker thread, and the folder options are
 * reloaded on the UI thread when it returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZendaLin;

namespace IXVEVO.CUE.DIA
{
  /// <summary>
  /// Start screen. It subscribes to the unloader's events, restores the per-device folder options,
  /// and hands off to the next panel through ButtonPanel.PushNext after writing the "ProgressPanel"
  /// option the next panel reads.
  /// </summary>
  public class StartPanel : System.Windows.Forms.UserControl
  { 
    /// <summary>
    /// Set by OnTimerTick when the countdown ends while the transfer button is still disabled.
    /// OnInitDone reads it later to move on automatically.
    /// </summary>
    private bool _autostart;
    private System.Windows.Forms.GroupBox _groupBoxSave;
    private System.Windows.Forms.TextBox _subfolderText;
    private System.Windows.Forms.ComboBox _subfolderSelect;
    private System.Windows.Forms.Label _labelSubfolder;
    private System.Windows.Forms.Button _buttonChange;
    private System.Windows.Forms.GroupBox _groupBoxStatus;
    private System.Windows.Forms.Label _toStitch;
    private System.Windows.Forms.Label _toShare;
    private System.Windows.Forms.Label _toPrint;
    private System.Windows.Forms.Label _toTransfer;
    private System.Windows.Forms.Button _printButton;
    private System.Windows.Forms.Button _transferButton;

    private System.Windows.Forms.Label _dateDisplay;
    /// <summary>
    /// Shared singleton. Every handler attached here is detached in Dispose, so the unloader stops
    /// calling into this panel after it closes.
    /// </summary>
    private IXVEVO.CUE.Unload.Unloader _unloader;
    /// <summary>
    /// Ticks every 1000 ms while running; each tick asks ButtonPanel.CountDown whether the
    /// countdown has finished.
    /// </summary>
    private System.Windows.Forms.Timer _timer;
    private ZendaLin.RecentPath _pathSelector;
    private System.ComponentModel.IContainer components;

    private ZendaLin.ButtonHighlight _transferHighlight;
    /// <summary>
    /// Created on each settings click. RunSettingsApplication passes it to BeginInvoke so that
    /// UpdateSettings runs on the UI thread.
    /// </summary>
    private System.Windows.Forms.MethodInvoker _settingUpdate;
    private System.Windows.Forms.Button _snapfishButton;
    private ZendaLin.ButtonHighlight _printHighlight;
    private ZendaLin.ButtonHighlight _snapfishHighlight;
    /// <summary>
    /// Posted by OnError through BeginInvoke so that the exit runs after the error handler returns.
    /// </summary>
    private System.Windows.Forms.MethodInvoker ExitInvoker;
    
  public StartPanel()
  {
    InitializeComponent (); 

    // Sets the static form mode shared with DiaForm.
    DiaForm.Mode = DiaForm.FormMode.START;
    ButtonPanel.HelpEvent += new ButtonPanel.ButtonPushed(OnHelp);

    _unloader = IXVEVO.CUE.Unload.Unloader.Instance;
    _unloader.HandleError += new IXVEVO.CUE.Unload.Unloader.EventOccurred(OnError);
    _unloader.HandleInitDone += new IXVEVO.CUE.Unload.Unloader.EventOccurred(OnInitDone);
    _unloader.HandleStatus += new IXVEVO.CUE.Unload.Unloader.EventInitializing(OnStatus);
    // Handlers are attached before Initialize so no early event is missed.
    _unloader.Initialize();

    string exportDir = Environment.GetFolderPath( Environment.SpecialFolder.CommonPictures );
    string pathSelected = Options.GetOption( IXVEVO.CUE.Unload.DeviceSelection.CurrentDevice, "UnloadDir0", exportDir );

    // The leading newline moves the caption below the button image.
    _printButton.Text = Environment.NewLine + _printButton.Text;
    _transferButton.Text = Environment.NewLine + _transferButton.Text;
    _snapfishButton.Text = Environment.NewLine + _snapfishButton.Text;

    _subfolderText.Text = Options.GetOption(IXVEVO.CUE.Unload.DeviceSelection.CurrentDevice, "RecentSubdirectory", "");
    _subfolderText.Validating += new CancelEventHandler(OnValidatingSubfolder);
    _subfolderText.TextChanged += new EventHandler(OnSubfolderTextChanged);

    _subfolderSelect.Items.Add(IXVEVO.CUE.Unload.Res.StrDirCurrentDate);
    _subfolderSelect.Items.Add(IXVEVO.CUE.Unload.Res.StrDirMonthTaken);
    _subfolderSelect.Items.Add(IXVEVO.CUE.Unload.Res.StrDirNone);
    _subfolderSelect.Items.Add(IXVEVO.CUE.Unload.Res.StrDirSubfolder);
	// This must come after the four items are added. Setting SelectedIndex raises
	// SubfolderSelectionChanged, which stores "UnloadSubdirectory" and stops the countdown.
	SelectSubfolder();

    _pathSelector.DirectoryChanging += new RecentPath.DirectoryChanged(OnBrowse);
    _groupBoxStatus.Text = string.Format(Res.StrDeviceStatus, _unloader.Device);

    // create the fancy buttons
    _transferHighlight = new ButtonHighlight(_transferButton, Res.ImTransferOff, Res.ImTransferDis, 
      Res.ImTransferDown, Res.ImTransferOver);
    _printHighlight = new ButtonHighlight(_printButton, Res.ImPrintOff, Res.ImPrintDis, 
      Res.ImPrintDown, Res.ImPrintOver );
    _snapfishHighlight = new ButtonHighlight(_snapfishButton, Res.ImSnapFishOff, 
      Res.ImSnapFishDis, Res.ImSnapFishDown, Res.ImSnapFishOver );

    ButtonPanel.SetButtonStyle(_buttonChange);   
    _buttonChange.Height = 23;
    ButtonPanel.ShowHelpButton(true);

    // All actions start disabled until OnInitDone reports files found.
    EnableTransfer(false);
    _autostart = false;

    // Hides the online-upload button when Intent reports it should not be shown. EnableTransfer
    // then keeps the button disabled, because it checks Visible.
    if (!Intent.Instance.ShowSnapfish())
    {
      _snapfishButton.Hide();
      // Without the online-upload button, the two remaining buttons shift left to close the gap.
      _printButton.Left = 180;
      _transferButton.Left = _printButton.Right + 20;
    }

		//Autostart option used for faster benchmarking/profiling
		if (Options.GetOption( IXVEVO.CUE.Unload.DeviceSelection.CurrentDevice, "Autostart", "false" ) == "true" )
		{
			// Autostart only starts the countdown; the transfer itself waits for OnTimerTick.
			_timer.Start();
		}

    // OnError posts this delegate, so it must exist before an error is reported.
    ExitInvoker = new MethodInvoker( OnExit );
  }

  private void OnBrowse()
  {
    // Any change of destination folder cancels a pending autostart countdown.
    StopCountDown();
  }
    
  private void OnSubfolderTextChanged(object sender, EventArgs e)
  {
    Log.Append("StartPanel", "OnSubfolderTextChanged: " + _subfolderText.Text);
    // Checks the typed characters before the text is stored.
    PathPrompt.ValidatePathChars(_subfolderText);
  	// Stored on every keystroke as the recent text. The live "UnloadSubdirectory" value changes
  	// only when validation passes or the selection changes.
  	ZendaLin.Options.SetOption( IXVEVO.CUE.Unload.DeviceSelection.CurrentDevice, "RecentSubdirectory", _subfolderText.Text);
  }

  private void OnValidatingSubfolder(object sender, CancelEventArgs e)
  {
    Log.Append("StartPanel", "OnValidatingSubfolder: " + _subfolderText.Text);
    // Example: root "C:\Pictures" (11 characters) plus "\" plus a 229-character name gives 241
    // characters. That is more than 240, so the name is rejected.
    string path = _pathSelector.GetPath() + @"\" + _subfolderText.Text;
    int max = 255;
    // The full path is the destination root, a backslash, and the subfolder text. Cancelling keeps
    // focus in the box, and the text is cleared so the long name is not saved.
    if (path.Length > 240)
    {
      MessageBox.Show(ZendaLin.Res.StrErrorFolderLength(path, max), ZendaLin.Res.StrErrTitle);
      _subfolderText.Text = "";
      e.Cancel = true;
      return;
    }

    // The subfolder is stored only after the length check passes.
    Options.SetOption(IXVEVO.CUE.Unload.DeviceSelection.CurrentDevice, "UnloadSubdirectory", _subfolderText.Text);
  }        

	/// <summary>
	/// Restores the saved scheme for the current device by index and applies it through the combo's
	/// change event.
	/// </summary>
	private void SelectSubfolder()
	{
		// retireve last saved option
		string text = Options.GetOption(IXVEVO.CUE.Unload.DeviceSelection.CurrentDevice, "SubfolderIndex", "1");
		// The stored index must stay a number that fits the four items, in the order they are
		// added above. Any other value throws here, and the constructor has no catch. The default
		// "1" picks the month-taken scheme.
		int i = System.Int32.Parse(text);
		// The combo raises SelectedIndexChanged only when the index actually changes. In the
		// constructor the index starts at -1, so the handler always runs there. In UpdateSettings
		// an unchanged index does not re-run it.
		_subfolderSelect.SelectedIndex = i;
	}

  /// <summary>
  /// Sets each button's image and Enabled state together, so the image matches whether the button
  /// can be clicked. The online-upload button is enabled only if it is visible.
  /// </summary>
  private void EnableTransfer(bool allow)
  {
    if (allow)
    {
      _printButton.Image = Res.ImPrintOff;
      _transferButton.Image = Res.ImTransferOff;
      _printButton.Enabled = true;
      _transferButton.Enabled = true;

      // don't enable snapfish if we don't have the dll
      if (_snapfishButton.Visible)
      {
        _snapfishButton.Image = Res.ImSnapFishOff;
        _snapfishButton.Enabled = true;
      }
      else
      {
        _snapfishButton.Image = Res.ImSnapFishDis;
        _snapfishButton.Enabled = false;
      }
    }
    else
    {
      _printButton.Image = Res.ImPrintDis;
      _transferButton.Image = Res.ImTransferDis;
      _snapfishButton.Image = Res.ImSnapFishDis;
      _printButton.Enabled = false;
      _transferButton.Enabled = false;
      _snapfishButton.Enabled = false;
    }
  }

  /// <summary>
  /// Shows unloader progress text in the first status line. The alert flag turns it red, disables
  /// the actions and hides the other three count lines. A later message without the alert flag
  /// shows those lines again, but the buttons stay disabled.
  /// </summary>
  private void OnStatus(string message, bool alert)
  {
    Log.Append("ProgressViewPanel", "OnStatus(" + message + ")");
    // The message replaces whatever count text was shown before.
    _toTransfer.Text = message;

    if (alert) // atapi error
    {
      
      _toTransfer.ForeColor = Color.Red;

      // Only disable when enabled, to avoid resetting the button images again.
      if (_transferButton.Enabled)
        EnableTransfer(false);
      _toShare.Hide();
      _toStitch.Hide();
      _toPrint.Hide();
    }
    else
    {
      _toTransfer.ForeColor = Color.Black;
      _toShare.Show();
      _toStitch.Show();
      _toPrint.Show();
    }
  }

  /// <summary>
  /// Runs when the unloader finishes initializing. It either moves straight on to a single transfer
  /// or fills in the counts and enables the buttons.
  /// </summary>
  private void OnInitDone()
  {
    Log.Append("StartPanel", "OnInitDone");

    // Non-interactive runs skip the counts and go straight to a single transfer.
    if (CommandLine.RunNonInteractive)
    {
      Log.Append("StartPanel", "OnInitDone - noninteractive - going right to unload");
      Options.SetOption("unload", "ProgressPanel", "Single");
      // Null arguments run the selection handler directly. This re-stores the subfolder and also
      // stops the countdown.
      SubfolderSelectionChanged(null, null);
      _pathSelector.SaveRecentList();
      ButtonPanel.PushNext();
      return;
    }


    // One file or more enables every visible action button. The label colour is set red only here
    // and is not reset when the count is positive.
    int count = _unloader.FilesFound;
    // Zero files shows red text and leaves every action button disabled.
    if (count == 0)
    {
      _toTransfer.ForeColor = Color.Red;
    }

    EnableTransfer(count > 0);
    // Chooses between two resource formats for the found-file count, depending on the unloader's
    // IsBedrock flag.
    if (_unloader.IsBedrock)
      _toTransfer.Text = Res.StrStartNum2( count );
    else
      _toTransfer.Text = Res.StrStartNum( count );

    // The count variable is reused. A label whose count is zero keeps its designer text.
    count = Intent.Instance.InstantShareCount;
    if (count > 0)
      _toShare.Text = Res.StrStartShare( count );

    count = Intent.Instance.PanoramaCount;
    // The format has no arguments, so only brace escapes in the resource text are affected.
    if (count > 0)
      _toStitch.Text = string.Format(Res.StrStartStitch(count), new object[0]);

    count = Intent.Instance.PrintCount;
    if (count > 0)
      _toPrint.Text = Res.StrStartPrint( count );

		// The countdown finished before the device was ready, so the transfer starts now that init
		// is done.
		if (_autostart)
		{
			// Same hand-off as the transfer button, taken only when the countdown ended before
			// init was done.
			Options.SetOption("unload", "ProgressPanel", "Single");
			SubfolderSelectionChanged(null, null);
			_pathSelector.SaveRecentList();
			ButtonPanel.PushNext();
		}
  }

  /// <summary>
  /// Shows the unloader's error and then closes the application.
  /// </summary>
  private void OnError()
  {
    // don't pop up errors while in settings
    if( !this.Visible )
      return;

    // The message box blocks until dismissed, so the error is logged after the user closes it.
    MessageBox.Show(_unloader.ErrorString, ZendaLin.Res.StrErrTitle);
    Log.Append("StartPanel", "Unload Error: " + _unloader.ErrorString);
    // Exit is queued so it runs after this handler and the message box have returned.
    BeginInvoke(ExitInvoker);
  }

  private void OnExit()
  {
    Log.Append("StartPanel", "OnExit");
    Application.Exit();
  }

  /// <summary>
  /// Launches the settings program without blocking the UI thread. UpdateSettings is queued back to
  /// the UI thread after the program returns.
  /// </summary>
  private void OnSettingsButton(object sender, EventArgs e)
  {
    Log.Append("StartPanel", "OnSettingsButton");

    StopCountDown();
    // The recent-folder list is saved before the settings program runs, so that program sees it.
    _pathSelector.SaveRecentList();

    _settingUpdate = new MethodInvoker(UpdateSettings);
    // A new thread is started on each click. RunSettingsApplication's flag check makes repeat
    // clicks return early.
    _settingsThread = new System.Threading.Thread(new System.Threading.ThreadStart(
      RunSettingsApplication));
    _settingsThread.Start();
  } 

  /// <summary>
  /// Stops the timer and hides the countdown display. It is called from browse, help, settings,
  /// selection changes and the end of the countdown.
  /// </summary>
  private void StopCountDown()
  {
    _timer.Stop();
    ButtonPanel.HideCountDown();
  }

  System.Threading.Thread _settingsThread;

  /// <summary>
  /// Runs on the worker thread. It finds the settings executable, runs it with the current device
  /// as the argument, and then asks the UI thread to reload the options.
  /// </summary>
  private void RunSettingsApplication()
  {
    Log.Append("StartPanel", "RunSettingsApplication");
    // Only one settings program may run at a time; a repeat click while it is open does nothing.
    if (DiaForm._settingsOpen)
    {
      Log.Append("StartPanel", "RunSettingsApplication - settings is already open");
      return;
    }

    try
    {
      // The first choice is an executable in the application's startup folder.
      string strSettingsAppPath = System.Windows.Forms.Application.StartupPath + @"\HpqDIAS.exe";

      if (!System.IO.File.Exists( strSettingsAppPath ))
      {
        // check the options for the settings path
        strSettingsAppPath = Options.GetOption( "unload", "SettingsPath", @"..\..\HpqDiaSettings\bin\CynotroDias.exe" );

        // Keep asking until the user picks an existing file. Only a valid choice is saved, and a
        // null result (cancel) abandons the launch.
        while (!System.IO.File.Exists( strSettingsAppPath ))
        {
          string strSettingsFileName = @"..\..\HpqDiaSettings\bin\CynotroDias.exe";
          string strSettingsDlgTitle = "Select the path for your Settings application";
          strSettingsAppPath = AppLauncher.BrowseForApplication( strSettingsDlgTitle, strSettingsFileName );

          if (strSettingsAppPath == null)
            return;

          if (System.IO.File.Exists( strSettingsAppPath ))
          {
            Options.SetOption( "unload", "SettingsPath", strSettingsAppPath );
            break;
          }
        }

      }

      // The flag is set before the launch and cleared after it, so a second settings request made
      // meanwhile returns early.
      DiaForm._settingsOpen = true;
      // The device name is wrapped in quotes so that it is passed as one argument even if it
      // contains spaces.
      AppLauncher.RunApplication(strSettingsAppPath, "\"" + IXVEVO.CUE.Unload.DeviceSelection.CurrentDevice + "\"" );

      // This runs on the worker thread, so the refresh is marshalled to the UI thread with
      // BeginInvoke. The IsDisposed check avoids invoking on a panel closed while the settings
      // program was running.
      DiaForm._settingsOpen = false;
      // The flag is cleared before the dispose check, so later clicks are not blocked even when
      // the panel is gone.
      if (IsDisposed == false)
        BeginInvoke(_settingUpdate);

    }
    catch (Exception)
    {
      // Any exception during lookup or launch clears the flag, so a later attempt can still run,
      // and the user is shown an error.
      DiaForm._settingsOpen = false;
      MessageBox.Show(Res.StrErrorNoSettingsApp, ZendaLin.Res.StrErrTitle);
    }
  }

  /// <summary>
  /// Runs on the UI thread after the settings program returns. It reloads the destination folder,
  /// subfolder text and scheme that the program may have changed.
  /// </summary>
  private void UpdateSettings()
  {
    Log.Append("StartPanel", "UpdateSettings");
    // make sure we get the latest values from the registry
    Options.Refresh();

    // load the default destination folder registry setting
    string exportDir = Environment.GetFolderPath( Environment.SpecialFolder.CommonPictures );
    string pathSelected = Options.GetOption( IXVEVO.CUE.Unload.DeviceSelection.CurrentDevice, "UnloadDir0", exportDir );  
    // Shows the reloaded folder in the path selector. The fallback is the common pictures folder.
    _pathSelector.SetPath(pathSelected);

    // The subfolder text and scheme are reloaded from the refreshed options after settings closes.
    _subfolderText.Text = Options.GetOption(IXVEVO.CUE.Unload.DeviceSelection.CurrentDevice, "RecentSubdirectory", "");
    // If the stored index equals the current one, no change event fires. The stored subfolder is
    // then not recomputed until the next hand-off calls SubfolderSelectionChanged.
    SelectSubfolder();
  }

  /// <summary>
  /// Opening help cancels a pending autostart countdown.
  /// </summary>
  private void OnHelp()
  {
    StopCountDown();
  }

	/// <summary>
	/// Ends the countdown by either moving on or arming _autostart so that OnInitDone moves on
	/// later.
	/// </summary>
	private void OnTimerTick(object sender, System.EventArgs e)
	{
    Log.Append("StartPanel", "OnTimerTick");
		// The tick fires each second (Interval 1000). Nothing happens until ButtonPanel.CountDown
		// reports the countdown is over.
		if (ButtonPanel.CountDown())
		{
			StopCountDown();

      // if the buttons are enabled, unload
      if (_transferButton.Enabled)
      {
				// Uses the transfer button's enabled state as the sign that init found files.
				Options.SetOption( "unload", "ProgressPanel", "Single");
        SubfolderSelectionChanged(null, null);
        _pathSelector.SaveRecentList();

        ButtonPanel.PushNext();
      }
		  else // stay on this screen until the device is ready
			  _autostart = true;
		}
	}

  /// <summary>
  /// Sends the next panel into copies-gallery mode instead of a single transfer.
  /// </summary>
  private void OnPrintButton(object sender, System.EventArgs e)
  {
    Log.Append("StartPanel", "OnPrintButton");

    Options.SetOption("unload", "ProgressPanel", "CopiesGallery");
    // Calling with null arguments re-stores the current subfolder choice, including today's date,
    // before the next panel reads it.
    SubfolderSelectionChanged(null, null);
    
    _pathSelector.SaveRecentList();
    ButtonPanel.PushNext();
  }

  private void OnSnapfishButton(object sender, System.EventArgs e)
  {
    Log.Append("StartPanel", "OnSnapfishButton");
    // Sets a static Intent flag before moving on. It is not cleared on this panel.
    Intent.SnapfishTransfer = true;
    Options.SetOption("unload", "ProgressPanel", "Single");
    SubfolderSelectionChanged(null, null);
    _pathSelector.SaveRecentList();

    ButtonPanel.PushNext();
  }

  private void OnTransferButton(object sender, System.EventArgs e)
  {
    Log.Append("StartPanel", "OnTransferButton");
    Options.SetOption("unload", "ProgressPanel", "Single");
    SubfolderSelectionChanged(null, null);
    _pathSelector.SaveRecentList();
    ButtonPanel.PushNext();
  }

  /// <summary>
  /// Saves the combo index, works out the subfolder name for the chosen scheme, and stores it as
  /// "UnloadSubdirectory" for the current device.
  /// </summary>
  private void SubfolderSelectionChanged(object sender, EventArgs e)
  {
    StopCountDown();
    // Compares the displayed text with the resource strings, so the branches follow the item text,
    // not the index.
    string subfolder = _subfolderSelect.Text;

    // save to registry for next time
		Options.SetOption(IXVEVO.CUE.Unload.DeviceSelection.CurrentDevice, "SubfolderIndex", _subfolderSelect.SelectedIndex.ToString());

    if (subfolder == IXVEVO.CUE.Unload.Res.StrDirSubfolder)
    {
      _subfolderText.Enabled = true;
      _subfolderText.Visible = true;
      // Moves focus into the text box. Leaving it later triggers OnValidatingSubfolder.
      _subfolderText.Focus();
      _dateDisplay.Visible = false;
      // The custom scheme uses whatever is typed in the text box, which may be empty.
      subfolder = _subfolderText.Text;
    }
    else if (subfolder == IXVEVO.CUE.Unload.Res.StrDirCurrentDate)
    {
      _subfolderText.Visible = false;
      _dateDisplay.Visible = true;
      // The folder name is today's long date in the current culture, so its form and characters
      // vary by locale.
      subfolder = DateTime.Today.ToLongDateString();
      _dateDisplay.Text = subfolder;
    }
    else
    {
      _subfolderText.Visible = false;
      _dateDisplay.Visible = false;
    }

    // For the month-taken and none schemes, the stored value is the item's own display text.
    Options.SetOption(IXVEVO.CUE.Unload.DeviceSelection.CurrentDevice, "UnloadSubdirectory", subfolder);
  }

  /// <summary>
  /// Detaches from the static ButtonPanel event and the singleton unloader. Without this, they
  /// would keep referencing the panel and calling its handlers after disposal.
  /// </summary>
  protected override void Dispose( bool disposing )
  {
    if( disposing )
    {
      ButtonPanel.HelpEvent -= new ButtonPanel.ButtonPushed(OnHelp);
      _unloader.HandleError -= new IXVEVO.CUE.Unload.Unloader.EventOccurred(OnError);
      _unloader.HandleInitDone -= new IXVEVO.CUE.Unload.Unloader.EventOccurred(OnInitDone);
      _unloader.HandleStatus -= new IXVEVO.CUE.Unload.Unloader.EventInitializing(OnStatus);
      if(components != null)
      {
        components.Dispose();
      }
    }
    base.Dispose( disposing );
  }

  #region Component Designer generated code
  /// <summary>
  /// Builds the controls from localized resources. It wires the combo's change event to
  /// SubfolderSelectionChanged, the four buttons' clicks and the timer tick, with the timer
  /// interval set to 1000 ms.
  /// </summary>
  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
    System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StartPanel));
    this._groupBoxSave = new System.Windows.Forms.GroupBox();
    this._pathSelector = new ZendaLin.RecentPath();
    this._subfolderText = new System.Windows.Forms.TextBox();
    this._subfolderSelect = new System.Windows.Forms.ComboBox();
    this._labelSubfolder = new System.Windows.Forms.Label();
    this._buttonChange = new System.Windows.Forms.Button();
    this._dateDisplay = new System.Windows.Forms.Label();
    this._groupBoxStatus = new System.Windows.Forms.GroupBox();
    this._toStitch = new System.Windows.Forms.Label();
    this._toShare = new System.Windows.Forms.Label();
    this._toPrint = new System.Windows.Forms.Label();
    this._toTransfer = new System.Windows.Forms.Label();
    this._timer = new System.Windows.Forms.Timer(this.components);
    this._printButton = new System.Windows.Forms.Button();
    this._transferButton = new System.Windows.Forms.Button();
    this._snapfishButton = new System.Windows.Forms.Button();
    this._groupBoxSave.SuspendLayout();
    this._groupBoxStatus.SuspendLayout();
    this.SuspendLayout();
    // 
    // _groupBoxSave
    // 
    this._groupBoxSave.AccessibleDescription = resources.GetString("_groupBoxSave.AccessibleDescription");
    this._groupBoxSave.AccessibleName = resources.GetString("_groupBoxSave.AccessibleName");
    this._groupBoxSave.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_groupBoxSave.Anchor")));
    this._groupBoxSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_groupBoxSave.BackgroundImage")));
    this._groupBoxSave.Controls.Add(this._pathSelector);
    this._groupBoxSave.Controls.Add(this._subfolderText);
    this._groupBoxSave.Controls.Add(this._subfolderSelect);
    this._groupBoxSave.Controls.Add(this._labelSubfolder);
    this._groupBoxSave.Controls.Add(this._buttonChange);
    this._groupBoxSave.Controls.Add(this._dateDisplay);
    this._groupBoxSave.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_groupBoxSave.Dock")));
    this._groupBoxSave.Enabled = ((bool)(resources.GetObject("_groupBoxSave.Enabled")));
    this._groupBoxSave.Font = ((System.Drawing.Font)(resources.GetObject("_groupBoxSave.Font")));
    this._groupBoxSave.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_groupBoxSave.ImeMode")));
    this._groupBoxSave.Location = ((System.Drawing.Point)(resources.GetObject("_groupBoxSave.Location")));
    this._groupBoxSave.Name = "_groupBoxSave";
    this._groupBoxSave.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_groupBoxSave.RightToLeft")));
    this._groupBoxSave.Size = ((System.Drawing.Size)(resources.GetObject("_groupBoxSave.Size")));
    this._groupBoxSave.TabIndex = ((int)(resources.GetObject("_groupBoxSave.TabIndex")));
    this._groupBoxSave.TabStop = false;
    this._groupBoxSave.Text = resources.GetString("_groupBoxSave.Text");
    this._groupBoxSave.Visible = ((bool)(resources.GetObject("_groupBoxSave.Visible")));
    // 
    // _pathSelector
    // 
    this._pathSelector.AccessibleDescription = resources.GetString("_pathSelector.AccessibleDescription");
    this._pathSelector.AccessibleName = resources.GetString("_pathSelector.AccessibleName");
    this._pathSelector.AllowTyping = false;
    this._pathSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_pathSelector.Anchor")));
    this._pathSelector.AutoScroll = ((bool)(resources.GetObject("_pathSelector.AutoScroll")));
    this._pathSelector.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("_pathSelector.AutoScrollMargin")));
    this._pathSelector.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("_pathSelector.AutoScrollMinSize")));
    this._pathSelector.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_pathSelector.BackgroundImage")));
    this._pathSelector.DefaultPath = null;
    this._pathSelector.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_pathSelector.Dock")));
    this._pathSelector.Enabled = ((bool)(resources.GetObject("_pathSelector.Enabled")));
    this._pathSelector.Font = ((System.Drawing.Font)(resources.GetObject("_pathSelector.Font")));
    this._pathSelector.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_pathSelector.ImeMode")));
    this._pathSelector.IsDir = true;
    this._pathSelector.IsOneVoiceStyle = true;
    this._pathSelector.IsValidated = true;
    this._pathSelector.Location = ((System.Drawing.Point)(resources.GetObject("_pathSelector.Location")));
    this._pathSelector.Name = "_pathSelector";
    this._pathSelector.OptionVariable = "UnloadDir";
    this._pathSelector.Prompt = "Select your directory.";
    this._pathSelector.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_pathSelector.RightToLeft")));
    this._pathSelector.Size = ((System.Drawing.Size)(resources.GetObject("_pathSelector.Size")));
    this._pathSelector.TabIndex = ((int)(resources.GetObject("_pathSelector.TabIndex")));
    this._pathSelector.Visible = ((bool)(resources.GetObject("_pathSelector.Visible")));
    // 
    // _subfolderText
    // 
    this._subfolderText.AccessibleDescription = resources.GetString("_subfolderText.AccessibleDescription");
    this._subfolderText.AccessibleName = resources.GetString("_subfolderText.AccessibleName");
    this._subfolderText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_subfolderText.Anchor")));
    this._subfolderText.AutoSize = ((bool)(resources.GetObject("_subfolderText.AutoSize")));
    this._subfolderText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_subfolderText.BackgroundImage")));
    this._subfolderText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_subfolderText.Dock")));
    this._subfolderText.Enabled = ((bool)(resources.GetObject("_subfolderText.Enabled")));
    this._subfolderText.Font = ((System.Drawing.Font)(resources.GetObject("_subfolderText.Font")));
    this._subfolderText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_subfolderText.ImeMode")));
    this._subfolderText.Location = ((System.Drawing.Point)(resources.GetObject("_subfolderText.Location")));
    this._subfolderText.MaxLength = ((int)(resources.GetObject("_subfolderText.MaxLength")));
    this._subfolderText.Multiline = ((bool)(resources.GetObject("_subfolderText.Multiline")));
    this._subfolderText.Name = "_subfolderText";
    this._subfolderText.PasswordChar = ((char)(resources.GetObject("_subfolderText.PasswordChar")));
    this._subfolderText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_subfolderText.RightToLeft")));
    this._subfolderText.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("_subfolderText.ScrollBars")));
    this._subfolderText.Size = ((System.Drawing.Size)(resources.GetObject("_subfolderText.Size")));
    this._subfolderText.TabIndex = ((int)(resources.GetObject("_subfolderText.TabIndex")));
    this._subfolderText.Text = resources.GetString("_subfolderText.Text");
    this._subfolderText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_subfolderText.TextAlign")));
    this._subfolderText.Visible = ((bool)(resources.GetObject("_subfolderText.Visible")));
    this._subfolderText.WordWrap = ((bool)(resources.GetObject("_subfolderText.WordWrap")));
    // 
    // _subfolderSelect
    // 
    this._subfolderSelect.AccessibleDescription = resources.GetString("_subfolderSelect.AccessibleDescription");
    this._subfolderSelect.AccessibleName = resources.GetString("_subfolderSelect.AccessibleName");
    this._subfolderSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_subfolderSelect.Anchor")));
    this._subfolderSelect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_subfolderSelect.BackgroundImage")));
    this._subfolderSelect.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_subfolderSelect.Dock")));
    this._subfolderSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this._subfolderSelect.Enabled = ((bool)(resources.GetObject("_subfolderSelect.Enabled")));
    this._subfolderSelect.Font = ((System.Drawing.Font)(resources.GetObject("_subfolderSelect.Font")));
    this._subfolderSelect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_subfolderSelect.ImeMode")));
    this._subfolderSelect.IntegralHeight = ((bool)(resources.GetObject("_subfolderSelect.IntegralHeight")));
    this._subfolderSelect.ItemHeight = ((int)(resources.GetObject("_subfolderSelect.ItemHeight")));
    this._subfolderSelect.Location = ((System.Drawing.Point)(resources.GetObject("_subfolderSelect.Location")));
    this._subfolderSelect.MaxDropDownItems = ((int)(resources.GetObject("_subfolderSelect.MaxDropDownItems")));
    this._subfolderSelect.MaxLength = ((int)(resources.GetObject("_subfolderSelect.MaxLength")));
    this._subfolderSelect.Name = "_subfolderSelect";
    this._subfolderSelect.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_subfolderSelect.RightToLeft")));
    this._subfolderSelect.Size = ((System.Drawing.Size)(resources.GetObject("_subfolderSelect.Size")));
    this._subfolderSelect.TabIndex = ((int)(resources.GetObject("_subfolderSelect.TabIndex")));
    this._subfolderSelect.Text = resources.GetString("_subfolderSelect.Text");
    this._subfolderSelect.Visible = ((bool)(resources.GetObject("_subfolderSelect.Visible")));
    this._subfolderSelect.SelectedIndexChanged += new System.EventHandler(this.SubfolderSelectionChanged);
    // 
    // _labelSubfolder
    // 
    this._labelSubfolder.AccessibleDescription = resources.GetString("_labelSubfolder.AccessibleDescription");
    this._labelSubfolder.AccessibleName = resources.GetString("_labelSubfolder.AccessibleName");
    this._labelSubfolder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_labelSubfolder.Anchor")));
    this._labelSubfolder.AutoSize = ((bool)(resources.GetObject("_labelSubfolder.AutoSize")));
    this._labelSubfolder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_labelSubfolder.Dock")));
    this._labelSubfolder.Enabled = ((bool)(resources.GetObject("_labelSubfolder.Enabled")));
    this._labelSubfolder.Font = ((System.Drawing.Font)(resources.GetObject("_labelSubfolder.Font")));
    this._labelSubfolder.Image = ((System.Drawing.Image)(resources.GetObject("_labelSubfolder.Image")));
    this._labelSubfolder.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_labelSubfolder.ImageAlign")));
    this._labelSubfolder.ImageIndex = ((int)(resources.GetObject("_labelSubfolder.ImageIndex")));
    this._labelSubfolder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_labelSubfolder.ImeMode")));
    this._labelSubfolder.Location = ((System.Drawing.Point)(resources.GetObject("_labelSubfolder.Location")));
    this._labelSubfolder.Name = "_labelSubfolder";
    this._labelSubfolder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_labelSubfolder.RightToLeft")));
    this._labelSubfolder.Size = ((System.Drawing.Size)(resources.GetObject("_labelSubfolder.Size")));
    this._labelSubfolder.TabIndex = ((int)(resources.GetObject("_labelSubfolder.TabIndex")));
    this._labelSubfolder.Text = resources.GetString("_labelSubfolder.Text");
    this._labelSubfolder.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_labelSubfolder.TextAlign")));
    this._labelSubfolder.Visible = ((bool)(resources.GetObject("_labelSubfolder.Visible")));
    // 
    // _buttonChange
    // 
    this._buttonChange.AccessibleDescription = resources.GetString("_buttonChange.AccessibleDescription");
    this._buttonChange.AccessibleName = resources.GetString("_buttonChange.AccessibleName");
    this._buttonChange.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_buttonChange.Anchor")));
    this._buttonChange.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
    this._buttonChange.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_buttonChange.BackgroundImage")));
    this._buttonChange.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_buttonChange.Dock")));
    this._buttonChange.Enabled = ((bool)(resources.GetObject("_buttonChange.Enabled")));
    this._buttonChange.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_buttonChange.FlatStyle")));
    this._buttonChange.Font = ((System.Drawing.Font)(resources.GetObject("_buttonChange.Font")));
    this._buttonChange.Image = ((System.Drawing.Image)(resources.GetObject("_buttonChange.Image")));
    this._buttonChange.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_buttonChange.ImageAlign")));
    this._buttonChange.ImageIndex = ((int)(resources.GetObject("_buttonChange.ImageIndex")));
    this._buttonChange.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_buttonChange.ImeMode")));
    this._buttonChange.Location = ((System.Drawing.Point)(resources.GetObject("_buttonChange.Location")));
    this._buttonChange.Name = "_buttonChange";
    this._buttonChange.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_buttonChange.RightToLeft")));
    this._buttonChange.Size = ((System.Drawing.Size)(resources.GetObject("_buttonChange.Size")));
    this._buttonChange.TabIndex = ((int)(resources.GetObject("_buttonChange.TabIndex")));
    this._buttonChange.Text = resources.GetString("_buttonChange.Text");
    this._buttonChange.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_buttonChange.TextAlign")));
    this._buttonChange.Visible = ((bool)(resources.GetObject("_buttonChange.Visible")));
    this._buttonChange.Click += new System.EventHandler(this.OnSettingsButton);
    // 
    // _dateDisplay
    // 
    this._dateDisplay.AccessibleDescription = resources.GetString("_dateDisplay.AccessibleDescription");
    this._dateDisplay.AccessibleName = resources.GetString("_dateDisplay.AccessibleName");
    this._dateDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_dateDisplay.Anchor")));
    this._dateDisplay.AutoSize = ((bool)(resources.GetObject("_dateDisplay.AutoSize")));
    this._dateDisplay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_dateDisplay.Dock")));
    this._dateDisplay.Enabled = ((bool)(resources.GetObject("_dateDisplay.Enabled")));
    this._dateDisplay.Font = ((System.Drawing.Font)(resources.GetObject("_dateDisplay.Font")));
    this._dateDisplay.Image = ((System.Drawing.Image)(resources.GetObject("_dateDisplay.Image")));
    this._dateDisplay.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_dateDisplay.ImageAlign")));
    this._dateDisplay.ImageIndex = ((int)(resources.GetObject("_dateDisplay.ImageIndex")));
    this._dateDisplay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_dateDisplay.ImeMode")));
    this._dateDisplay.Location = ((System.Drawing.Point)(resources.GetObject("_dateDisplay.Location")));
    this._dateDisplay.Name = "_dateDisplay";
    this._dateDisplay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_dateDisplay.RightToLeft")));
    this._dateDisplay.Size = ((System.Drawing.Size)(resources.GetObject("_dateDisplay.Size")));
    this._dateDisplay.TabIndex = ((int)(resources.GetObject("_dateDisplay.TabIndex")));
    this._dateDisplay.Text = resources.GetString("_dateDisplay.Text");
    this._dateDisplay.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_dateDisplay.TextAlign")));
    this._dateDisplay.Visible = ((bool)(resources.GetObject("_dateDisplay.Visible")));
    // 
    // _groupBoxStatus
    // 
    this._groupBoxStatus.AccessibleDescription = resources.GetString("_groupBoxStatus.AccessibleDescription");
    this._groupBoxStatus.AccessibleName = resources.GetString("_groupBoxStatus.AccessibleName");
    this._groupBoxStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_groupBoxStatus.Anchor")));
    this._groupBoxStatus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_groupBoxStatus.BackgroundImage")));
    this._groupBoxStatus.Controls.Add(this._toStitch);
    this._groupBoxStatus.Controls.Add(this._toShare);
    this._groupBoxStatus.Controls.Add(this._toPrint);
    this._groupBoxStatus.Controls.Add(this._toTransfer);
    this._groupBoxStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_groupBoxStatus.Dock")));
    this._groupBoxStatus.Enabled = ((bool)(resources.GetObject("_groupBoxStatus.Enabled")));
    this._groupBoxStatus.Font = ((System.Drawing.Font)(resources.GetObject("_groupBoxStatus.Font")));
    this._groupBoxStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_groupBoxStatus.ImeMode")));
    this._groupBoxStatus.Location = ((System.Drawing.Point)(resources.GetObject("_groupBoxStatus.Location")));
    this._groupBoxStatus.Name = "_groupBoxStatus";
    this._groupBoxStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_groupBoxStatus.RightToLeft")));
    this._groupBoxStatus.Size = ((System.Drawing.Size)(resources.GetObject("_groupBoxStatus.Size")));
    this._groupBoxStatus.TabIndex = ((int)(resources.GetObject("_groupBoxStatus.TabIndex")));
    this._groupBoxStatus.TabStop = false;
    this._groupBoxStatus.Text = resources.GetString("_groupBoxStatus.Text");
    this._groupBoxStatus.Visible = ((bool)(resources.GetObject("_groupBoxStatus.Visible")));
    // 
    // _toStitch
    // 
    this._toStitch.AccessibleDescription = resources.GetString("_toStitch.AccessibleDescription");
    this._toStitch.AccessibleName = resources.GetString("_toStitch.AccessibleName");
    this._toStitch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_toStitch.Anchor")));
    this._toStitch.AutoSize = ((bool)(resources.GetObject("_toStitch.AutoSize")));
    this._toStitch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_toStitch.Dock")));
    this._toStitch.Enabled = ((bool)(resources.GetObject("_toStitch.Enabled")));
    this._toStitch.Font = ((System.Drawing.Font)(resources.GetObject("_toStitch.Font")));
    this._toStitch.Image = ((System.Drawing.Image)(resources.GetObject("_toStitch.Image")));
    this._toStitch.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_toStitch.ImageAlign")));
    this._toStitch.ImageIndex = ((int)(resources.GetObject("_toStitch.ImageIndex")));
    this._toStitch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_toStitch.ImeMode")));
    this._toStitch.Location = ((System.Drawing.Point)(resources.GetObject("_toStitch.Location")));
    this._toStitch.Name = "_toStitch";
    this._toStitch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_toStitch.RightToLeft")));
    this._toStitch.Size = ((System.Drawing.Size)(resources.GetObject("_toStitch.Size")));
    this._toStitch.TabIndex = ((int)(resources.GetObject("_toStitch.TabIndex")));
    this._toStitch.Text = resources.GetString("_toStitch.Text");
    this._toStitch.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_toStitch.TextAlign")));
    this._toStitch.Visible = ((bool)(resources.GetObject("_toStitch.Visible")));
    // 
    // _toShare
    // 
    this._toShare.AccessibleDescription = resources.GetString("_toShare.AccessibleDescription");
    this._toShare.AccessibleName = resources.GetString("_toShare.AccessibleName");
    this._toShare.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_toShare.Anchor")));
    this._toShare.AutoSize = ((bool)(resources.GetObject("_toShare.AutoSize")));
    this._toShare.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_toShare.Dock")));
    this._toShare.Enabled = ((bool)(resources.GetObject("_toShare.Enabled")));
    this._toShare.Font = ((System.Drawing.Font)(resources.GetObject("_toShare.Font")));
    this._toShare.Image = ((System.Drawing.Image)(resources.GetObject("_toShare.Image")));
    this._toShare.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_toShare.ImageAlign")));
    this._toShare.ImageIndex = ((int)(resources.GetObject("_toShare.ImageIndex")));
    this._toShare.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_toShare.ImeMode")));
    this._toShare.Location = ((System.Drawing.Point)(resources.GetObject("_toShare.Location")));
    this._toShare.Name = "_toShare";
    this._toShare.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_toShare.RightToLeft")));
    this._toShare.Size = ((System.Drawing.Size)(resources.GetObject("_toShare.Size")));
    this._toShare.TabIndex = ((int)(resources.GetObject("_toShare.TabIndex")));
    this._toShare.Text = resources.GetString("_toShare.Text");
    this._toShare.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_toShare.TextAlign")));
    this._toShare.Visible = ((bool)(resources.GetObject("_toShare.Visible")));
    // 
    // _toPrint
    // 
    this._toPrint.AccessibleDescription = resources.GetString("_toPrint.AccessibleDescription");
    this._toPrint.AccessibleName = resources.GetString("_toPrint.AccessibleName");
    this._toPrint.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_toPrint.Anchor")));
    this._toPrint.AutoSize = ((bool)(resources.GetObject("_toPrint.AutoSize")));
    this._toPrint.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_toPrint.Dock")));
    this._toPrint.Enabled = ((bool)(resources.GetObject("_toPrint.Enabled")));
    this._toPrint.Font = ((System.Drawing.Font)(resources.GetObject("_toPrint.Font")));
    this._toPrint.Image = ((System.Drawing.Image)(resources.GetObject("_toPrint.Image")));
    this._toPrint.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_toPrint.ImageAlign")));
    this._toPrint.ImageIndex = ((int)(resources.GetObject("_toPrint.ImageIndex")));
    this._toPrint.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_toPrint.ImeMode")));
    this._toPrint.Location = ((System.Drawing.Point)(resources.GetObject("_toPrint.Location")));
    this._toPrint.Name = "_toPrint";
    this._toPrint.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_toPrint.RightToLeft")));
    this._toPrint.Size = ((System.Drawing.Size)(resources.GetObject("_toPrint.Size")));
    this._toPrint.TabIndex = ((int)(resources.GetObject("_toPrint.TabIndex")));
    this._toPrint.Text = resources.GetString("_toPrint.Text");
    this._toPrint.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_toPrint.TextAlign")));
    this._toPrint.Visible = ((bool)(resources.GetObject("_toPrint.Visible")));
    // 
    // _toTransfer
    // 
    this._toTransfer.AccessibleDescription = resources.GetString("_toTransfer.AccessibleDescription");
    this._toTransfer.AccessibleName = resources.GetString("_toTransfer.AccessibleName");
    this._toTransfer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_toTransfer.Anchor")));
    this._toTransfer.AutoSize = ((bool)(resources.GetObject("_toTransfer.AutoSize")));
    this._toTransfer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_toTransfer.Dock")));
    this._toTransfer.Enabled = ((bool)(resources.GetObject("_toTransfer.Enabled")));
    this._toTransfer.Font = ((System.Drawing.Font)(resources.GetObject("_toTransfer.Font")));
    this._toTransfer.Image = ((System.Drawing.Image)(resources.GetObject("_toTransfer.Image")));
    this._toTransfer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_toTransfer.ImageAlign")));
    this._toTransfer.ImageIndex = ((int)(resources.GetObject("_toTransfer.ImageIndex")));
    this._toTransfer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_toTransfer.ImeMode")));
    this._toTransfer.Location = ((System.Drawing.Point)(resources.GetObject("_toTransfer.Location")));
    this._toTransfer.Name = "_toTransfer";
    this._toTransfer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_toTransfer.RightToLeft")));
    this._toTransfer.Size = ((System.Drawing.Size)(resources.GetObject("_toTransfer.Size")));
    this._toTransfer.TabIndex = ((int)(resources.GetObject("_toTransfer.TabIndex")));
    this._toTransfer.Text = resources.GetString("_toTransfer.Text");
    this._toTransfer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_toTransfer.TextAlign")));
    this._toTransfer.Visible = ((bool)(resources.GetObject("_toTransfer.Visible")));
    // 
    // _timer
    // 
    this._timer.Interval = 1000;
    this._timer.Tick += new System.EventHandler(this.OnTimerTick);
    // 
    // _printButton
    // 
    this._printButton.AccessibleDescription = resources.GetString("_printButton.AccessibleDescription");
    this._printButton.AccessibleName = resources.GetString("_printButton.AccessibleName");
    this._printButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_printButton.Anchor")));
    this._printButton.BackColor = System.Drawing.SystemColors.Window;
    this._printButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_printButton.BackgroundImage")));
    this._printButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_printButton.Dock")));
    this._printButton.Enabled = ((bool)(resources.GetObject("_printButton.Enabled")));
    this._printButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_printButton.FlatStyle")));
    this._printButton.Font = ((System.Drawing.Font)(resources.GetObject("_printButton.Font")));
    this._printButton.ForeColor = System.Drawing.SystemColors.Window;
    this._printButton.Image = ((System.Drawing.Image)(resources.GetObject("_printButton.Image")));
    this._printButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_printButton.ImageAlign")));
    this._printButton.ImageIndex = ((int)(resources.GetObject("_printButton.ImageIndex")));
    this._printButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_printButton.ImeMode")));
    this._printButton.Location = ((System.Drawing.Point)(resources.GetObject("_printButton.Location")));
    this._printButton.Name = "_printButton";
    this._printButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_printButton.RightToLeft")));
    this._printButton.Size = ((System.Drawing.Size)(resources.GetObject("_printButton.Size")));
    this._printButton.TabIndex = ((int)(resources.GetObject("_printButton.TabIndex")));
    this._printButton.Text = resources.GetString("_printButton.Text");
    this._printButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_printButton.TextAlign")));
    this._printButton.Visible = ((bool)(resources.GetObject("_printButton.Visible")));
    this._printButton.Click += new System.EventHandler(this.OnPrintButton);
    // 
    // _transferButton
    // 
    this._transferButton.AccessibleDescription = resources.GetString("_transferButton.AccessibleDescription");
    this._transferButton.AccessibleName = resources.GetString("_transferButton.AccessibleName");
    this._transferButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_transferButton.Anchor")));
    this._transferButton.BackColor = System.Drawing.SystemColors.Window;
    this._transferButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_transferButton.BackgroundImage")));
    this._transferButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_transferButton.Dock")));
    this._transferButton.Enabled = ((bool)(resources.GetObject("_transferButton.Enabled")));
    this._transferButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_transferButton.FlatStyle")));
    this._transferButton.Font = ((System.Drawing.Font)(resources.GetObject("_transferButton.Font")));
    this._transferButton.ForeColor = System.Drawing.SystemColors.Window;
    this._transferButton.Image = ((System.Drawing.Image)(resources.GetObject("_transferButton.Image")));
    this._transferButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_transferButton.ImageAlign")));
    this._transferButton.ImageIndex = ((int)(resources.GetObject("_transferButton.ImageIndex")));
    this._transferButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_transferButton.ImeMode")));
    this._transferButton.Location = ((System.Drawing.Point)(resources.GetObject("_transferButton.Location")));
    this._transferButton.Name = "_transferButton";
    this._transferButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_transferButton.RightToLeft")));
    this._transferButton.Size = ((System.Drawing.Size)(resources.GetObject("_transferButton.Size")));
    this._transferButton.TabIndex = ((int)(resources.GetObject("_transferButton.TabIndex")));
    this._transferButton.Text = resources.GetString("_transferButton.Text");
    this._transferButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_transferButton.TextAlign")));
    this._transferButton.Visible = ((bool)(resources.GetObject("_transferButton.Visible")));
    this._transferButton.Click += new System.EventHandler(this.OnTransferButton);
    // 
    // _snapfishButton
    // 
    this._snapfishButton.AccessibleDescription = resources.GetString("_snapfishButton.AccessibleDescription");
    this._snapfishButton.AccessibleName = resources.GetString("_snapfishButton.AccessibleName");
    this._snapfishButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_snapfishButton.Anchor")));
    this._snapfishButton.BackColor = System.Drawing.SystemColors.Window;
    this._snapfishButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_snapfishButton.BackgroundImage")));
    this._snapfishButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_snapfishButton.Dock")));
    this._snapfishButton.Enabled = ((bool)(resources.GetObject("_snapfishButton.Enabled")));
    this._snapfishButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_snapfishButton.FlatStyle")));
    this._snapfishButton.Font = ((System.Drawing.Font)(resources.GetObject("_snapfishButton.Font")));
    this._snapfishButton.ForeColor = System.Drawing.SystemColors.Window;
    this._snapfishButton.Image = ((System.Drawing.Image)(resources.GetObject("_snapfishButton.Image")));
    this._snapfishButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_snapfishButton.ImageAlign")));
    this._snapfishButton.ImageIndex = ((int)(resources.GetObject("_snapfishButton.ImageIndex")));
    this._snapfishButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_snapfishButton.ImeMode")));
    this._snapfishButton.Location = ((System.Drawing.Point)(resources.GetObject("_snapfishButton.Location")));
    this._snapfishButton.Name = "_snapfishButton";
    this._snapfishButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_snapfishButton.RightToLeft")));
    this._snapfishButton.Size = ((System.Drawing.Size)(resources.GetObject("_snapfishButton.Size")));
    this._snapfishButton.TabIndex = ((int)(resources.GetObject("_snapfishButton.TabIndex")));
    this._snapfishButton.Text = resources.GetString("_snapfishButton.Text");
    this._snapfishButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_snapfishButton.TextAlign")));
    this._snapfishButton.Visible = ((bool)(resources.GetObject("_snapfishButton.Visible")));
    this._snapfishButton.Click += new System.EventHandler(this.OnSnapfishButton);
    // 
    // StartPanel
    // 
    this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
    this.AccessibleName = resources.GetString("$this.AccessibleName");
    this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
    this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
    this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
    this.BackColor = System.Drawing.SystemColors.Window;
    this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
    this.Controls.Add(this._snapfishButton);
    this.Controls.Add(this._transferButton);
    this.Controls.Add(this._printButton);
    this.Controls.Add(this._groupBoxStatus);
    this.Controls.Add(this._groupBoxSave);
    this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
    this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
    this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
    this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
    this.Name = "StartPanel";
    this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
    this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
    this._groupBoxSave.ResumeLayout(false);
    this._groupBoxStatus.ResumeLayout(false);
    this.ResumeLayout(false);

  }
  #endregion



	}
}
