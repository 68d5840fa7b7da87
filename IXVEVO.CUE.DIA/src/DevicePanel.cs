using System;
using System.Drawing;
using System.Windows.Forms;

using IXVEVO.CUE.Unload;
using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// The Device page: shown when the wizard was started with no device. It lists the devices
	/// present; the chosen one becomes the current device and Next goes on to the Start page.
	/// </summary>
	public class DevicePanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListBox _deviceList;
		private System.ComponentModel.Container components = null;

		public DevicePanel()
		{
			InitializeComponent();

			foreach (string device in DeviceSelection.Devices)
				_deviceList.Items.Add(device);
			Log.Append("DevicePanel", "devices found: " + _deviceList.Items.Count);

			// The first device is chosen until the user picks another.
			if (_deviceList.Items.Count > 0)
				_deviceList.SelectedIndex = 0;

			ButtonPanel.ShowHelpButton(true);
		}

		private void OnDeviceChanged(object sender, EventArgs e)
		{
			DeviceSelection.CurrentDevice = (string)_deviceList.SelectedItem;
			DiaForm.IsDeviceSelected = true;
			Log.Append("DevicePanel", "device chosen: " + DeviceSelection.CurrentDevice);
		}

		private void OnDeviceDoubleClick(object sender, EventArgs e)
		{
			if (_deviceList.SelectedItem != null)
				ButtonPanel.PushNext();
		}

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
		private void InitializeComponent()
		{
			this._deviceList = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// _deviceList
			// 
			this._deviceList.Dock = System.Windows.Forms.DockStyle.Fill;
			this._deviceList.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this._deviceList.IntegralHeight = false;
			this._deviceList.Name = "_deviceList";
			this._deviceList.TabIndex = 0;
			this._deviceList.SelectedIndexChanged += new System.EventHandler(this.OnDeviceChanged);
			this._deviceList.DoubleClick += new System.EventHandler(this.OnDeviceDoubleClick);
			// 
			// DevicePanel
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._deviceList);
			this.DockPadding.All = 20;
			this.Name = "DevicePanel";
			this.Size = new System.Drawing.Size(750, 400);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
