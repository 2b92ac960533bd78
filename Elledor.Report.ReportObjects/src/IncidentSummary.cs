/*
 * Builds a per-organization summary of the resources used on one incident. For each of four
 * resource kinds it gets the incident's member IDs from a list object, passes them with the
 * incident ID to the matching activity object's Fill, and reads that object's DataTable.
 * Responders, equipment and companies are grouped by OrgTraxID into one row per organization,
 * while PIV cards collapse into a single row. All rows land in the shared DataTable in that
 * section order, and the table is replaced on each call.
 */
using System;
using System.Data;
using System.Linq;

namespace Elledor.Report.ReportObjects
{
    /// <summary>
    /// Exposes its result through the public DataTable field, which stays null until Fill runs.
    /// </summary>
    public class IncidentSummary
    {
        public DataTable DataTable;

        public void Fill(string incidentID)        
        {
            // None of these columns is given a type, so every value written below, including the
            // decimal AssignedTime and the integer Count, is stored as a string.
            DataTable = new DataTable();
            DataTable.Columns.Add(new DataColumn("OrgTraxID"));
            DataTable.Columns.Add(new DataColumn("OrgName"));
            DataTable.Columns.Add(new DataColumn("OrgIdentityCode"));
            DataTable.Columns.Add(new DataColumn("ResourceType"));
            DataTable.Columns.Add(new DataColumn("AssignedTime"));
            DataTable.Columns.Add(new DataColumn("Count"));

            #region Personnel
            var ipm = new IncidentPersonnelList();
            ipm.Fill(incidentID);
            // The ID column of the personnel list is flattened into a string array because the
            // activity Fill takes both the incident and the member IDs as string arrays.
            var personnelIds = new string[ipm.DataTable.Rows.Count];
            for (int i = 0; i < ipm.DataTable.Rows.Count; i++)
            {
                var item = ipm.DataTable.Rows[i];
                personnelIds[i] = (Convert.ToString(item["ID"]));
            }
            var pam = new IncidentActivity();
            pam.Fill(new[] { incidentID }, personnelIds);

            // Each group holds every activity row of one organization: name and identity code come
            // from its first row, AssignedTime is the sum, and Count counts distinct people. For
            // example, rows for OrgTraxID 7 with PersonID 1 at 100 and 50 and PersonID 2 at 30
            // give AssignedTime 180 and Count 2. Field<int> and Field<decimal> throw on DBNull, so
            // a null OrgTraxID, PersonID or AssignedTime fails the whole report.
            var personnelResult = from activity in pam.DataTable.AsEnumerable()
                                  group activity by activity.Field<int>("OrgTraxID")
                                      into g
                                      select
                                          new
                                          {
                                              OrgTraxID = g.Key,
                                              OrgName = g.Select(activity => activity.Field<string>("OrgName")).First(),
                                              OrgIdentityCode = g.Select(activity => activity.Field<string>("OrgIdentityCode")).First(),
                                              AssignedTime = g.Sum(activity => activity.Field<decimal>("AssignedTime")),
                                              Count = g.Select(activity => activity.Field<int>("PersonID")).Distinct().Count()
                                          };

            // The query is lazy, so the grouping runs here, and rows are added in the order their
            // groups first appear in the activity table.
            foreach (var teamMember in personnelResult)
            {
                var dr = DataTable.NewRow();
                DataTable.Rows.Add(dr);
                dr["OrgTraxID"] = teamMember.OrgTraxID;
                dr["OrgName"] = teamMember.OrgName;
                dr["OrgIdentityCode"] = teamMember.OrgIdentityCode;
                // The ResourceType label is what tells the four sections apart in the combined
                // table.
                dr["ResourceType"] = "Responders";
                dr["AssignedTime"] = teamMember.AssignedTime;
                dr["Count"] = teamMember.Count;
            }
            #endregion

            #region Equipment
            var iam = new IncidentAssetList();
            iam.Fill(incidentID);
            var assetIds = new string[iam.DataTable.Rows.Count];
            for (int i = 0; i < iam.DataTable.Rows.Count; i++)
            {
                var item = iam.DataTable.Rows[i];
                assetIds[i] = (Convert.ToString(item["ID"]));
            }
            var assetActivity = new AssetActivity();
            assetActivity.Fill(new[] { incidentID }, assetIds);

            // Same grouping as the personnel section, but Count counts distinct AssetID values.
            var assetResult = from activity in assetActivity.DataTable.AsEnumerable()
                                  group activity by activity.Field<int>("OrgTraxID")
                                      into g
                                      select
                                          new
                                          {
                                              OrgTraxID = g.Key,
                                              OrgName = g.Select(activity => activity.Field<string>("OrgName")).First(),
                                              OrgIdentityCode = g.Select(activity => activity.Field<string>("OrgIdentityCode")).First(),
                                              AssignedTime = g.Sum(activity => activity.Field<decimal>("AssignedTime")),
                                              Count = g.Select(activity => activity.Field<int>("AssetID")).Distinct().Count()
                                          };

            foreach (var asset in assetResult)
            {
                DataRow dr = DataTable.NewRow();
                DataTable.Rows.Add(dr);
                dr["OrgTraxID"] = asset.OrgTraxID;
                dr["OrgName"] = asset.OrgName;
                dr["OrgIdentityCode"] = asset.OrgIdentityCode;
                dr["ResourceType"] = "Equipment";
                dr["AssignedTime"] = asset.AssignedTime;
                dr["Count"] = asset.Count;
            }
            #endregion

            #region Companies
            var icm = new IncidentCompanyList();
            icm.Fill(incidentID);
            var companyIds = new string[icm.DataTable.Rows.Count];
            for (int i = 0; i < icm.DataTable.Rows.Count; i++)
            {
                var item = icm.DataTable.Rows[i];
                companyIds[i] = (Convert.ToString(item["ID"]));
            }
            var cam = new CompanyActivity();
            cam.Fill(new[] { incidentID }, companyIds);

            // Here Count counts distinct TraxID values among each organization's company activity.
            var companyResult = from activity in cam.DataTable.AsEnumerable()
                                  group activity by activity.Field<int>("OrgTraxID")
                                      into g
                                      select
                                          new
                                          {
                                              OrgTraxID = g.Key,
                                              OrgName = g.Select(activity => activity.Field<string>("OrgName")).First(),
                                              OrgIdentityCode = g.Select(activity => activity.Field<string>("OrgIdentityCode")).First(),
                                              AssignedTime = g.Sum(activity => activity.Field<decimal>("AssignedTime")),
                                              Count = g.Select(activity => activity.Field<int>("TraxID")).Distinct().Count()
                                          };

            foreach (var company in companyResult)
            {
                DataRow dr = DataTable.NewRow();
                DataTable.Rows.Add(dr);
                dr["OrgTraxID"] = company.OrgTraxID;
                dr["OrgName"] = company.OrgName;
                dr["OrgIdentityCode"] = company.OrgIdentityCode;
                dr["ResourceType"] = "Companies";
                dr["AssignedTime"] = company.AssignedTime;
                dr["Count"] = company.Count;
            }
            #endregion

            #region Pivs
            var ipivm = new IncidentPivList();
            ipivm.Fill(incidentID);
            var pivIds = new string[ipivm.DataTable.Rows.Count];
            for (int i = 0; i < ipivm.DataTable.Rows.Count; i++)
            {
                var item = ipivm.DataTable.Rows[i];
                pivIds[i] = (Convert.ToString(item["ID"]));
            }
            var pivm = new PivActivity();
            pivm.Fill(new[] { incidentID }, pivIds);
            // PIV activity is not split by organization; one summary row is added only when there
            // is any activity, so an incident without PIV activity gets no PIV row.
            if (pivm.DataTable.Rows.Count > 0)
            {
                var assignedTime = pivm.DataTable.AsEnumerable().Sum(x => x.Field<decimal>("AssignedTime"));
                var count = pivm.DataTable.AsEnumerable().Select(x => x.Field<int>("TraxID")).Distinct().Count();

                // OrgTraxID and OrgName are left unset, so they stay DBNull and the identity code
                // column carries the row's label instead.
                var dr = DataTable.NewRow();
                DataTable.Rows.Add(dr);
                dr["OrgIdentityCode"] = "PIV Card Summary";
                dr["ResourceType"] = "PIV Cards";
                dr["AssignedTime"] = assignedTime;
                dr["Count"] = count;
            }
            #endregion

        }
    }
}
