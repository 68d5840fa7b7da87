/*
 * Localized text and images are looked up by fixed keys through static properties. Strings go
 * through the lazily created Instance, whose ResourceManager finds the text for the current UI
 * culture. Images skip the instance: each read opens the manifest stream again and decodes a new
 * Image. Only the folder-length message takes arguments, which are formatted into its text.
 */
using System;
using System.Text;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.IO;

namespace ZendaLin
{
  /// <summary>
  /// A lazily created single instance serves localized strings from the embedded
  /// "ZendaLin.strings" resource, and images from embedded PNG files in this assembly.
  /// </summary>
  public class Res
  {
    /// <summary>
    /// Stays null until Instance is first read, then holds the one object that all string lookups
    /// share.
    /// </summary>
    private static Res _instance;
    ResourceManager _strings = null;

    /// <summary>
    /// Prefix shared by the string resource base name and every image resource name.
    /// </summary>
    static string _ns   = "ZendaLin.";

    #region Properties
    /// <summary>
    /// Each read looks the key up again; if the resource set exists but lacks the key, the result
    /// is null.
    /// </summary>
    public static string StrNoApplication    { get{ return GetString( "NoApplication" ); } }
    public static string StrSelectDirectory  { get{ return GetString( "SelectDirectory" ); } }
    public static string StrProgramError     { get{ return GetString( "ProgramError" ); } }
    public static string StrLogSend          { get{ return GetString( "LogSend" ); } }
    public static string StrDefaultEmail     { get{ return GetString( "DefaultEmail" ); } }
    public static string StrNoOptionsFile    { get{ return GetString( "NoOptionsFile" ); } }
    public static string StrPlayListFilter   { get{ return GetString( "PlayListFilter" ); } }
    public static string StrExeFileFilter    { get{ return GetString( "ExeFileFilter" ); } }
    public static string StrImageFileFilter  { get{ return GetString( "ImageFileFilter" ); } }
    public static string StrCancelling       { get{ return GetString( "Cancelling" ); } }
    public static string StrSelectEditor     { get{ return GetString( "SelectEditor" ); } }
    public static string StrNumSelected      { get{ return GetString( "NumSelected" ); } }
    public static string StrNumPhotos        { get{ return GetString( "NumPhotos" ); } }
    public static string StrTempDefault      { get{ return GetString( "TempDefault" ); } }
    public static string StrImageError       { get{ return GetString( "ImageError" ); } }
    public static string StrCommonDir        { get{ return GetString( "CommonDir" ); } }
    public static string StrPromptTestDir    { get{ return GetString( "PromptTestDir" ); } }
    public static string StrTitleTestFolder  { get{ return GetString( "TitleTestFolder" ); } }
    public static string StrErrorFolder      { get{ return GetString( "ErrorFolder" ); } }
    public static string StrErrTitle         { get{ return GetString( "ErrorTitle" ); } }
    public static string StrAppErr           { get{ return GetString( "AppError" ); } }
    /// <summary>
    /// Each read returns a freshly decoded Image that the caller owns.
    /// </summary>
    public static Image ImImageFile          { get{ return GetImage( "imageFile" ); } }
    public static Image ImBadImageFile       { get{ return GetImage( "badImageFile" ); } }
    public static Image ImNonImageFile       { get{ return GetImage( "nonImageFile" ); } }
    public static Image ImVideoFile          { get{ return GetImage( "videoFile" ); } }
    #endregion

    public static string StrErrorFolderLength( string folder, int length )
    {
      // The localized text receives the folder as {0} and the length as {1}; for example,
      // "C:\data" and 260 fill those two placeholders.
      return String.Format( GetString( "ErrorFolderLength" ), folder, length ); 
    }

    private static string GetString( string id )
    {
      // Reading Instance here is what creates the ResourceManager on the first string request.
      return Instance._strings.GetString( id );
    }

    private static Image GetImage( string id )
    {
      // For example, "imageFile" becomes "ZendaLin.images.imageFile.png". The name must
      // match the manifest entry exactly, or the stream is null and FromStream throws.
      string uri    = _ns + "images." + id + ".png";
      Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream( uri  );
      return Image.FromStream( stream  );
    }

    #region singleton
    public Res()
    {
      // GetType().Assembly is the assembly of the runtime type, so a derived class in another
      // assembly would search that assembly for "ZendaLin.strings".
      _strings = new ResourceManager( _ns + "strings", GetType().Assembly );
    }
    private static Res Instance
    {
      get
      {
        if( _instance == null )
        {
          _instance = new Res();
        }
        return _instance;
      }
    }
    #endregion singleton
  }
}
