/*
 * Reads the movement history of everyone on one incident, oldest first, with each person's name
 * fields and any encrypted PII. Fill(int) first fills the base DataTable, then walks those rows in
 * timestamp order and copies into filterDataTable only the first row seen for each IncidentTraxID,
 * which is therefore that trax's earliest movement.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// Gets the movement history of the persons on the given incident, with their names
    /// and PII data; filterDataTable keeps the first row of each IncidentTraxID.
    /// </summary>
    public class PersonnelLog : View
    {
        /// <summary>
        /// Stays null until Fill(int) runs; after that it has DataTable's columns.
        /// </summary>
        public DataTable filterDataTable;

        public PersonnelLog() : base("Incident", "PersonnelLog")
        {}

        public void Fill(int incidentID)
        {
            StringBuilder selectString = new StringBuilder();
            // The left outer join keeps persons with no TraxPII row; their EncryptedData is null.
            selectString.Append(@"
                select h.ActivityDate as Timestamp, 
                       p.LastName,
                       p.NameSuffix,
                       p.FirstName,
                       p.MiddleName,
                       pii.EncryptedData,
                       h.IncidentTraxID
                  from IncidentTraxHistory h
			     inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID
			     inner join TraxPerson p on it.TraxID = p.TraxID
			      left outer join TraxPII pii on it.TraxID = pii.TraxID");
            selectString.Append(" where it.incidentID = ");
            selectString.Append(incidentID);
            selectString.Append(" and h.TypeCode = 'Movement'");
            selectString.Append(" order by Timestamp asc");
            SelectCommandText = selectString.ToString();
            Fill();

            // Clone copies the schema but no rows, so the lookups below start from an empty table.
            filterDataTable = DataTable.Clone();

            foreach (DataRow dr in DataTable.Rows)
            {
                int incidentTraxID = (int)dr["IncidentTraxID"];
                String query = "IncidentTraxID = " + incidentTraxID;
                // Example: rows for IncidentTraxID 7 at 09:00 and 10:00; the 09:00 row is imported
                // first, and the 10:00 lookup then finds it and is skipped.
                DataRow[] results = filterDataTable.Select(query);
                if (results.Length == 0)
                {
                    filterDataTable.ImportRow(dr);
                }
            }
        }
    }
}
