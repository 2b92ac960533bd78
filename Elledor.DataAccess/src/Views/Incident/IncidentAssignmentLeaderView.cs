/*
 * Returns the people whose latest leadership history entry placed them in one assignment,
 * searching an incident and its linked incidents. Each row carries the IsLeader value recorded on
 * that entry.
 */
using Elledor.DataAccess.Common;
using System;

namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentAssignmentLeaderView : View
    {
        public IncidentAssignmentLeaderView()
            : base("Incident", "AssignmentLeader")
        {
        }

        public void Fill(int IncidentID, int TraxAssignmentID)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("select ta.Description, r.Description as TraxType, tp.IdentityCode, t.traxid, tp.lastname + ', ' + tp.firstname as TraxName, ");
            sb.Append("hv.ActivityDate, o.Name, o.IdentityCode as OrgIdentityCode, o.StateTerritoryCode, o.TypeCode, hv.IsLeader ");
            // The TypeCode = 'Leadership' test sits inside the ranked subquery, so ROW_NUMBER = 1
            // is each trax's newest leadership entry rather than its newest move of any kind. As a
            // result, a later non-leadership move does not hide an earlier leadership entry.
            sb.Append(" from\r\n                (select it.traxid, \r\n\t                ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ),\r\n\t                h.*\r\n\t                from IncidentTraxHistory h\r\n\t                inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID \r\n\t\t                and h.ToIncidentAssignmentID is not null and h.TypeCode = 'Leadership'\r\n\t\t                and it.IncidentID in (select ");
            sb.Append(IncidentID);
            sb.Append("union select incidentid from incidentlink where parentincidentid = ");
            sb.Append(IncidentID);
            // Only TraxPerson rows with ReferenceTraxTypeID 4 are joined, so equipment, teams and
            // cards never appear here, unlike in IncidentAssignmentDetailsView.
            sb.Append(")\r\n\t\t            ) hv\r\n\t            inner join TraxPerson tp on hv.TraxID = tp.TraxID\r\n\t            inner join Trax t on tp.TraxID = t.TraxID and t.ReferenceTraxTypeID = 4\r\n\t\t\t\tinner join ReferenceTraxType r on r.ReferenceTraxTypeID = t.ReferenceTraxTypeID\r\n\t            inner join TraxOrganization o on o.TraxID = tp.OrgTraxID\r\n\t            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid \r\n\t            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid and ta.traxid = ");
            sb.Append(TraxAssignmentID);
            sb.Append(" where hv.ROW_NUMBER = 1");

            this.SelectWhereText = sb.ToString();
            Fill();
        }
    }
}
