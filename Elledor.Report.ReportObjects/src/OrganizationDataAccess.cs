/*
 * Does the same as the assignment loader, but for usp_rpt_Organization with an @Organizations
 * parameter. Here errors are caught and shown in a Windows Forms message box instead of being
 * thrown, so callers see no failure. Depending on where the failure happened, DataTable may then
 * still hold the previous result or a new, unfilled table.
 */
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using Elledor.DataAccess.Common;

namespace Elledor.Report.ReportObjects
{
    public class OrganizationDataAccess
    {
        public DataTable DataTable;

        public void FillOrganization(int[] keys)
        {
            // convert list to delimited string
            StringBuilder list = new StringBuilder();
            // Keys {3, 7, 12} become "3,7,12"; an empty array sends an empty string.
            for (int i = 0; i < keys.Length; ++i)
            {
                if (i > 0)
                {
                    list.Append(",");
                }
                list.Append(keys[i]);
            }

            // get data from DB
            ConnectionFactory factory = null;
            SqlConnection cn = null;
            try
            {
                factory = new ConnectionFactory("Incident");
                cn = (SqlConnection)factory.Open();
                SqlCommand command = new SqlCommand("usp_rpt_Organization", cn);
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@Organizations", list.ToString()));

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = command;
                DataTable = new DataTable();
                da.Fill(DataTable);
            }
            catch (System.Exception e)
            {
                // Showing the error here ends the call normally, so the caller must inspect
                // DataTable itself.
                MessageBox.Show(e.ToString(), "Organization Read Error");
            }
            finally
            {
                // Only a connection that Open actually returned is handed back.
                if (factory != null && cn != null)
                {
                    factory.ReturnConnection(cn);
                }
            }
        }
    }
}
