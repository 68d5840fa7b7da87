/*
 * Renames unloaded files listed in a details XML. Every file entry whose status is not "found" has
 * its existing pcpath moved to a name built from a base name and a counter. The new path is
 * written back into the XML and into FileNameMapping.
 */
using System.IO;
using System.Xml;

using IXVEVO.CUE.Unload;
using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// This class operates on a details XML to rename the unloaded files.
	/// </summary>
	public class Rename
	{
		public static string RenameFiles(string detailsXml)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, loading the XML does not fetch external resources.
			doc.XmlResolver = null;
			doc.LoadXml(detailsXml);

			foreach (XmlNode node in doc.SelectNodes(
				"fileInfo/file[status!='found']/pcpath"))
			{
				node.InnerText = ChangeName(node.InnerText);
			}

			return doc.OuterXml;
		}

		static string TextFromNode(XmlNode node, string xpath)
		{
			return node.SelectSingleNode(xpath).InnerText;
		}

		/// <summary>
		/// The base name and counter are read once, at type initialization, for the device current
		/// at that moment. The counter keeps rising across calls and is not written back to the
		/// options here.
		/// </summary>
		static string baseName = 
			Options.GetOption(DeviceSelection.CurrentDevice, 
			"RenameBase", Res.StrRenameBase);
		static int counter = int.Parse(Options.GetOption(
			DeviceSelection.CurrentDevice, "RenameCounter", "0"));

		static string ChangeName(string oldName)
		{
			string newName = oldName;
			// Tries names until one is free. For example, base "pic" with counter 7 gives
			// dir\pic007.JPG, then pic008 if that name exists; d3 pads to at least three digits.
			while (File.Exists(newName))
			{
				newName = string.Format(@"{0}\{1}{2:d3}{3}",
					Path.GetDirectoryName(oldName),
					baseName,
					counter++,
					Path.GetExtension(oldName));
			}

			File.Move(oldName, newName);

			FileNameMapping.RenameFile(oldName, newName);
			return newName;
		}
	}
}
