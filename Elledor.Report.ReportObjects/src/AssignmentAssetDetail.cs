/*
 * Runs the asset-detail stored procedure for one assignment and one organization and loads the
 * result set into the public DataTable field. Fill opens a connection from the factory, binds both
 * IDs as integers, fills a new table, and hands the connection back in the finally block,
 * including when the query throws.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;

namespace Elledor.Report.ReportObjects
{
    public class AssignmentAssetDetail
    {
        /// <summary>
        /// Null until Fill reaches the assignment below. Each call replaces it with a new table.
        /// </summary>
        public DataTable DataTable;

        public void Fill(string assignmentTraxID, string orgTraxID)
        {
            ConnectionFactory factory = null;
            SqlConnection conn = null;

            try
            {
                string spName = "usp_rpt_Assignment_Asset_Details";

                // Get the Connection
                factory = new ConnectionFactory("Incident");
                conn = (SqlConnection)factory.Open();

                // Build Query
                SqlCommand cmd = new SqlCommand(spName);
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                // Convert.ToInt32 turns a null string into 0 and throws FormatException for
                // non-numeric text, before the query runs.
                cmd.Parameters.Add(new SqlParameter("@AssignmentTraxID", Convert.ToInt32(assignmentTraxID)));
                cmd.Parameters.Add(new SqlParameter("@OrgTraxID", Convert.ToInt32(orgTraxID)));

                // Setup Adapter
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.SelectCommand = cmd;
                this.DataTable = new DataTable();
                adapter.Fill(this.DataTable);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if ((factory != null) && (conn != null))
                    factory.ReturnConnection(conn);
            }
        }
    }
}
