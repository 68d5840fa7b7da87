/*
 * Two cooperating classes keep per-file print copy counts and show them. PrintCopiesList is a
 * lazily created singleton holding a Hashtable from file name to copy count; every SetNumCopies
 * recounts the totals and pushes them into PrintControls through its static setters, which write
 * to the most recently constructed control. PrintControls wraps a CopiesSelection whose changes
 * are saved as the "unload"/"DefaultPrints" option and as PrintCopiesList.DefaultCopies, then
 * passed on to NumChangedHandler subscribers. The list can be filled from a DPOF string and turned
 * into a PrintOrder XML document.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// Controls for displaying and setting print copies and number of prints.
	/// </summary>
	public class PrintControls : UserControl
	{
		private CopiesSelection _copiesSelection;
		private Label _label;
		private Button _clearAllButton;
		private Label _numSelectedLabel;
		private Label _numPrintsLabel;
		/// <summary>
		/// Set by each constructor, so the static SelectionCount and PrintCount setters update only
		/// the latest PrintControls.
		/// </summary>
		private static PrintControls _instance;

		public delegate void NumChanged(int number);

		public event NumChanged NumChangedHandler;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container _components = null;

		public PrintControls()
		{
			ZendaLin.Log.Append("PrintControls", "constructor - begin");
			_instance = this;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Subscribed before NumCopies is assigned, so any change event raised by that
			// assignment already reaches OnNumChanged.
			_copiesSelection.NumChangedHandler += new CopiesSelection.NumChanged(OnNumChanged);
			// Set default copies.
			_copiesSelection.NumCopies = int.Parse(ZendaLin.Options.GetOption("unload", "DefaultPrints", "1"));

			// Button style
			ButtonPanel.SetButtonStyle(_clearAllButton);
			ZendaLin.Log.Append("PrintControls", "constructor - end");
		}

		/// <summary>
		/// Set the static selection count.
		/// </summary>
		public static int SelectionCount
		{
			set
			{
				// Counts pushed before any PrintControls exists are dropped, not kept for later.
				if (_instance == null)
					return;
				_instance._numSelectedLabel.Text = Res.StrSelectedImages(value);
			}
		}

		/// <summary>
		/// Set the static print count.
		/// </summary>
		public static int PrintCount
		{
			set
			{
				if (_instance == null)
					return;
				_instance._numPrintsLabel.Text = string.Format(Res.StrNumPrints, value);
			}
		}

		private void clearAllButton_Click(object sender, EventArgs e)
		{
			// The null thumbnail is accepted because OnNumChanged never reads it.
			if (_copiesSelection.NumCopies == 0)
			{
				// Force broadcast of zero copies.
				OnNumChanged(null, 0);
			}
			_copiesSelection.NumCopies = 0;
		}

		private void OnNumChanged(PictureControl thumbnail, int number)
		{
			// Saving the number here makes it the starting count for the next constructed control,
			// and the default that GetNumCopies hands to files not yet in the list.
			ZendaLin.Options.SetOption("unload", "DefaultPrints", number.ToString());
			PrintCopiesList.DefaultCopies = number;
			if (NumChangedHandler != null)
				NumChangedHandler(number);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_components != null)
					_components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Visual Studio stuff

		/// <summary>
		/// Visual Studio generated code. MAKE ops avoid rewriting this sectin with Designer.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PrintControls));
			this._copiesSelection = new IXVEVO.CUE.DIA.CopiesSelection();
			this._label = new System.Windows.Forms.Label();
			this._clearAllButton = new System.Windows.Forms.Button();
			this._numSelectedLabel = new System.Windows.Forms.Label();
			this._numPrintsLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _copiesSelection
			// 
			this._copiesSelection.AccessibleDescription = resources.GetString("_copiesSelection.AccessibleDescription");
			this._copiesSelection.AccessibleName = resources.GetString("_copiesSelection.AccessibleName");
			this._copiesSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_copiesSelection.Anchor")));
			this._copiesSelection.AutoScroll = ((bool)(resources.GetObject("_copiesSelection.AutoScroll")));
			this._copiesSelection.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("_copiesSelection.AutoScrollMargin")));
			this._copiesSelection.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("_copiesSelection.AutoScrollMinSize")));
			this._copiesSelection.BackColor = System.Drawing.SystemColors.Control;
			this._copiesSelection.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_copiesSelection.BackgroundImage")));
			this._copiesSelection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_copiesSelection.Dock")));
			this._copiesSelection.Enabled = ((bool)(resources.GetObject("_copiesSelection.Enabled")));
			this._copiesSelection.Font = ((System.Drawing.Font)(resources.GetObject("_copiesSelection.Font")));
			this._copiesSelection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_copiesSelection.ImeMode")));
			this._copiesSelection.Location = ((System.Drawing.Point)(resources.GetObject("_copiesSelection.Location")));
			this._copiesSelection.Name = "_copiesSelection";
			this._copiesSelection.NumCopies = 0;
			this._copiesSelection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_copiesSelection.RightToLeft")));
			this._copiesSelection.Size = ((System.Drawing.Size)(resources.GetObject("_copiesSelection.Size")));
			this._copiesSelection.TabIndex = ((int)(resources.GetObject("_copiesSelection.TabIndex")));
			this._copiesSelection.Visible = ((bool)(resources.GetObject("_copiesSelection.Visible")));
			// 
			// _label
			// 
			this._label.AccessibleDescription = resources.GetString("_label.AccessibleDescription");
			this._label.AccessibleName = resources.GetString("_label.AccessibleName");
			this._label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_label.Anchor")));
			this._label.AutoSize = ((bool)(resources.GetObject("_label.AutoSize")));
			this._label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_label.Dock")));
			this._label.Enabled = ((bool)(resources.GetObject("_label.Enabled")));
			this._label.Font = ((System.Drawing.Font)(resources.GetObject("_label.Font")));
			this._label.Image = ((System.Drawing.Image)(resources.GetObject("_label.Image")));
			this._label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_label.ImageAlign")));
			this._label.ImageIndex = ((int)(resources.GetObject("_label.ImageIndex")));
			this._label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_label.ImeMode")));
			this._label.Location = ((System.Drawing.Point)(resources.GetObject("_label.Location")));
			this._label.Name = "_label";
			this._label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_label.RightToLeft")));
			this._label.Size = ((System.Drawing.Size)(resources.GetObject("_label.Size")));
			this._label.TabIndex = ((int)(resources.GetObject("_label.TabIndex")));
			this._label.Text = resources.GetString("_label.Text");
			this._label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_label.TextAlign")));
			this._label.Visible = ((bool)(resources.GetObject("_label.Visible")));
			// 
			// _clearAllButton
			// 
			this._clearAllButton.AccessibleDescription = resources.GetString("_clearAllButton.AccessibleDescription");
			this._clearAllButton.AccessibleName = resources.GetString("_clearAllButton.AccessibleName");
			this._clearAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_clearAllButton.Anchor")));
			this._clearAllButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(117)), ((System.Byte)(145)), ((System.Byte)(172)));
			this._clearAllButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_clearAllButton.BackgroundImage")));
			this._clearAllButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_clearAllButton.Dock")));
			this._clearAllButton.Enabled = ((bool)(resources.GetObject("_clearAllButton.Enabled")));
			this._clearAllButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_clearAllButton.FlatStyle")));
			this._clearAllButton.Font = ((System.Drawing.Font)(resources.GetObject("_clearAllButton.Font")));
			this._clearAllButton.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this._clearAllButton.Image = ((System.Drawing.Image)(resources.GetObject("_clearAllButton.Image")));
			this._clearAllButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_clearAllButton.ImageAlign")));
			this._clearAllButton.ImageIndex = ((int)(resources.GetObject("_clearAllButton.ImageIndex")));
			this._clearAllButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_clearAllButton.ImeMode")));
			this._clearAllButton.Location = ((System.Drawing.Point)(resources.GetObject("_clearAllButton.Location")));
			this._clearAllButton.Name = "_clearAllButton";
			this._clearAllButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_clearAllButton.RightToLeft")));
			this._clearAllButton.Size = ((System.Drawing.Size)(resources.GetObject("_clearAllButton.Size")));
			this._clearAllButton.TabIndex = ((int)(resources.GetObject("_clearAllButton.TabIndex")));
			this._clearAllButton.Text = resources.GetString("_clearAllButton.Text");
			this._clearAllButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_clearAllButton.TextAlign")));
			this._clearAllButton.Visible = ((bool)(resources.GetObject("_clearAllButton.Visible")));
			this._clearAllButton.Click += new System.EventHandler(this.clearAllButton_Click);
			// 
			// _numSelectedLabel
			// 
			this._numSelectedLabel.AccessibleDescription = resources.GetString("_numSelectedLabel.AccessibleDescription");
			this._numSelectedLabel.AccessibleName = resources.GetString("_numSelectedLabel.AccessibleName");
			this._numSelectedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_numSelectedLabel.Anchor")));
			this._numSelectedLabel.AutoSize = ((bool)(resources.GetObject("_numSelectedLabel.AutoSize")));
			this._numSelectedLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_numSelectedLabel.Dock")));
			this._numSelectedLabel.Enabled = ((bool)(resources.GetObject("_numSelectedLabel.Enabled")));
			this._numSelectedLabel.Font = ((System.Drawing.Font)(resources.GetObject("_numSelectedLabel.Font")));
			this._numSelectedLabel.Image = ((System.Drawing.Image)(resources.GetObject("_numSelectedLabel.Image")));
			this._numSelectedLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_numSelectedLabel.ImageAlign")));
			this._numSelectedLabel.ImageIndex = ((int)(resources.GetObject("_numSelectedLabel.ImageIndex")));
			this._numSelectedLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_numSelectedLabel.ImeMode")));
			this._numSelectedLabel.Location = ((System.Drawing.Point)(resources.GetObject("_numSelectedLabel.Location")));
			this._numSelectedLabel.Name = "_numSelectedLabel";
			this._numSelectedLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_numSelectedLabel.RightToLeft")));
			this._numSelectedLabel.Size = ((System.Drawing.Size)(resources.GetObject("_numSelectedLabel.Size")));
			this._numSelectedLabel.TabIndex = ((int)(resources.GetObject("_numSelectedLabel.TabIndex")));
			this._numSelectedLabel.Text = resources.GetString("_numSelectedLabel.Text");
			this._numSelectedLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_numSelectedLabel.TextAlign")));
			this._numSelectedLabel.Visible = ((bool)(resources.GetObject("_numSelectedLabel.Visible")));
			// 
			// _numPrintsLabel
			// 
			this._numPrintsLabel.AccessibleDescription = resources.GetString("_numPrintsLabel.AccessibleDescription");
			this._numPrintsLabel.AccessibleName = resources.GetString("_numPrintsLabel.AccessibleName");
			this._numPrintsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_numPrintsLabel.Anchor")));
			this._numPrintsLabel.AutoSize = ((bool)(resources.GetObject("_numPrintsLabel.AutoSize")));
			this._numPrintsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_numPrintsLabel.Dock")));
			this._numPrintsLabel.Enabled = ((bool)(resources.GetObject("_numPrintsLabel.Enabled")));
			this._numPrintsLabel.Font = ((System.Drawing.Font)(resources.GetObject("_numPrintsLabel.Font")));
			this._numPrintsLabel.Image = ((System.Drawing.Image)(resources.GetObject("_numPrintsLabel.Image")));
			this._numPrintsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_numPrintsLabel.ImageAlign")));
			this._numPrintsLabel.ImageIndex = ((int)(resources.GetObject("_numPrintsLabel.ImageIndex")));
			this._numPrintsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_numPrintsLabel.ImeMode")));
			this._numPrintsLabel.Location = ((System.Drawing.Point)(resources.GetObject("_numPrintsLabel.Location")));
			this._numPrintsLabel.Name = "_numPrintsLabel";
			this._numPrintsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_numPrintsLabel.RightToLeft")));
			this._numPrintsLabel.Size = ((System.Drawing.Size)(resources.GetObject("_numPrintsLabel.Size")));
			this._numPrintsLabel.TabIndex = ((int)(resources.GetObject("_numPrintsLabel.TabIndex")));
			this._numPrintsLabel.Text = resources.GetString("_numPrintsLabel.Text");
			this._numPrintsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_numPrintsLabel.TextAlign")));
			this._numPrintsLabel.Visible = ((bool)(resources.GetObject("_numPrintsLabel.Visible")));
			// 
			// PrintControls
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this._numPrintsLabel);
			this.Controls.Add(this._numSelectedLabel);
			this.Controls.Add(this._clearAllButton);
			this.Controls.Add(this._label);
			this.Controls.Add(this._copiesSelection);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PrintControls";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

	}

	/// <summary>
	/// Maintains a list of file names and print copy counts.
	/// 'Files' that are not images or videos are stored with a print count of zero.
	/// </summary>
	public class PrintCopiesList
	{
		private static PrintCopiesList _instance;
		/// <summary>
		/// Keys are file names; values are boxed ints, read back with (int) casts.
		/// </summary>
		private Hashtable _list;
		private int _totalPrints;
		private static int _defaultCopies;

		public static PrintCopiesList Instance
		{
			get
			{
				if (_instance == null)
					_instance = new PrintCopiesList();
				return _instance;
			}
		}

		public static int TotalPrints
		{
			get
			{
				// Each read recounts the whole list, which also refreshes both labels.
				Instance.CountPrints();
				return Instance._totalPrints;
			}
		}

		/// <summary>Number of copies printed by double-click print composite print job.</summary>
		public static int DefaultCopies
		{
			get { return _defaultCopies; }
			set { _defaultCopies = value; }
		}

		/// <summary>
		/// Copies order as XML.
		/// </summary>
		public string XML
		{
			get
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml("<PrintOrder/>");
				// For {"a.jpg": 2, "b.jpg": 0} one ImageOrder is written, with FilePath from
				// FileNameMapping.PcName("a.jpg") and NumCopies 2. Hashtable order is unspecified,
				// so ImageOrder order can vary.
				foreach (string fileName in _list.Keys)
				{
					string filePath = FileNameMapping.PcName(fileName);
					int numCopies = (int)_list[fileName];
					if (numCopies <= 0)
						// Omit no prints
						continue;

					// Some clients (eg HpRTA) do not understand links and run
					// too slowly when they see URLs - so pass the path without
					// a leading "/".
					XmlNode imageNode = doc.DocumentElement.AppendChild(doc.CreateElement("ImageOrder"));
					imageNode.AppendChild(doc.CreateElement("FilePath")).InnerText = filePath;
					imageNode.AppendChild(doc.CreateElement("NumCopies")).InnerText = numCopies.ToString();
				}
				return doc.OuterXml;
			}
		}

		/// <summary>
		/// Sets the number of copies of the picture to print.
		/// </summary>
		/// <param name="fileName">Filename of picture.</param>
		/// <param name="copies">Number of copies. May be non-zero for non-image/video</param>
		public static void SetNumCopies(string fileName, int copies)
		{
			Log.Append("PrintCopiesList", string.Format("SetNumCopies ({0}, {1} copies)", fileName, copies));
			// Removed first because Hashtable.Add throws on an existing key.
			if (Instance._list.ContainsKey(fileName))
				Instance._list.Remove(fileName);
			// When PictureControl.IsVideo is true, the entry is kept with zero copies.
			if (PictureControl.IsVideo(fileName))
				copies = 0;
			Instance._list.Add(fileName, copies);
			Instance.CountPrints();
		}

		/// <summary>
		/// For {a: 3, b: 2, c: 0}, total is 5 and numSelected is 2; zero or negative counts add to
		/// neither.
		/// </summary>
		private void CountPrints()
		{
			int numSelected = 0;
			int total = 0;
			foreach (string fileName in _list.Keys)
			{
				int copies = (int)_list[fileName];
				if (copies <= 0)
					continue;
				total += copies;
				numSelected++;
			}
			_totalPrints = total;
            PrintControls.PrintCount = total;
            PrintControls.SelectionCount = numSelected;
		}

		/// <summary>
		/// Erases the list of print copies.
		/// </summary>
		public void Clear()
		{
			// No recount follows, so _totalPrints and the labels keep the old values until the
			// next CountPrints.
			_list.Clear();
		}

		/// <summary>
		/// Gets the number of copies of the picture to print.
		/// </summary>
		/// <param name="fileName">Filename of picture.</param>
		/// <returns>Number of copies.</returns>
		public static int GetNumCopies(string fileName)
		{
			// A file not yet in the list is inserted with _defaultCopies, so this getter also
			// writes to the list and recounts.
			if (Instance._list.ContainsKey(fileName))
			{
				int copies = (int)Instance._list[fileName];
				Log.Append("PrintCopiesList", string.Format("GetNumCopies ({0}, {1} copies)", fileName, copies));
				return copies;
			}
			SetNumCopies(fileName, _defaultCopies);
			return _defaultCopies;
		}

		/// <summary>Reads a DPOF string set all number of print copies in this instance.
		/// Existing list is not cleared, unless new DPOF string names the very same image,
		/// so it's safest to always call this with an empty string to clear incoming DPOF print
		/// amounts.</summary>
		/// <param name="dpof">DPOF string.</param>
		public void SetDpofContent(string dpof)
		{
			VeltaTro.DpofParser parser = new VeltaTro.DpofParser(dpof);
			ArrayList items = parser.Parse();
			foreach (VeltaTro.DpofItem item in items)
			{
				System.Collections.Specialized.StringCollection names = item.GetImages();
				foreach (string name in names)
				{
					// With no slash, LastIndexOf gives -1 and Substring(0) keeps the whole name;
					// "./IMG.JPG" becomes "IMG.JPG".
					int slash = name.LastIndexOf("/");
					string fileName = name.Substring(slash + 1); // Discard any "./" before the file name
					// A later DPOF item naming the same file replaces the earlier count.
					SetNumCopies(fileName, item.Copies);
				}
			}
		}

		/// <summary>
		/// Runs against the shared singleton, so "test1" and "test2" stay in the real list
		/// afterwards.
		/// </summary>
		public static void Test()
		{
			SetNumCopies("test1", 3);
			SetNumCopies("test2", 2);
			string xml = Instance.XML;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			string testValue = doc.SelectSingleNode("PrintOrder/ImageOrder[FilePath='test2']/NumCopies").InnerText;
			if (testValue != "2")
				throw new Exception("PrintCopiesList.Test: wrong XML answer");
			if (GetNumCopies("test2") != 2)
				throw new Exception("PrintCopiesList.Test: wrong number of copies");
		}

		/// <summary>
		/// Private, so the only instance is the one made by Instance.
		/// </summary>
		private PrintCopiesList()
		{
			_list = new Hashtable();
		}
	}
}
