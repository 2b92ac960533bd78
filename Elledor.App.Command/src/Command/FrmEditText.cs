using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Elledor.App.Common.Validate;
using Elledor.DataAccess;
using Elledor.DataAccess.Common;
using Elledor.UIControls;
using Elledor.UIControls.Windows.Controls;
using Elledor.UIControls.Windows.Forms;

namespace Elledor.App.Command
{
    /// <summary>
    /// Collects a change to a model/control from a form.
    /// </summary>
    public class FrmEditText : FrmGeneric
    {
        private IContainer components;
        private TableLayoutPanel _tableContentLayout;
        private Label _lblContent;
        private ElledorTextBox _txtContent;

        // Fields
        private string _sourceText = string.Empty;
        private ReservedTextSettings _reservedTextSettings = new ReservedTextSettings();

        /// <summary>
        /// Initializes a new instance of the <see cref="FrmEditText"/> class.
        /// </summary>
        /// <param name="modelInfo">The model info.</param>
        public FrmEditText(ModelInformation modelInfo)
        {
            InitializeComponent();

            _lblContent.Font = LabelFont;

            // Some controls, such as the ExceptionTextBox control,
            // may default to have a Model and TableFieldName.
            // Don't initialize if a model is not provided.
            if (modelInfo != null)
                modelInfo.InitializeControl(_txtContent);

            // Read after InitializeControl, since initializing from the model may change whether
            // the field is nullable; the designer default is nullable, so no asterisk unless the
            // model says otherwise.
            if (!_txtContent.elledorIsNullable)
            {
                _lblContent.ForeColor = Color.Red;
                // The asterisk is part of the label text itself, so LabelText and AllowEmptyText
                // below must add or strip exactly one leading character to keep the marker in step
                // with the nullable flag.
                _lblContent.Text = '*' + _lblContent.Text;
            }
        }

        /// <summary>
        /// Gets or sets the text displayed by the label control.
        /// </summary>
        [Description("The text displayed by the form's label control.")]
        [DefaultValue("Content")]
        [Category("Appearance")]
        public string LabelText
        {
            get { return _lblContent.Text; }
            set
            {
                // The value stored is prefixed with '*' when blanks are not allowed, so the getter
                // returns the marked text; setting "Name" on a required field then reading it back
                // gives "*Name".
                _lblContent.Text = _txtContent.elledorIsNullable ?
                    value :
                    '*' + value;
            }
        }

        /// <summary>
        /// Gets or sets the text in the text box.
        /// </summary>
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("The saved text entered into the form.")]
        public string SourceText
        {
            get { return _sourceText; }
            set
            {
                // Null becomes empty so the getter and the text box never hold null.
                _sourceText = value == null ? string.Empty : value;
                _txtContent.Text = _sourceText;
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of characters
        /// allowed in the text box.
        /// </summary>
        public int SourceMaxLength
        {
            get { return _txtContent.MaxLength; }
            set { _txtContent.MaxLength = value; }
        }

        /// <summary>
        /// Gets or sets whether the form should allow emtpy values to be entered.
        /// </summary>
        [Description("Whether the form should allow emtpy values to be entered.")]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool AllowEmptyText
        {
            get { return _txtContent.elledorIsNullable; }
            set
            {
                // Guarded so the '*' is added or removed only on an actual change; setting the
                // same value twice must not add a second asterisk or strip a real character.
                if (_txtContent.elledorIsNullable != value)
                {
                    if (value)
                    {
                        _lblContent.ForeColor = SystemColors.ControlText;
                        // Assumes the first character is the '*' added while the field was
                        // required; with an empty label Substring(1) throws.
                        _lblContent.Text = _lblContent.Text.Substring(1);
                    }
                    else
                    {
                        _lblContent.ForeColor = Color.Red;
                        _lblContent.Text = '*' + _lblContent.Text;
                    }

                    // Updated after the label so the guard above compares against the old state.
                    _txtContent.elledorIsNullable = value;
                }
            }
        }

        /// <summary>
        /// Gets the reserved text settings, which can be used to prevent
        /// certain values from being entered in the form.
        /// </summary>
        public ReservedTextSettings ReservedText
        {
            get { return _reservedTextSettings; }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Shown"></see>event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"></see> that
        /// contains the event data.</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _txtContent.Focus();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Closing"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs"/>
        /// that contains the event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Validation runs only for an OK result; Cancel or closing from the title bar skips it
            // and leaves SourceText unchanged.
            base.OnClosing(e);
            if (DialogResult == DialogResult.OK)
            {
                // Reserved words are checked before the control's own validation, so a reserved
                // value shows the reserved-text message rather than any other error.
                if (!_reservedTextSettings.ValidateText(_txtContent.Text))
                {
                    e.Cancel = true;
                    _txtContent.elledorValidateErrorMsg = _reservedTextSettings.ErrorMessage;  // Show user a error message
                    // Resetting DialogResult as well as cancelling keeps a caller of ShowDialog
                    // from seeing OK for a rejected value.
                    DialogResult = DialogResult.None;  // Keep FrmEditText from closing
                }
                else if (!CommonMethods.ValidateControls(_txtContent))
                {
                    e.Cancel = true;
                    DialogResult = DialogResult.None;  // Keep FrmEditText from closing
                }
                else
                {
                    // SourceText only takes the typed text once both checks pass; on failure it
                    // keeps its previous value.
                    _sourceText = _txtContent.Text;
                }
            }
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="T:System.Windows.Forms.Form"/> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false
        /// to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEditText));
            this._tableContentLayout = new System.Windows.Forms.TableLayoutPanel();
            this._lblContent = new System.Windows.Forms.Label();
            this._txtContent = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this._tableContentLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableContentLayout
            // 
            this._tableContentLayout.AutoSize = true;
            this._tableContentLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableContentLayout.ColumnCount = 3;
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableContentLayout.Controls.Add(this._lblContent, 0, 0);
            this._tableContentLayout.Controls.Add(this._txtContent, 2, 0);
            this._tableContentLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableContentLayout.Location = new System.Drawing.Point(5, 65);
            this._tableContentLayout.Name = "_tableContentLayout";
            this._tableContentLayout.RowCount = 1;
            this._tableContentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableContentLayout.Size = new System.Drawing.Size(352, 51);
            this._tableContentLayout.TabIndex = 1;
            // 
            // lblContent
            // 
            this._lblContent.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblContent.AutoSize = true;
            this._lblContent.Location = new System.Drawing.Point(3, 16);
            this._lblContent.Name = "_lblContent";
            this._lblContent.Size = new System.Drawing.Size(59, 18);
            this._lblContent.TabIndex = 0;
            this._lblContent.Text = "Content";
            // 
            // txtContent
            // 
            this._txtContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._txtContent.Location = new System.Drawing.Point(84, 12);
            this._txtContent.Name = "_txtContent";
            this._txtContent.Size = new System.Drawing.Size(265, 26);
            this._txtContent.elledorAutoCleanDirty = false;
            this._txtContent.elledorErrorTextValidationMsg = "";
            this._txtContent.elledorErrPrvdrBlinkRate = 250;
            this._txtContent.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this._txtContent.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_txtContent.elledorErrPrvdrIcon")));
            this._txtContent.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this._txtContent.elledorErrPrvdrIconAlignmentControl = this._lblContent;
            this._txtContent.elledorErrPrvdrIconPadding = 2;
            this._txtContent.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this._txtContent.elledorIsDirty = true;
            this._txtContent.elledorIsNullable = true;
            this._txtContent.elledorModel = "";
            this._txtContent.elledorReadOnly = false;
            this._txtContent.elledorTableFieldName = "";
            this._txtContent.elledorTableName = "";
            this._txtContent.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.BasicText;
            this._txtContent.elledorTextMaximum = "";
            this._txtContent.elledorTextMinimum = "";
            this._txtContent.elledorTextRegularExpression = "";
            this._txtContent.elledorTitle = "";
            this._txtContent.elledorValidateActive = true;
            this._txtContent.elledorValidateErrorMsg = "";
            this._txtContent.TabIndex = 1;
            // 
            // FrmEditText
            // 
            this.ClientSize = new System.Drawing.Size(362, 121);
            this.Controls.Add(this._tableContentLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmEditText";
            this.ShowIcon = true;
            this.Controls.SetChildIndex(this._tableContentLayout, 0);
            this._tableContentLayout.ResumeLayout(false);
            this._tableContentLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Contains the needed information to control the state of
        /// a control.
        /// </summary>
        public sealed class ModelInformation
        {
            // Fields
            Table _tableInstance;
            string _model = "Incident";
            string _tableName = string.Empty;
            string _tableFieldName = string.Empty;

            /// <summary>
            /// Initializes a new instance of the <see cref="ModelInformation"/> class.
            /// </summary>
            public ModelInformation()
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="ModelInformation"/> class.
            /// </summary>
            /// <param name="tableInstance">The table instance.</param>
            public ModelInformation(Table tableInstance) : this()
            {
                TableInstance = tableInstance;
            }

            /// <summary>
            /// Gets or sets the model name.
            /// </summary>
            /// <value>The model name.</value>
            public string ModelName
            {
                get { return _model; }
                set { _model = value == null ? string.Empty : value; }
            }

            /// <summary>
            /// Gets or sets name of the table.
            /// </summary>
            /// <value>The name of the table.</value>
            public string TableName
            {
                get { return _tableName; }
                set { _tableName = value == null ? string.Empty : value; }
            }

            /// <summary>
            /// Gets or sets the table field name.
            /// </summary>
            /// <value>The name of the table field.</value>
            public string TableFieldName
            {
                get { return _tableFieldName; }
                set { _tableFieldName = value == null ? string.Empty : value; }
            }

            /// <summary>
            /// Gets or sets the table instance.
            /// <para>Note: This value will always override the Model and TableName values.
            /// If the value is null, then the Model and TableName values are used to
            /// initialize controls.</para>
            /// </summary>
            /// <value>The table instance.</value>
            public Table TableInstance
            {
                get { return _tableInstance; }
                set
                {
                    _tableInstance = value;
                    if (value != null)
                    {
                        // A non-null table replaces ModelName and TableName; setting those
                        // properties afterwards overrides the table's values again, and setting
                        // null leaves the last values in place.
                        _model = value.Model;
                        _tableName = value.TableName;
                    }
                }
            }

            /// <summary>
            /// Initializes the specified control with the model, table and field names
            /// and, for Windows Forms controls, with the table instance.
            /// </summary>
            /// <param name="control">The control to be initialized.</param>
            public void InitializeControl(IControl control)
            {
                control.elledorModel = _model;
                control.elledorTableFieldName = _tableFieldName;
                control.elledorTableName = _tableName;

                // Only the model, table and field names are applied to controls that are not
                // Windows Forms controls.
                if (control is Control)
                {
                    // An empty array rather than null is passed when no table is set.
                    Table[] tables = (_tableInstance == null) ?
                        new Table[0] :
                        new Table[] { _tableInstance };

                    CControl.InitControls(control as Control, tables);
                }
            }
        }

        /// <summary>
        /// Represents settings controlling reserved text,
        /// which cannot be used as a saved value.
        /// </summary>
        public sealed class ReservedTextSettings
        {
            // Fields
            string[] _reservedStrings = new string[0];  // Default to no values
            private StringComparison _comparisonType;
            string _errorMessage = "The entered text is reserved and cannot be used.";

            /// <summary>
            /// Gets or sets the comparison type to use when validating text.
            /// </summary>
            public StringComparison ComparisonType
            {
                get { return _comparisonType; }
                set { _comparisonType = value; }
            }

            /// <summary>
            /// Gets or sets the validation error message,
            /// which is shown when invalid text is entered.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set { _errorMessage = value == null ? string.Empty : value; }
            }

            #region Public methods

            /// <summary>
            /// Sets the values that are reserved, ignoring empty ones.
            /// </summary>
            /// <param name="reservedStrings">A list of reserved strings.</param>
            public void SetReservedStrings(IList<string> reservedStrings)
            {
                // Throws if the list is null. Null and empty entries are dropped, so an empty
                // input would never match a reserved string.
                List<string> strings = new List<string>(reservedStrings.Count);
                foreach (string reserved in reservedStrings)
                    if (!string.IsNullOrEmpty(reserved)) strings.Add(reserved);

                // Replaces all previously reserved strings rather than adding to them.
                _reservedStrings = strings.ToArray();
            }

            /// <summary>
            /// Checks whether the provided text is valid (not reserved).
            /// </summary>
            /// <param name="text">The text to be tested.</param>
            /// <returns>True, if the text is valid, otherwise false if the text is not allowed.</returns>
            public bool ValidateText(string text)
            {
                // Starts at -1 because the loop pre-increments before indexing. With no reserved
                // strings the loop never runs and every text is valid.
                int i = -1;
                bool valid = true;

                // Loop through each reserved value and check if text matches,
                // provided we haven't had a reserved text match.
                while (++i < _reservedStrings.Length && valid != false)
                    if (_reservedStrings[i].Equals(text, _comparisonType))
                        valid = false;

                return valid;
            }

            #endregion
        }
    }
}
