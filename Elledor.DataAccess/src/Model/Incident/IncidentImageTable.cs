/*
 * Adds IncidentImage helpers that load rows by IncidentTraxID and then insert or replace the image
 * held for one incident, writing the change with a single Update.
 */
namespace Elledor.DataAccess.Model.Incident
{
    using System.Data;
    using Elledor.DataAccess.Common;

    public partial class IncidentImageTable
    {
        // The names of the columns
        public enum ColumnName
        {
            IncidentImageID,
            Image,
            IncidentTraxID,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus
        }

        /// <summary>
        /// The in-memory table is cleared and refilled first, so only the first matching row is
        /// changed; if none matches, a new row carrying the trax ID is created.
        /// </summary>
        public IncidentImage AddUpdateIncidentImage(int incidentTraxID, byte[] image)
        {
            DataTable.Clear();
            FillByIncidentTraxID(incidentTraxID);
            IncidentImage row = null;
            if (Rows.Count > 0)
                row = new IncidentImage(this, DataTable.Rows[0]);
            else
            {
                row = AddNewRow();
                row.IncidentTraxID = incidentTraxID;
            }
            row.Image = image;
            this.Update();
            return row;
        }

        public void FillByIncidentTraxID(int incidentTraxID)
        {
            ClearSelectParameters();
            Parameter p = new Parameter(IncidentTraxIDCol, incidentTraxID);
            AddSelectParameter(p);
            // Fill() with WHERE clause
            this.SelectWhereText = " WHERE " + p.Clause;
            this.Fill();
        }
    }
}
