/*
 * Loads the assignments for the given incidents through the usp_rpt_Incident_Assignment_List
 * procedure. The incident string is passed as a single parameter on a connection from the
 * "Incident" factory, and the connection is returned in the finally block.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    public class IncidentAssignmentList
    {
        public DataTable DataTable;

        /// <summary>
        /// incidents is sent as one NVarChar(4000) value. A null string leaves the parameter
        /// without a value.
        /// </summary>
        public void Fill(string incidents)
        {
            ConnectionFactory mainFactory = null;
            SqlConnection connection = null;
            try
            {
                mainFactory = new ConnectionFactory("Incident");
                connection = (SqlConnection)(mainFactory.Open());
                SqlCommand cmd = new SqlCommand("usp_rpt_Incident_Assignment_List", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@IncidentID", SqlDbType.NVarChar, 4000));
                cmd.Parameters["@IncidentID"].Value = incidents;

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                // A new table is created on each call, with columns taken from the procedure's
                // result.
                DataTable = new DataTable();
                da.Fill(DataTable);
            }
            catch
            {
                throw;
            }
            finally
            {
                // The connection is returned only if Open produced one.
                if (mainFactory != null && connection != null)
                {
                    mainFactory.ReturnConnection(connection);
                }
            }
        }
    }
}
