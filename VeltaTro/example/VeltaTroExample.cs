using System;
using System.Collections;
using System.IO;
using System.Text;
using VeltaTro;

namespace VeltaTroExample
{
	/// <summary>
	/// Example of the VeltaTro library: copies the pictures of a camera card (DCIM/.../*.JPG, with
	/// the print order MISC/AUTPRINT.MRK) into the temp folder as the transfer engine would, then
	/// checks their dates, prints the order, stitches them into a panorama, shares them, writes an
	/// MPV manifest and shows them in the viewer:
	///   VeltaTroExample.exe card folder
	/// Run "Stubs.exe setup" first so the requesters find the outside programs, and make a card
	/// with "Stubs.exe makecard".
	/// </summary>
	public class Example
	{
		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: VeltaTroExample.exe card folder");
				return 2;
			}
			string work = Path.Combine(Path.GetTempPath(), "VeltaTroExample");
			string card = args[0];
			string pictures = Path.Combine(work, "pictures");
			Directory.CreateDirectory(pictures);

			// transfer: copy the card's pictures and describe them as the transfer engine does
			ArrayList files = new ArrayList();
			StringBuilder details = new StringBuilder("<fileInfo>");
			StringBuilder intents = new StringBuilder("<intents>");
			string[] cardFiles = Directory.GetFiles(Path.Combine(card, "DCIM"), "*.JPG", SearchOption.AllDirectories);
			Array.Sort(cardFiles);
			for (int i = 0; i < cardFiles.Length; i++)
			{
				string cameraPath = "DCIM/" + Path.GetFileName(Path.GetDirectoryName(cardFiles[i])) + "/" + Path.GetFileName(cardFiles[i]);
				string pcPath = Path.Combine(pictures, Path.GetFileName(cardFiles[i]));
				File.Copy(cardFiles[i], pcPath, true);
				files.Add(pcPath);
				details.Append("<file><camerapath>" + cameraPath + "</camerapath><pcpath>" + pcPath + "</pcpath><status>new</status><modified>" +
					File.GetLastWriteTime(cardFiles[i]).ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "</modified></file>");
				intents.Append("<file path='" + cameraPath + "'>" +
					"<intent id='pano' label='Panorama' category='Panorama'><service type='stitch'/><panorama><panid>1</panid>" +
					"<layout type='row' width='" + cardFiles.Length + "' height='1'/><placement>" + i + ",0</placement></panorama></intent>" +
					"<intent id='mail' label='E-mail' category='Share'><service type='email'/></intent></file>");
			}
			details.Append("</fileInfo>");
			intents.Append("</intents>");
			Console.WriteLine("Copied " + files.Count + " pictures from " + card + " to " + pictures);

			DateChecker dates = new DateChecker();
			dates.DateInfo = details.ToString();
			Console.WriteLine("Dates: " + dates.NumPhotos + " photos from " + dates.FirstDate + " to " + dates.LastDate + ", " + dates.NumSuspicious + " suspicious");

			PrintRequester print = new PrintRequester();
			string order = Path.Combine(Path.Combine(card, "MISC"), "AUTPRINT.MRK");
			if (File.Exists(order) && print.Available())
			{
				string dpof = File.ReadAllText(order);
				Console.WriteLine("Print order: " + print.Count(dpof) + " prints");
				print.Execute(dpof, details.ToString(), "EXAMPLE");
			}

			PanoramaRequester panorama = new PanoramaRequester();
			if (files.Count > 1 && panorama.Available())
			{
				Console.WriteLine("Panoramas: " + panorama.Count(intents.ToString()) + ", failed: " + panorama.SExecute(intents.ToString(), details.ToString(), "EXAMPLE"));
			}

			EServiceRequester share = new EServiceRequester();
			if (share.Available())
			{
				Console.WriteLine("Share intents: " + share.Count(intents.ToString()));
				share.Execute(intents.ToString(), details.ToString(), "EXAMPLE");
			}

			string manifest = Path.Combine(work, "pictures.mpv");
			if (new MpvWriter().CreateXmlFile(manifest, "VeltaTro example", files))
			{
				Console.WriteLine("MPV manifest: " + manifest);
			}

			new GalleryLauncher().LaunchGallery(details.ToString());
			return 0;
		}
	}
}
