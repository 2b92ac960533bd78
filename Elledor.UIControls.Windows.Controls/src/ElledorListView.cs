/*
 * A Windows Forms list view that builds its columns and rows from a DataTable and exposes its
 * selected, checked and all items as string arrays of item names. Setting DataSource,
 * DisplayMember or ValueMember clears the cached field names and calls elledorLoadData, which
 * rebuilds the columns and items. The private elledorSafe… getters check the requested field names
 * against DataSource on demand and cache them. A counter behind elledorIsLoading stops the event
 * handlers and the dirty flag from reacting to the control's own changes. Blocked names, selection
 * and check limits, the dirty flag and an ErrorProvider-based validation message make up the rest
 * of the state, and in design mode most members do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Elledor.UIControls.Windows.Controls
{
    /// <summary>
    /// Extends ListView to hold Package Manager standards (elledorPkgMgr)
    /// For use within the Forms of the ELLEDOR PkgMgr instances
    /// </summary>
    public class ElledorListView : System.Windows.Forms.ListView, IControlListView, IControlColumns, IControlDataSource, IControlSelect, IControlCheck, IControlErrorProvider, IControl, IUserControlImageIndex
    {
        #region Members

        /// <summary>
        /// When true, a programmatic assignment of selected or checked values that applies every
        /// requested value in full resets elledorIsDirty to false.
        /// </summary>
        bool _elledorAutoCleanDirty = false;
        /// <summary>
        /// Set true by the user-driven event handlers and by a value setter that dropped a
        /// requested item. Cleared by elledorClear, and by the value setters when
        /// elledorAutoCleanDirty is on.
        /// </summary>
        bool _elledorIsDirty = false;
        /// <summary>
        /// The only effect of this flag shown here is that elledorValidateActive reads false while
        /// it is true.
        /// </summary>
        bool _elledorReadOnly = false;
        bool _elledorColumnAutoSize = false;
        /// <summary>
        /// Zero means no minimum. The setter stores anything below 1 as 0, and the value is only
        /// stored and returned here.
        /// </summary>
        int _elledorSelectedMin = 0;
        int _elledorCheckedMin = 0;
        /// <summary>
        /// Backing delegate for the elledorValidationError event. It is invoked only from the
        /// elledorValidateErrorMsg setter, and only for a non-empty message.
        /// </summary>
        EventHandler _elledorValidationError;
        /// <summary>
        /// Container that owns errorProvider1 and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider1;

        /// <summary>
        /// Model, table and field names are stored for callers. Inside this class only the table
        /// name is read, as the fallback for elledorTitle.
        /// </summary>
        string _elledorModel = string.Empty;
        string _elledorTableName = string.Empty;
        string _elledorTableFieldName = string.Empty;
        string _elledorTitle = string.Empty;
        bool _elledorValidateActive = true;
        string _elledorValidateErrorMsg = string.Empty;
        Guid _elledorGuid = new Guid();
        /// <summary>
        /// Column names as requested by the caller. The copy actually used for loading is
        /// _elledorSafeDisplayMember, filled only after the names are checked against DataSource.
        /// </summary>
        string[] _DisplayMember = new string[0];
        string _ValueMember = string.Empty;
        /// <summary>
        /// Starts as a table with no columns, so IsValidDataSource stays false and nothing loads
        /// until a table with columns is assigned.
        /// </summary>
        DataTable _DataSource = new DataTable();
        /// <summary>
        /// Item names that are left out of every value list and cannot be selected or checked by
        /// the user. Matched by InValidValue.
        /// </summary>
        List<string> _elledorInValidValues = new List<string>();
        /// <summary>
        /// -1 means no limit. The elledorSelectedValues setter also treats 0 as no limit, but
        /// ElledorListView_ItemSelectionChanged undoes every user selection when this is 0.
        /// </summary>
        int _elledorSelectedMax = -1;
        string _elledorErrorMaxSelected = string.Empty;
        string _elledorErrorMinSelected = string.Empty;
        /// <summary>
        /// Names of DataSource columns that hold per-row colours. They are read only by the draw
        /// handlers, through the cached elledorSafeColor… getters.
        /// </summary>
        string _elledorColorForgroundMember = string.Empty;
        string _elledorColorBackgroundMember = string.Empty;
        /// <summary>
        /// -1 means no limit. See IsValidCheck for how 0 is handled for user checks.
        /// </summary>
        int _elledorCheckedMax = -1;
        string _elledorErrorMaxChecked = string.Empty;
        string _elledorErrorMinChecked = string.Empty;
        /// <summary>
        /// This default instance has an empty Name, so the elledorErrPrvdrIconAlignmentControl
        /// getter returns the list view itself until a named control is assigned.
        /// </summary>
        System.Windows.Forms.Control _elledorErrPrvdrIconAlignmentControl = new Control();
        ErrorIconAlignment _elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleRight;
        int _elledorErrPrvdrIconPadding = 2;
        /// <summary>
        /// DataSource column whose value becomes each item's ImageIndex during loading.
        /// </summary>
        string _elledorImageIndexFieldName = string.Empty;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ElledorListView()
        {
            // Creates errorProvider1 and attaches the event handlers. This must run before any
            // member that touches errorProvider1.
            InitializeComponent();
        }

        #endregion

        #region Paint

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        #endregion

        /// <summary>
        /// IControl Members
        /// </summary>

        #region ELLEDOR Members

        /// <summary>
        /// Data Access Model Name
        /// </summary>
        [Category("IControl")]
        [Description("Data Access Model Name.")]
        public string elledorModel
        {
            get { return _elledorModel; }
            set { _elledorModel = value; }
        }

        /// <summary>
        /// Data Access Model.Table Name
        /// </summary>
        [Category("IControl")]
        [Description("Data Access Model.Table Name.")]
        public string elledorTableName
        {
            get { return _elledorTableName; }
            set { _elledorTableName = value; }
        }

        /// <summary>
        /// Data Access Model.Table.Field Name
        /// </summary>
        [Category("IControl")]
        [Description("Data Access Model.Table.Field Name.")]
        public string elledorTableFieldName
        {
            get { return _elledorTableFieldName; }
            set { _elledorTableFieldName = value; }
        }

        /// <summary>
        /// True: Will set IsDirty to false on setting
        /// </summary>
        [Category("IControl")]
        [Description("True: Will set IsDirty to false on setting.")]
        public bool elledorAutoCleanDirty
        {
            get { return _elledorAutoCleanDirty; }
            set { _elledorAutoCleanDirty = value; }
        }

        /// <summary>
        /// Flag indicating the contents have changed
        /// </summary>
        [Category("IControl")]
        [Description("Flag indicating the contents have changed.")]
        public bool elledorIsDirty
        {
            // Writing false always succeeds. Writing true is ignored while elledorIsLoading is
            // set, so programmatic changes made under the loading flag cannot mark the control
            // dirty through this property.
            get { return _elledorIsDirty; }
            set
            {
                if (value == false)
                    _elledorIsDirty = value;
                else
                {
                    if (elledorIsLoading == false)
                        _elledorIsDirty = value;
                }

            }
        }

        /// <summary>
        /// Control is for viewing only
        /// </summary>
        [Category("IControl")]
        [Description("Data is for viewing only.")]
        public bool elledorReadOnly
        {
            get { return _elledorReadOnly; }
            set
            {
                _elledorReadOnly = value;

            }
        }

        [Category("IControl")]
        [Description("Title of contents.")]
        public string elledorTitle
        {
            // An empty title falls back to elledorTableName. For example, with no title and table
            // name "Orders", the getter returns "Orders".
            get
            {
                if (_elledorTitle.Length > 0)
                    return _elledorTitle;
                else
                    return elledorTableName;
            }
            set { _elledorTitle = value; }
        }

        [Category("IControl")]
        [Description("Perform validation.")]
        public bool elledorValidateActive
        {
            get
            {
                // Read-only wins over the stored flag, so a read-only control always reports that
                // validation is off.
                if (_elledorReadOnly == true)
                    return false;
                else
                    return _elledorValidateActive;
            }
            set { _elledorValidateActive = value; }
        }

        [Category("IControl")]
        [Description("Validation error message.")]
        public string elledorValidateErrorMsg
        {
            get { return _elledorValidateErrorMsg; }
            set
            {
                // A non-empty message shows the error icon on the alignment control and raises
                // elledorValidationError. An empty message clears all errors, and no event is
                // raised.
                _elledorValidateErrorMsg = value;

                if (ThisDesignMode == false)
                {
                    if (value.Length > 0)
                    {
                        // Alignment and padding are applied to the target control before SetError,
                        // so the icon appears in the configured place the first time it is shown.
                        errorProvider1.SetIconAlignment(elledorErrPrvdrIconAlignmentControl, elledorErrPrvdrIconAlignment);
                        errorProvider1.SetIconPadding(elledorErrPrvdrIconAlignmentControl, elledorErrPrvdrIconPadding);
                        errorProvider1.SetError(elledorErrPrvdrIconAlignmentControl, _elledorValidateErrorMsg);

                        if (_elledorValidationError != null)
                        {
                            // Handlers receive the message through an elledorControlError instance
                            // passed as the EventArgs.
                            elledorControlError e = new elledorControlError();
                            e.ErrorMsg = value;
                            _elledorValidationError(this, e);
                        }
                    }
                    else
                        elledorErrPrvdrClear();
                }
            }
        }

        /// <summary>
        /// Clears the value of the elledorControl
        /// </summary>
        public void elledorClear()
        {
            // Assigning an empty message goes through the setter and clears every ErrorProvider
            // error. Resetting the last selected index makes the next user selection of any item
            // count as a change.
            if (ThisDesignMode == false)
            {
                elledorValidateErrorMsg = string.Empty;

                _elledorLastSelectedItem = -1;
                elledorSelectedItemsClear();
                elledorCheckedItemsClear();

                // The clears above can raise selection and check events that set the flag. The
                // field is written last and directly, so the control always ends clean.
                _elledorIsDirty = false;
            }
        }

        /// <summary>
        /// Control Guid
        /// </summary>
        [Category("IControl")]
        [Description("Control Guid.")]
        public Guid elledorGuid
        {
            get { return _elledorGuid; }
            set { _elledorGuid = value; }
        }

        #endregion

        /// <summary>
        /// IControlColumns Members
        /// </summary>

        #region ELLEDOR Members

        [Category("IControlColumns")]
        [Description("DataSource Display Field Name.")]
        public string[] DisplayMember
        {
            get { return _DisplayMember; }
            set
            {
                // Clearing the cache forces the new names to be checked again against DataSource.
                // elledorLoadData also assigns this property while loading, and that nested reload
                // returns at once because the loading flag is set.
                _DisplayMember = value;
                _elledorSafeDisplayMember = new string[0];
                elledorLoadData();
            }
        }

        [Category("IControlColumns")]
        [Description("DataSource Value Field Name.")]
        public string ValueMember
        {
            get { return _ValueMember; }
            set
            {
                // As with DisplayMember, the cached value field is cleared so it is checked again
                // against the current DataSource before the reload uses it.
                _ValueMember = value;
                _elledorSafeValueMember = string.Empty;
                elledorLoadData();
            }
        }

        [Category("IControlColumns")]
        [Description("auto size the columns.")]
        public bool elledorColumnAutoSize
        {
            get { return _elledorColumnAutoSize; }
            set
            {
                _elledorColumnAutoSize = value;
                // Columns are resized at once only when the flag is turned on. Turning it off
                // keeps the current widths.
                if (value == true)
                    AutoResizeListViewColumns(this);
            }
        }
        #endregion

        /// <summary>
        /// IControlDataSource Members
        /// </summary>

        #region ELLEDOR Members

        /// <summary>
        /// DataTable Source
        /// </summary>
        [Category("IControlDataSource")]
        [Description("DataTable Source.")]
        public DataTable DataSource
        {
            get { return _DataSource; }
            set
            {
                // The cached field names were checked against the previous table, so they are
                // cleared before anything reads them again.
                _DataSource = value;
                _elledorSafeDisplayMember = new string[0];
                _elledorSafeValueMember = string.Empty;

                //Clear items if nothing to view from data source
                if (ThisDesignMode == false && elledorIsLoading == false)
                {
                    // elledorLoadData skips a null table entirely, so stale items would stay on
                    // screen without this explicit clear. A table that has columns but no rows is
                    // also cleared here before the reload.
                    if (Items.Count > 0)
                    {
                        if (_DataSource == null)
                            Items.Clear();
                        else if (_DataSource.Rows.Count <= 0)
                            Items.Clear();
                    }
                }

                elledorLoadData();
            }
        }

        /// <summary>
        /// Values that can't be selected; expects the
        ///  ListViewItem.Name (DataSource ValueMembers)
        /// </summary>
        [Category("IControlDataSource")]
        [Description("Values that can't be selected; expects the ListViewItem.Name (DataSource ValueMembers).")]
        public string[] elledorInValidValues
        {
            // The getter builds a new array on each call, so changing the returned array does not
            // change the blocked list.
            get { return _elledorInValidValues.ToArray(); }
            set { _elledorInValidValues = CommonMethods.elledorStringArrayToListString(value); }
        }

        #endregion

        /// <summary>
        /// IControlSelect Members
        /// </summary>

        #region ELLEDOR Members

        /// <summary>
        /// The count of the selected items.
        /// </summary>
        public int elledorSelectedItemsCount()
        {
            // Blocked names are not counted, because the count comes from elledorSelectedValues.
            if (ThisDesignMode == true)
                return 0;

            return elledorSelectedValues.Length;
        }

        /// <summary>
        /// Clear all selected items
        /// </summary>
        public void elledorSelectedItemsClear()
        {
            if (ThisDesignMode == true)
                return;

            SelectedItems.Clear();
        }

        /// <summary>
        /// Selected item values; expects the
        ///  ListViewItem.Name (DataSource ValueMembers) entries
        /// </summary>
        [Category("IControlSelect")]
        [Description("Selected item values. " +
            "Expects the ListViewItem.Name entries (DataSource ValueMembers)")]
        public string[] elledorSelectedValues
        {
            get
            {
                // Collects the Name of each selected item, skipping blocked names. An exception
                // part way through is swallowed and returns the names gathered so far.
                List<string> SelectedValues = new List<string>();
                if (ThisDesignMode == false)
                {
                    try
                    {
                        ListView.SelectedListViewItemCollection l = SelectedItems;
                        {
                            for (int x = 0; x < SelectedItems.Count; x++)
                            {
                                if (InValidValue(l[x].Name) == false)
                                    SelectedValues.Add(l[x].Name);
                            }
                        }
                    }
                    catch
                    {
                    }

                }

                return SelectedValues.ToArray();
            }
            set
            {

                if (ThisDesignMode == false)
                {
                    // Raising the loading counter makes ElledorListView_ItemSelectionChanged
                    // return early and makes elledorIsDirty ignore true while the requested
                    // selection is applied.
                    elledorIsLoading = true;

                    bool limitToClear = false; ;
                    try
                    {
                        //Limit selectable items to elledor max selectable
                        elledorSelectedItemsClear();
                        // A null array throws here, and the outer catch swallows it after the
                        // selection has already been cleared.
                        foreach (string k in value)
                        {
                            try
                            {
                                // Example: with elledorSelectedMax 2 and values {"a","b","c"}, "a"
                                // and "b" are selected, "c" is dropped, and the control ends up
                                // dirty.
                                if (elledorSelectedMax <= 0 || this.SelectedItems.Count < elledorSelectedMax)
                                {
                                    // The ListView string indexer returns null for an unknown key.
                                    // The resulting exception is caught below and counts as a
                                    // dropped value.
                                    Items[k].Selected = true;
                                    Items[k].EnsureVisible();
                                }
                                else
                                    limitToClear = true;
                            }
                            catch
                            {
                                limitToClear = true;
                            }
                        }

                        // If any requested value was dropped, the control is marked dirty
                        // directly, which bypasses the loading guard in elledorIsDirty. This makes
                        // the shown selection count as different from what the caller supplied.
                        if (limitToClear == true)
                            _elledorIsDirty = true;
                        else
                        {
                            // Only a fully applied assignment may clean the flag. It goes through
                            // the property, so false is accepted even while loading.
                            if (elledorAutoCleanDirty == true)
                                elledorIsDirty = false;
                        }

                    }
                    catch
                    {
                    }
                    // Sits outside the try, so the counter is always decremented once for the
                    // increment above.
                    elledorIsLoading = false;
                }
            }
        }

        /// <summary>
        /// Returns the Name of every item in list order, skipping blocked names. An exception stops
        /// the loop and returns what was gathered so far.
        /// </summary>
        public string[] elledorAllValues
        {
            get
            {
                List<string> valuesList = new List<string>();
                if (ThisDesignMode == false)
                {

                    try
                    {
                        for (int x = 0; x < Items.Count; x++)
                        {
                            if (InValidValue(Items[x].Name) == false)
                                valuesList.Add(Items[x].Name);
                        }
                    }
                    catch
                    {
                    }

                }
                return valuesList.ToArray();
            }

        }

        /// <summary>
        /// Maximum number of selected items
        /// </summary>
        [Category("IControlSelect")]
        [Description("Maximum number of selected items.")]
        public int elledorSelectedMax
        {
            get { return _elledorSelectedMax; }
            set
            {
                // Values below -1 are clamped to -1, which means no limit.
                if (value < -1)
                    _elledorSelectedMax = -1;
                else
                    _elledorSelectedMax = value;

                // A limit of -1 or more than 1 turns base MultiSelect on. Limits of 0 and 1 leave
                // it unchanged. Writing base.MultiSelect bypasses the hiding MultiSelect property,
                // so the limits are not adjusted again.
                if (_elledorSelectedMax < 0 || _elledorSelectedMax > 1)
                    base.MultiSelect = true;
            }
        }

        /// <summary>
        /// Minimum number of selected items
        /// </summary>
        [Category("IControlSelect")]
        [Description("Minimum number of selected items.")]
        public int elledorSelectedMin
        {
            get { return _elledorSelectedMin; }
            set
            {
                // Any value below 1 is stored as 0. A minimum above 1 forces multi-select on,
                // since a single-select list could never reach it.
                if (value < 1)
                { _elledorSelectedMin = 0; }
                else
                {
                    _elledorSelectedMin = value;
                    if (value > 1)
                        base.MultiSelect = true;
                }
            }

        }

        /// <summary>
        /// Maximum Error message Grid cell selected validation error message
        /// </summary>
        [Category("IControlSelect")]
        [Description("Maximum selected validation error string.")]
        public string elledorErrorMaxSelected
        {
            get { return _elledorErrorMaxSelected; }
            set { _elledorErrorMaxSelected = value; }
        }

        /// <summary>
        /// Minimum Error message Grid cell selected validation error message
        /// </summary>
        [Category("IControlSelect")]
        [Description("Minimum selected validation error string.")]
        public string elledorErrorMinSelected
        {
            get { return _elledorErrorMinSelected; }
            set { _elledorErrorMinSelected = value; }
        }

        [Category("IControlSelect")]
        [Description("field used as the Color Forground source. " +
            "Containing (int) Argb color or (string)KnownColor enumerated text")]
        public string elledorColorForgroundMember
        {
            get { return _elledorColorForgroundMember; }
            set
            {
                _elledorColorForgroundMember = value;
                // Only the cache is cleared, and nothing is reloaded. The new column takes effect
                // the next time an item is drawn.
                _elledorSafeColorForgroundMember = string.Empty;
            }
        }

        [Category("IControlSelect")]
        [Description("field used as the Color Background source. " +
            "Containing (int) Argb color or (string)KnownColor enumerated text")]
        public string elledorColorBackgroundMember
        {
            get { return _elledorColorBackgroundMember; }
            set
            {
                _elledorColorBackgroundMember = value;
                // As with the foreground member, the new column applies from the next item drawn.
                _elledorSafeColorBackgroundMember = string.Empty;
            }
        }

        #endregion


        /// <summary>
        /// IControlCheck Members
        /// </summary>

        #region ELLEDOR Members

        /// <summary>
        /// The count of the checked items.
        /// </summary>
        public int elledorCheckedItemsCount()
        {
            // Counts only non-blocked checked items, and is 0 when CheckBoxes is off.
            return elledorCheckedValues.Length;
        }

        /// <summary>
        /// Unchecks all the checked items.
        /// </summary>
        public void elledorCheckedItemsClear()
        {
            if (ThisDesignMode == true)
                return;
            try
            {
                // Takes a snapshot first, because unchecking items changes CheckedItems while the
                // loop runs. Blocked items are not in the snapshot, so they stay checked.
                string[] checkedValues = elledorCheckedValues;
                foreach (string k in checkedValues)
                {
                    try
                    {
                        // Each uncheck raises ItemChecked. When called from the checked-values
                        // setter, the loading counter makes that handler return early.
                        Items[k].Checked = false;
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checked item values; expects the
        ///     ListViewItem.Name (DataSource ValueMembers)
        /// </summary>
        [Category("IControlCheck")]
        [Description("Checked item values; expects the ListViewItem.Name (DataSource ValueMembers).")]
        public string[] elledorCheckedValues
        {
            get
            {
                List<string> CheckedValues = new List<string>();
                if (ThisDesignMode == false)
                {
                    try
                    {
                        // Without CheckBoxes the result is always empty.
                        if (CheckBoxes == true)
                        {
                            for (int x = 0; x < CheckedItems.Count; x++)
                            {
                                if (InValidValue(CheckedItems[x].Name) == false)
                                    CheckedValues.Add(CheckedItems[x].Name);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                return CheckedValues.ToArray();
            }
            set
            {
                if (ThisDesignMode == false)
                {
                    bool limitToClear = false;

                    // With CheckBoxes off the whole assignment is ignored, and the dirty flag is
                    // not touched.
                    if (CheckBoxes == true)
                    {
                        elledorIsLoading = true;
                        try
                        {
                            //Limit checkable items to elledor max checkable
                            elledorCheckedItemsClear();
                            foreach (string k in value)
                            {
                                try
                                {
                                    // Example: with elledorCheckedMax 1 and values {"x","y"}, only
                                    // "x" is checked, "y" sets limitToClear, and the control is
                                    // marked dirty.
                                    if (elledorCheckedMax <= 0 || this.CheckedItems.Count < elledorCheckedMax)
                                    {
                                        Items[k].Checked = true;
                                        Items[k].EnsureVisible();
                                    }
                                    else
                                        limitToClear = true;
                                }
                                catch
                                {
                                    limitToClear = true;
                                }
                            }
                            // Matches the selection setter: a dropped or unknown value marks the
                            // control dirty directly, and a full assignment may be cleaned by
                            // elledorAutoCleanDirty.
                            if (limitToClear == true)
                                _elledorIsDirty = true;
                            else
                            {
                                if (elledorAutoCleanDirty == true)
                                    elledorIsDirty = false;
                            }
                        }
                        catch
                        {
                        }
                        elledorIsLoading = false;
                    }
                }
            }
        }

        /// <summary>
        /// Maximum number of checked items
        /// </summary>
        [Category("IControlCheck")]
        [Description("Maximum number of checked items.")]
        public int elledorCheckedMax
        {
            get { return _elledorCheckedMax; }
            set
            {
                // Values below -1 are clamped to -1, which means no limit.
                if (value < -1)
                    _elledorCheckedMax = -1;
                else
                    _elledorCheckedMax = value;
            }
        }

        /// <summary>
        /// Minimum number of checked items
        /// </summary>
        [Category("IControlCheck")]
        [Description("Minimum number of checked items.")]
        public int elledorCheckedMin
        {
            get { return _elledorCheckedMin; }
            set
            {
                // A negative minimum is stored as 0. The value is only stored and returned here.
                if (value < 0)
                    _elledorCheckedMin = 0;
                else
                    _elledorCheckedMin = value;
            }
        }

        /// <summary>
        /// Maximum Error message Grid cell checked validation error message
        /// </summary>
        [Category("IControlCheck")]
        [Description("Maximum checked validation error string.")]
        public string elledorErrorMaxChecked
        {
            get { return _elledorErrorMaxChecked; }
            set { _elledorErrorMaxChecked = value; }
        }

        /// <summary>
        /// Minimum Error message Grid cell checked validation error message
        /// </summary>
        [Category("IControlCheck")]
        [Description("Minimum checked validation error string.")]
        public string elledorErrorMinChecked
        {
            get { return _elledorErrorMinChecked; }
            set { _elledorErrorMinChecked = value; }
        }

        #endregion

        /// <summary>
        /// IControlErrorProvider Members
        /// </summary>

        #region ELLEDOR Members

        /// <summary>
        /// Clears all error messages
        /// </summary>
        public void elledorErrPrvdrClear()
        {
            if (ThisDesignMode == false)
            {
                // Removes every error this provider shows, including the one on a separate
                // alignment control.
                errorProvider1.Clear();
            }
        }

        /// <summary>
        /// Error message Icon Alignment Control;
        /// </summary>
        [Category("IControlErrorProvider")]
        [Description("Error event Icon Alignment Control.")]
        public System.Windows.Forms.Control elledorErrPrvdrIconAlignmentControl
        {
            get
            {
                // A null control, or one whose Name is empty, falls back to the list view itself,
                // so the error icon always has a target.
                if (_elledorErrPrvdrIconAlignmentControl == null)
                    return this;
                else if (_elledorErrPrvdrIconAlignmentControl.Name.Length <= 0)
                    return this;
                else
                    return _elledorErrPrvdrIconAlignmentControl;
            }
            set { _elledorErrPrvdrIconAlignmentControl = value; }
        }

        /// <summary>
        /// Error message Icon Alignment placement;
        /// </summary>
        [Category("IControlErrorProvider")]
        [Description("Error event Icon Alignment.")]
        public System.Windows.Forms.ErrorIconAlignment elledorErrPrvdrIconAlignment
        {
            get { return _elledorErrPrvdrIconAlignment; }
            set { _elledorErrPrvdrIconAlignment = value; }
        }

        /// <summary>
        /// Error message Icon placement padding;
        /// </summary>
        [Category("IControlErrorProvider")]
        [Description("Error event Icon Padding.")]
        public int elledorErrPrvdrIconPadding
        {
            get { return _elledorErrPrvdrIconPadding; }
            set { _elledorErrPrvdrIconPadding = value; }
        }

        /// <summary>
        /// Error message Blink Style;
        /// </summary>
        [Category("IControlErrorProvider")]
        [Description("Error event Icon Blink Style.")]
        public System.Windows.Forms.ErrorBlinkStyle elledorErrPrvdrBlinkStyle
        {
            // Blink style, blink rate and icon read and write errorProvider1 directly, so they
            // affect every error this provider shows.
            get { return errorProvider1.BlinkStyle; }
            set { errorProvider1.BlinkStyle = value; }
        }

        /// <summary>
        /// Error message Blink Rate;
        /// </summary>
        [Category("IControlErrorProvider")]
        [Description("Error event Icon Blink Rate.")]
        public int elledorErrPrvdrBlinkRate
        {
            get { return errorProvider1.BlinkRate; }
            set { errorProvider1.BlinkRate = value; }
        }

        /// <summary>
        /// Error message Icon
        /// </summary>
        [Category("IControlErrorProvider")]
        [Description("Error event Icon.")]
        public System.Drawing.Icon elledorErrPrvdrIcon
        {
            get { return errorProvider1.Icon; }
            set { errorProvider1.Icon = value; }
        }


        /// <summary>
        /// Error message event trigger.
        /// </summary>
        [Category("IControlErrorProvider")]
        [Description("Error event.")]
        public event EventHandler elledorValidationError
        {
            // Handlers are stored in _elledorValidationError, which the elledorValidateErrorMsg
            // setter invokes.
            add { _elledorValidationError += value; }
            remove { _elledorValidationError -= value; }
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Rebuilds every item from DataSource. First it makes the column count match the validated
        /// display members, then it adds one item per row. Column auto-size runs at the end even
        /// when the source is not valid.
        /// </summary>
        private void elledorLoadData()
        {
            if (ThisDesignMode == false)
            {
                // Guards against re-entry: this method assigns DisplayMember, whose setter calls
                // back in here.
                if (elledorIsLoading == true)
                    return;

                if (IsValidDataSource() == true)
                {
                    elledorIsLoading = true;
                    SetDrawMethod();

                    // Items are always rebuilt from scratch, so any selection or check state is
                    // lost on every reload.
                    if (Items.Count > 0)
                        Items.Clear();

                    // Columns are reconciled when no display member has been validated yet or the
                    // column count differs from the validated list.
                    if (elledorSafeDisplayMember.Length <= 0 || Columns.Count != elledorSafeDisplayMember.Length)
                    {
                        if (_elledorSafeDisplayMember.Length > 0)
                        {
                            //Match the column count to the display members
                            if (Columns.Count > _elledorSafeDisplayMember.Length)
                            {
                                // Example: with three columns and members {"Name","Code"}, the
                                // last column is removed. Columns that are kept keep their current
                                // header text.
                                while (Columns.Count > _elledorSafeDisplayMember.Length)
                                    Columns.RemoveAt(Columns.Count - 1);
                            }
                            else if (Columns.Count < _elledorSafeDisplayMember.Length)
                            {
                                for (int x = Columns.Count; x < _elledorSafeDisplayMember.Length; x++)
                                    Columns.Add(_elledorSafeDisplayMember[x], 150, HorizontalAlignment.Left);
                            }
                        }
                        else
                        {
                            //Use the existing column headers as display members
                            if (Columns.Count > 0)
                            {
                                // With no validated members, the existing header texts are tried
                                // as field names. The DisplayMember assignment clears the cache,
                                // and its nested reload returns early because loading is set.
                                List<string> headerNames = new List<string>();
                                foreach (ColumnHeader ch in Columns)
                                    headerNames.Add(ch.Text);
                                DisplayMember = headerNames.ToArray();
                            }

                            //Otherwise show every data source column
                            if (elledorSafeDisplayMember.Length <= 0 || Columns.Count != elledorSafeDisplayMember.Length)
                            {
                                if (Columns.Count > 0)
                                    Columns.Clear();

                                List<string> columnNames = new List<string>();
                                foreach (DataColumn dc in DataSource.Columns)
                                {
                                    columnNames.Add(dc.ColumnName);
                                    Columns.Add(dc.ColumnName, 150, HorizontalAlignment.Left);
                                }
                                // These names come straight from DataSource.Columns, so they
                                // validate on the next read of elledorSafeDisplayMember.
                                DisplayMember = columnNames.ToArray();
                            }
                        }
                    }

                    // Rows are added only when the validated members and the column count agree.
                    // Otherwise the list stays empty.
                    if (elledorSafeDisplayMember.Length > 0 && Columns.Count == elledorSafeDisplayMember.Length)
                    {
                        try
                        {
                            bool useValueMember = false;
                            if (elledorSafeValueMember.Length > 0)
                                useValueMember = true;

                            for (int x = 0; x < DataSource.Rows.Count; x++)
                            {
                                DataRow dr = DataSource.Rows[x];
                                // The item Name defaults to the row position, for example "2" for
                                // the third row, unless a validated ValueMember supplies it.
                                string itemName = x.ToString();

                                if (useValueMember == true)
                                    itemName = CommonMethods.ReadString(dr[elledorSafeValueMember]);

                                // A row whose value field reads as an empty string gets no item at
                                // all.
                                if (itemName.Length > 0)
                                {
                                    bool isFirstColumn = true;
                                    ListViewItem lvi = new ListViewItem();

                                    for (int y = 0; y < _elledorSafeDisplayMember.Length; y++)
                                    {
                                        if (isFirstColumn == true)
                                        {
                                            // The first display member becomes the item Text, and
                                            // every later member becomes a sub item in member
                                            // order.
                                            lvi.Text = CommonMethods.ReadString(dr[_elledorSafeDisplayMember[y]]);
                                            lvi.Name = itemName;

                                            if (elledorSafeImageIndexFieldName.Length > 0)
                                            {
                                                try
                                                {
                                                    // A missing or unreadable image index value is
                                                    // ignored, and the item keeps its default
                                                    // ImageIndex.
                                                    lvi.ImageIndex = CommonMethods.ReadInt32(dr[elledorSafeImageIndexFieldName]);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            isFirstColumn = false;
                                        }
                                        else
                                            lvi.SubItems.Add(CommonMethods.ReadString(dr[_elledorSafeDisplayMember[y]]));
                                    }

                                    // Always true here, because the validated member list has at
                                    // least one entry.
                                    if (isFirstColumn == false)
                                        Items.Add(lvi);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Matches the increment above. The try/catch around the row loop ensures this
                    // line is reached.
                    elledorIsLoading = false;
                }

                if (elledorColumnAutoSize == true)
                    AutoResizeListViewColumns(this);
            }
        }

        /// <summary>
        /// Image index field
        /// </summary>
        public string elledorImageIndexFieldName
        {
            get { return _elledorImageIndexFieldName; }
            set
            {
                _elledorImageIndexFieldName = value;
                // Clears the cache only. The new field is used from the next load.
                _elledorSafeImageIndexFieldName = string.Empty;
            }
        }




        #region Variables
        /// <summary>
        /// Cached field names already checked against DataSource. An empty value means not checked
        /// yet or not found, and that case is checked again on each read.
        /// </summary>
        string[] _elledorSafeDisplayMember = new string[0];
        string _elledorSafeValueMember = string.Empty;
        string _elledorSafeColorForgroundMember = string.Empty;
        string _elledorSafeColorBackgroundMember = string.Empty;
        string _elledorSafeImageIndexFieldName = string.Empty;
        #endregion

        #region Properties
        string[] elledorSafeDisplayMember
        {
            get
            {
                try
                {
                    // The check runs only while the cache is empty, so a cached list stays in use
                    // until DisplayMember or DataSource clears it. Validation relies on
                    // CommonMethods.elledorIsValidFieldName.
                    if (ThisDesignMode == false
                        && _elledorSafeDisplayMember.Length == 0
                        && _DisplayMember.Length > 0
                        && IsValidDataSource() == true
                        && CommonMethods.elledorIsValidFieldName(_DisplayMember, DataSource) == true)
                        _elledorSafeDisplayMember = _DisplayMember;
                }
                catch
                {
                }

                return _elledorSafeDisplayMember;
            }
        }

        string elledorSafeValueMember
        {
            get
            {
                try
                {
                    // A value field is cached only when DataSource has a column with exactly that
                    // name. Otherwise the empty result makes loading use row positions as item
                    // names.
                    if (ThisDesignMode == false
                        && _elledorSafeValueMember == string.Empty
                        && _ValueMember != string.Empty
                        && IsValidDataSource() == true
                        && DataSource.Columns.Contains(_ValueMember) == true)
                        _elledorSafeValueMember = (string)(_ValueMember.Clone());
                }
                catch
                {
                }

                return _elledorSafeValueMember;
            }
        }

        /// <summary>
        /// Foreground colour field name, cached once it is found in DataSource. It is reset when
        /// elledorColorForgroundMember changes.
        /// </summary>
        string elledorSafeColorForgroundMember
        {
            get
            {
                try
                {
                    if (ThisDesignMode == false
                        && _elledorSafeColorForgroundMember == string.Empty
                        && elledorColorForgroundMember != string.Empty
                        && IsValidDataSource() == true
                        && DataSource.Columns.Contains(elledorColorForgroundMember) == true)
                        _elledorSafeColorForgroundMember = (string)(elledorColorForgroundMember.Clone());
                }
                catch
                {
                }

                return _elledorSafeColorForgroundMember;
            }
        }

        /// <summary>
        /// Background colour field name, cached once it is found in DataSource. It is reset when
        /// elledorColorBackgroundMember changes.
        /// </summary>
        string elledorSafeColorBackgroundMember
        {
            get
            {
                try
                {
                    if (ThisDesignMode == false
                        && _elledorSafeColorBackgroundMember == string.Empty
                        && elledorColorBackgroundMember != string.Empty
                        && IsValidDataSource() == true
                        && DataSource.Columns.Contains(elledorColorBackgroundMember) == true)
                        _elledorSafeColorBackgroundMember = (string)(elledorColorBackgroundMember.Clone());
                }
                catch
                {
                }

                return _elledorSafeColorBackgroundMember;
            }
        }

        /// <summary>
        /// Image index field name, cached once it is found in DataSource. It is reset when
        /// elledorImageIndexFieldName changes.
        /// </summary>
        string elledorSafeImageIndexFieldName
        {
            get
            {
                try
                {
                    if (ThisDesignMode == false
                        && _elledorSafeImageIndexFieldName == string.Empty
                        && _elledorImageIndexFieldName != string.Empty
                        && IsValidDataSource() == true
                        && DataSource.Columns.Contains(_elledorImageIndexFieldName) == true)
                        _elledorSafeImageIndexFieldName = (string)(_elledorImageIndexFieldName.Clone());
                }
                catch
                {
                }

                return _elledorSafeImageIndexFieldName;
            }
        }


        int _elledorLastSelectedItem = -1;
        /// <summary>
        /// Index of the item whose user selection last marked the control dirty. Selecting the same
        /// index again does not mark it again. elledorClear resets it to -1.
        /// </summary>
        int elledorLastSelectedItem
        {
            get { return _elledorLastSelectedItem; }
            set { _elledorLastSelectedItem = value; }
        }

        /// <summary>
        /// Counter behind elledorIsLoading, so that nested loading sections can each set it true
        /// and false without ending an outer section too early.
        /// </summary>
        int _elledorIsLoading = 0;
        bool elledorIsLoading
        {
            get
            {
                // Example: two sections each set true, so the counter is 2. After one sets false
                // it is 1 and loading is still reported.
                if (_elledorIsLoading == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value == true)
                    _elledorIsLoading++;
                else
                {
                    // The counter never goes below zero, so an extra false is harmless.
                    if (_elledorIsLoading > 0)
                        _elledorIsLoading--;
                }
            }
        }

        /// <summary>
        /// Used to report whether the current control has been put into design mode
        /// by Visual Studio or the form designer
        /// </summary>
        bool ThisDesignMode
        {
            get
            {
                return DesignMode;
            }
        }

        /// <summary>
        /// Used to track input device down click actions; to be used to handle mouse click issues
        /// </summary>
        private enum LastInputDeviceDown
        {
            None,
            Mouse,
            Keyboard,
        };


        /// <summary>
        /// A user check that passes IsValidCheck marks the control dirty. Otherwise the check is
        /// undone under the loading flag, so the ItemChecked raised by that undo returns at once.
        /// </summary>
        private void ElledorListView_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
            if (ThisDesignMode == false)
            {
                if (elledorIsLoading == true)
                    return;

                // A null item is ignored.
                if (e.Item == null) return;

                if (IsValidCheck(e.Item.Name) == true)
                    elledorIsDirty = true;
                else
                {
                    elledorIsLoading = true;
                    e.Item.Checked = false;
                    elledorIsLoading = false;
                }
            }
        }

        /// <summary>
        /// Runs for both selection and deselection, since e.IsSelected is not read. A change to a
        /// blocked item, or any change when elledorSelectedMax is 0, is undone instead of marking
        /// the control dirty.
        /// </summary>
        private void ElledorListView_ItemSelectionChanged(object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e)
        {
            if (ThisDesignMode == false)
            {
                if (elledorIsLoading == true)
                    return;

                if (e.Item == null) return;

                if (InValidValue(e.Item.Name) == false && _elledorSelectedMax != 0)
                {
                    // A repeated event for the same index does not mark the control dirty again.
                    if (elledorLastSelectedItem != e.ItemIndex)
                    {
                        elledorLastSelectedItem = e.ItemIndex;
                        elledorIsDirty = true;
                    }
                }
                else
                {
                    // The undo runs under the loading flag, so the selection events it raises come
                    // straight back without recursion.
                    elledorIsLoading = true;
                    try
                    {
                        // In multi-select only the offending item is deselected, looked up by Name
                        // in SelectedItems. In single-select the whole selection is cleared. A
                        // lookup that fails is swallowed by the catch.
                        if (this.MultiSelect == true)
                        {
                            if (SelectedItems.Count > 0)
                                SelectedItems[Items[e.ItemIndex].Name].Selected = false;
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

        private void ElledorListView_Click(object sender, System.EventArgs e)
        {
        }

        #endregion Methods

        /// <summary>
        /// Called from ItemChecked after the new check is already applied, so CheckedItems.Count
        /// includes it. Example: with max 2, a third check gives a count of 3, which is over 2, so
        /// the check is rejected. A max of 0 rejects every user check.
        /// </summary>
        bool IsValidCheck(string eItemName)
        {
            bool retBool = false;

            if (InValidValue(eItemName) == false)
            {
                if (_elledorCheckedMax < 0 || (_elledorCheckedMax > 0 && this.CheckedItems.Count <= _elledorCheckedMax))
                    retBool = true;
            }

            return retBool;
        }

        /// <summary>
        /// True when the name exactly matches an entry in elledorInValidValues, compared with
        /// String.CompareTo. Blocked names are left out of every value list and cannot be checked
        /// or selected by the user.
        /// </summary>
        bool InValidValue(string name)
        {
            bool retBool = false;

            foreach (string k in _elledorInValidValues)
            {
                // String.CompareTo uses culture-sensitive comparison, and a null name never
                // matches because CompareTo(null) is non-zero.
                if (k.CompareTo(name) == 0)
                {
                    retBool = true;
                    break;
                }
            }

            return retBool;
        }

        /// <summary>
        /// Hides the base property, so only code that uses this type sees the clamping below.
        /// Setting MultiSelect through a plain ListView reference bypasses it.
        /// </summary>
        public new bool MultiSelect
        {
            get
            {
                return base.MultiSelect;
            }
            set
            {
                base.MultiSelect = value;
                if (value == false)
                {
                    // Example: turning multi-select off with a max of -1 or 5 sets the max to 1. A
                    // minimum above 1 is also lowered to 1, so the limits stay reachable.
                    if (_elledorSelectedMax < 0 || _elledorSelectedMax > 1)
                        _elledorSelectedMax = 1;

                    if (_elledorSelectedMin > 1)
                        _elledorSelectedMin = 1;
                }
            }
        }

        /// <summary>
        /// Sorts by re-querying DataSource through a DataView. The sort string is built from the
        /// display member at the given column index, for example "[Code] DESC" for column 1 of
        /// {"Name","Code"}. Any order other than Ascending sorts descending. Assigning DataSource
        /// then reloads the items. It is ignored while loading or when the column index is beyond
        /// the display members.
        /// </summary>
        public void Sort(int column, System.Windows.Forms.SortOrder sort)
        {
            //this control only uses SortOrder.Ascending or SortOrder.Descending ...
            if (ThisDesignMode == false)
            {
                if (elledorIsLoading == true)
                    return;

                // The column index must fall inside the validated display members, otherwise the
                // call does nothing.
                if (IsValidDataSource() == true && this.elledorSafeDisplayMember.Length > 0
                            && column < this.elledorSafeDisplayMember.Length)
                {
                    // The sorted copy replaces DataSource, so the setter clears the cached field
                    // names and reloads every item. Earlier selection and checks are not restored.
                    DataSource = new DataView(
                        DataSource,
                        "",
                        string.Format("[{0}] {1}", elledorSafeDisplayMember[column],
                            (sort == SortOrder.Ascending ? "ASC" : "DESC")),
                        DataViewRowState.CurrentRows).ToTable();
                }
            }
        }

        /// <summary>
        /// Measures every sub item's text to find the widest cell in each column. In List view it
        /// sets each width to that cell. In other views it lets AutoResizeColumn fit the header
        /// when the header is wider, otherwise the content.
        /// </summary>
        private void AutoResizeListViewColumns(System.Windows.Forms.ListView lv)
        {
            Size sz;
            int[] maxwidth = new int[lv.Columns.Count];
            // Reading Handle creates the window handle if it does not exist yet. The Graphics
            // object is disposed at the end.
            Graphics g = Graphics.FromHwnd(lv.Handle);

            //to calculate pixel width of each item and store maximum width for later use
            foreach (ListViewItem lvi in lv.Items)
            {
                for (int i = 0; i < lvi.SubItems.Count; i++)
                {
                    SizeF sizef = g.MeasureString(lvi.SubItems[i].Text, lvi.SubItems[i].Font);
                    sz = sizef.ToSize();
                    // Items can have more sub items than there are columns, so widths are only
                    // recorded for existing column indexes.
                    if (i < lv.Columns.Count && sz.Width > maxwidth[i])
                        maxwidth[i] = sz.Width;
                }
            }

            for (int i = 0; i < lv.Columns.Count; i++)
            {
                sz = g.MeasureString(lv.Columns[i].Text, lv.Font).ToSize();

                if (lv.View == System.Windows.Forms.View.List)
                    lv.Columns[i].Width = maxwidth[i];
                else
                    lv.AutoResizeColumn(i, (sz.Width > maxwidth[i] ? System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize : System.Windows.Forms.ColumnHeaderAutoResizeStyle.ColumnContent));
            }

            g.Dispose();
        }

        /// <summary>
        /// Valid means a non-null table with at least one column. It can have zero rows.
        /// </summary>
        bool IsValidDataSource()
        {
            bool retBool = false;

            try
            {
                // Any exception while reading DataSource is swallowed and the source is reported
                // as invalid.
                if (DataSource != null && DataSource.Columns.Count > 0)
                    retBool = true;
            }
            catch
            {
            }

            return retBool;
        }

        /// <summary>
        /// Owner-draw handler for headers: fills the header bounds with the supplied back colour
        /// and writes the header text over it. Drawing errors are swallowed.
        /// </summary>
        private void ElledorListView_DrawColumnHeader(object sender, System.Windows.Forms.DrawListViewColumnHeaderEventArgs e)
        {
            try
            {
                Brush back = new SolidBrush(e.BackColor);
                Brush fore = new SolidBrush(e.ForeColor);
                string drawText = e.Header.Text;

                e.Graphics.FillRectangle(back, e.Bounds);
                e.Graphics.DrawString(drawText, e.Font, fore, e.Bounds);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Owner-draw handler for a whole item. Selected items use the system active-caption
        /// colours. Other items take colours from the DataSource row at the item's index through
        /// WindowsMethods.SafeColorMember, with the item's own colours as the fallback.
        /// </summary>
        private void ElledorListView_DrawItem(object sender, System.Windows.Forms.DrawListViewItemEventArgs e)
        {
            try
            {
                Brush back;
                Brush fore;
                string drawText = string.Empty;

                if (e.Item.Selected)
                {
                    back = new SolidBrush(Color.FromKnownColor(KnownColor.ActiveCaption));
                    fore = new SolidBrush(Color.FromKnownColor(KnownColor.ActiveCaptionText));
                }
                else
                {
                    if (IsValidDataSource() == true)
                    {
                        back = new SolidBrush(WindowsMethods.SafeColorMember(DataSource, e.ItemIndex, elledorSafeColorBackgroundMember, e.Item.BackColor));
                        fore = new SolidBrush(WindowsMethods.SafeColorMember(DataSource, e.ItemIndex, elledorSafeColorForgroundMember, e.Item.ForeColor));
                    }
                    else
                    {
                        back = new SolidBrush(e.Item.BackColor);
                        fore = new SolidBrush(e.Item.ForeColor);
                    }
                }
                drawText = e.Item.Text;
                e.Graphics.FillRectangle(back, e.Bounds);
                e.Graphics.DrawString(drawText, e.Item.Font, fore, e.Bounds);

                // SubItems includes index 0, which holds the item's own text, so each cell is
                // filled and written within its own sub item bounds.
                for (int x = 0; x < e.Item.SubItems.Count; x++)
                {
                    drawText = e.Item.SubItems[x].Text;

                    e.Graphics.FillRectangle(back, e.Item.SubItems[x].Bounds);
                    e.Graphics.DrawString(drawText, e.Item.SubItems[x].Font, fore, e.Item.SubItems[x].Bounds);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Owner-draw handler for a single cell. It picks colours the same way as
        /// ElledorListView_DrawItem and writes the cell text in the item's font.
        /// </summary>
        private void ElledorListView_DrawSubItem(object sender, System.Windows.Forms.DrawListViewSubItemEventArgs e)
        {
            try
            {
                Brush back;
                Brush fore;
                string drawText = string.Empty;

                if (e.Item.Selected)
                {
                    back = new SolidBrush(Color.FromKnownColor(KnownColor.ActiveCaption));
                    fore = new SolidBrush(Color.FromKnownColor(KnownColor.ActiveCaptionText));
                }
                else
                {
                    if (IsValidDataSource() == true)
                    {
                        back = new SolidBrush(WindowsMethods.SafeColorMember(DataSource, e.ItemIndex, elledorSafeColorBackgroundMember, e.Item.BackColor));
                        fore = new SolidBrush(WindowsMethods.SafeColorMember(DataSource, e.ItemIndex, elledorSafeColorForgroundMember, e.Item.ForeColor));
                    }
                    else
                    {
                        back = new SolidBrush(e.Item.BackColor);
                        fore = new SolidBrush(e.Item.ForeColor);
                    }
                }
                drawText = e.SubItem.Text;
                e.Graphics.FillRectangle(back, e.Bounds);
                e.Graphics.DrawString(drawText, e.Item.Font, fore, e.Bounds);
            }
            catch
            {
            }
        }

        private void SetDrawMethod()
        {
        }

        /// <summary>
        /// Fires for every selection change, including those made while loading, because
        /// elledorIsDirty ignores a true value then.
        /// </summary>
        private void ElledorListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            elledorIsDirty = true;
        }

        #endregion

        #region Designer Members

        /// <summary>
        /// The components container owns errorProvider1, so disposing it releases the error
        /// provider before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the error provider inside the components container and attaches the check,
        /// selection, draw and click handlers. BeginInit and EndInit bracket the provider's setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            this.ItemChecked += new ItemCheckedEventHandler(ElledorListView_ItemChecked);
            this.DrawItem += new DrawListViewItemEventHandler(ElledorListView_DrawItem);
            this.SelectedIndexChanged += new EventHandler(ElledorListView_SelectedIndexChanged);
            this.DrawSubItem += new DrawListViewSubItemEventHandler(ElledorListView_DrawSubItem);
            this.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(ElledorListView_ItemSelectionChanged);
            this.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(ElledorListView_DrawColumnHeader);
            this.Click += new EventHandler(ElledorListView_Click);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Explicit implementation that hands the base Columns collection to IControlListView
        /// callers.
        /// </summary>
        ListView.ColumnHeaderCollection IControlListView.Columns
        {
            get { return this.Columns; }
        }
        #endregion
    }

}
