/*
 * Loads the assets for one or more incidents by passing the incident ID string unchanged to the
 * usp_rpt_Incident_Asset_List procedure. It uses a connection from the "Incident" factory and
 * returns that connection in the finally block.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    public class IncidentAssetList
    {
        public DataTable DataTable;

        /// <summary>
        /// incidentIDs is sent as a single NVarChar(4000) value. Any splitting of a list happens
        /// inside the procedure.
        /// </summary>
        public void Fill(string incidentIDs)
        {
            ConnectionFactory mainFactory = null;
            SqlConnection connection = null;
            try
            {
                mainFactory = new ConnectionFactory("Incident");
                connection = (SqlConnection)(mainFactory.Open());
                SqlCommand cmd = new SqlCommand("usp_rpt_Incident_Asset_List", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@IncidentID", SqlDbType.NVarChar,4000));
                cmd.Parameters["@IncidentID"].Value = incidentIDs;

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                // Replaced on every call, so readers always see the latest result set.
                DataTable = new DataTable();
                da.Fill(DataTable);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Skipped when Open failed, since no connection was obtained.
                if (mainFactory != null && connection != null)
                {
                    mainFactory.ReturnConnection(connection);
                }
            }
        }
    }
}
