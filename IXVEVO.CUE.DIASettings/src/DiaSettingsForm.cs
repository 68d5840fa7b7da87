/*
 * Runs the settings program for one device. Main takes the device ID from the first argument, or
 * keeps "unload", and stores it as unload/UnloadDevice before the form is built. It then shows
 * SettingsPanel3 until OK saves the panel's settings or Cancel reverts them; either button then
 * closes the window, which ends Application.Run.
 */
using System;
using System.Windows.Forms;
using ZendaLin;

namespace IXVEVO.CUE.DIASettings
{
    /// <summary>
    /// The settings program's window: one device's SettingsPanel3 with OK and Cancel. The wizard
    /// starts it with the device ID as its argument.
    /// </summary>
    public class DiaSettingsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The device whose option section every setting is read from and written to.
        /// </summary>
        public static string _deviceID = "unload";

        private SettingsPanel3 _settingsPanel;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.ComponentModel.Container components = null;

        [STAThread]
        public static void Main(string[] args)
        {
            // Only the first argument is read, and any others are ignored.
            if (args.Length > 0)
                _deviceID = args[0];
            Log.Append("DiaSettingsForm", "Main: device = " + _deviceID);
            // RecentPath reads this before it loads the folder list, so the list comes from
            // (and is saved to) this device's section, where the wizard reads UnloadDir0.
            Options.SetOption("unload", "UnloadDevice", _deviceID);
            Application.Run(new DiaSettingsForm());
        }

        public DiaSettingsForm()
        {
            InitializeComponent();
        }

        private void OnOk(object sender, EventArgs e)
        {
            Log.Append("DiaSettingsForm", "OnOk");
            _settingsPanel.SaveSettings();
            Close();
        }

        private void OnCancel(object sender, EventArgs e)
        {
            Log.Append("DiaSettingsForm", "OnCancel");
            // Pressing Escape reaches this handler too, because the form's CancelButton is
            // _cancelButton; Enter reaches OnOk the same way through AcceptButton.
            _settingsPanel.RevertSettings();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiaSettingsForm));
            this._settingsPanel = new IXVEVO.CUE.DIASettings.SettingsPanel3();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _settingsPanel
            // 
            resources.ApplyResources(this._settingsPanel, "_settingsPanel");
            this._settingsPanel.Name = "_settingsPanel";
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.Name = "_okButton";
            this._okButton.Click += new System.EventHandler(this.OnOk);
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Click += new System.EventHandler(this.OnCancel);
            // 
            // DiaSettingsForm
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._settingsPanel);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiaSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
