/*
 * A Windows Forms control that shows one row with a masked SSN box and a mother's maiden name box
 * inside a group box. Every edit to either box raises FieldChanged, which carries the field kind
 * stored in that box's Tag and its text. The SSN is judged on its digits only: leaving the box
 * shows or clears an error icon, and ValidateUserData returns message strings for the hosting
 * form. Keystrokes in the name box are filtered to a small set of characters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Elledor.App.evacTRAX.Controls
{
    /// <summary>
    /// Provides a user interface for a patron's basic information.
    /// </summary>
    public class MiscellaneousInformationControl : UserControl
    {
        /// <summary>
        /// Matches one letter in either case, an apostrophe, a hyphen or a space. The KeyPress
        /// handler tests one character at a time.
        /// </summary>
        static readonly Regex _textValidator = new Regex("[a-z'\\-\\ ]",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        private IContainer components;
        private GroupBox _grpMiscInfo;
        private TableLayoutPanel _tableMainLayout;
        private Label _lblSSN;
        private Label _lblMMaidenName;
        private MaskedTextBox _mtxtSSN;
        private TextBox _txtMMaidenName;
        private ErrorProvider _ssnError;

        /// <summary>
        /// Occurs when the value of one of the fields is changed.
        /// </summary>
        [Browsable(true)]
        [Category("Miscellaneous Information Changed")]
        [Description("Occurs when the value of one of the fields is changed.")]
        public event FieldChangedEventHandler FieldChanged;

        [Browsable(false)]
        public bool IsSsnValid
        {
            // An empty value counts as valid, so the field is optional. For example, "123-45-67"
            // reduces to seven digits and fails, while a full nine-digit entry passes.
            get
            {
                //Mask-off non-digits
                string text = SSN;

                //Valid if text is empty or 9 digits long
                return (text.Length < 1) || (text.Length == 9);
            }
        }

        /// <summary>
        /// Gets or sets the SSN.
        /// </summary>
        /// <value>
        /// The social security number. Does not include formatting characters.
        /// </value>
        [Category("Information")]
        [DefaultValue("")]
        [Description("The Social Security Number.")]
        public string SSN
        {
            // Strips every non-digit, so mask literals and prompt characters never reach callers.
            // For example, "123-45-6789" becomes "123456789".
            get
            {
                //Mask-off non-digits
                return Regex.Replace(_mtxtSSN.Text, "\\D", string.Empty);
            }
            set { _mtxtSSN.Text = value; }
        }

        /// <summary>
        /// Gets or sets the mother's maiden name.
        /// </summary>
        /// <value>The mother's maiden name.</value>
        [Category("Information")]
        [Description("The mother's maiden name.")]
        [DefaultValue("")]
        public string MothersMaidenName
        {
            // Trimming drops the leading and trailing spaces that the keystroke filter lets
            // through.
            get { return _txtMMaidenName.Text.Trim(); }
            set { _txtMMaidenName.Text = value; }
        }

        #region Constructors

        public MiscellaneousInformationControl()
        {
            InitializeComponent();

            // Add an error message display icon for the SSN field. 
            _ssnError.SetIconAlignment(_mtxtSSN, ErrorIconAlignment.MiddleLeft);
            _ssnError.SetIconPadding(_mtxtSSN, 3);

            // DataChangedHandler casts these Tag values back to FieldType, so any control wired to
            // that handler needs one.
            _mtxtSSN.Tag = FieldType.SocialSecurityNumber;
            _txtMMaidenName.Tag = FieldType.MothersMaidenName;

            _mtxtSSN.TextChanged += DataChangedHandler;
            _mtxtSSN.Leave += _mtxtSSN_Leave;

            _txtMMaidenName.TextChanged += DataChangedHandler;
            _txtMMaidenName.KeyPress += _txtMMaidenName_KeyPress;
        }
        #endregion

        /// <summary>
        /// Gets the validation text.
        /// </summary>
        /// <returns></returns>
        public string[] ValidateUserData()
        {
            System.Collections.Generic.List<string> v = new System.Collections.Generic.List<string>();

            if (!IsSsnValid)
            {
                // Only the message is collected here. The error icon itself is set in the Leave
                // handler.
                v.Add(Properties.Resources.MsgSSNInvalid);
            }
            else
            {
                _ssnError.SetError(_mtxtSSN, String.Empty);
            }

            return v.ToArray();
        }

        /// <summary>
        /// Setting Handled to true discards the keystroke. Besides the regex set, a period and
        /// backspace are let through, and digits are refused.
        /// </summary>
        private void _txtMMaidenName_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Block entry if invalid
            e.Handled = !_textValidator.IsMatch(e.KeyChar.ToString()) && (e.KeyChar != '.') && (e.KeyChar != (char)Keys.Back);
        }

        private void _mtxtSSN_Leave(object sender, EventArgs e)
        {
            if (!IsSsnValid)
            {
                _ssnError.SetError(_mtxtSSN, "This is not a valid social security number.");
            }
            else
            {
                _ssnError.SetError(_mtxtSSN, String.Empty);
            }
        }

        private void DataChangedHandler(object sender, EventArgs e)
        {
            // With no subscribers, no event arguments are built.
            if (FieldChanged != null)
            {
                Control c = (Control)sender;
                // Sends the control's own Text, not the trimmed or digits-only property values.
                FieldChanged(this, new FieldChangedEventArgs((FieldType)c.Tag, c.Text));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ErrorProvider, so disposing it releases the icon provider too.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a four-column table in which each label column sizes to fit and the two input
        /// columns share the remaining width at 50% each. The mask accepts exactly nine digits.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            _grpMiscInfo = new GroupBox();
            _tableMainLayout = new TableLayoutPanel();
            _lblSSN = new Label();
            _lblMMaidenName = new Label();
            _mtxtSSN = new MaskedTextBox();
            _txtMMaidenName = new TextBox();
            _ssnError = new ErrorProvider(components);
            _grpMiscInfo.SuspendLayout();
            _tableMainLayout.SuspendLayout();
            ((ISupportInitialize)_ssnError).BeginInit();
            SuspendLayout();

            // _grpMiscInfo
            _grpMiscInfo.AutoSize = true;
            _grpMiscInfo.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _grpMiscInfo.Controls.Add(_tableMainLayout);
            _grpMiscInfo.Dock = DockStyle.Fill;
            _grpMiscInfo.Location = new Point(0, 0);
            _grpMiscInfo.Name = "_grpMiscInfo";
            _grpMiscInfo.Size = new Size(387, 45);
            _grpMiscInfo.TabIndex = 0;
            _grpMiscInfo.TabStop = false;
            _grpMiscInfo.Text = "Miscellaneous Information";

            // _tableMainLayout
            _tableMainLayout.AutoSize = true;
            _tableMainLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _tableMainLayout.ColumnCount = 4;
            _tableMainLayout.ColumnStyles.Add(new ColumnStyle());
            _tableMainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _tableMainLayout.ColumnStyles.Add(new ColumnStyle());
            _tableMainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _tableMainLayout.Controls.Add(_lblSSN, 0, 0);
            _tableMainLayout.Controls.Add(_lblMMaidenName, 2, 0);
            _tableMainLayout.Controls.Add(_mtxtSSN, 1, 0);
            _tableMainLayout.Controls.Add(_txtMMaidenName, 3, 0);
            _tableMainLayout.Dock = DockStyle.Top;
            _tableMainLayout.Location = new Point(3, 16);
            _tableMainLayout.Name = "_tableMainLayout";
            _tableMainLayout.RowCount = 1;
            _tableMainLayout.RowStyles.Add(new RowStyle());
            _tableMainLayout.Size = new Size(381, 26);
            _tableMainLayout.TabIndex = 0;

            // _lblSSN
            _lblSSN.Anchor = AnchorStyles.Right;
            _lblSSN.AutoSize = true;
            _lblSSN.Location = new Point(3, 6);
            _lblSSN.Margin = new Padding(3, 0, 15, 0);
            _lblSSN.Name = "_lblSSN";
            _lblSSN.Size = new Size(29, 13);
            _lblSSN.TabIndex = 0;
            _lblSSN.Text = "SSN";

            // _lblMMaidenName
            _lblMMaidenName.Anchor = AnchorStyles.Right;
            _lblMMaidenName.AutoSize = true;
            _lblMMaidenName.Location = new Point(156, 6);
            _lblMMaidenName.Name = "_lblMMaidenName";
            _lblMMaidenName.Size = new Size(116, 13);
            _lblMMaidenName.TabIndex = 2;
            _lblMMaidenName.Text = "Mother's Maiden Name";

            // _mtxtSSN
            _mtxtSSN.AllowPromptAsInput = false;
            _mtxtSSN.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _mtxtSSN.Location = new Point(50, 3);
            _mtxtSSN.Mask = "000-00-0000";
            _mtxtSSN.Name = "_mtxtSSN";
            _mtxtSSN.ResetOnPrompt = false;
            _mtxtSSN.ResetOnSpace = false;
            _mtxtSSN.Size = new Size(100, 20);
            _mtxtSSN.TabIndex = 1;
            _mtxtSSN.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;

            // _txtMMaidenName
            _txtMMaidenName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _txtMMaidenName.Location = new Point(278, 3);
            _txtMMaidenName.MaxLength = 25;
            _txtMMaidenName.Name = "_txtMMaidenName";
            _txtMMaidenName.Size = new Size(100, 20);
            _txtMMaidenName.TabIndex = 3;

            // _ssnError
            _ssnError.ContainerControl = this;

            // MiscellaneousInformationControl
            AutoScaleMode = AutoScaleMode.None;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(_grpMiscInfo);
            Name = "MiscellaneousInformationControl";
            Size = new Size(387, 45);
            _grpMiscInfo.ResumeLayout(false);
            _grpMiscInfo.PerformLayout();
            _tableMainLayout.ResumeLayout(false);
            _tableMainLayout.PerformLayout();
            ((ISupportInitialize)_ssnError).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
