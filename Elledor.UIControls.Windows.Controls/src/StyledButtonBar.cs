using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elledor.UIControls.Windows.Controls.Properties;

namespace Elledor.UIControls.Windows.Controls
{
	/// <summary>
	/// A determining factor on how a control is drawn
	/// </summary>
	public enum LookAndFeel
	{
		/// <summary>The traditional Microsoft look and feel for a button box</summary>
		Standard,

		/// <summary>An image-driven look and feel for an ELLEDOR-specific command bar.</summary>
		ElledorCommand,

		// The styles the other parts set on HoverButtons and on this bar. StyledButtonBar has
		// its own settings only for the two above; the others use the Standard settings.
		Flat,
		ControlOut,
		Default,
		VisualStudio,
		System,
		RegistryLAF,
		NetFramework,
		Office2003,
		Office2k7SilverAlt,
		Style_HoverImage,
		WhiteMinimalist
	}

	/// <summary>
	/// A series of buttons that used to accept, cancel or close a form
	/// </summary>
	public partial class StyledButtonBar : UserControl, ILookAndFeelEnabled
	{
		#region Fields

		/// <summary>
		/// Starts as Standard, the enum's first value, matching the DefaultValue on LookAndFeel.
		/// </summary>
		LookAndFeel								_laf;
		Size									_buttonSize = new Size(75, 23);
		/// <summary>
		/// Both maps need an entry for every LookAndFeel value. The LookAndFeel setter and
		/// ApplyButtonSettings index them directly and throw KeyNotFoundException on a missing one.
		/// </summary>
		readonly Dictionary<LookAndFeel, HoverButtonSettings> _okSettings = new Dictionary<LookAndFeel, HoverButtonSettings>();
		readonly Dictionary<LookAndFeel, HoverButtonSettings> _cancelSettings = new Dictionary<LookAndFeel, HoverButtonSettings>();

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public StyledButtonBar()
		{
			// The designer places the header label in column 2. It is removed again because the
			// control starts in the Standard style.
			InitializeComponent();

			// The Header label is just for ELLEDORCommand type styles.
			_tableMainLayout.Controls.Remove(_lblHeader);

			// Default settings for OK
			_okSettings[LookAndFeel.Standard] = new HoverButtonSettings(Resources.BtnTxtOk, null, null);
			_okSettings[LookAndFeel.ElledorCommand] = new HoverButtonSettings(string.Empty, Resources.ImgSaveOn, Resources.ImgSaveOff);

			// Default settings for Cancel
			_cancelSettings[LookAndFeel.Standard] = new HoverButtonSettings(Resources.BtnTxtCancel, null, null);
			_cancelSettings[LookAndFeel.ElledorCommand] = new HoverButtonSettings(string.Empty, Resources.ImgBackOn, Resources.ImgBackOff);

			// Every other style takes the Standard settings, so the maps hold every value.
			foreach (LookAndFeel laf in System.Enum.GetValues(typeof(LookAndFeel)))
			{
				if (!_okSettings.ContainsKey(laf)) _okSettings[laf] = _okSettings[LookAndFeel.Standard];
				if (!_cancelSettings.ContainsKey(laf)) _cancelSettings[laf] = _cancelSettings[LookAndFeel.Standard];
			}

			// Replaces the designer's literal button text with the Standard defaults above.
			ApplyButtonSettings();
		}
		#region Properties

		///<summary>
		///settings that control the look of the OK button
		///</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDictionary<LookAndFeel, HoverButtonSettings> OkButtonSettings
		{
			get { return _okSettings; }
		}

		///<summary>
		///settings that control the look of the Cancel button
		///</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDictionary<LookAndFeel, HoverButtonSettings> CancelButtonSettings
		{
			get { return _cancelSettings; }
		}

		/// <summary>
		/// Gets the OK button.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Button OkButton
		{
			get { return _btnOk; }
		}

		/// <summary>
		/// Gets the Cancel button.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Button CancelButton
		{
			get { return _btnCancel; }
		}

		///<summary>
		/// The size to draw the button when LookAndFeel is set to a standard style, ignored when LookAndFeel is ELLEDORCommand
		///</summary>
		[DefaultValue(typeof(Size), "75, 23"), Description("The size to use for the buttons with the standard style."), Category("Appearance")]
		public Size ButtonSize
		{
			get { return _buttonSize; }
			set
			{
				_buttonSize = value;
				// In the command style the buttons size themselves to their images. The stored
				// size is reapplied when switching back to Standard.
				if (_laf == LookAndFeel.Standard)
				{
					_btnOk.Size = _buttonSize;
					_btnCancel.Size = _buttonSize;
				}
			}
		}

		///<summary>
		/// The image to draw as the header for the button bar.
		///</summary>
		[Description("The image to use for the header."), Category("Appearance")]
		public Image Image
		{
			get
			{
				return _lblHeader.Image;
			}
			set
			{
				_lblHeader.Image = value;
			}
		}

		///<summary>
		/// The style that determines how this control is drawn.
		///</summary>
		[Description("The style with which the control is drawn."), Category("Appearance"), DefaultValue(LookAndFeel.Standard)]
		public LookAndFeel LookAndFeel
		{
			get { return _laf; }
			set
			{
				// Assigning the current style again does nothing, so edits to the settings maps
				// need ApplyButtonSettings to show.
				if (_laf == value)
					return;
				// Cascade it to the buttons
				_btnOk.LookAndFeel = _btnCancel.LookAndFeel = value;
				_btnOk.Text = _okSettings[value].Text;
				_btnOk.MouseOverImage = _okSettings[value].MouseInImage;
				_btnOk.MouseOutImage = _okSettings[value].MouseOutImage;
				_btnCancel.Text = _cancelSettings[value].Text;
				_btnCancel.MouseOverImage = _cancelSettings[value].MouseInImage;
				_btnCancel.MouseOutImage = _cancelSettings[value].MouseOutImage;
				switch (value)
				{
					case LookAndFeel.Standard:
						_btnOk.AutoSize = false;
						_btnOk.Size = _buttonSize;
						_btnCancel.AutoSize = false;
						_btnCancel.Size = _buttonSize;
						// Remove the header
						_tableMainLayout.Controls.Remove(_lblHeader);
						// Standard OK, CANCEL
						_tableMainLayout.SetColumn(_btnOk, 3);
						_tableMainLayout.SetColumn(_btnCancel, 4);
						break;
					case LookAndFeel.ElledorCommand:
						// Grow to fit the image; ButtonSize is ignored in this style.
						_btnOk.AutoSize = true;
						_btnOk.AutoSizeMode = AutoSizeMode.GrowAndShrink;
						_btnCancel.AutoSize = true;
						_btnCancel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
						// Add the header
						_tableMainLayout.Controls.Add(_lblHeader);
						// ELLEDOR OK, CANCEL
						_tableMainLayout.SetColumn(_btnOk, 1);
						// The command style puts Cancel left of OK, the reverse of the standard
						// order.
						_tableMainLayout.SetColumn(_btnCancel, 0);
						break;
				}
				_laf = value;
			}
		}

		/// <summary>
		/// Gets or sets the header text.
		/// </summary>
		[Browsable(true), DefaultValue(""), Category("Appearance"), Description("The text that will appear as the header.")]
		public override string Text
		{
			// Reads and writes the header label, not this control's own text. The label is only
			// shown in the command style.
			get
			{
				return _lblHeader.Text;
			}
			set
			{
				_lblHeader.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the font of the header text.
		/// </summary>
		[Description("The font with which the header text is drawn."), Category("Appearance")]
		public Font HeaderFont
		{
			get
			{
				return _lblHeader.Font;
			}
			set
			{
				_lblHeader.Font = value;
			}
		}

		#endregion

		/// <summary>
		/// Apply the criteria in the OkButtonSettings and CancelButtonSettings to the current Look and Feel of the control
		/// </summary>
		public void ApplyButtonSettings()
		{
			// Cascade it to the buttons
			_btnOk.LookAndFeel = _btnCancel.LookAndFeel = _laf;
			// Uses the style stored in _laf, so it can be called after editing OkButtonSettings or
			// CancelButtonSettings.
			_btnOk.Text = _okSettings[_laf].Text;
			_btnOk.MouseOverImage = _okSettings[_laf].MouseInImage;
			_btnOk.MouseOutImage = _okSettings[_laf].MouseOutImage;
			_btnOk.Image = _okSettings[_laf].MouseOutImage;
			_btnCancel.Text = _cancelSettings[_laf].Text;
			_btnCancel.MouseOverImage = _cancelSettings[_laf].MouseInImage;
			_btnCancel.MouseOutImage = _cancelSettings[_laf].MouseOutImage;
			_btnCancel.Image = _cancelSettings[_laf].MouseOutImage;
		}
	}
}
