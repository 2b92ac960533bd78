/*
 * Counts, for each VerifyResult value, how many person traxes have that result as their newest
 * verification across a parent incident and its linked incidents.
 */
using System;
using Elledor.DataAccess.Common;
using System.Text;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class VerifyResultSummary : View
    {
        public VerifyResultSummary()
            : base("Incident", "VerifyResultSummary")
        { }

        public void Fill(Int32 incidentID)
        {
            var incidentParm = new Parameter(IncidentLinkTable.ParentIncidentIDCol, incidentID);
            AddSelectParameter(incidentParm);

            StringBuilder sb = new StringBuilder();

            // The outer query reads only VerifyResult and ROW_NUMBER from this inner query. The
            // inner joins also drop traxes that have no person or organization row.
            sb.Append(@"select VerifyResult, COUNT(*) as COUNT from (
                select p.TraxID,
                       p.IdentityCode as PersonIdentityCode,
                       p.FirstName + ' ' + p.LastName as PersonName,
                       p.OrgRank,
                       o.IdentityCode  as OrgIdentityCode,
                       o.Name as OrgName,
                       ActivityDate,
                       v.VerifyResult,
                       v.VerifyReason,
                       ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY v.activitydate desc )
                 from IncidentTraxVerifyHistory v
                  inner join IncidentTrax it on v.IncidentTraxID = it.IncidentTraxID
                  inner join TraxPerson p on it.TraxID = p.TraxID
                  inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");

            sb.Append(@"WHERE it.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(incidentParm.Clause);
            sb.Append(" UNION select ");
            sb.Append(incidentID);
            sb.Append(" as incidentID )");

            // Only each trax's latest check is grouped. If two traxes last had one result and a
            // third had another, the output is the first result with COUNT 2 and the second with
            // COUNT 1.
            sb.Append(@") x where ROW_NUMBER = 1
                group by VerifyResult");

            SelectCommandText = sb.ToString();
            Fill();
        }
    }
}
