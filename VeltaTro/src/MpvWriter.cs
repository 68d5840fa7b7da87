using System;
using System.Xml;
using System.Collections;

namespace VeltaTro
{
	/// <summary>
	/// Writes an MPV manifest xml file listing still images.
	/// </summary>
	public class MpvWriter
	{
		// They're used in xml like:
		//  xmlns:mpv="http://ns.osta.org/mpv/1.0/"
		private const string strUrlFile = "http://ns.osta.org/manifest/1.0/";
		private const string strUrlMpvp = "http://ns.osta.org/mpv/presentation/1.0/";
		private const string strUrlMpv  = "http://ns.osta.org/mpv/1.0/";
		private const string strUrlNmf  = "http://ns.osta.org/nmf/1.0/";
		private const string strUrlDc   = "http://purl.org/dc/elements/1.1/";

		private const string xpathAlbum  = "file:Manifest/mpvp:Album/mpvp:Foreground";
		private const string xpathAssets = "file:Manifest/mpv:AssetList";

		// used to build ID names (e.g. ID0, ID1, etc.)
		private int imageNumber;
		private XmlDocument d;
		private XmlElement assetList;
		private XmlElement albumList;
		private XmlNamespaceManager  nameMgr;
		/// <summary>
		/// Shared by every instance and never cleared here, so each remembered path is added to
		/// every later manifest built by the first CreateXmlFile overload.
		/// </summary>
		static ArrayList additionalFiles = new ArrayList();

		public MpvWriter()
		{
		}

		/// <summary>
		/// Remember an additional file (e.g. a stitched panorama) to be listed in the manifest.
		/// </summary>
		/// <param name="filePath">path of the file</param>
		public static void RememberFile(String filePath)
		{
			additionalFiles.Add(filePath);
		}

		/// <summary>
		/// Returns the shared list itself, so a caller that changes it changes what later manifests
		/// include.
		/// </summary>
		public static ArrayList GetPanoFiles()
		{
			return additionalFiles;
		}

		/// <summary>
		/// Build an MPV manifest of the given files plus all remembered files and save it.
		/// </summary>
		/// <param name="files"></param>
		/// <returns>did we produced a well formed MPV xml file?</returns>
		public bool CreateXmlFile(string fileName, string title, ArrayList files)
		{
			d = new XmlDocument();

			PopulateNameTable();

			AddMpvCoreXml(title);

			// These queries need nameMgr and the skeleton, so PopulateNameTable and AddMpvCoreXml
			// must run first.
			albumList = (XmlElement) d.SelectSingleNode(xpathAlbum, nameMgr);
			assetList = (XmlElement) d.SelectSingleNode(xpathAssets, nameMgr);

			// A copy, so the caller's list gains no remembered files and keeps its order.
			files = new ArrayList(files);
			String[] StillsYouveSeen = additionalFiles.ToArray(typeof(String)) as String[];
			foreach (String s in StillsYouveSeen)
				files.Add(s);

			if (files.Count == 0)
                return false;	// We are empty, keep quiet

			files.Sort();

			String[] moreFiles = files.ToArray(typeof(String)) as String[];
			foreach (String file in moreFiles)
				AddFile(file);

			// save the generated xml file to "fileName"
			XmlTextWriter w = new XmlTextWriter(fileName, null);
			// With a null encoding, XmlTextWriter writes UTF-8.
			d.Save(w);
			w.Close();

			return true;
		}

		/// <summary>
		/// Build an MPV manifest of the given files, each with a screen and a thumbnail rendition, and save it.
		/// </summary>
		/// <param name="files"></param>
		/// <returns>did we produced a well formed MPV xml file?</returns>
		public bool CreateXmlFile(string fileName, string title, ArrayList files, ArrayList screen, ArrayList thumbnails)
		{
			if (files.Count == 0)
                return false;	// We are empty, keep quiet

			d = new XmlDocument();

			PopulateNameTable();

			AddMpvCoreXml(title);

			albumList = (XmlElement) d.SelectSingleNode(xpathAlbum, nameMgr);
			assetList = (XmlElement) d.SelectSingleNode(xpathAssets, nameMgr);

			int panoCounter = 0;

			String[] moreFiles = files.ToArray(typeof(String)) as String[];
			foreach (String file in moreFiles)
			{
				AddFileWithThumbnail(file, screen[panoCounter] as String, thumbnails[panoCounter] as String);
				panoCounter++;
			}

			// save the generated xml file to "fileName"
			XmlTextWriter w = new XmlTextWriter(fileName, null);
			d.Save(w);
			w.Close();

			return true;
		}

		private void AddFileWithThumbnail(string fileName, string screen, string thumbnail)
		{
			// build an ID (e.g. ID0...ID1...)
			string baseTag = "ID" + (imageNumber++).ToString();
			// add ID? to the album reference list (e.g. <mpv:StillRef idRef="ID0"/>)
			AddToAlbum(baseTag);

			// imageNumber is never reset, so a second manifest from the same instance continues
			// the numbering. Example: imageNumber 3 gives the still ID3, the screen ID3_1 and the
			// thumbnail ID3_0; the underscore keeps them apart from the still ID31 or ID30.
			string panoTag = baseTag + "_1";
			string thumbTag = baseTag + "_0";

			// add ID? to the asset list (e.g. <mpv:Still id="ID0"><mpv:LastURL>C:\temp\x.jpg</mpv:LastURL></mpv:Still>)
			AddAsset(screen, panoTag);
			AddAsset(thumbnail, thumbTag);
			// The screen and thumbnail assets are listed before the full-size asset whose
			// renditions refer to them.
			XmlElement PanoAsset = AddAsset(fileName, baseTag);

			AddRendition(PanoAsset, "screen", panoTag);
			AddRendition(PanoAsset, "thumbnail", thumbTag);
		}

		private void AddRendition(XmlElement parent, string type, string refId)
		{
			XmlElement renditionElement = AddElement(parent, "mpv:Rendition");
            renditionElement.SetAttribute("renditionUsage", strUrlMpv, type);

			XmlElement StillRefElement = AddElement(renditionElement, "mpv:StillRef");
            StillRefElement.SetAttribute("idRef", strUrlMpv, refId);
		}

		private void AddFile(string fileName)
		{
			// build an ID (e.g. ID0...ID1...)
			string id = (imageNumber++).ToString();
			
			// add ID? to the album reference list (e.g. <mpv:StillRef idRef="ID0"/>)
			AddToAlbum("ID" + id);

			// add ID? to the asset list (e.g. <mpv:Still id="ID0"><mpv:LastURL>C:\temp\x.jpg</mpv:LastURL></mpv:Still>)
			AddAsset(fileName, "ID" + id);
		}

		private void AddToAlbum(string refId)
		{
			XmlElement AlbumRefEl = AddElement(albumList, "mpv:StillRef");
			AlbumRefEl.SetAttribute("idRef", strUrlMpv, refId);
		}

		private XmlElement AddAsset(string fileName, string refId)
		{
			XmlElement StillEl = AddElement(assetList, "mpv:Still");
            StillEl.SetAttribute("id", strUrlMpv, refId);
			XmlElement LastUrlEl = AddElement(StillEl, "mpv:LastURL");
			LastUrlEl.InnerText = fileName;
			return StillEl;
		}
		// The following functions could have been part of the MPV manifest's constructor.
		// I didn't for clarity.
		void PopulateNameTable()
		{
			nameMgr = new XmlNamespaceManager(d.NameTable);
			nameMgr.AddNamespace("file", nameSpaceUri("file"));
			nameMgr.AddNamespace("mpv", nameSpaceUri("mpv"));
			nameMgr.AddNamespace("mpvp", nameSpaceUri("mpvp"));
			nameMgr.AddNamespace("nmf", nameSpaceUri("nmf"));
			nameMgr.AddNamespace("dc", nameSpaceUri("dc"));
		}

		void AddMpvCoreXml(string title)
		{
			XmlNode manifestNode, metadataNode, filemanifestNode, profileNode;
			// add required elements (see MPV spec)
			manifestNode = AddElement(d, "file:Manifest");
			metadataNode = AddElement(manifestNode, "nmf:Metadata");
			filemanifestNode = AddElement(metadataNode, "file:ManifestProperties");
			profileNode = AddElement(filemanifestNode, "file:ProfileBag");
			AddElement(profileNode, "file:Profile").InnerXml = strUrlMpv;
			AddElement(profileNode, "file:Profile").InnerXml = strUrlMpvp;

			// From here metadataNode holds Album, so Foreground is created under Album and
			// AssetList directly under Manifest, matching xpathAlbum and xpathAssets.
			metadataNode = AddElement(manifestNode, "mpvp:Album");
			filemanifestNode = AddElement(metadataNode, "nmf:Metadata");
			profileNode = AddElement(filemanifestNode, "dc:Properties");
			AddElement(profileNode, "dc:title").InnerText = title;

			AddElement(manifestNode, "mpv:AssetList");
			AddElement(metadataNode, "mpvp:Foreground");
		}

		// This method is used to encapsulate the workload of an XmlWrite and referneces the
		// constants defined in this class.
		XmlElement AddElement(XmlNode parent, string elementName)
		{
			// assume xmlns:foo="xxx" format
			string ns = elementName.Substring(0, elementName.IndexOf(":"));
			// elementName must contain a colon; without one IndexOf returns -1 and the prefix
			// Substring throws.
			string tag = elementName.Substring(elementName.IndexOf(":") + 1);
			// A prefix unknown to nameSpaceUri gets the empty namespace URI.
			XmlElement newEl = d.CreateElement(ns, tag, nameSpaceUri(ns));
			parent.AppendChild(newEl);
			return newEl;
		}

		// This method returns the URI string to support tagging of a namespace
		// Creates what will later display as an xlmns="" line in an xml file.
		private string nameSpaceUri(string nameSpace)
		{
			if (nameSpace == "mpv")  return strUrlMpv;
			if (nameSpace == "mpvp") return strUrlMpvp;
			if (nameSpace == "file") return strUrlFile;
			if (nameSpace == "dc")   return strUrlDc;
			if (nameSpace == "nmf")  return strUrlNmf;
			return "";	// Not really a good state to be in.
		}
	}

}
