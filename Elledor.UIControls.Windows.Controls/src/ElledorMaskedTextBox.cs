/*
 * Masked text box that adds data-binding metadata (model, table and field names), a dirty flag,
 * text-content rules and an error-provider display on top of the standard MaskedTextBox.
 * Keystrokes are filtered against a character set chosen from the content type. The mask is
 * exposed both directly and through explicit interface members that forward to the base class.
 * Validation results come in through the error-message property: a non-empty message places an
 * error icon beside the chosen alignment control and raises the validation-error event, while an
 * empty one clears the icon. The dirty flag and a private loading counter share state, so while
 * the counter is above zero the flag cannot be switched on. Error-provider work is skipped in
 * design mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Data.OleDb;
using System.ComponentModel;

using Elledor.App.Common.Validate;

namespace Elledor.UIControls.Windows.Controls
{
    /// <summary>
    /// Default ELLEDOR textbox object.
    /// </summary>
    public class ElledorMaskedTextBox : MaskedTextBox, IControl,  IControlMaskedTextBox
    {
        #region
        #region Private Variable

        #region Private IControl variables
        private bool _elledorAutoCleanDirty;
        private bool _elledorIsDirty;
        private bool _elledorReadOnly;
        /// <summary>
        /// The string fields start as String.Empty so getters such as the title fallback can test
        /// Length without a null check, as long as callers never assign null.
        /// </summary>
        private String _elledorModel = String.Empty;
        private String _elledorTableName = String.Empty;
        private String _elledorTableFieldName = String.Empty;
        private String _elledorTitle = String.Empty;
        /// <summary>
        /// Stored validation switch; the public getter still reports false whenever the read-only
        /// flag is set, whatever this field holds.
        /// </summary>
        private bool _elledorValidateActive = true;
        private String _elledorValidateErrorMsg = String.Empty;
        /// <summary>
        /// Stays Guid.Empty until a caller assigns an identifier; nothing in this class generates
        /// one.
        /// </summary>
        private System.Guid _elledorGuid = System.Guid.Empty;
        #endregion

        #region Private IControlMaskedTextBox variables
        #endregion

        #region IControlText Variables
        /// <summary>
        /// Defaults to true, so an empty entry counts as allowed unless a caller turns this off.
        /// </summary>
        private bool _elledorIsNullable = true;
        private String _elledorTextMinimum = String.Empty;
        private String _elledorTextMaximum = String.Empty;
        /// <summary>
        /// Left at the enum's default value until set; it picks the character set that the KeyPress
        /// handler filters against.
        /// </summary>
        private ContentValidationType _elledorTextContentType;
        private String _elledorTextRegularExpression = String.Empty;
        private String _elledorErrorTextValidationMsg = String.Empty;
        #endregion

        #region IControlErrorProvider Variables
        /// <summary>
        /// Starts as a fresh unnamed Control, so the alignment-control getter falls back to this
        /// box until a control with a non-empty Name is assigned.
        /// </summary>
        private System.Windows.Forms.Control _elledorErrPrvdrIconAlignmentControl = new System.Windows.Forms.Control();
        #endregion

        #region Protected IControlTextBox Variables
        #endregion

        #endregion

        /// <summary>
        /// Creates the masked textbox.
        /// </summary>
        public ElledorMaskedTextBox()
        {
            // Builds the error provider and hooks KeyPress before the mask format is changed.
            InitializeComponent();
            // Makes Text return only the characters the user typed, without prompt characters or
            // mask literals; with mask 000-0000 and 5551234 typed, Text is 5551234 rather than
            // 555-1234.
            TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
        }

        #region Public Property

        #region IControlString Properties
        /// <summary>
        /// Data Access Model Name.
        /// </summary>
        [Category("IControl"), Description("Data Access Model Name.")]
        public string elledorModel
        {
            get { return _elledorModel; }
            set { _elledorModel = value; }
        }

        /// <summary>
        /// Data Access Model.Table Name.
        /// </summary>
        [Category("IControl"), Description("Data Access Model.Table Name.")]
        public string elledorTableName
        {
            get { return _elledorTableName; }
            set { _elledorTableName = value; }
        }

        /// <summary>
        /// Data Access Model.Table.Field Name.
        /// </summary>
        [Category("IControl"), Description("Data Access Model.Table.Field Name.")]
        public string elledorTableFieldName
        {
            get { return _elledorTableFieldName; }
            set { _elledorTableFieldName = value; }
        }
        #endregion

        #region Editing Related properties
        /// <summary>
        /// True: Will set IsDirty to false on setting.
        /// </summary>
        [Category("IControl"), Description("True: Will set IsDirty to false on setting.")]
        public bool elledorAutoCleanDirty
        {
            get { return _elledorAutoCleanDirty; }
            set { _elledorAutoCleanDirty = value; }
        }

        /// <summary>
        /// Flag indicating the contents have changed.
        /// </summary>
        [Category("IControl"), Description("Flag indicating the contents have changed.")]
        public bool elledorIsDirty
        {
            get { return _elledorIsDirty; }
            set
            {
                // Clearing is honoured even while loading, so a caller can reset the flag at any
                // time.
                if (value == false)
                {
                    _elledorIsDirty = value;
                    return;
                }
                // Setting true only takes effect when the loading counter is zero; with the
                // counter at 1, a true is ignored and the flag keeps its old value.
                if (!elledorIsLoading){ _elledorIsDirty = value; }
            }
        }
        #endregion

        #region Display Related properties
        /// <summary>
        /// Data is for viewing only.
        /// </summary>
        [Category("IControl"), Description("Data is for viewing only.")]
        public bool elledorReadOnly
        {
            get { return _elledorReadOnly; }
            set { _elledorReadOnly = value; }
        }

        /// <summary>
        /// Title of contents.
        /// </summary>
        [Category("IControl"),Description("Title of contents.")]
        public string elledorTitle
        {
            // Falls back to the table name when no title is set: an empty title and table name
            // Customer give Customer.
            get { if (_elledorTitle.Length > 0) { return _elledorTitle; } return elledorTableName; }
            set { _elledorTitle = value; }
        }
        #endregion

        #region Validation properties
        /// <summary>
        /// Perform validation.
        /// </summary>
        [Category("IControl"), Description("Perform validation.")]
        public bool elledorValidateActive
        {
            get
            {
                // Read-only controls never report validation as active, whatever the stored switch
                // says.
                if (_elledorReadOnly == true) { return false; }
                return _elledorValidateActive;
            }
            set { _elledorValidateActive = value; }
        }
        /// <summary>
        /// Validation error message.
        /// </summary>
        [Category("IControl"), Description("Validation error message.")]
        public string elledorValidateErrorMsg
        {
            get { return _elledorValidateErrorMsg; }
            set
            {
                // The message is stored first, so the getter returns the new value even in design
                // mode and while handlers run.
                _elledorValidateErrorMsg = value;
                // In the designer the error provider is left alone and only the stored message
                // changes.
                if (ThisDesignMode == false)
                {
                    if (value.Length > 0)
                    {
                        // Alignment and padding are reapplied on every error, so changes to those
                        // properties since the last error take effect on the target control.
                        errorProvider1.SetIconAlignment(this.elledorErrPrvdrIconAlignmentControl, this.elledorErrPrvdrIconAlignment);
                        errorProvider1.SetIconPadding(this.elledorErrPrvdrIconAlignmentControl, this.elledorErrPrvdrIconPadding);
                        // The icon goes on the control returned by
                        // elledorErrPrvdrIconAlignmentControl, which is this box unless a named
                        // control has been assigned.
                        errorProvider1.SetError(this.elledorErrPrvdrIconAlignmentControl, _elledorValidateErrorMsg);

                        // The event is raised only for a non-empty message. Handlers never see a
                        // cleared error. The argument is a elledorControlError that carries the
                        // message.
                        if (elledorValidationError != null)
                        {
                            elledorControlError cErr = new elledorControlError();
                            cErr.ErrorMsg = value;
                            // Handlers run synchronously inside the setter, before the assignment
                            // returns to its caller.
                            elledorValidationError(this, cErr);
                        }
                    }
                    else
                    {
                        // Clears every error this control's provider holds, including one placed
                        // on a separate alignment control.
                        this.elledorErrPrvdrClear();
                    }
                }
            }
        }

        /// <summary>
        /// Clears all screen data for control.
        /// </summary>
        public void elledorClear()
        {
            // Goes through the property setter, so the error icon is cleared as well as the stored
            // message.
            this.elledorValidateErrorMsg = string.Empty;
            // Removes the typed characters; the mask itself stays in place.
            this.Text = string.Empty;
            // Written to the field directly, so the loading counter is not consulted.
            this._elledorIsDirty = false;
        }
        #endregion
        #endregion

        #region IControl GUID
        /// <summary>
        /// Control Guid.
        /// </summary>
        [Category("IControl"), Description("Control Guid.")]
        public System.Guid elledorGuid
        {
            get { return _elledorGuid; }
            set { _elledorGuid = value; }
        }
        #endregion

        #region IControlText PUBLIC Variables
        /// <summary>
        /// Allow a null entry
        /// </summary>
        [Category("IControlText"), Description("Allow a null entry")]
        public Boolean elledorIsNullable
        {
            get { return _elledorIsNullable; }
            set { _elledorIsNullable = value; }
        }

        /// <summary>
        /// gets or set the minimum value
        /// </summary>
        [Category("IControlText"), Description("gets or set the minimum value")]
        public string elledorTextMinimum
        {
            get { return _elledorTextMinimum; }
            set { _elledorTextMinimum = value; }
        }

        /// <summary>
        /// gets or set the maximum value
        /// </summary>
        [Category("IControlText"), Description("gets or set the maximum value")]
        public string elledorTextMaximum
        {
            get { return _elledorTextMaximum; }
            set { _elledorTextMaximum = value; }
        }

        /// <summary>
        /// Specifies the datatype filter to apply
        /// </summary>
        [Category("IControlText"), Description("Specifies the datatype filter to apply")]
        public ContentValidationType elledorTextContentType
        {
            get { return _elledorTextContentType; }
            set { _elledorTextContentType = value; }
        }

        /// <summary>
        /// Regular Expression for custom valudation
        /// </summary>
        [Category("IControlText"), Description("Regular Expression for custom valudation")]
        public string elledorTextRegularExpression
        {
            get { return _elledorTextRegularExpression; }
            set { _elledorTextRegularExpression = value; }
        }

        /// <summary>
        /// Error message for regular expression validation
        /// </summary>
        [Category("IControlText"), Description("Error message for regular expression validation")]
        public string elledorErrorTextValidationMsg
        {
            get { return _elledorErrorTextValidationMsg; }
            set { _elledorErrorTextValidationMsg = value; }
        }
        #endregion

        #region IControlErrorProvider extended properties
        /// <summary>
        /// Allows user to clear the error icon.
        /// </summary>
        public void elledorErrPrvdrClear()
        {
            if (ThisDesignMode == false)
            {
                errorProvider1.Clear();
            }
        }

        /// <summary>
        /// Error event Icon Alignment Control.
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event Icon Alignment Control.")]
        public System.Windows.Forms.Control elledorErrPrvdrIconAlignmentControl
        {
            get
            {
                // A null assignment falls back to this box.
                if (_elledorErrPrvdrIconAlignmentControl == null) { return this; }
                // An unnamed control is treated as not set; the field starts as a fresh Control
                // with an empty Name, so by default this box carries the icon.
                if (_elledorErrPrvdrIconAlignmentControl.Name.Length > 0) 
                { 
                    return _elledorErrPrvdrIconAlignmentControl; }
                return this;
            }
            set { _elledorErrPrvdrIconAlignmentControl = value; }
        }
        /// <summary>
        /// The default places the icon to the right of the control, centred vertically.
        /// </summary>
        private ErrorIconAlignment _elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleRight;
        /// <summary>
        /// Error event Icon Alignment.
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event Icon Alignment.")]
        public System.Windows.Forms.ErrorIconAlignment elledorErrPrvdrIconAlignment
        {
            get { return _elledorErrPrvdrIconAlignment; }
            set { _elledorErrPrvdrIconAlignment = value; }
        }

        /// <summary>
        /// Gap in pixels between the target control and the error icon.
        /// </summary>
        private int _elledorErrPrvdrIconPadding = 2;
        /// <summary>
        /// Error event Icon Padding.
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event Icon Padding.")]
        public int elledorErrPrvdrIconPadding
        {
            get { return _elledorErrPrvdrIconPadding; }
            set { _elledorErrPrvdrIconPadding = value; }
        }

        /// <summary>
        /// Error event Icon Blink Style.
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event Icon Blink Style.")]
        public System.Windows.Forms.ErrorBlinkStyle elledorErrPrvdrBlinkStyle
        {
            // No field of its own: blink settings live on the error provider, so they apply to
            // every error it shows.
            get { return errorProvider1.BlinkStyle; }
            set { errorProvider1.BlinkStyle = value; }
        }

        /// <summary>
        /// Error event Icon Blink Rate.
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event Icon Blink Rate.")]
        public int elledorErrPrvdrBlinkRate
        {
            get { return errorProvider1.BlinkRate; }
            set { errorProvider1.BlinkRate = value; }
        }

        /// <summary>
        /// Error event Icon.
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event Icon.")]
        public System.Drawing.Icon elledorErrPrvdrIcon
        {
            get { return errorProvider1.Icon; }
            set { errorProvider1.Icon = value; }
        }

        /// <summary>
        /// Error event.
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event.")]
        public event System.EventHandler elledorValidationError;
        #endregion
        #endregion
        #region Private Property
        /// <summary>
        /// Increment and decrements the loading flag.
        /// </summary>
        private bool elledorIsLoading
        {
            get
            {
                // Any nonzero count means loading.
                if (_elledorIsLoading == 0) { return false; }
                return true;
            }
            set
            {
                // Each true adds one level and each false removes one, so loading sections can
                // nest: true, true, false leaves the count at 1 and loading still reported.
                if (value == true) { _elledorIsLoading++; return; }
                // A false at zero is ignored, so the count never goes negative.
                if (_elledorIsLoading > 0) { _elledorIsLoading--; }
            }
        }
        private bool ThisDesignMode
        {
            // Wraps the inherited DesignMode, which is true when the control is sited in a
            // designer.
            get { return this.DesignMode; }
        }

        #endregion
        #region Private variables
        /// <summary>
        /// Loading depth, read and changed only through elledorIsLoading.
        /// </summary>
        private int _elledorIsLoading = 0;
        #endregion

        #region UI Methods
        /// <summary>
        /// Pops up a error message as a Tool Tip.
        /// </summary>
        /// <param name="str">Message.</param>
        public void ShowErrorBalloon(string str)
        {
            ToolTip tootip = new ToolTip();
            tootip.IsBalloon = true;
            // Each call builds its own balloon ToolTip, shown 10 pixels right of and 40 pixels
            // above the control's top-left corner for 2000 milliseconds.
            tootip.Show(str, this, 10, -40, 2000);
        }
        #endregion

        #region UI Events
        private void ElledorTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // The character set depends on the content type; an empty set means every key is let
            // through.
            string allowedCharacters = CValidate.AllowedCharacters(this.elledorTextContentType);
            if (allowedCharacters.Length > 0)
            {
                if (allowedCharacters.IndexOf(e.KeyChar) < 0)
                { 
                    // Marking the event handled stops the character from reaching the box, so keys
                    // outside the set are dropped without any message.
                    e.Handled = true; 
                }
            }
        }

        /// <summary>
        /// Exposes the mask format through the library's own enum; the casts go by underlying
        /// number, so each Enum_MaskFormat value must equal the MaskFormat value it stands for.
        /// </summary>
        public Enum_MaskFormat ElledorTextMaskFormat
        {
            get { return (Enum_MaskFormat)base.TextMaskFormat;  }
            set { base.TextMaskFormat = (MaskFormat)value; }
        }

        #endregion

        #region TextBox Default Events
        #endregion
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // The container also owns errorProvider1, which was created inside it, so
                // disposing the container disposes the provider.
                if (components != null) { components.Dispose(); }
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Creates errorProvider1 inside the components container and hooks only KeyPress; no
        /// TextChanged handler is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ElledorTextBox_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion

        #region IControlMaskedTextBox Members

        /// <summary>
        /// The explicit interface members forward straight to the base MaskedTextBox and are
        /// reachable only through an IControlMaskedTextBox reference.
        /// </summary>
        string IControlMaskedTextBox.Mask
        {
            get
            {
                return base.Mask; 
            }
            set
            {
                base.Mask = value;
            }
        }

        /// <summary>
        /// Type the base control uses to parse the entered text.
        /// </summary>
        Type IControlMaskedTextBox.ValidatingType
        {
            get
            {
                return base.ValidatingType;
            }
            set
            {
                base.ValidatingType = value;
            }
        }

        /// <summary>
        /// Read-only: reports the base control's check that every required mask position has been
        /// filled.
        /// </summary>
        bool IControlMaskedTextBox.MaskCompleted
        {
            get
            {
                return base.MaskCompleted;
            }
        }

        /// <summary>
        /// Forwards to the inherited Enabled so interface callers can switch the control on or off.
        /// </summary>
        bool IControlMaskedTextBox.Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        #endregion
    }
}
