/*
 * Lists the equipment assets belonging to one organization with an inline query. The query joins
 * TraxEquipment to Trax, keeps the two listed reference type IDs, and uses DISTINCT to remove
 * duplicate rows. The organization ID string is converted to an integer parameter, and the
 * connection is returned to the factory in the finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    public class OrganizationAssetList
    {
        public DataTable DataTable;
        /// <summary>
        /// TraxID is aliased AssetID so the results use the same column name as the asset reports.
        /// </summary>
        string sql = @"select DISTINCT te.traxid AS AssetID,
		                te.Description,
		                te.IdentityCode,
		                te.Model,
		                te.MfgMake
	                  from TraxEquipment te 
	                  inner join Trax t on t.traxid = te.traxid and t.referencetraxtypeid in (6,11)
	                  where te.OrgTraxID = @OrgTraxID";

        /// <summary>
        /// organizationID must be numeric text. Null converts to 0 and other text throws
        /// FormatException before the query runs.
        /// </summary>
        public void Fill(string organizationID)
        {
            ConnectionFactory mainFactory = null;
            SqlConnection connection = null;
            try
            {
                mainFactory = new ConnectionFactory("Incident");
                connection = (SqlConnection)(mainFactory.Open());
                SqlCommand cmd = new SqlCommand(sql, connection);
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Add(new SqlParameter("@OrgTraxID", SqlDbType.Int, 4));
                cmd.Parameters["@OrgTraxID"].Value = Convert.ToInt32(organizationID);
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                DataTable = new DataTable();
                // Replaced on each call with the query's rows.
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
                    // The connection is returned only when Open succeeded.
                    mainFactory.ReturnConnection(connection);
                }
            }
        }
    }
}
