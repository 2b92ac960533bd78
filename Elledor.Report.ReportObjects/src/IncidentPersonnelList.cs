/*
 * Loads the personnel for the given incidents through the usp_rpt_Incident_Personnel_List
 * procedure. The incident string is sent as one NVarChar parameter on a connection from the
 * "Incident" factory, and the connection is returned in the finally block.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    public class IncidentPersonnelList
    {
        public DataTable DataTable;

        /// <summary>
        /// incidents is passed unchanged as one value. Any list parsing happens inside the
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
                SqlCommand cmd = new SqlCommand("usp_rpt_Incident_Personnel_List", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@IncidentID", SqlDbType.NVarChar, 4000));
                cmd.Parameters["@IncidentID"].Value = incidents;

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                // A new table is created per call, with columns taken from the procedure's result.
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
