/*
 * A Windows Forms user control for editing one team record. elledorInit_Control fills the
 * organization, resource-type, designation and kind dropdowns from reference tables and binds each
 * input to a TraxTeam column. The Values setter loads a TraxTeam into the inputs and resets dirty
 * tracking, and the getter writes the inputs back into that same row object. IncidentID has to be
 * set before initialization because the designation and kind lists are filled per incident. While
 * the Name box has not been focused and the row has no name, Name copies whatever is typed into
 * the ID code.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

using Elledor.App.Common;
using Elledor.App.Common.Validate;

using Elledor.UIControls.Windows.Controls;

namespace Elledor.UIControls.Windows.UserControls.Incident
{
    public partial class TeamEditLandscape : UserControl, IUserControl
    {
        /// <summary>
        /// int.MinValue means no incident was assigned; the value is passed to FillByCategory for
        /// the designation and kind lists, so set it before calling elledorInit_Control.
        /// </summary>
        private int _IncidentID = int.MinValue;

        public int IncidentID
        {
            get { return _IncidentID; }
            set { _IncidentID = value; }
        }

        /// <summary>
        /// Only SetError puts messages on this provider, always against lblIdentityCode;
        /// elledorValidate_Control clears it.
        /// </summary>
        private ErrorProvider errTraxAssignment = new ErrorProvider();

        /// <summary>
        /// Set at the start of elledorInit_Control and reset at its end, so it only stops a nested
        /// call made while initialization is running.
        /// </summary>
        private bool bInit = false;
        private bool bIsDirty = false;

        /// <summary>
        /// Set by txtName_Enter and never reset here; once true, ID code edits no longer copy into
        /// Name.
        /// </summary>
        private bool txtName_Entered = false;

        public TeamEditLandscape()
        {
            InitializeComponent();
        }

        public void elledorInit_Control()
        {
            if (bInit) return;
            bInit = true;

            // multiple DropDownList support
            TraxTeamTable dtTable = new TraxTeamTable();
            ReferenceTable dtNIMSType = new ReferenceTable();
            IncidentReferenceTable dtDesignation = new IncidentReferenceTable();
            IncidentReferenceTable dtSubKind = new IncidentReferenceTable();

            errTraxAssignment.SetIconAlignment(this.lblIdentityCode, ErrorIconAlignment.MiddleRight);
            errTraxAssignment.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;

            // The filter keeps only organizations whose ParentOrgTraxID is null, listed by name;
            // elledorSelectedMin is then raised from the designer's 0 to 1.
            CControl.FillIncidentTraxOrganization(cboOrganization,
                string.Format("{0} IS NULL", TraxOrganizationTable.ColumnEnum.ParentOrgTraxID.ToString()),
                TraxOrganization.C_NAME, "");
            cboOrganization.elledorSelectedMin = 1;
            this.cboOrganization.elledorErrPrvdrIconAlignmentControl = this.lblOrganization;

            // Model, table and field name tie each input to a TraxTeam column, with the field name
            // taken from the column enum's name.
            this.txtIdentityCode.elledorModel = "Incident"; this.txtIdentityCode.elledorTableName = "TraxTeam";
            this.txtIdentityCode.elledorTableFieldName = TraxTeamTable.ColumnIndex.IdentityCode.ToString();
            this.txtIdentityCode.elledorErrPrvdrIconAlignmentControl = this.lblIdentityCode;

            this.txtName.elledorModel = "Incident"; this.txtName.elledorTableName = "TraxTeam";
            this.txtName.elledorTableFieldName = TraxTeamTable.ColumnIndex.Name.ToString();
            this.txtName.elledorErrPrvdrIconAlignmentControl = this.lblName;
            txtName.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;

            this.cboNIMSType.elledorErrPrvdrIconAlignmentControl = this.lblNIMSType;
            cboNIMSType.elledorModel = "Incident"; cboNIMSType.elledorTableName = "TraxTeam";
            cboNIMSType.elledorTableFieldName = TraxTeamTable.ColumnIndex.NIMSType.ToString();
            cboNIMSType.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            dtNIMSType.FillByCategory(Enum_ReferenceCategory.ResourceType,
                ReferenceTable.ReferenceColumn.SortOrder, true);
            cboNIMSType.ValueMember = ReferenceTable.ReferenceColumn.Code.ToString();
            cboNIMSType.DisplayMember = ReferenceTable.ReferenceColumn.Description.ToString();
            // Sorting a DataView by SortOrder and calling ToTable gives the combo a new table
            // already in that order.
            cboNIMSType.DataSource = new DataView(dtNIMSType.DataTable, "", ReferenceTable.ReferenceColumn.SortOrder.ToString(), DataViewRowState.CurrentRows).ToTable();

            this.cboDesignation.elledorIsNullable = true;
            this.cboDesignation.elledorErrPrvdrIconAlignmentControl = this.lblDesignation;
            cboDesignation.elledorModel = "Incident"; cboDesignation.elledorTableName = "TraxTeam";
            cboDesignation.elledorTableFieldName = TraxTeamTable.ColumnIndex.Designation.ToString();
            cboDesignation.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            dtDesignation.FillByCategory(IncidentID,
                Enum_ReferenceCategory.TeamDesignation,
                IncidentReferenceTable.Enum_Columns.Description, true);
            cboDesignation.ValueMember = IncidentReferenceTable.Enum_Columns.Code.ToString();
            cboDesignation.DisplayMember = IncidentReferenceTable.Enum_Columns.Description.ToString();
            cboDesignation.DataSource = new DataView(dtDesignation.DataTable, "", ReferenceTable.ReferenceColumn.Description.ToString(), DataViewRowState.CurrentRows).ToTable();

            this.cboSubKind.elledorIsNullable = true;
            this.cboSubKind.elledorErrPrvdrIconAlignmentControl = this.lblSubKind;
            cboSubKind.elledorModel = "Incident"; cboSubKind.elledorTableName = "TraxTeam";
            cboSubKind.elledorTableFieldName = TraxTeamTable.ColumnIndex.SubKind.ToString();
            cboSubKind.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            dtSubKind.FillByCategory(IncidentID,
                Enum_ReferenceCategory.SubKind,
                IncidentReferenceTable.Enum_Columns.Description, true);
            cboSubKind.ValueMember = IncidentReferenceTable.Enum_Columns.Code.ToString();
            cboSubKind.DisplayMember = IncidentReferenceTable.Enum_Columns.Description.ToString();
            cboSubKind.DataSource = new DataView(dtSubKind.DataTable, "", ReferenceTable.ReferenceColumn.Description.ToString(), DataViewRowState.CurrentRows).ToTable();

            // Passes a fresh TraxTeamTable so the shared helper can set up every child control
            // against the team table.
            CControl.InitControls(this, new Table[] { dtTable });
            bInit = false;
        }

        /// <summary>
        /// Always returns true; the only work is clearing messages left by SetError.
        /// </summary>
        public bool elledorValidate_Control()
        {
            bool field_check = true;

            errTraxAssignment.Clear();
        
            return field_check;
        }

        public void SetError(string ErrorMessage)
        {
            errTraxAssignment.SetError(this.lblIdentityCode, ErrorMessage);
        }

        /// <summary>
        /// Determines if the UserControl has been changed by the user
        /// </summary>
        /// <returns>true = dirty, false = clean</returns>
        public bool elledorIsDirty()
        {
            // bIsDirty guards against re-entry while CommonMethods.IsDirty walks the control; a
            // nested call returns false instead of recursing.
            bool bReturn = false;

            if (!bIsDirty)
            {
                bIsDirty = true;
                bReturn = CommonMethods.IsDirty(this);
                bIsDirty = false;
            }
            return bReturn;
        }

        /// <summary>
        /// Clear the User controls from user input to make a fresh control.
        /// </summary>
        private bool bstiClear = false;
        /// <summary>
        /// Same re-entry guard pattern as elledorIsDirty, here around CommonMethods.Clear.
        /// </summary>
        public void elledorClear()
        {              
            if (!bstiClear)
            {
                bstiClear = true;
                CommonMethods.Clear(this);
                bstiClear = false;
            }
        }

        /// <summary>
        /// Clear the User controls from Error Providers.
        /// </summary>
        private bool bstiErrPrvdrClear = false;
        /// <summary>
        /// Same re-entry guard, around CommonMethods.ErrPrvdrClear.
        /// </summary>
        public void elledorErrPrvdrClear()
        {
            if (!bstiErrPrvdrClear)
            {
                bstiErrPrvdrClear = true;
                CommonMethods.ErrPrvdrClear(this);
                bstiErrPrvdrClear = false;
            }
        }

        /// <summary>
        /// The row last given to the Values setter; the getter updates and returns this same
        /// instance, and it stays null until a non-null row is set.
        /// </summary>
        private TraxTeam _Row = null;

        public TraxTeam Values
        {
            get
            {
                // With no row loaded the getter returns null without reading any input.
                // Organization and NIMS type fall back to int.MinValue when nothing is selected;
                // designation and kind store the displayed text rather than a code, and Level is
                // always written as 8.
                if (_Row != null)
                {
                    _Row.OrgTraxID = CommonMethods.ReadInt32(CommonMethods.SelectedValue(cboOrganization, int.MinValue.ToString()));
                    _Row.IdentityCode = txtIdentityCode.Text.Trim();
                    _Row.Name = txtName.Text.Trim();
                    _Row.NIMSType = CommonMethods.ReadInt32(CommonMethods.SelectedValue(cboNIMSType, int.MinValue.ToString()));
                    _Row.Designation = this.cboDesignation.Text;
                    _Row.SubKind = this.cboSubKind.Text;
                    _Row.Level = 8;
                }
                return _Row;
            }
            set
            {
                // A null value is ignored, leaving the previous row and the inputs as they were.
                if (value == null) { return; }
                _Row = value;
                cboOrganization.elledorSelectedValues = new string[] { _Row.OrgTraxID.ToString() };
                txtIdentityCode.Text = _Row.IdentityCode;
                txtName.Text = _Row.Name;
                // A negative NIMS type, such as an unset int.MinValue, is replaced in the caller's
                // row with the None resource type before it is selected.
                if (_Row.NIMSType < 0)
                {
                    // default type if not already present
                    _Row.NIMSType = (int)Enumerations.Enum_ResourceType.None;
                } // end if (_Row.NIMSType < 0)
                cboNIMSType.elledorSelectedValues = new string[] { _Row.NIMSType.ToString() };
                this.cboDesignation.Text = _Row.Designation;
                // An empty designation clears the selection with index -1 instead of leaving an
                // earlier item selected; the kind combo below works the same way.
                if (string.IsNullOrEmpty(cboDesignation.Text)) { cboDesignation.SelectedIndex = -1; }
                this.cboSubKind.Text = _Row.SubKind;
                if (string.IsNullOrEmpty(cboSubKind.Text)) { cboSubKind.SelectedIndex = -1; }
                // Called last so the values just loaded form the clean baseline and only later
                // user edits count as changes.
                CommonMethods.IsDirtyClear(this);

            }

        }

        /// <summary>
        /// if the name is not aleady entered then copy the value of the id code to it when id code changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtIdentityCode_TextChanged(object sender, EventArgs e)
        {
            // Example: on a new control (_Row null), typing T1 into the ID code also sets Name to
            // T1. The setter assigns _Row before the text, so when a loaded row already has a name
            // that name is kept.
            if (!txtName_Entered && (_Row == null || string.IsNullOrEmpty(_Row.Name)))
            {
                txtName.Text = txtIdentityCode.Text;
            }
        }

        /// <summary>
        /// Enter fires when the box gains focus, so merely tabbing through Name stops the copying
        /// even if nothing is typed.
        /// </summary>
        private void txtName_Enter(object sender, EventArgs e)
        {
            txtName_Entered = true;
        }

    }
}
