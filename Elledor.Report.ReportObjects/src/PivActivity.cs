/*
 * Loads PIV card activity for a set of incidents and turns consecutive status rows into timed
 * assignment spans. Both ID arrays are joined into comma-separated strings and passed to the
 * usp_rpt_Piv_Activity stored procedure over a connection taken from a ConnectionFactory, which
 * the finally block hands back. Each row of the public DataTable records a card's assignment, its
 * start and end, and the seconds spent in it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.Report.ReportObjects
{
    public class PivActivity
    {
        public DataTable DataTable;

        public void Fill(string[] incidentList, string[] pivList)
        {
            ConnectionFactory conFac = null;
            SqlConnection conn = null;

            try
            {
                // Joins the IDs with commas and no spaces, so {"4","9"} gives "4,9" and an empty
                // array gives an empty string.
                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < pivList.Length; i++)
                {
                    if (i > 0) { sb.Append(","); }
                    sb.Append(pivList[i]);
                }

                StringBuilder sb2 = new StringBuilder();

                for (int i = 0; i < incidentList.Length; i++)
                {
                    if (i > 0) { sb2.Append(","); }
                    sb2.Append(incidentList[i]);
                }

                conFac = new ConnectionFactory("Incident");
                conn = (SqlConnection) conFac.Open();

                SqlCommand sqlCommand = new SqlCommand("usp_rpt_Piv_Activity");
                sqlCommand.Connection = conn;
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.Add(new SqlParameter("@IncidentID", SqlDbType.Text) { Value = sb2.ToString() });
                sqlCommand.Parameters.Add(new SqlParameter("@Piv", SqlDbType.Text) { Value = sb.ToString() });

                SqlDataAdapter sqlDa = new SqlDataAdapter();
                sqlDa.SelectCommand = sqlCommand;

                DataTable dtPivActivity = new DataTable();
                sqlDa.Fill(dtPivActivity);

                // StartDate and EndDate are untyped string columns, while AssignedTime is decimal
                // and holds whole seconds.
                DataTable = new DataTable();
                DataTable.Columns.Add(new DataColumn("TraxID", typeof (int)));
                DataTable.Columns.Add(new DataColumn("Name"));
                DataTable.Columns.Add(new DataColumn("Assignment"));
                DataTable.Columns.Add(new DataColumn("StartDate"));
                DataTable.Columns.Add(new DataColumn("EndDate"));
                DataTable.Columns.Add(new DataColumn("GroupID"));
                DataTable.Columns.Add(new DataColumn("GroupName"));
                DataTable.Columns.Add(new DataColumn("AssignedTime", typeof(decimal)));

                DataRow drPivActivity = null;
                DataRow drPivActivity2 = null;
                // The scan only ever compares a row with the rows after it, so rows of one GroupID
                // and TraxID need to arrive next to each other and in time order for the spans to
                // come out right. The direct casts throw if GroupID, TraxID or Assignment is
                // DBNull.
                for (int i = 0; i < dtPivActivity.Rows.Count; i++)
                {
                    drPivActivity = dtPivActivity.Rows[i];
                    int groupId = (int)drPivActivity["GroupID"];
                    int traxId = (int)drPivActivity["TraxID"];
                    string assignment = (string)drPivActivity["Assignment"];

                    int j = i;
                    drPivActivity2 = null;
                    // Looks ahead for the row that ends the current span, which is the next row of
                    // the same group and card with a different assignment. Repeats of the same
                    // assignment are absorbed by advancing i, so they produce no rows of their
                    // own, and reaching a different card or group means the span has no end row.
                    // For example, On Scene at 10:00, On Scene at 10:30 and Off Scene at 11:00
                    // yield one span from 10:00 to 11:00 worth 3600 seconds, then an Off Scene row
                    // worth 0.
                    while (j < dtPivActivity.Rows.Count - 1)
                    {
                        drPivActivity2 = dtPivActivity.Rows[++j];
                        int groupId2 = (int)drPivActivity2["GroupID"];
                        int traxId2 = (int)drPivActivity2["TraxID"];
                        string assignment2 = (string)drPivActivity2["Assignment"];
                        if (groupId == groupId2)
                        {
                            if (traxId2 == traxId && assignment2 != assignment)
                            {
                                break;
                            }
                            if (traxId2 == traxId && assignment2 == assignment)
                            {
                                // Moving i forward makes the outer loop skip this repeat, while
                                // drPivActivity still points at the first row, so the span keeps
                                // its earliest start.
                                i++;
                                drPivActivity2 = null;
                                continue;
                            }
                            else
                            {
                                drPivActivity2 = null;
                                break;
                            }
                        }
                        drPivActivity2 = null;
                        break;
                    }

                    DataRow newRow = DataTable.NewRow();
                    DataTable.Rows.Add(newRow);
                    newRow["TraxID"] = traxId;
                    newRow["Name"] = drPivActivity["Name"];
                    newRow["Assignment"] = assignment;
                    newRow["StartDate"] = drPivActivity["ActivityDate"];
                    newRow["GroupID"] = drPivActivity["GroupID"];
                    newRow["GroupName"] = drPivActivity["GroupName"];

                    // A span with an end row lasts until that row's ActivityDate, but an Off Scene
                    // span is recorded with zero time and ends where it starts.
                    if (drPivActivity2 != null)
                    {
                        DateTime startDate = (DateTime)drPivActivity["ActivityDate"];
                        DateTime endDate = (DateTime)drPivActivity2["ActivityDate"];
                        double secsServed = (endDate - startDate).TotalSeconds;

                        if (!assignment.Equals("Off Scene", StringComparison.InvariantCultureIgnoreCase))
                        {
                            newRow["AssignedTime"] = Math.Round(secsServed);
                            newRow["EndDate"] = drPivActivity2["ActivityDate"];
                        }
                        else
                        {
                            newRow["AssignedTime"] = 0;
                            newRow["EndDate"] = drPivActivity["ActivityDate"];
                        }
                    }
                    else if (assignment.Equals("Off Scene", StringComparison.InvariantCultureIgnoreCase))
                    {
                        newRow["EndDate"] = (DateTime)drPivActivity["ActivityDate"];
                        newRow["AssignedTime"] = 0;
                    }
                    else if (drPivActivity["IncidentEndDate"] == DBNull.Value)
                    {
                        var startDate = (DateTime)drPivActivity["ActivityDate"];
                        var endDate = DateTime.UtcNow;
                        newRow["EndDate"] = endDate;
                        newRow["AssignedTime"] = Math.Round((endDate - startDate).TotalSeconds);
                    }
                    else
                    {
                        var startDate = (DateTime)drPivActivity["ActivityDate"];
                        var endDate = (DateTime)drPivActivity["IncidentEndDate"];
                        if (endDate > startDate)
                        {
                            double secsServed = (endDate - startDate).TotalSeconds;
                            newRow["EndDate"] = endDate;
                            if (!assignment.Equals("Off Scene", StringComparison.InvariantCultureIgnoreCase))
                            {
                                newRow["AssignedTime"] = Math.Round(secsServed);
                            }
                            else
                            {
                                newRow["AssignedTime"] = 0;
                            }
                        }
                        else
                        {
                            newRow["EndDate"] = (DateTime)drPivActivity["ActivityDate"];
                            newRow["AssignedTime"] = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The connection goes back to the factory only when Open succeeded, so a failure
                // before or during opening skips the return.
                if (conFac != null && conn != null)
                {
                    conFac.ReturnConnection(conn);
                }
            }
        }
    }
}
