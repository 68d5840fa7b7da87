using System;
using System.Windows.Forms;

using ZendaLin;

namespace IXVEVO.CUE.DIA
{
	/// <summary>
	/// Minus and plus buttons around a number of print copies. A selection on a gallery thumbnail
	/// names that thumbnail when its count changes; the one in PrintControls has no thumbnail.
	/// </summary>
	public class CopiesSelection : System.Windows.Forms.UserControl
	{
		public delegate void NumChanged(PictureControl thumbnail, int number);

		/// <summary>
		/// Raised only when the count really changes.
		/// </summary>
		public event NumChanged NumChangedHandler;

		private PictureControl _thumbnail;
		private int _numCopies;
		private System.Windows.Forms.Button _minusButton;
		private System.Windows.Forms.Label _countLabel;
		private System.Windows.Forms.Button _plusButton;
		private ButtonHighlight _minusHighlight;
		private ButtonHighlight _plusHighlight;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CopiesSelection()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			_minusHighlight = new ButtonHighlight(_minusButton, Res.ImMinusOff, Res.ImMinusDis,
				Res.ImMinusDown, Res.ImMinusOver);
			_plusHighlight = new ButtonHighlight(_plusButton, Res.ImPlusOff, Res.ImPlusDis,
				Res.ImPlusDown, Res.ImPlusOver);
		}

		public CopiesSelection(PictureControl thumbnail) : this()
		{
			_thumbnail = thumbnail;
		}

		public int NumCopies
		{
			get { return _numCopies; }
			set
			{
				if (value == _numCopies)
					return;
				_numCopies = value;
				_countLabel.Text = value.ToString();
				// No fewer than zero copies.
				_minusButton.Enabled = value > 0;
				if (NumChangedHandler != null)
					NumChangedHandler(_thumbnail, value);
			}
		}

		private void minusButton_Click(object sender, EventArgs e)
		{
			NumCopies = _numCopies - 1;
		}

		private void plusButton_Click(object sender, EventArgs e)
		{
			NumCopies = _numCopies + 1;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._minusButton = new System.Windows.Forms.Button();
			this._countLabel = new System.Windows.Forms.Label();
			this._plusButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _minusButton
			// 
			this._minusButton.Dock = System.Windows.Forms.DockStyle.Left;
			this._minusButton.Enabled = false;
			this._minusButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._minusButton.Name = "_minusButton";
			this._minusButton.Size = new System.Drawing.Size(24, 24);
			this._minusButton.TabIndex = 0;
			this._minusButton.Text = "-";
			this._minusButton.Click += new System.EventHandler(this.minusButton_Click);
			// 
			// _countLabel
			// 
			this._countLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._countLabel.Name = "_countLabel";
			this._countLabel.TabIndex = 1;
			this._countLabel.Text = "0";
			this._countLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _plusButton
			// 
			this._plusButton.Dock = System.Windows.Forms.DockStyle.Right;
			this._plusButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._plusButton.Name = "_plusButton";
			this._plusButton.Size = new System.Drawing.Size(24, 24);
			this._plusButton.TabIndex = 2;
			this._plusButton.Text = "+";
			this._plusButton.Click += new System.EventHandler(this.plusButton_Click);
			// 
			// CopiesSelection
			// 
			this.Controls.Add(this._countLabel);
			this.Controls.Add(this._plusButton);
			this.Controls.Add(this._minusButton);
			this.Name = "CopiesSelection";
			this.Size = new System.Drawing.Size(90, 24);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
