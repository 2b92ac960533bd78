/*
 * Retrieves the medical history of one trax across the incidents linked under a parent incident,
 * newest first, and returns the newest record or null. The indexer gives range-checked access to
 * every loaded row.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System;

    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Model.Incident;

    public class OrderedMedicalHistoryView : View
    {
        public const string VIEW_NAME = "OrderedMedicalHistoryView";

        public OrderedMedicalHistoryView()
            : base("Incident", VIEW_NAME)
        {
        }

        public IncidentTraxMedicalHistory this[int index]
        {
            get 
            {
                // An index outside the loaded rows throws ArgumentOutOfRangeException.
                if(0 <= index && index < _table.Rows.Count)
                    return new IncidentTraxMedicalHistory(this, _table.Rows[index]); 
                else
                    throw new ArgumentOutOfRangeException();
            }
        }

        public IncidentTraxMedicalHistory Fill(int parentIncidentId, int traxId)
        {
            this.Clear(true);
            
            // Both IDs are formatted straight into the text. All matching rows are loaded, not
            // only the first, so older records stay reachable through the indexer.
            this.SelectCommandText = string.Format(
                "select itmh.* " +
                "from incidentlink il " +
                "inner join incident i on il.incidentid = i.incidentid " +
                "inner join incidenttrax it on i.incidentid = it.incidentid " +
                "inner join incidenttraxmedicalhistory itmh on itmh.incidenttraxid = it.incidenttraxid " +
                "where il.parentincidentid = {0} and it.traxid = {1} " +
                "order by itmh.activitydate desc",
                parentIncidentId,
                traxId);

            this.Fill();

            // Only the newest row is returned, because of the descending activitydate order.
            return _table.Rows.Count > 0 ? this[0] : null;
        }
    }
}
