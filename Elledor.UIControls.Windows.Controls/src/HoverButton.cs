using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elledor.UIControls.Windows.Controls
{
	/// <summary>
	/// A button that shows MouseOverImage while the mouse is over it and MouseOutImage otherwise,
	/// drawn in the style given by LookAndFeel; the look of each style is approximated with
	/// WinForms flat styles.
	/// </summary>
	public class HoverButton : Button, ILookAndFeelEnabled
	{
		LookAndFeel _laf;
		Image _mouseOverImage;
		Image _mouseOutImage;
		bool _isMouseOver;

		public HoverButton()
		{
			ApplyLookAndFeel();
		}

		/// <summary>The style with which the button is drawn.</summary>
		[DefaultValue(LookAndFeel.Standard), Category("Appearance")]
		public LookAndFeel LookAndFeel
		{
			get { return _laf; }
			set
			{
				_laf = value;
				ApplyLookAndFeel();
			}
		}

		/// <summary>The image shown while the mouse is over the button.</summary>
		[DefaultValue(null), Category("Appearance")]
		public Image MouseOverImage
		{
			get { return _mouseOverImage; }
			set
			{
				_mouseOverImage = value;
				if (_isMouseOver && value != null) Image = value;
			}
		}

		/// <summary>The image shown while the mouse is not over the button.</summary>
		[DefaultValue(null), Category("Appearance")]
		public Image MouseOutImage
		{
			get { return _mouseOutImage; }
			set
			{
				_mouseOutImage = value;
				if (!_isMouseOver) Image = value;
			}
		}

		/// <summary>
		/// When true the button ignores becoming or leaving the form's default (accept) button,
		/// so image styles get no default border.
		/// </summary>
		[DefaultValue(false), Category("Behavior")]
		public bool PreventNotifyDefaultChanges { get; set; }

		public override void NotifyDefault(bool value)
		{
			if (!PreventNotifyDefaultChanges)
				base.NotifyDefault(value);
		}

		protected override void OnMouseEnter(System.EventArgs e)
		{
			_isMouseOver = true;
			if (_mouseOverImage != null) Image = _mouseOverImage;
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			_isMouseOver = false;
			if (_mouseOverImage != null) Image = _mouseOutImage;
			base.OnMouseLeave(e);
		}

		void ApplyLookAndFeel()
		{
			switch (_laf)
			{
				case LookAndFeel.System:
					FlatStyle = FlatStyle.System;
					break;
				case LookAndFeel.Flat:
				case LookAndFeel.Office2003:
				case LookAndFeel.Office2k7SilverAlt:
					FlatStyle = FlatStyle.Flat;
					FlatAppearance.BorderSize = 1;
					break;
				case LookAndFeel.ElledorCommand:
				case LookAndFeel.ControlOut:
				case LookAndFeel.Style_HoverImage:
				case LookAndFeel.WhiteMinimalist:
					// Image-driven styles: the images carry the look, so no border or hover fill.
					FlatStyle = FlatStyle.Flat;
					FlatAppearance.BorderSize = 0;
					FlatAppearance.MouseOverBackColor = Color.Transparent;
					FlatAppearance.MouseDownBackColor = Color.Transparent;
					break;
				default:
					FlatStyle = FlatStyle.Standard;
					break;
			}
		}
	}
}
