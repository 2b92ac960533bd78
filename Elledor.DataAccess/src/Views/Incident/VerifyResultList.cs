/*
 * Lists the newest verification of each person trax across a parent incident and the incidents
 * linked under it. Each row carries person and organization details and a per-trax count of
 * checks. Rows are ordered by VerifyResult, then newest first.
 */
using System;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System.Text;

namespace Elledor.DataAccess.Views.Incident
{
    public class VerifyResultList : View
    {
        public VerifyResultList()
            : base("Incident", "VerifyResultList")
        { }

        public void Fill(Int32 incidentID)
        {
            var incidentParm = new Parameter(IncidentLinkTable.ParentIncidentIDCol, incidentID);
            AddSelectParameter(incidentParm);

            StringBuilder sb = new StringBuilder();

            // ROW_NUMBER numbers each trax's checks newest first, and COUNT(*) OVER totals them.
            // Both work within the incident filter added below.
            sb.Append(@"select * from (
                select p.TraxID,
                       p.IdentityCode as PersonIdentityCode,
                       p.FirstName + ' ' + p.LastName as PersonName,
                       p.OrgRank,
                       o.IdentityCode  as OrgIdentityCode,
                       o.Name as OrgName,
                       v.ActivityDate,
                       v.VerifyResult,
                       v.VerifyReason,
                       ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY v.activitydate desc ),
                       COUNT(*) OVER ( PARTITION BY it.traxid ) AS COUNT
                 from IncidentTraxVerifyHistory v
                  inner join IncidentTrax it on v.IncidentTraxID = it.IncidentTraxID
                  inner join TraxPerson p on it.TraxID = p.TraxID
                  inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");

            sb.Append(@"WHERE it.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(incidentParm.Clause);
            // The incident ID is appended as a literal so the incident itself is included
            // alongside its linked incidents.
            sb.Append(" UNION select ");
            sb.Append(incidentID);
            sb.Append(" as incidentID )");

            // Keeping only ROW_NUMBER = 1 leaves one row per trax. For example, a trax with three
            // checks yields its latest check with COUNT 3.
            sb.Append(@") x 
                WHERE ROW_NUMBER = 1  
                order by VerifyResult desc, ActivityDate desc");

            SelectCommandText = sb.ToString();
            Fill();
        }
    }
}
