/*
 * Dialog for attaching a responder to an incident: the ADD tab enters a new person and the FIND
 * tab picks one from a list, and the choice is returned through PersonnelInfo once DialogResult is
 * OK. The constructor loads all responders and marks those already linked to the incident with
 * image 1. It also records their keys in m_assignedItems, and both save paths check that set to
 * reject someone already assigned. SaveFormHandler serves the Save button, list double-click and
 * Enter. SearchHandler serves the Search button and Enter while the search box has focus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Elledor.Common.Configuration;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

using Elledor.UIControls;
using Elledor.UIControls.Windows.UserControls.Incident;

namespace Elledor.App.Command
{
    public partial class FrmPersonnel : Form
    {
        /// <summary>
        /// Every responder loaded by FillWithResponders; used for the duplicate lookup by
        /// organization and identity code and to fetch the chosen row by key.
        /// </summary>
        TraxPersonTable m_personTable = new TraxPersonTable();
        /// <summary>
        /// Direction of the last sort; each header click flips it and a search resets it to
        /// Ascending.
        /// </summary>
        SortOrder m_sortOrder = SortOrder.Ascending;
        /// <summary>
        /// Result exposed by PersonnelInfo; starts as a blank new row bound to the ADD editor and
        /// is replaced when a save succeeds.
        /// </summary>
        PersonnelEditValues m_values = new PersonnelEditValues();
        /// <summary>
        /// TraxIDs already on this incident, stored as both key and value; only the keys are ever
        /// checked.
        /// </summary>
        Dictionary<int, int> m_assignedItems = new Dictionary<int, int>();

        public FrmPersonnel(Incident incident)
        {
            InitializeComponent();

            int incidentID = incident.IncidentID;

            _ctrlResponder.IncidentID = incidentID;

            CommonMethods.ChangeFont(_ctrlResponder, typeof(Label), new Font(this.Font.FontFamily, 10.0f, FontStyle.Regular | FontStyle.Bold));

            CControl.InitControls(this);

            m_personTable.FillWithResponders();

            // The new row is preset with the configured organization and a time-stamp identity
            // code, which together are the pair SaveFormHandler uses to detect an existing
            // responder.
            m_values.traxPerson = m_personTable.NewRow();
            m_values.traxPerson.OrgTraxID = Program.CommandSettings.OrgID;
            m_values.traxPerson.IdentityCode = CommonMethods.DateTimeStamp15();

            _ctrlResponder.Values = m_values;

            // A copy is used so the extra ImageIndex column stays out of m_personTable's own
            // table; every row starts at image 0, the spacer.
            DataTable dt = m_personTable.DataTable.Copy();
            dt.Columns.Add("ImageIndex", typeof(Int32));
            foreach (DataRow row in dt.Rows)
            {
                row["ImageIndex"] = 0;
            }

            IncidentTraxTable incidentTraxTable = new IncidentTraxTable();
            incidentTraxTable.FillByIncident(incidentID);

            int iPos;
            int personnelPK;
            DataRow[] rows;

            for (iPos = 0; iPos < incidentTraxTable.DataTable.Rows.Count; iPos++)
            {
                personnelPK = incidentTraxTable[iPos].TraxID;

                // For a linked key of 42 this builds the filter "<C_TRAXID column> = 42", and the
                // first matching list row gets image 1.
                rows = dt.Select(String.Format("{0} = {1}", IncidentTrax.C_TRAXID, personnelPK));
                if (rows.Length > 0)
                {
                    rows[0]["ImageIndex"] = 1;
                }

                // Recorded even when no list row matched, so the assignment checks still catch
                // this key.
                m_assignedItems[personnelPK] = personnelPK;
            }

            _lvPersonnel.DisplayMember = new string[] {    TraxPerson.C_LASTNAME
                                          , TraxPerson.C_FIRSTNAME
                                          , TraxPerson.C_IDENTITYCODE
                                          , TraxPerson.C_ORGRANK
                                          , TraxPerson.C_CLASS
                                      };
            // Selected values come from this key column, and SaveFormHandler reads them back as an
            // Int32.
            _lvPersonnel.ValueMember = TraxPerson.C_TRAXID;
            _lvPersonnel.DataSource = dt;
        }

        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // KeyPreview is on, so ESC and Enter reach the form here before child controls act on
            // them.
            if (e.KeyChar == (char)27) //ESC
            {
                e.Handled = true;
                DialogResult = DialogResult.Cancel;
                return;
            }
            
            if (e.KeyChar == '\r')
            {
                e.Handled = true;

                if (this.ActiveControl == _txtSearch)
                {
                    SearchHandler(_btnSearch, EventArgs.Empty);
                }
                else
                {
                    SaveFormHandler(_btnSave, EventArgs.Empty);
                }
            }
        }

        private void _btnBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        void SaveFormHandler(object sender, EventArgs e)
        {
            if (_tabs.SelectedTab == _tpgAdd)
            {
                _ctrlResponder.Focus();

                // Stays open when any control fails validation.
                if (!CommonMethods.ValidateControls(this))
                {
                    return;
                }

                // verify this is a new record for the sake of scenario when
                // a record awaiting recommendation was not automatically selected
                if (_ctrlResponder.Values.traxPerson != null
                    && _ctrlResponder.Values.traxPerson.TraxID <= 0)
                {
                    // Only a new record (TraxID zero or less) is looked up, by organization and
                    // identity code; an existing match is refused if already assigned, otherwise
                    // the user may load it in place of the typed row.
                    TraxPerson personnel = m_personTable.SelectByUniqueID(_ctrlResponder.Values.traxPerson.OrgTraxID, _ctrlResponder.Values.traxPerson.IdentityCode);
                    if (personnel != null)
                    {
                        // If person is already assigned alert the user
                        if (m_assignedItems.ContainsKey(personnel.TraxID))
                        {
                            _ctrlResponder.SetError("Responder is assigned");
                            return;
                        }

                        if (MessageBox.Show(String.Format("A Responder by this Organization and Identity Code already exists.\nLoad it?")
                            , "Responder Exists"
                            , MessageBoxButtons.YesNo
                            , MessageBoxIcon.Question
                            ) == DialogResult.Yes)
                        {
                            _ctrlResponder.Values.traxPerson = personnel;
                        }
                        else
                        {
                            _ctrlResponder.SetError("A Responder by this Organization and Identity Code already exists.");
                            return;
                        }
                    }
                }

                // May now hold the existing person loaded above rather than the new row.
                m_values = _ctrlResponder.Values;
            }
            else
            {
                if (_lvPersonnel.elledorSelectedValues.Length <= 0)
                {
                    _lvPersonnel.elledorValidateErrorMsg = "Please Select a Responder";
                    return;
                }

                // The list holds at most one selection (elledorSelectedMax = 1), so element zero
                // is the only selected value.
                int selectedPersonnel = CommonMethods.ReadInt32(_lvPersonnel.elledorSelectedValues[0]);

                // If person is already assigned in this Incident alert the user
                if (m_assignedItems.ContainsKey(selectedPersonnel))
                {
                    _lvPersonnel.elledorValidateErrorMsg = "Selected Responder is assigned";
                    _txtSearch.Focus();
                    return;
                }

                // Fields the ADD editor would fill are reset to empty defaults, since only the
                // stored row is chosen here.
                m_values.traxPerson = m_personTable.SelectByPk(selectedPersonnel);
                m_values.BirthDate = DateTime.MinValue;
                m_values.QualificationCodes = new string[0];
                m_values.RankIsNew = false;
            }

            DialogResult = DialogResult.OK;
        }

        void SearchHandler(object sender, EventArgs e)
        {
            // Clears errors left by an earlier search or save before showing new ones.
            CommonMethods.ErrPrvdrClear(this);

            if (_txtSearch.Text.Length > 0)
            {
                // FindItemWithText returns the first match in current order, so sorting column 0
                // (last name) ascending makes the alphabetically first match win: searching "Sm"
                // with Smythe and Smith selects Smith.
                m_sortOrder = SortOrder.Ascending;
                _lvPersonnel.Sort(0, m_sortOrder);

                ListViewItem element = _lvPersonnel.FindItemWithText(_txtSearch.Text);
                if (element != null)
                {
                    _lvPersonnel.Items[element.Index].Selected = true;
                    _lvPersonnel.Items[element.Index].EnsureVisible();
                    _lvPersonnel.Focus();
                }
            }
            else
            {
                // An empty search box shows an error and leaves the list unchanged.
                _txtSearch.elledorValidateErrorMsg = "Please enter a Responders last name to search for";
            }
        }

        private void _tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_tabs.SelectedTab == _tpgFind)
            {
                _txtSearch.Focus();
            }
        }

        /// <summary>
        /// Meaningful only after an OK result; after Cancel it still holds the initial blank row
        /// unless a save set it earlier.
        /// </summary>
        public PersonnelEditValues PersonnelInfo
        {
            get
            {
                return m_values;
            }
        }

        private void _txtSearch_Enter(object sender, EventArgs e)
        {
            // Selecting all lets the next typed text replace the previous search.
            _txtSearch.SelectAll();
        }

        private void _lvPersonnel_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // One direction is shared by all columns, so after an ascending sort, clicking a
            // different column sorts it descending.
            m_sortOrder = m_sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            _lvPersonnel.Sort(e.Column, m_sortOrder);
        }
    }
}
