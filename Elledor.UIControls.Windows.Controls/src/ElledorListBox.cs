using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace Elledor.UIControls.Windows.Controls
{
    /// <summary>
    /// <para>ELLEDOR ListBox Control.</para>
    /// </summary>
    /// <remarks>
    /// <para>ELLEDOR ListBox Control.</para>
    /// </remarks>
    public class ElledorListBox : System.Windows.Forms.ListBox, IControlListBox, IControlDataSource, IControlSelect, IControlErrorProvider, IControl
    {
        /// <summary>
        /// <para>Public Constructor.</para>
        /// </summary>
        public ElledorListBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region IControl - Properties
        /// <summary>
        /// <para>Data Access Model Name.</para>
        /// </summary>
        /// <remarks>
        /// <para>Data Access Model Name.</para>
        /// </remarks>
        /// <example>
        /// <code>String myVar myInput.elledorModel = "DataModel";</code>
        /// </example>
        [Description("Data Access Model Name."), Category("IControl")]
        public String elledorModel
        {
            get { return _elledorModel; }
            set { _elledorModel = value; }
        }
        private String _elledorModel = string.Empty;
        /// <summary>
        /// <para>Data Access Model Table Name (grouping name).</para>
        /// </summary>
        /// <remarks>
        /// <para>Data Access Model Table Name (grouping name) e.g. ld_DailyOutput, o_Orders. (lower data, ordering)</para>
        /// <para>Used along with the elledorModel to identify and group data input controls".</para>
        /// </remarks>
        /// <example>
        /// <code>String myVar myInput.elledorTableName = "Orders";</code>
        /// </example>
        [Description("Data Access Model.Table Name."), Category("IControl")]
        public String elledorTableName
        {
            get { return _elledorTableName; }
            set
            {
                _elledorTableName = value;

            }
        }
        private String _elledorTableName = string.Empty;
        /// <summary>
        /// <para>Data Access Model Table.Field Name.</para>
        /// </summary>
        /// <remarks>
        /// <para>Data Access Model Table.Field Name e.g. ld_DailyOutput.ShoreLeaveCheck, o_Orders.ShipDate.</para>
        /// <para>This identifies this control as holding the data input for the indentified Model.Table.Field.</para>
        /// </remarks>
        /// <example>
        /// <code>String myVar myInput.elledorTableFieldName = "ShipDate";</code>
        /// </example>
        [Description("Data Access Model.Table.Field Name."), Category("IControl")]
        public String elledorTableFieldName
        {
            get { return _elledorTableFieldName; }
            set
            {
                _elledorTableFieldName = value;
            }
        }
        private String _elledorTableFieldName = string.Empty;
        /// <summary>
        /// <para>True: Will set IsDirty to false on setting value.</para>
        /// </summary>
        /// <remarks>
        /// <para>True: Will set IsDirty to false on setting.</para>
        /// </remarks>
        /// <example>
        /// <code>Boolean myVar myControl.elledorAutoCleanDirty = True;</code>
        /// </example>
        [Description("True: Will set IsDirty to false on setting."), Category("IControl")]
        public bool elledorAutoCleanDirty
        {
            get { return _elledorAutoCleanDirty; }
            set
            {
                _elledorAutoCleanDirty = value;
            }
        }
        private bool _elledorAutoCleanDirty = false;
        /// <summary>
        /// <para>Flag indicating the value has changed.</para>
        /// </summary>
        /// <remarks>
        /// <para>Indicates that the value of the control has changed.</para>
        /// <para>Used in applications to determine when to save.</para>
        /// </remarks>
        /// <example>
        /// <code>If (xyzControl.elledorIsDirty = True)</code>
        /// </example>
        [Description("Flag indicating the contents have changed."), Category("IControl")]
        public bool elledorIsDirty
        {
            get { return _elledorIsDirty; }
            set
            {
                // Clearing the dirty flag is always allowed. Setting it is ignored while loading,
                // so selections made from code never mark the input as changed.
                if (value == false)
                {
                    _elledorIsDirty = value;
                    return;
                }
                if (elledorIsLoading == false)
                    _elledorIsDirty = value;

            }
        }
        private bool _elledorIsDirty = false;
        /// <summary>
        /// <para>Control defined as read only.</para>
        /// </summary>
        /// <remarks>
        /// <para>Used by the Model to determine that this is a read only data input control.</para>
        /// </remarks>
        /// <example>
        /// <code>myInput.elledorReadOnly = True</code>
        /// </example>
        [Description("Data is for viewing only."), Category("IControl")]
        public bool elledorReadOnly
        {
            get { return _elledorReadOnly; }
            set { _elledorReadOnly = value; }
        }
        private bool _elledorReadOnly = false;
        /// <summary>
        /// <para>Title of contents; If not set will be Data Access Model.Table Name.</para>
        /// </summary>
        /// <remarks>
        /// <para>Title of contents; returns Data Access Model.Table Name string if not set by user..</para>
        /// </remarks>
        /// <example>
        /// <code>String myVar = myControl.elledorTitle</code>
        /// </example>
        [Description("Title of contents."), Category("IControl")]
        public String elledorTitle
        {
            get
            {
                // An empty title falls back to the table name, which may itself be empty.
                if (this._elledorTitle.Length > 0)
                    return this._elledorTitle;
                return elledorTableName;
            }
            set
            {
                _elledorTitle = value;
            }
        }
        private String _elledorTitle = string.Empty;
        /// <summary>
        /// <para>True to perform validation.</para>
        /// </summary>
        /// <remarks>
        /// <para>Can be used to temporarily cease validation.</para>
        /// </remarks>
        /// <example>
        /// <code>myControl.elledorValidateActive = True;</code>
        /// </example>
        [Description("Perform validation."), Category("IControl")]
        public bool elledorValidateActive
        {
            // A read-only control never validates, whatever the stored setting is.
            get { if (elledorReadOnly) return false; return _elledorValidateActive; }
            set { _elledorValidateActive = value; }
        }
        private bool _elledorValidateActive = true;
        /// <summary>
        /// <para>Get the Control Error provider error message; Set the Control Error provider error message.</para>
        /// </summary>
        /// <remarks>
        /// <para>Set control Error provider error message.</para>
        /// </remarks>
        /// <example>
        /// <code>myControl.elledorValidateErrorMsg = "ERROR MESSAGE"</code>
        /// </example>
        [Description("Validation error message."), Category("IControl")]
        public String elledorValidateErrorMsg
        {
            get
            {
                return _elledorValidateErrorMsg;
            }
            set
            {
                _elledorValidateErrorMsg = value;

                // do not do this while in design mode
                if (ThisDesignMode)
                    return;

                // A non-empty message places and shows the icon, then raises
                // elledorValidationError with the text. An empty message clears every error on the
                // provider, not only this control's.
                if (_elledorValidateErrorMsg.Length > 0)
                {
                    errorProvider1.SetIconAlignment(elledorErrPrvdrIconAlignmentControl, elledorErrPrvdrIconAlignment);
                    errorProvider1.SetIconPadding(elledorErrPrvdrIconAlignmentControl, elledorErrPrvdrIconPadding);
                    errorProvider1.SetError(elledorErrPrvdrIconAlignmentControl, _elledorValidateErrorMsg);
                    if (elledorValidationError != null)
                    {
                        elledorControlError error = new elledorControlError();
                        error.ErrorMsg = value;
                        elledorValidationError(this, error);
                    }
                }
                else
                    elledorErrPrvdrClear();

            }
        }
        private String _elledorValidateErrorMsg = string.Empty;
        /// <summary>
        /// <para>Clear the visible input.</para>
        /// </summary>
        /// <remarks>
        /// <para>Clears all selected items.</para>
        /// <para>Is called when user clicks clear button.</para>
        /// </remarks>
        /// <example>
        /// <code>mListBox.elledorClear()</code>
        /// </example>
        public void elledorClear()
        {
            // The order matters here. The error is cleared first. The last index is reset so the
            // next pick counts as a change. The selection is cleared, which may raise
            // SelectedIndexChanged and set dirty. Only then is dirty forced back to false.
            elledorValidateErrorMsg = string.Empty;
            elledorLastSelectedItem = -1;
            elledorSelectedItemsClear();
            _elledorIsDirty = false;
        }

        /// <summary>
        /// <para>Control Guid.</para>
        /// </summary>
        /// <remarks>
        /// <para>Used by the default model designer (AddTable*ListBox*) to relate the control to the model.table.field.</para>
        /// </remarks>
        /// <example>
        /// <code>Guid myVar myInput.elledorGuid = new GUID();</code>
        /// </example>
        [Description("Control Guid."), Category("IControl")]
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
        private Guid _elledorGuid = new Guid();
        #endregion // IControl - Properties

        #region IControlDataSource - Properties and Methods
        /// <summary>
        /// <para>DataTable Source.</para>
        /// </summary>
        /// <remarks>
        /// <para>Source of the display and value member fields.</para>
        /// <para>The user with the selected item FIELD values if DisplayMember and/or ValueMember are set.
        /// If the DisplayMember and ValueMember are not set and the DataSource is not set, the selected
        /// item string is indicated and set by the selected value property</para>
        /// <para>Only a string can be set.</para>
        /// </remarks>
        /// <example>
        /// <code>dataGrid.DataSource = myTable;</code>
        /// </example>
        [Description("DataTable Source."), Category("IControlDataSource")]
        new public System.Data.DataTable DataSource
        {
            get
            {
                return (System.Data.DataTable)base.DataSource;
            }
            set
            {
                // Rebinding the list raises SelectedIndexChanged. The loading count keeps those
                // events from setting the dirty flag.
                elledorIsLoading = true;
                base.DataSource = value;
                elledorIsLoading = false;
                _elledorSafeValueMember = string.Empty;
                _elledorSafeDisplayMember = string.Empty;
                SetDrawMethod();
            }
        }

        /// <summary>
        /// <para>Values that can't be selected; if DataSource expects ValueMembers; if Strings expects the item strings.</para>
        /// </summary>
        /// <remarks>
        /// <para>Use to prevent specified values from being input.</para>
        /// </remarks>
        /// <example>
        /// <code>String[] myVar;</code>
        /// <code>return elledorInValidValues;</code>
        /// </example>
        [Description("Values that can't be selected; if DataSource expects ValueMembers; if Strings expects the item strings."), Category("IControlDataSource")]
        public String[] elledorInValidValues
        {
            get
            {
                // Callers get a new array, so changing it does not change the block list.
                return _elledorInValidValues.ToArray();
            }
            set
            {
                _elledorInValidValues = CommonMethods.elledorStringArrayToListString(value);
            }
        }
        List<String> _elledorInValidValues = new List<String>();
        /// <summary>
        /// <para>DataSource Display Field Name.</para>
        /// </summary>
        /// <remarks>
        /// <para>This is the display value for a given item (normally a column in the DataSource .
        /// If DisplayMember is not set and DataSource is set, first field not FKs in the DataSource will be used for the display strings.</para>
        /// </remarks>
        /// <example>
        /// <code>myInput.DisplayMember = "CustomerId"</code>
        /// </example>
        [Description("DataSource Display Field Name."), Category("IControlDataSource")]
        new public String DisplayMember
        {
            get
            {
                return base.DisplayMember;
            }
            set
            {
                base.DisplayMember = value;
                SetDrawMethod();
                // Resets the cached display column, so the next read checks the new name against
                // the table's columns.
                _elledorSafeDisplayMember = string.Empty;
            }
        }
        /// <summary>
        /// <para>DataSource Value Field Name.</para>
        /// </summary>
        /// <remarks>
        /// <para>This is the value field name in the DataSource table.
        /// If ValueMember is not set and DataSource is not set, then the strings input will be sent to elledorSelectedValue.</para>
        /// </remarks>
        /// <example>
        /// <code>myInput.ValueMember = "CustomerRecordNo"</code>
        /// </example>
        [Description("DataSource Value Field Name."), Category("IControlDataSource")]
        new public String ValueMember
        {
            get
            {
                return base.ValueMember;
            }
            set
            {
                base.ValueMember = value;
                // Resets the cached value column, so the next read checks the new name against the
                // table's columns.
                _elledorSafeValueMember = string.Empty;
                SetDrawMethod();
            }
        }
        #endregion // IControlDataSource Properties

        #region IControlSelect - Properties and Methods
        /// <summary>
        /// <para>Count the number of items selected.</para>
        /// </summary>
        /// <remarks>
        /// <para>Returns the number of selected items.</para>
        /// </remarks>
        /// <example>
        /// <code>myCount = mList.elledorSelectedItemsCount();</code>
        /// </example>
        public int elledorSelectedItemsCount()
        {
            if (ThisDesignMode)
                return 0;

            // Counts the reported values, so selected items that are blocked or not strings are
            // left out of the count.
            return elledorSelectedValues.Length;
        }
        /// <summary>
        /// <para>Clear the selected items list.</para>
        /// </summary>
        /// <remarks>
        /// <para>No items selected.</para>
        /// </remarks>
        /// <example>
        /// <code>String myVar mList.elledorSelectedItemsClear();</code>
        /// </example>
        public void elledorSelectedItemsClear()
        {
            SelectedItems.Clear();
        }
        /// <summary>
        /// <para>Selected item values; if DataSource expects ValueMembers; if Strings expects the item strings.</para>
        /// </summary>
        /// <remarks>
        /// <para>If DataSource holds the data resource, the elledorSelectedValue will be the ValueMember column from the DataTable.</para>
        /// <para>If the Strings entries hold the data the elledorSelectedValue will be the specific value in the Strings collection.
        /// If the DisplayMember is not set and/or the ValueMember is not set and a DataSource table is not set the Strings
        /// are the data input resources.</para>
        /// </remarks>
        /// <example>
        /// <code>String[] myVar;</code>
        /// <code>  FromOneName = mList.elledorSelectedValue;</code>
        /// </example>
        [Description("Selected item values; if DataSource expects ValueMembers; if Strings expects the item strings."), Category("IControlSelect")]
        public String[] elledorSelectedValues
        {
            get
            {
                List<String> values = new List<String>();
                if (ThisDesignMode)
                    return values.ToArray();

                // valid data source
                if (IsValidDataSource())
                {
                    // Without a usable value column, a bound list reports no selected values at
                    // all.
                    if (elledorSafeValueMember.Length > 0)
                        if (SelectedItems.Count > 0)
                        {
                            foreach (Object item in SelectedItems)
                            {
                                DataRowView row = (DataRowView)item;
                                // make sure it is not an InValidValue
                                if (!InValidValue(CommonMethods.ReadString(row[elledorSafeValueMember])))
                                    values.Add(CommonMethods.ReadString(row[elledorSafeValueMember]));
                            }

                        }
                        else { }
                    else { }
                }
                else
                {
                    if (SelectedItems.Count > 0)
                    {
                        foreach (Object item in SelectedItems)
                        {
                            // Only string items are reported. Items of any other type are skipped.
                            if (item.GetType().ToString().CompareTo("System.String") == 0)
                            {
                                String itemString = (String)item;
                                // make sure it is not an InValidValue
                                if (!InValidValue(itemString))
                                    values.Add(itemString);
                            }
                        }
                    }
                }
                return values.ToArray();
            }
            set
            {
                if (ThisDesignMode)
                    return;

                bool tooMany = false;

                // The whole set runs as loading, so each SetSelected call below leaves the dirty
                // flag alone. The flag's final state is decided after the loop.
                elledorIsLoading = true;
                try
                {
                    // you either set has dirty or you care clear dirty
                    elledorSelectedItemsClear();
                    foreach (String item in value)
                        try
                        {
                            // A cap of -1 or 0 lets every value through here. With a cap of 2 and
                            // three matching values, the third value is not selected and tooMany
                            // is set.
                            if ((elledorSelectedMax <= 0) || (SelectedItems.Count < elledorSelectedMax))
                            {
                                if (!IsValidDataSource())
                                {
                                    for (int i = 0; i < Items.Count; i++)
                                        if (Items[i].GetType().ToString().CompareTo("System.String") == 0)
                                        {
                                            String itemString = (String)Items[i];
                                            // Only the first item whose string compares equal
                                            // (String.CompareTo, culture-aware) is selected for
                                            // each value.
                                            if (itemString.CompareTo(item) == 0)
                                            {
                                                SetSelected(i, true);
                                                break;
                                            }
                                        }
                                }
                                else if (elledorSafeValueMember.Length > 0)
                                {
                                    for (int r = 0; r < DataSource.Rows.Count; r++)
                                        if (CommonMethods.ReadString(DataSource.Rows[r][elledorSafeValueMember]).CompareTo(item) == 0)
                                        {
                                            SetSelected(r, true);
                                            break;
                                        }
                                }
                                else { }
                            }
                            else
                                tooMany = true;
                        }
                        catch
                        {
                            tooMany = true;
                        }

                    // Going over the cap writes the field directly. This bypasses the loading
                    // check on elledorIsDirty, so the input is marked changed even while loading.
                    if (tooMany)
                    {
                        //error condition
                        _elledorIsDirty = true;
                    }
                    else
                        if (elledorAutoCleanDirty)
                            elledorIsDirty = false;
                }
                catch
                {
                }
                elledorIsLoading = false;
            }
        }
        /// <summary>
        /// <para>All possible item values; if DataSource expects ValueMembers; if Strings expects the item strings.</para>
        /// </summary>
        /// <remarks>
        /// <para>If the DisplayMember and ValueMember are set and the DataSource set,
        /// the elledorAllValues will be composed of the ValueMember field strings else the
        /// the displayed string items.</para>
        /// </remarks>
        /// <example>
        /// <code>String[] myVar;</code>
        /// <code>FromTwoName = mList.elledorAllValues;</code>
        /// </example>
        public String[] elledorAllValues
        {
            get
            {
                List<String> values = new List<String>();
                if (ThisDesignMode)
                    return values.ToArray();

                // valid data source
                if (IsValidDataSource())
                {
                    // Blocked values are also left out of the full list, so its length can be
                    // smaller than Items.Count.
                    if (elledorSafeValueMember.Length > 0 && Items.Count > 0)
                        foreach (Object item in Items)
                        {
                            DataRowView row = (DataRowView)item;
                            // make sure it is not an InValidValue
                            if (!InValidValue(CommonMethods.ReadString(row[elledorSafeValueMember])))
                                values.Add(CommonMethods.ReadString(row[elledorSafeValueMember]));
                        }
                    else { }
                }
                else
                {
                    if (Items.Count > 0)
                        foreach (Object item in Items)
                            if (item.GetType().ToString().CompareTo("System.String") == 0)
                            {
                                String itemString = (String)item;
                                // make sure it is not an InValidValue
                                if (!InValidValue(itemString))
                                    values.Add(itemString);
                            }
                }
                return values.ToArray();
            }
        }
        /// <summary>
        /// <para>Maximum number of selected items.</para>
        /// </summary>
        /// <remarks>
        /// <para> Greater than or equal to 0: maximum number of selected items; &lt; 0: no limit.</para>
        /// </remarks>
        /// <example>
        /// <code>myList.elledorSelectedMax = -1 // No upper limit.</code>
        /// </example>
        [Description("Maximum number of selected items."), Category("IControlSelect")]
        public int elledorSelectedMax
        {
            get { return _elledorSelectedMax; }
            set
            {
                // must be greater than -2;
                if (value >= -1)
                {
                    _elledorSelectedMax = value;
                    // must be sufficient internal selection indicator to handle values
                    if (_elledorSelectedMax == 0)
                    {
                        base.SelectionMode = SelectionMode.None;
                        return;
                    }
                    if (_elledorSelectedMax == 1)
                    {
                        base.SelectionMode = SelectionMode.One;
                        return;
                    }
                    return;
                }
                _elledorSelectedMax = -1;
            }
        }
        private int _elledorSelectedMax = -1;
        /// <summary>
        /// <para>Minimum number of selected items.</para>
        /// </summary>
        /// <remarks>
        /// <para>Greater than or equal to 0; 0 is no minimum; based on currently set count.
        /// Set elledorIsDirty = false after making selection.</para>
        /// </remarks>
        /// <example>
        /// <code>myList.elledorSelectedMin = 0 // No minimum.</code>
        /// </example>
        [Description("Minimum number of selected items."), Category("IControlSelect")]
        public int elledorSelectedMin
        {
            get { return _elledorSelectedMin; }
            set
            {
                // must be greater than -1;
                if (value >= 0)
                {
                    _elledorSelectedMin = value;
                    // must be sufficient internal selection indicator to handle values
                    if (_elledorSelectedMin > 1 && (SelectionMode == SelectionMode.None || SelectionMode == SelectionMode.One))
                    {
                        base.SelectionMode = SelectionMode.MultiSimple;
                        return;
                    }
                    return;
                }
                _elledorSelectedMin = 0;
            }
        }
        private int _elledorSelectedMin = 0;
        /// <summary>
        /// <para>Maximum selected validation error string.</para>
        /// </summary>
        /// <remarks>
        /// <para>Used when validation fails due to exceeding the maximum selected items limit.</para>
        /// </remarks>
        /// <example>
        /// <code>String myVar mList.elledorErrorMaxSelected;</code>
        /// </example>
        [Description("Maximum selected validation error string."), Category("IControlSelect")]
        public String elledorErrorMaxSelected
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
        private String _elledorErrorMaxSelected = string.Empty;
        /// <summary>
        /// <para>Minimum selected validation error string.</para>
        /// </summary>
        /// <remarks>
        /// <para>Used when validation fails due to insufficient selected items.</para>
        /// </remarks>
        /// <example>
        /// <code>String myVar mList.elledorErrorMinSelected;</code>
        /// </example>
        [Description("Minimum selected validation error string."), Category("IControlSelect")]
        public String elledorErrorMinSelected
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
        private String _elledorErrorMinSelected = string.Empty;
        /// <summary>
        /// <para>field used as the Color Forground source. Containing (int) Argb color or (string)KnownColor enumerated text.</para>
        /// </summary>
        /// <remarks>
        /// <para>Built in winForms controls and datatable columns do not support Color data types
        /// so this Control allows color to be streamed in a table row in one of two formats,
        /// a 32bit Argb value or a string containing the KnownColor enately. When the field
        /// name is identified from which to extract the color (e.g. "ForeColor") this control
        /// will read it and set the datarow color to the colors contained.</para>
        /// </remarks>
        /// <example>
        /// <code>foreColorMember = "TimeOnColor";</code>
        /// </example>
        [Description("field used as the Color Forground source. Containing (int) Argb color or (string)KnownColor enumerated text"), Category("IControlSelect")]
        public String elledorColorForgroundMember
        {
            get
            {
                return _elledorColorForgroundMember;
            }
            set
            {
                _elledorColorForgroundMember = value;
                // Resets the cached foreground color column, so it is checked again against the
                // table on the next draw.
                _elledorSafeColorForgroundMember = string.Empty;
                SetDrawMethod();
            }
        }
        private String _elledorColorForgroundMember = string.Empty;
        /// <summary>
        /// <para>field used as the Color Background source. Containing (int) Argb color or (string)KnownColor enumerated text.</para>
        /// </summary>
        /// <remarks>
        /// <para>Built in winForms controls and datatable columns do not support Color data types
        /// so this Control allows color to be streamed in a table row in one of two formats,
        /// a 32bit Argb value or a string containing the KnownColor enately. When the field
        /// name is identified from which to extract the color (e.g. "BackColor") this control
        /// will read it and set the datarow color to the colors contained.</para>
        /// </remarks>
        /// <example>
        /// <code>backColorMember = "FlagOnColor";</code>
        /// </example>
        [Description("field used as the Color Background source. Containing (int) Argb color or (string)KnownColor enumerated text"), Category("IControlSelect")]
        public String elledorColorBackgroundMember
        {
            get
            {
                return _elledorColorBackgroundMember;
            }
            set
            {
                _elledorColorBackgroundMember = value;
                // Resets the cached background color column, so it is checked again against the
                // table on the next draw.
                _elledorSafeColorBackgroundMember = string.Empty;
                SetDrawMethod();
            }
        }
        private String _elledorColorBackgroundMember = string.Empty;
        #endregion // IControlSelect Properties and Methods

        #region IControlErrorProvider - Properties and Methods
        /// <summary>
        /// Clear the contents of the Control Error provider.
        /// </summary>
        /// <remarks>
        /// <para>Clear error message.</para>
        /// </remarks>
        /// <example>
        /// <code>myControl.elledorErrPrvdrClear()</code>
        /// </example>
        public void elledorErrPrvdrClear()
        {
            errorProvider1.Clear();
        }
        /// <summary>
        /// <para>Control to attach and display the error Icon on..</para>
        /// </summary>
        /// <remarks>
        /// <para>This is the Control to which Icon will display the error on.
        /// If not set, the control itself is defaulted.</para>
        /// </remarks>
        /// <example>
        /// <code>myControl.elledorErrPrvdrIconAlignmentControl = textBox1</code>
        /// </example>
        [Description("Error event Icon Alignment Control."), Category("IControlErrorProvider")]
        public System.Windows.Forms.Control elledorErrPrvdrIconAlignmentControl
        {
            get
            {
                // Falls back to this control when no control is given or the given control has an
                // empty Name. The default field holds an unnamed Control, so until a named control
                // is assigned, the icon goes on this list box.
                if ((_elledorErrPrvdrIconAlignmentControl == null) || (_elledorErrPrvdrIconAlignmentControl.Name.Length <= 0))
                    return this;
                else
                    return _elledorErrPrvdrIconAlignmentControl;
            }
            set
            {
                _elledorErrPrvdrIconAlignmentControl = value;
            }
        }
        private System.Windows.Forms.Control _elledorErrPrvdrIconAlignmentControl = new System.Windows.Forms.Control();
        /// <summary>
        /// <para>Control to which the error Icon will be displayed on.</para>
        /// </summary>
        /// <remarks>
        /// <para>This is the Control to which Icon will display the error on, Default is this control after
        /// elledorControlValidateErrorMsg is set. If elledorErrPrvdrIconAlignmentControl is defined, then this is
        /// the control which the Icon will be displayed on).</para>
        /// </remarks>
        /// <example>
        /// <code>myControl.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleRight;</code>
        /// </example>
        [Description("Error event Icon Alignment."), Category("IControlErrorProvider")]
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
        private ErrorIconAlignment _elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleRight;
        /// <summary>
        /// <para>Number of pixels to add to the error bounds.</para>
        /// </summary>
        /// <remarks>
        /// <para>Number of pixels to add to the error bounds.</para>
        /// </remarks>
        /// <example>
        /// <code>myControl.elledorErrPrvdrIconPadding = 2;</code>
        /// </example>
        [Description("Error event Icon Padding."), Category("IControlErrorProvider")]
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
        private int _elledorErrPrvdrIconPadding = 2;
        /// <summary>
        /// <para>Error event Icon Blink Style.</para>
        /// </summary>
        /// <remarks>
        /// <para>How to have the icon blink when an error occures on the control.</para>
        /// </remarks>
        /// <example>
        /// <code>myControl.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;</code>
        /// </example>
        [Description("Error event Icon Blink Style."), Category("IControlErrorProvider")]
        public ErrorBlinkStyle elledorErrPrvdrBlinkStyle
        {
            get
            {
                return this.errorProvider1.BlinkStyle;
            }
            set
            {
                this.errorProvider1.BlinkStyle = value;
            }
        }
        /// <summary>
        /// <para>Error event Icon Blink Rate.</para>
        /// </summary>
        /// <remarks>
        /// <para>Milliseconds between blinks.</para>
        /// </remarks>
        /// <example>
        /// <code>myControl.elledorErrPrvdrBlinkRate = 500;</code>
        /// </example>
        [Description("Error event Icon Blink Rate."), Category("IControlErrorProvider")]
        public int elledorErrPrvdrBlinkRate
        {
            get
            {
                return this.errorProvider1.BlinkRate;
            }
            set
            {
                this.errorProvider1.BlinkRate = value;
            }
        }
        /// <summary>
        /// <para>Error event Icon.</para>
        /// </summary>
        /// <remarks>
        /// <para>Error event Icon.</para>
        /// </remarks>
        /// <example>
        /// <code>myControl.elledorErrPrvdrIcon.ToBitmap = SomeBitmap;</code>
        /// </example>
        [Description("Error event Icon."), Category("IControlErrorProvider")]
        public Icon elledorErrPrvdrIcon
        {
            get
            {
                return this.errorProvider1.Icon;
            }
            set
            {
                this.errorProvider1.Icon = value;
            }
        }
        /// <summary>
        /// <para>Validation error event.</para>
        /// </summary>
        /// <remarks>
        /// <para>Raised when validation error occurs. </para>
        /// </remarks>
        /// <example>
        /// <code>myControl.elledorValidationError += new EventHandler(ValidationErrorHandler);</code>
        /// </example>
        [Description("Error event."), Category("IControlErrorProvider")]
        public event EventHandler elledorValidationError;
        #endregion // IControlErrorProvider - Properties and Methods

        #region Private Utility Methods
        /// <summary>
        /// Convienence property for the design mode, which is "readonly" and cannot be changed by someone using the object
        /// as a client. Use this in your property setters and in any functions where the objects functionaliy is implemented,
        /// such as in the constructor.
        /// </summary>
        private bool ThisDesignMode
        {
            // Goes through the Component DesignMode flag, which is true only while hosted in a
            // designer.
            get { return this.DesignMode; }
        }

        private int elledorLastSelectedItem
        {
            get { return _elledorLastSelectedItem; }
            set { _elledorLastSelectedItem = value; }
        }
        private int _elledorLastSelectedItem = -1;

        /// <summary>
        /// <para>Processing an initialization of control or resource so do not process any value changes.</para>
        /// </summary>
        /// <remarks>
        /// <para>Processing an initialization of control or resource so do not process any value changes.</para>
        /// </remarks>
        /// <example>
        /// <code>// processing an initialization of control or resource</code>
        /// </example>
        private bool elledorIsLoading
        {
            get { if (_elledorIsLoading == 0) return false; else return true; }
            // Loading is a nesting counter rather than a flag. Each true adds one and each false
            // takes one away, never going below zero. Two nested true sets followed by one false
            // leave the count at 1, so the control still reads as loading.
            set { if (value == true) _elledorIsLoading++; else { if (_elledorIsLoading > 0) _elledorIsLoading--; } }
        }
        private int _elledorIsLoading = 0;

        /// <summary>
        /// Same rule as the value column: a cached name only once it matches a column of the bound
        /// table, otherwise empty.
        /// </summary>
        private String elledorSafeDisplayMember
        {
            get
            {
                try
                {
                    if (!ThisDesignMode)
                        if (_elledorSafeDisplayMember == string.Empty)
                            if (DisplayMember != string.Empty)
                                if (IsValidDataSource())
                                    if (DataSource.Columns.Contains(DisplayMember))
                                        _elledorSafeDisplayMember = DisplayMember;
                }
                catch
                {
                }
                return _elledorSafeDisplayMember;
            }
        }

        private String _elledorSafeDisplayMember = string.Empty;

        /// <summary>
        /// Returns a value column name only once it names a column of the bound table. The result
        /// is cached after the first match. The name stays empty in design mode, when no name is
        /// set, when no table is bound, or when the lookup throws.
        /// </summary>
        private String elledorSafeValueMember
        {
            get
            {
                try
                {
                    if (!ThisDesignMode)
                        if (_elledorSafeValueMember == string.Empty)
                            if (ValueMember != string.Empty)
                                if (IsValidDataSource())
                                    if (DataSource.Columns.Contains(ValueMember))
                                        _elledorSafeValueMember = ValueMember;
                }
                catch
                {

                }
                return _elledorSafeValueMember;
            }
        }
        private String _elledorSafeValueMember = string.Empty;

        /// <summary>
        /// Same rule for the foreground color column. An empty name makes drawing fall back to the
        /// event's colour.
        /// </summary>
        private String elledorSafeColorForgroundMember
        {
            get
            {
                try
                {
                    if (!ThisDesignMode)
                        if (_elledorSafeColorForgroundMember == string.Empty)
                            if (elledorColorForgroundMember != string.Empty)
                                if (IsValidDataSource())
                                    if (DataSource.Columns.Contains(elledorColorForgroundMember))
                                        _elledorSafeColorForgroundMember = elledorColorForgroundMember;
                }
                catch
                {
                }
                return _elledorSafeColorForgroundMember;
            }
        }

        private String _elledorSafeColorForgroundMember = string.Empty;

        /// <summary>
        /// Same rule for the background color column. An empty name makes drawing fall back to the
        /// event's colour.
        /// </summary>
        private String elledorSafeColorBackgroundMember
        {
            get
            {
                try
                {
                    if (!ThisDesignMode)
                        if (_elledorSafeColorBackgroundMember == string.Empty)
                            if (elledorColorBackgroundMember != string.Empty)
                                if (IsValidDataSource())
                                    if (DataSource.Columns.Contains(elledorColorBackgroundMember))
                                        _elledorSafeColorBackgroundMember = elledorColorBackgroundMember;
                }
                catch
                {

                }
                return _elledorSafeColorBackgroundMember;
            }
        }

        private String _elledorSafeColorBackgroundMember = string.Empty;

        /// <summary>
        /// An exact CompareTo match against any blocked value refuses the value. An empty block
        /// list refuses nothing.
        /// </summary>
        private bool InValidValue(String value)
        {
            bool invalid = false;
            foreach (String inValid in _elledorInValidValues)
                if (inValid.CompareTo(value) == 0)
                {
                    invalid = true;
                    break;
                }
            return invalid;
        }

        /// <summary>
        /// <para>Selection Mode.</para>
        /// </summary>
        /// <remarks>
        /// <para>An item may be selected by a user or by code access methods.
        /// This sets which mode are allowed.</para>
        /// </remarks>
        /// <example>
        /// <code>myListBox.SelectionMode = SelectionMode.MultiSimple;</code>
        /// </example>
        new public System.Windows.Forms.SelectionMode SelectionMode
        {
            get
            {
                return base.SelectionMode;
            }
            set
            {
                // Choosing the mode keeps the cap consistent with it: None gives a cap of 0 and
                // One gives a cap of 1. Moving to a multi mode from a cap of 0 removes the limit
                // (-1). Any other cap is kept as it is.
                base.SelectionMode = value;
                // change the max accordingly
                if (base.SelectionMode == SelectionMode.None)
                {
                    elledorSelectedMax = 0;
                    return;
                }
                if (base.SelectionMode == SelectionMode.One)
                {
                    elledorSelectedMax = 1;
                    return;
                }
                if (elledorSelectedMax == 0)
                    elledorSelectedMax = -1;
            }
        }

        /// <summary>
        /// <para>Response to selection.</para>
        /// </summary>
        /// <remarks>
        /// <para>Response to selection by user or code</para>
        /// </remarks>
        /// <example>
        /// <code>none</code>
        /// </example>
        private void ElledorListBox_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // no sets processed in design mode
            if (ThisDesignMode)
                return;

            // ignore when setting from code
            if (elledorIsLoading)
                return;

            // no selection
            if (SelectedItem == null)
            {
                elledorLastSelectedItem = -1;
                elledorIsDirty = true;
                return;
            }

            if (!IsValidDataSource())
            {
                if (SelectedItem.GetType().ToString().CompareTo("System.String") == 0)
                {
                    String itemValue = (String)SelectedItem;
                    // make sure it is not an InValidValue
                    if ((!InValidValue(itemValue)) && (_elledorSelectedMax != 0))
                    {
                        // In single-select mode, re-selecting the same index does not mark the
                        // input dirty again. Only a change of index does.
                        if ((elledorLastSelectedItem != this.SelectedIndex) || (SelectionMode != System.Windows.Forms.SelectionMode.One))
                        {
                            // prevent repeat processing, just in case
                            elledorLastSelectedItem = this.SelectedIndex;

                            elledorIsDirty = true;
                            return;
                        }
                    }
                    // not valid selection
                    else
                    {
                        // Undoing a refused selection raises SelectedIndexChanged again. The
                        // loading count makes that nested call return at once.
                        elledorIsLoading = true;
                        try
                        {
                            // cannot unselect
                            if ((SelectionMode == System.Windows.Forms.SelectionMode.MultiSimple) || (SelectionMode == System.Windows.Forms.SelectionMode.MultiExtended))
                            {
                                // error -- need to unselect selection
                                if (SelectedItems.Count > 0)
                                    SetSelected(SelectedIndex, false);
                                else
                                    elledorSelectedItemsClear();
                            }
                            else
                                elledorSelectedItemsClear();
                        }
                        catch
                        {
                        }
                        elledorIsLoading = false;
                        return;
                    }
                }
            }
            else
            {
                // valid data source but no member specified
                if (elledorSafeValueMember.Length <= 0)
                    // unsupported condition
                    return;

                DataRowView row = (DataRowView)SelectedItem;
                // make sure it is not an InValidValue
                if ((!InValidValue(CommonMethods.ReadString(row[elledorSafeValueMember]))) && (_elledorSelectedMax != 0))
                {
                    if ((elledorLastSelectedItem != this.SelectedIndex) || (SelectionMode != System.Windows.Forms.SelectionMode.One))
                    {
                        // prevent repeat processing, just in case
                        elledorLastSelectedItem = this.SelectedIndex;

                        elledorIsDirty = true;
                        return;
                    }
                }
                // not valid selection
                else
                {
                    elledorIsLoading = true;
                    try
                    {
                        // cannot unselect
                        if ((SelectionMode == System.Windows.Forms.SelectionMode.MultiSimple) || (SelectionMode == System.Windows.Forms.SelectionMode.MultiExtended))
                        {
                            // error -- need to unselect selection
                            if (SelectedItems.Count > 0)
                                SetSelected(SelectedIndex, false);
                            else
                                elledorSelectedItemsClear();
                        }
                        else
                            elledorSelectedItemsClear();
                    }
                    catch
                    {
                    }
                    elledorIsLoading = false;
                }
            }
        }


        private bool IsValidDataSource()
        {
            bool valid = false;
            try
            {
                // A bound table counts only if it is non-null and has at least one column. Any
                // exception while checking counts as not bound.
                if ((DataSource != null) && (DataSource.Columns.Count > 0))
                    valid = true;
            }
            catch
            {
            }
            return valid;
        }

        private void ElledorListBox_DrawItem(Object sender, DrawItemEventArgs e)
        {
            try
            {
                Brush backgroundBrush;
                Brush foregroundBrush;
                String stringToDisplay = string.Empty;

                if (IsValidDataSource())
                {
                    // The selected row is drawn in caption colours, ignoring any per-row colours.
                    if (this.SelectedIndex == e.Index)
                    {
                        backgroundBrush = new SolidBrush(Color.FromKnownColor(KnownColor.ActiveCaption));
                        foregroundBrush = new SolidBrush(Color.FromKnownColor(KnownColor.ActiveCaptionText));
                    }
                    else
                    {
                        // Other rows take their colours from the row's colour columns, falling
                        // back to the event's back and fore colours.
                        backgroundBrush = new SolidBrush(WindowsMethods.SafeColorMember(DataSource, e.Index, elledorSafeColorBackgroundMember, e.BackColor));
                        foregroundBrush = new SolidBrush(WindowsMethods.SafeColorMember(DataSource, e.Index, elledorSafeColorForgroundMember, e.ForeColor));
                    }
                    // The text comes from the display column of the row at the same index as the
                    // list item.
                    stringToDisplay = CommonMethods.ReadString(DataSource.Rows[e.Index][elledorSafeDisplayMember]);
                }
                else
                {
                    if (this.SelectedIndex == e.Index)
                    {
                        backgroundBrush = new SolidBrush(Color.FromKnownColor(KnownColor.ActiveCaption));
                        foregroundBrush = new SolidBrush(Color.FromKnownColor(KnownColor.ActiveCaptionText));
                    }
                    else
                    {
                        backgroundBrush = new SolidBrush(e.BackColor);
                        foregroundBrush = new SolidBrush(e.ForeColor);
                    }
                    // Without a bound table, every item is drawn as a string.
                    stringToDisplay = (String)Items[e.Index];
                }
                // calculate rect
                Rectangle rect;
                Rectangle erect = e.Bounds;
                // Each row is placed at the font height plus 2 pixels times its index. With a
                // 13-pixel font, row 3 is drawn at y 45 with a height of 15.
                rect = new Rectangle(new Point(erect.X, (e.Font.Height + 2) * e.Index), new Size(e.Bounds.Width, e.Font.Height + 2));

                e.Graphics.FillRectangle(backgroundBrush, rect);
                e.Graphics.DrawString(stringToDisplay, e.Font, foregroundBrush, rect);
            }
            catch
            {
            }

        }

        private void SetDrawMethod()
        {
        }
        #endregion // Private Utilty Methods

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider1 = new ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            this.DrawItem += new DrawItemEventHandler(this.ElledorListBox_DrawItem);
            this.SelectedIndexChanged += new EventHandler(this.ElledorListBox_SelectedIndexChanged);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        protected System.Windows.Forms.ErrorProvider errorProvider1;

        #endregion // Component Designer generated code

    }
}
