/*
 * A WinForms user control for editing a TraxAssignment record through an identity-code text box
 * and a level combo box. elledorInit_Control binds both inputs to the Incident/TraxAssignment
 * model, fills the level list and passes the control to CControl.InitControls. It should run
 * before Values is assigned, so that the level value being selected is already in the list. The
 * Values setter pushes a record into the inputs and clears the dirty flags, and the getter writes
 * the inputs back into that same record. The boolean flag fields keep the shared CommonMethods
 * helpers from being re-entered through this control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Elledor.App.Common;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows;

namespace Elledor.UIControls.Windows.UserControls.Incident
{
    public partial class AssignmentEditLandscape : UserControl, IUserControl
    {
        #region Membership
          /// <summary>
          /// Error provider owned by this control: SetError attaches messages to lblIdentityCode,
          /// and elledorValidate_Control clears them.
          /// </summary>
          private ErrorProvider errTraxAssignment = new ErrorProvider();
          /// <summary>
          /// Passed as a string when the level list is filled, so it must be set before
          /// elledorInit_Control; changing it later does not rebuild the list.
          /// </summary>
          private Enum_ReferenceLevel_Property_ChartLevel _ChartLevel;
          public Enum_ReferenceLevel_Property_ChartLevel ChartLevel
          { get { return _ChartLevel; } set { _ChartLevel = value; } }
          //=============================================================
          private bool bInit           = false;
          private bool bIsDirty        = false;
          private bool bstiClear       = false;
          private bool bstiErrPrvdrClear = false;
        #endregion
        
        #region Constructor and Destructor
          public AssignmentEditLandscape()
          {
            InitializeComponent();
          }
          //===============================================
          public AssignmentEditLandscape(Enum_ReferenceLevel_Property_ChartLevel ChartLevel)
          {
              InitializeComponent();
              _ChartLevel = ChartLevel;
          }
        #endregion
          
        #region Interface IUserControl Members
          public void elledorInit_Control()
          {
            // bInit is true only while the body runs and is reset at the end, so it blocks a
            // nested call during setup; a later call runs the whole setup again.
            if (bInit) {
                return;
            }
 
            bInit = true;
            TraxAssignmentTable TraxAssignment = new TraxAssignmentTable();
            errTraxAssignment.SetIconAlignment(lblIdentityCode, ErrorIconAlignment.MiddleRight);
            errTraxAssignment.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;

            txtIdentityCode.elledorModel = "Incident";
            txtIdentityCode.elledorTableName = "TraxAssignment";
            txtIdentityCode.elledorTableFieldName = TraxAssignmentTable.ColumnEnum.IdentityCode.ToString();
            // Both inputs place their error icons against their labels instead of against the
            // input boxes.
            txtIdentityCode.elledorErrPrvdrIconAlignmentControl = lblIdentityCode;
            CControl.FillIncidentReference(cboLevel,Enum_ReferenceCategory.Level,Reference.C_SORTORDER,"<Select Level>","Chart Level",_ChartLevel.ToString());
            cboLevel.elledorSelectedMin = 1;
            cboLevel.elledorErrPrvdrIconAlignmentControl = lblLevel;

            // Runs after the per-control model and list settings above.
            CControl.InitControls(this, TraxAssignment);
            bInit = false;
          }
          //|||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
          public bool elledorValidate_Control()
          {
            // Returns true in every case; its only effect is clearing the messages set through
            // SetError.
            bool bIsOk = true;
            errTraxAssignment.Clear();

            return bIsOk;
          }
          //|||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
          public void SetError(string ErrorMessage)
          {
            errTraxAssignment.SetError(lblIdentityCode, ErrorMessage);
          }
          //|||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
          public bool elledorIsDirty()
          {
            bool bIsRetVal = false;
            // If CommonMethods.IsDirty calls back into this method, the nested call sees the flag
            // and returns false instead of recursing.
            if (!bIsDirty)
            {
              bIsDirty = true;
              bIsRetVal = CommonMethods.IsDirty(this);
              bIsDirty = false;
            }
            return bIsRetVal;
          }
          //||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
          public void elledorClear()
          {
            if (!bstiClear)
            {
              // Same re-entry guard as elledorIsDirty, here around clearing the inputs.
              bstiClear = true;
              CommonMethods.Clear(this);
              bstiClear = false;
            }
          }
          //||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
          public void elledorErrPrvdrClear()
          {
            if (!bstiErrPrvdrClear)
            {
              bstiErrPrvdrClear = true;
              // Same re-entry guard, here around clearing the error providers.
              CommonMethods.ErrPrvdrClear(this);
              bstiErrPrvdrClear = false;
            }
          }
        #endregion
        #region Control Specific
          #region Properties
            public TraxAssignment Values
            {
              get
              { // Prepare the fields and controls
                // If no record has been assigned through the setter, this returns null without
                // reading the inputs.
                if (_TraxAssignment != null)
                {
                    // Every read overwrites OrgTraxID with int.MinValue and copies the same
                    // trimmed text into both IdentityCode and Description.
                    _TraxAssignment.OrgTraxID      = int.MinValue;
                    _TraxAssignment.IdentityCode = txtIdentityCode.Text.Trim();
                    _TraxAssignment.Description  = txtIdentityCode.Text.Trim();
                    // With no selection, the string of int.MinValue is the fallback passed to
                    // ReadInt32; with selected value "3", Level becomes 3.
                    _TraxAssignment.Level        = CommonMethods.ReadInt32(CommonMethods.SelectedValue(cboLevel, int.MinValue.ToString()));
                }
                return _TraxAssignment;
              }
              set
              {
                // A null assignment is ignored, so the previous record and the input contents stay
                // as they were.
                if (value == null) {
                  return;
                }
                _TraxAssignment = value;
                txtIdentityCode.Text = _TraxAssignment.IdentityCode;
                // Selection is made by the level's string value, so it must match a value loaded
                // into cboLevel by elledorInit_Control.
                cboLevel.elledorSelectedValues = new string[]{ _TraxAssignment.Level.ToString() };
                // Clear Dirty Flags
                CommonMethods.IsDirtyClear(this);
              }
            }
            /// <summary>
            /// The getter changes and returns this same instance, so callers holding the record
            /// they assigned see the edits.
            /// </summary>
            private TraxAssignment _TraxAssignment;
          #endregion
        #endregion
    }
}
