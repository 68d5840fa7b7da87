using System;
using System.Collections;

namespace VeltaTro
{
	/// <summary>
	/// The sizes and quantities ordered for one photo (Photo.PhotoSizeList). Two collections are
	/// equal when they hold equal sizes in the same order.
	/// </summary>
	[Serializable]
	public class PhotoSizeCollection : CollectionBase
	{
		public PhotoSize this[int index]
		{
			get { return (PhotoSize)List[index]; }
			set { List[index] = value; }
		}

		public int Add(PhotoSize photoSize)
		{
			return List.Add(photoSize);
		}

		public override string ToString()
		{
			string t = "";
			foreach (PhotoSize photoSize in List)
			{
				t += " " + photoSize.ToString();
			}
			return t;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
				return false;
			PhotoSizeCollection p = (PhotoSizeCollection)obj;
			if (Count != p.Count)
				return false;
			for (int i = 0; i < Count; i++)
			{
				if (!this[i].Equals(p[i]))
					return false;
			}
			return true;
		}
		public static bool operator ==(PhotoSizeCollection x, PhotoSizeCollection y)
		{
			return x.Equals(y);
		}
		public static bool operator !=(PhotoSizeCollection x, PhotoSizeCollection y)
		{
			return !x.Equals(y);
		}
		public override int GetHashCode()
		{
			return Count;
		}
	}
}
