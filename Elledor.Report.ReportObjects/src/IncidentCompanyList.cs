/*
 * Loads the companies for the given incidents through the usp_rpt_Incident_Company_List procedure.
 * The incident string is sent as one parameter on a connection from the "Incident" factory, and
 * the connection is returned in the finally block.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    public class IncidentCompanyList
    {
        public DataTable DataTable;

        /// <summary>
        /// incidents is passed as a single NVarChar(4000) value. Any parsing of it happens in the
        /// procedure.
        /// </summary>
        public void Fill(string incidents)
        {
            ConnectionFactory mainFactory = null;
            SqlConnection connection = null;
            try
            {
                mainFactory = new ConnectionFactory("Incident");
                connection = (SqlConnection)(mainFactory.Open());
                SqlCommand cmd = new SqlCommand("usp_rpt_Incident_Company_List",connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@IncidentID", SqlDbType.NVarChar, 4000));
                cmd.Parameters["@IncidentID"].Value = incidents;

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                // Replaced on each call. Its columns come from the procedure's result set.
                DataTable = new DataTable();
                da.Fill(DataTable);
            }
            catch
            {
                throw;
            }
            finally
            {
                // The connection is returned only when Open succeeded.
                if (mainFactory != null && connection != null)
                {
                    mainFactory.ReturnConnection(connection);
                }
            }
        }

    }
}
