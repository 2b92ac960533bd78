/*
 * Loads the command log rows for one incident, filtered by a set of log types, through the
 * usp_rpt_Command_Log procedure. The log types are joined into a comma-separated string before the
 * procedure runs on a connection from the "Incident" factory. The connection is returned in the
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
    public class CommandLog
    {
        /// <summary>
        /// Null until Fill runs. Each call replaces it with a new table whose columns come from the
        /// procedure's result.
        /// </summary>
        public DataTable DataTable;

        /// <summary>
        /// logTypes must be non-null. An empty array sends an empty string, and {"A","B"} sends
        /// "A,B".
        /// </summary>
        public void Fill(string incidentID, string[] logTypes)
        {
            ConnectionFactory mainFactory = null;
            SqlConnection connection = null;
            try
            {
                StringBuilder sbTypes = new StringBuilder();
                for (int i = 0; i < logTypes.Length; i++)
                {
                    if (i > 0)
                    {
                        sbTypes.Append(",");
                    }
                    sbTypes.Append(logTypes[i]);
                }

                mainFactory = new ConnectionFactory("Incident");
                connection = (SqlConnection)(mainFactory.Open());
                SqlCommand cmd = new SqlCommand("usp_rpt_Command_Log");
                cmd.Connection = connection;
                cmd.CommandType = CommandType.StoredProcedure;
                // These parameters take their SQL type from the string values, since no SqlDbType
                // is given.
                cmd.Parameters.Add(new SqlParameter("@IncidentID", incidentID));
                cmd.Parameters.Add(new SqlParameter("@LogTypes", sbTypes.ToString()));

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                DataTable = new DataTable();
                da.Fill(DataTable);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The connection is returned only when Open succeeded, so a failed Open leaves
                // nothing to return.
                if (mainFactory != null && connection != null)
                {
                    mainFactory.ReturnConnection(connection);
                }
            }
        }
    }
}
