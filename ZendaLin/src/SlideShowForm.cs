using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZendaLin
{
	/// <summary>
	/// Summary description for SlideShowForm.
	/// </summary>
	public class SlideShowForm : System.Windows.Forms.Form
	{
		#region members

		private System.Windows.Forms.PictureBox pictureBox;

		private MethodInvoker			invoker;
		/// <summary>
		/// Static: holds the most recently constructed form.
		/// </summary>
		private static SlideShowForm	theForm;
		private System.Threading.Thread	displayThread;

		private PhotoImageList	images;
		private int				currentImage	= 0;
		private PhotoImage		image;
		private int				delay;
		private bool			loopUntilClicked;

		#endregion
		#region constructors

		public SlideShowForm(PhotoImageList imageList, int seconds, bool loop)
		{
			InitializeComponent();

			delay = seconds;
			loopUntilClicked = loop;
			images = imageList;
			image = new PhotoImage();
			theForm = this;

			invoker = new MethodInvoker(DisplayPhoto);
			// The thread's first BeginInvoke needs the window handle.
			CreateHandle();
					
			displayThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.DisplayThread));
			displayThread.Start();
		}

		#endregion
		#region methods

		private void DisplayThread()
		{
			// Posts DisplayPhoto to the UI thread every delay seconds; for example, 3 gives 3000
			// ms. currentImage is only changed on the UI thread.
			while(currentImage <= images.Count)
			{
				BeginInvoke(invoker);
				System.Threading.Thread.Sleep(delay * 1000);
			}
		}

		private void DisplayPhoto()
		{
			// When looping, passing the last photo restarts at the first.
			if(currentImage >= images.Count && loopUntilClicked)
			{
				currentImage = 0;
			}

			if(currentImage < images.Count)
			{
				// Incremented before Open, so a photo that fails is not retried.
				image.PathName = images[currentImage++];
				try
				{
					image.Open();

					// scale pictures larger than the control
					image.Scale(pictureBox.Width);

					pictureBox.Image = image.ImageData;
				}
				catch(Exception)
				{
					// On volume corruption, skip the photo. A looping show that reaches the end
					// starts again on the next pass, so a list that all fails is not retried here.
					if(currentImage < images.Count || !loopUntilClicked)
						DisplayPhoto();
				}
			}
			else
			{
				// Without looping, the form closes itself after the last photo.
				Dispose();
			}
		}

		#endregion

		#region event handlers

		private void pictureBox_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The thread is stopped before base disposal, so it posts no further BeginInvoke calls
			// to a disposed form.
			if(displayThread.IsAlive)
			{
				displayThread.Abort();
				displayThread.Join();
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
   System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SlideShowForm)); 
   this.pictureBox = new System.Windows.Forms.PictureBox();
   this.SuspendLayout();
   // 
   // pictureBox
   // 
   this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
   this.pictureBox.Name = "pictureBox";
   this.pictureBox.Size = new System.Drawing.Size(340, 318);
   this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
   this.pictureBox.TabIndex = 0;
   this.pictureBox.TabStop = false;
   this.pictureBox.Click += new System.EventHandler(this.pictureBox_Click);
   // 
   // SlideShowForm
   // 
   this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
   this.BackColor = System.Drawing.SystemColors.Desktop;
   this.ClientSize = new System.Drawing.Size(340, 318);
   this.Controls.AddRange(new System.Windows.Forms.Control[] {
																 this.pictureBox});
   this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
   this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
   this.Name = "SlideShowForm";
   this.ShowInTaskbar = false;
   this.Text = "Form1";
   this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
   this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
