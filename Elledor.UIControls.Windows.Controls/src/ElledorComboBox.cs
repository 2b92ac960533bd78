/*
 * Extends the WinForms ComboBox with selection by value, dirty tracking and ErrorProvider-based
 * display of validation errors. Selections are read and written through elledorSelectedValues as
 * string arrays that hold at most one entry. Each entry is matched against a bound DataTable's
 * value or display column, or against plain string items, depending on the data source and
 * DropDownStyle. A nesting load counter is raised around data binding and value assignment so that
 * the SelectedIndexChanged and TextChanged handlers do not mark the control dirty. Column names
 * are checked against the table and cached, and SetDrawMethod uses those caches to turn on owner
 * drawing with per-row colors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Elledor.UIControls.Windows;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Elledor.UIControls.Windows.Controls
{
    /// <summary>
    /// Elledor Methods and Properties for a ComboBox 
    /// </summary>
    public class ElledorComboBox : System.Windows.Forms.ComboBox, IControlComboBox, IControlDataSource, IControlText, IControlSelect, IControlErrorProvider, IControl
    {

        #region Variable Data
        /// <summary>
        /// Container that owns errorProvider1, so disposing it in Dispose also disposes the error
        /// provider.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Shows the validation icon and message next to the control returned by
        /// elledorErrPrvdrIconAlignmentControl, which is not always this combo box.
        /// </summary>
        private ErrorProvider errorProvider1;
        /// <summary>
        /// Flag indicating autocleandirty active
        /// </summary>
        private bool _elledorAutoCleanDirty;
        /// <summary>
        /// Flag indicating the contents have changed.
        /// </summary>
        private bool _elledorIsDirty;
        /// <summary>
        /// Flag indicating the field is for viewing only and cannot be changed. 
        /// </summary>
        private bool _elledorReadOnly;
        /// <summary>
        /// Data access model name.
        /// </summary>
        private string _elledorModel = string.Empty;
        /// <summary>
        /// Table Name.
        /// </summary>
        private string _elledorTableName = string.Empty;
        /// <summary>
        /// Optional title.
        /// </summary>
        private string _elledorTitle = string.Empty;
        /// <summary>
        /// Field Name.
        /// </summary>
        private string _elledorTableFieldName = string.Empty;
        /// <summary>
        /// Flag indicating if validation is active.
        /// </summary>
        private bool _elledorValidateActive = true;
        /// <summary>
        /// Validation error string.
        /// </summary>
        private string _elledorValidateErrorMsg = string.Empty;
        /// <summary>
        /// Guid identifier used to signal coorelation between controls and records 
        /// </summary>
        private Guid _elledorGuid = new Guid();
        /// <summary>
        /// Values that InValidValue compares against candidate selections. A matching value is
        /// never reported by elledorSelectedValues, and when an assignment leaves nothing selected,
        /// the setter assigns this list back to itself so that its first entry gets selected.
        /// </summary>
        private List<string> _elledorInValidValues = new List<string>();
        /// <summary>
        /// Re-entry guard that is true while the elledorSelectedValues setter reassigns itself from
        /// the invalid-values list. It stops that inner call from falling back a second time and
        /// recursing.
        /// </summary>
        private bool elledorSelectedValuesLoop;
        /// <summary>
        /// Maximum number of selections.
        /// -1 = Ignore 
        /// -0 = No Selections allowed 
        /// -anything else the maximum number allowed
        /// </summary>
        private int _elledorSelectedMax = -1;
        /// <summary>
        /// Minimum number of selections.
        /// </summary>
        private int _elledorSelectedMin;
        /// <summary>
        ///  Validation Maximum selected error message
        /// </summary>
        private string _elledorErrorMaxSelected = string.Empty;
        /// <summary>
        ///  Validation Minimum selected error message
        /// </summary>
        private string _elledorErrorMinSelected = string.Empty;
        /// <summary>
        /// Source color field. Containing (int) Argb color or (string) KnownColor enumerated text
        /// </summary>
        private string _elledorColorForgroundMember = string.Empty;
        /// <summary>
        /// Source color field. Containing (int) Argb color or (string) KnownColor enumerated text
        /// </summary>
        private string _elledorColorBackgroundMember = string.Empty;
        /// <summary>
        /// The Control to align the Error Provider Icon to. If nothing is set then use this control.
        /// </summary>
        private Control _elledorErrPrvdrIconAlignmentControl = new Control();
        /// <summary>
        /// The alignment of the error icon in relation to the control 
        /// </summary>
        private ErrorIconAlignment _elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleRight;
        /// <summary>
        /// The padding added to the error icon when displaying it next to the control.
        /// </summary>
        private int _elledorErrPrvdrIconPadding = 2;
        /// <summary>
        /// Cached copies of DisplayMember, ValueMember and the two color member names. Each is
        /// filled only once the bound DataTable is known to contain that column. Empty means either
        /// not yet checked or not usable, and each public setter clears its own cache.
        /// </summary>
        private string _elledorSafeDisplayMember = string.Empty;
        private string _elledorSafeValueMember = string.Empty;
        private string _elledorSafeColorForgroundMember = string.Empty;
        private string _elledorSafeColorBackgroundMember = string.Empty;
        /// <summary>
        /// Nesting depth of programmatic loads, read through elledorIsLoading, where any value
        /// above zero counts as loading.
        /// </summary>
        private int _elledorIsLoading;
        #endregion

        /// <summary>
        /// Create a new instance of the class
        /// </summary>
        public ElledorComboBox()
        {
            // Creates the container and the error provider and wires the DrawItem,
            // SelectedIndexChanged and TextChanged handlers. This must run before any property
            // that touches errorProvider1.
            InitializeComponent();
            
        }

        #region Elledor Properties 
        
        /// <summary>
        /// Get/Set the name of the Elledor model the control is using
        /// </summary>
        [Category("IControl"), Description("Data Access Model Name.")]
        public string elledorModel
        {
            get { return _elledorModel; }
            set { _elledorModel = value; }
        }
        
        /// <summary>
        /// Get/Set the name of the table in the SI Model the control is using
        /// </summary>
        [Category("IControl"), Description("Data Access Model.Table Name.")]
        public string elledorTableName
        {
            get { return _elledorTableName; }
            set { _elledorTableName = value; }
        }
        
        /// <summary>
        /// Get/Set the name of the input field on the SI Table
        /// </summary>
        [Category("IControl"), Description("Data Access Model.Table.Field Name.")]
        public string elledorTableFieldName
        {
            get { return _elledorTableFieldName; }
            set { _elledorTableFieldName = value; }
        }

        /// <summary>
        /// True: Will set IsDirty to false on setting elledorSelectedValues
        /// </summary>
        [Category("IControl"), Description("True: Will set IsDirty to false on setting.")]
        public bool elledorAutoCleanDirty
        {
            get { return _elledorAutoCleanDirty; }
            set { _elledorAutoCleanDirty = value; }
        }

        /// <summary>
        /// Flag indicatig the field has been changed.
        /// </summary>
        [Category("IControl"), Description("Flag indicating the contents have changed.")]
        public bool elledorIsDirty
        {
            get
            {
                return _elledorIsDirty;
            }
            set
            {
                // Clearing always takes effect. Setting true is dropped while a programmatic load
                // runs, so bindings and value assignments never leave the control dirty through
                // this property. The elledorSelectedValues setter writes the field directly when
                // it must flag dirty during its own load.
                if (value == false)
                {
                    _elledorIsDirty = value;
                }
                else
                {
                    if (!this.elledorIsLoading)
                    {
                        _elledorIsDirty = value;
                    }
                }
            }
        }
        
        /// <summary>
        /// Flag indicatig the field has been flagged as read only.
        /// </summary>
        [Category("IControl"), Description("Data is for viewing only.")]
        public bool elledorReadOnly
        {
            get
            {
                return _elledorReadOnly;
            }
            set
            {
                _elledorReadOnly = value;
            }
        }

        /// <summary>
        /// Get/Set the title of the accociated contants (defaults to TableName)
        /// </summary>
        [Category("IControl"), Description("Title of contents.")]
        public string elledorTitle
        {
            get
            {
                // An empty title falls back to elledorTableName, so with no title and the table
                // name "Orders" the getter returns "Orders".
                if (_elledorTitle.Length > 0)
                {
                    return _elledorTitle;
                }
                else
                {
                    return elledorTableName;
                }

            }
            set { _elledorTitle = value; }
        }

        /// <summary>
        /// Flag indicating if validation is to be performed.
        /// </summary>
        [Category("IControl"), Description("Perform validation.")]
        public bool elledorValidateActive
        {
            get
            {
                // Read-only always wins: the getter reports false while elledorReadOnly is true,
                // whatever was stored. The stored flag is reported again once read-only is
                // cleared.
                if (!_elledorReadOnly)
                {
                    return _elledorValidateActive;
                }
                else
                {
                    return false;
                }
            }
            set { _elledorValidateActive = value; }
        }

        /// <summary>
        /// Error message to be displayed upon validation error.
        /// </summary>
        [Category("IControl"), Description("Validation error message.")]
        public string elledorValidateErrorMsg
        {
            get
            {
                return _elledorValidateErrorMsg;
            }
            set
            {
                _elledorValidateErrorMsg = value;
                // In the designer only the string is stored; no icon is shown and no event is
                // raised.
                if (!ThisDesignMode)
                {
                    // A non-empty message shows the icon. The empty string instead clears every
                    // error on this provider through elledorErrPrvdrClear.
                    if (_elledorValidateErrorMsg.Length > 0)
                    {
                        //Show error provider icon
                        errorProvider1.SetIconAlignment(elledorErrPrvdrIconAlignmentControl, this.elledorErrPrvdrIconAlignment);
                        // Alignment and padding are reapplied before each SetError call, so
                        // changes made to those properties after an error was shown take effect
                        // with the next message.
                        errorProvider1.SetIconPadding(elledorErrPrvdrIconAlignmentControl, this.elledorErrPrvdrIconPadding);
                        errorProvider1.SetError(elledorErrPrvdrIconAlignmentControl, _elledorValidateErrorMsg);
                        //Send Validation Event
                        if (this.elledorValidationError != null)
                        {
                            // Subscribers receive an elledorControlError carrying the same message
                            // as the EventArgs argument, with this combo box as the sender.
                            elledorControlError vErr = new elledorControlError();
                            vErr.ErrorMsg = value;
                            this.elledorValidationError(this, vErr);
                        }
                    }
                    else
                    {
                        //Clear the error provider icon.
                        this.elledorErrPrvdrClear();
                    }
                }
            }
        }

        /// <summary>
        /// Clear the contents of the control
        /// </summary>
        public void elledorClear()
        {
            // Assigning the empty string also removes the error icon when running outside the
            // designer.
            this.elledorValidateErrorMsg = string.Empty;
            this.elledorSelectedItemsClear();
            // Order matters here. Clearing the selection raises SelectedIndexChanged, which marks
            // the control dirty when no load is in progress, so the dirty field is reset last and
            // written directly.
            this._elledorIsDirty = false;
        }

        /// <summary>
        /// Control Unique Identifier used to associate a control with a particular record in a grid 
        /// </summary>
        [Category("IControl"), Description("Control Guid.")]
        public Guid elledorGuid
        {
            get
            {
                return _elledorGuid;
            }
            set
            {
                _elledorGuid = value;
            }
        }
        #endregion

        #region IControlDataSource Members

        /// <summary>
        /// Get/Set the Data source of items for the ComboBox (can NOT be a strongly typed Data Set)
        /// </summary>
        [Category("IControlDataSource"), Description("DataTable Source.")]
        public System.Data.DataTable DataSource
        {
            get
            {
                // base.DataSource is cast directly. A non-DataTable source such as a list makes
                // this getter throw InvalidCastException, which IsValidDataSource catches and
                // treats as no source.
                return (System.Data.DataTable)base.DataSource;
            }
            set
            {
                // The base assignment rebinds the items and may change the selection. The loading
                // guard keeps the change handlers from marking the control dirty during that
                // rebinding.
                this.elledorIsLoading = true;
                base.DataSource = value;
                this.elledorIsLoading = false;
                // A new table invalidates the cached display and value column names, so they are
                // cleared before SetDrawMethod re-checks them. The cached color column names keep
                // their earlier values.
                _elledorSafeDisplayMember = string.Empty;
                _elledorSafeValueMember = string.Empty;
                SetDrawMethod();
            }
        }

        /// <summary>
        /// Array of current invalid values 
        /// </summary>
        [Category("IControlDataSource"), Description("Values that can't be selected; if DataSource expects ValueMembers; if Strings expects the item strings.")]
        public string[] elledorInValidValues
        {
            get
            {
                // ToArray returns a new array, so changing the returned array does not change the
                // stored list.
                return _elledorInValidValues.ToArray();
            }
            set
            {
                // Replaces the whole list rather than adding to it.
                _elledorInValidValues = CommonMethods.elledorStringArrayToListString(value);
            }
        }

        /// <summary>
        /// Get/Set the DataSource field name to use as the Item Display value
        /// </summary>
        [Category("IControlDataSource"), Description("DataSource Display Field Name.")]
        public string DisplayMember
        {
            get
            {
                return base.DisplayMember;
            }
            set
            {
                // SetDrawMethod runs before the cache below is cleared, so it still sees any
                // display column cached earlier. The next read of elledorSafeDisplayMember
                // re-checks the new name against the table.
                base.DisplayMember = value;
                SetDrawMethod();

                //Reset the safe display member
                _elledorSafeDisplayMember = string.Empty;
            }
        }

        /// <summary>
        /// Get/Set the DataSource field name to use as the Item Value value
        /// </summary>
        [Category("IControlDataSource"), Description("DataSource Value Field Name.")]
        public string ValueMember
        {
            get
            {
                return base.ValueMember;
            }
            set
            {
                // SetDrawMethod does not read the value column, so clearing this cache before or
                // after it does not change the chosen draw mode.
                base.ValueMember = value;
                //Reset the safe value member
                _elledorSafeValueMember = string.Empty;
                SetDrawMethod();
            }
        }
        #endregion

        #region IControlSelect Members

        /// <summary>
        /// Number of currently selected items
        /// </summary>
        /// <returns>number of selected items</returns>
        public int elledorSelectedItemsCount()
        {
            // The getter returns at most one value, so this count is 0 or 1 at run time and always
            // 0 in the designer.
            if (!ThisDesignMode)
            {
                return this.elledorSelectedValues.Length;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Clear the list of currently selected items
        /// </summary>
        public void elledorSelectedItemsClear()
        {
            // Deselects by index. When an item was selected this raises SelectedIndexChanged, so
            // callers either run inside a load or reset the dirty flag afterwards.
            this.SelectedIndex = -1;
        }
        /// <summary>
        /// Get/Set the Selected Items   
        /// </summary>
        [Category("IControlSelect"), Description("Selected item values; if DataSource expects ValueMembers; if Strings expects item strings.")]
        public string[] elledorSelectedValues
        {
            get
            {
                // The result is either an empty array or a single value. That value is the trimmed
                // text for unbound items, or the value-column string of the matched row when
                // bound.
                List<string> _vValues = new List<string>();

                if (!ThisDesignMode)
                {
                    // With no usable DataTable, the trimmed Text is the value unless it is empty
                    // or appears in the invalid list.
                    if (!IsValidDataSource()) 
                    {
                        //No DataSource, working with the item strings.
                        if ((!String.IsNullOrEmpty(this.Text)) && (!InValidValue(this.Text)))
                        {
                            _vValues.Add(this.Text);
                        }
                    }
                    else
                    {
                        //There is a DataSource, working with the valuemembers.
                        if (this.elledorSafeValueMember.Length > 0)
                        {
                            // In DropDownList the selected index is used directly as a row index
                            // into DataSource.Rows. This relies on the items mapping one-to-one,
                            // in order, onto the table's rows.
                            if (this.DropDownStyle == ComboBoxStyle.DropDownList)
                            {
                                //Items.Cont can be 0 when a DataSource is added at design time.
                                if (this.SelectedIndex >= 0)
                                {
                                    // For example, with SelectedIndex 2 and row 2's value column
                                    // holding "B7", the getter returns ["B7"]. If "B7" is in the
                                    // invalid list, it returns an empty array instead.
                                    if (!InValidValue(CommonMethods.ReadString(DataSource.Rows[this.SelectedIndex][this.elledorSafeValueMember])))
                                    {
                                        _vValues.Add(CommonMethods.ReadString(DataSource.Rows[this.SelectedIndex][this.elledorSafeValueMember]));
                                    }
                                }
                            }
                            else
                            {
                                // Editable styles match the typed text against the display column.
                                // The first row whose display string compares equal to the trimmed
                                // Text supplies its value, and only rows below Items.Count are
                                // checked.
                                if (this.elledorSafeDisplayMember.Length > 0)
                                {
                                    for (int i = 0; i < this.Items.Count; i++)
                                    {
                                        string _vDisplayValue = CommonMethods.ReadString(DataSource.Rows[i][this.elledorSafeDisplayMember]);

                                        // A row with matching display text but an invalid value is
                                        // skipped and the search continues, so a later row with
                                        // the same text can still match.
                                        if ((_vDisplayValue.CompareTo(this.Text) == 0) && (!InValidValue(CommonMethods.ReadString(DataSource.Rows[i][this.elledorSafeValueMember]))))
                                        {
                                            _vValues.Add(CommonMethods.ReadString(DataSource.Rows[i][this.elledorSafeValueMember]));
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return _vValues.ToArray();
            }
            set
            {
                if (!ThisDesignMode)
                {
                    // Records outcomes that must flag the control dirty even though the whole
                    // assignment runs under the loading guard.
                    bool _vSetIsDirty = false;
                    // Raises the load depth so the change handlers triggered below do not mark the
                    // control dirty. The decrement after the outer catch lowers it again, so it
                    // runs even when an exception is swallowed.
                    this.elledorIsLoading = true;
                    try
                    {
                        // Always starts from no selection, so an empty array or a value that
                        // matches nothing leaves the control deselected.
                        this.elledorSelectedItemsClear();
                        // Only value[0] is used and any further entries are ignored. A null array
                        // throws here and is swallowed by the outer catch.
                        if (value.Length > 0)
                        {
                            // An empty first string skips the lookup but still reaches the
                            // invalid-values fallback below.
                            if (value[0].Length > 0)
                            {
                                try
                                {
                                    if (this.DropDownStyle == ComboBoxStyle.DropDownList)
                                    {
                                        // A maximum of 0 means no selection is allowed. Requesting
                                        // one therefore leaves nothing selected and flags the
                                        // control dirty instead.
                                        if (this.elledorSelectedMax == 0)
                                        {
                                            _vSetIsDirty = true;
                                        }
                                        else
                                        {
                                            // An empty item list cannot hold the requested value,
                                            // so the control is flagged dirty.
                                            if (Items.Count > 0)
                                            {

                                                if (IsValidDataSource ())
                                                {
                                                    if (this.elledorSafeValueMember.Length > 0)
                                                    {
                                                        // Selects the first row whose value column, read as
                                                        // a string, compares equal to value[0]. If no row
                                                        // matches, the index stays at -1.
                                                        for (int i = 0; i < this.DataSource.Rows.Count; i++)
                                                        {
                                                            string _vDisplayValue = CommonMethods.ReadString(this.DataSource.Rows[i][this.elledorSafeValueMember]);

                                                            if (_vDisplayValue.CompareTo(value[0]) == 0)
                                                            {
                                                                this.SelectedIndex = i;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    for (int i = 0; i < Items.Count; i++)
                                                    {
                                                        // Unbound lists may hold any objects. Only items
                                                        // whose runtime type is exactly string are compared,
                                                        // and all other items are skipped.
                                                        if (Items[i].GetType().ToString().CompareTo("System.String") == 0)
                                                        {
                                                            string _vItem = (string)Items[i];
                                                            if (_vItem.CompareTo(value[0]) == 0)
                                                            {
                                                                this.SelectedIndex = i;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                _vSetIsDirty = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (Items.Count > 0)
                                        {
                                            if (IsValidDataSource())
                                            {
                                                if (this.elledorSafeValueMember.Length > 0)
                                                {
                                                    try
                                                    {
                                                        // SelectedValue lets the base control find the item
                                                        // through ValueMember. If nothing matches, the index
                                                        // stays negative and the value is written into the
                                                        // box as free text. Exceptions from this lookup are
                                                        // ignored and leave whatever state was reached.
                                                        this.SelectedValue = value[0];
                                                        if (this.SelectedIndex < 0)
                                                        {
                                                            this.Text = value[0];
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else
                                                {
                                                    // Without a usable value column, the value is
                                                    // written straight into the text.
                                                    this.Text = value[0];
                                                }
                                            }
                                            else
                                            {
                                                // Only the first item's type is checked. If it is
                                                // not a string, neither a selection nor text is set.
                                                // If it is a string, every item is cast to string,
                                                // and a later non-string item makes the cast throw,
                                                // which the catch below turns into a dirty flag.
                                                if (Items[0].GetType().ToString().CompareTo("System.String") == 0)
                                                {
                                                    bool _vIsSet = false;
                                                    for (int i = 0; i < Items.Count; i++)
                                                    {
                                                        string _vItem = (string)Items[i];
                                                        if (_vItem.CompareTo(value[0]) == 0)
                                                        {
                                                            this.SelectedIndex = i;
                                                            _vIsSet = true;
                                                            break;
                                                        }
                                                    }
                                                    // With no exact item match, the value is kept as
                                                    // free text with nothing selected.
                                                    if (!_vIsSet)
                                                    {
                                                        this.SelectedIndex = -1;
                                                        this.Text = value[0];
                                                    }
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // An empty editable list just receives the value as
                                            // its text.
                                            this.Text = value[0];
                                        }
                                    }
                                }
                                catch
                                {
                                    // Any failure during the lookup marks the control dirty
                                    // instead of propagating the exception.
                                    _vSetIsDirty = true;
                                }
                            }
                            // When nothing ended up selected and an invalid-values list exists,
                            // the setter assigns that list to itself, which selects its first
                            // entry if such an item exists. For example, with the invalid list
                            // ["0"], assigning ["X"] with no "X" item selects the "0" item. The
                            // inner call applies its own dirty handling, and the flag stops it
                            // from falling back again.
                            if (!this.elledorSelectedValuesLoop)
                            {
                                this.elledorSelectedValuesLoop = true;
                                try
                                {
                                    if (this.SelectedIndex < 0)
                                    {
                                        if (this.elledorInValidValues.Length > 0)
                                        {
                                            elledorSelectedValues = this.elledorInValidValues;
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                this.elledorSelectedValuesLoop = false;
                            }
                        }
                        // The field is written directly because the property ignores true while
                        // the load depth is above zero, which it is at this point.
                        if (_vSetIsDirty)
                        {
                            this._elledorIsDirty = true;
                        }
                        else
                        {
                            // With auto-clean on, an assignment that did not fail resets the dirty
                            // flag. Without auto-clean, the flag keeps its earlier value.
                            if (this.elledorAutoCleanDirty)
                            {
                                this.elledorIsDirty = false;
                            }
                        }
                    }
                    catch
                    {
                    }
                    // Pairs with the increment at the start of the setter and runs after the outer
                    // catch, so the depth is restored even when an exception was swallowed.
                    this.elledorIsLoading = false;
                }
            }
        }

        /// <summary>
        /// Maximum number of selected items.
        /// </summary>
        [Category("IControlSelect"), Description("Maximum number of selected items.")]
        public int elledorSelectedMax
        {
            get
            {
                return _elledorSelectedMax;
            }
            set
            {
                // Anything below -1 is clamped to -1, the "ignore" setting, so -5 stores -1. Zero
                // and positive counts are kept as given.
                if (value < -1)
                {
                    _elledorSelectedMax = -1;
                }
                else
                {
                    _elledorSelectedMax = value;
                }
            }
        }


        /// <summary>
        /// Minimum number of selected items.
        /// </summary>
        [Category("IControlSelect"), Description("Minimum number of selected items.")]
        public int elledorSelectedMin
        {
            get
            {
                return _elledorSelectedMin;
            }
            set
            {
                // Negative minimums are stored as 0, so -3 stores 0.
                if (value < 0)
                {
                    _elledorSelectedMin = 0;
                }
                else
                {
                    _elledorSelectedMin = value;
                }
            }
        }


        /// <summary>
        /// Maximum selected validation error string.
        /// </summary>
        [Category("IControlSelect"), Description("Maximum selected validation error string.")]
        public string elledorErrorMaxSelected
        {
            get
            {
                return _elledorErrorMaxSelected;
            }
            set
            {
                _elledorErrorMaxSelected = value;
            }
        }


        /// <summary>
        /// Minimum selected validation error string.
        /// </summary>
        [Category("IControlSelect"), Description("Minimum selected validation error string.")]
        public string elledorErrorMinSelected
        {
            get
            {
                return _elledorErrorMinSelected;
            }
            set
            {
                _elledorErrorMinSelected = value;
            }
        }

        /// <summary>
        /// Source color field. Containing (int) Argb color or (string) KnownColor enumerated text
        /// </summary>
        [Category("IControlSelect"), Description("field used as the Color Forground source. Containing (int) Argb color or (string)KnownColor enumerated text")]
        public string elledorColorForgroundMember
        {
            get
            {
                return _elledorColorForgroundMember;
            }
            set
            {
                // Clears the cached column name before SetDrawMethod runs, so the draw mode is
                // chosen after re-checking the new name against the bound table.
                _elledorColorForgroundMember = value;
                _elledorSafeColorForgroundMember = string.Empty;
                SetDrawMethod();
            }
        }

        /// <summary>
        /// Source color field. Containing (int) Argb color or (string) KnownColor enumerated text
        /// </summary>
        [Category("IControlSelect"), Description("field used as the Color Background source. Containing (int) Argb color or (string)KnownColor enumerated text")]
        public string elledorColorBackgroundMember
        {
            get
            {
                return _elledorColorBackgroundMember;
            }
            set
            {
                // Same order as the foreground member: clear the cache, then re-choose the draw
                // mode from the new name.
                _elledorColorBackgroundMember = value;
                _elledorSafeColorBackgroundMember = string.Empty;
                SetDrawMethod();
            }
        }


        #endregion

        #region IControlErrorProvider Members
        
        /// <summary>
        /// Clear the Error Provider Error Icon.
        /// </summary>
        public void elledorErrPrvdrClear()
        {
            //Clear the error provider icon.
            errorProvider1.Clear();
        }

         /// <summary>
        /// The Control to align the Error Provider Icon to. If nothing is set then use this control.
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event Icon Alignment Control.")]
        public Control elledorErrPrvdrIconAlignmentControl
        {
            get
            {
                // Returns this combo box when no control is set or when the set control has an
                // empty Name. The default field is a new unnamed Control, so the icon sits next to
                // this combo box until a named control is assigned.
                if (_elledorErrPrvdrIconAlignmentControl == null)
                {
                    return this;
                }
                else
                {
                    if (_elledorErrPrvdrIconAlignmentControl.Name.Length > 0)
                    {
                        return _elledorErrPrvdrIconAlignmentControl;
                    }
                    else
                    {
                        return this;
                    }
                }
            }
            set
            {
                // Null is accepted here, and the getter then falls back to this combo box.
                _elledorErrPrvdrIconAlignmentControl = value;
            }
        }
        
        /// <summary>
        /// The alignment of the error icon in relation to the control 
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event Icon Alignment.")]
        public ErrorIconAlignment elledorErrPrvdrIconAlignment
        {
            get
            {
                return _elledorErrPrvdrIconAlignment;
            }
            set
            {
                _elledorErrPrvdrIconAlignment = value;
            }
        }
        
        /// <summary>
        /// The padding added to the error icon when displaying it next to the control.
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event Icon Padding.")]
        public int elledorErrPrvdrIconPadding
        {
            get
            {
                return _elledorErrPrvdrIconPadding;
            }
            set
            {
                _elledorErrPrvdrIconPadding = value;
            }
        }
        
        /// <summary>
        /// The flash style for the error provider icon.
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event Icon Blink Style.")]
        public ErrorBlinkStyle elledorErrPrvdrBlinkStyle
        {
            get
            {
                // The blink style, blink rate and icon are forwarded straight to errorProvider1,
                // and nothing is stored in this class.
                return errorProvider1.BlinkStyle;
            }
            set
            {
                errorProvider1.BlinkStyle = value;
            }
        }

        /// <summary>
        /// The blink rate(in milliseconds) for the error provider icon.
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event Icon Blink Rate.")]
        public int elledorErrPrvdrBlinkRate
        {
            get
            {
                return errorProvider1.BlinkRate;
            }
            set
            {
                errorProvider1.BlinkRate = value;
            }
        }
        
        /// <summary>
        /// The error provider icon.
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event Icon.")]
        public System.Drawing.Icon elledorErrPrvdrIcon
        {
            get
            {
                return errorProvider1.Icon;
            }
            set
            {
                errorProvider1.Icon = value;
            }
        }
        
        /// <summary>
        /// Event sent upon a validation error.
        /// </summary>
        [Category("IControlErrorProvider"), Description("Error event.")]
        public event EventHandler elledorValidationError;

        #endregion

        #region Windows Events and methods

        private bool ThisDesignMode
        {
            get
            {
                // DesignMode only becomes true once the control is sited in a designer, so during
                // construction this reads false even in the designer.
                return base.DesignMode;
            }
        }

        private bool elledorIsLoading
        {
            get
            {
                // Any positive depth counts as loading.
                if (_elledorIsLoading == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set
            {
                // True nests one level deeper, while false undoes one level but never goes below
                // zero. For example, true, true, false leaves depth 1, which is still loading, and
                // a second false reaches 0.
                if (value)
                {
                    _elledorIsLoading++;
                }
                else
                {
                    if (_elledorIsLoading > 0)
                    {
                        _elledorIsLoading--;
                    }
                }
            }
        }

        private string elledorSafeDisplayMember
        {
            get
            {
                try
                {
                    // Fills the cache lazily: only outside the designer, only while the cache is
                    // empty, and only when the bound table's Columns.Contains finds the name. A
                    // name that fails the check is tested again on every read. Exceptions from the
                    // check are ignored and leave the cache empty.
                    if ((!this.ThisDesignMode)&&(this._elledorSafeDisplayMember == string.Empty))
                    {
                        if (this.DisplayMember != string.Empty)
                        {
                            if (this.IsValidDataSource())
                            {
                                if (this.DataSource.Columns.Contains(this.DisplayMember))
                                {
                                    this._elledorSafeDisplayMember = this.DisplayMember;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                return _elledorSafeDisplayMember;
            }
        }

        private string elledorSafeValueMember
        {
            get
            {
                try
                {
                    // Same lazy check as the display column cache, applied to ValueMember.
                    if ((!this.ThisDesignMode) && (this._elledorSafeValueMember == string.Empty))
                    {
                        if (this.ValueMember != string.Empty)
                        {
                            if (this.IsValidDataSource())
                            {
                                if (this.DataSource.Columns.Contains(this.ValueMember))
                                {
                                    this._elledorSafeValueMember = this.ValueMember;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                return _elledorSafeValueMember;
            }
        }


        private string elledorSafeColorForgroundMember
        {
            get
            {
                try
                {
                    // Same lazy check, applied to the foreground color member name.
                    if ((!this.ThisDesignMode) && (this._elledorSafeColorForgroundMember == string.Empty))
                    {
                        if (this.elledorColorForgroundMember != string.Empty)
                        {
                            if (this.IsValidDataSource())
                            {
                                if (this.DataSource.Columns.Contains(this.elledorColorForgroundMember))
                                {
                                    this._elledorSafeColorForgroundMember = this.elledorColorForgroundMember;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                return this._elledorSafeColorForgroundMember;
            }
        }

        private string elledorSafeColorBackgroundMember
        {
            get
            {
                try
                {
                    // Same lazy check, applied to the background color member name.
                    if ((!this.ThisDesignMode) && (this._elledorSafeColorBackgroundMember == string.Empty))
                    {
                        if (this.elledorColorBackgroundMember != string.Empty)
                        {
                            if (this.IsValidDataSource())
                            {
                                if (this.DataSource.Columns.Contains(this.elledorColorBackgroundMember))
                                {
                                    this._elledorSafeColorBackgroundMember = this.elledorColorBackgroundMember;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                return this._elledorSafeColorBackgroundMember;
            }
        }


        /// <summary>
        /// Scans the invalid list in order and stops at the first entry whose culture-sensitive
        /// CompareTo with the name returns 0. An empty list always gives false.
        /// </summary>
        private bool InValidValue(string name)
        {
            //Look for name match.
            bool _vInValidValue = false;
            foreach (string _vValue in this._elledorInValidValues)
            {
                if (_vValue.CompareTo(name) == 0)
                {
                    _vInValidValue = true;
                    break;
                }
            }
            return _vInValidValue;
        }

        /// <summary>
        /// Text property returning the trimmed text.
        /// </summary>
        public new string Text
        {
            get
            {
                // Reads trim leading and trailing whitespace, while writes store the value as
                // given, so setting " a " reads back as "a". Matching in elledorSelectedValues and
                // the length check in OnKeyPress both use the trimmed form.
                return base.Text.Trim();
            }
            set
            {
                base.Text = value;
            }
        }
       
        #endregion
        #region IControlText Members

        /// <summary>
        /// Flag to allow null entry.
        /// </summary>
        [Category("IControlText"), Description("Allow a null entry")]
        public bool elledorIsNullable
        {
            get
            {
                // The IControlText settings in this region are kept as plain stored values with no
                // side effects on setting.
                return _elledorIsNullable;
            }
            set
            {
                _elledorIsNullable = value;
            }
        }

        /// <summary>
        /// Minimum for validation expressed in data type.
        /// </summary>
        [Category("IControlText"), Description("gets or set the minimum value")]
        public string elledorTextMinimum
        {
            get
            {
                return _elledorTextMinimum;
            }
            set
            {
                _elledorTextMinimum = value;
            }
        }

        /// <summary>
        /// Maximum for validation expressed in data type.
        /// </summary>
        [Category("IControlText"), Description("gets or set the maximum value")]
        public string elledorTextMaximum
        {
            get
            {
                return _elledorTextMaximum;
            }
            set
            {
                _elledorTextMaximum = value;
            }
        }

        /// <summary>
        /// Content type of validation.
        /// </summary>
        [Category("IControlText"), Description("Specifies the datatype filter to apply")]
        public App.Common.Validate.ContentValidationType elledorTextContentType
        {
            get
            {
                return _elledorTextContentType;
            }
            set
            {
                _elledorTextContentType = value;
            }
        }
        /// <summary>
        /// Regular expression for custom validation.
        /// </summary>
        [Category("IControlText"), Description("Regular Expression for custom valudation")]
        public string elledorTextRegularExpression
        {
            get
            {
                return _elledorTextRegularExpression;
            }
            set
            {
                _elledorTextRegularExpression = value;
            }
        }
        /// <summary>
        /// Error message for regular expression validation.
        /// </summary>
        [Category("IControlText"), Description("Error message for regular expression validation")]
        public string elledorErrorTextValidationMsg
        {
            get
            {
                return _elledorErrorTextValidationMsg;
            }
            set
            {
                _elledorErrorTextValidationMsg = value;
            }
        }


        #endregion

        private void ElledorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Outside a load, any index change, from the user or from code, marks the control
            // dirty. During a load the handler returns early.
            if (!ThisDesignMode)
            {
                if (this.elledorIsLoading)
                {
                    return;
                }
                this.elledorIsDirty = true;
            }
        }

        private void ElledorComboBox_TextChanged(object sender, EventArgs e)
        {
            // Same rule for text edits: outside a load, each text change, including every typed
            // character, marks the control dirty.
            if (!this.ThisDesignMode)
            {
                if (!this.elledorIsLoading)
                {
                    this.elledorIsDirty = true;
                }
            }
        }


        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Counts only the text that will survive the keypress, since selected characters are
            // about to be replaced. For example, MaxLength 5 with text "abcde" and "cd" selected
            // gives 3, so typing is allowed.
            int _vSelectionLength = (this.SelectedText == null) ? 0 : this.SelectedText.Length;
            int _vTextLength = (this.Text == null) ? 0 : (this.Text.Length - _vSelectionLength);

            // MaxLength 0 means no limit in this check. At or over the limit, every character
            // except backspace, '.', carriage return, '$' and tab is marked handled and so
            // discarded.
            if ((this.MaxLength > 0) && (_vTextLength >= this.MaxLength))
            {
                //Have we filled it? Cancel everything but backspaces.
                switch (e.KeyChar)
                {
                    // The listed keys exit the switch with Handled unchanged. The base OnKeyPress
                    // is called only in the below-limit branch.
                    case '\u0008':
                        {
                            break;
                        }
                    case '.':
                        {
                            break;
                        }
                    case '\r':
                        {
                            break;
                        }
                    case '$':
                        {
                            break;
                        }
                    case '\t':
                        {
                            break;
                        }
                    default:
                        {
                            e.Handled = true;
                            return;
                        }
                }
            }
            else
            {
                // Below the limit the keypress goes through the base class, which raises KeyPress
                // for subscribers.
                base.OnKeyPress(e);
            }
        }

        #region non Interface Methods
        #region Validation Methods and Properties

        /// <summary>
        /// Last stored value for CommboBox validation.
        /// </summary>
        private string elledorLastText
        {
            get
            {
                return _elledorLastText;
            }
            set
            {
                _elledorLastText = value;
            }
        }

        /// <summary>
        /// Last selected index.
        /// </summary>
        private int elledorLastIndex
        {
            get
            {
                return _elledorLastIndex;
            }
            set
            {
                _elledorLastIndex = value;
            }
        }



        #region validation variable.
        /// <summary>
        /// Holds the last value the user has selected.
        /// </summary>
        private string _elledorLastText = string.Empty;
        /// <summary>
        /// Hold the last index the user has selected.
        /// </summary>
        private int _elledorLastIndex = -1;
        #endregion
        #endregion
        #region Validation Methods and Properties

        /// <summary>
        /// Flag to allow null entry.
        /// </summary>
        private bool _elledorIsNullable = true;

        /// <summary>
        /// Minimum for validation expressed in data type.
        /// </summary>
        private string _elledorTextMinimum = string.Empty;

        /// <summary>
        /// Maximum for validation expressed in data type.
        /// </summary>
        private string _elledorTextMaximum = string.Empty;

        /// <summary>
        /// Regular Expression
        /// </summary>
        private string _elledorTextRegularExpression = string.Empty;


        /// <summary>
        /// Content Type of Validation
        /// </summary>
        private App.Common.Validate.ContentValidationType _elledorTextContentType;

        /// <summary>
        /// Error message for regular expression validation
        /// </summary>
        private string _elledorErrorTextValidationMsg = string.Empty;

        #endregion

        #region private methods
        /// <summary>
        /// Determine if the current DataSource is valid.
        /// </summary>
        /// <returns>True or False</returns>
        private bool IsValidDataSource()
        {
            // Valid means a DataTable with at least one column. A null source, a table with no
            // columns, or a non-DataTable source (whose cast in DataSource throws) all give false.
            bool _vIsValidDataSource = false;
            try
            {
                if (this.DataSource != null)
                {
                    if (this.DataSource.Columns.Count > 0)
                    {
                        _vIsValidDataSource = true;
                    }
                }
            }
            catch
            {
            }
            return _vIsValidDataSource;
        }


        /// <summary>
        /// Draw an Item in the ElledorComboBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ElledorComboBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Any exception is swallowed and the item is left unpainted. Examples include an index
            // of -1, a non-string unbound item, or an empty display column name.
            try
            {
                Brush _vBrushBackGround;
                Brush _vBrushForeground;
                string _vText = string.Empty;
                // When bound, each brush color comes from WindowsMethods.SafeColorMember, which
                // receives the table, the item index, the cached color column and the event's own
                // color. The text comes from the display column of row e.Index.
                if (this.IsValidDataSource() )
                {
                    //Is there a valid data source?
                    _vBrushBackGround = new System.Drawing.SolidBrush(WindowsMethods.SafeColorMember(this.DataSource, e.Index, this.elledorSafeColorBackgroundMember, e.BackColor));
                    _vBrushForeground = new System.Drawing.SolidBrush(WindowsMethods.SafeColorMember(this.DataSource, e.Index, this.elledorSafeColorForgroundMember, e.ForeColor));
                    _vText = CommonMethods.ReadString(this.DataSource.Rows[e.Index][this.elledorSafeDisplayMember]);
                }
                else
                {
                    //No valid datasource defaults to the input colors and the item (a string).
                    _vBrushBackGround = new System.Drawing.SolidBrush(e.BackColor);
                    _vBrushForeground = new System.Drawing.SolidBrush(e.ForeColor);
                    // When unbound, the event's colors are used and the item itself is cast to
                    // string.
                    _vText = (string)this.Items[e.Index];
                }

                // Fills the whole item bounds and then draws the text inside them; no focus
                // rectangle is drawn.
                e.Graphics.FillRectangle(_vBrushBackGround, e.Bounds);
                e.Graphics.DrawString(_vText, e.Font, _vBrushForeground, e.Bounds);
            }
            catch
            { 
            }

        }

        private void SetDrawMethod()
        {
            // Owner drawing is chosen only when there is a valid table, a cached display column
            // and at least one cached color column. Every other combination uses Normal, so plain
            // lists never reach the DrawItem handler. Reading the safe properties here also fills
            // their caches.
            if (this.IsValidDataSource()) 
            {
                if (this.elledorSafeDisplayMember.Length > 0)
                {
                    if ((this.elledorSafeColorBackgroundMember.Length > 0) || (this.elledorSafeColorForgroundMember.Length > 0))
                    {
                        //There is a valid DataSource, display member and a color source.
                        DrawMode = DrawMode.OwnerDrawVariable;
                    }
                    else
                    {
                        DrawMode = DrawMode.Normal;
                    }
                }
                else
                {
                    DrawMode = DrawMode.Normal;
                }
            }
            else
            {
                DrawMode = DrawMode.Normal;
            }
        }

        
        /// <summary>
        /// Get the value of the ELLEDOR Drop Down Style
        /// </summary>
        public Enum_ComboBoxStyle ElledorDropDownStyle
        {
            get
            {
                Enum_ComboBoxStyle _ret = Enum_ComboBoxStyle.Simple;
                // Maps the WinForms style onto Enum_ComboBoxStyle, with Simple and any other value
                // mapping to Simple.
                switch (this.DropDownStyle)
                {
                    case ComboBoxStyle.DropDown:
                        {
                            _ret = Enum_ComboBoxStyle.DropDown;
                            break;
                        }
                    case ComboBoxStyle.DropDownList:
                        {
                            _ret = Enum_ComboBoxStyle.DropDownList;
                            break;
                        }
                    default:
                        {
                            _ret = Enum_ComboBoxStyle.Simple;
                            break;
                        }
                }
                return _ret;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container, and through it the error provider, is released only when disposing is
            // true. The base call always runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Registers the handlers that drive owner-drawn painting and dirty tracking, and creates
        /// the error provider inside the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            this.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ElledorComboBox_DrawItem);
            this.SelectedIndexChanged += new System.EventHandler(this.ElledorComboBox_SelectedIndexChanged);
            this.TextChanged += new System.EventHandler(this.ElledorComboBox_TextChanged);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
           
        }

        /// <summary>
        /// Explicit IControlText implementation that forwards to the ComboBox's own MaxLength,
        /// which OnKeyPress also reads.
        /// </summary>
        int IControlText.MaxLength
        {
            get
            {
                return MaxLength;
            }
            set
            {
                MaxLength = value;
            }
        }

        #endregion
        #endregion
    }
}
