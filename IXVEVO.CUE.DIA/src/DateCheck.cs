using System;
using System.Xml;

using IXVEVO.CUE.Unload;
using VeltaTro;
using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// Holds the wizard's date checker: the card's file dates, and the new first date the user
	/// chose on the PhotoDate page for the DateFix page.
	/// </summary>
	public class DateCheck
	{
		private static DateChecker _checker = new DateChecker();

		/// <summary>
		/// Null unless the user chose to fix the photo dates.
		/// </summary>
		public static string FixFirstDate = null;

		public static DateChecker Checker
		{
			get { return _checker; }
		}

		/// <summary>
		/// Hands the dates of the pictures on the card (the files under DCIM, which the transfer
		/// copies) to the date checker.
		/// </summary>
		public static void UpdateCandidateList()
		{
			Log.Append("DateCheck", "UpdateCandidateList");
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(Unloader.Instance.Details);
			foreach (XmlNode n in doc.SelectNodes("fileInfo/file"))
			{
				if (!n.SelectSingleNode("camerapath").InnerText.ToUpper().StartsWith("DCIM/"))
					n.ParentNode.RemoveChild(n);
			}
			_checker.DateInfo = doc.OuterXml;
		}
	}
}
