/*
 * Builds a parameterised query that lists top-level incidents from a start date onward. It filters
 * by application codes and, depending on InProgress, by open or closed state and an end date, then
 * adds a readable DisplayName to each row. InProgress values 0, 1 and 2 line up with the Closed,
 * Open and All IDs listed by IncidentTypeList. The SQL text grows step by step and parameters are
 * added to the same command along the way, so each clause must be paired with its parameter before
 * the final ORDER BY. The connection comes from the "Incident" factory and is returned in the
 * finally block.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    public class IncidentInProgress
    {
        public DataTable DataTable;
        /// <summary>
        /// The base query keeps incidents that have no link row or that are linked to themselves,
        /// so child incidents are left out. Every later clause is appended after its WHERE.
        /// </summary>
        string sql = @"select i.incidentid, i.name, i.runnumber, i.inprogress, i.startdate, i.enddate, i.ApplicationCode, i.orgtraxID, l.ParentIncidentID from incident i 
                         left outer join incidentlink l on i.IncidentID = l.IncidentID
                         where (l.ParentIncidentID is null or l.IncidentID = l.ParentIncidentID)
                         and i.StartDate >= @StartDate";

        /// <summary>
        /// AppCodes must be non-null and should hold at least one code, so the OR group has a
        /// condition. StartDate and EndDate are parsed with DateTime.Parse, and text that cannot be
        /// parsed throws FormatException.
        /// </summary>
        public void Fill(int InProgress, string StartDate, string EndDate, string[] AppCodes)
        {
            ConnectionFactory mainFactory = null;
            SqlConnection connection = null;
            try
            {
                mainFactory = new ConnectionFactory("Incident");
                connection = (SqlConnection)(mainFactory.Open());

                // first build out the main part of the query
                StringBuilder querySB = new StringBuilder();
                querySB.Append(sql);
                // now keep adding to the query depending on what parameters are set
                // WHERE APPCODE IN:
                querySB.Append(" AND (");
                for (int i = 0; i < AppCodes.Length; i++)
                {
                    if (i > 0)
                    {
                        querySB.Append(" OR ");
                    }
                    // Each code gets its own numbered parameter. For example, two codes give
                    // "ApplicationCode = @AppCode0 OR ApplicationCode = @AppCode1".
                    querySB.Append(" ApplicationCode = @AppCode" + i);
                }
                querySB.Append(")");
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
                for (int i = 0; i < AppCodes.Length; i++)
                {
                    // A null code is sent as an empty string rather than left without a value.
                    cmd.Parameters.Add(new SqlParameter("@AppCode" + i, SqlDbType.NVarChar) { Value = (object)AppCodes[i] ?? string.Empty });
                }

                // WHERE IN PROGRESS = :
                switch (InProgress)
                {
                    // Closed incidents only. The end-date bound applies to the start date alone.
                    case 0:
                        querySB.Append(" AND InProgress = @InProgress ");
                        cmd.Parameters.Add(new SqlParameter("@InProgress", SqlDbType.Int, 4));
                        cmd.Parameters["@InProgress"].Value = InProgress;
                        if (!string.IsNullOrEmpty(EndDate))
                        {
                            querySB.Append(" AND StartDate <= @EndDate ");
                            cmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                            // A date-only string parses as local midnight. Converting it to UTC
                            // and adding one day makes the bound cover every incident that starts
                            // on the named local day.
                            cmd.Parameters["@EndDate"].Value = DateTime.Parse(EndDate).ToUniversalTime().AddDays(1);
                        }
                        break;
                    // Open incidents. Rows with no EndDate pass the end-date bound regardless of
                    // when they started.
                    case 1:
                        querySB.Append(" AND InProgress = @InProgress ");
                        cmd.Parameters.Add(new SqlParameter("@InProgress", SqlDbType.Int, 4));
                        cmd.Parameters["@InProgress"].Value = InProgress;
                        if (!string.IsNullOrEmpty(EndDate))
                        {
                            querySB.Append(" AND ( StartDate <= @EndDate OR EndDate IS NULL ) ");
                            cmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                            cmd.Parameters["@EndDate"].Value = DateTime.Parse(EndDate).ToUniversalTime().AddDays(1);
                        }
                        break;
                    // All incidents. No InProgress filter is added, only the optional end-date
                    // bound.
                    case 2:
                        if (!string.IsNullOrEmpty(EndDate))
                        {
                            querySB.Append(" AND ( StartDate <= @EndDate OR EndDate IS NULL ) ");
                            cmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                            cmd.Parameters["@EndDate"].Value = DateTime.Parse(EndDate).ToUniversalTime().AddDays(1);
                        }
                        break;
                    // Any other value adds no state or end-date filter.
                    default:
                        break;
                }
                // @StartDate is given a value only here, converted to UTC in the same way as the
                // end date.
                if (!string.IsNullOrEmpty(StartDate))
                {
                    cmd.Parameters["@StartDate"].Value = DateTime.Parse(StartDate).ToUniversalTime();
                }

                // Appended last because the filter clauses above must come before ORDER BY.
                querySB.Append(" ORDER BY i.StartDate ");

                cmd.CommandText = querySB.ToString();
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                DataTable = new DataTable();
                da.Fill(DataTable);

                // DisplayName is added after the fill, so it is computed in memory rather than
                // returned by the query.
                DataTable.Columns.Add(new DataColumn("DisplayName"));
                foreach (DataRow dr in DataTable.Rows)
                {
                    StringBuilder sb = new StringBuilder();
                    // The column lookups ignore case, so "Name" finds the query's "name" column.
                    // For example, Name "Fire" with RunNumber 12 gives "Fire 12  Start: " followed
                    // by the local start time and, if set, the local end time.
                    if (dr["Name"] == System.Convert.DBNull)
                    {
                        sb.Append("<blank>");
                    }
                    else
                    {
                        sb.Append(dr["Name"]);
                    }
                    if (dr["RunNumber"] != System.Convert.DBNull)
                    {
                        sb.Append(" ");
                        sb.Append(dr["RunNumber"]);
                        sb.Append(" ");
                    }
                    sb.Append(" Start: ");
                    sb.Append(((DateTime)dr["StartDate"]).ToLocalTime().ToString("G"));
                    if (dr["EndDate"] != System.Convert.DBNull)
                    {
                        sb.Append(" ");
                        sb.Append(((DateTime)dr["EndDate"]).ToLocalTime().ToString("G"));
                    }
                    dr["DisplayName"] = sb.ToString();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // The connection is returned only when one was opened.
                if (mainFactory != null && connection != null)
                {
                    mainFactory.ReturnConnection(connection);
                }
            }
        }
    }
}
