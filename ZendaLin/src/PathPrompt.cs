/*
 * Wraps the standard Windows folder, open and save dialogs, and cleans up typed paths. The dialog
 * helpers return whatever path the dialog holds once it closes, without checking whether the user
 * pressed OK or Cancel. ValidPath and ValidatePathChars rewrite unwanted characters; the latter
 * also pushes the result back into a TextBox through ReplaceText, which beeps and keeps the caret
 * where it was.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ZendaLin {

	/// <summary>
	/// Simple utility function for firing a path picker.  Uses standard
	/// dialog boxes for Windows.
	/// </summary>
	public class PathPrompt {

		/// <summary>
		/// On cancel, SelectedPath still holds the path passed in, so that path is returned.
		/// </summary>
		public static string PromptForDirectory (string description, string path) {
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.SelectedPath = path;
			dlg.Description = description;
			dlg.ShowDialog();
			return dlg.SelectedPath;
		}

		public static string PromptForPlayListSave (string prompt, string path) {
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = Res.StrPlayListFilter;
			// RestoreDirectory puts the process's current directory back after the dialog closes.
			dlg.RestoreDirectory = true;
			dlg.FileName = path;
			dlg.ShowDialog();
			return dlg.FileName;
		}

		public static string PromptForPlayList (string prompt, string path) {
			return OpenFilePrompt(path, Res.StrPlayListFilter);
		}

		public static string PromptForExeFile (string prompt, string path) {
			return OpenFilePrompt(path, Res.StrExeFileFilter);
		}

		public static string PromptForImageFile (string path) {
			return OpenFilePrompt(path, Res.StrImageFileFilter);
		}
		
		/// <summary>
		/// Each invalid path character becomes '.', e.g. "a|b" becomes "a.b". When no such
		/// character is present, the input is returned unchanged.
		/// </summary>
		public static string ValidPath(string path) {
			Log.Append("PathPrompt", "ValidPath: " + path);
			int pos = path.IndexOfAny(Path.InvalidPathChars);
			if (pos != -1) {
				string validPath = path;
				char[] invalidChars = Path.InvalidPathChars;
				foreach (char invalid in invalidChars) {
					Log.Append("PathPrompt", "BAD CHAR: " + invalid);
					validPath = validPath.Replace(invalid, '.');
				}
				Log.Append("PathPrompt", "New Path: " + validPath);
				return validPath;
			} else 
				return path;
		}

		/// <summary>
		/// Drops leading spaces, then turns invalid path characters and \ / : * ? . into '_', e.g.
		/// " my.pic" becomes "my_pic". The box is touched only when the text changed.
		/// </summary>
		public static void ValidatePathChars(TextBox box) {
			string path = box.Text;
			string validPath = path;

			Log.Append("PathPrompt", "ValidatePathChars: " + path);

			char[] otherInvalidFileNameChars = {'\\', '/', ':', '*', '?', '.'};
			while (validPath.Length>0 && validPath.StartsWith(" "))
				validPath = validPath.Substring(1);
			if (validPath.IndexOfAny(Path.InvalidPathChars) != -1 
				|| validPath.IndexOfAny(otherInvalidFileNameChars) != -1) {
				foreach (char invalid in Path.InvalidPathChars) 
					validPath = validPath.Replace(invalid, '_');
				foreach (char invalid in otherInvalidFileNameChars) 
					validPath = validPath.Replace(invalid, '_');
				Log.Append("PathPrompt", "ValidatePathChars Change: " + validPath);
			}
			if (path != validPath) ReplaceText(box, validPath);
		}

		/// <summary>
		/// The old caret and selection are put back after the text is replaced, so typing continues
		/// in the same place.
		/// </summary>
		public static void ReplaceText(TextBox box, string newText) {
			Beep.MessageBeep(Beep.MessageBeepType.Error);
			int curCaretPos = box.SelectionStart;
			int selectionLength = box.SelectionLength;
			box.Text = newText;
			box.SelectionStart = curCaretPos;
			box.SelectionLength = selectionLength;
		}

		/// <summary>
		/// Shows a save dialog with name validation off and displays the chosen name in a message
		/// box.
		/// </summary>
		public static string TestPromptDirectory(string path) {
			SaveFileDialog fileList = new SaveFileDialog();
			fileList.ValidateNames=false;
			fileList.RestoreDirectory = true;
			fileList.InitialDirectory=@"u:\photos";
			fileList.ShowDialog();
			if (fileList.FileName != null)
				MessageBox.Show("File = " + fileList.FileName);
			return fileList.FileName;
		}

		/// <summary>
		/// Multiselect is on, so every chosen file comes back in FileNames.
		/// </summary>
		public static string[] PromptForImageFiles (string path) {
			 OpenFileDialog fileList = new OpenFileDialog();
			 fileList.Filter = Res.StrImageFileFilter;
			 fileList.Multiselect=true;
			 fileList.InitialDirectory=path; 
			 fileList.ShowDialog();
			 return fileList.FileNames;
		}

		/// <summary>
		/// Single-select open dialog shared by the playlist, executable and image prompts; only the
		/// filter differs.
		/// </summary>
		public static string OpenFilePrompt(string path, string filter) {
			OpenFileDialog fileList = new OpenFileDialog();
			fileList.Filter = filter;
			fileList.Multiselect=false;
			fileList.InitialDirectory=path; 
			fileList.RestoreDirectory = true;
			fileList.ShowDialog();
			return fileList.FileName;
		}
	}
}
