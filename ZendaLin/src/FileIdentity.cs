using System;
using System.Text;
using System.IO;

/* 
   This class implements file duplicate detection and equality.
   It provides multiple possible criteria for equality, allowing
   the user of this class to pick the criteria.  Criteria may be
   file name, directory, length, date modified, or content.  One
   caveat, content is determined by a primitive hash computed from
   the sum of byte values in the file.  This will have some collisions
   and different files may compare equal.

   The strength of this solution is the ability to decouple the 
   detetion method from file identity.  The judgement of equality
   is deferred to usage.  This class provides the primitives and 
   the usage just combines these various tests together.
  
 */

namespace ZendaLin
{
  /// <summary>
  /// Equality and ordering depend on static Match flags shared by every instance. Changing a flag
  /// changes how all instances compare.
  /// </summary>
  public class FileIdentity : IComparable
  {
    private string _path;
    private string _filename;
    private string _date;
    private string _length;
    private string _hash;

    static private bool _matchName;
    static private bool _matchDirectory;
    static private bool _matchLength;
    static private bool _matchDate;
    static private bool _matchContent;


    static public bool MatchName{
      set{_matchName=value;}
    }
    static public bool MatchDirectory{
      set{_matchDirectory=value;}
    }
    static public bool MatchLength{
      set{_matchLength=value;}
    }
    static public bool MatchDate{
      set{_matchDate=value;}
    }
    static public bool MatchContent{
      set{_matchContent=value;}
    }

    public int IsNewer(string path){
      System.DateTime t1 = File.GetLastWriteTime(FullPath);
      System.DateTime t2 = File.GetLastWriteTime(path);
      // Positive when this file was written later than the given path, negative when earlier, zero
      // when equal.
      return t1.CompareTo(t2);
    }

    public FileIdentity(string filePath)
    {
      _path=Path.GetDirectoryName(filePath);
      _filename=Path.GetFileName(filePath);
      _date = FileDate(filePath);
      _length = FileLength(filePath);
      // The content sum is computed only if MatchContent was set before construction. Otherwise
      // "0" is stored, and turning the flag on later compares "0" with "0".
      _hash = _matchContent? FileHash(filePath).ToString():"0";
    }

    public string FullPath{
      // For a file at a drive root, GetDirectoryName gives "c:\", so "c:\a.txt" becomes
      // "c:\\a.txt".
      get{return _path+"\\"+_filename;}
    }

    public override string ToString(){ 
     return string.Format("{0}, {1}, {2}, {3}, {4}",_path,_filename,_date,_length,_hash);
    }

    /// <summary>
    /// Selected fields in fixed order: directory, name, date, length, sum, each followed by ";  ".
    /// With no flag set, every key is empty and all files compare equal.
    /// </summary>
    private string CompareString(){
      StringBuilder sb = new StringBuilder(80);
      if(_matchDirectory)
        sb.Append(_path+";  ");
      if(_matchName)
        sb.Append(_filename+";  ");
      if(_matchDate) 
        sb.Append(_date+";  ");
      if (_matchLength)
        sb.Append(_length+";  ");
      if (_matchContent)
        sb.Append(_hash+";  ");
     return sb.ToString();
    }

    private string FileDate(string file){
      DateTime t=File.GetLastWriteTime(file);
      // Minute resolution in the current culture's format, so writes within the same minute give
      // equal dates.
      return t.ToShortDateString()+" "+t.ToShortTimeString();
    }
    private string FileLength(string file){
      FileInfo fi = new FileInfo(file);
      return ""+fi.Length;
    }

    private int  FileHash(string file){
      int   sum=0;
      byte[] bits;
      using(FileStream fs=new FileStream(file,FileMode.Open,FileAccess.Read,FileShare.Read)){
        long len=fs.Length;
        bits=new Byte[len];
        fs.Read(bits,0,(int)len);
      }
      // Plain byte sum: bytes 1, 2, 3 give 6, and any reordering of the same bytes gives the same
      // value.
      foreach(byte b in bits)
        sum+=b;
      return sum;
    }

    public int CompareTo(object other){
      // Culture-sensitive comparison of the two keys. A non-FileIdentity argument throws
      // InvalidCastException.
      return CompareString().CompareTo(((FileIdentity)other).CompareString());
    }

    public static bool IsSame(string f1,string f2){
      string[] id1 = Identity(f1);
      string[] id2 = Identity(f2);
      // Splits the given strings on commas and compares their first three pieces. Fewer than three
      // pieces throws IndexOutOfRangeException.
      return id1[0]==id2[0]&&id1[1]==id2[1]&&id1[2]==id2[2];
    }

    private static string [] Identity(Object f){
      string line = f.ToString();
      return line.Split(',');
    }
  }
}
