/*
 * Collects camera unload settings for one device: a rename base name and start counter, a
 * destination subfolder choice, and a recent directory list. The constructor builds the controls,
 * records the control as the static instance, and loads stored options keyed by
 * DiaSettingsForm._deviceID. Event handlers keep enabled and visible states and the sample file
 * name in step with the inputs, and track the subfolder name in _customSubfolderText. SaveSettings
 * writes that name back with the other values, and RevertSettings undoes the option writes made
 * while the name was being typed.
 */
namespace IXVEVO.CUE.DIASettings
{
	using IXVEVO.CUE.Unload;
	using ZendaLin;
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	///	A user control that collects the parameters for the Camera Unload.
	/// </summary>
	public class SettingsPanel3 : System.Windows.Forms.UserControl
	{
        #region Interface
        /// <summary>
        /// Holds the most recently constructed panel; Instance throws until a constructor has run.
        /// </summary>
        private static SettingsPanel3 _instance;
        public static SettingsPanel3 Instance
        {
            get
            {
                if (_instance == null)
                {
                    throw new Exception("SettingsPanel3.Instance: must create an instance first");
                }
                return _instance;
            }
        }

        /// <summary>
        /// The RecentSubdirectory value as read at load, kept so RevertSettings can restore it.
        /// </summary>
        private string _subfolderText;
        /// <summary>
        /// The subfolder name to save, set from the typed name or from the date string; while it is
        /// empty, SaveSettings leaves UnloadSubdirectory unchanged.
        /// </summary>
        private string _customSubfolderText = "";

        #endregion

        #region Controls and component variables

        private System.Windows.Forms.NumericUpDown _renameCounter;
		private System.Windows.Forms.Label _startingAtLabel;
		private System.Windows.Forms.TextBox _newNameField;
        private ComboBox _subFolder;
		private System.Windows.Forms.Label _subfolderLabel;
		private System.Windows.Forms.Label _saveToLabel;
		private System.Windows.Forms.CheckBox _renameCheckBox;
        private System.Windows.Forms.Label _sampleLabel;
        private TextBox _subfolderName;
        private Label _dateLabel;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private RecentPath recentPath1;
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public SettingsPanel3()
		{
            InitializeComponent();
            _instance = this;
            _renameCounter.Validating += new CancelEventHandler(OnRenameCountValidating);
			// Must follow InitializeComponent, because it reads and sets the controls created
			// there.
			RecallSettings();
		}
        #endregion

        #region Settings management
        public void RevertSettings()
        {
            // Typing in the name box writes RecentSubdirectory on every change, so this puts back
            // the value from load time.
            Options.SetOption(DiaSettingsForm._deviceID, "RecentSubdirectory", _subfolderText);
        }

        private void RecallSettings()
		{
            // SubfolderIndex is stored as a position, so this order fixes its meaning: 0 current
            // date, 1 month taken, 2 none, 3 custom subfolder; the default "1" selects month
            // taken.
            _subFolder.Items.Add(Res.StrDirCurrentDate);
            _subFolder.Items.Add(Res.StrDirMonthTaken);
            _subFolder.Items.Add(Res.StrDirNone);
            _subFolder.Items.Add(Res.StrDirSubfolder);
            // A stored value that is not a number makes int.Parse throw, and an index outside -1
            // to 3 makes the SelectedIndex setter throw.
            int selectedIndex = int.Parse(Options.GetOption(DiaSettingsForm._deviceID, "SubfolderIndex", "1"));
            _subfolderText = Options.GetOption(DiaSettingsForm._deviceID, "RecentSubdirectory", "");
            // Setting Text raises OnSubfolderTextChanged, which writes RecentSubdirectory back and
            // copies the name into _customSubfolderText; the choice, selected after it, then sets
            // the date string there for the current-date choice.
            _subfolderName.Text = _subfolderText;
            _subFolder.SelectedIndex = selectedIndex;

            _newNameField.Text = Options.GetOption(DiaSettingsForm._deviceID, "RenameBase", "");
            // The stored counter must lie within the control's range of 0 to 999, or setting Value
            // throws.
            _renameCounter.Value = int.Parse(Options.GetOption(DiaSettingsForm._deviceID, "RenameCounter", "0"));

            UI.LoadCheck("Rename", _renameCheckBox, false);
            // Called directly because CheckedChanged does not fire when the loaded state equals
            // the current one, and the enabled states and sample still need applying.
            rename_CheckedChanged(null, null);
		}

        public void SaveSettings()
        {
            recentPath1.SaveRecentList();
            Options.SetOption(DiaSettingsForm._deviceID, "SubfolderIndex", _subFolder.SelectedIndex.ToString());
            if (_customSubfolderText.Length > 0)
            {
                // only save if something is set
                Options.SetOption(DiaSettingsForm._deviceID, "UnloadSubdirectory", _customSubfolderText);
            }
            Options.SetOption(DiaSettingsForm._deviceID, "RenameCounter", _renameCounter.Value.ToString());
            Options.SetOption(DiaSettingsForm._deviceID, "RenameBase", _newNameField.Text);
            UI.SaveCheck("Rename", _renameCheckBox);
            // Runs after the options are written, so it only refreshes the controls and
            // _customSubfolderText; it does not change what was saved.
            subFolder_SelectedIndexChanged(null, null);
        }
        #endregion

        #region Event handlers

        private void rename_CheckedChanged(object sender, EventArgs e)
        {
            bool enable = _renameCheckBox.Checked;
            _newNameField.Enabled = enable;
            _startingAtLabel.Enabled = enable;
            _sampleLabel.Visible = enable;
            _renameCounter.Enabled = enable;
            OnRenameTextChanged(null, null);
        }

        private void OnRenameTextChanged(object sender, EventArgs e)
        {
            PathPrompt.ValidatePathChars(_newNameField);
            // The format gets the base name as argument 0 and the counter as argument 1.
            _sampleLabel.Text = string.Format(Res.StrExampleFile, _newNameField.Text, _renameCounter.Value);
        }

        private void OnRenameCounterChanged(object sender, System.EventArgs e)
        {
            _renameCounter.Validate();
            OnRenameTextChanged(null, null);
        }

        private void subFolder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compares the displayed text rather than the index, so it depends on the item strings
            // matching these resources.
            if (_subFolder.Text == Res.StrDirSubfolder)
            {
                _subfolderName.Enabled = true;
                _subfolderName.Visible = true;
                _customSubfolderText = _subfolderName.Text;
                _dateLabel.Visible = false;
            }
            else if (_subFolder.Text == Res.StrDirCurrentDate)
            {
                _dateLabel.Visible = true;
                _subfolderName.Visible = false;
                // Uses today's date in the current culture's long format, so the saved name
                // reflects the day this choice was last applied.
                _dateLabel.Text = DateTime.Today.ToLongDateString();
                _customSubfolderText = _dateLabel.Text;
            }
            else
            {
                // _customSubfolderText keeps its previous value here.
                _subfolderName.Visible = false;
                _subfolderName.Enabled = false;
                _dateLabel.Visible = false;
            }
        }

        private void OnSubfolderTextChanged(object sender, EventArgs e)
        {
            PathPrompt.ValidatePathChars(_subfolderName);
            Options.SetOption(DiaSettingsForm._deviceID, "RecentSubdirectory", _subfolderName.Text);
            _customSubfolderText = _subfolderName.Text;
        }

        private void OnRenameCountValidating(object sender, CancelEventArgs e)
        {
            try
            {
                // A whole value such as 5 parses, but a fractional Value such as 5.5 gives "5.5",
                // which int.Parse rejects, and the counter is reset to 1.
                int.Parse(_renameCounter.Value.ToString());
            }
            catch (Exception)
            {
                _renameCounter.Value = 1;
            }
        }
        #endregion

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
        #endregion

        #region Designer interface
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsPanel3));
            this._renameCounter = new System.Windows.Forms.NumericUpDown();
            this._startingAtLabel = new System.Windows.Forms.Label();
            this._newNameField = new System.Windows.Forms.TextBox();
            this._subFolder = new System.Windows.Forms.ComboBox();
            this._subfolderLabel = new System.Windows.Forms.Label();
            this._saveToLabel = new System.Windows.Forms.Label();
            this._renameCheckBox = new System.Windows.Forms.CheckBox();
            this._sampleLabel = new System.Windows.Forms.Label();
            this._subfolderName = new System.Windows.Forms.TextBox();
            this._dateLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.recentPath1 = new ZendaLin.RecentPath();
            ((System.ComponentModel.ISupportInitialize)(this._renameCounter)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _renameCounter
            // 
            resources.ApplyResources(this._renameCounter, "_renameCounter");
            this._renameCounter.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this._renameCounter.Name = "_renameCounter";
            this._renameCounter.ValueChanged += new System.EventHandler(this.OnRenameCounterChanged);
            // 
            // _startingAtLabel
            // 
            resources.ApplyResources(this._startingAtLabel, "_startingAtLabel");
            this._startingAtLabel.Name = "_startingAtLabel";
            // 
            // _newNameField
            // 
            resources.ApplyResources(this._newNameField, "_newNameField");
            this._newNameField.Name = "_newNameField";
            this._newNameField.TextChanged += new System.EventHandler(this.OnRenameTextChanged);
            // 
            // _subFolder
            // 
            resources.ApplyResources(this._subFolder, "_subFolder");
            this._subFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._subFolder.Name = "_subFolder";
            this._subFolder.SelectedIndexChanged += new System.EventHandler(this.subFolder_SelectedIndexChanged);
            // 
            // _subfolderLabel
            // 
            resources.ApplyResources(this._subfolderLabel, "_subfolderLabel");
            this._subfolderLabel.Name = "_subfolderLabel";
            // 
            // _saveToLabel
            // 
            resources.ApplyResources(this._saveToLabel, "_saveToLabel");
            this._saveToLabel.Name = "_saveToLabel";
            // 
            // _renameCheckBox
            // 
            resources.ApplyResources(this._renameCheckBox, "_renameCheckBox");
            this._renameCheckBox.Name = "_renameCheckBox";
            this._renameCheckBox.CheckedChanged += new System.EventHandler(this.rename_CheckedChanged);
            // 
            // _sampleLabel
            // 
            resources.ApplyResources(this._sampleLabel, "_sampleLabel");
            this._sampleLabel.Name = "_sampleLabel";
            // 
            // _subfolderName
            // 
            resources.ApplyResources(this._subfolderName, "_subfolderName");
            this._subfolderName.Name = "_subfolderName";
            this._subfolderName.TextChanged += new System.EventHandler(this.OnSubfolderTextChanged);
            // 
            // _dateLabel
            // 
            resources.ApplyResources(this._dateLabel, "_dateLabel");
            this._dateLabel.Name = "_dateLabel";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._renameCheckBox);
            this.groupBox1.Controls.Add(this._startingAtLabel);
            this.groupBox1.Controls.Add(this._renameCounter);
            this.groupBox1.Controls.Add(this._newNameField);
            this.groupBox1.Controls.Add(this._sampleLabel);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.recentPath1);
            this.groupBox2.Controls.Add(this._saveToLabel);
            this.groupBox2.Controls.Add(this._subfolderLabel);
            this.groupBox2.Controls.Add(this._subFolder);
            this.groupBox2.Controls.Add(this._subfolderName);
            this.groupBox2.Controls.Add(this._dateLabel);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // recentPath1
            // 
            this.recentPath1.AllowTyping = false;
            resources.ApplyResources(this.recentPath1, "recentPath1");
            this.recentPath1.DefaultPath = null;
            this.recentPath1.IsDir = true;
            this.recentPath1.IsOneVoiceStyle = true;
            this.recentPath1.IsValidated = true;
            this.recentPath1.Name = "recentPath1";
            this.recentPath1.OptionVariable = "UnloadDir";
            this.recentPath1.Prompt = "Select your directory.";
            // 
            // SettingsPanel3
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "SettingsPanel3";
            ((System.ComponentModel.ISupportInitialize)(this._renameCounter)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
