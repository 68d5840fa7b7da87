using System;
using System.Windows.Forms;

using IXVEVO.CUE.Unload;
using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// The middle of the wizard window. LoadPage shows the panel of a UserFlow page, or runs the
	/// page's step and moves on to the next page.
	/// </summary>
	public class CenterPanel : System.Windows.Forms.Panel
	{
		// The panel shown now; GetPanelType names its class for the help.
		private Control _panel;

		// The details XML of the transferred files, taken from the unloader once the transfer is
		// over. Pages that change the files (Rename) replace it.
		private string _details;

		public CenterPanel()
		{
		}

		public void LoadPage(string page)
		{
			Log.Append("CenterPanel", "LoadPage " + page);

			// The flow reaches Print only after the transfer has ended.
			if (page == "Print")
				_details = Unloader.Instance.Details;

			// Cancel during the transfer skips every page up to the Summary: the Print page drops the
			// order, and the Panorama and InstantShare pages hand on no intents.
			if (DiaForm.Mode == DiaForm.FormMode.SKIP_TO_SUMMARY && page != "Summary" && page != "ImageZone")
			{
				if (page == "Print")
					PrintCopiesList.Instance.Clear();
				Intent.IntentsSkipped = true;
				MoveOn();
				return;
			}

			switch (page)
			{
				case "Device":
					if (DiaForm.IsDeviceSelected)
						MoveOn();
					else
						ShowPanel(new DevicePanel());
					break;
				case "Start":
					ShowPanel(new StartPanel());
					break;
				case "CamDate":
					if (DateCheck.Checker.BadDeviceDate(Unloader.Instance.DeviceTime))
						ShowPanel(new CamDatePanel());
					else
						MoveOn();
					break;
				case "PhotoDate":
					DateCheck.UpdateCandidateList();
					if (DateCheck.Checker.HasSuspiciousDates)
						ShowPanel(new PhotoDatePanel());
					else
						MoveOn();
					break;
				case "Progress":
					ProgressPrintPanel progress = new ProgressPrintPanel();
					ShowPanel(progress);
					progress.Initialize();
					break;
				case "Print":
					Print();
					MoveOn();
					break;
				case "Rename":
					if (Options.GetOption(DeviceSelection.CurrentDevice, "Rename", "false") == "true")
						_details = Rename.RenameFiles(_details);
					MoveOn();
					break;
				case "Panorama":
					if (Intent.Instance.PanoramaCount > 0 && Interactive)
						Intent.Instance.PanoFails = new VeltaTro.PanoramaRequester().SExecute(
							Unloader.Instance.Intents, _details, DeviceSelection.CurrentDevice);
					MoveOn();
					break;
				case "InstantShare":
					if (Intent.Instance.InstantShareCount > 0 && Interactive)
						new VeltaTro.EServiceRequester().Execute(
							Unloader.Instance.Intents, _details, DeviceSelection.CurrentDevice);
					MoveOn();
					break;
				case "DateFix":
					if (DateCheck.FixFirstDate != null)
						FixPhotoDates();
					MoveOn();
					break;
				case "Keyword":
					if (Options.GetOption(DeviceSelection.CurrentDevice, "ShowKeyword", "false") == "true")
						ShowPanel(new KeywordPanel());
					else
						MoveOn();
					break;
				case "ApplyKeyword":
					KeywordPanel.ApplyKeywords(_details);
					MoveOn();
					break;
				case "Snapfish":
					if (Intent.SnapfishTransfer)
						UploadToSnapfish();
					MoveOn();
					break;
				case "Summary":
					ShowPanel(new SummaryPanel());
					break;
				case "ImageZone":
					if (Options.GetOption("unload", "ShowImageZone", "true") == "true")
					{
						new VeltaTro.GalleryLauncher().LaunchGallery(_details);
						Intent.ViewerLaunched = true;
					}
					MoveOn();
					break;
				default:
					MoveOn();
					break;
			}
		}

		/// <summary>
		/// The class name of the shown panel, as HelpHandler maps it.
		/// </summary>
		public string GetPanelType()
		{
			if (_panel == null)
				return "";
			return _panel.GetType().Name;
		}

		// DateFix page: moves the transferred pictures' dates so the first one falls on the date
		// chosen on the PhotoDate page.
		private void FixPhotoDates()
		{
			DateCheck.Checker.NewFirstDate = DateCheck.FixFirstDate;
			DateCheck.Checker.FileMapping = _details;
			DateCheck.Checker.AdjustPhotoDates();
		}

		// Snapfish page: hands the transferred pictures, listed one a line in a temp file, to the
		// online service's uploader.
		private void UploadToSnapfish()
		{
			string listFile = System.IO.Path.GetTempPath() + "SnapfishUpload.txt";
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(_details);
			System.IO.StreamWriter list = new System.IO.StreamWriter(listFile);
			foreach (System.Xml.XmlNode node in doc.SelectNodes("fileInfo/file[status!='found']/pcpath"))
				list.WriteLine(node.InnerText);
			list.Close();
			int exitCode = VeltaTro.AppLauncher.RunApplication(Intent.SnapfishUploader, "", "-upload \"" + listFile + "\"");
			Log.Append("CenterPanel", "Snapfish upload exit code " + exitCode);
		}

		// A page with nothing to show: the form loads the next page as soon as this one is done.
		private void MoveOn()
		{
			DiaForm.AutoNext = true;
		}

		// Replaces the shown panel by the given one, filling the center.
		private void ShowPanel(Control panel)
		{
			Log.Append("CenterPanel", "ShowPanel " + panel.GetType().Name);
			SuspendLayout();
			if (_panel != null)
			{
				Controls.Remove(_panel);
				_panel.Dispose();
			}
			_panel = panel;
			_panel.Dock = DockStyle.Fill;
			Controls.Add(_panel);
			ResumeLayout(true);
		}

		/// <summary>
		/// Set by the progress page. A non-interactive transfer leaves the card's print, share and
		/// panorama marks to the user, as the summary then says.
		/// </summary>
		private bool Interactive
		{
			get { return Options.GetOption(DeviceSelection.CurrentDevice, "Interactive", "true") == "true"; }
		}

		// Print page: in print mode the copies order goes to the print program; a plain transfer
		// prints the card's DPOF order. Cancel after the transfer drops the order unprinted.
		private void Print()
		{
			Log.Append("CenterPanel", "Print");
			if (DiaForm.Mode == DiaForm.FormMode.SKIP_PRINT)
			{
				PrintCopiesList.Instance.Clear();
				return;
			}
			try
			{
				if (ProgressPrintPanel.IsPrinting)
				{
					string orderFile = System.IO.Path.GetTempPath() + "PrintOrder.xml";
					System.IO.StreamWriter writer = new System.IO.StreamWriter(orderFile);
					writer.Write(PrintCopiesList.Instance.XML);
					writer.Close();
					VeltaTro.AppLauncher.RunApplication("hpqprntw", "", "-order \"" + orderFile + "\"");
				}
				else if (Intent.Instance.PrintCount > 0 && Interactive)
					new VeltaTro.PrintRequester().Execute(Unloader.Instance.Dpof, _details, DeviceSelection.CurrentDevice);
			}
			catch (Exception e)
			{
				Log.Append("CenterPanel", "Print: " + e.Message);
				MessageBox.Show(Res.StrErrorNoPrintApp, ZendaLin.Res.StrErrTitle);
			}
		}
	}
}
