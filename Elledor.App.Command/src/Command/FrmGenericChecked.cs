/*
 * Shows the rows of Values.Items in a list view and lets the user check them, or select one when
 * CheckedMax is 1, then writes the chosen values to Values.CheckedItems and closes with OK, or
 * closes with Cancel from Back or Escape. OnLoad builds the filter row, list mode and columns from
 * Values, so callers must fill Values after construction and before showing the form. Filtering
 * opens a nested instance of this same form that lists one column's distinct values. The rows
 * whose value was picked are kept in _FilteredItems, and each later filter narrows that set until
 * Clear Filter restores every row. The sort column and direction live in fields, so every refill
 * is re-sorted the same way.
 */
using Elledor.App.Command.Properties;
using Elledor.UIControls;
using Elledor.UIControls.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Elledor.App.Command
{
    public partial class FrmGenericChecked : Form
    {
        /// <summary>
        /// Column the list is sorted by; seeded from Values.SortMember in OnLoad and changed by
        /// header clicks.
        /// </summary>
        private int _listViewSortOrderColumn = 0;
        private bool _usePrintMode = false;

        private SortOrder _listViewSortOrder = SortOrder.Ascending;
        /// <summary>
        /// Copies of the rows that passed the filters so far, keyed like Values.Items. An empty
        /// dictionary means no filter is active, which _btnSelect_Click uses to choose between
        /// building from Values.Items and narrowing this set.
        /// </summary>
        private Dictionary<string, List<string>> _FilteredItems = new Dictionary<string, List<string>>();

        private bool _showSelectAll = true;
        private bool _showDeselectAll = true;

        public FrmGenericChecked()
        {
            // Values exists from construction on; OnLoad is the only place in this form that reads
            // its setup fields.
            Values = new FrmEditCheckedValues();

            InitializeComponent();
        }

        public FrmEditCheckedValues Values { get; private set; }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Determines whether the 'Save' button will be displayed as a 'Print' button.")]
        [System.ComponentModel.DefaultValue(false)]
        public Boolean UsePrintMode
        {
            get { return _usePrintMode; }
            set
            {
                // Images change only on an actual change of mode; Print and Save differ only in
                // the images of the same button, which still runs _hvrSave_Click.
                if (_usePrintMode != value)
                {
                    if (value)
                    {
                        _hvrSave.MouseOutImage = Resources.BtnPrint_Off;
                        _hvrSave.MouseOverImage = Resources.BtnPrint_On;
                    }
                    else
                    {
                        _hvrSave.MouseOutImage = Resources.BtnSave_Off;
                        _hvrSave.MouseOverImage = Resources.BtnSave_On;
                    }

                    _usePrintMode = value;
                }
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("The image to display in the form's header.")]
        public Image HeaderImage
        {
            get { return _pbxTitle.Image; }
            set { _pbxTitle.Image = value; }
        }

        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Shows or hides the 'Select All' button.")]
        public Boolean ShowSelectAll
        {
            get { return _showSelectAll; }
            set
            {
                if (_showSelectAll != value)
                {
                    if (value)
                    {
                        // The toolbar columns have absolute widths, so showing restores the column
                        // to the button's width (75 from the designer). Hiding sets it to 0, and
                        // the last column, at 100 percent, takes the freed space.
                        _toolbarLayout.ColumnStyles[2].Width = _hvrSelectAll.Width;
                        _hvrSelectAll.Visible = true;
                    }
                    else
                    {
                        _toolbarLayout.ColumnStyles[2].Width = 0;
                        _hvrSelectAll.Visible = false;
                    }

                    _showSelectAll = value;
                }
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Shows or hides the 'Deselect All' button.")]
        public Boolean ShowDeselectAll
        {
            get { return _showDeselectAll; }
            set
            {
                if (_showDeselectAll != value)
                {
                    if (value)
                    {
                        _toolbarLayout.ColumnStyles[3].Width = _hvrDeselectAll.Width;
                        _hvrDeselectAll.Visible = true;
                    }
                    else
                    {
                        _toolbarLayout.ColumnStyles[3].Width = 0;
                        _hvrDeselectAll.Visible = false;
                    }

                    _showDeselectAll = value;
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            #region FilterBy

            // The filter row appears only with more than one column and SupportFiltering set,
            // defaulting to the first header. Otherwise its row is collapsed to height 0 and its
            // controls are disabled.
            if (Values.ColumnHeaders.Count > 1 && Values.SupportFiltering)
            {
                _cboFilter.Fill(Values.ColumnHeaders);
                _cboFilter.elledorSelectedValues = new string[] { Values.ColumnHeaders[0] };
                _btnClearFilter.Enabled = false;
            }
            else
            {
                _contentLayout.RowStyles[0].SizeType = SizeType.Absolute;
                _contentLayout.RowStyles[0].Height = 0;
                _btnSelect.Enabled = false;
                _btnClearFilter.Enabled = false;
                _cboFilter.Enabled = false;
            }

            #endregion FilterBy

            #region ListView

            // A CheckedMax of 1 switches to plain single-row selection: no checkboxes, limits
            // moved to the selected min and max, and both toolbar toggle buttons hidden because
            // they only change checkboxes. Otherwise checkboxes enforce the checked min and max.
            if (Values.CheckedMax == 1)
            {
                _lvItemList.CheckBoxes = false;
                _lvItemList.MultiSelect = false;
                _lvItemList.elledorSelectedMax = Values.CheckedMax;
                _lvItemList.elledorSelectedMin = Values.CheckedMin;

                ShowSelectAll = false;
                ShowDeselectAll = false;
            }
            else
            {
                _lvItemList.CheckBoxes = true;
                _lvItemList.MultiSelect = false;
                _lvItemList.elledorCheckedMax = Values.CheckedMax;
                _lvItemList.elledorCheckedMin = Values.CheckedMin;
            }

            _lvItemList.elledorColumnAutoSize = Values.ColumnAutoSize;

            // Widths are matched to headers by index and ignored under auto size. With 3 headers
            // and 2 widths, the third column gets the default width.
            for (int c = 0; c < Values.ColumnHeaders.Count; c++)
            {
                if (Values.ColumnAutoSize)
                    _lvItemList.Columns.Add(Values.ColumnHeaders[c]);
                else
                    if (c < Values.ColumnWidths.Count)
                        _lvItemList.Columns.Add(Values.ColumnHeaders[c], Values.ColumnWidths[c]);
                    else
                        _lvItemList.Columns.Add(Values.ColumnHeaders[c]);
            }

            _listViewSortOrderColumn = Values.SortMember;
            _lvItemList.Fill(Values.Items, Values.SortMember);

            // The starting values go to checked or selected values to match the mode chosen above;
            // _hvrSave_Click reads back from the same side.
            if (_lvItemList.CheckBoxes)
                _lvItemList.elledorCheckedValues = Values.CheckedItems.ToArray();
            else
                _lvItemList.elledorSelectedValues = Values.CheckedItems.ToArray();

            #endregion ListView
        }

        /// <summary>
        /// KeyPreview is set in the designer, so the form sees these keys before the focused
        /// control. Escape acts as Back and Enter as Save.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // escape
            if (e.KeyChar == (char)Keys.Escape)
            {
                e.Handled = true;
                _hvrBack_Click(this, EventArgs.Empty);
            }
            // enter
            else if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true;
                _hvrSave_Click(this, EventArgs.Empty);
            }

            base.OnKeyPress(e);
        }

        private void _hvrBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void _hvrSave_Click(object sender, EventArgs e)
        {
            // If validation fails, the dialog stays open and Values.CheckedItems is left as it
            // was.
            if (!this.ValidateControls()) return;

            if (_lvItemList.CheckBoxes)
                Values.CheckedItems = CommonMethods.ArrayToList<string>(_lvItemList.elledorCheckedValues);
            else
                Values.CheckedItems = CommonMethods.ArrayToList<string>(_lvItemList.elledorSelectedValues);

            DialogResult = DialogResult.OK;
        }

        private void SelectAllToggle(object sender, EventArgs e)
        {
            // Both toolbar buttons share this handler, and the sender decides between checking and
            // unchecking. Only the rows currently in the list view are touched, so under a filter
            // the hidden rows keep their state.
            bool value = (sender == _hvrSelectAll);

            foreach (ListViewItem item in _lvItemList.Items)
            {
                item.Checked = value;
            }
        }

        private void _btnSelect_Click(object sender, EventArgs e)
        {
            // Nothing happens without a chosen filter column. Past this point, Clear Filter ends
            // up enabled whether or not the nested dialog returned OK.
            if (_cboFilter.SelectedIndex < 0)
                return;

            int columnIndex = _cboFilter.SelectedIndex;

            // The nested dialog shows one column, named after the chosen filter, whose items are
            // keyed by the value itself, so duplicates collapse. Rows with values A, B, A in that
            // column give the two items A and B. With a filter active, only values from the
            // remaining rows are offered.
            using (FrmGenericChecked frm = new FrmGenericChecked())
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.UsePrintMode = UsePrintMode;
                frm.HeaderImage = HeaderImage;

                frm.Values.ColumnHeaders = new List<string>(1);
                frm.Values.ColumnHeaders.Add(_cboFilter.SelectedValue());

                Dictionary<string, List<string>> items = new Dictionary<string, List<string>>();
                List<string> newItem;

                if (_FilteredItems.Count > 0)
                {
                    foreach (List<string> item in _FilteredItems.Values)
                    {
                        if (!items.ContainsKey(item[columnIndex]))
                        {
                            newItem = new List<string>();
                            newItem.Add(item[columnIndex]);
                            items.Add(item[columnIndex], newItem);
                        }
                    }
                }
                else
                {
                    foreach (List<string> item in Values.Items.Values)
                    {
                        if (!items.ContainsKey(item[columnIndex]))
                        {
                            newItem = new List<string>();
                            newItem.Add(item[columnIndex]);
                            items.Add(item[columnIndex], newItem);
                        }
                    }
                }

                frm.Values.ColumnAutoSize = true;
                frm.Values.Items = items;
                frm.Values.SortMember = 0;
                // At least one value must be picked. With filtering off, the nested dialog
                // collapses its own filter row.
                frm.Values.CheckedMin = 1;
                frm.Values.SupportFiltering = false;

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    List<string> checkedItems = frm.Values.CheckedItems;

                    // With a filter active, rows whose value in the column was not picked are
                    // removed, gathering keys first because a dictionary cannot change during its
                    // own enumeration. Without one, matching rows are copied out of Values.Items,
                    // so filtering never alters Values.Items. Picking B from A, B, A keeps only
                    // the B row.
                    if (_FilteredItems.Count > 0)
                    {
                        List<string> removeList = new List<string>();

                        foreach (string key in _FilteredItems.Keys)
                        {
                            if (!checkedItems.Contains(_FilteredItems[key][columnIndex]))
                                removeList.Add(key);
                        }

                        foreach (string item in removeList)
                        {
                            _FilteredItems.Remove(item);
                        }
                    }
                    else
                    {
                        foreach (string key in Values.Items.Keys)
                        {
                            if (checkedItems.Contains(Values.Items[key][columnIndex]))
                            {
                                List<string> addItem = new List<string>();

                                foreach (string item in Values.Items[key])
                                {
                                    addItem.Add(item);
                                }

                                _FilteredItems.Add(key, addItem);
                            }
                        }
                    }

                    // The filtered rows replace the list, then the current sort column and
                    // direction are applied again.
                    _lvItemList.Fill(_FilteredItems);
                    _lvItemList.Sort(_listViewSortOrderColumn, _listViewSortOrder);
                }
            }

            _btnClearFilter.Enabled = true;
        }

        private void _btnClearFilter_Click(object sender, EventArgs e)
        {
            // Refilling from Values.Items brings back every row; clearing _FilteredItems makes the
            // next filter start from the full set.
            _lvItemList.Fill(Values.Items);
            _lvItemList.Sort(_listViewSortOrderColumn, _listViewSortOrder);
            _FilteredItems.Clear();

            _btnClearFilter.Enabled = false;
        }

        private void _lvItemList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the sorted column flips the direction, while a new column keeps the current
            // direction. Ascending on column 0, a click on 0 gives descending, and then a click on
            // 2 sorts column 2 descending.
            if (_listViewSortOrderColumn == e.Column)
            {
                if (_listViewSortOrder == SortOrder.Ascending)
                    _listViewSortOrder = SortOrder.Descending;
                else
                    _listViewSortOrder = SortOrder.Ascending;
            }

            _listViewSortOrderColumn = e.Column;

            _lvItemList.Sort(_listViewSortOrderColumn, _listViewSortOrder);
        }

        private void _lvItemList_DoubleClick(object sender, EventArgs e)
        {
            // A double-click saves only in single-selection mode, where it picks the clicked row
            // and closes; in checkbox mode it does nothing here.
            if (!_lvItemList.CheckBoxes)
                _hvrSave_Click(this, EventArgs.Empty);
        }
    }
}
