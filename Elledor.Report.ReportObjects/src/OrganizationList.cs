/*
 * Lists top-level organizations that are not obsolete, sorted by name, using a fixed inline query
 * with no parameters. It runs on a connection from the "Incident" factory, which is returned in
 * the finally block.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    public class OrganizationList
    {
        public DataTable DataTable;
        /// <summary>
        /// TraxID is aliased OrgTraxID to match the OrgTraxID column name used by the other report
        /// tables. Only rows with no parent organization are kept.
        /// </summary>
        string sql = @"SELECT DISTINCT TraxID as OrgTraxID, Name
	                             FROM TraxOrganization
                                WHERE IsObsolete = 0 AND ParentOrgTraxID IS NULL 
	                            ORDER BY Name";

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
                // Replaced on each call, with two columns: OrgTraxID and Name.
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
