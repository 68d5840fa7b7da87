/*
 * Turns an intent XML document into a job list for an external program in the install's bin
 * folder, runs it and waits for it to exit. Execute counts the intents and maps each intent's
 * camera file name to a PC path through ImageMapFile. Intents outside the TurboApps category are
 * grouped by id in the output document; TurboApps intents go to a TurboAppLauncher that runs after
 * the program returns. The input document, output document and launcher are fields, so they are
 * kept between calls.
 */
using System;
using Microsoft.Win32;
using System.Xml;
using System.IO;
using System.Collections.Specialized;
using ZendaLin;

namespace VeltaTro
{
	/// <summary>
	/// Summary description for EServiceRequester.
	/// </summary>
	public class EServiceRequester : IIntentRequester
	{
		/// <summary>
		/// Fixed name in the temp folder, so each Execute that has intents overwrites the file
		/// written by the one before.
		/// </summary>
		private string outputFileName = Path.GetTempPath() + "execute.xml";
		private XmlDocument input;
		private XmlDocument output;
		private int count = -1;
		private string mapFileName;
		private TurboAppLauncher turboApp;
		
		public EServiceRequester()
		{
		}

		/// <summary>
		/// Checks the same registry value and bin path that AppLauncher builds when it is given no
		/// path. The install folder is joined without a separator, so it must end in a backslash.
		/// </summary>
		public bool Available()
		{
			// Look in the register and find the path
			const String HpqDirKey = "SOFTWARE\\MellaDor\\DigitalImaging";
			RegistryKey key = Registry.LocalMachine.OpenSubKey(HpqDirKey);
			if (key == null)
			{
				return false;
			}
      
			string hpqDir = (string)key.GetValue("InstallFolder");
			key.Close();
			if (hpqDir == null)
			{
				return false;
			}
        

			string BinPath = hpqDir + @"Digital Imaging\bin\hpqisiex.exe";
			if (!File.Exists(BinPath))
			{
				return false;
			}
			return true;
		}

		public int Count(string intent)
		{
			if (input == null)
				input = new XmlDocument();
			input.XmlResolver = null;
			input.LoadXml(intent);
			
			// Intents that contain a panorama element are left out. Execute uses the same query,
			// so this count matches the intents it inserts.
			XmlNodeList intents = input.SelectNodes("/intents/file/intent[not(panorama)]");
			count = intents.Count;
			return  count;
		}

		
		public void Configure(string device)
		{
			AppLauncher.LaunchApplication("hpqiscfg", "", device);
		}

		/// <summary>
		/// Returns 0 whatever Execute does.
		/// </summary>
		public int SExecute(string intent, string mapFile, string cueId)
        {
            Execute(intent, mapFile, cueId);
            return 0;
        }
		
		public void Execute(string intent, string mapFile, string cueId)
		{
			// Count also loads the intent into input, so input is not null after this call. With
			// zero intents the program is not launched.
			if (Count(intent) <= 0)
			{
				Log.Append("VeltaTro", "No eshare intents to execute");
				return ;
			}
			bool hasIntents = false;
			if (intent != "")
			{
				try
				{
					mapFileName = mapFile;
					if (input == null)
						input = new XmlDocument();
					output = new XmlDocument();						
					output.LoadXml("<ExecIntentList/>");

					StringDictionary map = ImageMapFile.ImageMap(mapFileName);

					input.LoadXml(intent);
					XmlNodeList intents = input.SelectNodes("/intents/file/intent[not(panorama)]");
					foreach(XmlNode n in intents)
					{
						hasIntents = true;
						string path = n.SelectSingleNode("../@path").InnerText;
						string filename = Path.GetFileName(path);
						Log.Append("VeltaTro", "inserting intent:" + filename);
						// StringDictionary gives null for a file name that is not in the map.
						this.InsertIntentFile(map[filename], n);
						
					}
				}
				catch
				{
					// A parse failure is only logged. Intents already inserted stay in output, and
					// the program still runs with them.
					Log.Append("VeltaTro", "Unhandled exception while trying to parse intent");
				}
			}
			string argString = "";
			if (hasIntents)
			{
				output.Save(outputFileName);
				argString += "-exec  \"" + outputFileName + "\" ";
			}
			// The context id is passed on every run, with or without an exec file.
			argString = argString + "-CtxID " + cueId;
			Log.Append("VeltaTro", "Calling Applauncher for hpqisiex");
			// Blocks until the program exits, so TurboApps intents run only after it.
			AppLauncher.RunApplication("hpqisiex", "", argString);
			if (turboApp != null)
			{
				turboApp.Execute();
			}
		}

		#region Internal Utilities
		private void InsertIntentFile(string file, XmlNode intent)
		{
			string id = intent.SelectSingleNode("@id").InnerText;
			string label = intent.SelectSingleNode("@label").InnerText;
			string category = intent.SelectSingleNode("@category").InnerText;
			string type = intent.SelectSingleNode("service/@type").InnerText;
			if (category == "TurboApps")
			{
				if (turboApp == null)
				{
					turboApp = new TurboAppLauncher();
				}
				turboApp.AddIntent(label, intent.InnerXml, file);
			}
			else
			{
				XmlNode xn = this.InsertIntent(id, label, type);
				xn = xn.SelectSingleNode("FileList");
				XmlNode fileProperties = this.AppendElement(xn, "FileProperties");
				this.AppendElement(fileProperties, "ViewName");
				this.AppendElementText(fileProperties, "FileName", file);
			}
		}

		private XmlNode InsertIntent(string intentId, string label, string type)
		{
			// Finds an Intent already added with this id, so files that share an intent share its
			// FileList. For example, two photos with intent id 7 give one Intent element with two
			// FileProperties.
			string selection = @"ExecIntentList/Intent[IntentId='" + intentId + @"']";
			XmlNode n = output.SelectSingleNode(selection);
			if (n != null) // then already exists
			{
				return n;
			}
			// add new node for this intent
			n = this.AppendElement(output.DocumentElement, "Intent");
			this.AppendElementText(n, "IntentId",	intentId);
			this.AppendElementText(n, "Label",		label	);
			this.AppendElementText(n, "Type",		type);
			this.AppendElement(n, "FileList");
			return n;
		}

		private void AppendElementText(XmlNode n, string element, string text)
		{
			this.AppendText(this.AppendElement(n, element), text);
		}

		private XmlNode AppendElement(XmlNode n, string element)
		{
			// Nodes are created from output because an XmlDocument only accepts children created
			// by that same document.
			return n.AppendChild(output.CreateElement(element));
		}
		private void AppendText(XmlNode n, string text)
		{
			n.AppendChild(output.CreateTextNode(text));
		}
		#endregion

	}
}
