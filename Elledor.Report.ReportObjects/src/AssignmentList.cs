/*
 * Loads the whole TraxAssignment lookup of ID and description from the Incident database into a
 * public DataTable. Fill takes a connection from a ConnectionFactory, runs the fixed query through
 * a SqlDataAdapter, and hands the connection back to the factory in a finally block.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    /// <summary>
    /// Every TraxAssignment row, sorted by description, with no filter.
    /// </summary>
    public class AssignmentList
    {
        /// <summary>
        /// Null until Fill is first called; callers read the rows straight from this field
        /// afterwards.
        /// </summary>
        public DataTable DataTable;
        string sql = @"SELECT TraxID, Description
	                             FROM TraxAssignment
	                             ORDER BY Description";

        /// <summary>
        /// Each call replaces DataTable with a new result.
        /// </summary>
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
                DataTable = new DataTable();
                da.Fill(DataTable);
            }
            catch
            {
                throw;
            }
            finally
            {
                // If the factory constructor or Open threw, connection is still null and there is
                // nothing to give back.
                if (mainFactory != null && connection != null)
                {
                    mainFactory.ReturnConnection(connection);
                }
            }
        }
    }
}
