/*
 * Turns the asset activity rows returned by the usp_rpt_Asset_Activity procedure into one report
 * row per activity, with a start, an end and the time assigned. Fill joins the incident and asset
 * ID arrays into comma-separated strings and runs the procedure on a connection borrowed from the
 * "Incident" connection factory. It then walks the raw rows in order, pairing each one with the
 * next row for the same group and asset that has a different assignment. Rows with no partner are
 * closed using the incident's end date or the current time. The connection goes back to the
 * factory in the finally block.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    public class AssetActivity
    {
        /// <summary>
        /// Null until Fill first reaches the column setup. Each call replaces it with a new table.
        /// Rows are added while the loop runs, so if a later row fails a cast, the table keeps the
        /// rows built before the failure.
        /// </summary>
        public DataTable DataTable;

        /// <summary>
        /// Both arrays must be non-null because their Length is read. An empty array becomes an
        /// empty string parameter. For example, incidentList {"12","15"} is sent as "12,15".
        /// </summary>
        public void Fill(string[] incidentList, string[] assetList)
        {
            ConnectionFactory mainFactory = null;
            SqlConnection connection = null;
            try
            {
                // Builds the comma-separated list with no trailing comma. The comma is written
                // only before the second and later items.
                StringBuilder sbAssets = new StringBuilder();
                for(int i=0;i<assetList.Length;i++)
                {
                    if(i>0)
                    {
                        sbAssets.Append(",");
                    }
                    sbAssets.Append(assetList[i]);
                }

                StringBuilder sbIncidents = new StringBuilder();
                for (int i = 0; i < incidentList.Length; i++)
                {
                    if (i > 0)
                    {
                        sbIncidents.Append(",");
                    }
                    sbIncidents.Append(incidentList[i]);
                }
                // The connection comes from the factory and must be handed back to that same
                // factory, which the finally block does.
                mainFactory = new ConnectionFactory("Incident");
                connection = (SqlConnection)(mainFactory.Open());
                SqlCommand cmd = new SqlCommand("usp_rpt_Asset_Activity");
                cmd.Connection = connection;
                cmd.CommandType = CommandType.StoredProcedure;
                // Both ID lists go to the procedure as single Text values rather than as one
                // parameter per ID.
                cmd.Parameters.Add(new SqlParameter("@IncidentID", SqlDbType.Text) { Value = sbIncidents.ToString() });
                cmd.Parameters.Add(new SqlParameter("@Assets", SqlDbType.Text) { Value = sbAssets.ToString() });

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                // Holds the raw procedure rows. It stays local; only the paired results are
                // published in DataTable.
                DataTable dt = new DataTable();
                da.Fill(dt);

                // AssignedTime is a whole number of seconds, rounded. FullName, Assignment,
                // GroupID and GroupName are untyped columns, so they take the default string type.
                DataTable = new DataTable();
                DataTable.Columns.Add(new DataColumn("OrgTraxID", typeof(int)));
                DataTable.Columns.Add(new DataColumn("OrgName", typeof(string)));
                DataTable.Columns.Add(new DataColumn("OrgIdentityCode", typeof(string)));
                DataTable.Columns.Add(new DataColumn("AssetID", typeof(int)));
                DataTable.Columns.Add(new DataColumn("FullName"));
                DataTable.Columns.Add(new DataColumn("Assignment"));
                DataTable.Columns.Add(new DataColumn("StartDate", typeof(System.DateTime)));
                DataTable.Columns.Add(new DataColumn("EndDate", typeof(System.DateTime)));
                DataTable.Columns.Add(new DataColumn("GroupID"));
                DataTable.Columns.Add(new DataColumn("GroupName"));
                DataTable.Columns.Add(new DataColumn("AssignedTime", typeof(Decimal)));
                // Find activity pairs and produce total times
                DataRow day1 = null;
                // Left null when no partner is found. The branches below use that to pick how the
                // row is closed.
                DataRow day2 = null;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // for each row, we attempt to find a partner activity.
                    // If we can't, we move on to the next, otherwise we skip ahead to the next after that.
                    // This completes a pair of activities.
                    day1 = dt.Rows[i];
                    // These casts require GroupID, AssetID and Assignment to be non-null in every
                    // raw row. A DBNull value throws InvalidCastException, which is rethrown.
                    int day1GroupID = (int)day1["GroupID"];
                    int day1AssetID = (int)day1["AssetID"];
                    string day1Assignment = (string)day1["Assignment"];
                    // j is incremented before it is used, so the first candidate is row i+1. The
                    // loop condition keeps that index within the table.
                    int j = i;  // start next and keep stepping until we find our partner or a nonmatch
                    day2 = null;
                    while (j < dt.Rows.Count - 1)
                    {
                        day2 = dt.Rows[j+=1];
                        int day2GroupID = (int)day2["GroupID"];
                        int day2AssetID = (int)day2["AssetID"];
                        string day2Assignment = (string)day2["Assignment"];
                        // Only rows in the same group are candidates. Together with the
                        // unconditional break at the end of the loop body, this means a partner
                        // can only be an adjacent row, apart from skipped duplicates. The order of
                        // rows from the procedure therefore decides which rows pair up.
                        if (day1GroupID == day2GroupID)
                        {
                            if (day2AssetID == day1AssetID && day2Assignment != day1Assignment)
                            {  // we have a match
                                break;  // leave with our matching pair
                            }
                            else if (day2AssetID == day1AssetID && day2Assignment == day1Assignment)
                            {
                                // found a duplicate, unusable, move past it and try again.
                                day2 = null;
                                // The duplicate row is skipped by the inner scan, because j moves
                                // on, and also by the outer loop, because i moves one row further.
                                // On a real match i is not advanced, so the partner row becomes
                                // day1 on the next pass and starts its own pair.
                                i++;
                                continue;
                            }
                            else
                            {
                                day2 = null;
                                break;
                            }
                        }

                        // A row from a different group ends the search with no partner.
                        day2 = null;
                        break;
                        
                    }

                    // now populate a new row with the activity pair
                    DataRow newRow = DataTable.NewRow();
                    // The row is added to the table before its fields are set. Columns left unset,
                    // such as EndDate, stay DBNull until a branch below fills them.
                    DataTable.Rows.Add(newRow);
                    newRow["OrgTraxID"] = day1["OrgTraxID"];
                    newRow["OrgName"] = day1["OrgName"];
                    newRow["OrgIdentityCode"] = day1["OrgIdentityCode"];
                    newRow["AssetID"] = day1AssetID;
                    newRow["Assignment"] = day1Assignment;
                    newRow["StartDate"] = day1["ActivityDate"];
                    newRow["GroupID"] = day1["GroupID"];
                    newRow["FullName"] = day1["FullName"];
                    newRow["GroupName"] = day1["GroupName"];

                    // A paired row spans from day1's ActivityDate to day2's. For example, 10:00:00
                    // to 10:30:15 gives 1815 seconds.
                    if (day2 != null)
                    {
                        DateTime start = (DateTime)day1["ActivityDate"];
                        DateTime end = (DateTime)day2["ActivityDate"];
                        TimeSpan difference = end - start;
                        double assignedseconds = difference.TotalSeconds;
                        newRow["EndDate"] = day2["ActivityDate"];


                        // The comparison ignores case. "Off Scene" activities keep their end date
                        // but are always given an AssignedTime of 0.
                        if (!day1Assignment.Equals("Off Scene", StringComparison.InvariantCultureIgnoreCase))
                        {
                            newRow["AssignedTime"] = Math.Round(assignedseconds);
                        }
                        else
                        {
                            newRow["AssignedTime"] =0;
                        }
                    }
                    // Handle the end point where an assignment has no end, or a pair isn't found.
                    else if (day1Assignment.Equals("Off Scene", StringComparison.InvariantCultureIgnoreCase))
                    {
                        newRow["EndDate"] = (DateTime)day1["ActivityDate"];
                        newRow["AssignedTime"] = 0;
                    }
                    else if (day1["IncidentEndDate"] == DBNull.Value)
                    {
                        // close the assignment using the current time, move on...
                        DateTime start = (DateTime)day1["ActivityDate"];
                        // The open span is measured against the current UTC clock. The result is
                        // only consistent when ActivityDate is stored in UTC.
                        DateTime end = DateTime.UtcNow;
                        newRow["EndDate"] = end;
                        newRow["AssignedTime"] = Math.Round((end - start).TotalSeconds);
                    }
                    else
                    {
                        // hit the end point of the loop so close it by using the Incident's end date
                        DateTime start = (DateTime)day1["ActivityDate"];
                        DateTime end = (DateTime)day1["IncidentEndDate"];
                        // An incident end date that is not after the start is not used. The row
                        // then gets a zero-length span and an AssignedTime of 0.
                        if (end > start)
                        {
                            double t = (end - start).TotalSeconds;
                            newRow["EndDate"] = end;
                            if (!day1Assignment.Equals("Off Scene", StringComparison.InvariantCultureIgnoreCase))
                            {
                                newRow["AssignedTime"] = Math.Round(t);
                            }
                            else
                            {
                                newRow["AssignedTime"] = 0;
                            }
                        }
                        else
                        {
                            // sometimes we get a bad end date, so ignore it
                            newRow["EndDate"] = (DateTime)day1["ActivityDate"];
                            newRow["AssignedTime"] = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown to the caller. The finally block still returns the
                // connection.
                throw ex;
            }
            finally
            {
                // Both must be set. If the factory constructor or Open threw, there is no
                // connection to return.
                if (mainFactory != null && connection != null)
                {
                    mainFactory.ReturnConnection(connection);
                }
            }
        }
    }
}
