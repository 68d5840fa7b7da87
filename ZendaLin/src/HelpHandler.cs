/*
 * Maps a panel type name to a numeric help template ID and passes it, along with the parent form's
 * window handle, to a native help function. Failures of the native call are shown to the user and
 * logged, not thrown.
 */
using System;
using System.Windows.Forms;

namespace ZendaLin
{
	/// <summary>
	/// Shows the context help page for a panel.
	/// </summary>
	public class HelpHandler
	{
		
		/// <summary>
		/// The DLL is resolved on the first call, so a missing file surfaces as an exception inside
		/// ShowHelp's try.
		/// </summary>
		[System.Runtime.InteropServices.DllImport ("..\\bin\\hpqtap08.dll", EntryPoint = "TapasHandleHelpButton", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public static extern void TapasHandleHelpButton (
			IntPtr hwnd, 
			IntPtr cueCtxDesc, 
			int ID
		);

		/// <summary>
		/// The private constructor leaves only the static members usable.
		/// </summary>
		private HelpHandler () {
		}

		public static void ShowHelp (Form Parent, string PanelType) {
			// Used when PanelType matches none of the names below.
			int templateID = 444;

   			if (PanelType == "Settings") 
   		templateID = 8011;
   			else   if (PanelType == "StartPanel") 
   		templateID = 8030;
   			else   if (PanelType == "SummaryPanel") 
   		templateID = 8040;
  			else   if (PanelType == "DevicePanel") 
   		templateID = 8060;
   			else   if (PanelType == "PhotoDatePanel") 
   		templateID = 8070;
   			else   if (PanelType == "CamDatePanel") 
   		templateID = 8080;
   			else   if (PanelType == "KeywordPanel") 
   		templateID = 8002;
   			else  if (PanelType == "ProgressPrintPanel") {
				// The stored option decides between two IDs, and GetOption writes "Single" as the
				// default the first time it is read.
				if ("Single" == Options.GetOption("unload", "ProgressPanel", "CopiesGallery"))
			templateID = 8020;//print both type ID
				else
			templateID = 8001;//copying type ID
   		}

			Log.Append("HelpUtil", "Calling Tapas id=" + templateID + " for screen " + PanelType);
	
			// Exceptions from the native call, such as a missing DLL, become a message box and a
			// log entry.
			try
			{
				TapasHandleHelpButton(Parent.Handle,IntPtr.Zero,templateID);
			}
			catch(Exception e) 
			{ 
				MessageBox.Show("Tapas call failed for id=" + templateID + ":" + e.Message, Res.StrErrTitle);
				Log.Append("HelpUtil", "Tapas call failed for id=" + templateID + ":" + e.Message);
			}
		}//end ShowHelp

	}//end HelpHandler

}// end ZendaLin
