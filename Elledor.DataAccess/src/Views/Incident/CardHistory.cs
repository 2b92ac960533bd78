/*
 * Three views over card history, each scoped to an incident plus every incident linked beneath it.
 * The incident set is a subquery of IncidentLink rows whose parent is incidentID, unioned with
 * incidentID itself, so the given incident counts even when it has no link rows. CardHistory lists
 * the raw card history rows of one trax, newest first. CardResultSummary and CardResultList first
 * keep only the newest history row of each trax through ROW_NUMBER. CardResultSummary then counts
 * those rows by result, and CardResultList lists them.
 */
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class CardHistory : View
    {
        public CardHistory()
            : base("Incident", "CardHistory")
        { }

        public void Fill(int incidentID, int traxID)
        {
            var traxIDParm = new Parameter(IncidentTraxTable.TraxIDCol,traxID);
            var incidentIDParm = new Parameter(IncidentLinkTable.ParentIncidentIDCol,incidentID);
            AddSelectParameter(traxIDParm);
            AddSelectParameter(incidentIDParm);
            var sb = new StringBuilder();
            sb.Append("SELECT c.* from IncidentTraxCardHistory c");
            sb.Append(" INNER JOIN IncidentTrax it ON c.IncidentTraxID = it.IncidentTraxID ");
            sb.Append(" WHERE ");
            sb.Append(traxIDParm.Clause);
            // The incident filter is the linked children of incidentID plus incidentID itself. The
            // UNION also collapses duplicates, and the ID is written into the SQL as an integer
            // literal, not a parameter.
            sb.Append("  AND  it.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(incidentIDParm.Clause);
            sb.Append(" UNION select ");
            sb.Append(incidentID);
            sb.Append(" as incidentID )");
            sb.Append(" Order By c.ActivityDate desc");
            SelectCommandText = sb.ToString();
            Fill();
        }
    }

    public class CardResultSummary : View
    {
        public CardResultSummary()
            : base("Incident", "CardResultSummary")
        { }

        public void Fill(int incidentID)
        {
            var incidentIDParm = new Parameter(IncidentLinkTable.ParentIncidentIDCol,incidentID);
            AddSelectParameter(incidentIDParm);
            var sb = new StringBuilder();
            // The inner query numbers each trax's history rows by ActivityDate, newest as 1,
            // partitioned by trax ID. Example: a trax whose history holds result A and later
            // result B contributes one row, under B, to the count.
            sb.Append(@"select CardResult, COUNT(*) as COUNT from (
                select c.TraxID,
                       c.Issuer,
                       c.SerialNumber,
                       c.Name,
                       c.CardType,
                       c.ExpireDate,
                       v.ActivityDate,
                       v.CardResult,
                       v.CardReason,
                       ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY v.activitydate desc )
                 from IncidentTraxCardHistory v
                  inner join IncidentTrax it on v.IncidentTraxID = it.IncidentTraxID
                  inner join TraxCard c on it.TraxID = c.TraxID ");
            sb.Append("WHERE it.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(incidentIDParm.Clause);
            sb.Append(" UNION select ");
            sb.Append(incidentID);
            sb.Append(" as incidentID )");
            // The ROW_NUMBER = 1 filter runs before grouping, so COUNT counts trax, not history
            // rows.
            sb.Append(@") x where ROW_NUMBER = 1
                group by CardResult");
            SelectCommandText = sb.ToString();
            Fill();
        }
    }
    
    public class CardResultList : View
    {
        public CardResultList()
            : base("Incident", "CardResultList")
        { }

        public void Fill(int incidentID)
        {
            var incidentIDParm = new Parameter(IncidentLinkTable.ParentIncidentIDCol,incidentID);
            AddSelectParameter(incidentIDParm);
            var sb = new StringBuilder();
            // The windowed COUNT is computed over all of a trax's history rows before the
            // ROW_NUMBER filter. Each kept newest row therefore carries that trax's total number
            // of card history entries.
            sb.Append(@"select * from (
                select c.TraxID,
                       c.Issuer,
                       c.SerialNumber,
                       c.Name,
                       c.CardType,
                       c.ExpireDate,
                       v.ActivityDate,
                       v.CardResult,
                       v.CardReason,
                       ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY v.activitydate desc ),
                       COUNT(*) OVER ( PARTITION BY it.traxid ) AS COUNT
                 from IncidentTraxCardHistory v
                  inner join IncidentTrax it on v.IncidentTraxID = it.IncidentTraxID
                  inner join TraxCard c on it.TraxID = c.traxID ");
            sb.Append("WHERE it.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(incidentIDParm.Clause);
            sb.Append(" UNION select ");
            sb.Append(incidentID);
            sb.Append(" as incidentID )");
            // Results are grouped visually by CardResult in descending order, newest activity
            // first within each result.
            sb.Append(@") x 
                WHERE ROW_NUMBER = 1  
                order by CardResult desc, ActivityDate desc");
            SelectCommandText = sb.ToString();
            Fill();
        }
    }
}
