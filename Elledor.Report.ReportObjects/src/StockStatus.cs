/*
 * Fetches stock status details for one organization and a set of assets by calling the
 * usp_rpt_Stock_Status_Details stored procedure and loading its result unchanged into the public
 * DataTable.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.Report.ReportObjects
{
    public class StockStatus
    {
        public DataTable DataTable;

        public void Fill(string orgTraxID, string[] assetList)
        {
            ConnectionFactory conFac = null;
            SqlConnection conn = null;

            try
            {
                // Asset IDs are sent as one comma-separated string, such as "3,8,12".
                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < assetList.Length; i++)
                {
                    if (i > 0) { sb.Append(","); }
                    sb.Append(assetList[i]);
                }

                conFac = new ConnectionFactory("Incident");
                conn = (SqlConnection) conFac.Open();

                SqlCommand sqlCommand = new SqlCommand("usp_rpt_Stock_Status_Details");
                sqlCommand.Connection = conn;
                sqlCommand.CommandType = CommandType.StoredProcedure;
                // Convert.ToInt32 throws FormatException for a non-numeric orgTraxID and turns
                // null into 0, and both parameter types are inferred from their values.
                sqlCommand.Parameters.Add(new SqlParameter("@OrgTraxID", Convert.ToInt32(orgTraxID)));
                sqlCommand.Parameters.Add(new SqlParameter("@Assets", sb.ToString()));

                SqlDataAdapter sqlDa = new SqlDataAdapter();
                sqlDa.SelectCommand = sqlCommand;

                DataTable = new DataTable();
                sqlDa.Fill(DataTable);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Returns the connection to the factory only if it was opened.
                if (conFac != null && conn != null)
                {
                    conFac.ReturnConnection(conn);
                }
            }
        }
    }
}
