/*
 * Builds a print job from a DPOF order and hands it to an external printing program. Available
 * requires a registry entry giving the program path, an existing file there, and a file major
 * version of 5 or more. Execute parses the DPOF file and has CreatePrintJob turn the images into
 * Photo records in the shared m_BinPackerData. WriteFile then serializes that object into
 * PrintJob.xml in the temp folder, and the program is run on that file. CreatePrintJob must run
 * before WriteFile, since WriteFile writes whatever object CreatePrintJob last built.
 */
using VeltaTro;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Specialized;
using Microsoft.Win32;

namespace VeltaTro
{
	public class PrintRequester: IIntentRequester 
	{

		private BinPackData m_BinPackerData;
		/// <summary>
		/// Execute throws only for this exit code; other exit codes return normally.
		/// </summary>
		private int ERROR_COCREATEINSTANCE_FAILURE = 875;

		public PrintRequester ()
		{
			m_BinPackerData = new BinPackData();
		}


		public bool Available() 
		{
			RegistryKey sk = Registry.LocalMachine.OpenSubKey(@"Software\MellaDor\DigitalImaging\HP Photo & Imaging Gallery");
			if (sk == null) {
				return false;
			}
			
			string exePath = (string)sk.GetValue("ProgramPath");
			sk.Close();
			if (string.IsNullOrEmpty(exePath)) {
				return false;
			}
			if (!File.Exists(exePath)) {
				return false;
			}
			
			FileVersionInfo vinfo = FileVersionInfo.GetVersionInfo(exePath);
			if (vinfo.FileMajorPart < 5 ) {
				return false;
			}
			
			return true;
		}
		
		public void Configure(string device)
		{}
		
		
		public int Count(string dpofFile)
		{
			return DpofParser.DpofCounter(dpofFile);
		}

		/// <summary>
		/// Runs Execute and always returns 0; failures reach the caller as exceptions, not through
		/// the result.
		/// </summary>
		public int SExecute(string intent, string mapFile, string cueId)
		{
			Execute(intent, mapFile, cueId);
			return 0;
		}

		public void Execute(string dpofFile, string mapInfo, string cueId)
		{
			DpofParser dpofParser = new DpofParser(dpofFile);;
			ArrayList entries = dpofParser.Parse();
			
			// An order with no entries writes no job file and starts nothing.
			if (entries.Count > 0) {
				CreatePrintJob(entries, ImageMapFile.ImageMap(mapInfo));

				// write the print job file
				string printJobFile = System.IO.Path.GetTempPath() + "PrintJob.xml";
				WriteFile(printJobFile);
				
				// The job path is quoted so that a temp folder containing spaces stays one
				// argument.
				string hprnplugArgs =  "-intent \"" + printJobFile + "\"";
		
				int exitCode = AppLauncher.RunApplication("hpqprntw", "", hprnplugArgs);
				if (exitCode != 0 )
                {
				    if ( ERROR_COCREATEINSTANCE_FAILURE == exitCode )
				    {
					    throw new Exception("COM error with hpqprntw.exe - minimum install present");
				    }
                }
			}	

		}

		public void WriteFile(string fileName) 
		{	
			XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);
			XmlSerializer serializer = new XmlSerializer(typeof(BinPackData));
			serializer.Serialize(writer, m_BinPackerData);
			writer.Close();
		}

		public void CreatePrintJob(ArrayList dpofs, StringDictionary mapHash) 
		{		
			// Starts from a fresh object on each call, so a second job never carries photos from
			// the first.
			m_BinPackerData = new BinPackData();
			m_BinPackerData.Originator = "HP Image Unloader";
			m_BinPackerData.HpLayoutPlugInName = "BinPacking.1";
			m_BinPackerData.Version = "1.1";
			
			// A border width of 0 millimetres means no white border.
			OneDimUnits whiteBorder = new OneDimUnits(0.0f,UnitEnum.Millimeters);
			m_BinPackerData.WhiteBorder = whiteBorder;
			
			for(int i=0; i<dpofs.Count; i++) 
			{
				DpofItem dpof = (DpofItem) dpofs[i];
				if (!dpof.IndexPrint) 
				{
					StringCollection images = dpof.GetImages();
					string shortPath="";
					for (int j=0; j<images.Count; j++) 
					{
						string p = images[j];
						// Only the file name is used as the map key: an image "DCIM/100/IMG_1.JPG"
						// is looked up as "IMG_1.JPG", and the mapped value becomes the photo
						// path. Names missing from the map, or mapped to empty, are dropped.
						shortPath = CrackPath(p);
						shortPath = mapHash[shortPath];
						if (!string.IsNullOrEmpty(shortPath)) 
						{
							Photo photo = new Photo();
							photo.Path = shortPath;
							PhotoSize photoSize = new PhotoSize();
							// Every photo is fixed at 4x6 inches, with the entry's copy count as
							// its quantity; the Quantity setter stores a negative count as 0.
							photoSize.Quantity = dpof.Copies;
							photoSize.StandardSize = PhotoSizeEnum.in4x6;
							photo.PhotoSizeList.Add(photoSize);
							m_BinPackerData.PhotoList.Add(photo);
						}
					}
				}
			}

		}


		private string CrackPath(string arg) 
		{
			
			// strip off the end stuff
			int slash = arg.LastIndexOf("/");
			int backSlash = arg.LastIndexOf(@"\");
			if ((slash == 0) && (backSlash==0)) 
			{
				return "";
			}
				
			// The later of the two separators wins, so mixed paths work; with neither present the
			// max is -1 and Substring(0) returns the whole string.
			int slashMax = Math.Max(slash, backSlash);
			return arg.Substring(slashMax+1);
		}
	}


	#region Data Classes

	[Serializable] public class Photo
	{
		private string _Path;
		public string Path
		{
			get
			{
				return this._Path;
			}
			set
			{
				this._Path = value;
			}
		}

		private PhotoSizeCollection _PhotoSizeList = new PhotoSizeCollection();
		public PhotoSizeCollection PhotoSizeList
		{
			get
			{
				return this._PhotoSizeList;
			}
		}

		#region public override string ToString()
		public override string ToString() 
		{
			return string.Format("\r\npath = {0}{1}", _Path.ToString(), _PhotoSizeList.ToString());
		}
		#endregion 

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
				return false;
			Photo p = (Photo)obj;
			return Path == p.Path && PhotoSizeList == p.PhotoSizeList;
		}
		public static bool operator ==(Photo x, Photo y)
		{
			return Object.Equals(x, y);
		}
		public static bool operator !=(Photo x, Photo y)
		{
			return !Object.Equals(x, y);
		}
		public override int GetHashCode()
		{
			// Hashes only Path, which Equals also compares, so equal photos hash alike.
			return Path.GetHashCode();
		}
	}


	[Serializable] public enum UnitEnum
	{
		Inches = 0,
		Millimeters = 1,
		Centimeters = 2
	}

	[Serializable] public enum PhotoSizeEnum
	{
		in2p5x3p25 = 0,
		in3x4 = 1,
		in3p5x5 = 2,
		in4x6 = 3,
		in5x7 = 4,
		in6x8 = 5,
		in8x10 = 6,
		cm6x8 = 7,
		cm7x10 = 8,
		cm9x13 = 9,
		cm10x15 = 10,
		cm13x18 = 11,
		cm15x21 = 12,
		cm18x24 = 13,
		cm20x25 = 14,
		Card = 15,
		ESize = 16,
		LSize = 17,
		L2Size = 18,
		Mutsugiri = 19,
		FullPage = 20,
		Custom = 21
	}


	[Serializable]
	public class PhotoSize 
		: System.ICloneable
	{
		private PhotoSizeEnum _StandardSize;
		private TwoDimUnits _CustomSize;
		private int _Quantity;

		public PhotoSize() 
		{
			// Defaults are the first standard size, an empty custom size and a quantity of 0.
			this._StandardSize = PhotoSizeEnum.in2p5x3p25;
			this._CustomSize = new TwoDimUnits();
			this._Quantity = 0;
		}

		public object Clone() 
		{
			PhotoSize newObj = new PhotoSize();
			newObj.StandardSize = StandardSize;
			newObj.CustomSize = CustomSize;
			newObj.Quantity = Quantity;
			return newObj;
		}


		public PhotoSizeEnum StandardSize
		{
			get
			{
				return _StandardSize;
			}
			set
			{
				_StandardSize = value;
			}
		}

		public TwoDimUnits CustomSize
		{
			get
			{
				return _CustomSize;
			}
			set
			{
				_CustomSize = value;
			}
		}

		public int Quantity
		{
			get
			{
				return _Quantity;
			}
			set
			{
				// Negative quantities clamp to 0, for example -3 is stored as 0.
				_Quantity = (value >= 0) ? value : 0;
			}
		}

		public override string ToString() 
		{
			// Finds the size name in BinPackData.PhotoSizeName by the enum's integer value; only
			// Custom sizes append their dimensions.
			string retVal = string.Format("[{0}] {1}", _Quantity.ToString(), BinPackData.PhotoSizeName[(int)this.StandardSize].ToString());
			if (_StandardSize == PhotoSizeEnum.Custom) 
			{
				retVal = retVal + " " + _CustomSize.ToString();
			}
			return retVal;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
				return false;
			PhotoSize p = (PhotoSize)obj;
			return StandardSize == p.StandardSize && CustomSize.Equals(p.CustomSize) && Quantity == p.Quantity;
		}
		public static bool operator ==(PhotoSize x, PhotoSize y)
		{
			return Object.Equals(x, y);
		}
		public static bool operator !=(PhotoSize x, PhotoSize y)
		{
			return !Object.Equals(x, y);
		}
		public override int GetHashCode()
		{
			// XORs size and quantity: in4x6 (3) with quantity 2 gives 1.
			return (int)StandardSize ^ Quantity;
		}
	}


	#endregion

}
