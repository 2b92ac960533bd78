/*
 * Provides a form section for editing a patient's ID, last and first name, gender, birth date,
 * triage priority and class. elledorInit_Control fills the gender, triage and class lists and maps
 * the text boxes to TraxPerson columns. The Values setter then copies a PatientEditValues into the
 * controls and resets dirty tracking. The getter writes the controls back into that same held
 * object and returns it. Dirty checks, clearing and error clearing go to CommonMethods, each
 * behind a flag that turns away a nested call.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows.Controls;
using Elledor.DataAccess.Common;

namespace Elledor.UIControls.Windows.UserControls.Incident
{
    public partial class PatientEdit : UserControl, IUserControl
    {
        /// <summary>
        /// This error provider belongs to the control itself, separate from the per-field
        /// providers; SetError hangs its icon on the ID label.
        /// </summary>
        private ErrorProvider errPatient = new ErrorProvider();

        /// <summary>
        /// Guard against a nested call while initialization is running; it is reset at the end, so
        /// it does not block later calls.
        /// </summary>
        private bool bInit = false;

        /// <summary>
        /// True only while CommonMethods.IsDirty is walking this control; a call made during that
        /// walk returns false instead of recursing.
        /// </summary>
        private bool bIsDirty = false;

        /// <summary>
        /// Same kind of reentry guard for elledorClear.
        /// </summary>
        private bool bstiClear = false;

        /// <summary>
        /// Same kind of reentry guard for elledorErrPrvdrClear.
        /// </summary>
        private bool bstiErrPrvdrClear = false;

        /// <summary>
        /// The getter updates this object in place and returns it, so the instance given to the
        /// setter is the one the caller gets back, modified.
        /// </summary>
        private PatientEditValues _Values = new PatientEditValues();

        public PatientEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        ///	Control initialization.
        /// </summary>
        public void elledorInit_Control()
        {
            if (bInit == true) return;
            bInit = true;

            // This table is passed to CControl.InitControls at the end, after the field mappings
            // below are set.
            TraxPersonTable traxPersonTable = new TraxPersonTable();

            errPatient.SetIconAlignment(lblIdentityCode, ErrorIconAlignment.MiddleRight);
            errPatient.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;

            txtIdentityCode.elledorModel = "Incident";
            txtIdentityCode.elledorTableName = "TraxPerson";
            // Column names come from the enum member names, so renaming an enum member changes the
            // mapped field.
            txtIdentityCode.elledorTableFieldName = TraxPersonTable.ColumnIndex.IdentityCode.ToString();
            txtIdentityCode.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleRight;

            txtLastName.elledorModel = "Incident";
            txtLastName.elledorTableName = "TraxPerson";
            txtLastName.elledorTableFieldName = TraxPersonTable.ColumnIndex.LastName.ToString();
            txtLastName.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;

            txtFirstName.elledorModel = "Incident";
            txtFirstName.elledorTableName = "TraxPerson";
            txtFirstName.elledorTableFieldName = TraxPersonTable.ColumnIndex.FirstName.ToString();
            txtFirstName.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;

            // Gender rows are ordered by the reference sort-order column; a selection of at least
            // one item is required, and "U" is preselected.
            CControl.FillIncidentReference(cboGender, Enum_ReferenceCategory.Gender,
                Reference.C_SORTORDER, "");
            cboGender.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            cboGender.ValueMember = Reference.C_CODE;
            cboGender.elledorSelectedMin = 1;
            cboGender.elledorSelectedValues = new string[] { "U" };

            dtDOB.ElledorMinDate = new DateTime(1900, 1, 1);
            // The upper bound is the moment of initialization, so a birth date after that time is
            // outside the range.
            dtDOB.ElledorMaxDate = DateTime.Now;
            dtDOB.elledorIsNullable = true;
            dtDOB.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;

            Elledor.UIControls.Windows.Controls.DataAccessSupport.FillIncidentTriageInColor
                (cboTriage, "<Select Triage Priority>");
            cboTriage.elledorSelectedMin = 1;
            cboTriage.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleRight;


            ReferenceTable rTable = new ReferenceTable();
            rTable.FillByCategory(Enum_ReferenceCategory.PersonClass);
            Reference rRow = rTable.NewRow();
            rRow.Code = "U";
            rRow.Description = "<Select Class>";
            rTable.Add(rRow);

            CommonMethods.Fill(cboClass, rTable.DataTable,
                Reference.C_DESCRIPTION, Reference.C_CODE);
            cboClass.elledorInValidValues = new string[] { "U" };
            cboClass.elledorSelectedMin = 1;
            cboClass.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;


            // Runs after the per-control settings above; the nullability change on the next line
            // comes after it, so that setting is the one left in place.
            CControl.InitControls(this, traxPersonTable);

            txtIdentityCode.elledorIsNullable = false;

            // Clearing the flag here lets elledorInit_Control run again. Each call rebuilds the
            // lists and the settings.
            bInit = false;
        }

        /// <summary>
        ///	During dialag close, if validate fails then dialog will be prevented from
        /// closing.
        /// </summary>
        /// <returns></returns>
        public bool elledorValidate_Control()
        {
            // Always returns true, so this control never stops the dialog from closing.
            return true;
        }

        public void SetError(string ErrorMessage)
        {
            errPatient.SetError(lblIdentityCode, ErrorMessage);
        }

        /// <summary>
        /// Returns false both when nothing changed and when called from inside a running dirty
        /// check.
        /// </summary>
        public bool elledorIsDirty()
        {
            bool blnIsDirty = false;

            // If in the IsDirty method do not enter.
            if (bIsDirty == false)
            {
                bIsDirty = true;
                blnIsDirty = CommonMethods.IsDirty(this);
                bIsDirty = false;
            }

            return blnIsDirty;
        }

        public void elledorClear()
        {
            // If in the Clear method do not enter.
            if (bstiClear == false)
            {
                bstiClear = true;
                CommonMethods.Clear(this);
                bstiClear = false;
            }
        }
        public void elledorErrPrvdrClear()
        {
            // If in the ErrPrvdrClear method do not enter.
            if (bstiErrPrvdrClear == false)
            {
                bstiErrPrvdrClear = true;
                CommonMethods.ErrPrvdrClear(this);
                bstiErrPrvdrClear = false;
            }
        }


        public PatientEditValues Values
        {
            set
            {
                // A null value is ignored; the previous object and the control contents stay as
                // they were.
                if (value == null) return;
                _Values = value;


                // For a positive organization ID, the triage and gender lists are refilled for
                // that organization before the codes below are selected in them.
                if (_Values.OrgTraxID > 0)
                {
                    DataAccessSupport.FillIncidentTriageInColor
                        (cboTriage, "<Select Triage Priority>", true, _Values.OrgTraxID, false);
                    CControl.FillIncidentReference(cboGender, Enum_ReferenceCategory.Gender,
                        Reference.C_SORTORDER, "", true, _Values.OrgTraxID, false);
                }


                if (_Values.traxPerson != null)
                {
                    txtIdentityCode.Text = _Values.traxPerson.IdentityCode;
                    txtLastName.Text = _Values.traxPerson.LastName;
                    txtFirstName.Text = _Values.traxPerson.FirstName;

                    // An empty class selects "A", the same value used when there is no person
                    // record at all.
                    if (_Values.traxPerson.Class.Length > 0)
                    {
                        cboClass.elledorSelectedValues =
                            new string[] { _Values.traxPerson.Class };
                    }
                    else
                    {
                        cboClass.elledorSelectedValues =
                            new string[] { "A" };
                    }
                }
                else
                {
                    txtIdentityCode.Text = "";
                    txtLastName.Text = "";
                    txtFirstName.Text = "";
                    cboClass.elledorSelectedValues =
                        new string[] { "A" };
                }

                // An empty gender code falls back to the default held by a newly constructed
                // PatientEditValues; triage uses the same fallback below.
                if (value.GenderCode.Length > 0)
                    cboGender.elledorSelectedValues = new string[] { value.GenderCode };
                else
                    cboGender.elledorSelectedValues =
                        new string[] { new PatientEditValues().GenderCode };


                CommonMethods.ElledorDateSet(dtDOB, _Values.BirthDate, DateTime.Now);


                if (value.TriagePriorityCode.Length > 0)
                    cboTriage.elledorSelectedValues =
                        new string[] { value.TriagePriorityCode };
                else
                    cboTriage.elledorSelectedValues =
                        new string[] { new PatientEditValues().TriagePriorityCode };


                // Disable the IsDirty detection until another change is detected. Once
                // another change is detected, IsDirty detection is eanbled. 
                CommonMethods.IsDirtyClear(this);
            }
            get
            {
                // If the setter was never called, this returns the default object built with the
                // field, still updated from the controls.
                if (_Values != null)
                {
                    if (_Values.traxPerson != null)
                    {
                        // Text box values are trimmed before being stored; the person fields are
                        // written only when a person record is present.
                        _Values.traxPerson.IdentityCode = txtIdentityCode.Text.Trim();
                        _Values.traxPerson.LastName = txtLastName.Text.Trim();
                        _Values.traxPerson.FirstName = txtFirstName.Text.Trim();
                        _Values.traxPerson.Class =
                            CommonMethods.SelectedValue(cboClass, _Values.traxPerson.Class);
                    }

                    _Values.GenderCode =
                        CommonMethods.SelectedValue(cboGender, _Values.GenderCode);
                    // The display name is read from the selected list item's DisplayMember column,
                    // which assumes the list is bound to DataRowView rows.
                    _Values.GenderName = CommonMethods.ReadString
                        (((DataRowView)(cboGender.Items[cboGender.SelectedIndex]))
                            [cboGender.DisplayMember]);


                    // The birth date is read back through the same helper family used by
                    // ElledorDateSet in the setter.
                    _Values.BirthDate = CommonMethods.ElledorDateGet(dtDOB);

                    _Values.TriagePriorityCode =
                        CommonMethods.SelectedValue(cboTriage, _Values.TriagePriorityCode);
                    // As with gender, the name is taken from the selected triage row, and the code
                    // is taken from the selected value.
                    _Values.TriagePriorityName = CommonMethods.ReadString
                        (((DataRowView)(cboTriage.Items[cboTriage.SelectedIndex]))
                         [cboTriage.DisplayMember]);
                }
                return _Values;
            }
        }

        private void cboTriage_Enter(object sender, EventArgs e)
        {
        }
    }
}
