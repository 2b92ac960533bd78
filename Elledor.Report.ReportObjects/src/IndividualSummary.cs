/*
 * Produces one row per person with activity on an incident, giving their identity, first start
 * date, last end date and total assigned time. It lists the incident's personnel, feeds their IDs
 * to the incident activity query and groups the returned rows by PersonID before writing them,
 * sorted, into a freshly built DataTable.
 */
using System;
using System.Data;
using System.Linq;

namespace Elledor.Report.ReportObjects
{
    public class IndividualSummary
    {
        public DataTable DataTable;

        /// <summary>
        /// The integer incident ID is turned into a string because the personnel list and activity
        /// objects take string IDs.
        /// </summary>
        public void Fill(int incidentID)
        {
            DataTable = new DataTable();
            DataTable.Columns.Add(new DataColumn("IdentityCode"));            
            DataTable.Columns.Add(new DataColumn("FirstName"));
            DataTable.Columns.Add(new DataColumn("LastName"));
            DataTable.Columns.Add(new DataColumn("StartDate", typeof(DateTime)));
            DataTable.Columns.Add(new DataColumn("EndDate", typeof(DateTime)));
            DataTable.Columns.Add(new DataColumn("AssignedTime", typeof(decimal)));

            var ipm = new IncidentPersonnelList();
            ipm.Fill(incidentID.ToString());
            var personnelIds = new string[ipm.DataTable.Rows.Count];
            for (int i = 0; i < ipm.DataTable.Rows.Count; i++)
            {
                var item = ipm.DataTable.Rows[i];
                personnelIds[i] = (Convert.ToString(item["ID"]));
            }
            var pam = new IncidentActivity();
            pam.Fill(new[] { incidentID.ToString() }, personnelIds);

            // Identity, names and StartDate come from the first row of each group and EndDate from
            // the last, so both dates depend on the order in which the activity table returns its
            // rows; AssignedTime is the group's sum.
            var personnelResult = from activity in pam.DataTable.AsEnumerable()
                                  group activity by activity.Field<int>("PersonID")
                                  into g
                                  select
                                      new
                                      {
                                          PersonID = g.Key,
                                          IdentityCode = g.Select(activity => activity.Field<string>("IdentityCode")).First(),
                                          FirstName = g.Select(activity => activity.Field<string>("FirstName")).First(),
                                          LastName = g.Select(activity => activity.Field<string>("LastName")).First(),
                                          StartDate = g.Select(activity => activity.Field<DateTime>("StartDate")).First(),
                                          EndDate = g.Select(activity => activity.Field<DateTime>("EndDate")).Last(),
                                          AssignedTime = g.Sum(activity => activity.Field<decimal>("AssignedTime"))
                                      };

            // PersonID breaks ties between people with the same last and first name, so that they
            // come out in a fixed order.
            var personnelSortedResult = personnelResult.OrderBy(x => x.LastName).ThenBy(x => x.FirstName).ThenBy(x => x.PersonID).ToList();
            foreach (var item in personnelSortedResult)
            {
                var dr = DataTable.NewRow();
                DataTable.Rows.Add(dr);
                dr["IdentityCode"] = item.IdentityCode;
                dr["FirstName"] = item.FirstName;
                dr["LastName"] = item.LastName;
                dr["StartDate"] = item.StartDate;
                dr["EndDate"] = item.EndDate;
                dr["AssignedTime"] = item.AssignedTime;
            }
        } 
    }
}
