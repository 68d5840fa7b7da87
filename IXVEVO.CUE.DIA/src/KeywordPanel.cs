using System;
using System.Drawing;

namespace IXVEVO.CUE.DIA
{
	public class KeywordPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Shared by every panel and set by the constructor that ran last. ApplyKeywords is static,
		/// so it depends on this value and not on any one instance.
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

            // Reading the keyword list once checks that keyword access works. If it throws, the
            // constructor returns early, so the checkbox, button styling and list are left unset.
            try
            {
                string[] x = IXVEVO.CUE.Gallery.ImageManager.UnloaderIntegration.KeywordAccess.Instance.AllKeywords;
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Can't find hpqunkwd.dll - keywords will not work - please log a defect.");
                _available=false;
                return;
            }
            _available = true;

            // The CheckedChanged handler is already attached here, so this call runs OnPromptMe.
            // It stores "true" for the current device each time a panel is built.
            _checkBoxPromptMe.Checked = true;

            ButtonPanel.SetButtonStyle(_buttonEdit);
            ButtonPanel.ShowHelpButton(true);

            // This is reached only after _available is true, so AllKeywords is not null here.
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
                // With a null resolver, DTDs and external entities in the details XML are not
                // fetched.
                doc.XmlResolver = null;

                doc.LoadXml( detailsXml);

                // In XPath, a file with no status element fails the != test, so it is skipped
                // along with files whose status is 'found'.
                foreach (System.Xml.XmlNode altNode in doc.SelectNodes("fileInfo/file[status!='found']/pcpath"))
                {
                    string file = altNode.InnerText;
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


        private void button1_Click(object sender, System.EventArgs e)
        {
            if (!_available) { return; }

            IXVEVO.CUE.Gallery.ImageManager.UnloaderIntegration.KeywordAccess.Instance.EditKeywords();
            FillKeywordList();
        }

        private void OnPromptMe(object sender, EventArgs e)
        {
            ZendaLin.Options.SetOption(IXVEVO.CUE.Unload.DeviceSelection.CurrentDevice, "ShowKeyword", _checkBoxPromptMe.Checked ? "true" : "false");
        }

        private void OnSelectionChange(object sender, System.EventArgs e)
        {
            System.Collections.ArrayList arr = new System.Collections.ArrayList();
            arr.AddRange( _checkedListBox.CheckedItems);
            // The cast to string works because the list holds only the strings that AllKeywords
            // returned.
            _selections = (string[])arr.ToArray(typeof(string));
            ZendaLin.Log.Append("KeywordPanel", "ApplyKeywords: " + string.Join(",", _selections));

        }

        // Raised before the item's check changes (by mouse or keyboard, selected or not): the
        // selection is the checked items with this one's new state.
        private void OnItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            System.Collections.ArrayList arr = new System.Collections.ArrayList(_checkedListBox.CheckedItems);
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
			((System.Windows.Forms.Control)(this._checkedListBox)).AccessibleDescription = resources.GetString("_checkedListBox.AccessibleDescription");
			((System.Windows.Forms.Control)(this._checkedListBox)).AccessibleName = resources.GetString("_checkedListBox.AccessibleName");
			((System.Windows.Forms.Control)(this._checkedListBox)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_checkedListBox.Anchor")));
			((System.Windows.Forms.Control)(this._checkedListBox)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_checkedListBox.BackgroundImage")));
			this._checkedListBox.CheckOnClick = true;
			((System.Windows.Forms.ListBox)(this._checkedListBox)).ColumnWidth = ((int)(resources.GetObject("_checkedListBox.ColumnWidth")));
			((System.Windows.Forms.Control)(this._checkedListBox)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_checkedListBox.Dock")));
			((System.Windows.Forms.Control)(this._checkedListBox)).Enabled = ((bool)(resources.GetObject("_checkedListBox.Enabled")));
			((System.Windows.Forms.Control)(this._checkedListBox)).Font = ((System.Drawing.Font)(resources.GetObject("_checkedListBox.Font")));
			((System.Windows.Forms.ListBox)(this._checkedListBox)).HorizontalExtent = ((int)(resources.GetObject("_checkedListBox.HorizontalExtent")));
			((System.Windows.Forms.ListBox)(this._checkedListBox)).HorizontalScrollbar = ((bool)(resources.GetObject("_checkedListBox.HorizontalScrollbar")));
			((System.Windows.Forms.Control)(this._checkedListBox)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_checkedListBox.ImeMode")));
			((System.Windows.Forms.ListBox)(this._checkedListBox)).IntegralHeight = ((bool)(resources.GetObject("_checkedListBox.IntegralHeight")));
			((System.Windows.Forms.Control)(this._checkedListBox)).Location = ((System.Drawing.Point)(resources.GetObject("_checkedListBox.Location")));
			((System.Windows.Forms.Control)(this._checkedListBox)).Name = "_checkedListBox";
			((System.Windows.Forms.Control)(this._checkedListBox)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_checkedListBox.RightToLeft")));
			((System.Windows.Forms.ListBox)(this._checkedListBox)).ScrollAlwaysVisible = ((bool)(resources.GetObject("_checkedListBox.ScrollAlwaysVisible")));
			((System.Windows.Forms.Control)(this._checkedListBox)).Size = ((System.Drawing.Size)(resources.GetObject("_checkedListBox.Size")));
			((System.Windows.Forms.Control)(this._checkedListBox)).TabIndex = ((int)(resources.GetObject("_checkedListBox.TabIndex")));
			this._checkedListBox.ThreeDCheckBoxes = true;
			((System.Windows.Forms.Control)(this._checkedListBox)).Visible = ((bool)(resources.GetObject("_checkedListBox.Visible")));
			this._checkedListBox.SelectedValueChanged += new System.EventHandler(this.OnSelectionChange);
			this._checkedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnItemCheck);
			// 
			// _buttonEdit
			// 
			((System.Windows.Forms.Control)(this._buttonEdit)).AccessibleDescription = resources.GetString("_buttonEdit.AccessibleDescription");
			((System.Windows.Forms.Control)(this._buttonEdit)).AccessibleName = resources.GetString("_buttonEdit.AccessibleName");
			((System.Windows.Forms.Control)(this._buttonEdit)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_buttonEdit.Anchor")));
			((System.Windows.Forms.Control)(this._buttonEdit)).BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			((System.Windows.Forms.Control)(this._buttonEdit)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_buttonEdit.BackgroundImage")));
			((System.Windows.Forms.Control)(this._buttonEdit)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_buttonEdit.Dock")));
			((System.Windows.Forms.Control)(this._buttonEdit)).Enabled = ((bool)(resources.GetObject("_buttonEdit.Enabled")));
			((System.Windows.Forms.ButtonBase)(this._buttonEdit)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_buttonEdit.FlatStyle")));
			((System.Windows.Forms.Control)(this._buttonEdit)).Font = ((System.Drawing.Font)(resources.GetObject("_buttonEdit.Font")));
			((System.Windows.Forms.ButtonBase)(this._buttonEdit)).Image = ((System.Drawing.Image)(resources.GetObject("_buttonEdit.Image")));
			((System.Windows.Forms.ButtonBase)(this._buttonEdit)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_buttonEdit.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this._buttonEdit)).ImageIndex = ((int)(resources.GetObject("_buttonEdit.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this._buttonEdit)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_buttonEdit.ImeMode")));
			((System.Windows.Forms.Control)(this._buttonEdit)).Location = ((System.Drawing.Point)(resources.GetObject("_buttonEdit.Location")));
			((System.Windows.Forms.Control)(this._buttonEdit)).Name = "_buttonEdit";
			((System.Windows.Forms.Control)(this._buttonEdit)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_buttonEdit.RightToLeft")));
			((System.Windows.Forms.Control)(this._buttonEdit)).Size = ((System.Drawing.Size)(resources.GetObject("_buttonEdit.Size")));
			((System.Windows.Forms.Control)(this._buttonEdit)).TabIndex = ((int)(resources.GetObject("_buttonEdit.TabIndex")));
			((System.Windows.Forms.Control)(this._buttonEdit)).Text = resources.GetString("_buttonEdit.Text");
			((System.Windows.Forms.ButtonBase)(this._buttonEdit)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_buttonEdit.TextAlign")));
			((System.Windows.Forms.Control)(this._buttonEdit)).Visible = ((bool)(resources.GetObject("_buttonEdit.Visible")));
			this._buttonEdit.Click += new System.EventHandler(this.button1_Click);
			// 
			// _checkBoxPromptMe
			// 
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).AccessibleDescription = resources.GetString("_checkBoxPromptMe.AccessibleDescription");
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).AccessibleName = resources.GetString("_checkBoxPromptMe.AccessibleName");
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_checkBoxPromptMe.Anchor")));
			this._checkBoxPromptMe.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("_checkBoxPromptMe.Appearance")));
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_checkBoxPromptMe.BackgroundImage")));
			this._checkBoxPromptMe.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_checkBoxPromptMe.CheckAlign")));
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_checkBoxPromptMe.Dock")));
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).Enabled = ((bool)(resources.GetObject("_checkBoxPromptMe.Enabled")));
			((System.Windows.Forms.ButtonBase)(this._checkBoxPromptMe)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_checkBoxPromptMe.FlatStyle")));
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).Font = ((System.Drawing.Font)(resources.GetObject("_checkBoxPromptMe.Font")));
			((System.Windows.Forms.ButtonBase)(this._checkBoxPromptMe)).Image = ((System.Drawing.Image)(resources.GetObject("_checkBoxPromptMe.Image")));
			((System.Windows.Forms.ButtonBase)(this._checkBoxPromptMe)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_checkBoxPromptMe.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this._checkBoxPromptMe)).ImageIndex = ((int)(resources.GetObject("_checkBoxPromptMe.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this._checkBoxPromptMe)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_checkBoxPromptMe.ImeMode")));
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).Location = ((System.Drawing.Point)(resources.GetObject("_checkBoxPromptMe.Location")));
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).Name = "_checkBoxPromptMe";
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_checkBoxPromptMe.RightToLeft")));
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).Size = ((System.Drawing.Size)(resources.GetObject("_checkBoxPromptMe.Size")));
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).TabIndex = ((int)(resources.GetObject("_checkBoxPromptMe.TabIndex")));
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).Text = resources.GetString("_checkBoxPromptMe.Text");
			((System.Windows.Forms.ButtonBase)(this._checkBoxPromptMe)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_checkBoxPromptMe.TextAlign")));
			((System.Windows.Forms.Control)(this._checkBoxPromptMe)).Visible = ((bool)(resources.GetObject("_checkBoxPromptMe.Visible")));
			this._checkBoxPromptMe.CheckedChanged += new System.EventHandler(this.OnPromptMe);
			// 
			// $this
			// 
			((System.Windows.Forms.Control)(this)).AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			((System.Windows.Forms.Control)(this)).AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			((System.Windows.Forms.Control.ControlCollection)(this.Controls)).Add(this._checkBoxPromptMe);
			((System.Windows.Forms.Control.ControlCollection)(this.Controls)).Add(this._buttonEdit);
			((System.Windows.Forms.Control.ControlCollection)(this.Controls)).Add(this._checkedListBox);
			((System.Windows.Forms.Control)(this)).Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			((System.Windows.Forms.Control)(this)).Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			((System.Windows.Forms.Control)(this)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			((System.Windows.Forms.Control)(this)).Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			((System.Windows.Forms.Control)(this)).Name = "KeywordPanel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			((System.Windows.Forms.Control)(this)).Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion
	}
}
