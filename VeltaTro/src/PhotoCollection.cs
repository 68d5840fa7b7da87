using System;
using System.Collections;

namespace VeltaTro
{
	/// <summary>
	/// The photos of a print job (BinPackData.PhotoList). Two collections are equal when they
	/// hold equal photos in the same order.
	/// </summary>
	[Serializable]
	public class PhotoCollection : CollectionBase
	{
		public Photo this[int index]
		{
			get { return (Photo)List[index]; }
			set { List[index] = value; }
		}

		public int Add(Photo photo)
		{
			return List.Add(photo);
		}

		public override string ToString()
		{
			string t = "";
			foreach (Photo photo in List)
			{
				t += photo.ToString();
			}
			return t;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
				return false;
			PhotoCollection p = (PhotoCollection)obj;
			if (Count != p.Count)
				return false;
			for (int i = 0; i < Count; i++)
			{
				if (!this[i].Equals(p[i]))
					return false;
			}
			return true;
		}
		public static bool operator ==(PhotoCollection x, PhotoCollection y)
		{
			return x.Equals(y);
		}
		public static bool operator !=(PhotoCollection x, PhotoCollection y)
		{
			return !x.Equals(y);
		}
		public override int GetHashCode()
		{
			return Count;
		}
	}
}
