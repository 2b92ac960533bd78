/*
 * Loads a local RDLC report into a web ReportViewer, choosing the layout, the data fill and the
 * criteria from a caption string passed as sender. A caller first asks ReportParms which criteria
 * inputs a caption needs. It then calls RunReport with the caption, an array of integer keys and a
 * criteria dictionary whose keys are the ReportParms labels plus a suffix. RunReport routes on the
 * caption's first word to one of five private runners. Each runner creates its own data access
 * object, fills its DataTable for the matching caption, then points the shared viewer at an
 * embedded report definition, binds the table under a dataset name and refreshes it.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Reporting.WebForms;
using System.Security.Permissions;
using System;

namespace Elledor.Report.ReportObjects
{
    /// <summary>
    /// Holds only the viewer, so every run on one instance writes into the same control and
    /// replaces the report shown before it.
    /// </summary>
    public class ResourceReportWeb
    {
        /// <summary>
        /// Set once in the constructor; assigning another viewer here later would skip the sandbox
        /// permission call made for the first one.
        /// </summary>
        public ReportViewer reportViewer1;

        /// <summary>
        /// A null rv throws NullReferenceException when LocalReport is reached on the next
        /// statement, so the instance is never built around a missing viewer.
        /// </summary>
        public ResourceReportWeb(ReportViewer rv)
        {
            this.reportViewer1 = rv;
            // Must run before the report definition is processed, since the sandbox permissions
            // apply when the report is first loaded.
            reportViewer1.LocalReport.SetBasePermissionsForSandboxAppDomain(new PermissionSet(PermissionState.Unrestricted));
        }

        /// <summary>
        /// Maps a report caption to the criteria it needs: key is the label shown, value is the
        /// input kind (NimsTypes, IntRange, DateRange or String).
        /// </summary>
        public Dictionary<string, string> ReportParms(object sender)
        {
            // Each caption that needs input gets its own new dictionary, so a caller may change
            // the returned map without affecting later calls.
            Dictionary<string, string> parms = null;
            // Returns null for captions with no criteria; callers must treat null as "run without
            // prompting".
            switch (sender.ToString())
            {
                // Both NIMS type captions share one key, because RunPersonnel and RunEquipment
                // read the same "Qualification NIMS Type" entry.
                case "Equipment Qualification by NIMS TYPE":
                case "Personnel Qualification by NIMS Type":
                    {
                        parms = new Dictionary<string, string>();
                        // The "NimsTypes" kind matches the runners, which cast the "Qualification
                        // NIMS Type" entry to a string array.
                        parms.Add("Qualification NIMS Type", "NimsTypes");
                        break;
                    }
                case "Equipment Mfg Year":
                    {
                        parms = new Dictionary<string, string>();
                        // "IntRange" values are unboxed as int from "Equipment Mfg Year - From"
                        // and "Equipment Mfg Year - To" in RunEquipment, so the caller must store
                        // boxed int values under those keys.
                        parms.Add("Equipment Mfg Year", "IntRange");
                        break;
                    }
                case "Equipment In Service Date":
                    {
                        parms = new Dictionary<string, string>();
                        // "DateRange" entries are cast to DateTime by the runners, one value per
                        // "- From" and "- To" key.
                        parms.Add("Equipment In Service Date", "DateRange");
                        break;
                    }
                case "Personnel Hire Date":
                    {
                        parms = new Dictionary<string, string>();
                        // The label is shorter than the caption: "Personnel Hire Date" maps to
                        // "Hire Date", and RunPersonnel reads "Hire Date - From" and "Hire Date -
                        // To".
                        parms.Add("Hire Date", "DateRange");
                        break;
                    }
                case "Personnel Issue Date":
                    {
                        parms = new Dictionary<string, string>();
                        // RunPersonnel reads this label as "Issue Date - From" and "Issue Date -
                        // To".
                        parms.Add("Issue Date", "DateRange");
                        break;
                    }
                case "Personnel Expire Date":
                    {
                        parms = new Dictionary<string, string>();
                        // RunPersonnel reads this label as "Expire Date - From" and "Expire Date -
                        // To".
                        parms.Add("Expire Date", "DateRange");
                        break;
                    }
                case "Personnel Zip Code":
                    {
                        parms = new Dictionary<string, string>();
                        // A "String" kind holds a single value rather than a range, so its key in
                        // the criteria is "Zip Code - String" and not a From/To pair.
                        parms.Add("Zip Code", "String");
                        break;
                    }
                case "Personnel Copies Printed":
                    {
                        parms = new Dictionary<string, string>();
                        // Read back in RunPersonnel as boxed int values under "Copies Printed -
                        // From" and "Copies Printed - To".
                        parms.Add("Copies Printed", "IntRange");
                        break;
                    }
                case "Personnel Driver License Expiration Date":
                    {
                        parms = new Dictionary<string, string>();
                        // RunPersonnel reads "License Expiration Date - From" and "License
                        // Expiration Date - To", built from this label.
                        parms.Add("License Expiration Date", "DateRange");
                        break;
                    }
                // Both expiration captions share one label, so both runners look up the same
                // "Qualification Expiration Date - From/To" keys.
                case "Equipment Qualification by Expiration":
                case "Personnel Qualification by Expiration":
                    {
                        parms = new Dictionary<string, string>();
                        parms.Add("Qualification Expiration Date", "DateRange");
                        break;
                    }
                // The caption starts with "Qualifications", so RunReport sends it through the
                // "Qualification" prefix branch.
                case "Qualifications NIMS Type":
                    {
                        parms = new Dictionary<string, string>();
                        // The same key as the personnel and equipment NIMS captions, so one string
                        // array entry serves all three reports.
                        parms.Add("Qualification NIMS Type", "NimsTypes");
                        break;
                    }
            }

            // Every non-null result holds exactly one entry. For example, "Personnel Zip Code"
            // gives {"Zip Code": "String"}, while "Personnel Rank" matches no case and gives null.
            return parms;
        }

        /// <summary>
        /// Dispatches on the caption's leading word; a caption matching no prefix does nothing and
        /// leaves the viewer unchanged.
        /// </summary>
        public void RunReport(object sender, int[] keys, Dictionary<string, object> critera)
        {
            // Order matters only if a caption could start with more than one prefix; the first
            // match wins.
            if (sender.ToString().StartsWith("Personnel"))
            {
                // A null sender fails at the first ToString call with NullReferenceException. The
                // check is case-sensitive, so "Personnel Qualification by NIMS Type" lands here
                // despite containing "Qualification", and a lowercase "personnel" matches nothing.
                RunPersonnel(sender, keys, critera);
            }
            else if (sender.ToString().StartsWith("Assignment"))
            {
                // Assignment reports take no criteria, so any dictionary the caller built is not
                // passed on.
                RunAssignment(sender, keys);
            }
            else if (sender.ToString().StartsWith("Organization"))
            {
                // Organization reports likewise receive only the caption and keys.
                RunOrganization(sender, keys);
            }
            else if (sender.ToString().StartsWith("Equipment"))
            {
                // Equipment captions that mention qualifications still come here, because the
                // leading word is checked, not the rest of the caption.
                RunEquipment(sender, keys, critera);
            }
            else if (sender.ToString().StartsWith("Qualification"))
            {
                // This prefix also matches the plural "Qualifications ..." captions, which are the
                // only cases RunQualification handles.
                RunQualification(sender, keys, critera);
            }
        }

        /// <summary>
        /// Range criteria are read from keys built as the ReportParms label plus " - From" or " -
        /// To", so the labels there and the keys here must stay in step.
        /// </summary>
        private void RunPersonnel(object sender, int[] keys, Dictionary<string, object> critera)
        {
            // A fresh data access object per run means no table is shared between runs; its
            // DataTable is read only after the switch has filled it.
            PersonnelDataAccess pda = new PersonnelDataAccess();
            // Default dataset name bound below; it must equal the dataset name declared inside
            // each personnel report definition.
            string ds = "ResourceDataSet_Personnel";
            string resourceName = string.Empty;
            string displayName = string.Empty; 
            // DateTime.MinValue marks a missing bound and is passed on unchanged to the data
            // access call.
            DateTime fromDate = DateTime.MinValue;
            DateTime toDate = DateTime.MinValue;

            try
            {
                // The switch compares the caption exactly and case-sensitively, so a caption that
                // passed the "Personnel" prefix check but matches no case falls through with
                // resourceName still empty.
                switch (sender.ToString())
                {
                    case "Personnel":
                        {
                            // "Personnel", "Personnel Rank" and "Personnel Status" all use this
                            // same fill and differ only in the report definition that lays out the
                            // rows.
                            pda.FillPersonnel(keys);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.PersonnelByOrg4.rdlc";
                            displayName = "PersonnelByOrganization";
                            break;
                        }
                    case "Personnel Rank":
                        {
                            pda.FillPersonnel(keys);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.PersonnelByOrgRank4.rdlc";
                            displayName = "PersonnelByRank";
                            break;
                        }
                    case "Personnel Status":
                        {
                            pda.FillPersonnel(keys);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.PersonnelByOrgStatus4.rdlc";
                            displayName = "PersonnelByStatus"; ;
                            break;
                        }
                    case "Personnel Hire Date":
                        {
                            // A missing criteria dictionary or key leaves the bound at MinValue
                            // rather than failing; a value of the wrong type throws
                            // InvalidCastException.
                            if (critera != null && critera.ContainsKey("Hire Date - From"))
                            {
                                fromDate = (DateTime)critera["Hire Date - From"];
                            }
                            if (critera != null && critera.ContainsKey("Hire Date - To"))
                            {
                                toDate = (DateTime)critera["Hire Date - To"];
                            }
                            // With no criteria at all, this receives DateTime.MinValue for both
                            // bounds; with only "Hire Date - From" set, toDate alone stays at
                            // MinValue.
                            pda.FillPersonnelHireDate(keys, fromDate, toDate);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.PersonnelByOrgHireDate4.rdlc";
                            displayName = "PersonnelByHireDate";
                            break;
                        }
                    case "Personnel Issue Date":
                        {
                            if (critera != null && critera.ContainsKey("Issue Date - From"))
                            {
                                fromDate = (DateTime)critera["Issue Date - From"];
                            }
                            if (critera != null && critera.ContainsKey("Issue Date - To"))
                            {
                                toDate = (DateTime)critera["Issue Date - To"];
                            }
                            // Same lookup pattern as the hire date case, keyed by the "Issue Date"
                            // label from ReportParms.
                            pda.FillPersonnelIssueDate(keys, fromDate, toDate);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.PersonnelByOrgIssueDate4.rdlc";
                            displayName = "PersonnelByIssueDate";
                            break;
                        }
                    case "Personnel Expire Date":
                        {
                            if (critera != null && critera.ContainsKey("Expire Date - From"))
                            {
                                fromDate = (DateTime)critera["Expire Date - From"];
                            }
                            if (critera != null && critera.ContainsKey("Expire Date - To"))
                            {
                                toDate = (DateTime)critera["Expire Date - To"];
                            }
                            // Same lookup pattern, keyed by the "Expire Date" label from
                            // ReportParms.
                            pda.FillPersonnelExpirationDate(keys, fromDate, toDate);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.PersonnelByOrgExpireDate4.rdlc";
                            displayName = "PersonnelByExpirationDate";
                            break;
                        }
                    case "Personnel Copies Printed":
                        {
                            // int.MinValue marks a missing bound in the same way DateTime.MinValue
                            // does for dates.
                            int printFrom = int.MinValue;
                            int printTo = int.MinValue;
                            if (critera != null && critera.ContainsKey("Copies Printed - From"))
                            {
                                // Unboxing needs a boxed int exactly; a stored long, short or
                                // string throws InvalidCastException even when its value would
                                // fit.
                                printFrom = (int)critera["Copies Printed - From"];
                            }
                            if (critera != null && critera.ContainsKey("Copies Printed - To"))
                            {
                                printTo = (int)critera["Copies Printed - To"];
                            }
                            // For example, criteria holding only "Copies Printed - From" = 2 give
                            // printFrom 2 and printTo int.MinValue here.
                            pda.FillPersonnelPrintCount(keys, printFrom, printTo);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.PersonnelByOrgPrintCnt4.rdlc";
                            displayName = "PersonnelByPrintCount";
                            break;
                        }
                    case "Personnel Zip Code":
                        {
                            // A null postal code is passed through when no "Zip Code - String"
                            // entry was given.
                            string zipCode = null;
                            if (critera != null && critera.ContainsKey("Zip Code - String"))
                            {
                                // A key present with a null value also yields a null zipCode, the
                                // same as an absent key, because casting null to string gives
                                // null.
                                zipCode = (string)critera["Zip Code - String"];
                            }
                            // The postal code string is passed on as given, with no trimming or
                            // validation.
                            pda.FillPersonnelPostalCode(keys, zipCode);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.PersonnelByOrgPostalCode4.rdlc";
                            displayName = "PersonnelByPostalCode";
                            break;
                        }
                    case "Personnel Driver License Expiration Date":
                        {
                            if (critera != null && critera.ContainsKey("License Expiration Date - From"))
                            {
                                fromDate = (DateTime)critera["License Expiration Date - From"];
                            }
                            if (critera != null && critera.ContainsKey("License Expiration Date - To"))
                            {
                                toDate = (DateTime)critera["License Expiration Date - To"];
                            }
                            // Keyed by the "License Expiration Date" label from ReportParms.
                            pda.FillPersonnelDriverLicenseExpire(keys, fromDate, toDate);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.PersonnelByOrgDLExpDate4.rdlc";
                            displayName = "PersonnelByDLExpiration";
                            break;
                        }
                    case "Personnel Qualification":
                        {
                            // A null type list is passed here so the plain qualification report
                            // uses the same fill as the NIMS variant.
                            pda.FillPersonnelQualification(keys, null);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.PersonnelByOrgQual4.rdlc";
                            displayName = "PersonnelByQualification";
                            break;
                        }
                    case "Personnel Qualification by NIMS Type":
                        {
                            // The criteria value must be a string array; any other type throws on
                            // the cast.
                            string[] nimsTypes = null;
                            if (critera != null && critera.ContainsKey("Qualification NIMS Type"))
                            {
                                // A null value stored under the key gives a null array, which then
                                // matches the plain qualification report's argument.
                                nimsTypes = (string[])critera["Qualification NIMS Type"];
                            }
                            // Same fill as "Personnel Qualification"; only the report definition
                            // differs.
                            pda.FillPersonnelQualification(keys, nimsTypes);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.PersonnelByOrgQualNims4.rdlc";
                            displayName = "PersonnelByQualificationNIMS";
                            break;
                        }
                    case "Personnel Qualification by Expiration":
                        {
                            if (critera != null && critera.ContainsKey("Qualification Expiration Date - From"))
                            {
                                fromDate = (DateTime)critera["Qualification Expiration Date - From"];
                            }
                            if (critera != null && critera.ContainsKey("Qualification Expiration Date - To"))
                            {
                                toDate = (DateTime)critera["Qualification Expiration Date - To"];
                            }
                            // The "Qualification Expiration Date" keys here are the same ones
                            // RunEquipment reads, as set up by ReportParms.
                            pda.FillPersonnelQualExpire(keys, fromDate, toDate);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.PersonnelByOrgQualExpiration4.rdlc";
                            displayName = "PersonnelByQualificationExpiration";
                            break;
                        }
                    case "Personnel Contact Detail":
                        {
                            // Takes only the keys; no criteria are read for contact details.
                            pda.FillPersonnelContactDetail(keys);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.PersonnelContactDetail4.rdlc";
                            displayName = "PersonnelContactInformation";
                            break;
                        }
                    case "Personnel IAP Export":
                        {
                            // A different fill from every other personnel case, and the only case
                            // that also changes ds.
                            pda.FillCNIPExport(keys);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.CNIPExport.rdlc";
                            displayName = "CNIPExportData";
                            // The export layout binds to a different dataset name, so the data
                            // source name is overridden for this case only.
                            ds = "CNIPExportData";
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Any failure in a fill or a criteria cast leaves this method before the viewer
                // block, so the viewer keeps whatever report it showed before.
                throw ex;
            }

            // An unmatched caption leaves resourceName empty, so the viewer is not touched.
            if (!string.IsNullOrEmpty(resourceName))
            {
                // Local mode makes the viewer use the embedded definition and the data sources
                // added below rather than a report server.
                reportViewer1.ProcessingMode = ProcessingMode.Local;
                // The name must match the assembly's manifest resource name exactly; it is not
                // checked here.
                reportViewer1.LocalReport.ReportEmbeddedResource = resourceName;
                reportViewer1.LocalReport.DisplayName = displayName;
                // Each run replaces the data sources in the viewer's collection; the name must
                // match the dataset name inside the report definition.
                reportViewer1.LocalReport.DataSources.Clear();
                // ds is "ResourceDataSet_Personnel" for every case except the IAP export, where it
                // is "CNIPExportData".
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource(ds, pda.DataTable));
                // Refresh makes the viewer process the new definition and data instead of showing
                // the earlier output.
                reportViewer1.LocalReport.Refresh();
            }
        }

        /// <summary>
        /// Every assignment report reads the same data and differs only in layout.
        /// </summary>
        private void RunAssignment(object sender, int[] keys)
        {
            // As in RunPersonnel, a new data access object is created for each run and read after
            // the switch.
            AssignmentDataAccess ada = new AssignmentDataAccess();
            string resourceName = string.Empty;
            string displayName = string.Empty;

            try
            {
                switch (sender.ToString())
                {
                    case "Assignment":
                        {
                            // All three assignment captions call this same fill with the keys;
                            // only the layout changes below.
                            ada.FillAssignment(keys);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.Assignment4.rdlc";
                            displayName = "Assignments";
                            break;
                        }
                    case "Assignment Level":
                        {
                            ada.FillAssignment(keys);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.AssignmentLevel4.rdlc";
                            displayName = "AssignmentsByLevel";
                            break;
                        }
                    case "Assignment Organization":
                        {
                            ada.FillAssignment(keys);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.AssignmentOrganization4.rdlc";
                            displayName = "AssignmentsByOrganization";
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // A failed fill leaves the method here, so the viewer is not changed.
                throw ex;
            }

            // Same binding sequence as RunPersonnel, but the dataset name is fixed for every
            // assignment layout.
            if (!string.IsNullOrEmpty(resourceName))
            {
                reportViewer1.ProcessingMode = ProcessingMode.Local;
                reportViewer1.LocalReport.ReportEmbeddedResource = resourceName;
                reportViewer1.LocalReport.DisplayName = displayName;
                reportViewer1.LocalReport.DataSources.Clear();
                // "ResourceDataSet_Assignment" must equal the dataset name in each assignment
                // report definition.
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ResourceDataSet_Assignment", ada.DataTable));
                reportViewer1.LocalReport.Refresh();
            }
        }

        /// <summary>
        /// Both organization reports read the same data and differ only in layout.
        /// </summary>
        private void RunOrganization(object sender, int[] keys)
        {
            // New data access object for each run; its table is bound only if a caption matched.
            OrganizationDataAccess oda = new OrganizationDataAccess();
            string resourceName = string.Empty;
            string displayName = string.Empty;

            try
            {
                switch (sender.ToString())
                {
                    case "Organization":
                        {
                            // Both organization captions call this same fill with the keys.
                            oda.FillOrganization(keys);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.Organization4.rdlc";
                            displayName = "Organizations";
                            break;
                        }
                    case "Organization Type":
                        {
                            oda.FillOrganization(keys);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.OrganizationType4.rdlc";
                            displayName = "OrganizationsByType";
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // A failed fill leaves the method here, so the viewer is not changed.
                throw ex;
            }

            if (!string.IsNullOrEmpty(resourceName))
            {
                reportViewer1.ProcessingMode = ProcessingMode.Local;
                reportViewer1.LocalReport.ReportEmbeddedResource = resourceName;
                reportViewer1.LocalReport.DisplayName = displayName;
                reportViewer1.LocalReport.DataSources.Clear();
                // "ResourceDataSet_Organization" must equal the dataset name in both organization
                // report definitions.
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ResourceDataSet_Organization", oda.DataTable));
                reportViewer1.LocalReport.Refresh();
            }
        }

        /// <summary>
        /// Range and date criteria follow the same missing-value rules as RunPersonnel.
        /// </summary>
        private void RunEquipment(object sender, int[] keys, Dictionary<string, object> critera)
        {
            // New data access object for each run; the two date bounds below are shared by the two
            // date-range cases.
            EquipmentDataAccess eda = new EquipmentDataAccess();
            string resourceName = string.Empty;
            string displayName = string.Empty;
            DateTime fromDate = DateTime.MinValue;
            DateTime toDate = DateTime.MinValue;

            try
            {
                switch (sender.ToString())
                {
                    case "Equipment":
                        {
                            // "Equipment", "Equipment Mfg Make" and "Equipment Model" all call
                            // this fill and differ only in layout.
                            eda.FillEquipment(keys);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.EquipmentByOrg4.rdlc";
                            displayName = "EquipmentByOrganization";
                            break;
                        }
                    case "Equipment Mfg Make":
                        {
                            eda.FillEquipment(keys);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.EquipmentByOrgMfgMake4.rdlc";
                            displayName = "EquipmentByManufacturerMake";
                            break;
                        }
                    case "Equipment Model":
                        {
                            eda.FillEquipment(keys);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.EquipmentByOrgModel4.rdlc";
                            displayName = "EquipmentByManufacturerModel";
                            break;
                        }
                    case "Equipment Mfg Year":
                        {
                            // int.MinValue marks a missing year bound, as in the copies printed
                            // case.
                            int mfgFrom = int.MinValue;
                            int mfgTo = int.MinValue;
                            if (critera != null && critera.ContainsKey("Equipment Mfg Year - From"))
                            {
                                // The stored value must be a boxed int; any other numeric type
                                // throws on the unbox.
                                mfgFrom = (int)critera["Equipment Mfg Year - From"];
                            }
                            if (critera != null && critera.ContainsKey("Equipment Mfg Year - To"))
                            {
                                mfgTo = (int)critera["Equipment Mfg Year - To"];
                            }
                            // For example, only "Equipment Mfg Year - To" set gives mfgFrom
                            // int.MinValue and mfgTo the caller's value.
                            eda.FillEquipmentMfgYear(keys, mfgFrom, mfgTo);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.EquipmentByOrgMfgYear4.rdlc";
                            displayName = "EquipmentByManufacturerYear";
                            break;
                        }
                    case "Equipment In Service Date":
                        {
                            if (critera != null && critera.ContainsKey("Equipment In Service Date - From"))
                            {
                                fromDate = (DateTime)critera["Equipment In Service Date - From"];
                            }
                            if (critera != null && critera.ContainsKey("Equipment In Service Date - To"))
                            {
                                toDate = (DateTime)critera["Equipment In Service Date - To"];
                            }
                            // Reads keys built from the "Equipment In Service Date" label, which
                            // here equals the caption itself.
                            eda.FillEquipmentServiceDate(keys, fromDate, toDate);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.EquipmentByOrgServiceDate4.rdlc";
                            displayName = "EquipmentByInServiceDate";
                            break;
                        }
                    case "Equipment Qualification":
                        {
                            // A null type list is passed here so the plain qualification report
                            // shares the NIMS fill.
                            eda.FillEquipmentNIMS(keys, null);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.EquipmentByOrgQual4.rdlc";
                            displayName = "EquipmentByQualification";
                            break;
                        }
                    case "Equipment Qualification by NIMS TYPE":
                        {
                            string[] nimsTypes = null;
                            // The same key as the personnel NIMS case; the caption's uppercase
                            // "TYPE" matters only in the case label above.
                            if (critera != null && critera.ContainsKey("Qualification NIMS Type"))
                            {
                                nimsTypes = (string[])critera["Qualification NIMS Type"];
                            }
                            // The same fill as "Equipment Qualification", given the type list
                            // instead of null.
                            eda.FillEquipmentNIMS(keys, nimsTypes);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.EquipmentByOrgQualNims4.rdlc";
                            displayName = "EquipmentByQualificationNIMS";
                            break;
                        }
                    case "Equipment Qualification by Expiration":
                        {
                            if (critera != null && critera.ContainsKey("Qualification Expiration Date - From"))
                            {
                                fromDate = (DateTime)critera["Qualification Expiration Date - From"];
                            }
                            if (critera != null && critera.ContainsKey("Qualification Expiration Date - To"))
                            {
                                toDate = (DateTime)critera["Qualification Expiration Date - To"];
                            }
                            // Reads the same "Qualification Expiration Date" keys as the personnel
                            // expiration case, so one criteria dictionary suits either caption.
                            eda.FillEquipmentQualExpire(keys, fromDate, toDate);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.EquipmentByOrgQualExpiration4.rdlc";
                            displayName = "EquipmentByQualificationExpiration";
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // A failed fill or cast leaves the method here, so the viewer is not changed.
                throw ex;
            }

            if (!string.IsNullOrEmpty(resourceName))
            {
                reportViewer1.ProcessingMode = ProcessingMode.Local;
                reportViewer1.LocalReport.ReportEmbeddedResource = resourceName;
                reportViewer1.LocalReport.DisplayName = displayName;
                reportViewer1.LocalReport.DataSources.Clear();
                // "ResourceDataSet_Equipment" must equal the dataset name in every equipment
                // report definition.
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ResourceDataSet_Equipment", eda.DataTable));
                reportViewer1.LocalReport.Refresh();
            }
        }

        /// <summary>
        /// Keys are not used here; qualification reports are not filtered by organization.
        /// </summary>
        private void RunQualification(object sender, int[] keys, Dictionary<string, object> critera)
        {
            // New data access object for each run; neither fill below takes the keys.
            QualificationDataAccess qda = new QualificationDataAccess();
            string resourceName = string.Empty;
            string displayName = string.Empty;

            try
            {
                switch (sender.ToString())
                {
                    case "Qualifications Discipline":
                        {
                            // The discipline, description and code captions all call this fill and
                            // differ only in layout.
                            qda.FillQualifications();
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.QualificationByDiscipline4.rdlc";
                            displayName = "QualificationsByDiscipline";
                            break;
                        }
                    case "Qualifications Description":
                        {
                            qda.FillQualifications();
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.QualificationByDescription4.rdlc";
                            displayName = "QualificationsByDescription";
                            break;
                        }
                    case "Qualifications Code":
                        {
                            qda.FillQualifications();
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.QualificationByCode4.rdlc";
                            displayName = "QualificationsByCode";
                            break;
                        }

                    case "Qualifications NIMS Type":
                        {
                            // Left null when the key is absent; a null value stored under the key
                            // also gives null.
                            string[] nimsType = null;
                            if (critera != null && critera.ContainsKey("Qualification NIMS Type"))
                            {
                                nimsType = (string[])critera["Qualification NIMS Type"];
                            }
                            // The only qualification case that reads criteria; the type array is
                            // passed on as given.
                            qda.FillQualificationsNims(nimsType);
                            resourceName = "Elledor.Report.ReportObjects.resourceMGRWeb.QualificationByNimsType4.rdlc";
                            displayName = "QualificationsByNIMSType";
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // A failed fill or cast leaves the method here, so the viewer is not changed.
                throw ex;
            }

            if (!string.IsNullOrEmpty(resourceName))
            {
                reportViewer1.ProcessingMode = ProcessingMode.Local;
                reportViewer1.LocalReport.ReportEmbeddedResource = resourceName;
                reportViewer1.LocalReport.DisplayName = displayName;
                reportViewer1.LocalReport.DataSources.Clear();
                // "ResourceDataSet_Qualification" must equal the dataset name in each
                // qualification report definition.
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ResourceDataSet_Qualification", qda.DataTable));
                reportViewer1.LocalReport.Refresh();
            }
        }
    }
}
