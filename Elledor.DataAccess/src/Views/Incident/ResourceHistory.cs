/*
 * Builds the resource history of a trax within an incident tree, and the latest history row of a
 * trax among linked incidents. ResourceHistory unions two sources, each with device name and
 * target assignment, and orders all rows by ActivityDate ascending. One source is history rows
 * reached through IncidentTraxHistoryLink; the other is the trax's own history rows.
 * GetLatestHistoryView uses ROW_NUMBER to keep the newest history row of the trax.
 */
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class ResourceHistory : View
    {
        public ResourceHistory()
            : base("Incident", "ResourceHistory")
        { }

        public void Fill(int incidentID, int traxID)
        {
            // traxID and incidentID are each bound twice under distinct names (@TRAX_ID1 to
            // @INCIDENT_ID4), one pair per union branch. Both pairs carry the same values.
            var trxIDParm = new Parameter(IncidentTraxTable.TraxIDCol, traxID, Parameter.Operator.EQ, "@TRAX_ID1", "it");
            var incidentIDParm = new Parameter(IncidentLinkTable.ParentIncidentIDCol, incidentID, Parameter.Operator.EQ, "@INCIDENT_ID2", "il");
            var trxIDParm2 = new Parameter(IncidentTraxTable.TraxIDCol, traxID, Parameter.Operator.EQ, "@TRAX_ID3", "it");
            var incidentIDParm2 = new Parameter(IncidentLinkTable.ParentIncidentIDCol, incidentID, Parameter.Operator.EQ, "@INCIDENT_ID4", "il");
            AddSelectParameter(trxIDParm);
            AddSelectParameter(incidentIDParm);
            AddSelectParameter(trxIDParm2);
            AddSelectParameter(incidentIDParm2);

            var sb = new StringBuilder();
            sb.Append("SELECT * FROM (");
            sb.Append("SELECT h.ActivityDate, h.IsMachineRead, id.DeviceName, tta.Description as Assignment, h.TypeCode ");
            sb.Append("FROM IncidentTraxHistory h ");
            // This branch reaches IncidentTrax through the link table, not through
            // h.IncidentTraxID. It therefore finds history rows recorded on another IncidentTrax
            // but linked to this one.
            sb.Append("INNER JOIN IncidentTraxHistoryLink l ON h.IncidentTraxHistoryID = l.IncidentTraxHistoryID ");
            sb.Append("INNER JOIN IncidentTrax it ON l.IncidentTraxID = it.IncidentTraxID ");
            // The inner join on IncidentDevice drops history rows with no device in both branches.
            sb.Append("INNER JOIN IncidentDevice id ON h.IncidentDeviceID = id.IncidentDeviceID ");
            sb.Append("LEFT OUTER JOIN IncidentAssignment fia on fia.IncidentAssignmentID = h.FromIncidentAssignmentID ");
            sb.Append("LEFT OUTER JOIN IncidentAssignment tia on tia.IncidentAssignmentID = h.ToIncidentAssignmentID ");
            sb.Append("LEFT OUTER JOIN TraxAssignment fta on fta.TraxID = fia.AssignmentTraxID ");
            // Assignment comes from the to-assignment chain; left joins keep rows without one,
            // leaving Assignment null.
            sb.Append("LEFT OUTER JOIN TraxAssignment tta on tta.TraxID = tia.AssignmentTraxID ");
            sb.Append("WHERE ");
            sb.Append(trxIDParm.Clause);
            // This branch's incident set is only the children of incidentID in IncidentLink,
            // without incidentID itself, unlike the second branch.
            sb.Append("  AND  it.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(incidentIDParm.Clause);
            sb.Append(") ");

            // UNION removes rows identical in all five columns, such as a history row found by
            // both branches.
            sb.Append("UNION ");

            sb.Append("SELECT h.ActivityDate, h.IsMachineRead, id.DeviceName, tta.Description as Assignment, h.TypeCode ");
            sb.Append("FROM IncidentTraxHistory h ");
            sb.Append("INNER JOIN IncidentTrax it on it.IncidentTraxID = h.IncidentTraxID ");
            sb.Append("INNER JOIN IncidentDevice id ON h.IncidentDeviceID = id.IncidentDeviceID ");
            sb.Append("LEFT OUTER JOIN IncidentAssignment fia on fia.IncidentAssignmentID = h.FromIncidentAssignmentID ");
            sb.Append("LEFT OUTER JOIN IncidentAssignment tia on tia.IncidentAssignmentID = h.ToIncidentAssignmentID ");
            sb.Append("LEFT OUTER JOIN TraxAssignment fta on fta.TraxID = fia.AssignmentTraxID ");
            sb.Append("LEFT OUTER JOIN TraxAssignment tta on tta.TraxID = tia.AssignmentTraxID  ");
            sb.Append("WHERE ");
            sb.Append(trxIDParm2.Clause);
            sb.Append("  AND  it.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(incidentIDParm2.Clause);
            sb.Append(" UNION select ");
            sb.Append(incidentID);
            // The outer SELECT * wraps the union so a single ORDER BY sorts the combined rows,
            // oldest first.
            sb.Append(" as incidentID ) ) result ");
            sb.Append("ORDER BY ActivityDate");

            SelectCommandText = sb.ToString();
            Fill();
        }
    }
    
    public class GetLatestHistoryView : View
    {
        public GetLatestHistoryView()
            : base("Incident", "IncidentTraxHistory")
        { }

        public void Fill(int traxID)
        {
            // traxID is formatted in as an integer. The inner join with IncidentLink keeps only
            // history whose incident appears as a child in a link, so history in an unlinked
            // incident is ignored. ROW_NUMBER partitioned by trax and ordered newest first leaves
            // at most one row. The explicit column list leaves out the ROW_NUMBER helper column.
            SelectCommandText =
                string.Format(@"
                SELECT [IncidentTraxHistoryID]
                      ,[TypeCode]
                      ,[ActivityDate]
                      ,[IncidentTraxID]
                      ,[FromIncidentAssignmentID]
                      ,[ToIncidentAssignmentID]
                      ,[IncidentDeviceID]
                      ,[LocationID]
                      ,[AssignedLocationID]
                      ,[IsMachineRead]
                      ,[IsLeader]
                      ,[AssignmentRole]
                      ,[SeatPosition]
                      ,[RowID]
                      ,[RowCreated]
                      ,[RowVersion]
                      ,[RowStatus]
                from (
                select h.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ) 
                from IncidentTraxHistory h
                inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID 
                  and it.TraxID = {0}
                inner join IncidentLink il on it.incidentid = il.incidentid 
                ) x where ROW_NUMBER = 1", traxID);

            Fill();
        }
    }
}
