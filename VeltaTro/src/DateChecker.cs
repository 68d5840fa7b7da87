using System;
using ZendaLin;

using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using System.IO;

using HPQMETADATALib;  // hpqmtdat.dll
using System.Windows.Forms;

namespace VeltaTro
{
	/// <summary>
	/// Holds the date information examined by DateChecker.
	/// </summary>
	public class DateCheckerData
	{
		public string dateInfo;
		public string fileMapping;
		public DateTime cameraDate;
		public DateTime firstDate;
		public DateTime lastDate;
		public DateTime newFirstDate;
		public DateTime newLastDate;
		public int numSuspicious;
		public int numPhotos;
		public ArrayList suspicious = new ArrayList();
		public DateCheckerData()
		{
            
		}
	}
	//
	// This class is the implementation of the IDateChecker interface.
	//
	public class DateChecker : IDateChecker
	{
		private const string datePattern = "MM/DD/YYYY HH:MM:SS";
		/// <summary>
		/// The data is static, so all instances share it.
		/// </summary>
		private static DateCheckerData data = new DateCheckerData();
		#region  Setters and Getters
		public string DateInfo
		{
			set 
			{
				UpdateDateInfo(value);
			}
			get
			{
				return data.dateInfo;
			}
		}

		public bool HasSuspiciousDates
		{
			get 
			{
				// Suspicious dates count only when all camera photos fall within 120 days of each
				// other. A wider spread is treated as ordinary.
				return data.numSuspicious != 0 && data.lastDate - data.firstDate < TimeSpan.FromDays(120);
			}
		}

		public int NumSuspicious
		{
			get
			{
				return data.numSuspicious;
			}
		}
		public int NumPhotos
		{
			get
			{
				return data.numPhotos;
			}
		}

		public string CameraDate
		{
			get
			{
				return DateTimeString(data.cameraDate);
			}
			set
			{
				data.cameraDate = ReadDateTime(value);
			}

		}

		public string SystemDate
		{
			get { return DateTimeString(DateTime.Now); }
		}

		public string FirstDate
		{
			get { return DateString(data.firstDate); }
		}

		public string LastDate
		{
			get { return DateString(data.lastDate); }
		}

		public string NewFirstDate
		{
			get
			{
				return data.newFirstDate.ToShortDateString();
			}
			set
			{
				ChangeDateRange(value);
			}
		}

		public string NewLastDate
		{
			get
			{
				return DateString(data.newLastDate);
			}
		}
		public string FileMapping
		{
			set
			{
				data.fileMapping = value;
			}
		}
		public void AdjustPhotoDates()
		{
			AdjustAllPhotoDates();
		}

		public bool BadDeviceDate(string deviceTime)
		{
			return IsBadDeviceDate(deviceTime);
		}
		#endregion

		#region Date Utilities


		TimeSpan deviceThreshold = TimeSpan.FromDays(60.0);
		TimeSpan sixMonths = TimeSpan.FromDays(182.5);
		/// <summary>
		/// The bounds start at the ends of the calendar, so the first and last dates are the photos'
		/// own. A set with no DCIM files leaves the first date after the last.
		/// </summary>
		DateTime oldDate = DateTime.MinValue;
		DateTime futureDate = DateTime.MaxValue;

		private bool IsSuspiciousDate(DateTime date)
		{
			TimeSpan span =  DateTime.Now - date;
			// A date is suspicious when it lies more than 182.5 days before now. Future dates are
			// never suspicious.
			return span > sixMonths;
		}

		/// <summary>
		/// Expects an XML element whose inner text is a date. It overwrites the shared cameraDate,
		/// and the date is bad when it differs from now by more than 60 days either way.
		/// </summary>
		private bool IsBadDeviceDate(string deviceTime)
		{
			// convert the deivce time into one we can use
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(deviceTime);
			this.CameraDate = xmlDoc.DocumentElement.InnerXml;
			// compute the difference
			TimeSpan diff = (DateTime.Now - data.cameraDate);
			return diff > deviceThreshold || diff < -deviceThreshold;
		}

		private void AdjustAllPhotoDates()
		{
			ZendaLin.Log.Append("DateChecker", "AdjustAllPhotoDates");
			try
			{
				// open the file that has all the data
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(data.dateInfo);

				// compute the time needed to adjust the dates
				TimeSpan adjustment = data.newFirstDate - data.firstDate;

				// access the metadata
				MetadataAccessClass mdac = new MetadataAccessClass();

				if (mdac == null)
				{
					MessageBox.Show("The DLL HpqMtdat.dll is not properly installed on this machine.");
					return;
				}

				// read the element containing the file info
				StringDictionary keyPair = ImageMapFile.ImageMap(data.fileMapping);
				foreach (XmlNode n in xmlDoc.SelectNodes("fileInfo/file"))
				{
					// get the camera file path
					string camerafile = n.SelectSingleNode("camerapath").InnerText;

					// get the user file path
					string filename = keyPair[Path.GetFileName(camerafile)];

					// get the new date/time as a string
					string dtOld = n.SelectSingleNode("modified").InnerText;

					// parse the date and add the offset to the current time
					DateTime dtNew = ReadDateTime(dtOld) + adjustment;
					ZendaLin.Log.Append("DateChecker",
						"filename = " + filename +
						"; new date = " + dtNew.ToLongDateString());

					// change the file
					mdac.SetDate(filename, dtNew);
				}
			}
			catch (Exception e)
			{
				// Only the message is kept; the original exception type and stack are lost.
				throw new Exception ("DataChecker.AdjustAllPhotoDates: " + e.Message);
			}
		}
		#endregion

		#region IDateChecker Members

		/// <summary>
		/// Returns the date XML with every modified date shifted by the chosen offset. The stored
		/// dateInfo itself is not changed.
		/// </summary>
		public string GetDateInfoXml()
		{
			// open the file that has all the data
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(data.dateInfo);

			// compute the time needed to adjust the dates
			TimeSpan adjustment = data.newFirstDate - data.firstDate;

			// read the element containing the file info
			foreach (XmlNode n in xmlDoc.SelectNodes("fileInfo/file/modified"))
			{
				// parse the date and add the offset
				System.DateTime date = ReadDateTime(n.InnerText);
				n.InnerText = ToDateTimeString(date + adjustment);
			}

			return xmlDoc.OuterXml;
		}

		#endregion

		#region Local Utilities (Formatting)

		/// <summary>
		/// Only paths containing DCIM, in any letter case, count toward the date range and the
		/// suspicious count. numPhotos counts every file that has a modified element.
		/// </summary>
		private void UpdateDateInfo(string xml)
		{
			ZendaLin.Log.Append("DateChecker", string.Format("UpdateDateInfo (xml = {0})", xml));
			data.dateInfo = xml;
			// open the file that has all the data
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(xml);

			data.firstDate = futureDate;
			data.lastDate = oldDate;
			data.numSuspicious = 0;

			// read the element containing the file info
			foreach (XmlNode n in xmlDoc.SelectNodes("fileInfo/file"))
			{
				// get the camera file path
				string cameraPath = n.SelectSingleNode("camerapath").InnerText;
				// read the data
				if (cameraPath.ToUpper().IndexOf("DCIM") != -1)
				{
					// get the new date/time as a string
					string date = n.SelectSingleNode("modified").InnerText;
					// parse the date and add the offset to the current time
					DateTime dt = ReadDateTime(date);
					if (dt > data.lastDate)
					{
						data.lastDate = dt;
					}
					if (dt < data.firstDate)
					{
						data.firstDate = dt;
					}
					if (IsSuspiciousDate(dt))
					{
						ZendaLin.Log.Append("DateChecker",
							string.Format("SuspiciousDate (filename = {0}, date={1})", cameraPath, dt.ToLongDateString()));
						data.numSuspicious++;
					}
				}
			}
			
			data.newFirstDate = data.firstDate;
			data.newLastDate = data.lastDate;
			data.numPhotos = xmlDoc.SelectNodes("fileInfo/file/modified").Count;
		}

		private void ChangeDateRange(string newFirstDate)
		{
			ZendaLin.Log.Append("DateChecker", string.Format("ChangeDateRange ({0})", newFirstDate));
			data.newFirstDate = ReadDateTime(newFirstDate);
			TimeSpan span = data.lastDate - data.firstDate;
			// Keeps the original span: if the range was 10 days and the new first date is March 1,
			// the new last date is March 11.
			data.newLastDate = data.newFirstDate + span;
		}

		private static string ToDateTimeString(DateTime date)
		{
			System.Globalization.DateTimeFormatInfo info = new System.Globalization.DateTimeFormatInfo();
			info.FullDateTimePattern = datePattern;
			return date.ToString(info);
		}
		private static string DateTimeString( DateTime date )
		{
			
			return DateString(date) + " " +  date.ToShortTimeString();
		}
		private static string DateString( DateTime date)
		{
			return date.ToLongDateString();
		}
		/// <summary>
		/// Parsing uses invariant-style DateTimeFormatInfo, so month/day order is fixed and does
		/// not follow the user's culture.
		/// </summary>
		private static DateTime ReadDateTime(string dateString)
		{
			System.Globalization.DateTimeFormatInfo info = new System.Globalization.DateTimeFormatInfo();
			info.FullDateTimePattern = datePattern;
			return DateTime.Parse(dateString, info);
		}
		#endregion
	}
}
