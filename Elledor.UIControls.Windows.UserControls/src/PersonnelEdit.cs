/*
 * A user control for editing one person: ID, last and first name, organization, rank, birth date
 * and a two-list qualification picker. elledorInit_Control loads the qualification rows, fills the
 * organization and rank combo boxes, binds the text fields to person table columns and sets up
 * both list views. It must run before the Values setter, which pushes a PersonnelEditValues object
 * into the controls and splits the qualifications between the lists; the getter reads the controls
 * back into that same object. Buttons and double-clicks move items between the two lists, and bool
 * fields keep the dirty, clear and error-clear calls from re-entering themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows.Controls;

namespace Elledor.UIControls.Windows.UserControls.Incident
{
    public partial class PersonnelEdit : UserControl, IUserControl
    {
        // Private fields
        private ErrorProvider errTraxPerson = new ErrorProvider();
        /// <summary>
        /// Passed to FillByCategory in elledorInit_Control to load ranks, so set IncidentID before
        /// calling init.
        /// </summary>
        private int _IncidentID = int.MinValue;
        /// <summary>
        /// Copy of the qualification rows sorted by description, built in elledorInit_Control; it
        /// stays null until then, and the Values setter iterates it.
        /// </summary>
        private DataTable tableQualificationTable;
        private bool bInit ;
        private bool bIsDirty ;
        /// <summary>
        /// Set only while CommonMethods.Clear runs, so a nested elledorClear call made from inside
        /// it returns at once; bstiErrPrvdrClear does the same for elledorErrPrvdrClear.
        /// </summary>
        private bool bstiClear;
        private bool bstiErrPrvdrClear;

        /// <summary>
        /// Null until the setter receives a non-null value; the getter writes into this same object
        /// and returns it, so the caller's instance is changed in place.
        /// </summary>
        private PersonnelEditValues _Values;

        public PersonnelEdit()
        {
            InitializeComponent();
        }

        public int IncidentID
        {
            get { return _IncidentID; }
            set { _IncidentID = value; }
        }

        public void elledorInit_Control()
        {
            // The guard only blocks a nested call made while this method is still running. The end
            // of the method clears it again, so a later call runs the whole setup a second time,
            // including the column adds.
            if (bInit) return;
            bInit = true;

            Elledor.DataAccess.Model.Incident.QualificationTable qualT = new QualificationTable();
            qualT.Fill(); 
            // The empty filter keeps every current row, and ToTable copies them into a new table
            // in description order.
            tableQualificationTable = new DataView(qualT.DataTable, "",
                Qualification.C_DESCRIPTION, DataViewRowState.CurrentRows).ToTable();

            ReferenceTable refT = new ReferenceTable();
            TraxPersonTable person = new TraxPersonTable();
            TraxOrganizationTable orgTraxT = new TraxOrganizationTable();
            IncidentReferenceTable incRefT = new IncidentReferenceTable();

            errTraxPerson.SetIconAlignment(lblIdentityCode, ErrorIconAlignment.MiddleRight);
            errTraxPerson.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;

            // The filter text becomes "ParentOrgTraxID IS NULL", so only organizations with no
            // parent are listed.
            CControl.FillIncidentTraxOrganization(cboOrganization,
                string.Format("{0} IS NULL",
                TraxOrganizationTable.ColumnEnum.ParentOrgTraxID.ToString()),
                TraxOrganization.C_NAME, "");

            cboOrganization.elledorSelectedMin = 1; // Select at least one
            cboOrganization.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;

            // Each field gets the INCIDENT model, the person table name and its own column name as
            // text from the column enum.
            txtIdentityCode.elledorModel = Elledor.DataAccess.Common.Model.INCIDENT;
            txtIdentityCode.elledorTableName = person.TableName;
            txtIdentityCode.elledorTableFieldName = TraxPersonTable.ColumnIndex.IdentityCode.ToString();
            txtIdentityCode.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;

            txtLastName.elledorModel = Elledor.DataAccess.Common.Model.INCIDENT;
            txtLastName.elledorTableName = person.TableName;
            txtLastName.elledorTableFieldName = TraxPersonTable.ColumnIndex.LastName.ToString();
            txtLastName.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;

            txtFirstName.elledorModel = Elledor.DataAccess.Common.Model.INCIDENT;
            txtFirstName.elledorTableName = person.TableName;
            txtFirstName.elledorTableFieldName = TraxPersonTable.ColumnIndex.FirstName.ToString();
            txtFirstName.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;

            cboRank.elledorModel = Elledor.DataAccess.Common.Model.INCIDENT;
            cboRank.elledorTableName = person.TableName;
            cboRank.elledorTableFieldName = TraxPersonTable.ColumnIndex.OrgRank.ToString();
            cboRank.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            // Rank, Fill the existing ones 
            incRefT.FillByCategory(IncidentID, Enum_ReferenceCategory.IncidentRank, IncidentReferenceTable.Enum_Columns.Description, true);
            // Value and display both use Description, so the rank's value is its text; the getter
            // reads cboRank.Text rather than a key.
            cboRank.ValueMember = IncidentReferenceTable.Enum_Columns.Description.ToString();
            cboRank.DisplayMember = IncidentReferenceTable.Enum_Columns.Description.ToString();

            cboRank.DataSource = new DataView(incRefT.DataTable, "",
                IncidentReferenceTable.Enum_Columns.Description.ToString(), DataViewRowState.CurrentRows).ToTable();


            dtDOB.ElledorMinDate = new DateTime(1900, 1, 1);
            // Taken once, when init runs, so the upper limit does not move forward while the
            // control stays open.
            dtDOB.ElledorMaxDate = DateTime.Now;
            dtDOB.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            dtDOB.ShowCheckBox = true;

            //-----------------------------------
            lvQuals.View = System.Windows.Forms.View.Details;
            lvQuals.MultiSelect = true;
            lvQuals.HideSelection = false;
            lvQuals.FullRowSelect = true;
            lvQuals.CheckBoxes = false;
            lvQuals.elledorColumnAutoSize = true;
            lvQuals.AllowColumnReorder = true;
            lvQuals.Columns.Add("Code");
            lvQuals.Columns.Add("Description");

            // All qualifications go into the available list here, keyed by code; the Values setter
            // later splits them.
            CommonMethods.Fill(lvQuals, tableQualificationTable, new [] {Qualification.C_CODE.ToString(), Qualification.C_DESCRIPTION.ToString()}, Qualification.C_CODE.ToString());

            //-----------------------------------
            lvSelectedQuals.View = System.Windows.Forms.View.Details;
            lvSelectedQuals.MultiSelect = true;
            lvSelectedQuals.HideSelection = false;
            lvSelectedQuals.FullRowSelect = true;
            lvSelectedQuals.CheckBoxes = false;
            lvSelectedQuals.elledorColumnAutoSize = true;
            lvSelectedQuals.AllowColumnReorder = true;
            lvSelectedQuals.DataSource = null;
            // someone could have filled it already during an earlier load
            lvSelectedQuals.Items.Clear();
            lvSelectedQuals.Columns.Add("Code");
            lvSelectedQuals.Columns.Add("Description");

            // The nullable settings below follow this call, so they are the ones in force once
            // init returns.
            CControl.InitControls(this, new Table[] { refT, person, orgTraxT});

            // ID and both names are required, matching their red starred labels; birth date and
            // rank may be left empty.
            txtIdentityCode.elledorIsNullable = false;
            txtLastName.elledorIsNullable = false;
            txtFirstName.elledorIsNullable = false;
            dtDOB.elledorIsNullable = true;
            cboRank.elledorIsNullable = true;

            bInit = false;
        }

        public bool elledorValidate_Control()
        {
            bool bIsOk = true;

            // Removes any message set by SetError and returns true without checking a field.
            errTraxPerson.Clear();

            return bIsOk;
        }

        public void SetError(string ErrorMessage)
        {
            // The icon appears beside the ID label, aligned MiddleRight by init, not beside the
            // text box.
            errTraxPerson.SetError(lblIdentityCode, ErrorMessage);

        }
        /// <summary>
        /// The field bIsDirty is a re-entry guard, and the local bReturn holds the result.
        /// A nested call made during CommonMethods.IsDirty finds the field set and returns false.
        /// </summary>
        public bool elledorIsDirty()
        {
            bool bReturn = false;
            if (!this.bIsDirty)
            {
                this.bIsDirty = true;
                bReturn = CommonMethods.IsDirty(this);
                this.bIsDirty = false;
            }
            return bReturn;
        }

        public void elledorClear()
        {
            if (!bstiClear)
            {
                bstiClear = true;
                CommonMethods.Clear(this);
                bstiClear = false;
            }
        }

        public void elledorErrPrvdrClear()
        {
            if (!bstiErrPrvdrClear)
            {
                bstiErrPrvdrClear = true;
                CommonMethods.ErrPrvdrClear(this);
                bstiErrPrvdrClear = false;
            }
        }

        public PersonnelEditValues Values
        {
            get
            {
                if (_Values != null)
                {
                    // The selected organization value is read with int.MinValue as fallback text,
                    // then converted to an int.
                    _Values.traxPerson.OrgTraxID = CommonMethods.ReadInt32(CommonMethods.SelectedValue(cboOrganization, int.MinValue.ToString()));

                    // Names and ID are trimmed, so "  Smith " is stored as "Smith".
                    _Values.traxPerson.IdentityCode = txtIdentityCode.Text.Trim();
                    _Values.traxPerson.LastName = txtLastName.Text.Trim();
                    _Values.traxPerson.FirstName = txtFirstName.Text.Trim();
                    _Values.traxPerson.OrgRank = cboRank.Text.Trim();
                    _Values.BirthDate = CommonMethods.ElledorDateGet(dtDOB);
                    // Reset on every read, then set only when typed text matches no list item.
                    // FindStringExact ignores case: with "Captain" listed, "captain" gives false,
                    // "Captian" gives -1 and so true, and empty text stays false. An exception
                    // leaves it false.
                    _Values.RankIsNew = false;

                    try
                    {
                        if (cboRank.Text.Length > 0 && cboRank.FindStringExact(cboRank.Text) < 0)
                            _Values.RankIsNew = true;
                    }
                    catch
                    {
                    }

                    // The codes of every item now in the selected list, whether or not it is
                    // highlighted.
                    _Values.QualificationCodes = lvSelectedQuals.elledorAllValues;
                }
                return _Values;
            }
            set
            {
                // A null value is ignored; the earlier object and the controls stay as they were.
                if (value == null) return;

                _Values = value;
                // With no person object, _Values is replaced but no control changes.
                if (_Values.traxPerson != null)
                {
                    cboOrganization.elledorSelectedValues = new string[] { _Values.traxPerson.OrgTraxID.ToString() };
                    txtIdentityCode.Text = _Values.traxPerson.IdentityCode;
                    txtLastName.Text = _Values.traxPerson.LastName;
                    txtFirstName.Text = _Values.traxPerson.FirstName;

                    cboRank.Text = _Values.traxPerson.OrgRank;
                    // An empty rank also clears the selection, so no stale list item stays chosen.
                    if (string.IsNullOrEmpty(cboRank.Text)) cboRank.SelectedIndex = -1;
                    
                    // A birth date equal to DateTime.MinValue, or one ReadDateTime falls back on,
                    // leaves the picker unchecked; any other date is set and checked.
                    if (DateTime.MinValue.Equals(
                        CommonMethods.ReadDateTime(_Values.BirthDate, DateTime.MinValue)))
                    {
                        CommonMethods.ElledorDateSet(dtDOB, DateTime.MinValue);
                        dtDOB.Checked = false;
                    }
                    else
                    {
                        CommonMethods.ElledorDateSet(dtDOB, _Values.BirthDate);
                        dtDOB.Checked = true;
                    }



                    // A code repeated in QualificationCodes makes Add throw, and a null list fails
                    // in the foreach.
                    Dictionary<string, string> dictSelCode = new Dictionary<string, string>();
                    foreach (string sCode in _Values.QualificationCodes)
                    {
                        dictSelCode.Add(sCode, sCode);
                    }
                    Dictionary<string, List<string>> dictUnSelected = new Dictionary<string, List<string>>();
                    Dictionary<string, List<string>> dictSelected = new Dictionary<string, List<string>>();
                    
                    // Each qualification row goes to exactly one list, selected or available. The
                    // rows come sorted by description from elledorInit_Control, so this method
                    // must run after it. A code repeated in the table throws on Add.
                    foreach (DataRow row in tableQualificationTable.Rows)
                    {
                        var listItem = new List<string>();
                        string temp = DataUtility.ReadString(row[Qualification.C_CODE]);
                        listItem.Add(temp);
                        listItem.Add(DataUtility.ReadString(row[Qualification.C_DESCRIPTION]));
                        if (dictSelCode.ContainsKey(temp))
                            dictSelected.Add(temp, listItem);
                        else
                            dictUnSelected.Add(temp, listItem);
                    }
                    // Both lists are rebuilt from the split, so items moved before this call are
                    // replaced.
                    CommonMethods.Fill(lvQuals, dictUnSelected, 1);
                    CommonMethods.Fill(lvSelectedQuals, dictSelected, 1);

                    // Runs last so the values just loaded do not count as user edits.
                    CommonMethods.IsDirtyClear(this);
                }
            }
        }

        // This is where we Add or Remove items from listviews
        private void QualsAdd()
        {
            // Copies each highlighted item into the selected list. The first non-empty subitem
            // becomes the item text and later ones become subitems, so "A1" with "First aid"
            // copies as-is; with an empty code, the description becomes the text.
            foreach (int index in lvQuals.SelectedIndices)
            {
                ListViewItem lviNew = new ListViewItem();
                lviNew.Name = lvQuals.Items[index].Name;
                foreach (ListViewItem.ListViewSubItem lvsI in lvQuals.Items[index].SubItems)
                {
                    if (lviNew.Text.Length > 0)
                        lviNew.SubItems.Add(lvsI.Text);
                    else
                        lviNew.Text = lvsI.Text;
                }
                lvSelectedQuals.Items.Add(lviNew);
            }
            // Re-sorts using a comparer built with column 1, the Description column, so moved
            // items sit in description order.
            lvSelectedQuals.ListViewItemSorter = new ListViewItemComparer(1);
            lvSelectedQuals.elledorColumnAutoSize = true;

            // Removal runs after copying because removing inside the index loop would shift the
            // indices still to be read.
            while (lvQuals.SelectedItems.Count > 0)
                lvQuals.SelectedItems[0].Remove();
        }

        /// <summary>
        /// Mirror of QualsAdd: copies highlighted selected items back to the available list, sorts
        /// it, then removes them.
        /// </summary>
        private void QualsRemove()
        {
            foreach (int index in lvSelectedQuals.SelectedIndices)
            {
                ListViewItem lviNew = new ListViewItem();
                lviNew.Name = lvSelectedQuals.Items[index].Name;
                foreach (ListViewItem.ListViewSubItem lvsI in lvSelectedQuals.Items[index].SubItems)
                {
                    if (lviNew.Text.Length > 0)
                        lviNew.SubItems.Add(lvsI.Text);
                    else
                        lviNew.Text = lvsI.Text;
                }
                lvQuals.Items.Add(lviNew);
            }
            lvQuals.ListViewItemSorter = new ListViewItemComparer(1);
            lvQuals.elledorColumnAutoSize = true;

            while (lvSelectedQuals.SelectedItems.Count > 0)
                lvSelectedQuals.SelectedItems[0].Remove();
        }

        /// <summary>
        /// Buttons and double-clicks call the same move methods, so both ways of moving behave
        /// alike.
        /// </summary>
        private void btnQualAdd_Click(object sender, EventArgs e)
        {
            QualsAdd();
        }

        private void btnQualRemove_Click(object sender, EventArgs e)
        {
            QualsRemove();
        }
        // Handle Double Click to add/remove from Available Qual List box
        private void lvQuals_DoubleClick(object sender, EventArgs e)
        {
            QualsAdd();
        }

        // Handle Double Click to add/remove from Selected Qual List box
        private void lvSelectedQuals_DoubleClick(object sender, EventArgs e)
        {
            // With nothing highlighted, both loops do nothing and the list only gets re-sorted.
            QualsRemove();
        }

    }
}
