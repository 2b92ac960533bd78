/*
 * Combines a check box, a masked MM/dd/yyyy text box and a narrow DateTimePicker into one date
 * entry control with dirty tracking and error-provider reporting. Text and picker are kept in
 * step: picker changes rewrite the text, and leaving the text box or the whole control parses the
 * text back into the picker and then reformats it. The optional check box enables or disables both
 * editors and is what Value consults first. Validation messages flow through
 * elledorValidateErrorMsg into the ErrorProvider and the elledorValidationError event, while a
 * loading counter keeps the dirty flag from being raised.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elledor.UIControls.Windows.Controls
{
    public partial class ElledorDatePicker : UserControl, IControlDateTimePicker, IControlErrorProvider, IControlDateRange
    {
        #region Constructors

        /// <summary>
        /// Handlers are attached after InitializeComponent because the child controls exist only
        /// once it has run.
        /// </summary>
        public ElledorDatePicker(){
            InitializeComponent();
            dateTimePicker1.ValueChanged += new EventHandler(dateTimePicker1_ValueChanged);

            maskedTextBox1.GotFocus += new EventHandler(maskedTextBox1_GotFocus);
            maskedTextBox1.Leave += new EventHandler(maskedTextBox1_Leave);

            checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);
            checkBox1.GotFocus += new EventHandler(checkBox1_GotFocus);
            checkBox1.Leave += new EventHandler(checkBox1_Leave);

            // Seeds the masked text from whatever date the picker starts with, so the text box
            // never starts empty; month and day are padded to two digits and the year to four to
            // fill the 00/00/0000 mask.
            maskedTextBox1.Text = string.Format("{0}/{1}/{2}",
                                                                                                            dateTimePicker1.Value.Month.ToString("00"),
                                                                                                            dateTimePicker1.Value.Day.ToString("00"),
                                                                                                            dateTimePicker1.Value.Year.ToString("0000"));
        }

        /// <summary>
        /// Re-raised from checkBox1_CheckedChanged with this control as sender, after the editors'
        /// Enabled state has already been updated.
        /// </summary>
        public event EventHandler CheckedChanged;
        #region Events

        #region checkBox1 GotFocus/Leave

        /// <summary>
        /// Holds the back colour saved when the check box gains focus, so Leave can restore it.
        /// </summary>
        private Color _FocusColor = System.Drawing.SystemColors.Control;
        private void checkBox1_Leave(object sender, EventArgs e){
            this.BackColor = this._FocusColor;
        }

        /// <summary>
        /// The Highlight colour also serves as a focus marker: checkBox1_CheckedChanged compares
        /// BackColor against it to tell whether the check box currently has focus.
        /// </summary>
        private void checkBox1_GotFocus(object sender, EventArgs e){
            this._FocusColor = this.BackColor;
            this.BackColor = System.Drawing.SystemColors.Highlight;
        }
        #endregion checkBox1 GotFocus/Leave

        private void maskedTextBox1_GotFocus(object sender, EventArgs e){
            // Selecting the whole text lets a typed date overwrite every mask position instead of
            // inserting at the caret.
            maskedTextBox1.SelectAll();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e){
            
            // With the check box shown, both editors follow its state; with it hidden, they are
            // always enabled, whatever Checked holds.
            if (ShowCheckBox) {
                maskedTextBox1.Enabled = checkBox1.Checked;
                dateTimePicker1.Enabled = checkBox1.Checked;
                if (checkBox1.Checked) {
                    // Once checked, tab-stopping on the box follows CheckBoxTabStop (false by
                    // default), so Tab goes straight into the date.
                    checkBox1.TabStop = CheckBoxTabStop;
                    if (this.BackColor == System.Drawing.SystemColors.Highlight)
                    {
                        // Only moves focus when the box itself was focused, checked via the
                        // Highlight colour set in checkBox1_GotFocus.
                        maskedTextBox1.Focus();
                    }
                } else {
                    // An unchecked box keeps its tab stop so the user can tab back to it and
                    // re-check it.
                    checkBox1.TabStop = true;
                }
            } else {
                maskedTextBox1.Enabled = true;
                dateTimePicker1.Enabled = true;
            }
            
            if (CheckedChanged != null) {
                CheckedChanged(this, e);
            }
        }

        /// <summary>
        /// Runs when focus leaves the whole user control, applying the same parse-and-reformat step
        /// as maskedTextBox1_Leave before base.OnLeave raises Leave to subscribers.
        /// </summary>
        protected override void OnLeave(EventArgs e){
            try {
                // Any exception from ReadDateTime, or from the picker rejecting the date, is
                // swallowed, so the picker keeps its previous value.
                dateTimePicker1.Value = CommonMethods.ReadDateTime(maskedTextBox1.Text, dateTimePicker1.Value);
            } catch { } finally {
                // The finally block always rewrites the text from the picker, so unparsable input
                // is replaced by the last accepted date.
                maskedTextBox1.Text = string.Format("{0}/{1}/{2}",
                                                                                                                dateTimePicker1.Value.Month.ToString("00"),
                                                                                                                dateTimePicker1.Value.Day.ToString("00"),
                                                                                                                dateTimePicker1.Value.Year.ToString("0000"));
            }
            base.OnLeave(e);
        }
        private void maskedTextBox1_Leave(object sender, EventArgs e){
            try {
                // ReadDateTime gets the current picker value as its second argument; its result
                // becomes the picker value only if no exception is thrown.
                dateTimePicker1.Value = CommonMethods.ReadDateTime(maskedTextBox1.Text, dateTimePicker1.Value);
            } catch { } finally {
                // Reformats even after a failure: if the text cannot be applied, it reverts to the
                // picker's date.
                maskedTextBox1.Text = string.Format("{0}/{1}/{2}",
                                                                                                                dateTimePicker1.Value.Month.ToString("00"),
                                                                                                                dateTimePicker1.Value.Day.ToString("00"),
                                                                                                                dateTimePicker1.Value.Year.ToString("0000"));
            }
        }
        /// <summary>
        /// Every picker change marks the control dirty, including programmatic sets through Value.
        /// The elledorIsDirty setter ignores this while the loading counter is above zero.
        /// </summary>
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e){
            this.elledorIsDirty = true;
            // Keeps the text in step with the picker, so a programmatic Value set or a calendar
            // pick refreshes the masked text.
            maskedTextBox1.Text = string.Format("{0}/{1}/{2}",
                                                                                                            dateTimePicker1.Value.Month.ToString("00"),
                                                                                                            dateTimePicker1.Value.Day.ToString("00"),
                                                                                                            dateTimePicker1.Value.Year.ToString("0000"));
        }

        #endregion 
        #endregion Constructors



        #region IControl
        #region Properties
        private string _elledorModel = string.Empty;
        [System.ComponentModel.Category("IControl"), System.ComponentModel.Description("Data Access Model Name.")]
        public string elledorModel {
            get { return this._elledorModel; }
            set { this._elledorModel = value; }
        }

        private string _elledorTableName = string.Empty;
        [System.ComponentModel.Category("IControl"), System.ComponentModel.Description("Data Access Model.Table Name.")]
        public string elledorTableName {
            get { return this._elledorTableName; }
            set { this._elledorTableName = value; }
        }

        private string _elledorTableFieldName = string.Empty;
        [System.ComponentModel.Category("IControl"), System.ComponentModel.Description("Data Access Model.Table.Field Name.")]
        public string elledorTableFieldName {
            get { return this._elledorTableFieldName; }
            set { this._elledorTableFieldName = value; }
        }

        private bool _elledorAutoCleanDirty = false;
        [System.ComponentModel.Category("IControl"), System.ComponentModel.Description("True: Will set IsDirty to false on setting.")]
        public bool elledorAutoCleanDirty {
            get { return this._elledorAutoCleanDirty; }
            set { this._elledorAutoCleanDirty = value; }
        }

        private bool _elledorIsDirty = false;
        /// <summary>
        /// Value can only be set to TRUE if _elledorIsLoading is 0.
        /// </summary>
        [System.ComponentModel.Category("IControl"), System.ComponentModel.Description("Flag indicating the contents have changed.")]
        public bool elledorIsDirty {
            get { return this._elledorIsDirty; }
            set {
                // Clearing the flag always succeeds; only raising it is blocked.
                if (!value)
                    this._elledorIsDirty = value;
                else {
                    if (!this.elledorIsLoading)
                        this._elledorIsDirty = value;
                }
            }
        }

        private bool _elledorReadOnly = false;
        [System.ComponentModel.Category("IControl"), System.ComponentModel.Description("Data is for viewing only.")]
        public bool elledorReadOnly {
            get { return this._elledorReadOnly; }
            set {
                this._elledorReadOnly = value;
            }
        }

        private string _elledorTitle = string.Empty;
        [System.ComponentModel.Category("IControl"), System.ComponentModel.Description("Title of contents.")]
        public string elledorTitle {
            // Falls back to elledorTableName when no title was set, so an empty title reads as the
            // table name.
            get {
                if (this._elledorTitle.Length > 0)
                    return _elledorTitle;
                else
                    return this.elledorTableName;
            }
            set { this._elledorTitle = value; }
        }

        private bool _elledorValidateActive = true;
        [System.ComponentModel.Category("IControl"), System.ComponentModel.Description("Perform validation.")]
        public bool elledorValidateActive {
            get {
                // Read-only forces validation off regardless of the stored flag; turning read-only
                // back off restores the stored setting.
                if (this._elledorReadOnly)
                    return false;
                else
                    return this._elledorValidateActive;
            }
            set { this._elledorValidateActive = value; }
        }

        private string _elledorValidateErrorMsg = string.Empty;
        [System.ComponentModel.Category("IControl"), System.ComponentModel.Description("Validation error message.")]
        public string elledorValidateErrorMsg {
            get { return this._elledorValidateErrorMsg; }
            set {
                // The message is stored even in design mode; only the ErrorProvider calls are
                // limited to run time.
                this._elledorValidateErrorMsg = value;

                if (!ThisDesignMode) {
                    // A non-empty message shows the icon beside the target control and raises
                    // elledorValidationError. An empty one clears every error on this provider.
                    if (value.Length > 0) {
                        // Alignment and padding are applied on every non-empty message, so changes
                        // to those properties take effect the next time an error is shown.
                        errorProvider1.SetIconAlignment(this.elledorErrPrvdrIconAlignmentControl, this.elledorErrPrvdrIconAlignment);
                        errorProvider1.SetIconPadding(this.elledorErrPrvdrIconAlignmentControl, this.elledorErrPrvdrIconPadding);
                        errorProvider1.SetError(this.elledorErrPrvdrIconAlignmentControl, this._elledorValidateErrorMsg);

                        if (elledorValidationError != null) {
                            elledorControlError e = new elledorControlError();
                            e.ErrorMsg = value;
                            elledorValidationError(this, e);
                        }
                    } else
                        this.elledorErrPrvdrClear();
                }
            }
        }

        /// <summary>
        /// Clearing the message first removes any error icon. Setting Value can fire ValueChanged,
        /// which marks the control dirty, so the dirty flag is reset last.
        /// </summary>
        public void elledorClear() {
            elledorValidateErrorMsg = string.Empty;
            // With the default MinDate of DateTime.MinValue, the Value setter clamps to
            // DateTimePicker.MinimumDateTime, and the Value getter then reports that as
            // DateTime.MinValue, so the control reads as empty.
            this.Value = MinDate;
            this._elledorIsDirty = false;
        }

        private Guid _elledorGuid = new Guid();
        [System.ComponentModel.Category("IControl"), System.ComponentModel.Description("Control Guid.")]
        public Guid elledorGuid {
            get { return _elledorGuid; }
            set { _elledorGuid = value; }
        }
        #endregion Properties
        #endregion IControl

        #region IControlErrorProvider
        /// <summary>
        /// Clears every error this control's ErrorProvider shows; it does nothing in the designer.
        /// </summary>
        public void elledorErrPrvdrClear() {
            if (!ThisDesignMode)
                errorProvider1.Clear();
        }

        #region Properties
        private Control _elledorErrPrvdrIconAlignmentControl = new Control();
        [System.ComponentModel.Category("IControlErrorProvider"), System.ComponentModel.Description("Error event Icon Alignment Control.")]
        public Control elledorErrPrvdrIconAlignmentControl {
            get {
                // A null or unnamed control falls back to this control; the default new Control()
                // has an empty Name, so by default the icon sits beside this control.
                if (_elledorErrPrvdrIconAlignmentControl == null)
                    return this;
                else if (_elledorErrPrvdrIconAlignmentControl.Name.Length <= 0)
                    return this;
                else
                    return _elledorErrPrvdrIconAlignmentControl;
            }
            set { _elledorErrPrvdrIconAlignmentControl = value; }
        }

        private ErrorIconAlignment _elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleRight;
        [System.ComponentModel.Category("IControlErrorProvider"), System.ComponentModel.Description("Error event Icon Alignment.")]
        public ErrorIconAlignment elledorErrPrvdrIconAlignment {
            get { return this._elledorErrPrvdrIconAlignment; }
            set {
                this._elledorErrPrvdrIconAlignment = value;
            }
        }

        private int _elledorErrPrvdrIconPadding = 2;
        [System.ComponentModel.Category("IControlErrorProvider"), System.ComponentModel.Description("Error event Icon Padding.")]
        public int elledorErrPrvdrIconPadding {
            get { return this._elledorErrPrvdrIconPadding; }
            set {
                this._elledorErrPrvdrIconPadding = value;
            }
        }

        /// <summary>
        /// This property and the two after it read and write the ErrorProvider directly rather than
        /// a backing field.
        /// </summary>
        [System.ComponentModel.Category("IControlErrorProvider"), System.ComponentModel.Description("Error event Icon Blink Style.")]
        public ErrorBlinkStyle elledorErrPrvdrBlinkStyle {
            get { return this.errorProvider1.BlinkStyle; }
            set { this.errorProvider1.BlinkStyle = value; }
        }

        [System.ComponentModel.Category("IControlErrorProvider"), System.ComponentModel.Description("Error event Icon Blink Rate.")]
        public int elledorErrPrvdrBlinkRate {
            get { return this.errorProvider1.BlinkRate; }
            set { this.errorProvider1.BlinkRate = value; }
        }

        [System.ComponentModel.Category("IControlErrorProvider"), System.ComponentModel.Description("Error event Icon.")]
        public System.Drawing.Icon elledorErrPrvdrIcon {
            get { return this.errorProvider1.Icon; }
            set { this.errorProvider1.Icon = value; }
        }
        #endregion Properties

        [System.ComponentModel.Category("IControlErrorProvider"), System.ComponentModel.Description("Error event.")]
        public event EventHandler elledorValidationError;
        #endregion IControlErrorProvider

        #region IControlDateRange
        #region Properties
        /// <summary>
        /// ElledorMinDate, ElledorMaxDate and elledorIsNullable are stored values exposed through
        /// IControlDateRange; MinDate and MaxDate further down are separate.
        /// </summary>
        private DateTime _ElledorMinDate = DateTime.MinValue;
        [System.ComponentModel.Category("IControlDateRange"), System.ComponentModel.Description("Minimum entered date")]
        public DateTime ElledorMinDate {
            get { return this._ElledorMinDate; }
            set { this._ElledorMinDate = value; }
        }

        private DateTime _ElledorMaxDate = DateTime.MaxValue;
        [System.ComponentModel.Category("IControlDateRange"), System.ComponentModel.Description("Maximum entered date")]
        public DateTime ElledorMaxDate {
            get { return this._ElledorMaxDate; }
            set { this._ElledorMaxDate = value; }
        }

        private bool _elledorIsNullable = true;
        [System.ComponentModel.Category("IControlDateRange"), System.ComponentModel.Description("Allow a null entry")]
        public bool elledorIsNullable {
            get { return this._elledorIsNullable; }
            set { this._elledorIsNullable = value; }
        }
        #endregion Properties
        #endregion IControlDateRange

        #region IControlDateTimePicker
        /// <summary>
        /// NotSet means the property was never assigned, in which case the check box's own Visible
        /// state decides.
        /// </summary>
        private enum CheckBoxsettings { NotSet, NotVisible, Visible }
        private CheckBoxsettings _ShowCheckBox = CheckBoxsettings.NotSet;
        public bool ShowCheckBox{
            get{
                if (_ShowCheckBox == CheckBoxsettings.NotSet) {
                    // Control.Visible reports false while the control or a parent is hidden, so
                    // before assignment this can read false until the control is shown.
                    return checkBox1.Visible;
                } else if (_ShowCheckBox == CheckBoxsettings.NotVisible) {
                    return false;
                } else {
                    return true;
                }
            }
            set{
                if (value) {
                    _ShowCheckBox = CheckBoxsettings.Visible;
                } else {
                    _ShowCheckBox = CheckBoxsettings.NotVisible;
                }

                // Besides visibility, the setter resizes the first layout column (23 when shown, 0
                // when hidden) and re-applies the enabling rule used in checkBox1_CheckedChanged.
                this.checkBox1.Visible = value;
                if (value) {
                    tableLayoutPanel1.ColumnStyles[0].Width = 23f;
                    maskedTextBox1.Enabled = checkBox1.Checked;
                    dateTimePicker1.Enabled = checkBox1.Checked;
                } else {
                    tableLayoutPanel1.ColumnStyles[0].Width = 0;
                    maskedTextBox1.Enabled = true;
                    dateTimePicker1.Enabled = true;
                }
            }
        }

        public bool Checked{
            get{
                // With the check box hidden, the date always counts as checked.
                if (ShowCheckBox)
                    return checkBox1.Checked;
                return true;
            }
            set{
                // Assignments are ignored while the check box is hidden.
                if (ShowCheckBox)
                    checkBox1.Checked = value;
            }
        }

        public DateTime Value{
            get{
                // An unchecked, visible check box makes the date read as DateTime.MinValue,
                // whatever the editors hold.
                if (ShowCheckBox && !checkBox1.Checked)
                    return DateTime.MinValue;

                // readDate stays DateTime.MinValue if parsing the text throws, and that is the
                // value the branches below treat as no usable text.
                DateTime readDate = DateTime.MinValue;
                DateTime picker = dateTimePicker1.Value;

                try {
                    readDate = CommonMethods.ReadDateTime(maskedTextBox1.Text);
                } catch { }

                // When text and picker agree, the result is that date, except that the picker's
                // lowest allowed date maps to DateTime.MinValue.
                if (readDate.Equals(picker)) {
                    if (DateTimePicker.MinimumDateTime.CompareTo(picker) == 0)
                        return DateTime.MinValue;
                    else
                        return readDate;
                }
                else {
                    // When they differ, usable text wins over the picker: a parsed date at or
                    // below MinimumDateTime reads as DateTime.MinValue; otherwise the parsed date
                    // is returned.
                    if (!readDate.Equals(DateTime.MinValue)) {
                        if (DateTimePicker.MinimumDateTime.CompareTo(readDate) >= 0)
                            return DateTime.MinValue;
                        else
                            return readDate;
                    }

                    // Only reached when the text did not yield a date; the picker's value is used,
                    // with its minimum again mapped to DateTime.MinValue.
                    if (DateTimePicker.MinimumDateTime.CompareTo(dateTimePicker1.Value) == 0)
                        return DateTime.MinValue;

                    return dateTimePicker1.Value;
                }
            }
            set{
                // Out-of-range values are clamped to the picker's limits rather than passed on:
                // DateTime.MinValue becomes MinimumDateTime and DateTime.MaxValue becomes
                // MaximumDateTime, so the picker never receives a date it cannot hold.
                if (DateTimePicker.MinimumDateTime.CompareTo(value) > 0)
                    dateTimePicker1.Value = DateTimePicker.MinimumDateTime;
                else if (DateTimePicker.MaximumDateTime.CompareTo(value) < 0)
                    dateTimePicker1.Value = DateTimePicker.MaximumDateTime;
                else
                    dateTimePicker1.Value = value;
            }
        }

        /// <summary>
        /// elledorClear assigns Value from this property; it reads and writes the protected
        /// _MinDate field.
        /// </summary>
        public DateTime MinDate {
            get { return _MinDate; }
            set { _MinDate = value; }
        }

        public DateTime MaxDate {
            get { return _MaxDate; }
            set { _MaxDate = value; }
        }

        /// <summary>
        /// Explicit implementation that forwards to the control's own Enabled, disabling the whole
        /// composite including the check box.
        /// </summary>
        bool IControlDateTimePicker.Enabled {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }
        #endregion IControlDateTimePicker

        #region ELLEDOR Internal Variables
        protected DateTime _MinDate = DateTime.MinValue;
        protected DateTime _MaxDate = DateTime.MaxValue;
        /// <summary>
        /// Counter-backed flag: each true assignment increments, each false decrements but never
        /// below zero, and it reads true while the count is above zero. Nested loads therefore need
        /// matching true/false pairs before dirty tracking resumes.
        /// </summary>
        private bool elledorIsLoading {
            get {
                if (_elledorIsLoading == 0)
                    return false;
                else
                    return true;
            }
            set {
                if (value) {
                    _elledorIsLoading++;
                } else {
                    if (_elledorIsLoading > 0)
                        _elledorIsLoading--;
                }
            }
        }
        private int _elledorIsLoading = 0;
        /// <summary>
        /// Wraps DesignMode; used to keep ErrorProvider calls out of the designer.
        /// </summary>
        private bool ThisDesignMode { get { return DesignMode; } }
        private bool _CheckBoxTabStop = false;
        /// <summary>
        /// Applied to the check box's TabStop each time the box becomes checked; unchecking always
        /// restores the tab stop.
        /// </summary>
        public bool CheckBoxTabStop {
            get {
                return _CheckBoxTabStop;
            }
            set {
                _CheckBoxTabStop = value;
            }
        }
        #endregion ELLEDOR Internal Variables
    }
}
