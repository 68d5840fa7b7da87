/*
 * Lists keywords from a shared keyword service as checkboxes and keeps the checked ones in a
 * static selection. The constructor probes the service once and sets the static availability flag,
 * and calls to the service elsewhere are skipped while that flag is false. Checking items updates
 * the selection. The static ApplyKeywords later applies that selection to files listed in an XML
 * report, so the last selection made in any panel serves all callers. Editing keywords reloads the
 * list and clears the selection.
 */
using System;
using System.Drawing;

namespace IXVEVO.CUE.DIA
{
	public class KeywordPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Static, so it is set by the most recently constructed panel and read by the static
		/// ApplyKeywords.
		/// </summary>
		private static bool _available = false;

		/// <summary>
		/// Null until the user first changes the selection, and again once the list is refilled. An
		/// empty array and null both lead ApplyKeywords to log "No keywords selected".
		/// </summary>
		private static string[] _selections;


        private System.Windows.Forms.CheckedListBox _checkedListBox;
        private System.Windows.Forms.Button _buttonEdit;
        private System.Windows.Forms.CheckBox _checkBoxPromptMe ;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;


		public KeywordPanel()
		{
            // This call is required by the Windows.Forms Designer.
			InitializeComponent();

            try
            {
                // Reading the list here only probes the service. Any exception leaves the panel
                // unavailable, and the early return skips the checkbox, button styling and list
                // fill.
                string[] keywords = IXVEVO.CUE.Gallery.ImageManager.UnloaderIntegration.KeywordAccess.Instance.AllKeywords;
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Can't find hpqunkwd.dll - keywords will not work - please log a defect.");
                _available=false;
                return;
            }
            _available = true;

            // The checkbox starts unchecked, so this raises CheckedChanged and OnPromptMe stores
            // "true" for the current device.
            _checkBoxPromptMe.Checked = true;

            ButtonPanel.SetButtonStyle(_buttonEdit);
            ButtonPanel.ShowHelpButton(true);

            FillKeywordList();

		}

        private string [] AllKeywords
        {
            get
            {
                if (!_available) { return null; }
                return IXVEVO.CUE.Gallery.ImageManager.UnloaderIntegration.KeywordAccess.Instance.AllKeywords;
            }
        }

        public static void ApplyKeywords(string detailsXml)
        {
            if (!_available)
                return;

            if (_selections != null && _selections.Length > 0)
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;

                doc.LoadXml( detailsXml);

                // In XPath, != is false when a file has no status element, so such files are
                // skipped just like found ones. Each remaining file gets the whole selection.
                foreach (System.Xml.XmlNode pathNode in doc.SelectNodes("fileInfo/file[status!='found']/pcpath"))
                {
                    string file = pathNode.InnerText;
                    string keys = string.Join(",", _selections);
                    ZendaLin.Log.Append("KeywordPanel", string.Format("ApplyKeywords {0} :{1}", file, keys));
                    IXVEVO.CUE.Gallery.ImageManager.UnloaderIntegration.KeywordAccess.Instance.ApplyKeywords(file, _selections);
                }
                
            }
            else
            {
                ZendaLin.Log.Append("KeywordPanel", "No keywords selected");
            }
        }

        private void FillKeywordList()
        {
            _checkedListBox.Items.Clear();
            _checkedListBox.Items.AddRange( AllKeywords );
            // The refilled list has nothing checked, and neither has the selection.
            _selections = null;
        }


        private void buttonEdit_Click(object sender, System.EventArgs e)
        {
            if (!_available) { return; }

            IXVEVO.CUE.Gallery.ImageManager.UnloaderIntegration.KeywordAccess.Instance.EditKeywords();
            FillKeywordList();
        }

        private void OnPromptMe(object sender, EventArgs e)
        {
            // The option is stored per device as the text "true" or "false".
            ZendaLin.Options.SetOption(IXVEVO.CUE.Unload.DeviceSelection.CurrentDevice, "ShowKeyword", _checkBoxPromptMe.Checked ? "true" : "false");
        }

        private void OnSelectionChange(object sender, System.EventArgs e)
        {
            System.Collections.ArrayList arr = new System.Collections.ArrayList();
            arr.AddRange( _checkedListBox.CheckedItems);
            // ToArray(typeof(string)) throws if a checked item isn't a string; the items come from
            // AllKeywords.
            _selections = (string[])arr.ToArray(typeof(string));
            ZendaLin.Log.Append("KeywordPanel", "ApplyKeywords: " + string.Join(",", _selections));

        }

        // Raised before the item's check changes (by mouse or keyboard, selected or not): the
        // selection is the checked items with this one's new state.
        private void OnItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            System.Collections.ArrayList arr = new System.Collections.ArrayList(_checkedListBox.CheckedItems);
            // Removing before re-adding keeps each keyword once. With A checked, checking B gives
            // [A,B], and unchecking A then gives [B].
            arr.Remove(_checkedListBox.Items[e.Index]);
            if (e.NewValue != System.Windows.Forms.CheckState.Unchecked)
                arr.Add(_checkedListBox.Items[e.Index]);
            _selections = (string[])arr.ToArray(typeof(string));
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KeywordPanel));
			this._checkedListBox = new System.Windows.Forms.CheckedListBox();
			this._buttonEdit = new System.Windows.Forms.Button();
			this._checkBoxPromptMe = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _checkedListBox
			// 
			this._checkedListBox.AccessibleDescription = resources.GetString("_checkedListBox.AccessibleDescription");
			this._checkedListBox.AccessibleName = resources.GetString("_checkedListBox.AccessibleName");
			this._checkedListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_checkedListBox.Anchor")));
			this._checkedListBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_checkedListBox.BackgroundImage")));
			this._checkedListBox.CheckOnClick = true;
			this._checkedListBox.ColumnWidth = ((int)(resources.GetObject("_checkedListBox.ColumnWidth")));
			this._checkedListBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_checkedListBox.Dock")));
			this._checkedListBox.Enabled = ((bool)(resources.GetObject("_checkedListBox.Enabled")));
			this._checkedListBox.Font = ((System.Drawing.Font)(resources.GetObject("_checkedListBox.Font")));
			this._checkedListBox.HorizontalExtent = ((int)(resources.GetObject("_checkedListBox.HorizontalExtent")));
			this._checkedListBox.HorizontalScrollbar = ((bool)(resources.GetObject("_checkedListBox.HorizontalScrollbar")));
			this._checkedListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_checkedListBox.ImeMode")));
			this._checkedListBox.IntegralHeight = ((bool)(resources.GetObject("_checkedListBox.IntegralHeight")));
			this._checkedListBox.Location = ((System.Drawing.Point)(resources.GetObject("_checkedListBox.Location")));
			this._checkedListBox.Name = "_checkedListBox";
			this._checkedListBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_checkedListBox.RightToLeft")));
			this._checkedListBox.ScrollAlwaysVisible = ((bool)(resources.GetObject("_checkedListBox.ScrollAlwaysVisible")));
			this._checkedListBox.Size = ((System.Drawing.Size)(resources.GetObject("_checkedListBox.Size")));
			this._checkedListBox.TabIndex = ((int)(resources.GetObject("_checkedListBox.TabIndex")));
			this._checkedListBox.ThreeDCheckBoxes = true;
			this._checkedListBox.Visible = ((bool)(resources.GetObject("_checkedListBox.Visible")));
			this._checkedListBox.SelectedValueChanged += new System.EventHandler(this.OnSelectionChange);
			this._checkedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnItemCheck);
			// 
			// _buttonEdit
			// 
			this._buttonEdit.AccessibleDescription = resources.GetString("_buttonEdit.AccessibleDescription");
			this._buttonEdit.AccessibleName = resources.GetString("_buttonEdit.AccessibleName");
			this._buttonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_buttonEdit.Anchor")));
			this._buttonEdit.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this._buttonEdit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_buttonEdit.BackgroundImage")));
			this._buttonEdit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_buttonEdit.Dock")));
			this._buttonEdit.Enabled = ((bool)(resources.GetObject("_buttonEdit.Enabled")));
			this._buttonEdit.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_buttonEdit.FlatStyle")));
			this._buttonEdit.Font = ((System.Drawing.Font)(resources.GetObject("_buttonEdit.Font")));
			this._buttonEdit.Image = ((System.Drawing.Image)(resources.GetObject("_buttonEdit.Image")));
			this._buttonEdit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_buttonEdit.ImageAlign")));
			this._buttonEdit.ImageIndex = ((int)(resources.GetObject("_buttonEdit.ImageIndex")));
			this._buttonEdit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_buttonEdit.ImeMode")));
			this._buttonEdit.Location = ((System.Drawing.Point)(resources.GetObject("_buttonEdit.Location")));
			this._buttonEdit.Name = "_buttonEdit";
			this._buttonEdit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_buttonEdit.RightToLeft")));
			this._buttonEdit.Size = ((System.Drawing.Size)(resources.GetObject("_buttonEdit.Size")));
			this._buttonEdit.TabIndex = ((int)(resources.GetObject("_buttonEdit.TabIndex")));
			this._buttonEdit.Text = resources.GetString("_buttonEdit.Text");
			this._buttonEdit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_buttonEdit.TextAlign")));
			this._buttonEdit.Visible = ((bool)(resources.GetObject("_buttonEdit.Visible")));
			this._buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
			// 
			// _checkBoxPromptMe
			// 
			this._checkBoxPromptMe.AccessibleDescription = resources.GetString("_checkBoxPromptMe.AccessibleDescription");
			this._checkBoxPromptMe.AccessibleName = resources.GetString("_checkBoxPromptMe.AccessibleName");
			this._checkBoxPromptMe.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_checkBoxPromptMe.Anchor")));
			this._checkBoxPromptMe.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("_checkBoxPromptMe.Appearance")));
			this._checkBoxPromptMe.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_checkBoxPromptMe.BackgroundImage")));
			this._checkBoxPromptMe.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_checkBoxPromptMe.CheckAlign")));
			this._checkBoxPromptMe.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_checkBoxPromptMe.Dock")));
			this._checkBoxPromptMe.Enabled = ((bool)(resources.GetObject("_checkBoxPromptMe.Enabled")));
			this._checkBoxPromptMe.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_checkBoxPromptMe.FlatStyle")));
			this._checkBoxPromptMe.Font = ((System.Drawing.Font)(resources.GetObject("_checkBoxPromptMe.Font")));
			this._checkBoxPromptMe.Image = ((System.Drawing.Image)(resources.GetObject("_checkBoxPromptMe.Image")));
			this._checkBoxPromptMe.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_checkBoxPromptMe.ImageAlign")));
			this._checkBoxPromptMe.ImageIndex = ((int)(resources.GetObject("_checkBoxPromptMe.ImageIndex")));
			this._checkBoxPromptMe.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_checkBoxPromptMe.ImeMode")));
			this._checkBoxPromptMe.Location = ((System.Drawing.Point)(resources.GetObject("_checkBoxPromptMe.Location")));
			this._checkBoxPromptMe.Name = "_checkBoxPromptMe";
			this._checkBoxPromptMe.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_checkBoxPromptMe.RightToLeft")));
			this._checkBoxPromptMe.Size = ((System.Drawing.Size)(resources.GetObject("_checkBoxPromptMe.Size")));
			this._checkBoxPromptMe.TabIndex = ((int)(resources.GetObject("_checkBoxPromptMe.TabIndex")));
			this._checkBoxPromptMe.Text = resources.GetString("_checkBoxPromptMe.Text");
			this._checkBoxPromptMe.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_checkBoxPromptMe.TextAlign")));
			this._checkBoxPromptMe.Visible = ((bool)(resources.GetObject("_checkBoxPromptMe.Visible")));
			this._checkBoxPromptMe.CheckedChanged += new System.EventHandler(this.OnPromptMe);
			// 
			// $this
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this._checkBoxPromptMe);
			this.Controls.Add(this._buttonEdit);
			this.Controls.Add(this._checkedListBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "KeywordPanel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion
	}
}
