/*
 * Hosts a report viewer form that turns a report name, taken from the sender's ToString text, into
 * a filled data table and an embedded RDLC report definition. A caller can first ask ReportParms
 * which filter input a report needs, collect values under keys built from that label, then call
 * RunReport, which picks a Run method by the name's leading word. Each Run method fills a new data
 * access object by exact name, resets the cursor, and only then binds that object's DataTable to
 * the viewer's local report and refreshes it. The constructor sets the sandbox permissions for
 * report expressions and OnClosed releases that sandbox, so the form's lifetime brackets it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;


namespace Elledor.Report.ReportObjects
{
    public partial class ResourceReport : Form
    {
        #region Constructor
        public ResourceReport()
        {
            // Must run first: reportViewer1 is null until InitializeComponent creates it, and the
            // next line dereferences it.
            InitializeComponent();
            // Sets the base permission set for the sandbox AppDomain that the local report uses to
            // evaluate report expressions; it is set once, before any report definition is loaded
            // by a Run method.
            reportViewer1.LocalReport.SetBasePermissionsForSandboxAppDomain(new PermissionSet(PermissionState.Unrestricted));
        }
        #endregion

        #region OnLoad Method
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad so any Load event handlers have run before the form is
            // positioned over its parent.
            CenterToParent();
        }
        #endregion

        #region OnClosed  Method
        protected override void OnClosed(EventArgs e)
        {
            // Releases the sandbox AppDomain whose permissions the constructor set, before the
            // base close handling runs.
            reportViewer1.LocalReport.ReleaseSandboxAppDomain();
            base.OnClosed(e);
        }
        #endregion

        /// <summary>
        /// Describes the single filter input a report needs, as a dictionary from a label to an
        /// input kind: NimsTypes, IntRange, DateRange or String. Reports not listed, such as plain
        /// Personnel, return null rather than an empty dictionary, so callers must check for null.
        /// The label is the prefix of the criteria keys the Run methods read: for example Hire Date
        /// with DateRange leads RunPersonnel to look up Hire Date - From and Hire Date - To, while
        /// Zip Code with String is read back as Zip Code - String.
        /// </summary>
        public Dictionary<string, string> ReportParms(object sender)
        {
            // Matching is exact and case-sensitive, so the text must equal a case label character
            // for character, including Equipment Qualification by NIMS TYPE with TYPE in upper
            // case.
            string parmName = sender.ToString();
            Dictionary<string, string> parms = null;

            switch (parmName)
            {
					// These three reports share one label; their Run methods read the selection
					// from the key Qualification NIMS Type itself, with no suffix, and cast it to
					// a string array.
					case "Qualifications NIMS Type":
                case "Personnel Qualification by NIMS Type":
                case "Equipment Qualification by NIMS TYPE":
                    // Each match builds a fresh one-entry dictionary, so a caller can change the
                    // result without affecting later calls.
                    parms = new Dictionary<string, string>();
                    parms.Add("Qualification NIMS Type", "NimsTypes");
                    break;
                // IntRange: RunEquipment reads Equipment Mfg Year - From and Equipment Mfg Year -
                // To and unboxes them as ints.
                case "Equipment Mfg Year":
                    parms = new Dictionary<string, string>();
                    parms.Add("Equipment Mfg Year", "IntRange");
                    break;
                case "Equipment In Service Date":
                    parms = new Dictionary<string, string>();
                    parms.Add("Equipment In Service Date", "DateRange");
                    break;
                // The label drops the Personnel prefix, so the criteria keys are Hire Date - From
                // and Hire Date - To, not Personnel Hire Date - From.
                case "Personnel Hire Date":
                    parms = new Dictionary<string, string>();
                    parms.Add("Hire Date", "DateRange");
                    break;
                case "Personnel Issue Date":
                    parms = new Dictionary<string, string>();
                    parms.Add("Issue Date", "DateRange");
                    break;
                case "Personnel Expire Date":
                    parms = new Dictionary<string, string>();
                    parms.Add("Expire Date", "DateRange");
                    break;
				// The String kind is read back by RunPersonnel under the single key Zip Code -
				// String.
				case "Personnel Zip Code":
					parms = new Dictionary<string, string>();
					parms.Add("Zip Code", "String");
					break;
                // IntRange: the From and To values must be boxed ints, since RunPersonnel unboxes
                // them with an int cast.
                case "Personnel Copies Printed":
                    parms = new Dictionary<string, string>();
                    parms.Add("Copies Printed", "IntRange");
                    break;
                case "Personnel Driver License Expiration Date":
                    parms = new Dictionary<string, string>();
                    parms.Add("License Expiration Date", "DateRange");
                    break;
                // Three reports from different areas share the label Qualification Expiration
                // Date; RunPersonnel, RunEquipment and RunTeam each read the same From and To keys
                // built from it.
                case "Equipment Qualification by Expiration":
                case "Personnel Qualification by Expiration":
                case "Company by Qualification by Expiration":
                    parms = new Dictionary<string, string>();
                    parms.Add("Qualification Expiration Date", "DateRange");
                    break;
            }
            // Still null when no case matched.
            return parms;
        }

        /// <summary>
        /// Routes the request to one Run method by the first word of the sender's text; the chosen
        /// method then matches the full text exactly. Prefixes are tested in order and none is a
        /// prefix of another, so at most one branch runs. A name starting with none of them leaves
        /// the viewer as it was. A null sender throws NullReferenceException from ToString.
        /// Assignment and Organization reports take no criteria, so critera is not passed to them.
        /// </summary>
        public void RunReport(object sender, int[] keys, Dictionary<string, object> critera)
        {
            if (sender.ToString().StartsWith("Personnel"))
            {
                RunPersonnel(sender, keys, critera);
            }
            else if (sender.ToString().StartsWith("Assignment"))
            {
                RunAssignment(sender, keys);
            }
            else if (sender.ToString().StartsWith("Organization"))
            {
                RunOrganization(sender, keys);
            }
            else if (sender.ToString().StartsWith("Equipment"))
            {
                RunEquipment(sender, keys, critera);
            }
            else if (sender.ToString().StartsWith("Qualification"))
            {
                // Also takes the plural Qualifications reports, since Qualifications begins with
                // Qualification.
                RunQualification(sender, keys, critera);
            }
            else if (sender.ToString().StartsWith("Company"))
            {
                // Company report names go to RunTeam, which works with CompanyDataAccess.
                RunTeam(sender, keys, critera);
            }
        }

        /// <summary>
        /// Fills a PersonnelDataAccess for the exact report name and binds its DataTable to the
        /// viewer. Missing criteria fall back to DateTime.MinValue, int.MinValue or null, passed to
        /// the fill method as they are. Criteria values are unboxed by direct cast, so each must
        /// hold the exact type: a DateTime for date keys, an int for count keys, a string for the
        /// zip code and a string array for NIMS. A name with no matching case leaves reportPath
        /// empty, so nothing is bound.
        /// </summary>
        private void RunPersonnel(object sender, int[] keys, Dictionary<string, object> critera)
        {
            // A new data access object per run, so rows loaded for an earlier report are not
            // carried into this one.
            PersonnelDataAccess data = new PersonnelDataAccess();
            string reportPath =string.Empty;
            string reportName = string.Empty;
						// Name of the report data source; it has to match the dataset name
						// declared inside the RDLC definition, which is why the IAP export case
						// replaces it.
						string dsName = "ResourceDataSet_Personnel";

            try
            {
                // The wait cursor is set inside the try so the finally block puts the default
                // cursor back even when a fill throws.
                Cursor.Current = Cursors.WaitCursor;

                switch (sender.ToString())
                {
                    // Personnel, Personnel Rank and Personnel Status all use the same fill call
                    // and differ only in the RDLC layout that presents the rows.
                    case "Personnel":
                        data.FillPersonnel(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.PersonnelByOrg4.rdlc";
                        reportName = "PersonnelByOrganization";
                        break;
                    case "Personnel Rank":
                        data.FillPersonnel(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.PersonnelByOrgRank4.rdlc";
                        reportName = "PersonnelByRank";
                        break;
                    case "Personnel Status":
                        data.FillPersonnel(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.PersonnelByOrgStatus4.rdlc";
                        reportName = "PersonnelByStatus";
                        break;
                    case "Personnel Hire Date":
                        // Both ends start at DateTime.MinValue; for example, with only Hire Date -
                        // From present, hireDateTo stays at MinValue and both values go to
                        // FillPersonnelHireDate unchanged.
                        DateTime hireDateFrom = DateTime.MinValue;
                        DateTime hireDateTo = DateTime.MinValue;
                        // The null test on critera comes first so a call without a criteria
                        // dictionary uses the defaults instead of throwing.
                        if (critera != null && critera.ContainsKey("Hire Date - From"))
                        {
                            hireDateFrom = (DateTime)critera["Hire Date - From"];
                        }
                        if (critera != null && critera.ContainsKey("Hire Date - To"))
                        {
                            hireDateTo = (DateTime)critera["Hire Date - To"];
                        }
                        data.FillPersonnelHireDate(keys, hireDateFrom, hireDateTo);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.PersonnelByOrgHireDate4.rdlc";
                        reportName = "PersonnelByHireDate";
                        break;
                    case "Personnel Issue Date":
                        DateTime issueDateFrom = DateTime.MinValue;
                        DateTime issueDateTo = DateTime.MinValue;
                        if (critera != null && critera.ContainsKey("Issue Date - From"))
                        {
                            issueDateFrom = (DateTime)critera["Issue Date - From"];
                        }
                        if (critera != null && critera.ContainsKey("Issue Date - To"))
                        {
                            issueDateTo = (DateTime)critera["Issue Date - To"];
                        }
                        data.FillPersonnelIssueDate(keys, issueDateFrom, issueDateTo);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.PersonnelByOrgIssueDate4.rdlc";
                        reportName = "PersonnelByIssueDate";
                        break;
                    case "Personnel Expire Date":
                        DateTime expDateFrom = DateTime.MinValue;
                        DateTime expDateTo = DateTime.MinValue;
                        if (critera != null && critera.ContainsKey("Expire Date - From"))
                        {
                            expDateFrom = (DateTime)critera["Expire Date - From"];
                        }
                        if (critera != null && critera.ContainsKey("Expire Date - To"))
                        {
                            expDateTo = (DateTime)critera["Expire Date - To"];
                        }
                        data.FillPersonnelExpirationDate(keys, expDateFrom, expDateTo);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.PersonnelByOrgExpireDate4.rdlc";
                        reportName = "PersonnelByExpirationDate";
                        break;
                    case "Personnel Copies Printed":
                        // A missing count bound is passed on as int.MinValue, as the date cases
                        // pass DateTime.MinValue.
                        int copyCntFrom = int.MinValue;
                        int copyCntTo= int.MinValue;
                        if (critera != null && critera.ContainsKey("Copies Printed - From"))
                        {
                            copyCntFrom = (int)critera["Copies Printed - From"];
                        }
                        if (critera != null && critera.ContainsKey("Copies Printed - To"))
                        {
                            copyCntTo = (int)critera["Copies Printed - To"];
                        }
                        data.FillPersonnelPrintCount(keys, copyCntFrom, copyCntTo);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.PersonnelByOrgPrintCnt4.rdlc";
                        reportName = "PersonnelByPrintCount";
                        break;
                    case "Personnel Zip Code":
                        // Stays null when no Zip Code - String entry is given, and the null is
                        // passed to FillPersonnelPostalCode unchanged.
                        string enteredCode = null;
                        if (critera != null && critera.ContainsKey("Zip Code - String"))
                        {
                            enteredCode = (string)critera["Zip Code - String"];
                        }
                        data.FillPersonnelPostalCode(keys, enteredCode);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.PersonnelByOrgPostalCode4.rdlc";
                        reportName = "PersonnelByPostalCode";
                        break;
                    case "Personnel Driver License Expiration Date":
                        DateTime dlexpDateFrom = DateTime.MinValue;
                        DateTime dlexpDateTo = DateTime.MinValue;
                        if (critera != null && critera.ContainsKey("License Expiration Date - From"))
                        {
                            dlexpDateFrom = (DateTime)critera["License Expiration Date - From"];
                        }
                        if (critera != null && critera.ContainsKey("License Expiration Date - To"))
                        {
                            dlexpDateTo = (DateTime)critera["License Expiration Date - To"];
                        }
                        data.FillPersonnelDriverLicenseExpire(keys, dlexpDateFrom, dlexpDateTo);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.PersonnelByOrgDLExpDate4.rdlc";
                        reportName = "PersonnelByDLExpiration";
                        break;
                    case "Personnel Qualification":
                        // Uses the same fill as the NIMS-type report below, with null in place of
                        // a NIMS selection.
                        data.FillPersonnelQualification(keys, null);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.PersonnelByOrgQual4.rdlc";
                        reportName = "PersonnelByQualification";
                        break;
                    case "Personnel Qualification by NIMS Type":
                        string[] enteredNIMS = null;
                        if (critera != null && critera.ContainsKey("Qualification NIMS Type"))
                        {
                            // The cast requires a string array; any other type stored under this
                            // key throws InvalidCastException.
                            enteredNIMS = (string[])critera["Qualification NIMS Type"];
                        }
                        data.FillPersonnelQualification(keys, enteredNIMS);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.PersonnelByOrgQualNims4.rdlc";
                        reportName = "PersonnelByQualificationNIMS";
                        break;
                    case "Personnel Qualification by Expiration":
                        DateTime qualExpDateFrom = DateTime.MinValue;
                        DateTime qualExpDateTo = DateTime.MinValue;
                        if (critera != null && critera.ContainsKey("Qualification Expiration Date - From"))
                        {
                            qualExpDateFrom = (DateTime)critera["Qualification Expiration Date - From"];
                        }
                        if (critera != null && critera.ContainsKey("Qualification Expiration Date - To"))
                        {
                            qualExpDateTo = (DateTime)critera["Qualification Expiration Date - To"];
                        }
                        data.FillPersonnelQualExpire(keys, qualExpDateFrom, qualExpDateTo);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.PersonnelByOrgQualExpiration4.rdlc";
                        reportName = "PersonnelByQualificationExpiration";
                        break;
                    case "Personnel Contact Detail":
                        data.FillPersonnelContactDetail(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.PersonnelContactDetail4.rdlc";
						reportName = "PersonnelContactInformation";
						break;
				    // Uses its own fill and its own data source name, CNIPExportData, stored in
				    // dsName so the binding below matches this report's dataset.
				    case "Personnel IAP Export":
						data.FillCNIPExport(keys);
						reportPath = "Elledor.Report.ReportObjects.resourceMGR.CNIPExport.rdlc";
						reportName = "CNIPExportData";
						dsName = "CNIPExportData";
						break;
				}
			}
			catch (Exception exc)
			{
				// Rethrows to the caller; the finally block still runs on the way out and resets
				// the cursor.
				throw exc;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			// Binding happens after the cursor is reset and only when a case matched; an unmatched
			// name leaves the viewer untouched.
			if (!string.IsNullOrEmpty(reportPath))
			{
				reportViewer1.LocalReport.ReportEmbeddedResource = reportPath;
				reportViewer1.LocalReport.DisplayName = reportName;
				// Clearing first keeps only this report's source, since the same form can run
				// several reports and would otherwise keep the previous source alongside the new
				// one.
				reportViewer1.LocalReport.DataSources.Clear();
				// data.DataTable holds whatever the fill call in the chosen case loaded.
				reportViewer1.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource(dsName, data.DataTable));
				// Renders the report again with the new definition and data source.
				reportViewer1.RefreshReport();
			}
        }

        /// <summary>
        /// Same flow as RunPersonnel for Assignment reports; all three names load the same
        /// FillAssignment(keys) data and differ only in the RDLC layout. There are no filter
        /// criteria, and the data source is always named ResourceDataSet_Assignment.
        /// </summary>
        private void RunAssignment(object sender, int[] keys)
        {
            AssignmentDataAccess data = new AssignmentDataAccess();
            string reportPath = string.Empty;
            string reportName = string.Empty;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                switch (sender.ToString())
                {
                    case "Assignment":
                        data.FillAssignment(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.Assignment4.rdlc";
                        reportName = "Assignments";
                        break;
                    case "Assignment Level":
                        data.FillAssignment(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.AssignmentLevel4.rdlc";
                        reportName = "AssignmentsByLevel";
                        break;
                    case "Assignment Organization":
                        data.FillAssignment(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.AssignmentOrganization4.rdlc";
                        reportName = "AssignmentsByOrganization";
                        break;
                }

            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (!string.IsNullOrEmpty(reportPath))
            {
                reportViewer1.LocalReport.ReportEmbeddedResource = reportPath;
                reportViewer1.LocalReport.DisplayName = reportName;
                reportViewer1.LocalReport.DataSources.Clear();
                // This name must match the dataset name in each of the three assignment RDLC
                // definitions.
                reportViewer1.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("ResourceDataSet_Assignment", data.DataTable));
                reportViewer1.RefreshReport();
            }
        }

        /// <summary>
        /// Both Organization reports load FillOrganization(keys) and differ only in layout; names
        /// other than Organization and Organization Type bind nothing.
        /// </summary>
        private void RunOrganization(object sender, int[] keys)
        {
            OrganizationDataAccess data = new OrganizationDataAccess();
            string reportPath = string.Empty;
            string reportName = string.Empty;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                switch (sender.ToString())
                {
                    case "Organization":
                        data.FillOrganization(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.Organization4.rdlc";
                        reportName = "Organizations";
                        break;
                    case "Organization Type":
                        data.FillOrganization(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.OrganizationType4.rdlc";
                        reportName = "OrganizationsByType";
                        break;

                }

            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (!string.IsNullOrEmpty(reportPath))
            {
                reportViewer1.LocalReport.ReportEmbeddedResource = reportPath;
                reportViewer1.LocalReport.DisplayName = reportName;
                reportViewer1.LocalReport.DataSources.Clear();
                reportViewer1.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("ResourceDataSet_Organization", data.DataTable));
                reportViewer1.RefreshReport();
            }
        }

        /// <summary>
        /// Fills an EquipmentDataAccess by exact report name and binds it as
        /// ResourceDataSet_Equipment. Year bounds are boxed ints defaulting to int.MinValue, date
        /// bounds are DateTimes defaulting to DateTime.MinValue, and the NIMS selection is a string
        /// array defaulting to null.
        /// </summary>
        private void RunEquipment(object sender, int[] keys, Dictionary<string, object> critera)
        {
            EquipmentDataAccess data = new EquipmentDataAccess();
            string reportPath = string.Empty;
            string reportName = string.Empty;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                switch (sender.ToString())
                {
                    // Equipment, Equipment Mfg Make and Equipment Model share FillEquipment(keys)
                    // and differ only in layout.
                    case "Equipment":
                        data.FillEquipment(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.EquipmentByOrg4.rdlc";
                        reportName = "EquipmentByOrganization";
                        break;
                    case "Equipment Mfg Make":
                        data.FillEquipment(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.EquipmentByOrgMfgMake4.rdlc";
                        reportName = "EquipmentByManufacturerMake";
                        break;
                    case "Equipment Model":
                        data.FillEquipment(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.EquipmentByOrgModel4.rdlc";
                        reportName = "EquipmentByManufacturerModel";
                        break;
                    // Example: with Equipment Mfg Year - From set to 1990 and no To entry,
                    // FillEquipmentMfgYear receives 1990 and int.MinValue.
                    case "Equipment Mfg Year":
                        int yearFrom = int.MinValue;
                        int yearTo = int.MinValue;
                        if (critera != null && critera.ContainsKey("Equipment Mfg Year - From"))
                        {
                            yearFrom = (int)critera["Equipment Mfg Year - From"];
                        }
                        if (critera != null && critera.ContainsKey("Equipment Mfg Year - To"))
                        {
                            yearTo = (int)critera["Equipment Mfg Year - To"];
                        }
                        data.FillEquipmentMfgYear(keys, yearFrom, yearTo);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.EquipmentByOrgMfgYear4.rdlc";
                        reportName = "EquipmentByManufacturerYear";
                        break;
                    case "Equipment In Service Date":
                        DateTime inServiceFrom = DateTime.MinValue;
                        DateTime inServiceTo = DateTime.MinValue;
                        if (critera != null && critera.ContainsKey("Equipment In Service Date - From"))
                        {
                            inServiceFrom = (DateTime)critera["Equipment In Service Date - From"];
                        }
                        if (critera != null && critera.ContainsKey("Equipment In Service Date - To"))
                        {
                            inServiceTo = (DateTime)critera["Equipment In Service Date - To"];
                        }
                        data.FillEquipmentServiceDate(keys, inServiceFrom, inServiceTo);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.EquipmentByOrgServiceDate4.rdlc";
                        reportName = "EquipmentByInServiceDate";
                        break;
                    case "Equipment Qualification":
                        // Same fill as the NIMS-type report below, with null in place of a NIMS
                        // selection.
                        data.FillEquipmentNIMS(keys, null);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.EquipmentByOrgQual4.rdlc";
                        reportName = "EquipmentByQualification";
                        break;
                    // The case text ends in upper-case TYPE, as in ReportParms; a sender whose
                    // text reads Equipment Qualification by NIMS Type matches no case and nothing
                    // is shown.
                    case "Equipment Qualification by NIMS TYPE":
                        string[] enteredNIMS = null;
                        if (critera != null && critera.ContainsKey("Qualification NIMS Type"))
                        {
                            enteredNIMS = (string[])critera["Qualification NIMS Type"];
                        }
                        data.FillEquipmentNIMS(keys, enteredNIMS);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.EquipmentByOrgQualNims4.rdlc";
                        reportName = "EquipmentByQualificationNIMS";
                        break;
                    case "Equipment Qualification by Expiration":
                        DateTime qualExpDateFrom = DateTime.MinValue;
                        DateTime qualExpDateTo = DateTime.MinValue;
                        if (critera != null && critera.ContainsKey("Qualification Expiration Date - From"))
                        {
                            qualExpDateFrom = (DateTime)critera["Qualification Expiration Date - From"];
                        }
                        if (critera != null && critera.ContainsKey("Qualification Expiration Date - To"))
                        {
                            qualExpDateTo = (DateTime)critera["Qualification Expiration Date - To"];
                        }
                        data.FillEquipmentQualExpire(keys, qualExpDateFrom, qualExpDateTo);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.EquipmentByOrgQualExpiration4.rdlc";
                        reportName = "EquipmentByQualificationExpiration";
                        break;

                }

            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (!string.IsNullOrEmpty(reportPath))
            {
                reportViewer1.LocalReport.ReportEmbeddedResource = reportPath;
                reportViewer1.LocalReport.DisplayName = reportName;
                reportViewer1.LocalReport.DataSources.Clear();
                reportViewer1.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("ResourceDataSet_Equipment", data.DataTable));
                reportViewer1.RefreshReport();
            }
        }

        /// <summary>
        /// Qualification reports cover the whole qualification list: FillQualifications and
        /// FillQualificationsNims receive no keys, so keys is not used here. Every case name starts
        /// with Qualifications, the plural, which still reaches this method through the
        /// Qualification prefix test in RunReport.
        /// </summary>
        private void RunQualification(object sender, int[] keys, Dictionary<string, object> critera)
        {
            QualificationDataAccess data = new QualificationDataAccess();
            string reportPath = string.Empty;
            string reportName = string.Empty;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                switch (sender.ToString())
                {
					// Discipline, Description and Code load the same data and differ only in
					// layout.
					case "Qualifications Discipline":
						data.FillQualifications();
						reportPath = "Elledor.Report.ReportObjects.resourceMGR.QualificationByDiscipline4.rdlc";
						reportName = "QualificationsByDiscipline";
						break;
                    case "Qualifications Description":
                        data.FillQualifications();
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.QualificationByDescription4.rdlc";
                        reportName = "QualificationsByDescription";
                        break;
                    case "Qualifications Code":
                        data.FillQualifications();
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.QualificationByCode4.rdlc";
                        reportName = "QualificationsByCode";
                        break;
                    case "Qualifications NIMS Type":
                        string[] enteredNIMS = null;

                        if (critera != null && critera.ContainsKey("Qualification NIMS Type"))
                        {
                            enteredNIMS = (string[])critera["Qualification NIMS Type"];
                        }
                        // A null array is passed on when the caller gave no Qualification NIMS
                        // Type entry.
                        data.FillQualificationsNims(enteredNIMS);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.QualificationByNimsType4.rdlc";
                        reportName = "QualificationsByNIMSType";
                        break;

                }

            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (!string.IsNullOrEmpty(reportPath))
            {
                reportViewer1.LocalReport.ReportEmbeddedResource = reportPath;
                reportViewer1.LocalReport.DisplayName = reportName;
                reportViewer1.LocalReport.DataSources.Clear();
                // Bound as ResourceDataSet_Qualification for all four layouts.
                reportViewer1.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("ResourceDataSet_Qualification", data.DataTable));
                reportViewer1.RefreshReport();
            }
        }

        /// <summary>
        /// Handles Company reports with a CompanyDataAccess and binds the result as
        /// ResourceDataSet_Company. Company and Company by NIMS Type load the same
        /// FillCompany(keys) data and differ in layout; the expiration report reads the shared
        /// Qualification Expiration Date - From and - To keys.
        /// </summary>
        private void RunTeam(object sender, int[] keys, Dictionary<string, object> critera)
        {
            CompanyDataAccess data = new CompanyDataAccess();
            string reportPath = string.Empty;
            string reportName = string.Empty;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                switch (sender.ToString())
                {
                    case "Company":
                        data.FillCompany(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.CompanyByOrg.rdlc";
                        reportName = "CompaniesByOrganization";
                        break;
                    case "Company by NIMS Type":
                        data.FillCompany(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.CompanyByNIMSType.rdlc";
                        reportName = "CompaniesByNIMSType";
                        break;
                    case "Company by Qualification by Expiration":
                        // Missing bounds default to DateTime.MinValue, as in the Personnel and
                        // Equipment expiration reports.
                        DateTime qualExpDateFrom = DateTime.MinValue;
                        DateTime qualExpDateTo = DateTime.MinValue;
                        if (critera != null && critera.ContainsKey("Qualification Expiration Date - From"))
                        {
                            qualExpDateFrom = (DateTime)critera["Qualification Expiration Date - From"];
                        }
                        if (critera != null && critera.ContainsKey("Qualification Expiration Date - To"))
                        {
                            qualExpDateTo = (DateTime)critera["Qualification Expiration Date - To"];
                        }
                        data.FillQualExpire(keys, qualExpDateFrom, qualExpDateTo);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.CompanyByQualExpiration.rdlc";
                        reportName = "CompaniesByQualificationExpiration";
                        break;
                    // Uses its own fill, FillCompanyMembers, rather than FillCompany.
                    case "Company Members":
                        data.FillCompanyMembers(keys);
                        reportPath = "Elledor.Report.ReportObjects.resourceMGR.CompanyMembers.rdlc";
                        reportName = "CompanyMembership";
                        break;
                }

            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // Skipped when the name matched no case, so the viewer keeps its current report.
            if (!string.IsNullOrEmpty(reportPath))
            {
                reportViewer1.LocalReport.ReportEmbeddedResource = reportPath;
                reportViewer1.LocalReport.DisplayName = reportName;
                reportViewer1.LocalReport.DataSources.Clear();
                reportViewer1.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("ResourceDataSet_Company", data.DataTable));
                reportViewer1.RefreshReport();
            }
        }

    }
}
