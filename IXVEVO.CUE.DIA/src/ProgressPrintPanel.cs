/*
 * Extends the unload progress view with a print-selection mode. When the "unload/ProgressPanel"
 * option is "CopiesGallery", which is also the default, a CopiesGallery with print controls
 * replaces the base view. In that mode each transferred image gets a default copy count before its
 * thumbnail is added. Any other option value falls through to the base panel's own layout. The
 * static isPrinting flag chosen at panel creation steers both overrides and is exposed through
 * IsPrinting.
 */
using System.Windows.Forms;

using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	public class ProgressPrintPanel : ProgressViewPanel
	{
		private static bool isPrinting;
		private System.ComponentModel.IContainer components = null;
		private CopiesGallery printGallery;

		#region Constructors
		/// <summary>
		/// CreateProgressPanel has already run from the base constructor by the time this body
		/// starts, so isPrinting and printGallery are already set here.
		/// </summary>
		public ProgressPrintPanel() 
		{
			Log.Append("ProgressPrintPanel",  "ProgressPrintPanel() -- Begin");

			InitializeComponent();

			ButtonPanel.ShowHelpButton(true);

			Log.Append("ProgressPrintPanel",  "ProgressPrintPanel() -- End");
		}

		/// <summary>
		/// Reflects the choice of the most recently created panel, because the flag is static and
		/// each CreateProgressPanel call overwrites it.
		/// </summary>
		public static bool IsPrinting
		{
			get
			{
				return isPrinting;
			}
		}

		#endregion

		#region implementation

		protected override void CreateProgressPanel()
		{
			Log.Append("ProgressPrintPanel", "CreateProgressPanel() - begin");

			// Check to see which mode we use - single file display or gallery
			string mode = Options.GetOption("unload", 
				"ProgressPanel", "CopiesGallery"); 
			// Get mode from option file, defaulting to CopiesGallery

			isPrinting = mode == "CopiesGallery";
			// In print mode base.CreateProgressPanel is skipped, so the base progressPanelMode
			// stays null. Base AddNewImage then treats it as not "Single" and calls AddToGallery,
			// which reaches the print branch below.
			if (!isPrinting) 
			{
				base.CreateProgressPanel();
			}
			else
			{
				printGallery = new CopiesGallery();
				printGallery.Dock = System.Windows.Forms.DockStyle.Fill;
				printGallery.AutoScroll = true;
				printGallery.DockPadding.All = 15;
				Controls.Add(printGallery);

				printGallery.AllowSelection = true;
				printGallery.AddPrintControls(this);

				Controls.Add(panel1);
				// The status strip takes the print controls' background so the bottom area matches
				// the gallery.
				System.Drawing.Color backColor = printGallery.printControls.BackColor;
				statusLabel.BackColor = backColor;
				progressBar1.BackColor = backColor;
				panel1.BackColor = backColor;
			}

			Log.Append("ProgressPrintPanel", "CreateProgressPanel() - end");
		}

		protected override void AddToGallery(string pcName, string cameraName)
		{
			Log.Append("ProgressPrintPanel", "AddToGallery()");

			if (!isPrinting) 
			{
				base.AddToGallery(pcName, cameraName);
				return;
			}

			int numCopies = PrintCopiesList.DefaultCopies;

			Log.Append("ProgressPrintPanel", 
				string.Format("{0} (number of copies = {1})", pcName, numCopies));

			// Only a zero count is overwritten, so a copy count already set for this camera name
			// is kept.
			if (PrintCopiesList.GetNumCopies(cameraName) == 0)
				PrintCopiesList.SetNumCopies(cameraName, numCopies);

			printGallery.AddThumbnail(pcName);
		}
		#endregion

		protected override void OnInitDone()
		{
			Log.Append("ProgressViewPanel", "OnInitDone");

			// DPOF content must be set before base.OnInitDone, which starts the unload.
			PrintCopiesList.Instance.SetDpofContent(unloader.Dpof);

			base.OnInitDone();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
