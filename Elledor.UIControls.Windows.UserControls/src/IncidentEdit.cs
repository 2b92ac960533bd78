/*
 * Edits one incident record inside a WinForms user control. elledorInit_Control binds the editable
 * controls to Incident table columns, fills the type list, sets the date ranges and enables the
 * location button only when a host handles LocationAddEdit. The Values setter copies an Incident
 * into the controls, looking up organization and location names by key and keeping the keys in
 * label Tags, then clears the dirty flags. The getter writes the control contents back into that
 * same instance. Choosing a location or a template is left to the host through the two events,
 * whose argument objects carry the result back.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Elledor.App.Common.Validate;
using Elledor.UIControls.Windows.Controls;


using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.UIControls.Windows.UserControls.Incident
{
    public partial class IncidentEdit : UserControl, IUserControl
    {
        // Instance Data
        private string _templateFilename = string.Empty;
        #region Events
        //---------------------------------------------------
        //---------------------------------------Events
        //---------------------------------------------------
        public event EventHandler<LocationEditEventArgs> LocationAddEdit;
        /// <summary>
        /// Raised by btnTemplate_Click with the current template path; the handler puts the chosen
        /// path in args.FileName, and an empty value clears the template.
        /// </summary>
        public event EventHandler<TemplateFileEventArgs> TemplateFileAdd;
        #endregion


        #region Public Properties
        //---------------------------------------------------
        //---------------------------------------Public Properties
        //---------------------------------------------------
        public bool ShowTemplate
        {
            // Write-only, and it toggles only the template label and display; btnTemplate starts
            // hidden in the designer and changes only through the BtnTemplate property.
            set
            {
                cboTemplate.Visible = value;
                lblTemplate.Visible = value;
            }
        }
        public bool IsTemplate
        {
            // True once btnTemplate_Click has stored a non-empty file name, since that is the only
            // place here that sets cboTemplate.Text.
            get { return !String.IsNullOrEmpty(cboTemplate.Text); }
        }
        #endregion



        #region Constructors
        //---------------------------------------------------
        //---------------------------------------Constructors
        //---------------------------------------------------
        public IncidentEdit()
        {
            InitializeComponent();
        }
        #endregion


        #region Interface functions
        //---------------------------------------------------
        //---------------------------------------Interface fuctions
        //---------------------------------------------------
        bool bInit = false;
        /// <summary>
        /// bInit is reset to false at the end, so it only stops a nested call made while this one
        /// runs; calling it again later repeats the whole setup.
        /// </summary>
        public void elledorInit_Control()
        {
            if (bInit) { return; }
            bInit = true;

            #region Tables
            //---------------------------------------------------
            //---------------------------------------Tables
            //---------------------------------------------------
            IncidentTable tbl = new IncidentTable();
            TraxOrganizationTable tblOrg = new TraxOrganizationTable();
            #endregion


            #region Controls
            //---------------------------------------------------
            //---------------------------------------Controls
            //---------------------------------------------------

            #region Stasis Controls

            #region txtRunNumber
            txtRunNumber.elledorModel = "Incident";
            txtRunNumber.elledorTableName = "Incident";
            txtRunNumber.elledorTableFieldName = IncidentTable.IncidentColumn.RunNumber.ToString();
            txtRunNumber.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            #endregion

            #region txtName
            txtName.elledorModel = "Incident";
            txtName.elledorTableName = "Incident";
            txtName.elledorTableFieldName = IncidentTable.IncidentColumn.Name.ToString();
            txtName.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            #endregion

            #region cboType
            // Fills cboType from the Incident_Type reference category with "<Select Type>" as the
            // unselectable entry.
            CControl.FillIncidentReference(cboType, Enum_ReferenceCategory.Incident_Type, Reference.C_DESCRIPTION, "<Select Type>");
            // Int32.MaxValue is listed as an invalid selection; FillIncidentLocation below uses
            // that same value as the key of its placeholder row.
            cboType.elledorInValidValues = new string[] { int.MaxValue.ToString() };
            cboType.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            #endregion

            #region dtStart
            dtStart.elledorModel = "Incident";
            dtStart.elledorTableName = "Incident";
            dtStart.elledorTableFieldName = IncidentTable.IncidentColumn.StartDate.ToString();
            // Both bounds are computed from the clock at init time, so a start date can run from
            // 120 years back up to the moment of init, never later.
            dtStart.ElledorMinDate = DateTime.Now.AddYears(-120);   // Set Min Date to about 120 years
            dtStart.ElledorMaxDate = DateTime.Now;                  // Set Max Date to now
            dtStart.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            dtStart.ShowCheckBox = false;
            #endregion

            #region dtEnd
            dtEnd.elledorModel = "Incident";
            dtEnd.elledorTableName = "Incident";
            dtEnd.elledorTableFieldName = IncidentTable.IncidentColumn.EndDate.ToString();
            dtEnd.ElledorMinDate = DateTime.Now.AddYears(-120);   // Set Min Date to about 120 years
            // Unlike the start date, the end date may lie up to one year after init.
            dtEnd.ElledorMaxDate = DateTime.Now.AddYears(1);      // Set Max Date to one year from now
            dtEnd.elledorIsNullable = true;
            dtEnd.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            // Checked is set true just before the test, so at this point timeEnd simply mirrors
            // dtEnd.Enabled.
            dtEnd.Checked = true;
            if (dtEnd.Checked)
            {
                timeEnd.Enabled = dtEnd.Enabled;
            }
            else
            {
                timeEnd.Enabled = false;
            }
            #endregion
                        

            #endregion


            #region Stand-Alone Controls
            CControl.InitControls(this, tbl, tblOrg);
            #endregion

            #endregion


            // Runs after InitControls, so this value stands over anything InitControls sets for
            // dtStart.
            dtStart.elledorIsNullable = false;

            // The location button only works when a host has subscribed, so subscribe to
            // LocationAddEdit before calling elledorInit_Control.
            if (LocationAddEdit == null) { btnNewLocation.Enabled = false; }
            else { btnNewLocation.Enabled = true; }
            bInit = false;
        }
        public bool elledorValidate_Control()
        {
            // Returns true without checking any child control.
            return true;
        }

        /// <summary>
        /// A reentrancy flag, not the dirty state: if CommonMethods.IsDirty calls back into this
        /// method, the nested call returns false instead of recursing.
        /// </summary>
        bool bIsDirty = false;
        public bool elledorIsDirty()
        {
            bool bTemp = false;
            if (!bIsDirty)
            {
                bIsDirty = true;
                bTemp = CommonMethods.IsDirty(this);
                bIsDirty = false;
            }
            return bTemp;
        }

        bool bstiClear = false;
        public void elledorClear()
        {
            // Same reentrancy guard pattern as elledorIsDirty, so CommonMethods.Clear reaching
            // back into this control does not loop.
            if (!bstiClear)
            {
                bstiClear = true;
                CommonMethods.Clear(this);
                bstiClear = false;
            }
        }


        bool bstiErrPrvdrClear = false;
        public void elledorErrPrvdrClear()
        {
            if (!bstiErrPrvdrClear)
            {
                bstiErrPrvdrClear = true;
                CommonMethods.ErrPrvdrClear(this);
                bstiErrPrvdrClear = false;
            }
        }
        #endregion


        #region Public Interface functions
        //---------------------------------------------------
        //---------------------------------------Public Interface fuctions
        //---------------------------------------------------
        public string TemplateFilename { get { return _templateFilename; } }
        /// <summary>
        /// Exposes the hidden template button so a host can show it or change it.
        /// </summary>
        public Button BtnTemplate { get { return btnTemplate; } }
        #endregion


        #region Public functions
        //---------------------------------------------------
        //---------------------------------------Public functions
        //---------------------------------------------------
        public void SelectNewLocation(int OrgTraxID, int LocationID, string LocationName)
        {
            // OrgTraxID is not used; the location key goes into Tag because the Values getter and
            // btnNewLocation_Click read the key from there, not from the text.
            cboLocation.Text = LocationName;
            cboLocation.Tag = LocationID;
        }

        #endregion

        
        #region () - Gets / Sets
        //---------------------------------------------------
        //---------------------------------------(*) - Gets / Sets
        //---------------------------------------------------
        private Elledor.DataAccess.Model.Incident.Incident _Incident; // Incident Instance Data
        public Elledor.DataAccess.Model.Incident.Incident Values
        {
            get
            {
                // With no prior set, the getter returns null. Otherwise it updates and returns the
                // very instance passed to the setter, so the caller's object changes too.
                if (_Incident != null)
                {
                    _Incident.RunNumber = txtRunNumber.Text;
                    
                    // Organization and location come only from label Tags, which the setter,
                    // SelectNewLocation and the location event fill.
                    _Incident.OrgTraxID = CommonMethods.ReadInt32(cboOrganization.Tag);
                    _Incident.LocationID = CommonMethods.ReadInt32(cboLocation.Tag);
                    _Incident.Name = txtName.Text.Trim();
                    // Int32.MinValue as a string is passed as the fallback value for SelectedValue
                    // before the result is read as an integer.
                    _Incident.TypeID = CommonMethods.ReadInt32(CommonMethods.SelectedValue(cboType, Int32.MinValue.ToString()));
                    _Incident.StartDate = CommonMethods.ElledorDateGet(dtStart, timeStart);
                    _Incident.EndDate = CommonMethods.ElledorDateGet(dtEnd, timeEnd);
                    _Incident.IsTraining = chkIsTraining.Checked;
                }
                return _Incident;
            }
            set
            {
                // A null value is ignored, leaving the previous incident and all control contents
                // unchanged.
                if (value == null) { return; }

                _Incident = value;

                txtRunNumber.Text = _Incident.RunNumber;

                // The key goes into Tag even when the lookup finds no row; then the text keeps
                // what it showed before. With OrgTraxID 0, the text is cleared instead.
                cboOrganization.Tag = _Incident.OrgTraxID;
                if (_Incident.OrgTraxID > 0)
                {
                    TraxOrganizationTable tblOrg = new TraxOrganizationTable();
                    tblOrg.FillByPk(_Incident.OrgTraxID);
                    if (tblOrg.Rows.Count > 0)
                    {
                        cboOrganization.Text = tblOrg.Rows[0].Name;
                    }
                }
                else
                {
                    cboOrganization.Text = String.Empty;
                }

                cboLocation.Tag = _Incident.LocationID;
                if (_Incident.LocationID > 0)
                {
                    LocationTable tblLoc = new LocationTable();
                    tblLoc.FillByPk(_Incident.LocationID);
                    if (tblLoc.Rows.Count > 0)
                    {
                        cboLocation.Text = tblLoc.Rows[0].Name;
                    }
                }
                else
                {
                    cboLocation.Text = String.Empty;
                }

                txtName.Text = _Incident.Name;
                // Selection is by the type key as a string, e.g. TypeID 3 selects the item whose
                // value is "3".
                cboType.elledorSelectedValues = new string[] { _Incident.TypeID.ToString() };

                // Stored dates are turned into local time for display; the getter reads them back
                // through ElledorDateGet with no conversion shown here.
                CommonMethods.ElledorDateSet(dtStart, timeStart, _Incident.StartDate.ToLocalTime());
                CommonMethods.ElledorDateSet(dtEnd, timeEnd, _Incident.EndDate.ToLocalTime(), DateTime.Now);

                chkIsTraining.Checked = _Incident.IsTraining;

                // make clean all controls isDirty
                CommonMethods.IsDirtyClear(this);
            }
        }
        #endregion


        #region Control Events
        //---------------------------------------------------
        //--------------------------------------- Controls Event
        //---------------------------------------------------
        private void btnNewLocation_Click(object sender, EventArgs e)
        {
            // The button is already disabled at init when no handler exists; this check also
            // covers a handler removed later.
            if (LocationAddEdit == null) { return; }

            // The organization key goes to the handler, and LocationID is filled only for a
            // positive current key, so 0 or no key leaves the args without one.
            LocationEditEventArgs args = new LocationEditEventArgs(CommonMethods.ReadInt32(cboOrganization.Tag));
            if (CommonMethods.ReadInt32(cboLocation.Tag) > 0)
                args.LocationID = CommonMethods.ReadInt32(cboLocation.Tag);
            LocationAddEdit(this, args);
            // Only when the handler sets Changed are its LocationName and LocationID copied into
            // the display label.
            if (args.Changed)
            {
                cboLocation.Text = args.LocationName;
                cboLocation.Tag = args.LocationID;
            }
        }


        /// <summary>
        /// Loads locations of type INCIDENT, sorted by name unless a sort is given, optionally adds
        /// a placeholder row on top, and hands them to CControl.Fill. Any exception is shown in a
        /// message box and the method returns false.
        /// </summary>
        private bool FillIncidentLocation(Control ctl, string SortStatement, string UnSelectableItemEntry)
        {
            bool bReturn = false;
            try
            {
                // Fillter for Location Type is Incident
                LocationTable tbl = new LocationTable();
                tbl.FillByLocationType(Enum_LocationTypeCode.INCIDENT);

                // With no rows and no placeholder text, nothing is filled and false is returned.
                if (tbl.Rows.Count > 0 || UnSelectableItemEntry.Length > 0)
                {
                    //--- Sort Location by Name
                    if (SortStatement.Length <= 0) { SortStatement = LocationTable.ColumnIndex.Name.ToString(); }
                    // The DataView sorts with an empty filter, and ToTable makes a separate table,
                    // so the row inserted below goes into dtView and not into tbl.
                    DataTable dtView = new DataView(tbl.DataTable, "", SortStatement, DataViewRowState.CurrentRows).ToTable();
                    if (UnSelectableItemEntry.Length > 0)
                    {
                        DataRow rowNone = dtView.NewRow();
                        rowNone[Elledor.DataAccess.Model.Incident.Location.C_LOCATIONID] = Int32.MaxValue.ToString();
                        rowNone[Elledor.DataAccess.Model.Incident.Location.C_NAME] = UnSelectableItemEntry;
                        // Index 0 makes the placeholder, keyed Int32.MaxValue, the first entry.
                        dtView.Rows.InsertAt(rowNone, 0);
                    }
                    bReturn = CControl.Fill(ctl, dtView, "Incident", "Location", UnSelectableItemEntry);
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            return bReturn;
        }


        private void dtEnd_EnabledChanged(object sender, EventArgs e)
        {
            // Keeps time entry enabled or disabled along with the end date picker.
            timeEnd.Enabled = dtEnd.Enabled;
        }

        private void dtEnd_ValueChanged(object sender, EventArgs e)
        {
            // Same rule as in elledorInit_Control and dtEnd_MouseUp: time entry is enabled only
            // while the end date is checked and its picker is enabled.
            if (dtEnd.Checked)
            {
                timeEnd.Enabled = dtEnd.Enabled;
            }
            else
            {
                timeEnd.Enabled = false;
            }
        }

        private void dtEnd_MouseUp(object sender, MouseEventArgs e)
        {
            // Applies the same rule again after a mouse click on the picker, so timeEnd keeps in
            // step with the end date's check box.
            if (dtEnd.Checked)
            {
                timeEnd.Enabled = dtEnd.Enabled;
            }
            else
            {
                timeEnd.Enabled = false;
            }
        }

        /// <summary>
        /// Does nothing without a handler. The current path goes to the handler, and whatever
        /// FileName it leaves becomes the new template.
        /// </summary>
        private void btnTemplate_Click(object sender, EventArgs e)
        {
            if (TemplateFileAdd != null)
            {
                TemplateFileEventArgs args = new TemplateFileEventArgs();
                if (TemplateFilename != null)
                {
                    args.FileName = TemplateFilename;
                }
                TemplateFileAdd(sender, args);
                if (!String.IsNullOrEmpty(args.FileName))
                {
                    _templateFilename = args.FileName;
                    // The full path is kept, but only the file name is shown; a returned path such
                    // as dir\x.tpl shows as x.tpl.
                    cboTemplate.Text = System.IO.Path.GetFileName(_templateFilename);
                }
                else
                {
                    // An empty result clears both the path and the display, which turns IsTemplate
                    // false.
                    _templateFilename = String.Empty;
                    cboTemplate.Text = String.Empty;
                }
            }
        }
        #endregion
    }
}
