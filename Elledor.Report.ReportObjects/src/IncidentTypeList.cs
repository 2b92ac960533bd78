using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.Report.ReportObjects
{
    /// <summary>
    /// Fixed list of incident filters for the report selector; the IDs match the InProgress switch
    /// in IncidentInProgress.Fill (0, 1, 2), so changing one means changing the other.
    /// </summary>
    public class IncidentTypeList
    {
        public DataTable DataTable;

        public void Fill()
        {
            #region Create DataTable Structure

            // A fresh table on every call, so calling Fill twice never doubles the three rows.
            DataTable = new DataTable();
            DataTable.Columns.Add(new DataColumn("ID", typeof(int)));
            DataTable.Columns.Add(new DataColumn("Description", typeof(string)));

            #endregion

            #region Prepare Data

            // 1. create a new row
            DataRow row0 = DataTable.NewRow();

            // 2. add the row to the table
            DataTable.Rows.Add(row0);

            // 3. Populate the row with data
            row0["ID"] = 2;
            row0["Description"] = "All Incidents";

            // 4. Repeat until we've created all the rows and populated them with data
            row0 = DataTable.NewRow();
            DataTable.Rows.Add(row0);
            // Rows are added before they are filled; the order here is the order shown to the
            // user.
            row0["ID"] = 1;
            row0["Description"] = "Open Incidents";

            row0 = DataTable.NewRow();
            DataTable.Rows.Add(row0);
            row0["ID"] = 0;
            row0["Description"] = "Closed Incidents";
            #endregion
        }
    }
}
