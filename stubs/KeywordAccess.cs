// Stand-in for the photo gallery's keyword store (hpqunkwd.dll), which the wizard's Keyword
// pages use to offer the gallery's keywords and tag the transferred pictures with them.
// It keeps the keyword list and each file's keywords in Keywords.xml in the temp folder:
//   <keywords><keyword>Family</keyword>...<file path="C:\...\P1.JPG"><keyword>Family</keyword></file></keywords>
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace IXVEVO.CUE.Gallery.ImageManager.UnloaderIntegration
{
	public class KeywordAccess
	{
		private static KeywordAccess _instance;

		private string _storeFile = Path.GetTempPath() + "Keywords.xml";
		private XmlDocument _store = new XmlDocument();

		private KeywordAccess()
		{
			_store.XmlResolver = null;
			if (File.Exists(_storeFile))
				_store.Load(_storeFile);
			else
				_store.LoadXml("<keywords/>");
		}

		public static KeywordAccess Instance
		{
			get
			{
				if (_instance == null)
					_instance = new KeywordAccess();
				return _instance;
			}
		}

		/// <summary>
		/// The gallery's keyword list, in the order the keywords were added.
		/// </summary>
		public string[] AllKeywords
		{
			get
			{
				XmlNodeList nodes = _store.SelectNodes("keywords/keyword");
				string[] keywords = new string[nodes.Count];
				for (int i = 0; i < nodes.Count; i++)
					keywords[i] = nodes[i].InnerText;
				return keywords;
			}
		}

		/// <summary>
		/// Tags the file with the keywords; keywords it already has are kept once.
		/// </summary>
		public void ApplyKeywords(string file, string[] keywords)
		{
			if (!File.Exists(file))
				throw new FileNotFoundException("No picture to tag", file);

			XmlElement fileNode = null;
			foreach (XmlElement n in _store.SelectNodes("keywords/file"))
				if (n.GetAttribute("path") == file)
					fileNode = n;
			if (fileNode == null)
			{
				fileNode = _store.CreateElement("file");
				fileNode.SetAttribute("path", file);
				_store.DocumentElement.AppendChild(fileNode);
			}
			foreach (string keyword in keywords)
			{
				bool has = false;
				foreach (XmlNode k in fileNode.SelectNodes("keyword"))
					if (k.InnerText == keyword)
						has = true;
				if (!has)
					fileNode.AppendChild(_store.CreateElement("keyword")).InnerText = keyword;
			}
			_store.Save(_storeFile);
		}

		/// <summary>
		/// Lets the user add a keyword to the list.
		/// </summary>
		public void EditKeywords()
		{
			Form form = new Form();
			TextBox text = new TextBox();
			Button ok = new Button();
			Button cancel = new Button();
			form.Text = "Keywords";
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.ClientSize = new Size(300, 80);
			text.SetBounds(10, 10, 280, 20);
			ok.Text = "Add";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(130, 45, 75, 23);
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(215, 45, 75, 23);
			form.Controls.Add(text);
			form.Controls.Add(ok);
			form.Controls.Add(cancel);
			form.AcceptButton = ok;
			form.CancelButton = cancel;

			if (form.ShowDialog() == DialogResult.OK)
				AddKeyword(text.Text.Trim());
			form.Dispose();
		}

		private void AddKeyword(string keyword)
		{
			if (keyword == "" || Array.IndexOf(AllKeywords, keyword) != -1)
				return;
			XmlNode last = _store.SelectSingleNode("keywords/keyword[last()]");
			XmlElement node = _store.CreateElement("keyword");
			node.InnerText = keyword;
			if (last != null)
				_store.DocumentElement.InsertAfter(node, last);
			else
				_store.DocumentElement.PrependChild(node);
			_store.Save(_storeFile);
		}
	}
}
