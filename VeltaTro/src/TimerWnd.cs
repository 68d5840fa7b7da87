/*
 * A fixed, topmost, centred window with no control box or taskbar entry, filled by one wait
 * message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VeltaTro
{
	/// <summary>
	/// The small wait window PanoramaRequester shows while the stitching program loads.
	/// </summary>
	public class TimerWnd : Form
	{
		private System.Windows.Forms.Label waitLabel;

		public TimerWnd()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.waitLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// waitLabel
			// 
			this.waitLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.waitLabel.Name = "waitLabel";
			this.waitLabel.Text = "Please wait while the panorama program starts...";
			this.waitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TimerWnd
			// 
			this.ClientSize = new System.Drawing.Size(320, 70);
			this.ControlBox = false;
			this.Controls.Add(this.waitLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "TimerWnd";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Panorama";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
