using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elledor.UIControls.Windows.Controls
{
	/// <summary>
	/// A check box drawn as a button whose text and image follow its state: CheckedText and
	/// CheckedImage while checked, UnCheckedText and UnCheckedImage otherwise, and the matching
	/// *MouseOverImage while the mouse is over it.
	/// </summary>
	public class HoverToggleButton : CheckBox, ILookAndFeelEnabled
	{
		LookAndFeel _laf;
		string _checkedText = string.Empty;
		string _unCheckedText = string.Empty;
		Image _checkedImage;
		Image _unCheckedImage;
		Image _checkedMouseOverImage;
		Image _unCheckedMouseOverImage;
		bool _isMouseOver;

		public HoverToggleButton()
		{
			Appearance = Appearance.Button;
			ApplyLookAndFeel();
		}

		[DefaultValue(LookAndFeel.Standard), Category("Appearance")]
		public LookAndFeel LookAndFeel
		{
			get { return _laf; }
			set { _laf = value; ApplyLookAndFeel(); }
		}

		[DefaultValue(""), Category("Appearance")]
		public string CheckedText { get { return _checkedText; } set { _checkedText = value ?? string.Empty; UpdateState(); } }

		[DefaultValue(""), Category("Appearance")]
		public string UnCheckedText { get { return _unCheckedText; } set { _unCheckedText = value ?? string.Empty; UpdateState(); } }

		[DefaultValue(null), Category("Appearance")]
		public Image CheckedImage { get { return _checkedImage; } set { _checkedImage = value; UpdateState(); } }

		[DefaultValue(null), Category("Appearance")]
		public Image UnCheckedImage { get { return _unCheckedImage; } set { _unCheckedImage = value; UpdateState(); } }

		[DefaultValue(null), Category("Appearance")]
		public Image CheckedMouseOverImage { get { return _checkedMouseOverImage; } set { _checkedMouseOverImage = value; UpdateState(); } }

		[DefaultValue(null), Category("Appearance")]
		public Image UnCheckedMouseOverImage { get { return _unCheckedMouseOverImage; } set { _unCheckedMouseOverImage = value; UpdateState(); } }

		protected override void OnCheckedChanged(System.EventArgs e)
		{
			UpdateState();
			base.OnCheckedChanged(e);
		}

		protected override void OnMouseEnter(System.EventArgs e)
		{
			_isMouseOver = true;
			UpdateState();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			_isMouseOver = false;
			UpdateState();
			base.OnMouseLeave(e);
		}

		void UpdateState()
		{
			Text = Checked ? _checkedText : _unCheckedText;
			Image over = Checked ? _checkedMouseOverImage : _unCheckedMouseOverImage;
			Image normal = Checked ? _checkedImage : _unCheckedImage;
			Image = (_isMouseOver && over != null) ? over : normal;
		}

		void ApplyLookAndFeel()
		{
			switch (_laf)
			{
				case LookAndFeel.System:
					FlatStyle = FlatStyle.System;
					break;
				case LookAndFeel.Standard:
				case LookAndFeel.Default:
				case LookAndFeel.RegistryLAF:
				case LookAndFeel.VisualStudio:
				case LookAndFeel.NetFramework:
					FlatStyle = FlatStyle.Standard;
					break;
				default:
					FlatStyle = FlatStyle.Flat;
					FlatAppearance.BorderSize = 0;
					break;
			}
		}
	}
}
