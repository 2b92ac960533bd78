/*
 * Loads the list of incidents through the usp_rpt_Incident_Piv_List procedure. The incident string
 * is sent as a single NVarChar parameter on a connection from the "Incident" factory, and the
 * connection is returned in the finally block.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    public class IncidentPivList
    {
        public DataTable DataTable;

        /// <summary>
        /// incidents is sent as one value of up to 4000 characters. The procedure interprets its
        /// contents.
        /// </summary>
        public void Fill(string incidents)
        {
            ConnectionFactory mainFactory = null;
            SqlConnection connection = null;
            try
            {
                mainFactory = new ConnectionFactory("Incident");
                connection = (SqlConnection)(mainFactory.Open());
                SqlCommand cmd = new SqlCommand("usp_rpt_Incident_Piv_List", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@IncidentID", SqlDbType.NVarChar, 4000));
                cmd.Parameters["@IncidentID"].Value = incidents;

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                // Replaced on every call, so earlier results are dropped.
                DataTable = new DataTable();
                da.Fill(DataTable);
            }
            catch
            {
                throw;
            }
            finally
            {
                if (mainFactory != null && connection != null)
                {
                    // Only an opened connection is returned to the factory.
                    mainFactory.ReturnConnection(connection);
                }
            }
        }
    }
}
