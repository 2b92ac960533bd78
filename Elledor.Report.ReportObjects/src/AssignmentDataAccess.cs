/*
 * Joins the given integer keys into one comma-separated string and passes it as @Assignments to
 * the usp_rpt_Assignment stored procedure on an "Incident" connection from ConnectionFactory,
 * loading the rows into the public DataTable field. Any exception reaches the caller, and an
 * opened connection goes back to the factory in the finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.Report.ReportObjects
{
    public class AssignmentDataAccess
    {
        public DataTable DataTable;

        public void FillAssignment(Int32[] keys)
        {
            // convert list to delimited string
            StringBuilder list = new StringBuilder();
            // Commas go only between keys, so {3, 7, 12} becomes "3,7,12" and an empty array sends
            // an empty string.
            for (int i = 0; i < keys.Length; ++i)
            {
                if (i > 0)
                {
                    list.Append(",");
                }
                list.Append(keys[i]);
            }

            // get data from DB
            ConnectionFactory factory = null;
            SqlConnection cn = null;
            try
            {
                factory = new ConnectionFactory("Incident");
                cn = (SqlConnection)factory.Open();
                SqlCommand command = new SqlCommand("usp_rpt_Assignment", cn);
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@Assignments", list.ToString()));

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = command;
                // Each call replaces the previous table, so callers read the result from this
                // field after the call.
                DataTable = new DataTable();
                da.Fill(DataTable);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Checking both guards the case where the factory or Open failed, so there is no
                // connection to return.
                if (factory != null && cn != null)
                {
                    factory.ReturnConnection(cn);
                }
            }
        }
    }
}
