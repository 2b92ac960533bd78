/*
 * Loads the log type choices, each a Code and a Description renamed LogType, from the Reference
 * table of the Incident database into a public DataTable. Fill takes a connection from a
 * ConnectionFactory, runs the fixed query with a SqlDataAdapter, and returns the connection to the
 * factory in a finally block.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    /// <summary>
    /// Reference rows in category 25, sorted by description; Code is the value passed as a log type
    /// to CommandLog.
    /// </summary>
    public class LogTypeList
    {
        public DataTable DataTable;
        string sql = @"SELECT Code, Description as 'LogType'
	                             FROM Reference
	                            WHERE referencecategoryid = 25
	                            ORDER BY Description";


        public void Fill()
        {
            ConnectionFactory mainFactory = null;
            SqlConnection connection = null;
            try
            {
                mainFactory = new ConnectionFactory("Incident");
                connection = (SqlConnection)(mainFactory.Open());
                SqlCommand cmd = new SqlCommand(sql, connection);
                cmd.CommandType = CommandType.Text;
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                // A new table is made on each call, so anyone still holding the old reference
                // keeps the old rows.
                DataTable = new DataTable();
                da.Fill(DataTable);
            }
            catch
            {
                throw;
            }
            finally
            {
                // When Open fails, connection stays null, so nothing is returned in that case.
                if (mainFactory != null && connection != null)
                {
                    mainFactory.ReturnConnection(connection);
                }
            }
        }
    }
}
