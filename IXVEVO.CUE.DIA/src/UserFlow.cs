using System;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// This class handles the IXVEVO NUP page flow.
	/// </summary>
	public class UserFlow
	{
		// List of possible files.
		private System.Collections.ArrayList _files = new System.Collections.ArrayList();

		// Index to go through the above list.
		private int _userStep = -1;

		public UserFlow()
		{
			// The order of these names is the page order.
			_files.Add(@"Device");
			_files.Add(@"Start");
			_files.Add(@"CamDate");
			_files.Add(@"PhotoDate");
			_files.Add(@"Progress");
			_files.Add(@"Print");
			_files.Add(@"Rename");
			_files.Add(@"Panorama");
			_files.Add(@"InstantShare");
			_files.Add(@"DateFix");
			_files.Add(@"Keyword");
			_files.Add(@"ApplyKeyword");
			_files.Add(@"Snapfish");
			_files.Add(@"Summary");
			_files.Add(@"ImageZone");
		}

		public string PageName
		{
			get
			{
				return (string)_files[_userStep];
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
				if( ++_userStep >= _files.Count )
				{
					_userStep = _files.Count;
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
