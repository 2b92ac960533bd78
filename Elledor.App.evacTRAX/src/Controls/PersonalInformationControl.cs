/*
 * A WinForms user control that collects an evacuee's first, middle and last names, gender, class
 * and optional date of birth. The constructor stores a FieldType in each editor's Tag and routes
 * all their change events to one handler, which raises FieldChanged with that field type and the
 * control's text. Populate must run before gender or class choices exist; until then the class
 * list holds only a placeholder and the gender list is empty. The name boxes filter typed
 * characters through a KeyDown/KeyPress pair that shares one flag. Dates of birth later than
 * MaximumDOB are reported when the picker loses focus and again by ValidateUserData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Properties;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.App.evacTRAX.Controls
{
    public class PersonalInformationControl : UserControl
    {
        /// <summary>
        /// Occurs when the value of one of the fields is changed.
        /// </summary>
        [Category("Personal Information Changed")]
        [Description("Occurs when the value of one of the fields is changed.")]
        [Browsable(true)]
        public event FieldChangedEventHandler FieldChanged;

        /// <summary>
        /// Occurs when a control loses focus but the value of the control is invalid.
        /// </summary>
        [Category("Behavior")]
        [Description("Occurs when a control loses focus but the value of the control is invalid.")]
        [Browsable(true)]
        public event InvalidEntryEventHandler InvalidEntry;

        /// <summary>
        /// Matches one letter, apostrophe, hyphen or space; IgnoreCase lets uppercase letters
        /// through. It is only ever tested against a single typed character, so a match anywhere
        /// means the whole input is allowed.
        /// </summary>
        private static readonly Regex _nameValidator = new Regex("[a-z'\\-\\ ]",
            RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Placeholder that always sits at index 0 of the class list; ClassCode falls back to it
        /// when a code matches nothing.
        /// </summary>
        private static readonly NamedID _noClass = new NamedID(int.MinValue,
            Resources.NullClass,
            string.Empty);

        /// <summary>
        /// The default of DateTime.MaxValue means no date of birth is flagged until MaximumDOB is
        /// set. The limit is never copied to the picker's MaxDate, so later dates can be picked and
        /// are only reported afterwards.
        /// </summary>
        private DateTime _maximumDob = DateTime.MaxValue;

        /// <summary>
        /// Keystrokes whose KeyData appears here bypass the character filter. Only ContainsKey is
        /// read, so the values just repeat the keys.
        /// </summary>
        private readonly Dictionary<Keys, Keys> _ignoredCodes = new Dictionary<Keys, Keys>(9);

        /// <summary>
        /// Set by KeyDown and consumed by the KeyPress for the same keystroke. One flag serves all
        /// three name boxes, since only the focused box receives keys.
        /// </summary>
        private bool _specialKey;

        private IContainer components;
        private GroupBox _grpInfo;
        private TableLayoutPanel _tableContentLayout;
        private Label _lblFName;
        private Label _lblMName;
        private Label _lblLName;
        private Label _lblGender;
        private Label _lblDOB;
        private TextBox _txtFName;
        private TextBox _txtMName;
        private TextBox _txtLName;
        private Panel _pnlGender;
        private ComboBox _cboGender;
        private DateTimePicker _dtpDob;
        private Label _lblClass;
        private Panel _pnlClass;
        private ComboBox _cboClass;
        private ErrorProvider _errProvider;
        
        public PersonalInformationControl()
        {
            // KeyData carries the modifier bits, so an entry matches only that exact combination:
            // Ctrl+C is let through, but Ctrl+Shift+C is not.
            _ignoredCodes[Keys.C | Keys.Control] = Keys.C | Keys.Control;
            _ignoredCodes[Keys.LButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Control] =
                Keys.LButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Control;
            _ignoredCodes[Keys.X | Keys.Control] = Keys.X | Keys.Control;
            _ignoredCodes[Keys.RButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift] =
                Keys.RButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift;
            _ignoredCodes[Keys.V | Keys.Control] = Keys.V | Keys.Control;
            _ignoredCodes[Keys.LButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift] =
                Keys.LButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift;
            _ignoredCodes[Keys.A | Keys.Control] = Keys.A | Keys.Control;
            _ignoredCodes[Keys.Back] = Keys.Back;
            _ignoredCodes[Keys.Delete] = Keys.Delete;

            // Must come before the steps below, because it creates the controls they configure.
            InitializeComponent();

            _cboClass.DisplayMember = "Name";
            _cboClass.ValueMember = "Code";
            // Binding the placeholder now means ClassCode and Class read a real item even before
            // Populate runs.
            _cboClass.DataSource = new NamedID[] { _noClass };

            _dtpDob.MinDate = new DateTime(1900, 1, 1);

            // These lengths replace the fixed 25 set by InitializeComponent, so the text boxes
            // cannot hold more than the person table's columns allow.
            _txtFName.MaxLength = TraxPersonTable.GetColumn("FirstName").MaximumLength;
            _txtLName.MaxLength = TraxPersonTable.GetColumn("LastName").MaximumLength;
            _txtMName.MaxLength = TraxPersonTable.GetColumn("MiddleName").MaximumLength;

            // DataChangedHandler casts Tag to FieldType, so any control wired to that handler
            // needs a FieldType tag.
            _txtFName.Tag = FieldType.FirstName;
            _txtMName.Tag = FieldType.MiddleName;
            _txtLName.Tag = FieldType.LastName;
            _dtpDob.Tag = FieldType.DOB;
            _cboGender.Tag = FieldType.Gender;
            _cboClass.Tag = FieldType.Class;

            // KeyDown fires before KeyPress for the same keystroke, which is why the flag is
            // already set when the filter runs.
            _txtFName.KeyPress += NameFieldKeyPressHandler;
            _txtFName.KeyDown += NameFieldKeyDownHandler;
            _txtFName.TextChanged += DataChangedHandler;

            _txtMName.KeyPress += NameFieldKeyPressHandler;
            _txtMName.KeyDown += NameFieldKeyDownHandler;
            _txtMName.TextChanged += DataChangedHandler;

            _txtLName.KeyPress += NameFieldKeyPressHandler;
            _txtLName.KeyDown += NameFieldKeyDownHandler;
            _txtLName.TextChanged += DataChangedHandler;

            // The value passed on is the control's Text: the formatted date for the picker and the
            // displayed name for the combo boxes.
            _dtpDob.TextChanged += DataChangedHandler;
            _cboGender.SelectedIndexChanged += DataChangedHandler;
            _cboClass.SelectedIndexChanged += DataChangedHandler;
        }

        /// <summary>
        /// The evacuee's first name.
        /// </summary>
        [Category("Personal Information")]
        [Description("The evacuee's first name.")]
        [Browsable(true)]
        [DefaultValue("")]
        public string FirstName
        {
            // Only the getter trims, so a value set as " Ann " reads back as "Ann".
            get { return _txtFName.Text.Trim(); }
            set { _txtFName.Text = value; }
        }

        /// <summary>
        /// The minimum allowed value for date of birth.
        /// </summary>
        [Category("Behavior")]
        [Description("The minimum allowed value for date of birth.")]
        [Browsable(true)]
        public DateTime MinimumDOB
        {
            get { return _dtpDob.MinDate; }
            set { _dtpDob.MinDate = value; }
        }

        /// <summary>
        /// The maximum allowed value for date of birth.
        /// </summary>
        [Category("Behavior")]
        [Description("The maximum allowed value for date of birth.")]
        [Browsable(true)]
        public DateTime MaximumDOB
        {
            // Checked only in the picker's Leave handler and in ValidateUserData.
            get { return _maximumDob; }
            set { _maximumDob = value; }
        }

        /// <summary>
        /// The evacuee's middle name.
        /// </summary>
        [Category("Personal Information")]
        [Description("The evacuee's middle name.")]
        [Browsable(true)]
        [DefaultValue("")]
        public string MiddleName
        {
            get { return _txtMName.Text.Trim(); }
            set { _txtMName.Text = value; }
        }

        /// <summary>
        /// The evacuee's last name.
        /// </summary>
        [Category("Personal Information")]
        [Description("The evacuee's last name.")]
        [Browsable(true)]
        [DefaultValue("")]
        public string LastName
        {
            get { return _txtLName.Text.Trim(); }
            set { _txtLName.Text = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime DOB
        {
            get
            {
                // An unticked picker means "no date of birth", which this property reports as
                // DateTime.MinValue.
                if (!_dtpDob.Checked)
                {
                    return DateTime.MinValue;
                }

                return _dtpDob.Value;
            }
            set
            {
                if (value == DateTime.MinValue)
                {
                    // Resetting to today before unticking means that ticking the box later starts
                    // from today rather than from a stale date.
                    _dtpDob.Value = DateTime.Today;
                    _dtpDob.Checked = false;
                    return;
                }

                // Setting Value does not tick the checkbox, so it is ticked here; an unchecked
                // picker would otherwise read back as MinValue.
                _dtpDob.Value = value;
                _dtpDob.Checked = true;
            }
        }

        /// <summary>
        /// The gender code for the evacuee's gender.
        /// </summary>
        [Category("Personal Information")]
        [Description("The gender code for the evacuee's gender.")]
        [Browsable(true)]
        [DefaultValue("U")]
        public string GenderCode
        {
            get
            {
                // Null before Populate has bound a list, or when nothing is selected.
                if (_cboGender.SelectedItem == null)
                {
                    return string.Empty;
                }
                
                return ((NamedID) _cboGender.SelectedItem).Code;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    // Null or empty values select "U", the same code declared as DefaultValue.
                    value = "U";
                }

                _cboGender.SelectedValue = value;
            }
        }

        [Browsable(false)]
        public string GenderName
        {
            get
            {
                if (_cboGender.SelectedItem != null)
                {
                    return ((NamedID)_cboGender.SelectedItem).Name;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The code for the currently selected class.
        /// </summary>
        [Category("Personal Information")]
        [Description("The code for the currently selected class.")]
        [Browsable(true)]
        [DefaultValue("")]
        public string ClassCode
        {
            // Works because ValueMember is "Code"; SelectedValue is that item's Code.
            get { return (string) _cboClass.SelectedValue; }
            set
            {
                _cboClass.SelectedValue = value;

                // An unmatched code leaves no item selected. Example: setting a code that is not
                // in the list selects index 0, the placeholder.
                if (_cboClass.SelectedItem == null)
                {
                    _cboClass.SelectedIndex = 0;
                }
            }
        }

        [Browsable(false)]
        public NamedID Class
        {
            // Returns the placeholder rather than null whenever no real class has been chosen.
            get { return (NamedID) _cboClass.SelectedItem; }
        }

        public void Populate(NamedID[] genders)
        {
            // The handler is detached while rebinding, because replacing DataSource changes the
            // selection and would otherwise raise FieldChanged for a change the user did not make.
            _cboGender.SelectedIndexChanged -= DataChangedHandler;
            _cboGender.DisplayMember = "Name";
            _cboGender.ValueMember = "Code";
            _cboGender.DataSource = genders;
            _cboGender.SelectedIndexChanged += DataChangedHandler;

            var classes = NamedID.GetSortedPatientClasses();
            // One extra slot keeps the placeholder first. For example, three sorted classes give
            // an array of four, with the classes at indexes 1 to 3.
            var sortedClasses = new NamedID[classes.Length + 1];
            sortedClasses[0] = _noClass;
            
            for (int i = 0; i < classes.Length; i++)
            {
                sortedClasses[i + 1] = classes[i];
            }

            classes = null;

            _cboClass.SelectedIndexChanged -= DataChangedHandler;
            _cboClass.DataSource = sortedClasses;
            // Starts on the placeholder, so no class is chosen by default.
            _cboClass.SelectedIndex = 0;
            _cboClass.SelectedIndexChanged += DataChangedHandler;
        }

        /// <summary>
        /// Returns one message per failed rule; an empty array means the data passed. Names are
        /// read trimmed, so a name of only spaces counts as missing. The middle name is optional,
        /// and the date of birth is checked only when its box is ticked.
        /// </summary>
        public string[] ValidateUserData()
        {
            var errors = new List<string>();
            
            if (FirstName.Length == 0)
            {
                errors.Add(Resources.ErrNoFirstName);
            }

            if (LastName.Length == 0)
            {
                errors.Add(Resources.ErrNoLastName);
            }

            if (_dtpDob.Checked && _dtpDob.Value > _maximumDob)
            {
                errors.Add(Resources.ErrFutureDOB);
            }

            return errors.ToArray();
        }

        private void DataChangedHandler(object sender, EventArgs e)
        {
            // The cast happens before the subscriber check, so a sender that is not a Control
            // throws even when nobody listens.
            var control = (Control)sender;

            if (FieldChanged == null)
            {
                return;
            }

            var args = new FieldChangedEventArgs((FieldType)control.Tag, control.Text);
            FieldChanged(this, args);
        }

        private void NameFieldKeyDownHandler(object sender, KeyEventArgs e)
        {
            _specialKey = _ignoredCodes.ContainsKey(e.KeyData);
        }

        private void NameFieldKeyPressHandler(object sender, KeyPressEventArgs e)
        {
            if (!_specialKey)
            {
                // Setting Handled drops the character. For example, typing '7' is dropped while
                // 'O' is kept. Backspace arrives here as a character, but its KeyDown matched the
                // key table, so it is not filtered.
                e.Handled = !_nameValidator.IsMatch(e.KeyChar.ToString());
            }

            // Cleared so the next keystroke is filtered again unless its own KeyDown sets the
            // flag.
            _specialKey = false;
        }

        /// <summary>
        /// Raises InvalidEntry on every leave. When the date is valid, Message and Control are null
        /// and the ErrorProvider icon is cleared, so subscribers can clear their own error state
        /// too.
        /// </summary>
        private void _dtpDob_Leave(object sender, EventArgs e)
        {
            var args = new InvalidEntryEventArgs();

            if (_dtpDob.Checked && _dtpDob.Value > _maximumDob)
            {
                _errProvider.SetError(_dtpDob, Resources.ErrFutureDOB);
                args.Message = Resources.ErrFutureDOB;
                args.Control = _dtpDob;
            }
            else
            {
                _errProvider.SetError(_dtpDob, null);
                args.Message = null;
                args.Control = null;
            }

            if (InvalidEntry != null)
            {
                InvalidEntry(this, args);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ErrorProvider created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out five columns. The name labels and boxes sit on the left, and class, gender and
        /// date of birth sit on the right. The two field columns share the spare width 50/50, and
        /// the last column is a fixed 20 pixels. The date picker shows a checkbox and starts
        /// unticked.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            _grpInfo = new GroupBox();
            _tableContentLayout = new TableLayoutPanel();
            _lblFName = new Label();
            _lblMName = new Label();
            _lblLName = new Label();
            _txtFName = new TextBox();
            _txtMName = new TextBox();
            _txtLName = new TextBox();
            _pnlGender = new Panel();
            _cboGender = new ComboBox();
            _dtpDob = new DateTimePicker();
            _lblDOB = new Label();
            _lblGender = new Label();
            _lblClass = new Label();
            _pnlClass = new Panel();
            _cboClass = new ComboBox();
            _errProvider = new ErrorProvider(components);
            _grpInfo.SuspendLayout();
            _tableContentLayout.SuspendLayout();
            _pnlGender.SuspendLayout();
            _pnlClass.SuspendLayout();
            ((ISupportInitialize)_errProvider).BeginInit();
            SuspendLayout();
            //
            // _grpInfo
            //
            _grpInfo.AutoSize = true;
            _grpInfo.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _grpInfo.Controls.Add(_tableContentLayout);
            _grpInfo.Dock = DockStyle.Fill;
            _grpInfo.Location = new Point(0, 0);
            _grpInfo.Name = "_grpInfo";
            _grpInfo.Size = new Size(585, 99);
            _grpInfo.TabIndex = 0;
            _grpInfo.TabStop = false;
            _grpInfo.Text = "Personal Information";
            //
            // _tableContentLayout
            //
            _tableContentLayout.AutoSize = true;
            _tableContentLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _tableContentLayout.ColumnCount = 5;
            _tableContentLayout.ColumnStyles.Add(new ColumnStyle());
            _tableContentLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            _tableContentLayout.ColumnStyles.Add(new ColumnStyle());
            _tableContentLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            _tableContentLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            _tableContentLayout.Controls.Add(_lblFName, 0, 0);
            _tableContentLayout.Controls.Add(_lblMName, 0, 1);
            _tableContentLayout.Controls.Add(_lblLName, 0, 2);
            _tableContentLayout.Controls.Add(_txtFName, 1, 0);
            _tableContentLayout.Controls.Add(_txtMName, 1, 1);
            _tableContentLayout.Controls.Add(_txtLName, 1, 2);
            _tableContentLayout.Controls.Add(_pnlGender, 3, 1);
            _tableContentLayout.Controls.Add(_dtpDob, 3, 2);
            _tableContentLayout.Controls.Add(_lblDOB, 2, 2);
            _tableContentLayout.Controls.Add(_lblGender, 2, 1);
            _tableContentLayout.Controls.Add(_lblClass, 2, 0);
            _tableContentLayout.Controls.Add(_pnlClass, 3, 0);
            _tableContentLayout.Dock = DockStyle.Top;
            _tableContentLayout.Location = new Point(3, 16);
            _tableContentLayout.Name = "_tableContentLayout";
            _tableContentLayout.RowCount = 3;
            _tableContentLayout.RowStyles.Add(new RowStyle());
            _tableContentLayout.RowStyles.Add(new RowStyle());
            _tableContentLayout.RowStyles.Add(new RowStyle());
            _tableContentLayout.Size = new Size(579, 80);
            _tableContentLayout.TabIndex = 0;
            //
            // _lblFName
            //
            _lblFName.Anchor = AnchorStyles.Right;
            _lblFName.AutoSize = true;
            _lblFName.ForeColor = Color.Red;
            _lblFName.Location = new Point(11, 7);
            _lblFName.Name = "_lblFName";
            _lblFName.Size = new Size(61, 13);
            _lblFName.TabIndex = 0;
            _lblFName.Text = "*First Name";
            //
            // _lblMName
            //
            _lblMName.Anchor = AnchorStyles.Right;
            _lblMName.AutoSize = true;
            _lblMName.Location = new Point(3, 34);
            _lblMName.Name = "_lblMName";
            _lblMName.Size = new Size(69, 13);
            _lblMName.TabIndex = 0;
            _lblMName.Text = "Middle Name";
            //
            // _lblLName
            //
            _lblLName.Anchor = AnchorStyles.Right;
            _lblLName.AutoSize = true;
            _lblLName.ForeColor = Color.Red;
            _lblLName.Location = new Point(10, 60);
            _lblLName.Name = "_lblLName";
            _lblLName.Size = new Size(62, 13);
            _lblLName.TabIndex = 0;
            _lblLName.Text = "*Last Name";
            //
            // _txtFName
            //
            _txtFName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _txtFName.Location = new Point(78, 3);
            _txtFName.MaxLength = 25;
            _txtFName.Name = "_txtFName";
            _txtFName.Size = new Size(200, 20);
            _txtFName.TabIndex = 1;
            //
            // _txtMName
            //
            _txtMName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _txtMName.Location = new Point(78, 30);
            _txtMName.MaxLength = 25;
            _txtMName.Name = "_txtMName";
            _txtMName.Size = new Size(200, 20);
            _txtMName.TabIndex = 2;
            //
            // _txtLName
            //
            _txtLName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _txtLName.Location = new Point(78, 57);
            _txtLName.MaxLength = 25;
            _txtLName.Name = "_txtLName";
            _txtLName.Size = new Size(200, 20);
            _txtLName.TabIndex = 3;
            //
            // _pnlGender
            //
            _pnlGender.AutoSize = true;
            _pnlGender.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _pnlGender.Controls.Add(_cboGender);
            _pnlGender.Dock = DockStyle.Fill;
            _pnlGender.Location = new Point(356, 30);
            _pnlGender.Name = "_pnlGender";
            _pnlGender.Size = new Size(200, 21);
            _pnlGender.TabIndex = 5;
            //
            // _cboGender
            //
            _cboGender.Dock = DockStyle.Top;
            _cboGender.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboGender.FormattingEnabled = true;
            _cboGender.Location = new Point(0, 0);
            _cboGender.Name = "_cboGender";
            _cboGender.Size = new Size(200, 21);
            _cboGender.TabIndex = 6;
            //
            // _dtpDob
            //
            _dtpDob.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _dtpDob.Checked = false;
            _dtpDob.Format = DateTimePickerFormat.Short;
            _dtpDob.Location = new Point(356, 57);
            _dtpDob.Name = "_dtpDob";
            _dtpDob.ShowCheckBox = true;
            _dtpDob.Size = new Size(200, 20);
            _dtpDob.TabIndex = 7;
            _dtpDob.Leave += _dtpDob_Leave;
            //
            // _lblDOB
            //
            _lblDOB.Anchor = AnchorStyles.Right;
            _lblDOB.AutoSize = true;
            _lblDOB.ForeColor = SystemColors.ControlText;
            _lblDOB.Location = new Point(284, 60);
            _lblDOB.Name = "_lblDOB";
            _lblDOB.Size = new Size(66, 13);
            _lblDOB.TabIndex = 0;
            _lblDOB.Text = "Date of Birth";
            //
            // _lblGender
            //
            _lblGender.Anchor = AnchorStyles.Right;
            _lblGender.AutoSize = true;
            _lblGender.Location = new Point(308, 34);
            _lblGender.Name = "_lblGender";
            _lblGender.Size = new Size(42, 13);
            _lblGender.TabIndex = 0;
            _lblGender.Text = "Gender";
            //
            // _lblClass
            //
            _lblClass.Anchor = AnchorStyles.Right;
            _lblClass.AutoSize = true;
            _lblClass.Location = new Point(318, 7);
            _lblClass.Name = "_lblClass";
            _lblClass.Size = new Size(32, 13);
            _lblClass.TabIndex = 6;
            _lblClass.Text = "Class";
            //
            // _pnlClass
            //
            _pnlClass.AutoSize = true;
            _pnlClass.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _pnlClass.Controls.Add(_cboClass);
            _pnlClass.Dock = DockStyle.Fill;
            _pnlClass.Location = new Point(356, 3);
            _pnlClass.Name = "_pnlClass";
            _pnlClass.Size = new Size(200, 21);
            _pnlClass.TabIndex = 3;
            //
            // _cboClass
            //
            _cboClass.Dock = DockStyle.Top;
            _cboClass.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboClass.FormattingEnabled = true;
            _cboClass.Location = new Point(0, 0);
            _cboClass.Name = "_cboClass";
            _cboClass.Size = new Size(200, 21);
            _cboClass.TabIndex = 4;
            //
            // _errProvider
            //
            _errProvider.ContainerControl = this;
            //
            // PersonalInformationControl
            //
            AutoScaleMode = AutoScaleMode.None;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(_grpInfo);
            Name = "PersonalInformationControl";
            Size = new Size(585, 99);
            _grpInfo.ResumeLayout(false);
            _grpInfo.PerformLayout();
            _tableContentLayout.ResumeLayout(false);
            _tableContentLayout.PerformLayout();
            _pnlGender.ResumeLayout(false);
            _pnlClass.ResumeLayout(false);
            ((ISupportInitialize)_errProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
