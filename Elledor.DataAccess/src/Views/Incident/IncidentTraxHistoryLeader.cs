/*
 * Lists leadership-history entries for persons on incidents linked to a parent incident, one row
 * per matching history entry. BuildSelect assembles the joins from column-name constants. The
 * parameterized Fill adds filters and ordering through SelectWhereText, and both Fill overloads
 * clear the table before the base view runs the query. Results are read through a bounds-checked
 * indexer or a read-only list wrapper, and each access creates a new row object.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentTraxHistoryLeader : View
    {
        public IncidentTraxHistoryLeader()
            : base("Incident", "IncidentTraxHistoryLeader")
        {
        }

        public IList<IncidentTraxHistoryLeaderRow> Rows
        {
            // Returns a new wrapper over this view on every call, so it reflects whatever the
            // table holds at the time it is indexed.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        public IncidentTraxHistoryLeaderRow this[int index]
        {
            get
            {
                if (0 <= index && index < DataTable.Rows.Count)
                    return new IncidentTraxHistoryLeaderRow(this, DataTable.Rows[index]);

                throw new ArgumentOutOfRangeException();
            }
        }

        private string BuildSelect()
        {
            StringBuilder select = new StringBuilder();
            select.Append("SELECT");
            select.Append(" i." + IncidentLink.C_PARENTINCIDENTID);
            select.Append(", i." + IncidentLink.C_INCIDENTID);
            select.Append(", it." + IncidentTrax.C_TRAXID);
            select.Append(", ia." + IncidentAssignment.C_ASSIGNMENTTRAXID);
            select.Append(", ith." + IncidentTraxHistory.C_ACTIVITYDATE);
            select.Append(" from IncidentLink as i");
            select.Append(" inner join IncidentTrax as it on i." + IncidentLink.C_INCIDENTID + " = it." + IncidentTrax.C_INCIDENTID);
            select.Append(" inner join TraxPerson as tp on it." + IncidentTrax.C_TRAXID + " = tp." + TraxPerson.C_TRAXID);
            select.Append(" inner join IncidentTraxHistory as ith on ith." + IncidentTraxHistory.C_INCIDENTTRAXID + " = it." + IncidentTrax.C_INCIDENTTRAXID);
            select.Append(" and ith." + IncidentTraxHistory.C_TOINCIDENTASSIGNMENTID + " = it." + IncidentTrax.C_INCIDENTASSIGNMENTID);
            // The history join keeps only entries whose target assignment is the person's current
            // one, whose type code is 'Leadership' and whose leader flag is set. The TraxPerson
            // join limits results to persons.
            select.Append(" and ith." + IncidentTraxHistory.C_TYPECODE + " = 'Leadership' and ith." + IncidentTraxHistory.C_ISLEADER + " = 1");
            select.Append(" inner join IncidentAssignment as ia on ith." + IncidentTraxHistory.C_TOINCIDENTASSIGNMENTID + " = ia." + IncidentAssignment.C_INCIDENTASSIGNMENTID);
            return select.ToString();
        }


        /// <summary>
        /// Fills the IncidentTraxHistoryLeader View.
        /// </summary>
        public void Fill()
        {
            Clear();
            // Keeps a command text that is already set, so the default select is built only when
            // none is present.
            if (string.IsNullOrEmpty(SelectCommandText))
            {
                SelectCommandText = BuildSelect();
            }
            // The base qualifier is needed here because an unqualified Fill() would call this
            // parameterless overload again.
            base.Fill();
        }

        /// <summary>
        /// Fills the IncidentTraxHistoryLeader View.
        /// </summary>
        /// <param name="parentIncident"></param>
        /// <param name="assignmentTraxID"></param>
        public void Fill(int parentIncident, int assignmentTraxID)
        {
            Clear();
            SelectCommandText = BuildSelect();
            SelectWhereText = " WHERE i." + IncidentLink.C_PARENTINCIDENTID + " = " + parentIncident.ToString();
            SelectWhereText = SelectWhereText + " AND ia." + IncidentAssignment.C_ASSIGNMENTTRAXID + " = " + assignmentTraxID.ToString();
            // The IN subquery keeps only traxes flagged as leaders on the parent incident itself.
            // For parentIncident 12 and assignmentTraxID 40, the clause filters on parent 12,
            // assignment trax 40 and leaders of incident 12.
            SelectWhereText = SelectWhereText + " AND it." + IncidentTrax.C_TRAXID + " in (select " + IncidentTrax.C_TRAXID + " from IncidentTrax where " + IncidentTrax.C_INCIDENTID + " = " + parentIncident + " and IsLeader = 1)";
            // Ordering by TraxID and then ActivityDate descending puts each leader's newest
            // history entry first within that leader's group.
            SelectWhereText = SelectWhereText + " ORDER BY it." + IncidentTrax.C_TRAXID + " ASC, ith." + IncidentTraxHistory.C_ACTIVITYDATE + " DESC";

            base.Fill();
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentTraxHistoryLeaderRow>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            override public IncidentTraxHistoryLeaderRow this[int index]
            {
                // Indexes DataTable.Rows directly, so an out-of-range index raises the
                // DataRowCollection's own exception rather than the outer indexer's
                // ArgumentOutOfRangeException.
                get { return new IncidentTraxHistoryLeaderRow(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }
    }
}
