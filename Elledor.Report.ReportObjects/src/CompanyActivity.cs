/*
 * Builds an assignment timeline per entity for a set of incidents and companies. Fill joins both
 * string arrays into comma-separated lists, runs the company-activity procedure, then walks the
 * returned rows once. Each run of adjacent rows with the same GroupID, TraxID and Assignment
 * becomes one output row with a start date, an end date and assigned seconds. A run ends at the
 * next row for the same TraxID and group; without one, it ends at the incident end date or, for an
 * open incident, at the current UTC time. Rows whose assignment is "Off Scene" always get zero
 * seconds.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;

namespace Elledor.Report.ReportObjects
{
    public class CompanyActivity
    {
        /// <summary>
        /// Output of Fill. It is rebuilt with a fixed schema on each call, but only after the query
        /// has returned into the working table.
        /// </summary>
        public DataTable DataTable;

        public void Fill(string[] incidentList, string[] companyList)
        {
            ConnectionFactory factory = null;
            SqlConnection conn = null;

            try
            {
                // Joins with bare commas, e.g. {"7","12"} becomes "7,12". An empty array gives an
                // empty string, and a null array throws before any connection is opened.
                StringBuilder companyListString = new StringBuilder();
                for (int i = 0; i < companyList.Length; i++)
                {
                    if (i > 0)
                        companyListString.Append(",");
                    companyListString.Append(companyList[i]);
                }
                StringBuilder incidentListString = new StringBuilder();
                for (int i = 0; i < incidentList.Length; i++)
                {
                    if (i > 0)
                        incidentListString.Append(",");
                    incidentListString.Append(incidentList[i]);
                }

                // Get the Connection
                factory = new ConnectionFactory("Incident");
                conn = (SqlConnection)factory.Open();

                // Build Query 
                SqlCommand cmd = new SqlCommand("usp_rpt_Company_Activity");
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                // Each list travels as a single Text parameter, so the procedure receives one
                // comma-separated string per list rather than one parameter per id.
                cmd.Parameters.Add(new SqlParameter("@IncidentID", SqlDbType.Text) { Value = incidentListString.ToString()});
                cmd.Parameters.Add(new SqlParameter("@Company", SqlDbType.Text) { Value = companyListString.ToString() });

                // Setup Adapter
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.SelectCommand = cmd;
                DataTable dt = new DataTable();
                adapter.Fill(dt);

                // Setup Temp DataTable
                DataTable = new DataTable();
                DataTable.Columns.Add(new DataColumn("OrgTraxID", typeof(int)));
                DataTable.Columns.Add(new DataColumn("OrgName", typeof(string)));
                DataTable.Columns.Add(new DataColumn("OrgIdentityCode", typeof(string)));
                DataTable.Columns.Add(new DataColumn("TraxID", typeof(int)));
                DataTable.Columns.Add(new DataColumn("Name"));
                DataTable.Columns.Add(new DataColumn("IdentityCode"));
                DataTable.Columns.Add(new DataColumn("SubKind"));
                DataTable.Columns.Add(new DataColumn("NIMSType"));
                DataTable.Columns.Add(new DataColumn("Designation"));
                DataTable.Columns.Add(new DataColumn("Assignment"));
                DataTable.Columns.Add(new DataColumn("StartDate", typeof(DateTime)));
                DataTable.Columns.Add(new DataColumn("EndDate", typeof(DateTime)));
                DataTable.Columns.Add(new DataColumn("GroupID"));
                DataTable.Columns.Add(new DataColumn("GroupName"));
                DataTable.Columns.Add(new DataColumn("AssignedTime", typeof(decimal)));

                // Loop the Datatable
                DataRow dr = null;
                DataRow nextDr = null;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dr = dt.Rows[i];
                    // These casts throw InvalidCastException if the procedure returns NULL in
                    // GroupID, TraxID or Assignment.
                    int groupID = (int)dr["GroupID"];
                    int traxID = (int)dr["TraxID"];
                    string assignment = (string)dr["Assignment"];

                    // Find Next Record
                    nextDr = null;
                    // Forward scan from row i; j is advanced in the body, not in the for header.
                    // It ends with nextDr holding the first later row with the same GroupID and
                    // TraxID but a different Assignment. It ends with nextDr null once it meets
                    // another group, another TraxID or the end of the table. Only neighbours are
                    // compared, so each entity's rows within a group must arrive consecutively and
                    // in time order for the durations to be meaningful.
                    for (int j = i; j < (dt.Rows.Count - 1); )
                    {
                        nextDr = dt.Rows[++j];
                        int tempGroupID = (int)nextDr["GroupID"];
                        int tempTraxID = (int)nextDr["TraxID"];
                        string nextAssignment = (string)nextDr["Assignment"];

                        // Compare the Group ID

                        if (groupID == tempGroupID)
                        {
                            // Compare the Person ID
                            if (tempTraxID == traxID)
                            {
                                // Compare the Assignment
                                if (nextAssignment != assignment)
                                    break;
                                else
                                    if (nextAssignment == assignment)
                                    {
                                        nextDr = null;
                                        // A repeat of the same assignment joins the current run. i
                                        // moves past it so the outer loop will not emit it, while
                                        // dr stays on the run's first row, so StartDate is the
                                        // earliest ActivityDate. Example: rows 0 to 3 with one
                                        // group and TraxID and assignments A, A, A, B leave i = 2
                                        // when the scan stops at row 3. One row then spans row 0
                                        // to row 3, and the outer loop resumes at row 3.
                                        i++;
                                        continue;
                                    }
                                
                                nextDr = null;
                                break;
                            }
                            else
                                nextDr = null;
                            break;
                        }
                        else
                            nextDr = null;
                        break;
                    }

                    // Build Temp Table

                    // Start Date
                    DataRow tempDr = DataTable.NewRow();
                    DataTable.Rows.Add(tempDr);
                    tempDr["OrgTraxID"] = dr["OrgTraxID"];
                    tempDr["OrgName"] = dr["OrgName"];
                    tempDr["OrgIdentityCode"] = dr["OrgIdentityCode"];
                    tempDr["TraxID"] = traxID;
                    tempDr["Name"] = dr["Name"];
                    tempDr["IdentityCode"] = dr["IdentityCode"];
                    tempDr["SubKind"] = dr["SubKind"];
                    tempDr["NIMSType"] = dr["NIMSType"];
                    tempDr["Designation"] = dr["Designation"];
                    tempDr["Assignment"] = assignment;
                    tempDr["StartDate"] = dr["ActivityDate"];
                    tempDr["GroupID"] = dr["GroupID"];
                    tempDr["GroupName"] = dr["GroupName"];

                    // If END Records was missing then calculate diff with next start record
                    if (nextDr != null)
                    {
                        DateTime sd = (DateTime)dr["ActivityDate"];
                        DateTime ed = (DateTime)nextDr["ActivityDate"];
                        double diff = (ed - sd).TotalSeconds;
                        tempDr["EndDate"] = nextDr["ActivityDate"];
                        // The comparison ignores case, so "off scene" also counts as zero time.
                        // EndDate is still set.
                        if (assignment.Equals("Off Scene", StringComparison.InvariantCultureIgnoreCase) == false)
                        {
                            tempDr["AssignedTime"] = Math.Round(diff);
                        }
                        else
                        {
                            tempDr["AssignedTime"] = 0;
                        }
                    }
                    else
                    {
                        // This is the last row of the run, with nothing after it for this TraxID
                        // in this group. An Off Scene run is closed at its own start.
                        if (assignment.Equals("Off Scene", StringComparison.InvariantCultureIgnoreCase))
                        {
                            tempDr["EndDate"] = (DateTime)dr["ActivityDate"];
                            tempDr["AssignedTime"] = 0;
                        }
                        else
                        {
                            // An open incident is measured up to DateTime.UtcNow, so repeated
                            // calls give growing values for the same data.
                            if (dr["IncidentEndDate"] == DBNull.Value)
                            {
                                // If the incident endDate is null then the unit is still in the incident. Get an end date.

                                DateTime sd = (DateTime)dr["ActivityDate"];
                                DateTime ed = DateTime.UtcNow;
                                tempDr["EndDate"] = ed;
                                tempDr["AssignedTime"] = Math.Round((ed - sd).TotalSeconds);
                            }
                            else
                            {
                                DateTime sd = (DateTime)dr["ActivityDate"];
                                DateTime ed = (DateTime)dr["IncidentEndDate"];
                                // A closed incident ends the run at IncidentEndDate. When that is
                                // not after the start, EndDate falls back to StartDate and the
                                // time is zero rather than negative.
                                if (ed > sd)
                                {
                                    double diff = (ed - sd).TotalSeconds;
                                    tempDr["EndDate"] = ed;
                                    if (assignment.Equals("Off Scene", StringComparison.InvariantCultureIgnoreCase) == false)
                                    {
                                        tempDr["AssignedTime"] = Math.Round(diff);
                                    }
                                    else
                                    {
                                        tempDr["AssignedTime"] = 0;
                                    }
                                }
                                else
                                {
                                    tempDr["EndDate"] = (DateTime)dr["ActivityDate"];
                                    tempDr["AssignedTime"] = 0;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The finally block below still returns the connection before the exception leaves
                // Fill.
                throw ex;
            }
            finally
            {
                // Both checks matter: if Open throws, the factory exists but conn is still null,
                // so nothing is returned.
                if ((factory != null) && (conn != null))
                    factory.ReturnConnection(conn);
            }
        }
    }
}
