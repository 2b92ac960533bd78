/*
 * Edits one TraxOrganization record: identity code, name, type and a state picked through a
 * country filter. elledorInit_Control fills the type and country lists from reference tables, each
 * with a placeholder first row, then FillState loads the states of the selected country, and every
 * country change refills them. The Values setter copies a record into the fields and clears dirty
 * flags, while the getter writes the field contents back into that same object.
 * elledorValidate_Control checks a new record (TraxID <= 0) against an existing one with the same
 * identity code, state and type, and offers to load it.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows.Controls;
using Elledor.UIControls.Windows.Forms;

namespace Elledor.UIControls.Windows.UserControls.Incident
{
    public partial class OrganizationEdit : UserControl, IUserControl
    { 
        /// <summary>
        /// Re-entry guard for elledorInit_Control; it is reset to false when setup finishes, so a
        /// later call runs the whole setup again.
        /// </summary>
        private bool bInit;

        private bool bIsDirty;			// true if values dirty 
        private bool bstiClear = false;		// true if elledorClear started
        private bool bstiErrPrvdrClear = false;	// true if elledorErrPrvdrClear started

        /// <summary>
        /// The record being edited; stays null until the Values setter receives a non-null record,
        /// and while it is null the getter and validation leave the fields alone.
        /// </summary>
        private TraxOrganization _Values;

        /// <summary>
        /// Provider owned by this control for record-level messages; elledorValidate_Control clears
        /// it before checking, which also removes any message set through SetError.
        /// </summary>
        private ErrorProvider errTraxOrganization = new ErrorProvider();

        public OrganizationEdit()
        {
            InitializeComponent();
        }

        #region State
        /// <summary>
        /// Rebuilds the state list from the selected country's value read as an int, puts a
        /// placeholder row on top and binds Description as the display text and Code as the value.
        /// Any earlier state list is replaced, so a state has to be chosen again after each
        /// rebuild.
        /// </summary>
        private void FillState()
        {
            ReferenceTable state = new ReferenceTable();
            state.FillStateByCountry(CommonMethods.ReadInt32(CommonMethods.SelectedValue(this.cboCountry)));
            Reference referenceNew = state.NewRow();
            referenceNew.Description = "<Select State>";
            referenceNew.Code = int.MinValue.ToString();
            referenceNew.ReferenceCategoryID = (int)Enum_ReferenceCategory.State;
            referenceNew.ReferenceID = int.MinValue;
            // Index 0 makes the placeholder the first item; its Code is int.MinValue as text, e.g.
            // "-2147483648".
            state.InsertAt(referenceNew, 0);
            CommonMethods.Fill(this.cboState, state.DataTable, ReferenceTable.ReferenceColumn.Description.ToString(), ReferenceTable.ReferenceColumn.Code.ToString());
            // Marks the placeholder's code as an invalid selection.
            cboState.elledorInValidValues = new string[] { int.MinValue.ToString() };
        }
        #endregion

        #region IUserControl Members

        public void elledorInit_Control()
        {
            // A nested call made while setup runs returns at once instead of filling the lists a
            // second time.
            if (bInit)
            {
                return;
            }

            bInit = true;

            TraxOrganizationTable traxOrganization = new TraxOrganizationTable();

            // Error Provider Set Up
            errTraxOrganization.SetIconAlignment(lblName, ErrorIconAlignment.BottomRight);
            errTraxOrganization.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;


            // Control Set Up
            txtIdentityCode.elledorModel = "Incident";
            txtIdentityCode.elledorTableName = "TraxOrganization";
            txtIdentityCode.elledorTableFieldName = TraxOrganizationTable.ColumnEnum.IdentityCode.ToString();
            txtIdentityCode.elledorErrPrvdrIconAlignmentControl = lblIdentityCode;
            txtIdentityCode.elledorErrPrvdrIconAlignment = ErrorIconAlignment.BottomRight;

            txtName.elledorModel = "Incident";
            txtName.elledorTableName = "TraxOrganization";
            txtName.elledorTableFieldName = TraxOrganizationTable.ColumnEnum.Name.ToString();
            txtName.elledorErrPrvdrIconAlignmentControl = lblName;
            txtName.elledorErrPrvdrIconAlignment = ErrorIconAlignment.BottomRight;

            // Raises the designer's minimum selection from 0 to 1 for this list; country and state
            // get the same setting below.
            cboType.elledorSelectedMin = 1;
            cboType.elledorErrPrvdrIconAlignmentControl = lblType;
            cboType.elledorErrPrvdrIconAlignment = ErrorIconAlignment.BottomRight;

            ReferenceTable reference = new ReferenceTable();
            reference.FillByCategory(Enum_ReferenceCategory.Organization_Type, ReferenceTable.ReferenceColumn.Description, true);
            Reference referenceNew = reference.NewRow();
            referenceNew.Description = "<Select Type>";
            // The type list binds AlternateCode as its value (see the Fill call below), so the
            // placeholder sets AlternateCode rather than Code.
            referenceNew.AlternateCode = int.MinValue.ToString();
            referenceNew.ReferenceCategoryID = (int)Enum_ReferenceCategory.Organization_Type;
            referenceNew.ReferenceID = int.MinValue;
            reference.InsertAt(referenceNew, 0);
            CommonMethods.Fill(this.cboType, reference.DataTable, ReferenceTable.ReferenceColumn.Description.ToString(), ReferenceTable.ReferenceColumn.AlternateCode.ToString());
            cboType.elledorInValidValues = new string[] { int.MinValue.ToString() };

            cboCountry.elledorSelectedMin = 1;
            cboCountry.elledorErrPrvdrIconAlignmentControl = lblCountry;
            cboCountry.elledorErrPrvdrIconAlignment = ErrorIconAlignment.BottomRight;
            reference = new ReferenceTable();
            reference.FillByCategory(Enum_ReferenceCategory.Country, ReferenceTable.ReferenceColumn.Description, true);
            referenceNew = reference.NewRow();
            referenceNew.Description = "<Select Country>";
            // The country list binds ReferenceID as its value, so its placeholder uses
            // int.MaxValue; the Values setter falls back to that same value when a state's country
            // can't be found.
            referenceNew.ReferenceID = int.MaxValue;
            referenceNew.ReferenceCategoryID = (int)Enum_ReferenceCategory.Country;
            reference.InsertAt(referenceNew, 0);
            CommonMethods.Fill(this.cboCountry, reference.DataTable, ReferenceTable.ReferenceColumn.Description.ToString(), ReferenceTable.ReferenceColumn.ReferenceID.ToString());
            cboCountry.elledorInValidValues = new string[] { int.MaxValue.ToString() };

            cboState.elledorSelectedMin = 1;
            cboState.elledorErrPrvdrIconAlignmentControl = lblState;
            cboState.elledorErrPrvdrIconAlignment = ErrorIconAlignment.BottomRight;
            // Must run after cboCountry is filled, because FillState reads the selected country.
            FillState();
            CControl.InitControls(this, traxOrganization);

            // These two fields are set after InitControls, so they are the values in effect once
            // setup ends.
            txtIdentityCode.elledorIsNullable = false;
            txtName.elledorIsNullable = false;
            bInit = false;
        }

        /// <summary>
        /// Returns true when no record is loaded or the record already has a TraxID above 0. For a
        /// new record it searches by the raw identity code text and the selected state and type
        /// codes, with "" when nothing is selected. If a match exists, Yes loads it and returns
        /// true; No puts an error on lblName and returns false.
        /// </summary>
        public bool elledorValidate_Control()
        {
            bool bReturn = true;
            this.errTraxOrganization.Clear();

            if (this._Values != null)
            {
                if (this._Values.TraxID <= 0)
                {
                    TraxOrganizationTable table = new TraxOrganizationTable();
                    TraxOrganization organization;
                    organization = table.GetByUniqueID(this.txtIdentityCode.Text, CommonMethods.SelectedValue(this.cboState, ""), CommonMethods.SelectedValue(this.cboType, ""));
                    if (organization != null)
                    {
                        if (MessageBox.Show(String.Format("An Organization by this name already exists.\nLoad it?"), "Organization Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Replaces the edited record with the found one, refills every field
                            // and clears the dirty flags.
                            this.Values = organization;
                        }
                        else
                        {
                            errTraxOrganization.SetError(this.lblName, "An Organization by this name already exists.");
                            bReturn = false;
                        }
                    }
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Shows the message next to lblIdentityCode through the control's own provider.
        /// </summary>
        public void SetError(string ErrorMessage)
        {
            this.errTraxOrganization.SetError(this.lblIdentityCode, ErrorMessage);
        }

        /// <summary>
        /// bIsDirty only blocks re-entry and holds no dirty state: a nested call made during
        /// CommonMethods.IsDirty returns false, and the outer call gives the real answer.
        /// </summary>
        public bool elledorIsDirty()
        {
            bool bReturn = false;

            if (!bIsDirty)
            {
                bIsDirty = true;	//prevents recursion
                bReturn = CommonMethods.IsDirty(this);
                bIsDirty = false;	//allow control to test dirty
            }

            return bReturn;
        }

        /// <summary>
        /// Same re-entry pattern as elledorIsDirty: a nested call made while CommonMethods.Clear
        /// runs does nothing.
        /// </summary>
        public void elledorClear()
        {
            if (!bstiClear)
            {
                bstiClear = true;		// prevents recursion
                CommonMethods.Clear(this);
                bstiClear = false;		// prevents recursion
            }
        }

        /// <summary>
        /// Same re-entry guard, here around clearing the error providers.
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

        public TraxOrganization Values
        {
            // Each read writes the trimmed text and the selected codes into the stored object, so
            // getting Values changes _Values itself. The country is not stored; only the state
            // code is, with "" when nothing is selected.
            get
            {
                if (this._Values != null)
                {
                    this._Values.IdentityCode = this.txtIdentityCode.Text.Trim();
                    this._Values.Name = this.txtName.Text.Trim();
                    this._Values.TypeCode = CommonMethods.SelectedValue(this.cboType, "");
                    this._Values.StateTerritoryCode = CommonMethods.SelectedValue(this.cboState, "");
                }

                return this._Values;
            }
            set
            {
                // A null value is ignored and the previous record and fields stay as they were.
                if (value == null)
                {
                    return;
                }

                this._Values = value;

                this.txtIdentityCode.Text = this._Values.IdentityCode;
                this.txtName.Text = this._Values.Name;
                this.cboType.elledorSelectedValues = new string[] { CommonMethods.ReadString(this._Values.TypeCode) };
                string stateCode = this._Values.StateTerritoryCode;
                ReferenceTable Country = new ReferenceTable();
                Country.FillWithStatesAndCountries();
                // The record holds only a state code, so the country is found by looking that code
                // up in a combined state and country table and taking the row's ParentReferenceID.
                Reference reference = Country.SelectByCode(stateCode);
                if (reference != null)
                {
                    this.cboCountry.elledorSelectedValues = new string[] { reference.ParentReferenceID.ToString() };
                }
                else
                {
                    this.cboCountry.elledorSelectedValues = new string[] { int.MaxValue.ToString() };
                }
                // The state is set after the country, because a country change runs FillState and
                // rebuilds the state list.
                this.cboState.elledorSelectedValues = new string[] { CommonMethods.ReadString(this._Values.StateTerritoryCode) };
                // Runs last, so the values just loaded count as unchanged.
                CommonMethods.IsDirtyClear(this);

            }
        }

        #endregion	// IUserControl Members

        #region Event Handler

        /// <summary>
        /// Each country change reloads the state list for that country.
        /// </summary>
        private void cboCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillState();
        }

        #endregion	// Event Handler

    }
}
