using System;
using System.Collections;
using System.Windows.Forms;

using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// A gallery whose thumbnails each carry a CopiesSelection, bound to PrintCopiesList by the
	/// picture's camera name. The default count of the PrintControls sets every picture's count.
	/// </summary>
	public class CopiesGallery : GalleryPanel
	{
		/// <summary>
		/// Made by AddPrintControls.
		/// </summary>
		public PrintControls printControls;

		private bool _allowSelection;
		// The CopiesSelection of each thumbnail.
		private Hashtable _selections = new Hashtable();

		public CopiesGallery()
		{
			Log.Append("CopiesGallery", "CopiesGallery()");
		}

		/// <summary>
		/// When set, a click on a thumbnail selects it for printing or drops it from the order.
		/// </summary>
		public bool AllowSelection
		{
			set { _allowSelection = value; }
		}

		public void AddPrintControls(Control parent)
		{
			Log.Append("CopiesGallery", "AddPrintControls()");
			printControls = new PrintControls();
			printControls.Dock = DockStyle.Bottom;
			printControls.NumChangedHandler += new PrintControls.NumChanged(OnDefaultChanged);
			parent.Controls.Add(printControls);
		}

		protected override void RegisterClick(PictureControl thumbnail)
		{
			CopiesSelection selection = new CopiesSelection(thumbnail);
			selection.Dock = DockStyle.Bottom;
			selection.NumCopies = PrintCopiesList.GetNumCopies(FileNameMapping.CameraName(thumbnail.Path));
			selection.NumChangedHandler += new CopiesSelection.NumChanged(OnNumChanged);
			thumbnail.Controls.Add(selection);
			thumbnail.IsSelected = selection.NumCopies > 0;
			_selections[thumbnail] = selection;

			if (_allowSelection)
				thumbnail.ClickHandler += new PictureControl.Clicked(OnClicked);
		}

		private void OnNumChanged(PictureControl thumbnail, int number)
		{
			PrintCopiesList.SetNumCopies(FileNameMapping.CameraName(thumbnail.Path), number);
			thumbnail.IsSelected = number > 0;
		}

		private void OnClicked(PictureControl thumbnail)
		{
			Log.Append("CopiesGallery", "OnClicked (" + thumbnail.Path + ")");
			CopiesSelection selection = (CopiesSelection)_selections[thumbnail];
			// A selected picture gets the default count, at least one copy.
			if (selection.NumCopies > 0)
				selection.NumCopies = 0;
			else
				selection.NumCopies = Math.Max(PrintCopiesList.DefaultCopies, 1);
		}

		// The default count, or Clear All, applies to every picture.
		private void OnDefaultChanged(int number)
		{
			Log.Append("CopiesGallery", "OnDefaultChanged (" + number + ")");
			foreach (CopiesSelection selection in _selections.Values)
				selection.NumCopies = number;
		}
	}
}
