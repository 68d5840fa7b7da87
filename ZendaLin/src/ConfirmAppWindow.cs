/*
 * ApplicationName reads the stored path, shows this dialog modally with it in an editable text
 * box, and on OK writes the box's text back under the same option before returning it. The browse
 * button opens a file picker titled with the prompt and starting from the current text; a
 * cancelled or empty choice leaves the text unchanged. OK and Cancel close the dialog through
 * their DialogResult values, so they need no click handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZendaLin
{
	/// <summary>
	/// Asks the user to confirm the program stored under option unload/&lt;optionName&gt;, or to
	/// browse for another. OK stores the shown program and returns it; Cancel returns "".
	/// </summary>
	public class ConfirmAppWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label promptLabel;
		private System.Windows.Forms.TextBox appTextBox;
		private System.Windows.Forms.Button browseButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.Container components = null;

		private string prompt;

		public ConfirmAppWindow(string prompt, string application)
		{
			InitializeComponent();
			this.prompt = prompt;
			promptLabel.Text = prompt;
			appTextBox.Text = application;
		}

		public static string ApplicationName(string optionName, string prompt)
		{
			string application = Options.GetOption("unload", optionName, "");
			Log.Append("ConfirmAppWindow", "ApplicationName (" + optionName + ") current " + application);
			ConfirmAppWindow window = new ConfirmAppWindow(prompt, application);
			string result = "";
			// Escape or the close box also end as Cancel, leaving the stored option untouched.
			if (window.ShowDialog() == DialogResult.OK)
			{
				result = window.appTextBox.Text;
				// Whatever text is in the box is stored, even when empty or edited by hand.
				Options.SetOption("unload", optionName, result);
			}
			window.Dispose();
			Log.Append("ConfirmAppWindow", "ApplicationName (" + optionName + ") --> " + result);
			return result;
		}

		private void OnBrowse(object sender, System.EventArgs e)
		{
			string path = AppLauncher.BrowseForApplication(prompt, appTextBox.Text);
			if (path != null && path != "")
				appTextBox.Text = path;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.promptLabel = new System.Windows.Forms.Label();
			this.appTextBox = new System.Windows.Forms.TextBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// promptLabel
			// 
			this.promptLabel.Location = new System.Drawing.Point(8, 8);
			this.promptLabel.Name = "promptLabel";
			this.promptLabel.Size = new System.Drawing.Size(400, 20);
			this.promptLabel.TabIndex = 0;
			// 
			// appTextBox
			// 
			this.appTextBox.Location = new System.Drawing.Point(8, 32);
			this.appTextBox.Name = "appTextBox";
			this.appTextBox.Size = new System.Drawing.Size(360, 20);
			this.appTextBox.TabIndex = 1;
			// 
			// browseButton
			// 
			this.browseButton.Location = new System.Drawing.Point(376, 31);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(32, 23);
			this.browseButton.TabIndex = 2;
			this.browseButton.Text = "...";
			this.browseButton.Click += new System.EventHandler(this.OnBrowse);
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(248, 64);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(333, 64);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			// 
			// ConfirmAppWindow
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(416, 96);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.browseButton);
			this.Controls.Add(this.appTextBox);
			this.Controls.Add(this.promptLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfirmAppWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Confirm Application";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
