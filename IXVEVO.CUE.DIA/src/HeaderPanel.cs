using System;
using System.Drawing;
using System.Windows.Forms;

using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// The band at the top of the wizard that names the page shown.
	/// </summary>
	public class HeaderPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label _title;
		private System.ComponentModel.Container components = null;

		public HeaderPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the title of the page. A page with no title of its own leaves the one shown.
		/// </summary>
		public void LoadPage(string page)
		{
			switch (page)
			{
				case "Device":
					_title.Text = Res.StrTitleDevice;
					break;
				case "Start":
					_title.Text = Res.StrTitleStart;
					break;
				case "CamDate":
					_title.Text = Res.StrTitleCamDate;
					break;
				case "PhotoDate":
					_title.Text = Res.StrTitlePhotoDate;
					break;
				case "Progress":
					// The print gallery lets the user select the pictures to print while they arrive.
					_title.Text = ProgressPrintPanel.IsPrinting ? Res.StrTitleSelect : Res.StrTitleProgress;
					break;
				case "Print":
					_title.Text = Res.StrTitlePrint;
					break;
				case "Keyword":
					_title.Text = Res.StrTitleKeyword;
					break;
				case "Summary":
					_title.Text = Res.StrTitleSummary;
					break;
			}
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
			this._title = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _title
			// 
			this._title.Dock = System.Windows.Forms.DockStyle.Fill;
			this._title.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
			this._title.Name = "_title";
			this._title.TabIndex = 0;
			this._title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// HeaderPanel
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._title);
			this.DockPadding.Left = 15;
			this.Name = "HeaderPanel";
			this.Size = new System.Drawing.Size(750, 50);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
