using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Elledor.UIControls.Windows.Forms
{
	public partial class FrmGeneric : Form
	{
		#region Protected members

		/// <summary>
		/// Gets the form's header.
		/// </summary>
		public FormHeader Header { get { return _header; } }

		#endregion

		#region Public members

		/// <summary>
		/// Gets or sets the visibility of the 'Save' button.
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(true)]
		[Description("The visibility of the 'Save' button.")]
		public bool ShowSaveButton
		{
			get
			{
				return _header.ShowSaveButton;
			}
			set
			{
				// Enter triggers Save only while Save is shown, so hiding the button also clears
				// AcceptButton and Enter cannot fire a hidden button.
				AcceptButton = (value) ? _header.SaveButton : null;
				_header.ShowSaveButton = value;
			}
		}
		/// <summary>
		/// Gets or sets the visibility of the 'Back' button.
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(true)]
		[Description("The visibility of the 'Back' button.")]
		public bool ShowBackButton
		{
			get
			{
				return _header.ShowBackButton;
			}
			set
			{
				// Escape triggers Back only while Back is shown, so hiding the button also clears
				// CancelButton.
				CancelButton = (value) ? _header.BackButton : null;
				_header.ShowBackButton = value;
			}
		}
		/// <summary>
		/// Gets or sets the font used for the form's header.
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[Description("The font used for the form's header.")]
		public Font HeaderFont
		{
			get
			{
				return _header.Font;
			}
			set
			{
				_header.Font = value;
			}
		}
		/// <summary>
		/// Gets or sets the background image displayed by the header.
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[Description("The background image displayed by the header.")]
		public Image HeaderImage
		{
			get
			{
				return _header.Image;
			}
			set
			{
				_header.Image = value;
			}
		}
		/// <summary>
		/// Gets or sets whether to display the 'Save' button as a 'Print' button.
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DefaultValue(false)]
		[Description("When true, displays the 'Save' button as a 'Print' button.")]
		public bool UsePrintMode
		{
			get
			{
				return _header.UsePrintMode;
			}
			set
			{
				_header.UsePrintMode = value;
			}
		}
		/// <summary>
		/// Gets or sets the font used to draw the form's labels.
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[Description("The font used to draw the form's labels.")]
		public Font LabelFont
		{
			get
			{
				return _labelFont;
			}
			set
			{
				_labelFont = value;
				// The virtual hook runs before LabelFontChanged subscribers, so derived forms
				// react first. There is no equality check, so assigning the same font still
				// notifies.
				OnLabelFontChanged(EventArgs.Empty);
				if (LabelFontChanged != null)
					LabelFontChanged.Invoke(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// Gets or sets the text displayed in the form's header.
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[Description("The text displayed in the form's header.")]
		public string HeaderText
		{
			get
			{
				return _header.Text;
			}
			set
			{
				_header.Text = value;
			}
		}
		#endregion

		#region Protected members

		protected virtual void OnSaveClicked ()
		{}

		protected virtual void OnBackClicked ()
		{}

		protected virtual void OnApplyClicked ()
		{}

		protected virtual void OnLabelFontChanged (EventArgs e) {}

		#endregion

		#region Private members

		private System.Drawing.Font _labelFont;

		public event EventHandler LabelFontChanged;

		/// <summary>
		/// Header clicks are matched by reference against the header's buttons. A sender that is
		/// none of them is ignored.
		/// </summary>
		private void ClickHandler (object sender, EventArgs e)
		{
			if(sender == _header.SaveButton)
				OnSaveClicked();
			else if(sender == _header.BackButton)
				OnBackClicked();
			else if(sender == _header.ApplyButton)
				OnApplyClicked();
		}

		#endregion

		#region Constructors

		public FrmGeneric ()
		{
			// The field is set directly, not through LabelFont, so no change notification fires
			// during construction.
			_labelFont = Properties.Settings.Default.DialogLabelFont;
			InitializeComponent();
			// Enter defaults to Save and Escape to Back, matching the true defaults of
			// ShowSaveButton and ShowBackButton.
			AcceptButton = _header.SaveButton;
			CancelButton = _header.BackButton;
			_header.SaveButtonClick += ClickHandler;
			_header.BackButtonClick += ClickHandler;
			_header.ApplyButtonClick += ClickHandler;
		}
		#endregion
	}
}
