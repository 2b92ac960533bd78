/*
 * Views over incident trax movement history. GetResourceHistoryView gathers assignment
 * descriptions with activity dates from two sources. The first is the trax's own history rows of
 * type "Movement" or "Command Movement". The second is history rows tied to the trax through
 * IncidentTraxHistoryLink, whose description gets " Company Movement " appended. Rows come out as
 * ViewMember wrappers through the indexer or enumerator. GetPatientIncidentHistoryView lists full
 * history with from/to assignments and locations across an incident and its linked incidents.
 * GetVictimIncidentHistoryView lists the assignment descriptions one trax reached in one incident.
 */
using System;
using System.Collections.Generic;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class GetResourceHistoryView : View, IEnumerable<GetResourceHistoryView.ViewMember>
    {
        public GetResourceHistoryView()
            : base("Incident", "IncidentTraxHistory")
        {
            // Columns are declared with types before any fill, and ActivityDate is set to
            // DataSetDateTime.Utc so its values are held as UTC.
            DataTable.Columns.Add(C_DESCRIPTION, typeof(string));
            DataTable.Columns.Add(C_ACTIVITYDATE, typeof(DateTime));
            DataTable.Columns[C_ACTIVITYDATE].DateTimeMode = System.Data.DataSetDateTime.Utc;
        }

        public const string C_DESCRIPTION = "Description";
        public const string C_ACTIVITYDATE = "ActivityDate";

        /// <summary>
        /// Returns the view itself, so a caller can enumerate the results directly from the Fill
        /// call.
        /// </summary>
        public IEnumerable<GetResourceHistoryView.ViewMember> Fill(int incidentTraxID)
        {
            // Each parameter gets an explicit distinct name, because traxID is bound once per
            // union branch and the two type codes are bound separately. The names
            // @IncidentTraxID0/1 and @TypeCode0/1 keep them from colliding.
            var historyIncidentIDParam = new Parameter(IncidentTraxHistoryTable.IncidentTraxIDCol, incidentTraxID, Parameter.Operator.EQ, "@IncidentTraxID0", "ith0");
            var historyLinkInicdentIDParam = new Parameter(IncidentTraxHistoryLinkTable.IncidentTraxIDCol, incidentTraxID, Parameter.Operator.EQ, "@IncidentTraxID1", "ithl");
            var movementTypeCodeParam = new Parameter(IncidentTraxHistoryTable.TypeCodeCol, "Movement", Parameter.Operator.EQ, "@TypeCode0", "ith0");
            var commandMovementTypeCodeParam = new Parameter(IncidentTraxHistoryTable.TypeCodeCol, "Command Movement", Parameter.Operator.EQ, "@TypeCode1", "ith0");

            AddSelectParameter(historyIncidentIDParam);
            AddSelectParameter(historyLinkInicdentIDParam);
            AddSelectParameter(movementTypeCodeParam);
            AddSelectParameter(commandMovementTypeCodeParam);

            // In the first branch the two type clauses are ORed inside parentheses so the OR stays
            // ANDed with the trax filter. The second branch takes every linked history row with no
            // type filter. UNION drops duplicate description/date pairs, and the ORDER BY applies
            // to the combined rows, newest first.
            SelectCommandText = @"select 
    ta0.Description as Description,
    ith0.ActivityDate as ActivityDate
from
    (TraxAssignment ta0
    inner join IncidentAssignment ia0 on ta0.TraxID = ia0.AssignmentTraxID)
    inner join IncidentTraxHistory ith0 on ia0.IncidentAssignmentID = ith0.ToIncidentAssignmentID
where
    " + historyIncidentIDParam.Clause + @"
    and (" + movementTypeCodeParam.Clause + " or " + commandMovementTypeCodeParam.Clause + @")
union
select
    ta1.Description + ' Company Movement ' as Description,
    ith1.ActivityDate as ActivityDate 
from
    TraxAssignment ta1
    inner join IncidentAssignment ia1 on ta1.TraxID = ia1.AssignmentTraxID 
    inner join IncidentTraxHistory ith1 on ia1.IncidentAssignmentID = ith1.ToIncidentAssignmentID
    inner join IncidentTraxHistoryLink ithl on ith1.IncidentTraxHistoryID = ithl.IncidentTraxHistoryID 
where
    " + historyLinkInicdentIDParam.Clause + @"
order by ActivityDate desc ";
            Fill();
            return this;
        }

        public GetResourceHistoryView.ViewMember this[int index]
        {
            // A new ViewMember wraps the row on each access; wrappers are not cached.
            get { return new ViewMember(this, DataTable.Rows[index]); }
        }

        /// <summary>
        /// The iterator is lazy, so rows are wrapped one at a time as the caller iterates.
        /// </summary>
        IEnumerator<ViewMember> IEnumerable<ViewMember>.GetEnumerator()
        {
            foreach (System.Data.DataRow row in DataTable.Rows)
                yield return new ViewMember(this, row);
        }

        public sealed class ViewMember : Row
        {
            internal ViewMember(GetResourceHistoryView view, System.Data.DataRow row)
                : base(view, row)
            { }

            public System.DateTime ActivityDate
            {
                get { return GetField<System.DateTime>(C_ACTIVITYDATE, System.DateTime.MinValue); }
            }

            public string Description
            {
                get { return GetField<string>(C_DESCRIPTION, string.Empty); }
            }
        }
    }

    public class GetPatientIncidentHistoryView : View
    {
        public GetPatientIncidentHistoryView()
            : base("Incident", "IncidentTraxHistory")
        { }

        public void Fill(int traxID, int incidentID)
        {
            // incidentParm is named @IncidentID2 explicitly because the UNION branch below writes
            // that name literally into the SQL. Renaming one means renaming the other.
            var linkParm = new Parameter(IncidentLinkTable.ParentIncidentIDCol, incidentID, Parameter.Operator.EQ, "il");
            var trxParm = new Parameter(IncidentTraxTable.TraxIDCol, traxID, Parameter.Operator.EQ, "it");
            var incidentParm = new Parameter(IncidentTable.IncidentIDCol, incidentID, "@IncidentID2");
            AddSelectParameter(linkParm);
            AddSelectParameter(trxParm);
            AddSelectParameter(incidentParm);

            var sb = new System.Text.StringBuilder();
            sb.Append("SELECT h.IncidentTraxHistoryID, h.TypeCode, ");
            sb.Append("h.ActivityDate, ");
            sb.Append("h.IncidentTraxID,  fl.Name AS Origin, tl.Name AS Destination, ");
            sb.Append("fta.Description  AS FromAssignment,  tta.Description AS ToAssignment ");
            sb.Append("FROM IncidentTraxHistory h ");
            sb.Append("INNER JOIN IncidentTrax it on h.incidenttraxid = it.incidenttraxid ");
            // Left outer joins keep history rows that lack a from/to assignment or a location;
            // those columns come back null.
            sb.Append("left outer join incidentassignment fia on h.fromincidentassignmentid = fia.incidentassignmentid ");
            sb.Append("left outer join traxassignment fta on fia.assignmenttraxid = fta.traxid ");
            sb.Append("left outer join incidentassignment tia on h.toincidentassignmentid = tia.incidentassignmentid ");
            sb.Append("left outer join traxassignment tta on tia.assignmenttraxid = tta.traxid ");
            sb.Append("left outer join location tl on h.assignedlocationid = tl.locationid ");
            sb.Append("left outer join location fl on h.locationid = fl.locationid ");
            sb.Append("WHERE ");
            sb.Append(trxParm.Clause);
            sb.Append(" AND ");
            sb.Append(" it.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(linkParm.Clause);
            // The incident set is the linked children of incidentID plus incidentID itself via the
            // bound parameter; ordered newest first.
            sb.Append(" UNION select @IncidentID2 as IncidentID) ");
            sb.Append(" ORDER BY h.ActivityDate DESC ");

            SelectCommandText = sb.ToString();
            Fill();
        }
    }

    public class GetVictimIncidentHistoryView : View
    {
        public GetVictimIncidentHistoryView()
            : base("Incident", "IncidentTraxHistory")
        { }

        public void Fill(int traxID, int incidentID)
        {
            // Both filters use the it alias. The inner joins drop history rows with no
            // ToIncidentAssignment, so only rows that reached an assignment are listed.
            var trxParm = new Parameter(IncidentTraxTable.TraxIDCol, traxID, Parameter.Operator.EQ, "it");
            var incidentParm = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "it");
            AddSelectParameter(trxParm);
            AddSelectParameter(incidentParm);

            var sb = new System.Text.StringBuilder();
            sb.Append("Select it.traxid, it.incidentid,ta.Description from IncidentTraxHistory ith ");
            sb.Append("Inner Join IncidentTrax it on ith.IncidentTraxID = it.IncidentTraxID ");
            sb.Append("Inner Join IncidentAssignment ia on ith.ToIncidentAssignmentId = ia.IncidentAssignmentID ");
            sb.Append("Inner Join TraxAssignment ta on ia.AssignmentTraxID = ta.TraxId ");
            sb.Append(" WHERE ");
            sb.Append(trxParm.Clause);
            sb.Append(" AND ");
            sb.Append(incidentParm.Clause);

            SelectCommandText = sb.ToString();
            Fill();
        }
    }
}
