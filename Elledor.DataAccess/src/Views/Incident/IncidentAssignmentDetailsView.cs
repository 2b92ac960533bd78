/*
 * Returns each tracked item whose most recent move was into one assignment, searching one incident
 * and the incidents linked beneath it. Each row gives the item's type, identity code, name, the
 * time of that move and its organization. The statement is a UNION of four SELECTs that differ
 * only in the detail table they join (TraxPerson, TraxEquipment, TraxTeam, TraxCard) and the
 * ReferenceTraxTypeID they require. The whole text, ORDER BY included, goes into SelectWhereText
 * before Fill() is called.
 */
using Elledor.DataAccess.Common;
using System;

namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentAssignmentDetailsView : View
    {
        public IncidentAssignmentDetailsView()
            : base("Incident", "AssignmentDetails")
        {
        }

        public void Fill(int IncidentID, int TraxAssignmentID)
        {
            // IncidentID and TraxAssignmentID are written into the SQL as integer text rather than
            // bound as parameters, and each appears once in every branch.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("select ta.Description, r.Description as TraxType, tp.IdentityCode, t.traxid, tp.lastname + ', ' + tp.firstname as TraxName, ");
            // IsLeader is the constant 0 in every branch, so this view never reports a leader.
            sb.Append("hv.ActivityDate, o.Name, o.IdentityCode as OrgIdentityCode, o.StateTerritoryCode, o.TypeCode, 0 as IsLeader ");
            // The derived table hv numbers each trax's history rows that carry a target
            // assignment, newest ActivityDate first, so ROW_NUMBER = 1 is that trax's latest move
            // across the incident and its linked incidents. The assignment filter is applied only
            // after this ranking. A trax moved into assignment 5 at 10:00 and into 6 at 11:00
            // therefore appears when TraxAssignmentID is 6 but not when it is 5.
            sb.Append(" from\r\n                (select it.traxid, \r\n\t                ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ),\r\n\t                h.*\r\n\t                from IncidentTraxHistory h\r\n\t                inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID \r\n\t\t                and h.ToIncidentAssignmentID is not null \r\n\t\t                and it.IncidentID in (select ");
            sb.Append(IncidentID);
            // The IN list is the incident itself plus every incident whose parentincidentid is
            // that incident. For incident 12 with children 15 and 16, the list is 12, 15 and 16.
            sb.Append("union select incidentid from incidentlink where parentincidentid = ");
            sb.Append(IncidentID);
            sb.Append(")\r\n\t\t            ) hv\r\n\t            inner join TraxPerson tp on hv.TraxID = tp.TraxID\r\n\t            inner join Trax t on tp.TraxID = t.TraxID and t.ReferenceTraxTypeID = 4\r\n\t\t\t\tinner join ReferenceTraxType r on r.ReferenceTraxTypeID = t.ReferenceTraxTypeID\r\n\t            inner join TraxOrganization o on o.TraxID = tp.OrgTraxID\r\n\t            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid \r\n\t            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid and ta.traxid = ");
            sb.Append(TraxAssignmentID);
            sb.Append(" where hv.ROW_NUMBER = 1");

            // UNION takes its column names from the first branch, so the later branches only need
            // the same eleven columns in the same order. UNION also drops rows that are exact
            // duplicates.
            sb.Append(" union select ta.Description, r.Description as TraxType, te.IdentityCode, t.traxid, te.Description as TraxName, ");
            sb.Append("hv.ActivityDate, o.Name, o.IdentityCode as OrgIdentityCode, o.StateTerritoryCode, o.TypeCode, 0 as IsLeader ");
            sb.Append(" from\r\n                (select it.traxid, \r\n\t                ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ),\r\n\t                h.*\r\n\t                from IncidentTraxHistory h\r\n\t                inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID \r\n\t\t                and h.ToIncidentAssignmentID is not null \r\n\t\t                and it.IncidentID in (select ");
            sb.Append(IncidentID);
            sb.Append("union select incidentid from incidentlink where parentincidentid = ");
            sb.Append(IncidentID);
            sb.Append(")\r\n\t\t            ) hv\r\n\t            inner join TraxEquipment te on hv.TraxID = te.TraxID\r\n\t            inner join Trax t on te.TraxID = t.TraxID and t.ReferenceTraxTypeID = 6\r\n\t\t\t\tinner join ReferenceTraxType r on r.ReferenceTraxTypeID = t.ReferenceTraxTypeID\r\n\t            inner join TraxOrganization o on o.TraxID = te.OrgTraxID\r\n\t            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid \r\n\t            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid and ta.traxid = ");
            sb.Append(TraxAssignmentID);
            sb.Append(" \r\n                where hv.ROW_NUMBER = 1");


            sb.Append(" union select ta.Description, r.Description as TraxType, tt.IdentityCode, t.traxid, tt.Name as TraxName, ");
            sb.Append("hv.ActivityDate, o.Name, o.IdentityCode as OrgIdentityCode, o.StateTerritoryCode, o.TypeCode, 0 as IsLeader  ");
            sb.Append(" from\r\n                (select it.traxid, \r\n\t                ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ),\r\n\t                h.*\r\n\t                from IncidentTraxHistory h\r\n\t                inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID \r\n\t\t                and h.ToIncidentAssignmentID is not null \r\n\t\t                and it.IncidentID in (select ");
            sb.Append(IncidentID);
            sb.Append("union select incidentid from incidentlink where parentincidentid = ");
            sb.Append(IncidentID);
            sb.Append(")\r\n\t\t            ) hv\r\n\t            inner join TraxTeam tt on hv.TraxID = tt.TraxID\r\n\t            inner join Trax t on tt.TraxID = t.TraxID and t.ReferenceTraxTypeID = 10\r\n\t\t\t\tinner join ReferenceTraxType r on r.ReferenceTraxTypeID = t.ReferenceTraxTypeID\r\n\t            inner join TraxOrganization o on o.TraxID = tt.OrgTraxID\r\n\t            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid \r\n\t            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid and ta.traxid = ");
            sb.Append(TraxAssignmentID);
            sb.Append(" \r\n                where hv.ROW_NUMBER = 1");

            // The card branch joins neither TraxOrganization nor ReferenceTraxType. The card's
            // CardType stands in for the type and its Issuer for the organization name, and the
            // remaining organization columns are empty strings.
            sb.Append(" union select ta.Description, tc.CardType as TraxType, '' as IdentityCode, t.traxID, tc.Name as TraxName, ");
            sb.Append("hv.ActivityDate, tc.Issuer as Name, '' as IdentityCode, '' as StateTerritoryCode, '' as TypeCode, 0 as IsLeader ");
            sb.Append(" from\r\n                (select it.traxid, \r\n\t                ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ),\r\n\t                h.*\r\n\t                from IncidentTraxHistory h\r\n\t                inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID \r\n\t\t                and h.ToIncidentAssignmentID is not null \r\n\t\t                and it.IncidentID in (select ");
            sb.Append(IncidentID);
            sb.Append("union select incidentid from incidentlink where parentincidentid = ");
            sb.Append(IncidentID);
            sb.Append(")\r\n\t\t            ) hv\r\n\t            inner join TraxCard tc on hv.TraxID = tc.TraxID\r\n\t            inner join Trax t on tc.TraxID = t.TraxID and t.ReferenceTraxTypeID = 14\r\n\t            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid \r\n\t            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid and ta.traxid = ");
            sb.Append(TraxAssignmentID);
            sb.Append(" where hv.ROW_NUMBER = 1");

            // Sorts the combined result of all four branches, by assignment description and then
            // by type.
            sb.Append(" order by ta.description, traxtype ");

            this.SelectWhereText = sb.ToString();
            Fill();
        }
    }
}
