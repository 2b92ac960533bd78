/*
 * Loads log entries for a set of incident IDs with each incident's device name, ordered by
 * RowVersion ascending. DataUtility.ItemsToSQLInString writes the ID list into the SQL after
 * "where l.IncidentID". The inner join drops logs of incidents with no device row and repeats an
 * entry once per device of its incident.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System.Collections.Generic;
    using System.Text;
    using Elledor.DataAccess.Common;

    public class IncidentLogView : View
    {
        public IncidentLogView()
            : base("Incident", "IncidentLogView")
        { }

        public void Fill(IEnumerable<int> incidentIds)
        {
            var sb = new StringBuilder();
            sb.Append(@"select l.IncidentLogID, l.Entry, l.TypeCode, l.IncidentID, l.RowVersion, d.DeviceName
              from IncidentLog l
              inner join IncidentDevice d on l.IncidentID = d.IncidentID
              where l.IncidentID ");
            DataUtility.ItemsToSQLInString(incidentIds, sb, false);

            sb.Append(" order by l.RowVersion asc");

            SelectCommandText = sb.ToString();

            Fill();
        }
    }
}
