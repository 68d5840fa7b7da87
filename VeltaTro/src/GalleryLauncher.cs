/*
 * Builds a print-list XML file of photos and panoramas, hands it to a viewer program and waits for
 * the viewer to close. LaunchGallery writes the list to a fixed temp file through
 * CreateVPSXmlFile. That method takes PC paths from the details XML through FileList, appends
 * MpvWriter's panorama files and numbers every entry in order.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Collections;
using System.Xml;
using Microsoft.Win32;
using VeltaTro;

namespace VeltaTro
{
	/// <summary>
	/// Summary description for GalleryLauncher.
	/// </summary>
	public class GalleryLauncher : IGalleryLauncher
	{
		public GalleryLauncher()
		{
			
		}
		#region Public Methods
		public void LaunchGallery(string detailsFile)
		{
			// Fixed temp name, so each launch replaces the previous list.
			string FileName = Path.GetTempPath() + "VPSFile.xml";
			CreateVPSXmlFile(detailsFile, FileName);

			// call hpqvpswp with that xml file
			string args = "-view " + "\"" + FileName + "\"";
			AppLauncher.RunApplication("hpqvpswp", "", args);
		}
		#endregion

		#region Local Utilities
		private ArrayList FileList(string xmlString)
		{
			ArrayList theFiles = new ArrayList();
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(xmlString);
			// read the element containing the file info
			XmlNodeList fileNodes = xmlDoc.SelectNodes("fileInfo/file[status!='found']/pcpath");
			// The query keeps files whose status element exists and is not 'found'. In XPath, a
			// file element with no status child compares false and is left out.
			foreach(XmlNode n in fileNodes)
			{
				// get the pc file path
				theFiles.Add(n.InnerText);
			}
			return theFiles;
		}

		string xmlBase = "<?xml version='1.0' ?>" + cr +
			"<printlist>" + cr +
			"<parameters /> " + cr +
			"<files />" + cr +
			"</printlist>";
		private void CreateVPSXmlFile(string detailsFile, string outputFileName)
		{
			ArrayList theFiles = FileList(detailsFile);

			// add the panoramas if any
			ArrayList panoFiles = MpvWriter.GetPanoFiles();
			foreach(string pano in panoFiles)
			{
				theFiles.Add(pano);
			}
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xmlBase);

			// insert a node for each
			XmlNode files = xmlDoc.SelectSingleNode("printlist/files");
			// Numbering follows list order from 1. For example, a.jpg and b.tif plus one panorama
			// get 1, 2 and 3, with type values .jpg, .tif and the panorama's extension.
			int sequence = 1;
			foreach(string file in theFiles)
			{
				XmlNode n = xmlDoc.CreateElement("file");
				n.InnerText = file;

				XmlNode seq = xmlDoc.CreateNode(XmlNodeType.Attribute,"sequence","");
				seq.Value = sequence.ToString();
				n.Attributes.SetNamedItem(seq);

				XmlNode type = xmlDoc.CreateNode(XmlNodeType.Attribute,"type","");
				type.Value = Path.GetExtension(file);
				n.Attributes.SetNamedItem(type);
				
				files.AppendChild(n);
				sequence ++;
			}
			xmlDoc.Save(outputFileName);
		}
		#endregion

		/// <summary>
		/// Static, so it is set before the instance initializer that builds xmlBase reads it.
		/// </summary>
		private static string cr = Environment.NewLine;
	}
}
