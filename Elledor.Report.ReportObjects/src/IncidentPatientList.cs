/*
 * Loads the patients for a single incident through the usp_rpt_Incident_Patient_List procedure.
 * The ID string is converted to an integer parameter, the procedure runs on a connection from the
 * "Incident" factory, and the connection is returned in the finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    public class IncidentPatientList
    {
        public DataTable DataTable;

        /// <summary>
        /// incidentID must be numeric text. Convert.ToInt32 turns null into 0 and throws
        /// FormatException on other text, before any command runs.
        /// </summary>
        public void Fill(string incidentID)
        {
            ConnectionFactory mainFactory = null;
            SqlConnection connection = null;
            try
            {
                mainFactory = new ConnectionFactory("Incident");
                connection = (SqlConnection)(mainFactory.Open());
                SqlCommand cmd = new SqlCommand("usp_rpt_Incident_Patient_List", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@IncidentID", SqlDbType.Int, 4));
                cmd.Parameters["@IncidentID"].Value = Convert.ToInt32(incidentID);

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                // Replaced on each call with the procedure's result set.
                DataTable = new DataTable();
                da.Fill(DataTable);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Skipped if Open failed, since no connection was obtained.
                if (mainFactory != null && connection != null)
                {
                    mainFactory.ReturnConnection(connection);
                }
            }
        }
    }
}
