using System;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// This class handles the IXVEVO NUP page flow.
	/// </summary>
	public class UserFlow
	{
		// List of the page names.
		private System.Collections.ArrayList _pages = new System.Collections.ArrayList();

		// Index to go through the above list.
		private int _userStep = -1;

		public UserFlow()
		{
			// The order of these names is the page order.
			_pages.Add(@"Device");
			_pages.Add(@"Start");
			_pages.Add(@"CamDate");
			_pages.Add(@"PhotoDate");
			_pages.Add(@"Progress");
			_pages.Add(@"Print");
			_pages.Add(@"Rename");
			_pages.Add(@"Panorama");
			_pages.Add(@"InstantShare");
			_pages.Add(@"DateFix");
			_pages.Add(@"Keyword");
			_pages.Add(@"ApplyKeyword");
			_pages.Add(@"Snapfish");
			_pages.Add(@"Summary");
			_pages.Add(@"ImageZone");
		}

		public string PageName
		{
			get
			{
				return (string)_pages[_userStep];
			}
		}

		public void Restart()
		{
			// Sets 0, not -1, so the next NextStep skips "Device" and returns "Start".
			_userStep = 0;
		}

		public string NextStep
		{
			get
			{
				// Past the last page the index stops one past the end, so PreviousStep returns the
				// last page; PageName throws until PreviousStep or Restart brings it back into range.
				if( ++_userStep >= _pages.Count )
				{
					_userStep = _pages.Count;
					return null;
				}
				else
				{
					ZendaLin.Log.Append("UserFlow", "NextStep ("+PageName+")");
					return PageName;
				}
			}
		}

		public string PreviousStep
		{
			get
			{
				if( --_userStep >= 0 )
					return PageName;
				else
				{
					// Clamps at the first page, so repeated back steps never leave the index
					// negative.
					_userStep = 0;
					return null;
				}
			}
		}
	}
}
