using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZendaLin
{
	/// <summary>
	/// Follows a button's mouse and enabled state. With images, the button shows the off,
	/// disabled, down or mouse-over image; without, its back colour is lightened under the mouse
	/// and darkened while pressed.
	/// </summary>
	public class ButtonHighlight
	{
		private Button button;
		private Image offImage;
		private Image disabledImage;
		private Image downImage;
		private Image overImage;
		private bool useImages;
		private bool mouseOver = false;
		private bool mouseDown = false;
		private Color offColor = Color.Empty;

		public ButtonHighlight(Button button)
			: this(button, null, null, null, null)
		{
		}

		public ButtonHighlight(Button button, Image off, Image disabled, Image down, Image over)
		{
			this.button = button;
			offImage = off;
			disabledImage = disabled;
			downImage = down;
			overImage = over;
			useImages = (off != null);

			button.MouseEnter += new EventHandler(OnMouseEnter);
			button.MouseLeave += new EventHandler(OnMouseLeave);
			button.MouseDown += new MouseEventHandler(OnMouseDown);
			button.MouseUp += new MouseEventHandler(OnMouseUp);
			button.EnabledChanged += new EventHandler(OnEnabledChanged);
			ShowState();
		}

		private void OnMouseEnter(object sender, EventArgs e)
		{
			mouseOver = true;
			ShowState();
		}

		private void OnMouseLeave(object sender, EventArgs e)
		{
			mouseOver = false;
			mouseDown = false;
			ShowState();
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			mouseDown = true;
			ShowState();
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			mouseDown = false;
			ShowState();
		}

		private void OnEnabledChanged(object sender, EventArgs e)
		{
			ShowState();
		}

		private void ShowState()
		{
			if (useImages)
			{
				if (!button.Enabled)
					button.Image = disabledImage;
				else if (mouseDown)
					button.Image = downImage;
				else if (mouseOver)
					button.Image = overImage;
				else
					button.Image = offImage;
				return;
			}

			// The colour is taken when the highlight starts, so a colour the owner sets after
			// construction is the one restored.
			bool highlighted = button.Enabled && (mouseOver || mouseDown);
			if (highlighted && offColor == Color.Empty)
				offColor = button.BackColor;
			if (!highlighted)
			{
				if (offColor != Color.Empty)
					button.BackColor = offColor;
				offColor = Color.Empty;
			}
			else if (mouseDown)
				button.BackColor = ControlPaint.Dark(offColor);
			else
				button.BackColor = ControlPaint.Light(offColor);
		}
	}
}
