/*
 * Reads and writes string options in an XML file in the temp folder, shaped as
 * options/device/name. The document is loaded once and cached in a static field. Refresh drops the
 * cache so the next access reloads from disk. Every SetOption writes the whole document back to
 * the file. A read that finds nothing stores the default it was given.
 */
using System;
using System.IO;
using System.Xml;
using NUnit.Framework;

namespace ZendaLin {

	/// <summary>
	/// This class manages option values for the system.  Anyone can ask
	/// for any random option value and they get to read from a common
	/// options file.  If the value doesn't exist, it will be created.
	/// </summary>
	[TestFixture]
	public class Options {
		
		private static XmlDocument doc = null;
		/// <summary>
		/// This is evaluated once, when the type is initialized, through startDir, which returns
		/// the temp path with its trailing separator.
		/// </summary>
		private static string path = startDir + @"options.xml";

		public static void Refresh() 
		{
			Log.Append("Options", "Refresh");
			doc = null;
		}// end Refresh

		/// <summary>
		/// Expects an already-fixed device name. It returns null when either the device node or the
		/// option node is missing.
		/// </summary>
		private static string GetOption (string device, string name) {
			ReadDocument();
			XmlNode n = doc.SelectSingleNode("options/"+device+"/"+name);
			string ret = (n == null) ? null : n.InnerText;
			Log.Append("Options", String.Format("private GetOption ({0},{1}) --> {2}", device, name, ret));
			return ret; 
		}

		/// <summary>
		/// Strips '#', space and '&amp;' so the result can be an element name and an XPath step,
		/// e.g. "Cam #1 &amp; Co" becomes "Cam1Co".
		/// </summary>
		private static string FixName (string device) {
			string name = device.Replace("#", "");
			name = name.Replace(" ", "");
			name = name.Replace("&", "");
			return name;
		}

		public static string GetOption (string device, string name, string defaultValue) {
			
			string newDevice = FixName(device);

			Log.Append("Options","Getting option for " + newDevice );

			string ret = GetOption(newDevice, name);
			if (ret == null) 
			{
				ret = defaultValue;
				// Writing the default means a later read finds it, even if a different default is
				// passed then.
				SetOption(newDevice, name, defaultValue);
			}

			Log.Append("Options", String.Format("GetOption ({0},{1},{2}) --> {3}",
							newDevice,
							name,
							defaultValue,
							ret));

			
			return ret;		
		}

		public static void SetOption (string device, string name, string value) {
			
			// Already-fixed names pass through unchanged, so calls from GetOption are unaffected.
			string devicename = FixName(device);

			Log.Append("Options", (String.Format("SetOption ({0},{1}) --> {2}", devicename, name, value)) );

			ReadDocument();

			XmlNode n = doc.SelectSingleNode("options/"+devicename);
			if (n == null) {
				Log.Append("Options","Creating device node for " + devicename);
				// New device elements go directly under the root options element.
				n = doc.CreateNode(XmlNodeType.Element, devicename, "");
				doc.DocumentElement.AppendChild(n);
			}

			XmlNode nn = n.SelectSingleNode(name);
			if (nn != null) {
				nn.InnerText = value;
			} else {
				XmlNode optionNode = doc.CreateElement (name);
				optionNode.InnerText = value;
				n.AppendChild(optionNode);
			}
			// Saves on every call, so each option change reaches the file immediately.
			doc.Save(path);
		}

		private static string startDir {
			get {
				string filepath = System.IO.Path.GetTempPath();
				Log.Append("Options", String.Format("startDir  = {0}", filepath));
				return filepath;
			}
		}

		[Test]
		public void TestOptions () {
			if (GetOption("unload", "lazy-dude", null) == null)
				SetOption("unload", "diligent-worker", "true");
			if (GetOption("unload", "diligent-worker", null) != "true") 
				throw new Exception("Options.Test failed");
		}

		public static void Reset() {
			Log.Append("Options", "Reseting the options XML file");
			if (File.Exists(path)) File.Delete(path);
		}

		/// <summary>
		/// Loads lazily. A missing file starts an empty &lt;options/&gt; root that is saved on the
		/// first SetOption.
		/// </summary>
		private static void ReadDocument() {
			if (doc == null) {
				doc = new XmlDocument();
				if (File.Exists(path)) {
					Log.Append("Options", "Reading XML file");
					doc.Load(path);
				} else {
					Log.Append("Options", "Create XML file");
					doc.LoadXml(@"<options/>");
				}
			}
		}

	}
}
