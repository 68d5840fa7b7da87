using System;
using System.Drawing;
using System.Windows.Forms;

using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// The button bar at the bottom of the wizard. The buttons raise static events, so pages and the
	/// form listen without holding the panel. ButtonMode shows, enables and labels the buttons for
	/// the kind of page shown.
	/// </summary>
	public class ButtonPanel : System.Windows.Forms.UserControl
	{
		public enum Mode
		{
			DEVICE,
			START,
			UNLOAD,
			DONE,
			WIZARD
		}

		public delegate void ButtonPushed();

		public static event ButtonPushed HelpEvent;
		public static event ButtonPushed SettingsEvent;
		public static event ButtonPushed BackEvent;
		public static event ButtonPushed NextEvent;
		public static event ButtonPushed CancelEvent;

		// Seconds the Autostart countdown runs before the transfer starts.
		private const int CountDownSeconds = 5;

		// The panel most recently made; the static members work on it.
		private static ButtonPanel _instance;
		private static int _countDown = CountDownSeconds;

		private System.Windows.Forms.Button _helpButton;
		private System.Windows.Forms.Button _nextButton;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Label _countDownLabel;
		private System.ComponentModel.Container components = null;

		public ButtonPanel()
		{
			_instance = this;
			InitializeComponent();

			SetButtonStyle(_helpButton);
			SetButtonStyle(_nextButton);
			SetButtonStyle(_cancelButton);
		}

		public static Mode ButtonMode
		{
			set
			{
				Log.Append("ButtonPanel", "ButtonMode = " + value);
				ButtonPanel p = _instance;
				p._nextButton.Text = Res.StrNextButton;
				p._cancelButton.Visible = true;
				p._cancelButton.Enabled = true;
				switch (value)
				{
					case Mode.DEVICE:
						p._nextButton.Visible = true;
						p._nextButton.Enabled = true;
						break;
					case Mode.START:
						// The Start page's own Transfer and Print buttons move on.
						p._nextButton.Visible = false;
						break;
					case Mode.UNLOAD:
						p._nextButton.Visible = true;
						p._nextButton.Enabled = false;
						break;
					case Mode.DONE:
						p._nextButton.Visible = true;
						p._nextButton.Enabled = true;
						p._nextButton.Text = Res.StrDoneButton;
						p._cancelButton.Visible = false;
						break;
					case Mode.WIZARD:
						p._nextButton.Visible = true;
						p._nextButton.Enabled = true;
						// The print gallery stays shown after its transfer: Next prints.
						if (DiaForm.Mode == DiaForm.FormMode.UNLOADING && ProgressPrintPanel.IsPrinting)
							p._nextButton.Text = Res.StrPrintButton;
						break;
				}
			}
		}

		/// <summary>
		/// Gives a button of a page the look of the bar's buttons.
		/// </summary>
		public static void SetButtonStyle(Button button)
		{
			button.FlatStyle = FlatStyle.System;
			button.BackColor = SystemColors.Control;
			button.ForeColor = SystemColors.ControlText;
		}

		public static void ShowHelpButton(bool show)
		{
			_instance._helpButton.Visible = show;
		}

		/// <summary>
		/// Acts as if the user pressed Next.
		/// </summary>
		public static void PushNext()
		{
			if (NextEvent != null)
				NextEvent();
		}

		/// <summary>
		/// Counts one second down and shows the seconds left. True when the count reaches zero.
		/// </summary>
		public static bool CountDown()
		{
			_countDown--;
			_instance._countDownLabel.Text = _countDown.ToString();
			_instance._countDownLabel.Visible = true;
			return _countDown <= 0;
		}

		public static void HideCountDown()
		{
			_countDown = CountDownSeconds;
			_instance._countDownLabel.Visible = false;
		}

		private void OnHelp(object sender, EventArgs e)
		{
			if (HelpEvent != null)
				HelpEvent();
		}

		private void OnNext(object sender, EventArgs e)
		{
			PushNext();
		}

		private void OnCancel(object sender, EventArgs e)
		{
			if (CancelEvent != null)
				CancelEvent();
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
			this._helpButton = new System.Windows.Forms.Button();
			this._nextButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this._countDownLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _helpButton
			// 
			this._helpButton.Location = new System.Drawing.Point(10, 10);
			this._helpButton.Name = "_helpButton";
			this._helpButton.Size = new System.Drawing.Size(80, 25);
			this._helpButton.TabIndex = 0;
			this._helpButton.Text = "Help";
			this._helpButton.Click += new System.EventHandler(this.OnHelp);
			// 
			// _countDownLabel
			// 
			this._countDownLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._countDownLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this._countDownLabel.Location = new System.Drawing.Point(430, 10);
			this._countDownLabel.Name = "_countDownLabel";
			this._countDownLabel.Size = new System.Drawing.Size(40, 25);
			this._countDownLabel.TabIndex = 5;
			this._countDownLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._countDownLabel.Visible = false;
			// 
			// _nextButton
			// 
			this._nextButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._nextButton.Location = new System.Drawing.Point(570, 10);
			this._nextButton.Name = "_nextButton";
			this._nextButton.Size = new System.Drawing.Size(80, 25);
			this._nextButton.TabIndex = 3;
			this._nextButton.Click += new System.EventHandler(this.OnNext);
			// 
			// _cancelButton
			// 
			this._cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._cancelButton.Location = new System.Drawing.Point(660, 10);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(80, 25);
			this._cancelButton.TabIndex = 4;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.Click += new System.EventHandler(this.OnCancel);
			// 
			// ButtonPanel
			// 
			this.Controls.Add(this._cancelButton);
			this.Controls.Add(this._nextButton);
			this.Controls.Add(this._countDownLabel);
			this.Controls.Add(this._helpButton);
			this.Name = "ButtonPanel";
			this.Size = new System.Drawing.Size(750, 45);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
