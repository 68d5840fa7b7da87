using System.Collections.Specialized;
using System.Xml;
using System.IO;
using ZendaLin;

namespace VeltaTro
{
	/// <summary>
	/// Summary description for ImageMapFile.
	/// </summary>
	public class ImageMapFile
	{
		static StringDictionary map = null;
		static string mapXml = null;
		public ImageMapFile()
		{
		}
		/// <summary>
		/// The map is cached and built again only for another XML, so a call after the pictures
		/// were renamed maps to the new names. Keys are camera file names without folders, and the
		/// first path seen for a duplicate name wins.
		/// </summary>
		public static StringDictionary ImageMap (string xmlString)
		{
			if (map != null && xmlString == mapXml) { return map;}
			mapXml = xmlString;
			map = new StringDictionary();
			// parse the string
			// map camerapath to pcpath
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(xmlString);
			// read the element containing the file info
			XmlNodeList fileNodes = xmlDoc.SelectNodes("fileInfo/file");
			foreach(XmlNode n in fileNodes)
			{
				string key = Path.GetFileName(n.SelectSingleNode("camerapath").InnerText);
				string value = n.SelectSingleNode("pcpath").InnerText;
				if (!map.ContainsKey(key))
				{
					map.Add(key, value);
				}
			}
			return map;
		}
	}
}
