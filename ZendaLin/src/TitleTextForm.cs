/*
 * A splash form whose window shape is cut to the outlines of two strings and an ellipse when the
 * ShowSplashScreen option is "true". A 50 ms timer moves it diagonally on each tick, and the form
 * disposes itself after about a second.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
namespace ZendaLin
{
	/// <summary>
	/// Summary description for TitleTextForm.
	/// </summary>
	public class TitleTextForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Timer timer;
		private System.ComponentModel.IContainer components;

		private int tickCount;
		private bool busy = false;
		private System.Windows.Forms.Panel panel1;

		public TitleTextForm(string stringText)
		{
			InitializeComponent();
			if(Options.GetOption("unload", "ShowSplashScreen", "true") == "true") 
			{
				GraphicsPath gp = new GraphicsPath();

				FontFamily family = new FontFamily("Arial");
				StringFormat format = StringFormat.GenericDefault;
				int fontStyle = Convert.ToInt16(FontStyle.Bold);
				System.Int32 emSize = 100;

				gp.AddString("hp", family, fontStyle, emSize, new PointF(100, 150), format);
				gp.AddString(stringText, family, fontStyle, emSize, new PointF(400, 150), format);
				gp.AddEllipse(new Rectangle(10, 100, 330, 200));
				// Only the area inside the text and ellipse outlines is drawn and receives clicks.
				this.Region = new Region(gp);
				this.timer.Start();
			}
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// timer
			// 
			this.timer.Enabled = true;
			this.timer.Interval = 50;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Aqua;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(400, 432);
			this.panel1.TabIndex = 0;
			// 
			// TitleTextForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.DodgerBlue;
			this.ClientSize = new System.Drawing.Size(856, 310);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel1});
			this.Name = "TitleTextForm";
			this.Text = "Form1";
			this.ResumeLayout(false);

		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
			// Guards against a tick that arrives while the previous one is still running.
			if(busy)
				return;
			busy = true;

			// On the 21st tick, about one second at 50 ms each, the form disposes itself.
			if(++tickCount > 20)
				this.Dispose();

			// Each tick moves the form 7 pixels further right and down; for example, tick 10 puts
			// its corner at (70, 70).
			int move = tickCount * 7;
			this.BringToFront();
			this.Location = new Point(move, move);

			busy = false;
		}
	}
}
