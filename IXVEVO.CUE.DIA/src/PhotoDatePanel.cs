/*
 * Lets the user set the date of the first picture when the camera's dates look wrong, and passes
 * that date on through DateCheck. Each date picked is written into DateCheck.Checker so the panel
 * can show the resulting last date. DateCheck.FixFirstDate holds the date only while the fix box
 * is checked, and is null otherwise. The constructor reads the checker's counts and dates, so
 * DateCheck.Checker must exist before the panel is built.
 */
using System;
using System.Drawing;
using System.Globalization;

using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// Shown when many pictures on the card carry old dates: the user may give the date of the
	/// first picture, and the DateFix page then moves every picture's date by the same amount.
	/// </summary>
	public class PhotoDatePanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label _labelInfo;
		private System.Windows.Forms.CheckBox _checkBoxFix;
		private System.Windows.Forms.Label _labelNewFirst;
		private System.Windows.Forms.DateTimePicker _datePicker;
		private System.Windows.Forms.Label _labelNewLast;
		private string _newLastFormat;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PhotoDatePanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			VeltaTro.DateChecker checker = DateCheck.Checker;
			_labelInfo.Text = string.Format(_labelInfo.Text,
				checker.NumSuspicious, checker.NumPhotos, checker.FirstDate, checker.LastDate);
			// The "{0}" template is kept here because the label's text is replaced on every date
			// change and would otherwise lose its placeholder.
			_newLastFormat = _labelNewLast.Text;
			DateCheck.FixFirstDate = null;

			// The picker starts at today and stays disabled until the box is checked. The direct
			// call fills the last-date line before any change event fires.
			_datePicker.Value = DateTime.Today;
			_datePicker.Enabled = false;
			OnDateChanged(null, null);

			ButtonPanel.ShowHelpButton(true);
		}

		/// <summary>
		/// The chosen date in the form the date checker reads.
		/// </summary>
		private string NewFirstDate
		{
			// The time is dropped and the culture is fixed, so 5 March 2004 always gives
			// "03/05/2004 00:00:00".
			get { return _datePicker.Value.Date.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture); }
		}

		private void OnDateChanged(object sender, EventArgs e)
		{
			DateCheck.Checker.NewFirstDate = NewFirstDate;
			_labelNewLast.Text = string.Format(_newLastFormat, DateCheck.Checker.NewLastDate);
			if (_checkBoxFix.Checked)
				DateCheck.FixFirstDate = NewFirstDate;
		}

		private void OnFixChanged(object sender, EventArgs e)
		{
			Log.Append("PhotoDatePanel", "Fix dates " + _checkBoxFix.Checked);
			_datePicker.Enabled = _checkBoxFix.Checked;
			DateCheck.FixFirstDate = _checkBoxFix.Checked ? NewFirstDate : null;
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
			this._labelInfo = new System.Windows.Forms.Label();
			this._checkBoxFix = new System.Windows.Forms.CheckBox();
			this._labelNewFirst = new System.Windows.Forms.Label();
			this._datePicker = new System.Windows.Forms.DateTimePicker();
			this._labelNewLast = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _labelInfo
			// 
			this._labelInfo.Location = new System.Drawing.Point(40, 40);
			this._labelInfo.Name = "_labelInfo";
			this._labelInfo.Size = new System.Drawing.Size(560, 60);
			this._labelInfo.TabIndex = 0;
			this._labelInfo.Text = "{0} of the {1} pictures on the camera are dated more than six months ago; the pictures were taken between {2} and {3}. The camera's clock may have been wrong.";
			// 
			// _checkBoxFix
			// 
			this._checkBoxFix.Location = new System.Drawing.Point(40, 110);
			this._checkBoxFix.Name = "_checkBoxFix";
			this._checkBoxFix.Size = new System.Drawing.Size(560, 24);
			this._checkBoxFix.TabIndex = 1;
			this._checkBoxFix.Text = "Correct the dates of the transferred pictures";
			this._checkBoxFix.CheckedChanged += new System.EventHandler(this.OnFixChanged);
			// 
			// _labelNewFirst
			// 
			this._labelNewFirst.Location = new System.Drawing.Point(60, 146);
			this._labelNewFirst.Name = "_labelNewFirst";
			this._labelNewFirst.Size = new System.Drawing.Size(200, 20);
			this._labelNewFirst.TabIndex = 2;
			this._labelNewFirst.Text = "Date of the first picture:";
			// 
			// _datePicker
			// 
			this._datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Long;
			this._datePicker.Location = new System.Drawing.Point(260, 144);
			this._datePicker.Name = "_datePicker";
			this._datePicker.Size = new System.Drawing.Size(220, 20);
			this._datePicker.TabIndex = 3;
			this._datePicker.ValueChanged += new System.EventHandler(this.OnDateChanged);
			// 
			// _labelNewLast
			// 
			this._labelNewLast.Location = new System.Drawing.Point(60, 180);
			this._labelNewLast.Name = "_labelNewLast";
			this._labelNewLast.Size = new System.Drawing.Size(540, 20);
			this._labelNewLast.TabIndex = 4;
			this._labelNewLast.Text = "The last picture will then be dated {0}.";
			// 
			// PhotoDatePanel
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._labelNewLast);
			this.Controls.Add(this._datePicker);
			this.Controls.Add(this._labelNewFirst);
			this.Controls.Add(this._checkBoxFix);
			this.Controls.Add(this._labelInfo);
			this.Name = "PhotoDatePanel";
			this.Size = new System.Drawing.Size(640, 350);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
