/*
 * Finds the most recent "Leadership" history date for one incident assignment. Fill joins
 * IncidentTrax (alias i) to IncidentTraxHistory (alias h) on IncidentTraxID. It keeps rows for the
 * given assignment where IsLeader is true and the history type code is "Leadership", and asks for
 * the max ActivityDate. The single aggregate value is read back through the indexer.
 * GetDateOfActiveLeader runs this once on a temporary instance bound to a caller's transaction.
 */
using System;
using System.Data.Common;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public sealed class ActiveLeaderDateView : View
    {
        /// <summary>
        /// Alias given to the max aggregate column; the indexer reads the value by position 0, not
        /// by this name.
        /// </summary>
        private const string C_ACTIVITYDATE = "ActivityDate";
        private const string HISTORY_ALIAS = "h";
        private const string INCIDENTTRAX_ALIAS = "i";

        public ActiveLeaderDateView()
            : base("Incident", "ActiveLeaderDate")
        { }

        public DateTime? Fill(int incidentAssignmentID, bool clearTable)
        {
            Clear(clearTable);

            var assignmentIDParm = new Parameter(IncidentTraxTable.IncidentAssignmentIDCol, incidentAssignmentID, Parameter.Operator.EQ, INCIDENTTRAX_ALIAS);
            var isLeaderParm = new Parameter(IncidentTraxTable.IsLeaderCol, true, Parameter.Operator.EQ, INCIDENTTRAX_ALIAS);
            var typeCodeParm = new Parameter(IncidentTraxHistoryTable.TypeCodeCol, "Leadership", Parameter.Operator.EQ, HISTORY_ALIAS);
            AddSelectParameter(assignmentIDParm);
            AddSelectParameter(isLeaderParm);
            AddSelectParameter(typeCodeParm);

            SelectCommandText = new StringBuilder("select max(", 128)
                .AppendAliasedColumn(IncidentTraxHistoryTable.ActivityDateCol, HISTORY_ALIAS).Append(") as ").Append(C_ACTIVITYDATE)
                .Append(" from ").Append(typeof(IncidentTrax).Name).Append(' ').Append(INCIDENTTRAX_ALIAS)
                .Append(" inner join ").Append(typeof(IncidentTraxHistory).Name).Append(' ').Append(HISTORY_ALIAS).Append(' ')
                .AppendJoinParm(IncidentTraxTable.IncidentTraxIDCol, INCIDENTTRAX_ALIAS, IncidentTraxHistoryTable.IncidentTraxIDCol, HISTORY_ALIAS)
                .Append(" where ")
                .AppendClause(assignmentIDParm)
                .Append(" and ")
                .AppendClause(isLeaderParm)
                .Append(" and ")
                .AppendClause(typeCodeParm)
                .ToString();

            // Rows already in the table are counted first, because clearTable false keeps earlier
            // results and the new row lands after them. For example, with 2 kept rows the result
            // is read at index 2. If the fill adds no row, the method returns null.
            int prevRows = DataTable.Rows.Count;
            Fill();
            return DataTable.Rows.Count <= prevRows ? null : this[prevRows];
        }

        public DateTime? this[int index]
        {
            // The value is read with "as DateTime?", so a database null yields null instead of a
            // cast exception. Max over no matching history rows gives such a null.
            get { return DataTable.Rows[index][0] as DateTime?; }
        }

        public static DateTime? GetDateOfActiveLeader(int incidentAssignmentID, DbTransaction t)
        {
            var view = new ActiveLeaderDateView() { Transaction = t };
            try
            {
                return view.Fill(incidentAssignmentID, false);
            }
            finally
            {
                // Disposed in finally so the table is released whether the query returns or
                // throws.
                view.DataTable.Dispose();
            }
        }
    }
}
