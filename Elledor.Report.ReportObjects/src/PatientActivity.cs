/*
 * Produces one row per continuous assignment for the chosen incidents and personnel, carrying each
 * row's triage priority and destination. Fill joins both id arrays with commas, runs the
 * patient-activity procedure, and walks its rows in order, merging neighbours that share GroupID,
 * PersonID and Assignment. A merged row starts at its first ActivityDate. It ends at the next
 * assignment for that person in that group, at the incident end date, or at the current UTC time
 * for an open incident. Off Scene rows get zero seconds.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;

namespace Elledor.Report.ReportObjects
{
    public class PatientActivity
    {

        /// <summary>
        /// Replaced by a new table on each Fill after the query has returned.
        /// </summary>
        public DataTable DataTable;




        public void Fill(string[] incidentList, string[] personnelList)
        {
            ConnectionFactory factory = null;
            SqlConnection conn = null;

            try
            {
                // Joins the ids with commas, e.g. {"4","8"} becomes "4,8". An empty array gives an
                // empty string, and a null array throws inside the try, where the exception is
                // rethrown.
                StringBuilder personnelListString = new StringBuilder();
                for (int i = 0; i < personnelList.Length; i++)
                {
                    if (i > 0)
                        personnelListString.Append(",");
                    personnelListString.Append(personnelList[i]);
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
                SqlCommand cmd = new SqlCommand("usp_rpt_Patient_Activity");
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                // Each list is passed whole as one Text value.
                cmd.Parameters.Add(new SqlParameter("@IncidentID", SqlDbType.Text) { Value = incidentListString.ToString()});
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = personnelListString.ToString() });

                // Setup Adapter
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.SelectCommand = cmd;
                DataTable dt = new DataTable();
                adapter.Fill(dt);

                // Setup Temp DataTable
                DataTable = new DataTable();
                DataTable.Columns.Add(new DataColumn("PersonID"));
                DataTable.Columns.Add(new DataColumn("FullName"));
                DataTable.Columns.Add(new DataColumn("Assignment"));
                DataTable.Columns.Add(new DataColumn("StartDate", typeof(DateTime)));
                DataTable.Columns.Add(new DataColumn("EndDate", typeof(DateTime)));
                DataTable.Columns.Add(new DataColumn("GroupID"));
                DataTable.Columns.Add(new DataColumn("GroupName"));
                DataTable.Columns.Add(new DataColumn("AssignedTime"));
                DataTable.Columns.Add(new DataColumn("TriagePriority"));
                DataTable.Columns.Add(new DataColumn("Destination"));

                // Loop the Datatable
                DataRow dr = null;
                DataRow nextDr = null;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dr = dt.Rows[i];
                    // These casts throw InvalidCastException when GroupID, PersonID or Assignment
                    // is NULL.
                    int groupID = (int)dr["GroupID"];
                    int personID = (int)dr["PersonID"];
                    string assignment = (string)dr["Assignment"];

                    // Find Next Record
                    nextDr = null;
                    // Scans the rows after i until the current assignment's end is known. nextDr
                    // ends non-null only for a next row with the same GroupID and PersonID and a
                    // different Assignment. Another group, another person or the table's end
                    // leaves it null. Since only adjacent rows are compared, a person's rows
                    // within a group must arrive together and in time order.
                    for (int j = i; j < (dt.Rows.Count - 1); )
                    {
                        nextDr = dt.Rows[++j];
                        int tempGroupID = (int)nextDr["GroupID"];
                        int tempPersonID = (int)nextDr["PersonID"];
                        string nextAssignment = (string)nextDr["Assignment"];

                        // Compare the Group ID

                        if (groupID == tempGroupID)
                        {
                            // Compare the Person ID
                            if (tempPersonID == personID)
                            {
                                // Compare the Assignment
                                if (nextAssignment != assignment)
                                    break;
                                else
                                    if (nextAssignment == assignment)
                                    {
                                        // A repeated assignment is absorbed. i skips the row, and
                                        // dr remains the first row, so FullName, TriagePriority
                                        // and Destination come from the earliest row of the run.
                                        // With rows A, A, B for one person, i reaches 1, the scan
                                        // stops at B, and the outer loop continues from B.
                                        i++;
                                        nextDr = null;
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
                    tempDr["PersonID"] = personID;
                    tempDr["FullName"] = dr["FullName"];
                    tempDr["Assignment"] = assignment;
                    tempDr["StartDate"] = dr["ActivityDate"];
                    tempDr["GroupID"] = dr["GroupID"];
                    tempDr["GroupName"] = dr["GroupName"];
                    tempDr["TriagePriority"] = dr["TriagePriority"];
                    tempDr["Destination"] = dr["Destination"];

                    // If END Records was missing then calculate diff with next start record
                    if (nextDr != null)
                    {
                        DateTime sd = (DateTime)dr["ActivityDate"];
                        DateTime ed = (DateTime)nextDr["ActivityDate"];
                        double diff = (ed - sd).TotalSeconds;
                        tempDr["EndDate"] = nextDr["ActivityDate"];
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
                        // Nothing follows for this person in this group. A case-insensitive Off
                        // Scene match ends the row at its own start with zero time.
                        if (assignment.Equals("Off Scene", StringComparison.InvariantCultureIgnoreCase))
                        {
                            tempDr["EndDate"] = (DateTime)dr["ActivityDate"];
                            tempDr["AssignedTime"] = 0;
                        }
                        else
                        {
                            // Incident still open: the run is measured to DateTime.UtcNow, so the
                            // figure grows between calls.
                            if (dr["IncidentEndDate"] == DBNull.Value)
                            {
                                // If the incident endDate is null then the person is still in the incident. Get an end date.

                                DateTime sd = (DateTime)dr["ActivityDate"];
                                DateTime ed = DateTime.UtcNow;
                                tempDr["EndDate"] = ed;
                                tempDr["AssignedTime"] = Math.Round((ed - sd).TotalSeconds);
                            }
                            else
                            {
                                DateTime sd = (DateTime)dr["ActivityDate"];
                                DateTime ed = (DateTime)dr["IncidentEndDate"];
                                // A closed incident ends the run at IncidentEndDate. If that is
                                // not later than the start, EndDate is set to StartDate and the
                                // time to zero.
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
                // The finally block returns the connection before the exception propagates.
                throw ex;
            }
            finally
            {
                // If Open throws, conn is still null and nothing is returned to the factory.
                if ((factory != null) && (conn != null))
                    factory.ReturnConnection(conn);
            }
        }
    }
}
