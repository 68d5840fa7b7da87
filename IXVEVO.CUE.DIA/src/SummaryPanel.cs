/*
 * Shows a summary of a finished unload run: the source device, how many files went to which folder
 * and subfolder, deletions and write-protected files, and counts of prints, shares and panoramas.
 * The constructor sets the form mode and loads the viewer check box from the
 * "unload"/"ShowImageZone" option. It then fills the labels through ShowText and shows the help
 * button only when panoramas failed. After that, the CheckedChanged handler writes every change of
 * the box back to the same option.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZendaLin;
using IXVEVO.CUE.Unload;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// Summary description for SummaryPanel.
	/// </summary>
	public class SummaryPanel : System.Windows.Forms.UserControl
	{
		#region Members

		/// <summary>
		/// The three group boxes hold the labels: groupBox1 the destination labels, groupBox2 the
		/// deletion labels, and groupBox3 the print, share and panorama labels.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label _unloaded2;
        private System.Windows.Forms.Label _unloaded;
		private System.Windows.Forms.Label _deleted2;
		private System.Windows.Forms.Label _deleted;
		private System.Windows.Forms.Label _prints;
		private System.Windows.Forms.Label _shares;
		private System.Windows.Forms.Label _panos;
		/// <summary>
		/// Tied to the "unload"/"ShowImageZone" option both ways: the constructor reads the option
		/// into the box, and the handler writes changes back.
		/// </summary>
		private System.Windows.Forms.CheckBox _viewer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		#endregion Members

		#region Constructors

        public SummaryPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set before the summary is built, so the hosting form can be closed from this page.
			DiaForm.Mode = DiaForm.FormMode.ALLOW_CLOSE;

            // With no details there is nothing for the viewer to show, so the option is forced off
            // and the box is locked.
            if (IXVEVO.CUE.Unload.Unloader.Instance.Details == "")
            {
                Options.SetOption("unload", "ShowImageZone", "false");
                _viewer.Enabled = false;
            }

			// Display viewer check box, if we have not just launched the viewer
			Log.Append("SummaryPanel", "Viewer checked is now " + _viewer.Checked.ToString());
			// The option is read after the forced write above, so with empty details the box comes
			// up unchecked. The default "true" applies when no value is stored.
			_viewer.Checked = (Options.GetOption("unload", "ShowImageZone", "true") == "true");
			// The box is hidden, not disabled, so its checked state still follows the stored
			// option.
			_viewer.Visible = !Intent.ViewerLaunched;
			ShowText(
                IXVEVO.CUE.Unload.Unloader.Instance.Device,
                FileNameMapping.Count, // number of unloaded files
				IXVEVO.CUE.Unload.Unloader.UnloadDirectory,
                IXVEVO.CUE.Unload.Unloader.UnloadSubdirectory,
                IXVEVO.CUE.Unload.Unloader.Instance.FilesDeleted,
                IXVEVO.CUE.Unload.Unloader.Instance.FilesWriteProtected,
				Intent.Instance.PanoramaCount,
				PrintCopiesList.TotalPrints,
				Intent.Instance.InstantShareCount
				);

			// The help button is offered only when at least one panorama failed.
			if (Intent.Instance.PanoFails > 0)
			{
				ButtonPanel.ShowHelpButton(true);
			}
			else
			{
				ButtonPanel.ShowHelpButton(false);
			}
		}

		#endregion Constructors

		#region Operations
		/// <summary>
		/// A label is overwritten only when its branch applies; in every other case it keeps the
		/// text InitializeComponent loaded from resources.
		/// </summary>
		private void ShowText(string device, int count, string folder, string subfolder, int deleted, int writeProtected, int panos, int prints, int instantShares)
		{
			this.groupBox1.Text = string.Format(Res.StrSummaryTransferred, device);
			// StrSummaryUnloaded and StrSummaryDeleted are called with a count to get a format
			// string, which is then given the folder or device.
			this._unloaded.Text = string.Format(Res.StrSummaryUnloaded(count), folder);
			this._unloaded2.Text = string.Format(Res.StrSummarySubfolder, subfolder);
			this._deleted.Text = string.Format(Res.StrSummaryDeleted(deleted), device);

            if (writeProtected > 0)
            {
                string currentDevice = DeviceSelection.CurrentDevice;
                // The option is read for the current device selection, not the device name passed
                // in. When it is off, _deleted2 keeps its resource text.
                bool deleteEnabled = (Options.GetOption(currentDevice, "Delete", "false") == "true");

                if (deleteEnabled)
                {
                    _deleted2.Text = Res.StrSummaryProtected(writeProtected);
                }
            }


			// In non-interactive runs, one positive count replaces all three labels with fixed
			// text. When all counts are zero, the labels keep their resource text.
			if (CommandLine.RunNonInteractive && (prints > 0 || instantShares > 0 || panos > 0))
			{
				this._prints.Text = Res.StrNonInteractive1;
				this._shares.Text = Res.StrNonInteractive2;
				this._panos.Text  = Res.StrNonInteractive3;
			}
			else
			{
				if (prints > 0)
				{
					this._prints.Text = Res.StrSummaryPrinted(prints);
				}

				if (instantShares > 0)
				{
					this._shares.Text = string.Format(Res.StrSummaryShared, instantShares);
				}

				if (panos > 0)
				{
					// The failure count is read from Intent rather than passed in, so it must
					// describe the same run as panos.
					int fails = Intent.Instance.PanoFails;
					// For example, 5 panoramas with 2 failures give "3 stitched. " followed by the
					// failure text. When every panorama fails, only the failure text is shown.
					int successes = panos - fails;
					string failsText = "";
					string successText = "";
                    if (fails > 0)
                    {
                        failsText = String.Format(Res.StrSummaryPanoFailed(fails));
                    }
                    if (successes > 0)
                    {
                        // The trailing ". " separates the stitched sentence from any failure text
                        // that follows.
                        successText = String.Format(Res.StrSummaryPanoStitched(successes)) + ". ";
                    }
                    // If fails exceeds panos, successes is negative and only the failure text
                    // shows. With no failures, the text is the stitched sentence plus its trailing
                    // separator.
                    this._panos.Text  = successText + failsText;
				}
			}
		}

		#endregion Operations

		#region Features

		#endregion Features


		#region Class methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on the disposing path. base.Dispose runs in both
			// cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Sizes, positions, visibility and initial texts all come from the SummaryPanel resource
		/// set. The CheckedChanged handler is attached here, before the constructor sets Checked.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SummaryPanel));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._unloaded2 = new System.Windows.Forms.Label();
			this._unloaded = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this._deleted2 = new System.Windows.Forms.Label();
			this._deleted = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this._prints = new System.Windows.Forms.Label();
			this._shares = new System.Windows.Forms.Label();
			this._panos = new System.Windows.Forms.Label();
			this._viewer = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
			this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
			this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
			this.groupBox1.Controls.Add(this._unloaded2);
			this.groupBox1.Controls.Add(this._unloaded);
			this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
			this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
			this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
			this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
			this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
			this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
			this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = resources.GetString("groupBox1.Text");
			this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
			// 
			// _unloaded2
			// 
			this._unloaded2.AccessibleDescription = resources.GetString("_unloaded2.AccessibleDescription");
			this._unloaded2.AccessibleName = resources.GetString("_unloaded2.AccessibleName");
			this._unloaded2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_unloaded2.Anchor")));
			this._unloaded2.AutoSize = ((bool)(resources.GetObject("_unloaded2.AutoSize")));
			this._unloaded2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_unloaded2.Dock")));
			this._unloaded2.Enabled = ((bool)(resources.GetObject("_unloaded2.Enabled")));
			this._unloaded2.Font = ((System.Drawing.Font)(resources.GetObject("_unloaded2.Font")));
			this._unloaded2.Image = ((System.Drawing.Image)(resources.GetObject("_unloaded2.Image")));
			this._unloaded2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_unloaded2.ImageAlign")));
			this._unloaded2.ImageIndex = ((int)(resources.GetObject("_unloaded2.ImageIndex")));
			this._unloaded2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_unloaded2.ImeMode")));
			this._unloaded2.Location = ((System.Drawing.Point)(resources.GetObject("_unloaded2.Location")));
			this._unloaded2.Name = "_unloaded2";
			this._unloaded2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_unloaded2.RightToLeft")));
			this._unloaded2.Size = ((System.Drawing.Size)(resources.GetObject("_unloaded2.Size")));
			this._unloaded2.TabIndex = ((int)(resources.GetObject("_unloaded2.TabIndex")));
			this._unloaded2.Text = resources.GetString("_unloaded2.Text");
			this._unloaded2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_unloaded2.TextAlign")));
			this._unloaded2.UseMnemonic = false;
			this._unloaded2.Visible = ((bool)(resources.GetObject("_unloaded2.Visible")));
			// 
			// _unloaded
			// 
			this._unloaded.AccessibleDescription = resources.GetString("_unloaded.AccessibleDescription");
			this._unloaded.AccessibleName = resources.GetString("_unloaded.AccessibleName");
			this._unloaded.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_unloaded.Anchor")));
			this._unloaded.AutoSize = ((bool)(resources.GetObject("_unloaded.AutoSize")));
			this._unloaded.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_unloaded.Dock")));
			this._unloaded.Enabled = ((bool)(resources.GetObject("_unloaded.Enabled")));
			this._unloaded.Font = ((System.Drawing.Font)(resources.GetObject("_unloaded.Font")));
			this._unloaded.Image = ((System.Drawing.Image)(resources.GetObject("_unloaded.Image")));
			this._unloaded.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_unloaded.ImageAlign")));
			this._unloaded.ImageIndex = ((int)(resources.GetObject("_unloaded.ImageIndex")));
			this._unloaded.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_unloaded.ImeMode")));
			this._unloaded.Location = ((System.Drawing.Point)(resources.GetObject("_unloaded.Location")));
			this._unloaded.Name = "_unloaded";
			this._unloaded.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_unloaded.RightToLeft")));
			this._unloaded.Size = ((System.Drawing.Size)(resources.GetObject("_unloaded.Size")));
			this._unloaded.TabIndex = ((int)(resources.GetObject("_unloaded.TabIndex")));
			this._unloaded.Text = resources.GetString("_unloaded.Text");
			this._unloaded.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_unloaded.TextAlign")));
			this._unloaded.UseMnemonic = false;
			this._unloaded.Visible = ((bool)(resources.GetObject("_unloaded.Visible")));
			// 
			// groupBox2
			// 
			this.groupBox2.AccessibleDescription = resources.GetString("groupBox2.AccessibleDescription");
			this.groupBox2.AccessibleName = resources.GetString("groupBox2.AccessibleName");
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox2.Anchor")));
			this.groupBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox2.BackgroundImage")));
			this.groupBox2.Controls.Add(this._deleted2);
			this.groupBox2.Controls.Add(this._deleted);
			this.groupBox2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox2.Dock")));
			this.groupBox2.Enabled = ((bool)(resources.GetObject("groupBox2.Enabled")));
			this.groupBox2.Font = ((System.Drawing.Font)(resources.GetObject("groupBox2.Font")));
			this.groupBox2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox2.ImeMode")));
			this.groupBox2.Location = ((System.Drawing.Point)(resources.GetObject("groupBox2.Location")));
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox2.RightToLeft")));
			this.groupBox2.Size = ((System.Drawing.Size)(resources.GetObject("groupBox2.Size")));
			this.groupBox2.TabIndex = ((int)(resources.GetObject("groupBox2.TabIndex")));
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = resources.GetString("groupBox2.Text");
			this.groupBox2.Visible = ((bool)(resources.GetObject("groupBox2.Visible")));
			// 
			// _deleted2
			// 
			this._deleted2.AccessibleDescription = resources.GetString("_deleted2.AccessibleDescription");
			this._deleted2.AccessibleName = resources.GetString("_deleted2.AccessibleName");
			this._deleted2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_deleted2.Anchor")));
			this._deleted2.AutoSize = ((bool)(resources.GetObject("_deleted2.AutoSize")));
			this._deleted2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_deleted2.Dock")));
			this._deleted2.Enabled = ((bool)(resources.GetObject("_deleted2.Enabled")));
			this._deleted2.Font = ((System.Drawing.Font)(resources.GetObject("_deleted2.Font")));
			this._deleted2.Image = ((System.Drawing.Image)(resources.GetObject("_deleted2.Image")));
			this._deleted2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_deleted2.ImageAlign")));
			this._deleted2.ImageIndex = ((int)(resources.GetObject("_deleted2.ImageIndex")));
			this._deleted2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_deleted2.ImeMode")));
			this._deleted2.Location = ((System.Drawing.Point)(resources.GetObject("_deleted2.Location")));
			this._deleted2.Name = "_deleted2";
			this._deleted2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_deleted2.RightToLeft")));
			this._deleted2.Size = ((System.Drawing.Size)(resources.GetObject("_deleted2.Size")));
			this._deleted2.TabIndex = ((int)(resources.GetObject("_deleted2.TabIndex")));
			this._deleted2.Text = resources.GetString("_deleted2.Text");
			this._deleted2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_deleted2.TextAlign")));
			this._deleted2.UseMnemonic = false;
			this._deleted2.Visible = ((bool)(resources.GetObject("_deleted2.Visible")));
			// 
			// _deleted
			// 
			this._deleted.AccessibleDescription = resources.GetString("_deleted.AccessibleDescription");
			this._deleted.AccessibleName = resources.GetString("_deleted.AccessibleName");
			this._deleted.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_deleted.Anchor")));
			this._deleted.AutoSize = ((bool)(resources.GetObject("_deleted.AutoSize")));
			this._deleted.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_deleted.Dock")));
			this._deleted.Enabled = ((bool)(resources.GetObject("_deleted.Enabled")));
			this._deleted.Font = ((System.Drawing.Font)(resources.GetObject("_deleted.Font")));
			this._deleted.Image = ((System.Drawing.Image)(resources.GetObject("_deleted.Image")));
			this._deleted.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_deleted.ImageAlign")));
			this._deleted.ImageIndex = ((int)(resources.GetObject("_deleted.ImageIndex")));
			this._deleted.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_deleted.ImeMode")));
			this._deleted.Location = ((System.Drawing.Point)(resources.GetObject("_deleted.Location")));
			this._deleted.Name = "_deleted";
			this._deleted.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_deleted.RightToLeft")));
			this._deleted.Size = ((System.Drawing.Size)(resources.GetObject("_deleted.Size")));
			this._deleted.TabIndex = ((int)(resources.GetObject("_deleted.TabIndex")));
			this._deleted.Text = resources.GetString("_deleted.Text");
			this._deleted.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_deleted.TextAlign")));
			this._deleted.UseMnemonic = false;
			this._deleted.Visible = ((bool)(resources.GetObject("_deleted.Visible")));
			// 
			// groupBox3
			// 
			this.groupBox3.AccessibleDescription = resources.GetString("groupBox3.AccessibleDescription");
			this.groupBox3.AccessibleName = resources.GetString("groupBox3.AccessibleName");
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox3.Anchor")));
			this.groupBox3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox3.BackgroundImage")));
			this.groupBox3.Controls.Add(this._prints);
			this.groupBox3.Controls.Add(this._shares);
			this.groupBox3.Controls.Add(this._panos);
			this.groupBox3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox3.Dock")));
			this.groupBox3.Enabled = ((bool)(resources.GetObject("groupBox3.Enabled")));
			this.groupBox3.Font = ((System.Drawing.Font)(resources.GetObject("groupBox3.Font")));
			this.groupBox3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox3.ImeMode")));
			this.groupBox3.Location = ((System.Drawing.Point)(resources.GetObject("groupBox3.Location")));
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox3.RightToLeft")));
			this.groupBox3.Size = ((System.Drawing.Size)(resources.GetObject("groupBox3.Size")));
			this.groupBox3.TabIndex = ((int)(resources.GetObject("groupBox3.TabIndex")));
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = resources.GetString("groupBox3.Text");
			this.groupBox3.Visible = ((bool)(resources.GetObject("groupBox3.Visible")));
			// 
			// _prints
			// 
			this._prints.AccessibleDescription = resources.GetString("_prints.AccessibleDescription");
			this._prints.AccessibleName = resources.GetString("_prints.AccessibleName");
			this._prints.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_prints.Anchor")));
			this._prints.AutoSize = ((bool)(resources.GetObject("_prints.AutoSize")));
			this._prints.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_prints.Dock")));
			this._prints.Enabled = ((bool)(resources.GetObject("_prints.Enabled")));
			this._prints.Font = ((System.Drawing.Font)(resources.GetObject("_prints.Font")));
			this._prints.Image = ((System.Drawing.Image)(resources.GetObject("_prints.Image")));
			this._prints.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_prints.ImageAlign")));
			this._prints.ImageIndex = ((int)(resources.GetObject("_prints.ImageIndex")));
			this._prints.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_prints.ImeMode")));
			this._prints.Location = ((System.Drawing.Point)(resources.GetObject("_prints.Location")));
			this._prints.Name = "_prints";
			this._prints.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_prints.RightToLeft")));
			this._prints.Size = ((System.Drawing.Size)(resources.GetObject("_prints.Size")));
			this._prints.TabIndex = ((int)(resources.GetObject("_prints.TabIndex")));
			this._prints.Text = resources.GetString("_prints.Text");
			this._prints.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_prints.TextAlign")));
			this._prints.UseMnemonic = false;
			this._prints.Visible = ((bool)(resources.GetObject("_prints.Visible")));
			// 
			// _shares
			// 
			this._shares.AccessibleDescription = resources.GetString("_shares.AccessibleDescription");
			this._shares.AccessibleName = resources.GetString("_shares.AccessibleName");
			this._shares.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_shares.Anchor")));
			this._shares.AutoSize = ((bool)(resources.GetObject("_shares.AutoSize")));
			this._shares.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_shares.Dock")));
			this._shares.Enabled = ((bool)(resources.GetObject("_shares.Enabled")));
			this._shares.Font = ((System.Drawing.Font)(resources.GetObject("_shares.Font")));
			this._shares.Image = ((System.Drawing.Image)(resources.GetObject("_shares.Image")));
			this._shares.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_shares.ImageAlign")));
			this._shares.ImageIndex = ((int)(resources.GetObject("_shares.ImageIndex")));
			this._shares.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_shares.ImeMode")));
			this._shares.Location = ((System.Drawing.Point)(resources.GetObject("_shares.Location")));
			this._shares.Name = "_shares";
			this._shares.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_shares.RightToLeft")));
			this._shares.Size = ((System.Drawing.Size)(resources.GetObject("_shares.Size")));
			this._shares.TabIndex = ((int)(resources.GetObject("_shares.TabIndex")));
			this._shares.Text = resources.GetString("_shares.Text");
			this._shares.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_shares.TextAlign")));
			this._shares.UseMnemonic = false;
			this._shares.Visible = ((bool)(resources.GetObject("_shares.Visible")));
			// 
			// _panos
			// 
			this._panos.AccessibleDescription = resources.GetString("_panos.AccessibleDescription");
			this._panos.AccessibleName = resources.GetString("_panos.AccessibleName");
			this._panos.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_panos.Anchor")));
			this._panos.AutoSize = ((bool)(resources.GetObject("_panos.AutoSize")));
			this._panos.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_panos.Dock")));
			this._panos.Enabled = ((bool)(resources.GetObject("_panos.Enabled")));
			this._panos.Font = ((System.Drawing.Font)(resources.GetObject("_panos.Font")));
			this._panos.Image = ((System.Drawing.Image)(resources.GetObject("_panos.Image")));
			this._panos.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_panos.ImageAlign")));
			this._panos.ImageIndex = ((int)(resources.GetObject("_panos.ImageIndex")));
			this._panos.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_panos.ImeMode")));
			this._panos.Location = ((System.Drawing.Point)(resources.GetObject("_panos.Location")));
			this._panos.Name = "_panos";
			this._panos.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_panos.RightToLeft")));
			this._panos.Size = ((System.Drawing.Size)(resources.GetObject("_panos.Size")));
			this._panos.TabIndex = ((int)(resources.GetObject("_panos.TabIndex")));
			this._panos.Text = resources.GetString("_panos.Text");
			this._panos.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_panos.TextAlign")));
			this._panos.UseMnemonic = false;
			this._panos.Visible = ((bool)(resources.GetObject("_panos.Visible")));
			// 
			// _viewer
			// 
			this._viewer.AccessibleDescription = resources.GetString("_viewer.AccessibleDescription");
			this._viewer.AccessibleName = resources.GetString("_viewer.AccessibleName");
			this._viewer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_viewer.Anchor")));
			this._viewer.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("_viewer.Appearance")));
			this._viewer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_viewer.BackgroundImage")));
			this._viewer.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_viewer.CheckAlign")));
			this._viewer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_viewer.Dock")));
			this._viewer.Enabled = ((bool)(resources.GetObject("_viewer.Enabled")));
			this._viewer.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_viewer.FlatStyle")));
			this._viewer.Font = ((System.Drawing.Font)(resources.GetObject("_viewer.Font")));
			this._viewer.Image = ((System.Drawing.Image)(resources.GetObject("_viewer.Image")));
			this._viewer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_viewer.ImageAlign")));
			this._viewer.ImageIndex = ((int)(resources.GetObject("_viewer.ImageIndex")));
			this._viewer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_viewer.ImeMode")));
			this._viewer.Location = ((System.Drawing.Point)(resources.GetObject("_viewer.Location")));
			this._viewer.Name = "_viewer";
			this._viewer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_viewer.RightToLeft")));
			this._viewer.Size = ((System.Drawing.Size)(resources.GetObject("_viewer.Size")));
			this._viewer.TabIndex = ((int)(resources.GetObject("_viewer.TabIndex")));
			this._viewer.Text = resources.GetString("_viewer.Text");
			this._viewer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_viewer.TextAlign")));
			this._viewer.Visible = ((bool)(resources.GetObject("_viewer.Visible")));
			this._viewer.CheckedChanged += new System.EventHandler(this._viewer_CheckedChanged);
			// 
			// SummaryPanel
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._viewer);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SummaryPanel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Class methods
		#region Event handlers
		/// <summary>
		/// Logs and saves every change, whether it comes from the user or from code.
		/// </summary>
		private void _viewer_CheckedChanged(object sender, System.EventArgs e)
		{
			Log.Append("SummaryPanel", "Viewer checked changed to " + _viewer.Checked.ToString());
			// This also runs when the constructor loads the saved state.
			Options.SetOption("unload", "ShowImageZone", _viewer.Checked ? "true" : "false");
		}
		#endregion Event handlers
	}
}
