/*
 * Returns, for one trax in one incident, the highest IncidentTraxHistoryID of each matching
 * IncidentTrax record. Both filters use the it alias on the joined IncidentTrax table. Grouping
 * gives one row per IncidentTraxID, and no match leaves the table empty.
 */
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class GetMaxIncidentTraxHistoryID : View
    {
        public GetMaxIncidentTraxHistoryID()
            : base("Incident", "IncidentTraxHistory")
        { }

        public void Fill(int incidentID, int traxID)
        {
            var incidentIDParm = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "it");
            var traxIDParm = new Parameter(IncidentTraxTable.TraxIDCol, traxID, Parameter.Operator.EQ, "it");
            AddSelectParameter(incidentIDParm);
            AddSelectParameter(traxIDParm);

            var sb = new StringBuilder();
            sb.Append("SELECT h.IncidentTraxID, MAX(h.IncidentTraxHistoryID) AS IncidentTraxHistoryID ");
            sb.Append("FROM IncidentTraxHistory h ");
            sb.Append("INNER JOIN IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID ");
            sb.Append("WHERE ");
            sb.Append(incidentIDParm.Clause);
            sb.Append(" AND ");
            sb.Append(traxIDParm.Clause);
            // Required because the select mixes the plain IncidentTraxID column with MAX; without
            // grouping the query is invalid.
            sb.Append(" group by h.IncidentTraxID");
            SelectCommandText = sb.ToString();
            Fill();
        }
    }
}
