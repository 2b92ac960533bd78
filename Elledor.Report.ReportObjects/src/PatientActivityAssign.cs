/*
 * Builds one row per continuous assignment for selected incidents and personnel from the
 * patient-activity-assign procedure. Unlike the group-based reports, runs are keyed on PersonID
 * and Assignment only, so a change of GroupID between adjacent rows does not split or end a run.
 * Fill joins the id arrays with commas, merges adjacent matching rows, and closes each run at the
 * person's next assignment, the incident end date, or the current UTC time. Off Scene runs get
 * zero seconds, and the connection is returned in finally.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    public class PatientActivityAssign
    {
        /// <summary>
        /// Replaced by a new table on each Fill once the query has returned.
        /// </summary>
        public DataTable DataTable;




        public void Fill(string[] incidentList, string[] personnelList)
        {
            ConnectionFactory factory = null;
            SqlConnection conn = null;

            try
            {
                // Joins the ids with commas, e.g. {"2","6"} becomes "2,6". An empty array sends an
                // empty string, and a null array throws inside the try.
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
                SqlCommand cmd = new SqlCommand("usp_rpt_Patient_Activity_Assign");
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                // Each list goes to the procedure as one Text value.
                cmd.Parameters.Add(new SqlParameter("@IncidentID", SqlDbType.Text) { Value = incidentListString.ToString() });
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = personnelListString.ToString() });

                // Setup Adapter
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.SelectCommand = cmd;
                DataTable dt = new DataTable();
                adapter.Fill(dt);

                // Setup Temp DataTable
                DataTable = new DataTable();
                DataTable.Columns.Add(new DataColumn("PersonID"));
                DataTable.Columns.Add(new DataColumn("LastName"));
                DataTable.Columns.Add(new DataColumn("FirstName"));
                DataTable.Columns.Add(new DataColumn("IdentityCode"));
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
                    // These casts throw InvalidCastException on a NULL PersonID or Assignment.
                    // GroupID is not read here, so it may be NULL.
                    int personID = (int)dr["PersonID"];
                    string assignment = (string)dr["Assignment"];

                    // Find Next Record
                    nextDr = null;
                    // Scans forward from row i. nextDr stays set only when the next row has the
                    // same PersonID and a different Assignment; another person or the table's end
                    // leaves it null. GroupID is ignored, so a person's consecutive rows with the
                    // same assignment merge even across groups. Rows must arrive ordered by person
                    // and time for the durations to be meaningful.
                    for (int j = i; j < (dt.Rows.Count - 1); )
                    {
                        nextDr = dt.Rows[++j];
                        int tempPersonID = (int)nextDr["PersonID"];
                        string nextAssignment = (string)nextDr["Assignment"];

                        // Compare the Person ID
                        if (tempPersonID == personID)
                        {
                            // Compare the Assignment
                            if (nextAssignment != assignment)
                                break;
                            else if (nextAssignment == assignment)
                            {
                                // The repeat is folded into the run. i skips it, and dr stays on
                                // the first row, so GroupID, GroupName, TriagePriority and
                                // Destination come from the earliest row. Rows A (group 1), A
                                // (group 2), B for one person give one row with group 1 data,
                                // spanning from the first A to B.
                                i++;
                                nextDr = null;
                                continue;
                            }

                            nextDr = null;
                            break;
                        }
                        else
                        {
                            nextDr = null;
                            break;
                        }

                    }

                    // Build Temp Table

                    // Start Date
                    DataRow tempDr = DataTable.NewRow();
                    DataTable.Rows.Add(tempDr);
                    tempDr["PersonID"] = personID;
                    tempDr["LastName"] = dr["LastName"];
                    tempDr["FirstName"] = dr["FirstName"];
                    tempDr["IdentityCode"] = dr["IdentityCode"];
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
                        // No later assignment for this person, so an Off Scene run ends at its own
                        // start with zero time.
                        if (assignment.Equals("Off Scene", StringComparison.InvariantCultureIgnoreCase))
                        {
                            tempDr["EndDate"] = (DateTime)dr["ActivityDate"];
                            tempDr["AssignedTime"] = 0;
                        }
                        else
                        {
                            // Open incident: the run is timed up to DateTime.UtcNow, so results
                            // change between calls.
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
                                // A closed incident caps the run at IncidentEndDate. An end on or
                                // before the start gives EndDate equal to StartDate and zero time.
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
                // The connection is still returned by the finally block before the exception
                // leaves Fill.
                throw ex;
            }
            finally
            {
                // conn is null if Open threw, in which case nothing is handed back.
                if ((factory != null) && (conn != null))
                    factory.ReturnConnection(conn);
            }
        }
    }
}
