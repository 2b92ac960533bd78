/*
 * Loads every assignment move for an incident and its linked incidents, newest first within each
 * TraxID. It then trims the result in memory to one row per TraxID, which is the latest assignment
 * description for each tracked item.
 */
using Elledor.DataAccess.Common;
using System.Data;

namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentAssignmentLatest : View
    {
        public IncidentAssignmentLatest()
            : base("Incident", "IncidentAssignmentLatest")
        {
        }

        public void Fill(int incidentID)
        {
            this.SelectCommandText = string.Format("select IncidentTrax.TraxID, TraxAssignment.Description from incidenttraxhistory\r\n                inner join incidenttrax on incidenttrax.IncidentTraxID = IncidentTraxHistory.IncidentTraxID\r\n                inner join IncidentAssignment on IncidentTraxHistory.ToIncidentAssignmentID = IncidentAssignment.IncidentAssignmentID\r\n                inner join TraxAssignment on IncidentAssignment.AssignmentTraxID = TraxAssignment.TraxID\r\n                where IncidentTrax.IncidentID in (select {0} union select incidentid from incidentlink where parentincidentid = {0})\r\n                order by incidenttrax.TraxID, ActivityDate desc", incidentID);
            Fill();

            // Clone copies only the schema, and keying the copy on column 0 (TraxID) lets
            // Rows.Find check whether a TraxID is already kept. The query sorts ActivityDate
            // descending within each TraxID, so the first row seen wins: if trax 7 has rows at
            // 11:00 and then 10:00, the 11:00 row is kept.
            System.Data.DataTable latest = DataTable.Clone();
            latest.PrimaryKey = new System.Data.DataColumn[] { latest.Columns[0] };
            foreach (DataRow row in DataTable.Rows)
            {
                if (latest.Rows.Find(row[0]) == null)
                {
                    latest.ImportRow(row);
                }
            }
            // The loaded table is emptied and refilled with the kept rows, so callers see the
            // trimmed set through DataTable.
            DataTable.Clear();
            foreach(DataRow row in latest.Rows )
                DataTable.ImportRow(row);
        }
    }
}
