using System;
using System.Drawing;
using System.Xml.Serialization;

namespace VeltaTro {
	/// <summary>
	/// The BinPackData class is the root container in the hierarchy which holds all
	/// the photos, metadata and layout information.
	/// </summary>
	[XmlRoot(Namespace="", IsNullable=false)]
	public class BinPackData
	{
		// The Version number of the schema can move the schema from Photos_1_0 to Photos_1_1
		// and backwards compatibility (or exact match) can be guranteed.
		private string _Version;
		
		// The Originator field is used to identify the source and/or purpose of the
		// generation of this data.  One purpose is to inform the BPlayer from which
		// tool the data originated and how to best process it.
		private string _Originator = "unknown";
		
		// The identifier for the oneup printing code that will process this data.
		private string _PlugInName = "BinPacking.1";
		
		// This field specifies the minimum amount of white space to place around a photo.
		private OneDimUnits _WhiteBorder;

		// This collection holds all the photos to be processed.
		private PhotoCollection _PhotoList = new PhotoCollection();

		// 26 supported photo sizes
		[NonSerialized]
		public static readonly string[] PhotoSizeName = new string[HOW_MANY_SIZES];

		/// <summary>
		/// Both size tables have 26 slots that are not filled here, so each entry holds its default
		/// until assigned.
		/// </summary>
		[NonSerialized]
		public static readonly TwoDimUnits[] PhotoSizeSize = new TwoDimUnits[HOW_MANY_SIZES];




		//*************public functions**************

		public BinPackData()
		{
			// Newly built objects declare version 1.1; data read from XML can carry any other
			// version string.
			this._Version = "1.1";			// The most current version of this schema.

		}
		
		//*************accessors**************
		/// <summary>
		/// The Version number of the schema can move the schema from Photos_1_0 to Photos_1_1 as needed.
		/// </summary>
		public string Version {
			get { return _Version; }
			set { _Version = value; }
		}

		/// <summary>
		/// The Originator field is used to identify the source and/or purpose of the
		/// generation of this data.  One purpose is to inform the BPlayer from which
		/// tool the data originated and how to best process it.
		/// </summary>
		public string Originator {
			get { return _Originator; }
			set { _Originator = value; }
		}

		/// <summary>
		/// The identifier for the oneup printing code that will process this data.
		/// </summary>
		public string HpLayoutPlugInName {
			get { return _PlugInName; }
			set { _PlugInName = value; }
		}

		/// <summary>
		/// This field specifies the minimum amount of white space to place around a photo.
		/// </summary>
		public OneDimUnits WhiteBorder {
			get { return _WhiteBorder; }
			set { _WhiteBorder = value; }
		}

		public PhotoCollection PhotoList {
			get { return _PhotoList; }
		}

		public override string ToString()
		{
			string t = null;
			t = String.Format("Version: {0}\r\nOriginator: {1}\r\nPlugInName: {2}",
							   this.Version.ToString(),
							   this.Originator.ToString(),
							   this.HpLayoutPlugInName.ToString());
			t += "\r\n";
			t += "WhiteBorder: ";
			t += this.WhiteBorder.ToString();
			t += this.PhotoList.ToString();

			return t;
		}

		/// <summary>
		/// PhotoList is compared with != and not Equals, so the result depends on how
		/// PhotoCollection defines that operator.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null )
				return false;
			// If parameter is not a BinPackData return false:
			if (GetType() != obj.GetType() )
				return false;
			BinPackData p = (BinPackData)obj;
			if ( this.Version != p.Version)
				return false;
			if ( this.Originator != p.Originator)
				return false;
			if ( this.HpLayoutPlugInName != p.HpLayoutPlugInName)
				return false;
			if ( ! this.WhiteBorder.Equals(p.WhiteBorder) )
				return false;
			if ( this.PhotoList != p.PhotoList)
				return false;
			return true;
		}

		/// <summary>
		/// Two nulls are equal and a null never equals an object; otherwise Equals decides.
		/// </summary>
		public static bool operator == (BinPackData x, BinPackData y)
		{
			return Object.Equals(x, y);
		}

		public static bool operator != (BinPackData x, BinPackData y)
		{
			return !Object.Equals(x, y);
		}

		public override int GetHashCode()
		{
			// Throws if Version, Originator or the plug-in name is null.
			return this.Version.GetHashCode() ^ this.Originator.GetHashCode() ^ this.HpLayoutPlugInName.GetHashCode() ^ this.WhiteBorder.GetHashCode() ^ this.PhotoList.GetHashCode();
		}

		private const int HOW_MANY_SIZES = 26;
	}

	[Serializable()]
	public struct OneDimUnits
	{
		private float _Width;
		public OneDimUnits(float w, UnitEnum ue)
		{
			_Width = w;
			_Units = ue;
		}

		public override string ToString()
		{
			return (String.Format("{0} {1}", this._Width.ToString(), this._Units.ToString()));
		}

		private UnitEnum _Units;
		public float Width
		{
			// Negative widths are stored as 0.
			set {_Width = (value >= 0) ? value : 0 ;}
			get {return _Width;}
		}

		public UnitEnum Units
		{
			set {_Units = value; }
			get {return _Units;}
		}

		/// <summary>
		/// Converts to hundredths of an inch, rounded to the nearest unit. For example, 10 cm
		/// becomes 10*100/2.54 = 393.7, which is 394. Any unit not listed here gives 0.
		/// </summary>
		public int Standardize()
		{
			int n = 0;
			switch (_Units)
			{
				case UnitEnum.Inches : n = Convert.ToInt32(_Width * 100.0); break;
				case UnitEnum.Centimeters : n = Convert.ToInt32(_Width * 100.0 / 2.54); break;
				case UnitEnum.Millimeters : n = Convert.ToInt32(_Width * 100.0 / 25.4); break;
			}
			return n;
		}
	}

	[Serializable()]
	public struct TwoDimUnits
	{
		private float _Width;
		private float _Height;
		private UnitEnum _Units;
		public TwoDimUnits(float w, float h, UnitEnum ue)
		{
			_Width = w;
			_Height = h;
			_Units = ue;
		}

		public override string ToString()
		{
			return (String.Format("{0} x {1} {2}", this._Width.ToString(), this._Height.ToString(), this._Units.ToString()));
		}

		public float Width
		{
			set {_Width = (value >= 0) ? value : 0 ;}
			get {return _Width;}
		}

		public float Height
		{
			set {_Height = (value >= 0) ? value : 0 ;}
			get {return _Height;}
		}

		public UnitEnum Units
		{
			set {_Units = value; }
			get {return _Units;}
		}

		/// <summary>
		/// Returns the size in hundredths of an inch with the shorter side as width. For example, 6
		/// x 4 inches becomes (400, 600).
		/// </summary>
		public Size Standardize()
		{
			int w = new OneDimUnits(_Width, _Units).Standardize();
			int h = new OneDimUnits(_Height, _Units).Standardize();
			// the shorter side always comes first
			if (w > h)
			{
				int t = h;
				h = w;
				w = t;
			}
			return new Size(w, h);
		}
	}
}
