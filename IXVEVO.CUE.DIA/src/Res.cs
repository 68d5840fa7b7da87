using System.Text;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Drawing;

namespace IXVEVO.CUE.DIA {
  /// <summary>
  /// Helper class to expose string resources.
  /// </summary>
  /// <remarks>
  /// This class should be the only place that strings come from.
  /// </remarks> 
  public class Res {

    private ResourceManager _strings = null;

    /// <summary>
    /// Constructor.
    /// </summary>
    public Res() {
      // The resources are looked up in the assembly of the runtime type under this base name. The
      // name must match the embedded strings resource or every lookup fails.
      _strings = new ResourceManager("IXVEVO.CUE.DIA.strings", this.GetType().Assembly);  
    }

    private static Res _instance;

    /// <summary>
    /// The first access creates the single instance, and later calls reuse its ResourceManager.
    /// </summary>
    private static Res Instance {
     get {
      if (_instance == null)
       _instance = new Res();
      return _instance;
     }
    }

    #region String2

    /// <summary>
    /// These wrappers put the count into the image wording of GetNumString. The resource for each
    /// id supplies the sentence around it.
    /// </summary>
    public static string StrOnDevice(int num) {
      return GetNumString("OnDevice", num);
    }
    public static string StrStartNum(int num) {
      return GetNumString("StartNum", num);
    }
    public static string StrStartNum2(int num) {
      return GetNumString("StartNum2", num);
    }
    public static string StrStartShare(int num) {
      return GetNumString("StartShare", num);
    }
    public static string StrStartPrint(int num) {
      return GetNumString("StartPrint", num);
    }
    public static string StrSelectedImages(int num) {
      return GetNumString("SelectedImages", num);
    }
    public static string StrSummaryUnloaded(int num) {
      return GetNumString("SummaryUnloaded", num);
    }
    public static string StrTransferred1(int num) {
      return GetNumString("Transferred1", num);
    }
    public static string StrSummaryPrinted(int num) {
      return GetNumString("SummaryPrinted", num);
    }
    public static string StrSummaryDeleted(int num) {
      return GetNumString("SummaryDeleted", num);
    }
    public static string StrSummaryProtected(int num) {
      return GetNumString("SummaryProtected", num);
    }

    /// <summary>
    /// These use the panorama wording instead, which has no separate text for zero.
    /// </summary>
    public static string StrStartStitch(int num) {
      return GetPanoString("StartStitch", num);
    }
    public static string StrSummaryPanoStitched(int num) {
      return GetPanoString("SummaryPanoStitched", num);
    }
    public static string StrSummaryPanoFailed(int num) {
      return GetPanoString("SummaryPanoFailed", num);
    }

    #endregion

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrErrorNoArt {
     get { return GetString("ErrorNoArt"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrErrorNoSettingsApp { 
      get { return GetString("ErrorNoSettingsApp"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrErrorNoPrintApp { 
      get { return GetString("ErrorNoPrintApp"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrUserCancel { 
      get { return GetString("UserCancel"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrPrintCancel { 
      get { return GetString("PrintCancel"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrRenameBase { 
      get { return GetString("RenameBase"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrSummaryTransferred { 
      get { return GetString("SummaryTransferred"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrSummaryShared { 
      get { return GetString("SummaryShared"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrSummarySubfolder { 
      get { return GetString("SummarySubfolder"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrNonInteractive1 { 
      get { return GetString("NonInteractive1"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrNonInteractive2 { 
      get { return GetString("NonInteractive2"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrNonInteractive3 { 
      get { return GetString("NonInteractive3"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrTitleCamDate { 
      get { return GetString("TitleCamDate"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrTitleDevice { 
      get { return GetString("TitleDevice"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrTitleKeyword { 
      get { return GetString("TitleKeyword"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrTitlePhotoDate { 
      get { return GetString("TitlePhotoDate"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrTitleProgress { 
      get { return GetString("TitleProgress"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrTitleSelect { 
      get { return GetString("TitleSelect"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrTitleSettings { 
      get { return GetString("TitleSettings"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrTitleStart { 
      get { return GetString("TitleStart"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrTitleSummary { 
      get { return GetString("TitleSummary"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrDeviceStatus { 
      get { return GetString("DeviceStatus"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrErrorAlreadyRunning { 
      get { return GetString("ErrorAlreadyRunning"); } }

	/// <summary>
	/// Generic string resource.
	/// </summary>
	public static string StrErrorShareRunning { 
      get { return GetString("ErrorShareRunning"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrPrintButton { 
      get { return GetString("PrintButton"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrNextButton { 
       get { return GetString("NextButton"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrDoneButton { 
      get { return GetString("DoneButton"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrTitlePrint { 
      get { return GetString("TitlePrint"); } }

    //-------------------------------------
    // strings that are not non-interactive 

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrNumPrints { 
      get { return GetString("NumPrints"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrNumImages { 
      get { return GetString("NumImages"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrNoImages { 
      get { return GetString("NoImages"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrOneImage { 
      get { return GetString("OneImage"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrTransferred2 { 
      get { return GetString("Transferred2"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrNumPanos { 
      get { return GetString("NumPanos"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrOnePano { 
      get { return GetString("OnePano"); } }

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string StrIntentsNoSnapfish {
      // The property name differs from its resource key, which is "NoSnapfish".
      get { return GetString("NoSnapfish"); } }

    /// <summary>
    /// Title for app that displays windows and message boxes
    /// related to the settings app.
    /// </summary>
    public static string StrSettingsOpen { 
      get { return GetString("SettingsOpen"); } }

    #region Strings used in graphics

    /// <summary>
    /// Generic string resource.
    /// </summary>
    public static string Str___ {
      get { return GetString("___"); } }

    #endregion

    #region Strings that we need in images in only one language

    /// <summary>
    /// Each access decodes a fresh Image, so repeated reads create separate objects that the caller
    /// owns.
    /// </summary>
    public static Image ImTransferDis { 
      get { return GetImage("transfer-dis"); } }
    public static Image ImTransferOff { 
      get { return GetImage("transfer-off"); } }
    public static Image ImTransferDown { 
      get { return GetImage("transfer-down"); } }
    public static Image ImTransferOver { 
      get { return GetImage("transfer-over"); } }
    public static Image ImPrintDis { 
      // The print button images come from the "transferprint-" files, not from files named
      // "print-".
      get { return GetImage("transferprint-dis"); } }
    public static Image ImPrintOff { 
      get { return GetImage("transferprint-off"); } }
    public static Image ImPrintDown { 
      get { return GetImage("transferprint-down"); } }
    public static Image ImPrintOver { 
      get { return GetImage("transferprint-over"); } }
    public static Image ImSnapFishDis { 
      get { return GetImage("snapfish-dis"); } }
    public static Image ImSnapFishOff { 
      get { return GetImage("snapfish-off"); } }
    public static Image ImSnapFishDown { 
      get { return GetImage("snapfish-down"); } }
    public static Image ImSnapFishOver { 
      get { return GetImage("snapfish-over"); } }
    public static Image ImPlusDis { 
      get { return GetImage("plus-dis"); } }
    public static Image ImPlusOff { 
      get { return GetImage("plus-off"); } }
    public static Image ImPlusDown { 
      get { return GetImage("plus-down"); } }
    public static Image ImPlusOver { 
      get { return GetImage("plus-over"); } }
    public static Image ImMinusDis { 
      get { return GetImage("minus-dis"); } }
    public static Image ImMinusOff { 
      get { return GetImage("minus-off"); } }
    public static Image ImMinusDown { 
      get { return GetImage("minus-down"); } }
    public static Image ImMinusOver { 
      get { return GetImage("minus-over"); } }

    #endregion

    #region Internal

    static string GetNumString(string id, int num) {
      //
      // S or M format
      //
      string mid;
      // Zero and one have their own wording. Every other value, negatives included, goes through
      // the numeric pattern, which may use only index 0.
      switch (num) {
          case 0:
            mid = StrNoImages;
            break;
          case 1:
            mid = StrOneImage;
            break;
          default:
            mid = string.Format(StrNumImages, num);
            break;
      }

      // A missing key yields null from ResourceManager, and string.Format then throws
      // ArgumentNullException.
      string fmt = GetString (id);
      // The second argument swaps any {1} in the resource for a literal "{0}", so the result is
      // itself a format string that a caller can fill once more. If a resource read "Copy {0} to
      // {1}" and NumImages read "{0} images", num 3 would give "Copy 3 images to {0}". An index
      // above 1 in the resource makes string.Format throw FormatException.
      return string.Format (fmt, mid, "{0}");
  }


    static string GetPanoString(string id, int num) {
      //
      // S or M format
      //
      string mid;
      // There is no zero case here, so 0 panoramas format through NumPanos just as 2 or more do.
      switch (num) {
          case 1:
          mid = StrOnePano;
          break;
          default:
          mid = string.Format(StrNumPanos, num);
          break;
       }
         
      string fmt = GetString(id);
      // This uses the same two-step formatting as GetNumString: {0} gets the panorama phrase and
      // {1} is kept as "{0}" for a later format.
      return string.Format(fmt, mid, "{0}");
    }


    #region GetString


    /// <summary>
    /// Fetches a string from resource.
    /// </summary>
    private static string GetString(string id) {
      // GetString(string) resolves against the current UI culture, so the thread's culture picks
      // the language.
      return Instance._strings.GetString(id);
    }

    #region Images

    private static Image GetImage(string id) {
      string path = string.Format("IXVEVO.CUE.DIA.Images.{0}.png", id);
      // The manifest name is built from the id and must match the embedded file name exactly, case
      // included. It is read from the assembly that contains this class.
      Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(path);
      // GDI+ needs the stream to stay open for as long as the returned Image is in use.
      return Image.FromStream(s);
    }

    #endregion
    #endregion
    #endregion

  }
}
