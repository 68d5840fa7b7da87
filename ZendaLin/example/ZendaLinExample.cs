using System;
using System.Windows.Forms;
using ZendaLin;

namespace ZendaLinExample
{
	/// <summary>
	/// Opens ZendaLin's windows on a folder of pictures:
	///   ZendaLinExample.exe folder [gallery|reviewer|slideshow]
	/// Without a window name, the gallery opens.
	///   ZendaLinExample.exe --close
	/// signals the running example (same temp folder) to close.
	/// </summary>
	public class Example
	{
		static string folder;
		static Form mainForm;

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: ZendaLinExample.exe folder [gallery|reviewer|slideshow]");
				return 2;
			}
			if (args[0] == "--close")
			{
				Signal.SendCloseApplication();
				return 0;
			}
			Signal.CloseApplicationHandler += new Signal.AppSignal(OnCloseSignal);
			Signal.ListenForEvent();
			folder = System.IO.Path.GetFullPath(args[0]);
			string window = args.Length > 1 ? args[1].ToLower() : "";
			if (window == "reviewer")
				mainForm = Reviewer();
			else if (window == "slideshow")
				mainForm = SlideShow();
			else
				mainForm = Gallery();
			Application.Run(mainForm);
			if (mainForm is ReviewerWindow)
				foreach (string file in ((ReviewerWindow)mainForm).SelectionList.Photos)
					Console.WriteLine("selected: " + file);
			return 0;
		}

		/// <summary>
		/// Runs on the signal's thread, so the exit is handed to the UI thread.
		/// </summary>
		static void OnCloseSignal()
		{
			Console.WriteLine("close signal received");
			if (mainForm != null && mainForm.IsHandleCreated)
				mainForm.BeginInvoke(new MethodInvoker(Application.Exit));
		}

		static PhotoImageList Pictures()
		{
			PhotoImageList pictures = new PhotoImageList();
			pictures.ListMediaFiles(folder, MediaType.Picture, false);
			return pictures;
		}

		/// <summary>
		/// The gallery opens the folder as File > Browse Directory would.
		/// </summary>
		static Form Gallery()
		{
			GalleryWindow gallery = new GalleryWindow(false);
			((GallerySelector)gallery.Controls[0]).OpenDirectory(folder);
			return gallery;
		}

		/// <summary>
		/// Run on its own, the chosen pictures are written to standard output when it ends.
		/// </summary>
		static ReviewerWindow Reviewer()
		{
			ReviewerWindow reviewer = new ReviewerWindow();
			reviewer.Text = "Reviewer - " + folder;
			reviewer.Photos = Pictures();
			return reviewer;
		}

		static Form SlideShow()
		{
			return new SlideShowForm(Pictures(), 2, false);
		}
	}
}
