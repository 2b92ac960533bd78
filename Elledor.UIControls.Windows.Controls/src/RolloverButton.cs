using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elledor.UIControls.Windows.Controls
{
	/// <summary>
	/// An image button: it draws StandardImage, or RolloverImage while the mouse is over it
	/// (shifted by one pixel while pressed), with no border. The text is drawn only when there is
	/// no image.
	/// </summary>
	public class RolloverButton : Button
	{
		Image _standardImage;
		Image _rolloverImage;
		bool _isMouseOver;
		bool _isMouseDown;

		public RolloverButton()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
			FlatStyle = FlatStyle.Flat;
			FlatAppearance.BorderSize = 0;
		}

		[DefaultValue(null), Category("Appearance")]
		public Image StandardImage
		{
			get { return _standardImage; }
			set { _standardImage = value; Invalidate(); }
		}

		[DefaultValue(null), Category("Appearance")]
		public Image RolloverImage
		{
			get { return _rolloverImage; }
			set { _rolloverImage = value; Invalidate(); }
		}

		[DefaultValue(false), Browsable(false)]
		public bool IsMouseOver
		{
			get { return _isMouseOver; }
			set { _isMouseOver = value; Invalidate(); }
		}

		[DefaultValue(false), Browsable(false)]
		public bool IsMouseDown
		{
			get { return _isMouseDown; }
			set { _isMouseDown = value; Invalidate(); }
		}

		/// <summary>The image for the current state: the rollover image while hovered, if set.</summary>
		[Browsable(false)]
		public Image CurrentImage
		{
			get { return (_isMouseOver && _rolloverImage != null) ? _rolloverImage : _standardImage; }
		}

		protected override void OnMouseEnter(System.EventArgs e) { IsMouseOver = true; base.OnMouseEnter(e); }
		protected override void OnMouseLeave(System.EventArgs e) { IsMouseOver = false; IsMouseDown = false; base.OnMouseLeave(e); }
		protected override void OnMouseDown(MouseEventArgs e) { if (e.Button == MouseButtons.Left) IsMouseDown = true; base.OnMouseDown(e); }
		protected override void OnMouseUp(MouseEventArgs e) { IsMouseDown = false; base.OnMouseUp(e); }

		protected override void OnPaint(PaintEventArgs pevent)
		{
			Image image = CurrentImage;
			if (image == null)
			{
				base.OnPaint(pevent);
				return;
			}
			Color back = (BackColor == Color.Transparent && Parent != null) ? Parent.BackColor : BackColor;
			pevent.Graphics.Clear(back);
			int offset = _isMouseDown ? 1 : 0;
			int x = (ClientSize.Width - image.Width) / 2 + offset;
			int y = (ClientSize.Height - image.Height) / 2 + offset;
			if (Enabled)
				pevent.Graphics.DrawImage(image, x, y, image.Width, image.Height);
			else
				ControlPaint.DrawImageDisabled(pevent.Graphics, image, x, y, back);
			if (Focused && ShowFocusCues)
				ControlPaint.DrawFocusRectangle(pevent.Graphics, ClientRectangle);
		}
	}
}
