/*
 * Shows one of several command reports in a docked report viewer. Each report is built from
 * data-access tables filled for an incident and rendered from an embedded local report definition.
 * Each public Run method fills its tables and sometimes derives extra tables in memory:
 * comma-joined qualification strings, one-row count summaries, or merged resource-activity runs.
 * It then picks the embedded definition, registers a data source for every named data set it
 * supplies, sets the TimeZoneId parameter and refreshes the viewer. The viewer's LocalReport and
 * its DataSources collection are shared state that the Run methods add to without clearing, so a
 * second Run call on the same form adds to the sources already there. The constructor and OnClosed
 * bracket the sandbox app domain the local report renders in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Security.Permissions;
using System.Security;
using System.Resources;
using Elledor.Common.Pii;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Views.Incident;

namespace Elledor.Report.ReportObjects
{
    public partial class CommandReport : Form
    {
        /// <summary>
        /// Builds the designer controls, then gives the local report's sandbox app domain an
        /// unrestricted permission set for evaluating report expressions.
        /// </summary>
        public CommandReport()
        {
            // Must come first, because it creates reportViewer1, which the next line dereferences.
            InitializeComponent();

            reportViewer1.LocalReport.SetBasePermissionsForSandboxAppDomain(new PermissionSet(PermissionState.Unrestricted));
        }

        /// <summary>
        /// Releases the local report's sandbox app domain once the form has closed, before the base
        /// handler raises the Closed event.
        /// </summary>
        protected override void OnClosed( EventArgs e )
        {
            reportViewer1.LocalReport.ReleaseSandboxAppDomain();
            base.OnClosed( e );
        }

        #region RunEquipmentDetail

        /// <summary>
        /// Runs report showing all equipment listed on an incident ordered by organization
        /// </summary>
        public void RunEquipmentDetail( int incidentID, int traxID )
        {
            // Unlike the other Run methods, this one wraps every step in a try with an empty
            // catch. Any exception from a fill, a cast or the viewer setup is discarded, and the
            // method returns quietly with whatever setup had already reached the viewer.
            try
            {
                //get all incident equipment
                TraxEquipmentTable ET = new TraxEquipmentTable();
                // The equipment row keyed by traxID; its first row later supplies the organization
                // key.
                ET.FillByPk( traxID );

                //equipment qualifications
                TraxQualificationTable TQ = new TraxQualificationTable();
                // Fills the qualification rows whose IdentityCode values are joined into one
                // string further down.
                TQ.FillByTraxID( traxID, false );
                //equipment organization
                TraxOrganizationTable TO = new TraxOrganizationTable();

                // The organization lookup needs an equipment row. With none, the organization
                // table stays unfilled but is still registered as a data source.
                if ( ET.Rows.Count > 0 )
                {
                    // The C_ORGTRAXID cell must hold a non-null int; a DBNull value fails the
                    // unboxing cast and lands in the empty catch.
                    TO.FillByPk( ( int )ET.DataTable.Rows[0][TraxEquipment.C_ORGTRAXID] );
                }

                //get resource history for this equipment
                ResourceHistory RH = new ResourceHistory();
                // Resource history for this incident and trax item, later collapsed into runs by
                // ProcessResourceActivity.
                RH.Fill( incidentID, traxID );

                //format the actvity date to the users timezone.
                RH.DataTable.Columns.Add( "LocalActivityDate", typeof( System.String ) );
                
                // Adds a text copy of each ActivityDate converted to local time. "G" yields the
                // current culture's short date followed by its long time.
                foreach ( System.Data.DataRow r in RH.DataTable.Rows )
                {
                    // ActivityDate must be a non-null DateTime; a DBNull value fails the cast.
                    System.DateTime date = (System.DateTime)r["ActivityDate"];
                    // ToLocalTime treats a value whose Kind is Unspecified as UTC and shifts it by
                    // the machine's offset; a Local value is returned unchanged.
                    System.DateTime date_l = date.ToLocalTime();
                    string strDate = date_l.ToString("G");
                    r["LocalActivityDate"] = strDate;
                }

                //build qualification string for this equipment (only applies to RCs)
                System.Text.StringBuilder SBQual = new StringBuilder();
                // The separator goes before every code but the first: codes A, B and C give "A, B,
                // C", and no rows give an empty string.
                for ( int i = 0; i < TQ.Rows.Count; i++ )
                {
                    if ( i > 0 )
                    {
                        SBQual.Append( ", " );
                    }

                    SBQual.Append( TQ[i].IdentityCode );
                }

                //make sure there is only one row in the table
                //let it fail otherwise
                System.Data.DataTable dtTraxQualSummary = new System.Data.DataTable( "TraxQualificationSummary" );
                // A one-column, one-row table lets the report bind the joined string as its own
                // data source; the row exists even when the string is empty.
                dtTraxQualSummary.Columns.Add( new System.Data.DataColumn( "Qualifications" ) );
                System.Data.DataRow drQ = dtTraxQualSummary.NewRow();
                drQ["Qualifications"] = SBQual.ToString();
                dtTraxQualSummary.Rows.Add( drQ );

                IncidentTable IT = new IncidentTable();
                // The incident row supplies EndDate, which closes the last activity run, and is
                // also bound as the incident view.
                IT.FillByPk( incidentID );

                // The embedded definition must be chosen before SetParameterTimeZoneId, since
                // parameters are checked against the loaded report definition.
                reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.EquipmentDetail4.rdlc";
                reportViewer1.LocalReport.DisplayName = @"EquipmentDetail";
                // Each name given to ReportDataSource must match a data set name in the report
                // definition; sources are matched by name, not by the order of adding.
                reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxEquipment", ET.DataTable ) );
                reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxOrganization", TO.DataTable ) );
                // IT[0] assumes the incident row exists; the history passed here is the merged run
                // table, not the raw rows.
                reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_ResourceHistory", ProcessResourceActivity( RH.DataTable, IT[0].EndDate ) ) );
                reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxQualificationSummary", dtTraxQualSummary ) );
                reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_IncidentView", IT.DataTable ) );
                // Passes the local machine's standard time zone name as the report's TimeZoneId
                // parameter.
                SetParameterTimeZoneId( reportViewer1, TimeZoneInfo.Local.StandardName );

                reportViewer1.RefreshReport();
                    
            }
            catch { }
        }

        #endregion

        #region RunEquipmentQuals

        /// <summary>
        /// Runs report displaying Equipment Information by qualification
        /// </summary>
        public void RunEquipmentQuals( int incidentID, List<string> selectedQuals )
        {
            // Fills the incident's equipment filtered by the selected qualification list; how the
            // list is matched is decided inside FillWithIncidentEquipmentByQualification.
            TraxEquipmentTable ET = new TraxEquipmentTable();
            ET.FillWithIncidentEquipmentByQualification( selectedQuals, incidentID );

            //build qaulifications string to display on report
            ET.DataTable.Columns.Add( new DataColumn( "Qualifications" ) );

            // Declared outside the loop but reassigned per row, so each row gets a fresh table and
            // builder.
            TraxQualificationTable tq;
            StringBuilder sbQual;

            // Runs one qualification fill per equipment row, so N rows cost N extra fills. Each
            // row's codes are joined into the added Qualifications column, e.g. codes A and B give
            // "A, B".
            foreach ( System.Data.DataRow r in ET.DataTable.Rows )
            {
                //get the resource's qualifications
                tq = new TraxQualificationTable();
                // TraxID must be a non-null int in every row.
                tq.FillByTraxID( ( int )r["TraxID"], false );
                sbQual = new StringBuilder();
                for ( int i = 0; i < tq.Rows.Count; i++ )
                {
                    if ( i > 0 )
                    {
                        sbQual.Append( ", " );
                    }

                    sbQual.Append( tq[i].IdentityCode );
                }
                r["Qualifications"] = sbQual.ToString();
            }

            // Only one data source is bound, because the qualification text travels inside the
            // equipment rows.
            reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.EquipmentQuals4.rdlc";
            reportViewer1.LocalReport.DisplayName = @"EquipmentQuals";
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxEquipmentQualView", ET.DataTable ) );
            SetParameterTimeZoneId( reportViewer1, TimeZoneInfo.Local.StandardName );
            reportViewer1.RefreshReport();
        }

        #endregion

        #region RunResponderQuals

        /// <summary>
        /// Runs report displaying Person (Responder) Information by qualification or organization
        /// </summary>
        public void RunResponderQuals( int incidentID, List<string> selectedQuals )
        {
            // Same shape as RunEquipmentQuals, applied to people: one fill for the incident's
            // responders matching the selected qualifications, then one qualification fill per
            // responder.
            TraxPersonTable RT = new TraxPersonTable();
            RT.FillWithIncidentResponderByQualification(selectedQuals,incidentID);

            //build qaulifications string to display on report
            RT.DataTable.Columns.Add( new DataColumn( "Qualifications" ) );

            TraxQualificationTable tq;
            StringBuilder sbQual;

            // Each responder row gets its own joined string, which is empty when it has no
            // qualification rows.
            foreach ( System.Data.DataRow r in RT.DataTable.Rows )
            {
                //get the resource's qualifications
                tq = new TraxQualificationTable();
                tq.FillByTraxID( ( int )r["TraxID"], false );
                sbQual = new StringBuilder();
                for ( int i = 0; i < tq.Rows.Count; i++ )
                {
                    if ( i > 0 )
                    {
                        sbQual.Append( ", " );
                    }

                    sbQual.Append( tq[i].IdentityCode );
                }
                r["Qualifications"] = sbQual.ToString();
            }

            reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.ResponderQuals4.rdlc";
            reportViewer1.LocalReport.DisplayName = @"ResponderQuals";
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxPersonQualView", RT.DataTable ) );
            SetParameterTimeZoneId( reportViewer1, TimeZoneInfo.Local.StandardName );
            reportViewer1.RefreshReport();
        }

        #endregion

        #region RunCompanyQuals

        /// <summary>
        /// Runs report displaying company (or team) Information by qualification or organization
        /// </summary>
        public void RunCompanyQuals( int incidentID, List<string> selectedQuals )
        {
            // Same steps for teams: fetch the incident's teams for the selected qualifications,
            // then attach each team's joined codes.
            TraxTeamTable TT = new TraxTeamTable();
            TT.FillWithIncidentCompanyByQualification( selectedQuals,incidentID );

            //build qaulifications string to display on report
            TT.DataTable.Columns.Add( new DataColumn( "Qualifications" ) );

            TraxQualificationTable tq;
            StringBuilder sbQual;

            // TraxID must be an int in every team row; as in the other qualification reports, each
            // row costs one extra fill.
            foreach ( System.Data.DataRow r in TT.DataTable.Rows )
            {
                //get the resource's qualifications
                tq = new TraxQualificationTable();
                tq.FillByTraxID( ( int )r["TraxID"], false );
                sbQual = new StringBuilder();
                for ( int i = 0; i < tq.Rows.Count; i++ )
                {
                    if ( i > 0 )
                    {
                        sbQual.Append( ", " );
                    }

                    sbQual.Append( tq[i].IdentityCode );
                }
                r["Qualifications"] = sbQual.ToString();
            }

            // The team rows, now carrying Qualifications, are the single data source.
            reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.CompanyQuals.rdlc";
            reportViewer1.LocalReport.DisplayName = @"CompanyQuals";
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxTeamQualView", TT.DataTable ) );
            SetParameterTimeZoneId( reportViewer1, TimeZoneInfo.Local.StandardName );
            reportViewer1.RefreshReport();
        }

        #endregion

        #region RunAssignmentDetails

        /// <summary>
        /// Runs report displaying incident assignment details
        /// </summary>
        public void RunAssignmentDetails( int incidentID, int assignmentID )
        {
            //get assignment details
            IncidentAssignmentDetailsView AD = new IncidentAssignmentDetailsView();
            // Detail rows for this assignment within the incident, bound alongside the assignment
            // row itself and the incident row.
            AD.Fill( incidentID, assignmentID );

            TraxAssignmentTable AT = new TraxAssignmentTable();
            AT.FillByPk( assignmentID );

            IncidentTable IT = new IncidentTable();
            IT.FillByPk( incidentID );

            reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.AssignmentDetails4.rdlc";
            reportViewer1.LocalReport.DisplayName = @"AssignmentDetails";
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxAssignment", AT.DataTable ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_AssignmentDetailView", AD.DataTable ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_IncidentView", IT.DataTable ) );
            SetParameterTimeZoneId( reportViewer1, TimeZoneInfo.Local.StandardName );
            reportViewer1.RefreshReport();
        }

        #endregion

        #region RunTeamDetails

        /// <summary>
        /// Runs report displaying team details for specified assignment
        /// </summary>
        public void RunTeamDetails( int incidentID, int assignmentID )
        {
            // Team reference rows for the assignment; the organization key is read from the first
            // of them below.
            TraxTeamReferenceView TR = new TraxTeamReferenceView();
            TR.Fill( assignmentID );

            //incident assignment details
            IncidentAssignmentDetailsView AD = new IncidentAssignmentDetailsView();
            AD.Fill( incidentID, assignmentID );

            //get the leader and determine if the leader is a person or and equipment
            IncidentAssignmentLeaderView IL = new IncidentAssignmentLeaderView();
            // The leader lookup only changes the detail rows when it returns exactly one row whose
            // IsLeader is true; zero or several rows leave every IsLeader value as filled.
            IL.Fill( incidentID, assignmentID );
            if ( IL.DataTable.Rows.Count == 1 )
            {
                System.Data.DataRow leaderRow = IL.DataTable.Rows[0];
                if ( ( bool )leaderRow["IsLeader"] ) //set isLeader flag...
                {
                    int traxID = ( int )leaderRow["TraxID"];
                    // Marks only the first detail row whose TraxID matches the leader, then stops.
                    // The detail view needs a writable IsLeader column and int TraxID values.
                    foreach ( System.Data.DataRow r in AD.DataTable.Rows )
                    {
                        if ( ( int )r["TraxID"] == traxID )
                        {
                            r["IsLeader"] = true;
                            break;
                        }
                    }
                }
            }

            // Needs at least one team reference row with a non-null int organization key. An empty
            // result throws IndexOutOfRangeException here, before any data source is added.
            int orgTraxID = ( int )TR.DataTable.Rows[0][TraxTeam.C_ORGTRAXID];
            TraxOrganizationTable TO = new TraxOrganizationTable();
            TO.FillByPk( orgTraxID );

            ResourceHistory RH = new ResourceHistory();
            // Resource history is filled with the assignment id as its second argument, the slot
            // the equipment and responder reports fill with a traxID.
            RH.Fill( incidentID, assignmentID );

            IncidentTable IT = new IncidentTable();
            IT.FillByPk( incidentID );

            reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.TeamDetail4.rdlc";
            // The display name set here, which the viewer uses for exports, is CompanyDetail.
            reportViewer1.LocalReport.DisplayName = @"CompanyDetail";
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxTeam", TR.DataTable ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_AssignmentDetailView", AD.DataTable ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxOrganization", TO.DataTable ) );
            // As in the other detail reports, history rows are merged into runs, and the
            // incident's EndDate closes the last run.
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_ResourceHistory", ProcessResourceActivity( RH.DataTable, IT[0].EndDate ) ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_IncidentView", IT.DataTable ) );
            SetParameterTimeZoneId( reportViewer1, TimeZoneInfo.Local.StandardName );
            reportViewer1.RefreshReport();
        }

        #endregion

        #region RunPatientSummary

        /// <summary>
        /// Sets two parameters in a single SetParameters call, the caller's GroupBy string and the
        /// time zone name, so it does not use SetParameterTimeZoneId.
        /// </summary>
        public void RunPatientSummary( int incidentID,
                                        string GroupBy )
                                        
        {
            PatientListByIncident PL = new PatientListByIncident();
            // The null second argument is passed through to PatientListByIncident.Fill unchanged.
            PL.Fill( incidentID, null );

            reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.PatientSummary4.rdlc";
            reportViewer1.LocalReport.DisplayName = @"PatientSummary";
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_PatientSummaryView", PL.DataTable ) );

            ReportParameter[] rp = new ReportParameter[2];
            rp[0] = new ReportParameter( "GroupBy", GroupBy );
            rp[1] = new ReportParameter( "TimeZoneId", TimeZoneInfo.Local.StandardName );
            reportViewer1.LocalReport.SetParameters( rp );
            reportViewer1.RefreshReport();
        }

        #endregion

        #region RunPatientDetail

        public void RunPatientDetail( int incidentID, int traxID )
        {
            // The person row keyed by traxID, bound directly as the TraxPerson source.
            TraxPersonTable PT = new TraxPersonTable();
            PT.FillByPk( traxID );
            TraxPIITable TPII = new TraxPIITable();
            // A separate PII record keyed by the same traxID. Its payload is read through
            // ReadPiiObject rather than bound.
            TPII.FillByPk( traxID );

            // Only Gender and BirthDate leave the PII payload. The untyped columns default to
            // string, so both reach the report as text.
            DataTable dtPiiData = new DataTable();
            dtPiiData.Columns.Add( new DataColumn( "Gender" ) );
            dtPiiData.Columns.Add( new DataColumn( "BirthDate" ) );
            // A row is added only when there is exactly one PII record and its payload implements
            // IPersonPii. Otherwise the table reaches the report with its two columns and no rows.
            if ( TPII.DataTable.Rows.Count == 1 )
            {
                TraxPII row = TPII[0];
                PiiObject pii = row.ReadPiiObject();
                if ( pii is IPersonPii )
                {
                    DataRow piiRow = dtPiiData.NewRow();
                    dtPiiData.Rows.Add( piiRow );
                    IPersonPii person = ( IPersonPii )pii;
                    piiRow["Gender"] = person.Gender;
                    // DateTime.MinValue is taken as no birth date, which leaves that cell DBNull.
                    if ( person.BirthDate > DateTime.MinValue )
                    {
                        piiRow["BirthDate"] = person.BirthDate;
                    }
                }
            }

            GetPatientMedicalHistoryView GPMH = new GetPatientMedicalHistoryView();
            // Both history views take traxID first and incidentID second, the reverse of the other
            // two-argument fills in this class.
            GPMH.Fill( traxID, incidentID );

            GetPatientIncidentHistoryView GPIH = new GetPatientIncidentHistoryView();
            GPIH.Fill( traxID, incidentID );

            IncidentTable IT = new IncidentTable();
            IT.FillByPk( incidentID );

            reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.PatientDetail4.rdlc";
            reportViewer1.LocalReport.DisplayName = @"PatientDetail";
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxPerson", PT.DataTable ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_PatientHistoryView", GPIH.DataTable ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_PatientMedicalView", GPMH.DataTable ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxPII", dtPiiData ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_IncidentView", IT.DataTable ) );
            SetParameterTimeZoneId( reportViewer1, TimeZoneInfo.Local.StandardName );
            reportViewer1.RefreshReport();
        }

        #endregion

        #region RunPatientTransport

        public void RunPatientTransport( int incidentID,
                                            string destination,
                                            string transportAgency,
                                            string transportUnit )
        {
            // The destination, agency and unit strings pass straight to the view fill, which alone
            // decides how they filter.
            MedicalTransportDetailView MT = new MedicalTransportDetailView();
            MT.Fill( incidentID, destination, transportAgency, transportUnit );

            IncidentTable IT = new IncidentTable();
            IT.FillByPk( incidentID );

            reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.PatientTransport4.rdlc";
            reportViewer1.LocalReport.DisplayName = @"PatientTransport";
            // This report reads the incident under CommandDataSet_Incident rather than the
            // CommandDataSet_IncidentView name the detail reports use.
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_Incident", IT.DataTable ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_MedicalTransportView", MT.DataTable ) );
            SetParameterTimeZoneId( reportViewer1, TimeZoneInfo.Local.StandardName );
            reportViewer1.RefreshReport();
        }

        #endregion

        #region RunIdentityVerify

        public void RunIdentityVerify( int incidentID )
        {
            IncidentTable IT = new IncidentTable();
            IT.FillByPk( incidentID );

            // The per-item verification rows are bound as they are; the grouped counts below are
            // reshaped first.
            VerifyResultList RL = new VerifyResultList();
            RL.Fill( incidentID );

            VerifyResultSummary SL = new VerifyResultSummary();
            SL.Fill( incidentID );

            // Builds a one-row summary from the grouped counts. Each VerifyResult code maps to one
            // column, and every group's COUNT adds to Total.
            DataTable dtVerifySummary = new DataTable( "Summary" );

            dtVerifySummary.Columns.Add( new DataColumn( "Valid" ) );
            dtVerifySummary.Columns.Add( new DataColumn( "ValidWithWarnings" ) );
            dtVerifySummary.Columns.Add( new DataColumn( "Invalid" ) );
            dtVerifySummary.Columns.Add( new DataColumn( "Total" ) );

            DataRow drSummary = dtVerifySummary.NewRow();
            dtVerifySummary.Rows.Add( drSummary );
            int total = 0;
            // Example: groups Valid 5, Invalid 2 and one unmatched code with 1 give Valid 5,
            // Invalid 2 and Total 8, and leave ValidWithWarnings DBNull. A code that appears twice
            // keeps its last count in its column but adds both counts to Total.
            foreach ( System.Data.DataRow r in SL.DataTable.Rows )
            {
                // VerifyResult and COUNT must be non-null boxed ints; a boxed long or decimal
                // fails the unboxing cast.
                int verifyResult = ( int )r["VerifyResult"];
                int count = ( int )r["COUNT"];
                total += count;
                switch ( verifyResult )
                {
                    case (int)IncidentTraxVerifyHistory.eIdentityVerificationResults.Invalid:
                        drSummary["Invalid"] = count;
                        break;
                    case (int)IncidentTraxVerifyHistory.eIdentityVerificationResults.ValidWithWarning:
                        drSummary["ValidWithWarnings"] = count;
                        break;
                    case (int)IncidentTraxVerifyHistory.eIdentityVerificationResults.Valid:
                        drSummary["Valid"] = count;
                        break;
                }
            }
            // Written even when there are no groups, giving a Total of 0.
            drSummary["Total"] = total;

            reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.IdentityVerify4.rdlc";
            reportViewer1.LocalReport.DisplayName = @"IdentityVerify";
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_Incident", IT.DataTable ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_VerifyResultList", RL.DataTable ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_VerifyResultSummary", dtVerifySummary ) );
            SetParameterTimeZoneId( reportViewer1, TimeZoneInfo.Local.StandardName );
            reportViewer1.RefreshReport();
        }

        #endregion

        #region RunGraceStatus

        public void RunGraceStatus( int incidentID )
        {
            GraceLogTable GLT = new GraceLogTable();
            // All grace log rows for the incident feed the single GraceLog source.
            GLT.FillByIncident( incidentID );

            // This method sets no DisplayName, while RunGraceResponderStatus, which uses the same
            // definition, sets one.
            reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.GraceStatus.rdlc";
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_GraceLog", GLT.DataTable ) );
            SetParameterTimeZoneId( reportViewer1, TimeZoneInfo.Local.StandardName );
            reportViewer1.RefreshReport();
        }

        #endregion

        #region RunGraceResponderStatus

        public void RunGraceResponderStatus( int incidentID, int traxID )
        {
            GraceLogTable GLT = new GraceLogTable();
            // Same report definition as RunGraceStatus, with the fill narrowed to one responder's
            // log rows.
            GLT.FillByIncidentResponder( incidentID, traxID );

            reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.GraceStatus.rdlc";
            reportViewer1.LocalReport.DisplayName = "GraceResponderStatus";
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_GraceLog", GLT.DataTable ) );
            SetParameterTimeZoneId( reportViewer1, TimeZoneInfo.Local.StandardName );
            reportViewer1.RefreshReport();
        }

        #endregion

        #region RunPIV

        /// <summary>
        /// Mirrors RunIdentityVerify for card results: an incident row, the card result list, and a
        /// one-row table of grouped counts.
        /// </summary>
        public void RunPIV( int incidentID )
        {
            IncidentTable IT = new IncidentTable();
            IT.FillByPk( incidentID );

            CardResultList RL = new CardResultList();
            RL.Fill( incidentID );

            CardResultSummary SL = new CardResultSummary();
            SL.Fill( incidentID );

            DataTable dtCardSummary = new DataTable( "Summary" );

            dtCardSummary.Columns.Add( new DataColumn( "Valid" ) );
            dtCardSummary.Columns.Add( new DataColumn( "ValidWithWarnings" ) );
            dtCardSummary.Columns.Add( new DataColumn( "Invalid" ) );
            dtCardSummary.Columns.Add( new DataColumn( "Total" ) );

            DataRow drSummary = dtCardSummary.NewRow();
            dtCardSummary.Rows.Add( drSummary );
            int total = 0;
            // CardResult codes map to the Invalid, ValidWithWarnings or Valid column, and
            // unmatched codes count only toward Total. CardResult and COUNT must unbox as int.
            foreach ( System.Data.DataRow r in SL.DataTable.Rows )
            {
                int cardResult = ( int )r["CardResult"];
                int count = ( int )r["COUNT"];
                total += count;
                switch ( cardResult )
                {
                    case (int)TraxCard.eCardVerificationResults.Invalid:
                        drSummary["Invalid"] = count;
                        break;
                    case (int)TraxCard.eCardVerificationResults.ValidWithWarning:
                        drSummary["ValidWithWarnings"] = count;
                        break;
                    case (int)TraxCard.eCardVerificationResults.Valid:
                        drSummary["Valid"] = count;
                        break;
                }
            }
            // With no summary rows, the three count cells stay DBNull and Total is 0.
            drSummary["Total"] = total;

            reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.PIV4.rdlc";
            reportViewer1.LocalReport.DisplayName = @"PIV";
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_Incident", IT.DataTable ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_CardResultList", RL.DataTable ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_CardResultSummary", dtCardSummary ) );
            SetParameterTimeZoneId( reportViewer1, TimeZoneInfo.Local.StandardName );
            reportViewer1.RefreshReport();
        }

        #endregion

        #region RunResponderDetail

        /// <summary>
        /// Choosing the definition before the fills is fine; it only has to precede
        /// SetParameterTimeZoneId.
        /// </summary>
        public void RunResponderDetail( int incidentID, int traxID )
        {
            reportViewer1.LocalReport.ReportEmbeddedResource = @"Elledor.Report.ReportObjects.COMMAND.ResponderDetail4.rdlc";
            reportViewer1.LocalReport.DisplayName = @"ResponderDetail";

            TraxTable TT = new TraxTable();
            // TT[0] below assumes this fill returns a row. Its ReferenceTraxTypeID picks which
            // branch fills the person or card tables.
            TT.FillByPk( traxID );

            //person
            DataTable dtPerson = new DataTable();

            //Equipment Qualifications
            DataTable dtTraxQualSummary = new DataTable();

            //organization
            DataTable dtOrg = new DataTable();
            //verify history
            DataTable dtVerifyHistory = new DataTable();
            //resource history
            DataTable dtResourceHistory = new DataTable();

            //card
            DataTable dtCard = new DataTable();
            //card history
            DataTable dtCardHistory = new DataTable();

            // The responder branch fills the person row, the joined qualification codes, the
            // organization and the verify history, and leaves the card tables empty.
            if ( TT[0].ReferenceTraxTypeID == (int)TraxType.Responder )
            {
                TraxPersonTable PT = new TraxPersonTable();
                PT.FillByPk( traxID );

                dtPerson = PT.DataTable;

                //equipment qualifications
                TraxQualificationTable TQ = new TraxQualificationTable();
                TQ.FillByTraxID( traxID, false );

                //build qualification string for this equipment (only applies to RCs)
                System.Text.StringBuilder SBQual = new StringBuilder();
                for ( int i = 0; i < TQ.Rows.Count; i++ )
                {
                    if ( i > 0 )
                    {
                        SBQual.Append( ", " );
                    }

                    SBQual.Append( TQ[i].IdentityCode );
                }

                //make sure there is only one row in the table
                //let it fail otherwise
                dtTraxQualSummary = new System.Data.DataTable( "TraxQualificationSummary" );
                dtTraxQualSummary.Columns.Add( new System.Data.DataColumn( "Qualifications" ) );
                System.Data.DataRow drQ = dtTraxQualSummary.NewRow();
                // Adding the row before setting its value gives the same result as
                // RunEquipmentDetail, since an attached DataRow accepts later writes.
                dtTraxQualSummary.Rows.Add( drQ );
                drQ["Qualifications"] = SBQual.ToString();

                //get organization share
                TraxOrganizationTable TO = new TraxOrganizationTable();

                // The organization lookup happens only when a person row exists; otherwise dtOrg
                // stays the empty, column-less table.
                if ( PT.Rows.Count > 0 )
                {
                    TO.FillByPk( ( int )PT.DataTable.Rows[0][TraxPerson.C_ORGTRAXID] );
                    dtOrg = TO.DataTable;
                }

                VerifyHistory VH = new VerifyHistory();
                VH.Fill( incidentID, traxID );
                dtVerifyHistory = VH.DataTable;
            }

            // The two type checks are independent ifs. A type matching neither leaves the person,
            // qualification, organization, verify history, card and card history tables empty.
            if ( TT[0].ReferenceTraxTypeID == (int)TraxType.Card )
            {
                TraxCardTable TCT = new TraxCardTable();
                TCT.FillByPk( traxID );

                dtCard = TCT.DataTable;

                //get card history
                CardHistory CH = new CardHistory();
                CH.Fill( incidentID, traxID );
                dtCardHistory = CH.DataTable;
            }

            IncidentTable IT = new IncidentTable();
            IT.FillByPk( incidentID );

            //get resource History
            ResourceHistory RH = new ResourceHistory();
            RH.Fill( incidentID, traxID );

            // Resource history is merged for every trax type, and the incident's EndDate closes
            // the last run.
            dtResourceHistory = ProcessResourceActivity( RH.DataTable, IT[0].EndDate );

            // All eight sources are registered whatever the branch, empty tables included, so each
            // data set name used here has a source.
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxOrganization", dtOrg ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxPerson", dtPerson ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_ResourceHistory", dtResourceHistory ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_IncidentTraxVerifyHistory", dtVerifyHistory ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxQualificationSummary", dtTraxQualSummary ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_TraxCard", dtCard ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_IncidentTraxCardHistory", dtCardHistory ) );
            reportViewer1.LocalReport.DataSources.Add( new ReportDataSource( "CommandDataSet_IncidentView", IT.DataTable ) );
            SetParameterTimeZoneId( reportViewer1, TimeZoneInfo.Local.StandardName );
            reportViewer1.RefreshReport();
        }

        #endregion

        #region ProcessResourceActivity

        /// <summary>
        /// Collapses consecutive history rows that share the same Assignment and DeviceName into
        /// one row per run. Each output row copies the run's first row and gets a Duration in whole
        /// seconds up to the next run's first ActivityDate. The last run is closed by endDate, or
        /// by DateTime.UtcNow when endDate is DateTime.MinValue. Only adjacent rows merge, so
        /// assignments A, B, A give three runs.
        /// </summary>
        public static DataTable ProcessResourceActivity( DataTable ResultDataTable, DateTime endDate )
        {
            // No DataType is given, so every column defaults to string; ActivityDate and Duration
            // reach the report as text, e.g. "1200".
            DataTable dtResult = new DataTable();
            //the following 5 columns will have to match the OrderBy in the TraxAssignmentTable
            dtResult.Columns.Add( new DataColumn( "ActivityDate" ) );
            dtResult.Columns.Add( new DataColumn( "DeviceName" ) );
            dtResult.Columns.Add( new DataColumn( "IsMachineRead" ) );
            dtResult.Columns.Add( new DataColumn( "Assignment" ) );
            dtResult.Columns.Add( new DataColumn( "Duration" ) );

            System.Data.DataRow a = null;
            System.Data.DataRow b = null;

            // Trace: rows (A, d1, 10:00), (A, d1, 10:05) and (B, d1, 10:20). At i=0 the inner loop
            // skips the 10:05 row, raising i to 1, and stops with b at 10:20, so the output row
            // keeps 10:00 with Duration 1200. The for loop then moves i to 2, and that row has no
            // successor, so its Duration runs to endDate.
            for ( int i = 0; i < ResultDataTable.Rows.Count; i++ )
            {
                a = ResultDataTable.Rows[i];
                // Assignment and DeviceName must be non-null strings, since DBNull fails these
                // casts. The later != checks are ordinal and case-sensitive, so "a" and "A" start
                // separate runs.
                string assignmentA = ( string )a["Assignment"];
                string deviceA = ( string )a["DeviceName"];

                int j = i;
                // Keeps b from carrying the previous run's boundary row into this iteration.
                b = null; //reset this each iteration
                // Walks forward past every row that matches the current run and advances i with
                // it, so the outer loop resumes at the next run. When the loop ends, b is either
                // the first row of a different run or null if the run reaches the table's end.
                while ( j < ResultDataTable.Rows.Count - 1 )
                {
                    b = ResultDataTable.Rows[++j];
                    string assignmentB = ( string )b["Assignment"];
                    string deviceB = ( string )b["DeviceName"];
                    if ( ( assignmentB != assignmentA ) ||
                        ( deviceA != deviceB ) )
                    {
                        break;
                    }
                    // A matching row is not a boundary, so b is cleared. If the table ends during
                    // a run, b stays null and the endDate branch is taken.
                    b = null;
                    i++;
                }

                DataRow drNew = dtResult.NewRow();
                dtResult.Rows.Add( drNew );

                drNew["ActivityDate"] = a["ActivityDate"];
                drNew["DeviceName"] = a["DeviceName"];
                drNew["IsMachineRead"] = a["IsMachineRead"];
                drNew["Assignment"] = assignmentA;

                // A boundary row exists, so the run's length is the gap between the two
                // ActivityDate values.
                if ( b != null )
                {
                    DateTime aDate = ( DateTime )a["ActivityDate"];
                    DateTime bDate = ( DateTime )b["ActivityDate"];
                    TimeSpan ts = bDate.Subtract( aDate );
                    double d = ts.TotalSeconds;

                    // A run whose assignment is exactly "Off Scene" gets Duration 0. Any other run
                    // gets the gap rounded to whole seconds by Math.Round's default to-even rule,
                    // so 2.5 becomes 2.
                    if ( assignmentA != "Off Scene" )
                    {
                        drNew["Duration"] = Math.Round( d );
                    }
                    else
                    {
                        drNew["Duration"] = 0;
                    }
                }
                else
                {
                    DateTime aDate = ( DateTime )a["ActivityDate"];
                    DateTime bDate = endDate;
                    // DateTime.MinValue marks a missing end date; the current UTC time then closes
                    // the last run.
                    if ( endDate == DateTime.MinValue )
                    {
                        bDate = DateTime.UtcNow;
                    }
                    // An end time at or before the run's start gives 0 instead of a negative
                    // duration.
                    if ( bDate > aDate )
                    {
                        double d = bDate.Subtract( aDate ).TotalSeconds;
                        if ( assignmentA != "Off Scene" )
                        {
                            drNew["Duration"] = Math.Round( d );
                        }
                        else
                        {
                            drNew["Duration"] = 0;
                        }
                    }
                    else
                    {
                        drNew["Duration"] = 0;
                    }
                }
            }
            // A new table is returned; the input table is only read.
            return dtResult;
        }
        #endregion

        #region SetParameterTimeZoneId
        /// <summary>
        /// Sets only the TimeZoneId parameter on the viewer's local report. The report definition
        /// must already be chosen and must declare that parameter name.
        /// </summary>
        public static void SetParameterTimeZoneId( ReportViewer rv, string timeZoneId )
        {
            ReportParameter[] rp = new ReportParameter[1];
            rp[0] = new ReportParameter( "TimeZoneId", timeZoneId );
            rv.LocalReport.SetParameters( rp );
        }
        #endregion
    }
}
