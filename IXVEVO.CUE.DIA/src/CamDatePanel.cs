/*
 * Builds the clock warning page. The constructor fills the {0} placeholders of two designer-set
 * labels with DateCheck.Checker's camera and system dates, logs both lines, and shows the help
 * button on the shared button bar.
 */
using System;
using System.Drawing;

using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// Warns that the camera's clock is off, showing the camera's and the computer's time.
	/// </summary>
	public class CamDatePanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label _labelWarning;
		private System.Windows.Forms.Label _labelCamera;
		private System.Windows.Forms.Label _labelComputer;
		private System.Windows.Forms.Label _labelAdvice;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CamDatePanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// InitializeComponent must run first, because these format strings are the label texts
			// it sets; any change to those texts must keep the {0}.
			_labelCamera.Text = string.Format(_labelCamera.Text, DateCheck.Checker.CameraDate);
			_labelComputer.Text = string.Format(_labelComputer.Text, DateCheck.Checker.SystemDate);
			Log.Append("CamDatePanel", _labelCamera.Text + " / " + _labelComputer.Text);

			// ButtonPanel acts on the panel made most recently, so a ButtonPanel must exist before
			// this page is built.
			ButtonPanel.ShowHelpButton(true);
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
			this._labelWarning = new System.Windows.Forms.Label();
			this._labelCamera = new System.Windows.Forms.Label();
			this._labelComputer = new System.Windows.Forms.Label();
			this._labelAdvice = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _labelWarning
			// 
			this._labelWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this._labelWarning.Location = new System.Drawing.Point(40, 40);
			this._labelWarning.Name = "_labelWarning";
			this._labelWarning.Size = new System.Drawing.Size(560, 24);
			this._labelWarning.TabIndex = 0;
			this._labelWarning.Text = "The clock in your camera does not seem to be set correctly.";
			// 
			// _labelCamera
			// 
			this._labelCamera.Location = new System.Drawing.Point(40, 80);
			this._labelCamera.Name = "_labelCamera";
			this._labelCamera.Size = new System.Drawing.Size(560, 20);
			this._labelCamera.TabIndex = 1;
			this._labelCamera.Text = "Camera date and time: {0}";
			// 
			// _labelComputer
			// 
			this._labelComputer.Location = new System.Drawing.Point(40, 104);
			this._labelComputer.Name = "_labelComputer";
			this._labelComputer.Size = new System.Drawing.Size(560, 20);
			this._labelComputer.TabIndex = 2;
			this._labelComputer.Text = "Computer date and time: {0}";
			// 
			// _labelAdvice
			// 
			this._labelAdvice.Location = new System.Drawing.Point(40, 140);
			this._labelAdvice.Name = "_labelAdvice";
			this._labelAdvice.Size = new System.Drawing.Size(560, 60);
			this._labelAdvice.TabIndex = 3;
			this._labelAdvice.Text = "Pictures taken with a wrong clock get wrong dates. Please set the date and time in your camera. Click Next to go on with the transfer.";
			// 
			// CamDatePanel
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._labelAdvice);
			this.Controls.Add(this._labelComputer);
			this.Controls.Add(this._labelCamera);
			this.Controls.Add(this._labelWarning);
			this.Name = "CamDatePanel";
			this.Size = new System.Drawing.Size(640, 350);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
