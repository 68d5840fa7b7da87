/*
 * Stages launch files in a turboapps folder under the current directory and then opens them. The
 * constructor empties that folder. AddIntent writes label.trb, which is the given XML with a first
 * blade naming label.txt added, and appends a file path to the label.txt list. Execute starts
 * every .trb it finds. Calling AddIntent twice with one label rewrites the .trb but grows the
 * list.
 */
using System.Collections;
using System.IO;
using System.Xml;
using System.Diagnostics;

namespace VeltaTro
{
	public class TurboAppLauncher
	{
		public TurboAppLauncher()
		{
			
			// Clears files left by earlier runs, making the folder on the first.
			Directory.CreateDirectory("turboapps");
			string[] files = Directory.GetFiles("turboapps");
			foreach (string file in files) 
			{
				File.Delete(file);
			}
		}

		public void AddIntent(string label, string turboAppXml, string file)
		{
			WriteTurboAppFile(label, turboAppXml);
			AppendToFileList(label, file);
		}

		public void Execute()
		{
			string[] files = Directory.GetFiles("turboapps", "*.trb");
			foreach (string file in files) 
			{
				ExecuteTurboApp(file);
			}
		
		}

		private void ExecuteTurboApp(string turboAppName)
		{
			// Rebuilds the full path from the bare file name before passing it to Process.Start.
			string turboAppPath = TempFileName(Path.GetFileName(turboAppName));
			Process.Start(turboAppPath);
		}

		private void WriteTurboAppFile(string label, string turboAppXml) 
		{
			Directory.CreateDirectory(TempFileName(""));
			string turboAppFileName = TempFileName(label + ".trb");
			
			// add the file info
			
			string fileInfo = "<blade><OpenFileList><fileName>"
				+ System.Security.SecurityElement.Escape(FileListName(label))
				+ "</fileName></OpenFileList></blade>";

			XmlDocument xmlDoc = new XmlDocument();
			// The XML must have a root element with a child named blades; otherwise
			// SelectSingleNode gives null and the next line throws.
			xmlDoc.LoadXml(turboAppXml);
			
			XmlNode blades = xmlDoc.DocumentElement.SelectSingleNode("blades");
			blades.InnerXml = fileInfo + blades.InnerXml;
			
			xmlDoc.Save(turboAppFileName);
		}


		private void AppendToFileList(string label, string file)
		{
			ArrayList list = ReadFileList(label);
			list.Add(file);
			WriteFileList(label, list);
		}

		private ArrayList ReadFileList(string label)
		{
			ArrayList list = new ArrayList();
			
			// A label with no list yet yields an empty list, so the first file added starts the
			// list.
			if (!File.Exists(FileListName(label))) return list;
			
			StreamReader reader = new StreamReader(FileListName(label));
			while(reader.Peek() != -1)
			{
				list.Add(reader.ReadLine());
			}
			
			reader.Close();
			
			
			return list;
		}

		private void WriteFileList(string label, ArrayList files)
		{
			// Rewrites the whole list file, replacing what ReadFileList read.
			StreamWriter writer = new StreamWriter(FileListName(label));
			
			foreach (string file in files) 
			{
				writer.WriteLine(file);
			}
			writer.Close();
		}
		
		private string FileListName(string label)
		{
			return TempFileName(label + ".txt");
		}
		
		private string TempFileName(string file)
		{
			return Directory.GetCurrentDirectory() + "\\turboapps\\" + file;
		}

	}
	
}
