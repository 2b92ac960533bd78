/*
 * Turns raw activity rows for a set of incidents and personnel into one row per continuous
 * assignment. Fill joins the two id arrays into comma-separated strings, runs the
 * incident-activity procedure, and scans the results in order, merging neighbouring rows that
 * share GroupID, PersonID and Assignment. Each merged row starts at its first ActivityDate. It
 * ends at the person's next assignment in the same group, at the incident's end date, or at the
 * current UTC time while the incident is open. "Off Scene" rows are given zero seconds.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;

namespace Elledor.Report.ReportObjects
{
    public class IncidentActivity
    {
        public enum EntityToQualify
        {
            Personnel,
            Assignments
        }


        /// <summary>
        /// Holds the merged rows after Fill. Each call builds a new table once the query has come
        /// back.
        /// </summary>
        public DataTable DataTable;




        public void Fill(string[] incidentList, string[] entityList)
        {
            ConnectionFactory factory = null;
            SqlConnection conn = null;

            try
            {
                // Comma-joins the entity ids, e.g. {"3","5","9"} becomes "3,5,9". This list is
                // sent as @Personnel; an empty array sends an empty string.
                StringBuilder entityListString = new StringBuilder();
                for (int i = 0; i < entityList.Length; i++)
                {
                    if (i > 0)
                        entityListString.Append(",");
                    entityListString.Append(entityList[i]);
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
                SqlCommand cmd = new SqlCommand("usp_rpt_Incident_Activity");
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                // Text-typed parameters carry each whole list as one string value.
                cmd.Parameters.Add(new SqlParameter("@IncidentID", SqlDbType.Text) { Value = incidentListString.ToString()});
                cmd.Parameters.Add(new SqlParameter("@Personnel", SqlDbType.Text) { Value = entityListString.ToString() });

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
                DataTable.Columns.Add(new DataColumn("PersonID", typeof(int)));
                DataTable.Columns.Add(new DataColumn("IdentityCode", typeof(string)));
                DataTable.Columns.Add(new DataColumn("FirstName"));
                DataTable.Columns.Add(new DataColumn("LastName"));
                DataTable.Columns.Add(new DataColumn("Assignment"));
                DataTable.Columns.Add(new DataColumn("AssignmentID", typeof(int)));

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
                    // A NULL in GroupID, PersonID, Assignment, AssignmentID or IdentityCode makes
                    // these casts throw InvalidCastException.
                    int groupID = (int)dr["GroupID"];
                    int personID = (int)dr["PersonID"];
                    string assignment = (string)dr["Assignment"];
                    int assignmentID = (int)dr["AssignmentID"];
                    string identityCode = (string)dr["IdentityCode"];

                    // Find Next Record
                    nextDr = null;
                    // Looks ahead for where the current assignment ends. nextDr comes out set only
                    // when the next row for the same GroupID and PersonID has another Assignment.
                    // A row for another person or group, or the end of the table, leaves it null.
                    // Only the immediate next row is examined each step, so correct results rely
                    // on rows arriving grouped by group and person and ordered by time.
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
                                        // Same assignment again: i is bumped so the outer loop
                                        // skips this row, and the scan moves on while dr keeps the
                                        // first row. For a person's rows A at 08:00, A at 08:20
                                        // and B at 09:00, one row results with StartDate 08:00 and
                                        // EndDate 09:00. AssignmentID and names come from the
                                        // 08:00 row.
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
                    DataRow tempDr = this.DataTable.NewRow();
                    DataTable.Rows.Add(tempDr);
                    tempDr["OrgTraxID"] = dr["OrgTraxID"];
                    tempDr["OrgName"] = dr["OrgName"];
                    tempDr["OrgIdentityCode"] = dr["OrgIdentityCode"];
                    tempDr["PersonID"] = personID;
                    tempDr["IdentityCode"] = identityCode;
                    tempDr["Assignment"] = assignment;
                    tempDr["AssignmentID"] = assignmentID;
                    tempDr["StartDate"] = dr["ActivityDate"];
                    tempDr["GroupID"] = dr["GroupID"];
                    tempDr["LastName"] = dr["LastName"];
                    tempDr["FirstName"] = dr["FirstName"];
                    tempDr["GroupName"] = dr["GroupName"];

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
                        // No later assignment exists for this person in this group, so an Off
                        // Scene row ends where it began, with zero time.
                        if (assignment.Equals("Off Scene", StringComparison.InvariantCultureIgnoreCase))
                        {
                            tempDr["EndDate"] = (DateTime)dr["ActivityDate"];
                            tempDr["AssignedTime"] = 0;
                        }
                        else
                        {
                            // Open incident: the person is measured up to the current UTC time, so
                            // the result depends on when Fill runs.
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
                                // A closed incident caps the run at IncidentEndDate. An end date
                                // on or before the start yields StartDate as EndDate and zero
                                // time.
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
                // The connection is still handed back by the finally block.
                throw ex;
            }
            finally
            {
                // conn stays null if Open throws, so the return is skipped in that case.
                if ((factory != null) && (conn != null))
                    factory.ReturnConnection(conn);
            }
        }
    }
}
