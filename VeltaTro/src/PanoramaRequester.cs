using System;
using Microsoft.Win32;
using System.Diagnostics;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text;
using System.Globalization;
using HPQUTILLib;


namespace VeltaTro
{
	/// <summary>
	/// Hands panorama photo sequences from an intent document to an installed stitching application.
	/// </summary>
	public class PanoramaRequester : IIntentRequester
	{

		private enum TStitchingType
		{
			STITCH_ARCSOFT = 300,
			STITCH_HP = 301,
			NO_STITCH = 302
		}

		private const string PMKKey = @"SOFTWARE\ArcSoft\Panorama Maker\XML_Import";
		private const string HpBaseKey = @"SOFTWARE\Velvito-Calmelix\DigitalImaging\Panorama Stitching\XML_Import";
		
		// field names under the above key
		private const string versionKey = "XmlVersion";
		private const string appPathKey = "AppName";

		ArrayList sequences;			// panorama id's being referenced in intent doc
		
		/// <summary>
		/// Set to the full sequence count on fatal errors and incremented per failed sequence
		/// otherwise; it is not reset here, and SExecute returns it.
		/// </summary>
		int failures = 0; // number fo sequences we failed on.
		/// <summary>
		/// Every sequence writes this same temp file, so each settings file is overwritten by the
		/// next.
		/// </summary>
		string panXmlFile =	Path.GetTempPath() + "Panorama.XML";

		// Xml version for Pan Maker, copied from part of "Panorama Maker XML.doc".
		static string cr = Environment.NewLine;

		string xmlArcsoftBase = "<?xml version='1.0' encoding='utf-8' ?>" + cr +
			"<printlist version='2'>" +
			"	<parameters/>" +
			"	<files/>" + cr +
			"</printlist>";

		// Xml version for Stitching Software
		string xmlHPBase = "<?xml version='1.0' encoding='utf-8' ?>" + cr +
			"<PanoramaDefinition xmlns:xsd='http://www.w3.org/2001/XMLSchema' xmlns:xsi='http://www.w3.org/2001/XMLSchema' Version='1.0'>" + cr +
			"	<parameters>" + cr +
			"	</parameters>" + cr +
			"	<files/>" + cr +
			"</PanoramaDefinition>";

		TStitchingType StitchType = TStitchingType.NO_STITCH;

		// XML keys for Pan Maker, copies from "PanoramaMaker XML.doc"
		string xmlRegistration = "	<showui>true</showui>";
		string xmlWelcome = "	<showui>false</showui>";
		/// <summary>
		/// {0} is filled with the photo count by string.Format.
		/// </summary>
		string xmlLayout = "	<showui>false</showui>" +
			"	<width>{0}</width>" +
			"	<height>1</height>" +
			"	<horizwrap>false</horizwrap>" +
			"	<cameralens>Automatic</cameralens>" +
			"	<outputsize>Original</outputsize>";
		string xmlSelection = "   <showui>false</showui>" +
			"   <autonext>true</autonext>";
		string xmlConfirm = "	<showui>true</showui>" +
			"	<autocrop>true</autocrop>" +
			"	<autoexposure>true</autoexposure>" +
			"	<exitoncancel>close</exitoncancel>";
		/// <summary>
		/// {0} is the output folder and {1} the output file name.
		/// </summary>
		string xmlSave = "	<showui>false</showui>" + cr +
			"	<outputfolder>{0}</outputfolder>" +
			"	<outputfile>{1}</outputfile>" +
			"	<outputfiletype>JPG</outputfiletype>" +
			"	<jpegquality>90</jpegquality>";
		
		//XML keys for Stitching Software
		string xmlHpLayout =
			"	<width>{0}</width>" +
			"	<height>1</height>" +
			"	<exposureadj>false</exposureadj>" +
			"	<autocrop>true</autocrop>" +
			"	<direction>left-to-right</direction>" +
			"	<orientation>horizontal</orientation>" +
			"	<startposition>top-left</startposition>";
			//Save key: output settings added to enable automatic underlay of stitched pano
		string xmlHpSave = "	<outputfolder>{0}</outputfolder>" +
			"	<outputfile>{1}</outputfile>" +
			"	<outputfiletype>JPG</outputfiletype>" +
			"	<jpgquality>90</jpgquality>";
			
		//-----manage the structure and document producing the modified panorama file
		XmlDocument doc = new XmlDocument();

		const int IDS_PANO_EXCEPTION = 5402;
		const int IDS_NO_STITCHING_SW = 5403;
		const int IDS_XML_PROBLEM = 5404;
		const int IDS_PANO_REG_ERR = 5405;
		const int IDS_PANO_RESTITCH = 5406;
		const int IDS_PANO_PSA_FAIL = 5407;

		const int IDS_TITLE = 3214;

		public PanoramaRequester()
		{
		}

		/// <summary>
		/// Check whether a supported stitching application is registered.
		/// </summary>
		/// <returns>if the registry has one of our keys.</returns>
		public bool Available()
		{
			SetStitchingType();
			if (StitchType == TStitchingType.NO_STITCH)
				return false;
			return true;
		}

		/// <summary>
		/// Interpret the intent and process it (May not be called from main ui thread)
		/// This writes the intent file we need and spawns the application. 
		/// </summary>
		/// <param name="intent"></param>
		public void Execute(string intent, string mapInfo, string cueId)
		{
			StringDictionary fileMapping;		//intent dictionary & LUT for clients file paths.

			try
			{
				SetStitchingType();

				// find out what has to be done
				Count(intent);

				// prepare stuff that is common to all files
				fileMapping = ImageMapFile.ImageMap(mapInfo);
				// repeat for every stitching sequence


				foreach (string panId in sequences)
				{
					ExecuteStitching(intent, panId, fileMapping);
				}
			}
			catch (Exception e)
			{
				// ExecuteHPStitching throws CANCEL_ALL when the program exits with code 11; every
				// sequence is then counted failed with no message.
				if (e.Message == "CANCEL_ALL")
				{
					failures = sequences.Count;
					return;
				}

				// if something goes wrong, we just tell the user that
				ISystem s = new SystemClass();
				MessageBox.Show(s.GetLocalString(IDS_PANO_EXCEPTION) + e.Message, s.GetLocalString(IDS_TITLE));
				// This catch also covers a missing layout, an empty photo list and registry
				// errors, so one failing sequence stops the rest and all are counted failed.
				failures = sequences.Count;
			}
		}

		public void Configure(string device)
		{
			// This class needs no configuration.
		}

		/// <summary>
        /// Called to count the # of stitches needed before actually transfering the images.
		/// works out the sequences referenced in the intent doc
		/// </summary>
		/// <param name="intent">entir intent xml as string</param>
		/// <returns>number of sequences</returns>
		public int Count(string intent)
		{
			//create new sequence ArrayList
			sequences = new ArrayList();
			
			//process intent data
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(intent);

			//set base xpath query for panid nodes
			string xPath = "/intents/file/intent/panorama/panid";

			string s;

			//evaluate panid nodes
			foreach (XmlNode n in doc.SelectNodes(xPath))
			{
				s = n.InnerXml;
				// Each panid is kept once, in first-seen order. Example: panid values a, b, a give
				// sequences a, b and a count of 2.
				if (sequences.IndexOf(s) == -1)
					sequences.Add(s);
			}
			return sequences.Count;
		}

		/// <summary>
		/// synchronous call to do a transfer to the printer given this request.
		/// </summary>
		/// <param name="intent">entire intent doc as string</param>
		/// <param name="mapFile">path to the intent file</param>
		/// <returns>count of failures</returns>
		public int SExecute(string intent, string mapFile, string cueId)
		{
			Execute(intent, mapFile, cueId);
			return failures;
		}

		/// <summary>
		/// Execute the stitching of a single photoset with the registered stitching application.
		/// </summary>
		/// <param name="intent"></param>
		/// <param name="panId"></param>
		/// <param name="fileMapping"></param>
		private void ExecuteStitching(string intent, string panId, StringDictionary fileMapping)
		{
			if (StitchType == TStitchingType.STITCH_ARCSOFT)
			{
				ExecuteArcsoftStitching(intent, panId, fileMapping);
			}
			else if (StitchType == TStitchingType.STITCH_HP)
			{
				ExecuteHPStitching(intent, panId, fileMapping);				
			}
			else
			{
				failures = sequences.Count;
				ISystem s = new SystemClass();
				throw new Exception(s.GetLocalString( IDS_NO_STITCHING_SW));
			}
		
		}
		/// <summary>
		/// Execute the stitching of a single photoset:
		/// Read all relevant information from the intent XML and create a Panorama Maker settings XML
		/// </summary>
		/// <param name="intent"></param>
		/// <param name="panId"></param>
		/// <param name="fileMapping"></param>
		private void ExecuteArcsoftStitching(string intent, string panId, StringDictionary fileMapping)
		{
			//process intent data
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(intent);
			ArrayList photos = new ArrayList();

			//set base xpath query to find the photos belonging to panid 'panId'
			string xPath = "/intents/file[intent/panorama/panid='"+panId+"']";
			
			string path;

			//synchronize image numbers in intent file with numbering on this machine!!
			foreach (XmlNode n in doc.SelectNodes(xPath))
			{
				// Only the file name part of path is the key into fileMapping, so the folder in
				// the intent is ignored.
				path = n.Attributes["path"].Value;

				photos.Add(fileMapping[System.IO.Path.GetFileName(path)]);
			}
			// sort the photos names so Panorama Maker gets them right.
			photos.Sort();

			// Photos are in sorted mapped-path order, since this settings file carries no
			// placement. The exit code is not inspected here, and the result path is remembered
			// inside CreateArcsoftStitchingXml before the program runs.
			CreateArcsoftStitchingXml(photos);
			ExecutePanoApp("\"" + panXmlFile + "\"");
		}

		private void ExecuteHPStitching(string intent, string panId, StringDictionary fileMapping)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(intent);
			ArrayList photos = new ArrayList();

			//seek pan layout element for photo dimensions, to save excess layout xpath checks at each 
			//pan sub-image - panId is the id of the first sub image of the pano context.
			
			//set base xpath query to find the photos belonging to panid 'panId'
			string xPath = "/intents/file/intent/panorama[panid='"+panId+"']/layout";
			// If no layout matches, layoutInfo is null and the attribute read throws, which
			// Execute turns into failure of all sequences.
			XmlNode layoutInfo = doc.SelectSingleNode(xPath);

			string panType = layoutInfo.Attributes["type"].Value;	//only row type suppoted for stitching software
			int nCols = System.Convert.ToInt32(layoutInfo.Attributes["width"].Value);
			int nRows = System.Convert.ToInt32(layoutInfo.Attributes["height"].Value);
			
			doc.LoadXml(intent);
			xPath = "/intents/file[intent/panorama/panid='"+panId+"']";

			// Only a single row is accepted; a taller layout fails this sequence with a message.
			if (nRows > 1)
			{
				ISystem s = new SystemClass();
				MessageBox.Show(s.GetLocalString(IDS_XML_PROBLEM), s.GetLocalString(IDS_TITLE));
				failures++;
				return;
			}

			string query;
			string panelPath;

			for (int i = 0; i < nCols; i++)
			{
				// Precise use of location match
				string location = System.Convert.ToString(i) +"," + System.Convert.ToString(0);
				// Placement is "column,row". With width 3 the panels sought are 0,0 then 1,0 then
				// 2,0, so photos follow placement order rather than sorted order. A missing panel
				// stops this sequence.
				query = "/intents/file[intent/panorama/panid='" + panId + "'][intent/panorama/placement='"+ location +"']";
				XmlNode panel = doc.SelectSingleNode(query);

				if (panel == null)
				{
					ISystem s = new SystemClass();
					MessageBox.Show(s.GetLocalString(IDS_XML_PROBLEM), s.GetLocalString(IDS_TITLE));
					failures++;
					return;
				}

			
				panelPath = panel.Attributes["path"].Value;
			
				photos.Add(fileMapping[System.IO.Path.GetFileName(panelPath)]);

			}

			// create stitching xml for PSA
			string panoFile = CreateHPStitchingXml(panId, photos, nCols);
			int retCode;
			
			// CreateHPStitchingXml returns an empty string when the settings could not be written;
			// -1 then reaches the generic failure branch.
			if ("" == panoFile)
			{
				Trace.WriteLine("Image Transfer: Bad thing happened creating the xml");
				retCode = -1;
			}
			else
			{
				retCode = ExecutePanoApp("\"" + panXmlFile + "\"");
			}

			// Codes 0 and 10 remember the result path and count as success. 11 cancels everything.
			// 2, 5, 7, 8 and any other code count one failure, with a message only for 5, 7 and 8.
			if (retCode == 0)
			{
				// remember file so we can know the max image number.
				if (panoFile != null)
				{
					MpvWriter.RememberFile(panoFile);
				}
			}
			else
			{
				Trace.WriteLine("Image Transfer: Panorama Stitch returned code " + System.Convert.ToString(retCode) + " on panorama #" + System.Convert.ToString(panId));
				if (retCode == 2)
				{
					// Error in startup of the stitching application.
                    failures++;
                }
				else
				{
					if (retCode == 11)
					{
						// Hit cancel, abort the transfer.
						throw new Exception("CANCEL_ALL");
					}
					else if (retCode == 10)
					{
						// Successful stitch, in restitch context.
						MpvWriter.RememberFile(panoFile);
					}
					else if (retCode == 5 || retCode == 7 || retCode == 8)
					//Exit codes 5,7,8 seem to indicate PSA premature exit, after alerting user of a problem.
					{
						ISystem s = new SystemClass();
						MessageBox.Show(s.GetLocalString(IDS_PANO_PSA_FAIL), s.GetLocalString(IDS_TITLE));
						failures++;
					}
					else
					{
						failures++;
					}
				} 
			}
		}

		/// <summary>
		/// Read registry to find which stitching app to use and if sufficient software is installed that supports
		/// our use of its capabilities.
		/// Yes this kinda sucks - it requires App specifc functionality built into the class. 
		/// We could make this generic if we had the various applications support a central default key.
		/// </summary>
		private void SetStitchingType()
		{
			RegistryKey baseKey;
			// This key is checked before PMKKey, so when both are registered STITCH_HP is used.
			baseKey = Registry.LocalMachine.OpenSubKey(HpBaseKey);

			if (baseKey != null)
			{
				baseKey.Close();
				StitchType = TStitchingType.STITCH_HP;
				return;
			}

			baseKey = Registry.LocalMachine.OpenSubKey(PMKKey);
			if (baseKey != null)
			{
				baseKey.Close();
				StitchType = TStitchingType.STITCH_ARCSOFT;
				return;
			}
			StitchType = TStitchingType.NO_STITCH;
			return;
		}

		/// <summary>
		/// Take an ArrayList of image paths, surround each with double quotes, and concatenate all, inserting
		/// whitespaces in-between and at the end.
		/// Result would look like: "file1" "file2" "file3"
		/// </summary>
		/// <param name="paths">the array of filepaths</param>
		/// <returns>the argument string</returns>
		private string ArgumentString (ArrayList paths)
		{
			StringBuilder arg = new StringBuilder();

			foreach (string s in paths.ToArray(typeof(string)))
			{
				arg.Append("\"" + s + "\" ");
			}

			return arg.ToString();
		}

		/// <summary>
		/// Start the pano application with an argument string or a path to a settings xml.
		/// </summary>
		/// <param name="arguments">either as an argument string (see ArgumentString) or the path to a settings xml.</param>
		/// <returns>the exit code of the stitching application</returns>
		private int ExecutePanoApp(string arguments)
		{
			//get app from registry
			string app = LookupApplication();

			//launch application:
			//if Panorama.xml exists, call with ref to structure file!
			Process panoApp;
			
			if (StitchType == TStitchingType.STITCH_HP)
			{
				// The working folder is the program's own: for C:\Programs\Pano\stitch.exe it is
				// C:\Programs\Pano. A path with no backslash makes Substring throw.
				int positionOfLastBackslash = app.LastIndexOf ("\\");
				string workingDir = app.Substring (0, positionOfLastBackslash);
				
				ProcessStartInfo pInfo = new ProcessStartInfo();
				pInfo.FileName = app;
				pInfo.Arguments = arguments;
				pInfo.WorkingDirectory = workingDir;

				Trace.WriteLine("Image Transfer: Calling Process.Start(" + app + "," + arguments + ")");
				panoApp = Process.Start(pInfo);
			}
			else
			{
				panoApp = Process.Start(app, arguments);
			}
			
			//display wait msg form after panoApp launch
			Form TimerForm = new TimerWnd();
			// The wait form is shown on the calling thread while the program loads.
			TimerForm.Show();

			//wait for start panorama maker to be completely loaded (not under Mono, whose wait always times out)
			if (Type.GetType("Mono.Runtime") == null && !panoApp.WaitForInputIdle(2*60*1000) /* 2 mins */)
			{
				// If for some reason panorama maker couldn't be started, kill this process and go on
				panoApp.Kill();
			}

			//close msg form
			TimerForm.Close();

			//wait for panorama maker to finish
			panoApp.WaitForExit();

			Trace.WriteLine("Image Transfer: returned from PSA with code " + panoApp.ExitCode.ToString());

			//Code 2 = Error in startup of PSA
			//Code 11 = Cancel (all)
			//Code 10 = Restitch Done (Panorama is now on local machine)
			return panoApp.ExitCode;
		}

		/// <summary>
		/// Write the XML file for Panorama Maker and store it in the temp directory
		/// </summary>
		/// <param name="photos"></param>
		private void CreateArcsoftStitchingXml (ArrayList photos)
		{
			doc.LoadXml(xmlArcsoftBase);

			// photos must not be empty. The result name comes from the last photo: IMG_0042.jpg
			// becomes IMG_0042-P.jpg in that photo's folder.
			string lastPath =  (string)photos[photos.Count - 1];
			//dir of photos
			string workDir = Path.GetDirectoryName(lastPath);
			//name for the stitched result, derived from the last photo
			string newPhoto = Path.GetFileNameWithoutExtension(lastPath) + "-P.jpg";

			//"/printlist/parameters"
			XmlNode n = doc.SelectSingleNode("printlist/parameters");
			// NewNode sets InnerXml, so these settings strings are parsed as markup fragments;
			// the folder, the result's name and the photo paths go in escaped or as text.
			NewNode(n, "registration", xmlRegistration);
			NewNode(n, "welcome", xmlWelcome);
			NewNode(n, "selection", xmlSelection);
			NewNode(n, "layout", string.Format(xmlLayout, photos.Count));
			NewNode(n, "confirm", xmlConfirm);
			NewNode(n, "save", string.Format(xmlSave, System.Security.SecurityElement.Escape(workDir), System.Security.SecurityElement.Escape(newPhoto)));

			// remember file so we can know the max image number.
			MpvWriter.RememberFile(workDir + "\\" + newPhoto);
			
			//"/printlist/files"
			n = doc.SelectSingleNode("printlist/files");
			foreach (string s in photos.ToArray(typeof(string)))
			{
				NewTextNode(n, "file", s);
			}
			
			//save xml string to directory
			XmlTextWriter xmlWriter = new XmlTextWriter(panXmlFile, null);
			doc.Save(xmlWriter);
			xmlWriter.Close();
		}

		/// <summary>
		/// Create stititching xml settings string for HP Stitching Software and save it to a file.
		/// </summary>
		/// <param name="photos">requested image file paths</param>
		/// <param name="width">Number of images in Panoarma</param>
		/// <returns>the output file name</returns>
		private string CreateHPStitchingXml (string panId, ArrayList photos, int width)
		{
			// Shares the doc field with CreateArcsoftStitchingXml; LoadXml replaces its content on
			// each call.
			doc.LoadXml(xmlHPBase);

			string lastPath =  (string)photos[photos.Count - 1];
			string workDir = Path.GetDirectoryName(lastPath);
			string newPhoto = "";

            if (!Directory.Exists(workDir))
            {
                Directory.CreateDirectory(workDir);
            }
			
			string fileName = Path.GetFileNameWithoutExtension(lastPath) + "-P.jpg";
			int nameVersion = 0;
			// Takes the first free name: IMG_0042-P.jpg, then -P1.jpg up to -P10.jpg. Once all ten
			// are taken, -P10.jpg is used even though it exists.
			while ((File.Exists(workDir + "\\" + fileName)) && (nameVersion < 10))
			{
				nameVersion++;
				fileName = Path.GetFileNameWithoutExtension(lastPath) + "-P" + Convert.ToString(nameVersion) + ".jpg";
			}

			//"/PanoramaDefinition/parameters"
			XmlNode n = doc.SelectSingleNode("PanoramaDefinition/parameters");

			try
			{
				NewNode(n, "layout", string.Format(xmlHpLayout,width));
				XmlNode o = doc.CreateElement("save");
				n.AppendChild(o);
				// Paths go in as InnerText, so characters such as & are escaped rather than parsed
				// as markup.
				NewTextNode(o, "outputfolder", workDir);
				NewTextNode(o, "outputfile", fileName);
				NewNode(o, "outputfiletype", "JPG");
				NewNode(o, "jpgquality", "90");

				//"/PanoramaDefinition/files"
				n = doc.SelectSingleNode("PanoramaDefinition/files");
				NewNode(n, "inputfiletype", "JPG");

				foreach (string s in photos.ToArray(typeof(string)))
				{
					NewTextNode(n, "file", s);
				}
			
				newPhoto = workDir + "\\" + fileName;

				//save xml string to directory
				XmlTextWriter xmlWriter = new XmlTextWriter(panXmlFile, null);
				doc.Save(xmlWriter);
				xmlWriter.Close();

				return newPhoto;
			}
			catch
			{
				// Any failure while building or saving the settings ends here and yields an empty
				// string, which ExecuteHPStitching checks.
				ISystem s = new SystemClass();
				MessageBox.Show(s.GetLocalString(IDS_PANO_RESTITCH), s.GetLocalString(IDS_TITLE));
				return "";
			}
		}

		/// <summary>
		/// Utility function to create node & append into tree
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="element"></param>
		/// <param name="s"></param>
		void NewNode (XmlNode parent, string element, string s)
		{
			XmlNode o = doc.CreateElement(element);
			o.InnerXml = s;
			parent.AppendChild(o);
		}

		/// <summary>
		/// Utility function to create node & append into tree for textnode
		/// </summary>
		/// <param name="parent">parent node</param>
		/// <param name="element">the xml child tag</param>
		/// <param name="s">the value to stash into the tag.</param>
		void NewTextNode (XmlNode parent, string element, string s)
		{
			XmlNode o = doc.CreateElement(element);
			o.InnerText = s;
			parent.AppendChild(o);
		}

		/// <summary>
		/// utility function to pull out the application path from registry settings
		/// </summary>
		/// <returns>absolute path of panorama maker executable</returns>
		string LookupApplication()
		{
			string keyPath;
			double minVersion;
			// Get path from registry
			if (StitchType == TStitchingType.STITCH_ARCSOFT)
			{
				keyPath = PMKKey;
				// Minimum XmlVersion accepted: 2.0 for STITCH_ARCSOFT and 1.0 for STITCH_HP.
				minVersion = 2.0;
			}
			else if (StitchType == TStitchingType.STITCH_HP)
			{
				keyPath = HpBaseKey;
				minVersion = 1.0;
			}
			else
			{
				failures = sequences.Count;
				ISystem s = new SystemClass();
				throw new Exception(s.GetLocalString(IDS_NO_STITCHING_SW));
			}

			RegistryKey key;
			key = Registry.LocalMachine.OpenSubKey(keyPath);
			string xmlVersion;

			if (key == null)
			{
				ISystem s = new SystemClass();
				throw new Exception(s.GetLocalString(IDS_PANO_REG_ERR));
			}
				
			xmlVersion = (string)key.GetValue(versionKey);
			if (xmlVersion == null)
			{
				key.Close();
				ISystem s = new SystemClass();
				throw new Exception(s.GetLocalString(IDS_PANO_REG_ERR));
			}

			// The XmlVersion value is parsed with '.' as decimal separator, independent of the current locale.
			System.Globalization.NumberFormatInfo prov = new System.Globalization.NumberFormatInfo();
			prov.CurrencyDecimalSeparator = ".";
			Double version = Double.Parse(xmlVersion, prov);
			
			//supports comparison
			if (version < minVersion )
			{
				key.Close();
				ISystem s = new SystemClass();
				throw new Exception(s.GetLocalString(IDS_PANO_REG_ERR));
			}

			string result = (string)key.GetValue(appPathKey);
			if(StitchType == TStitchingType.STITCH_HP)
			{
				string RootPath = (string)key.GetValue("AppFolder");
				// AppFolder and AppName are joined with no separator, so AppFolder must end in a
				// backslash.
				result = RootPath + result;
			}
			key.Close();

			//we could check any further things in the umpteen nazillion subkeys, but for tolerance sake we wont' :-) 
			if(result == null)
			{ 
				ISystem s = new SystemClass();
				throw new Exception(s.GetLocalString(IDS_PANO_REG_ERR));
			}

			//try to get nice error message if file doesn't exist because missing software
			if (!File.Exists(result))
			{
				// A registered program path that does not exist counts every sequence as failed.
				failures = sequences.Count;
				ISystem s = new SystemClass();
				throw new Exception(s.GetLocalString(IDS_NO_STITCHING_SW));
			}

			return result;
		}

		/// <summary>
		/// Test the stitching application with an array of panoramas
		/// NOTE: This ignores layout dimension in xml file, and determines the number of 
		/// images from the # of files in the subdirectory
		/// </summary>
		/// <param name="inputDir">Root directory of input panoramas (panos subdirectories of files directly within this directory</param>
		/// <param name="outputDir">(existing) directory for stitching results</param>
		/// <param name="AutoExpos">whether or not to use autoexposure</param>
		public void TestHPStitching (string inputDir, string outputDir, bool AutoExpos)
		{
			SetStitchingType();

			ArrayList photos = new ArrayList();

			string[] PanoDirs = Directory.GetDirectories(inputDir);
			int countPanos = PanoDirs.GetLength(0);

			
			if (countPanos == 0)
			{
				MessageBox.Show("No panoramas in " + inputDir);
				return;
			}

			//Determine number of files in directory

			for (int iPano = 0; iPano < countPanos; iPano++)
			{
				//reset file names list
				photos.Clear();

				//model after VeltaTro.PanoramaRequester.ExecuteHPStitching
				string[] PanoFiles = Directory.GetFiles(PanoDirs[iPano], "*.JPG");

				if (PanoFiles.GetLength(0) == 0)
				{
					MessageBox.Show("No pano images in " + PanoDirs[iPano]);
					continue;
				}

				// Nested folders only produce a message; their files are not included and
				// processing goes on.
				if (Directory.GetDirectories(PanoDirs[iPano]).GetLength(0) > 0)
				{
					MessageBox.Show("Too many directory levels in " + PanoDirs[iPano]);
				}

				// Width is the number of JPG files in the folder, not any layout value.
				int nCols = PanoFiles.GetLength(0);
				string panId = Convert.ToString(iPano);

				//write file names into list
				for (int i=0; i < PanoFiles.GetLength(0); i++)
				{
					photos.Add(PanoFiles[i]);
				}

				photos.Sort();
				

				// create stitching xml for PSA
				string panoFile = CreateHPStitchingXml(panId, photos, nCols);
				string TstXmlFile = Path.GetTempPath() + "TestPano.XML";

				XmlDocument Tstdoc = new XmlDocument();
				Tstdoc.Load(panXmlFile);

				if (AutoExpos == true)
				{
					// set autoexposure parameter in xml:
					XmlNode n = Tstdoc.SelectSingleNode("PanoramaDefinition/parameters/layout/exposureadj");
					// The layout element built from xmlHpLayout contains exposureadj, so this node
					// exists.
					n.InnerText = "true";
				}

				//overwrite output directory
				XmlNode p = Tstdoc.SelectSingleNode("PanoramaDefinition/parameters/save/outputfolder");
				// Only the folder is replaced; the -P file name was chosen against the input
				// folder.
				p.InnerText = outputDir;
			
				//save xml string to directory
				XmlTextWriter xmlWriter = new XmlTextWriter(TstXmlFile, null);
				Tstdoc.Save(xmlWriter);
				xmlWriter.Close();
				
				try
				{
					int retCode = ExecutePanoApp("\"" + TstXmlFile + "\"");

					if (retCode != 0)
					{
						MessageBox.Show("Panorama Stitch returned code " + Convert.ToString(retCode) + " on panorama #" + Convert.ToString(panId));
					}
				}
				catch (Exception exc)
				{
					MessageBox.Show("Error trying to stitch panorama into" + panoFile + ": " + exc.Message);
					// An exception stops the remaining panoramas, while a nonzero exit code only
					// shows a message.
					break;
				}
			}
		}//TestHpStitching
	}
}
