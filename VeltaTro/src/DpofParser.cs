using System;
using System.IO;
using System.Collections;

using ZendaLin;
using System.Collections.Specialized;

namespace VeltaTro
{
	/// <summary>
	/// DpofParser class is a container class for the other helper classes which accompany it.
	/// </summary>
	public class DpofParser
	{
		#region private members
		private string m_DpofText;
		#endregion

		#region public constants
		public static readonly string DPOF_JOB		= "[JOB]";
		public static readonly string DPOF_QUANTITY = "PRT QTY";
		public static readonly string DPOF_TYPE		= "PRT TYP";
		public static readonly string DPOF_IMAGE	= "IMG SRC";
		#endregion

		protected DpofParser(){}
		
		public DpofParser(string dpofText)
		{
			m_DpofText = dpofText;
		}
		/// <summary>
		/// The constructor argument is parsed as the file's text, not opened as a path.
		/// </summary>
		public ArrayList Parse()
		{
			StringReader reader = new StringReader(m_DpofText);
			
			ArrayList groups = DpofLineIterator(reader);

			return groups;

		}
		
		/// <summary>
		/// Returns a vector of Dpof Item objects.
		/// </summary>
		/// <param name="reader">
		/// StringReader object reference to the DpofFile which is to be parsed.
		/// </param>
		/// <returns></returns>
		private ArrayList DpofLineIterator(StringReader reader)
		{
			ArrayList itemVector = new ArrayList();
			bool newGroup = false;
			bool itemFound = false;

			DpofItem dpofItem = new DpofItem();

			while (reader.Peek() > -1)
			{
				string line = reader.ReadLine();

				// check to see if we did not find out a new job group yet
				if (!newGroup)
				{
					// search for a new job group
					if (line.IndexOf(DpofParser.DPOF_JOB) >= 0)
					{
						newGroup = true;
					}	
				}
				// we have found a new JOB group
				else
				{
					if (line.IndexOf(DpofParser.DPOF_JOB)>= 0)
					{
						newGroup = true;
						//if vector contains regular items
						// handling more than one job
						if (itemFound)
						{
							itemVector.Add(dpofItem);
							dpofItem = new DpofItem();
							itemFound = false;
						}
					}
					

					// PRT QTY
					if (line.IndexOf(DpofParser.DPOF_QUANTITY) >= 0)
					{
						string[] pQuantityLine = line.Split(new char[] {'='});
						if ( pQuantityLine.GetLength(0) == 2)
						{
							try
							{
								
								dpofItem.Copies = Int32.Parse(pQuantityLine[1].Trim());
							}
							catch(FormatException)
							{
								dpofItem.Copies = 1;
							}
							
						}	//if == 2
						// Only reached when the quantity line split into exactly two parts or not;
						// Copies already maps values of 0 or less to 1, so this step never changes
						// anything.
						if (dpofItem.Copies == 0)
							dpofItem.Copies = 1;
					}	// if PRT QTY

					// PRT TYP
					if (line.IndexOf(DpofParser.DPOF_TYPE) >= 0)
					{
						String[] pPrtTypArray = line.Split(new char[] {'='});
						if ( pPrtTypArray.GetLength(0) == 2)
						{
							String pPrtTyp = pPrtTypArray[1].Trim();
							if (pPrtTyp.CompareTo("IDX") == 0)
								dpofItem.IndexPrint = true;
							else
								dpofItem.IndexPrint = false;
							
						}	// if == 2
					}	// if DPOF_PRT_TYP	
					
					// IMG SRC
					if (line.IndexOf(DpofParser.DPOF_IMAGE) >= 0)
					{
						string[] pImageLine = line.Split(new char[] {'='});
						if ( pImageLine.GetLength(0) == 2)
						{
							string pImage = pImageLine[1].Trim();
							string[] quotedImagePath = pImage.Split(new char[] {'"'});
							// The image path must sit between exactly one pair of double quotes;
							// any other quoting is skipped.
							if (quotedImagePath.GetLength(0) == 3)
							{
								dpofItem.AddImage(quotedImagePath[1].Trim());
								itemFound=  true;
							}
						}	// end of if pImageLine == 2
					}	// if DPOF_IMAGE
				}	// end of else
			}	//end of while

			//push in the last item (for DPOF files with a single JOB) that we may have missed
			if (itemFound)
			{
				itemVector.Add(dpofItem);
			}

			return itemVector;
		}
		/// <summary>
		/// Sums the copies over all images: each IMG SRC adds the current PRT QTY, which goes back
		/// to 1 at each [JOB]. A quantity that cannot be parsed counts as 1, but a zero or negative
		/// quantity is added as it stands.
		/// </summary>
		public static int DpofCounter(string dpofFile)
		{
			Log.Append("DpofParser", "DpofCounter");
			StringReader theReader = new StringReader(dpofFile);
			int lSum = 0;
			int lQuantity = 1;
			while (theReader.Peek() > -1)
			{
				string line = theReader.ReadLine();
				if (line.IndexOf(DpofParser.DPOF_JOB) >= 0)
				{
					lQuantity = 1;
				}
				else if (line.IndexOf(DpofParser.DPOF_QUANTITY) >= 0)
				{
					String[] pQuantityLine = line.Split(new char[] {'='});
					if ( pQuantityLine.GetLength(0) == 2)
					{
						try
						{
							// Int32.Parse accepts the spaces around the number; a value too large
							// throws OverflowException, which is not caught here.
							lQuantity = Int32.Parse(pQuantityLine[1]);
						}
						catch(FormatException)
						{
							lQuantity = 1;
						}
					}
				}
				else if (line.IndexOf(DpofParser.DPOF_IMAGE) >= 0)
				{
					lSum += lQuantity;
				}
			}
			Log.Append("DpofParser", "DpofCounter = " + lSum);
			return lSum;
		}

	}	// end of class DpofParser

	/// <summary>
	/// DPofItem is one indivisual job the user requests to be processed
	/// </summary>
	public class DpofItem
	{
		private int m_Copies;
		private bool m_IndexPrint;
		private StringCollection m_Images;

		/// <summary>
		/// This constructor initial sets the Copy to 1 and Index print to false 
		/// and creates a new imageList.
		/// </summary>
		public DpofItem()
		{
			m_Copies = 1; // initially set copies to 1
			m_IndexPrint = false;
			m_Images = new StringCollection();
		}
		
		/// <summary>
		/// The alternative constructor assigns the copies e.g. 10,20 etc
		/// and also the indexprint e.g. true or false to the instance of the DPOFItem
		/// and also creates a new image list
		/// </summary>
		/// <param name="argCopies">An integer for the number of copies to print</param>
		/// <param name="argIndexPrint">Boolean value to specify thether the need to print
		/// images in an index print format</param>
		public DpofItem(int argCopies, bool argIndexPrint)
		{
			this.m_Copies = argCopies;
			this.m_IndexPrint = argIndexPrint;
			m_Images = new StringCollection();
		}

		/// <summary>
		/// Appends the contents of the imageList vector with the string values of the 
		/// method parameter
		/// </summary>
		/// <param name="imagePath"></param>
		public void AddImage(string imagePath)
		{
			//adds image name to the DpofItem object corresponding!!
			m_Images.Add(imagePath);
		}

		/// <summary>
		/// Returns a vector of type string 
		/// </summary>
		/// <returns>Returns a vector filled with image names</returns>
		public StringCollection GetImages()
		{
			return m_Images;
		}

		/// <summary>
		/// Assigns the number of copies to NumCopies property
		/// </summary>
		public int Copies
		{
			set
			{
				// verify non -ve number of copies is picked up
				if (value <= 0)
				{
					m_Copies = 1;
				}
				else
				{
					m_Copies = value;
				}
			}
			get
			{
				return m_Copies;
			}
		}

		/// <summary>
		/// Assigns the index print option to the IndexPrint property
		/// </summary>
		public bool IndexPrint
		{
			set
			{
				m_IndexPrint = value;
			}
			get
			{
				return m_IndexPrint;
			}
		}
		/// <summary>
		/// Returns the number of copies, the index setting and the images of this Dpof Item
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string returnString;
			returnString = "Item Quantity: " + m_Copies + 
					  "  Index: " + m_IndexPrint;
			for(StringEnumerator e = m_Images.GetEnumerator(); e.MoveNext();)
			{
					returnString = returnString + "\n" + e.Current;	
			}	
			return returnString;

		}
		
	}	// end of class Dpof Item
}
