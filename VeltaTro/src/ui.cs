/*
 * Declares the contracts for photo date checking, gallery launching and device intent handling;
 * PrintRequester implements IIntentRequester.
 */
namespace VeltaTro
{
	public interface IDateChecker
	{
		string  DateInfo { set; get; }

		bool    HasSuspiciousDates { get; }

		int     NumSuspicious { get; }

		int     NumPhotos { get; }

		string  CameraDate { get; }

		string  SystemDate { get; }

		string  FirstDate { get; }

		string  LastDate { get; }

		string  NewFirstDate { set; get; }

		string  NewLastDate { get; }

		string  FileMapping { set; }

		string GetDateInfoXml();

		void   AdjustPhotoDates();

		bool   BadDeviceDate(string deviceTime);
	}

	public interface IGalleryLauncher 
	{
		void LaunchGallery(string detailsFile);
	}

	public interface IIntentRequester 
	{
        bool Available();

        void Configure(string device);
	    
	    /// <summary>
	    /// PrintRequester answers Count by passing the intent to DpofParser.DpofCounter.
	    /// </summary>
	    int Count(string intent);
	    
	    void Execute(string intent, string mapInfo, string device);
        
	    int SExecute(string intent, string mapInfo, string device);

	}

}
