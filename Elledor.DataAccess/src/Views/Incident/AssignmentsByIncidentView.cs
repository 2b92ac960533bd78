/*
 * Loads the assignments of one incident by building a SQL select over IncidentAssignment,
 * TraxAssignment and Trax, then serves the loaded DataTable rows as ViewRecord wrappers by index,
 * Count or enumeration. Fill has to run first, because the indexer, Count and enumerator all read
 * DataTable directly. Each Fill call sets its filters as select parameters: the incident,
 * non-obsolete rows, and optionally a filter that drops team-type references. Its generated SQL
 * becomes SelectCommandText before the base Fill executes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Views.Incident
{
    public class AssignmentsByIncidentView : View, IEnumerable<AssignmentsByIncidentView.ViewRecord>
    {
        public AssignmentsByIncidentView()
            : base("Incident", "Incident")
        {
        }

        public ViewRecord this[int index]
        {
            get
            {
                // Accepts only 0 through Rows.Count - 1, so with 3 loaded rows index 3 or -1
                // throws instead of reaching the row collection.
                if (0 <= index && index < DataTable.Rows.Count)
                    return new ViewRecord(this, DataTable.Rows[index]);
                else
                    throw new ArgumentOutOfRangeException();
            }
        }

        public int Count
        {
            get
            {
                return DataTable.Rows.Count;
            }
        }

        public IEnumerable<ViewRecord> Fill(int incidentID)
        {
            return Fill(incidentID, false);
        }

        public IEnumerable<ViewRecord> Fill(int incidentID, bool excludeTeams)
        {
            // Runs before any parameter is added, so each Fill registers its incident, obsolete
            // and team parameters anew.
            ClearSelectParameters();

            // Both parameters carry the alias "ia", and their Clause text is spliced into the
            // where clause below, so the alias must match the IncidentAssignment alias in the FROM
            // list.
            Parameter incidentIDParam = new Parameter(IncidentAssignmentTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "ia");
            Parameter isObseleteParam = new Parameter(IncidentAssignmentTable.IsObsoleteCol, false, Parameter.Operator.EQ, "ia");
            this.AddSelectParameter(incidentIDParam);
            this.AddSelectParameter(isObseleteParam);

            // The CASE maps 'On Scene' to 0, 'Off Scene' to 1 and any other code to 2, and the
            // text ends with "where " so the parameter clauses can follow directly.
            const string selectClause =
                @"select
    ia.IncidentAssignmentID,
    ia.AssignmentTraxID,
    ia.ParentID,
    ta.Level,
    ta.DESCRIPTION,
    ta.TraxID,
    ta.OrgTraxID,
    ta.IdentityCode,
    case ta.IdentityCode
        when 'On Scene' then 0
        when 'Off Scene' then 1
        else 2
    end as SortOrder
from
    IncidentAssignment ia
    inner join TraxAssignment ta on ia.AssignmentTraxID = ta.TraxID
    inner join Trax t on ta.TraxID = t.TraxID
where ";

            StringBuilder sb = new StringBuilder(selectClause).Append(incidentIDParam.Clause)
                .Append(" and ").Append(isObseleteParam.Clause);


            if(excludeTeams)
            {
                // Alias "t" ties this clause to the Trax join, and NEQ removes rows whose
                // reference type is Team.
                Parameter referenceTypeParam = new Parameter(TraxTable.ReferenceTraxTypeIDCol, (int)TraxType.Team, Parameter.Operator.NEQ, "t");
                this.AddSelectParameter(referenceTypeParam);

                sb.Append(" and ").Append(referenceTypeParam.Clause);
            }

            // Sorts by the computed SortOrder, then by description: an 'Off Scene' row sorts after
            // every 'On Scene' row whatever its description.
            sb.Append(" order by SortOrder, ta.Description ");

            this.SelectCommandText = sb.ToString();

            // Returns the view itself, so the caller can enumerate the rows just loaded.
            this.Fill();

            return this;
        }

        /// <summary>
        /// Yields a new wrapper for each row on every enumeration; no wrappers are cached.
        /// </summary>
        IEnumerator<ViewRecord> IEnumerable<ViewRecord>.GetEnumerator()
        {
            foreach (DataRow row in DataTable.Rows)
            {
                yield return new ViewRecord(this, row);
            }
        }

        /// <summary>
        /// Each property reads a column by name through GetField, passing int.MinValue for integers
        /// or an empty string for text as the default.
        /// </summary>
        public class ViewRecord : Common.Row
        {
            public ViewRecord(AssignmentsByIncidentView view, DataRow row)
                : base(view, row)
            {
            }

            public int IncidentAssignmentID
            {
                get { return GetField<int>("IncidentAssignmentID", int.MinValue); }
            }

            public int AssignmentTraxID
            {
                get { return GetField<int>("AssignmentTraxID", int.MinValue); }
            }

            public string IdentityCode
            {
                get { return GetField<string>("IdentityCode", String.Empty); }
            }

            public int ParentID
            {
                get { return GetField<int>("ParentID", int.MinValue); }
            }

            public int Level
            {
                get { return GetField<int>("Level", int.MinValue); }
            }

            public string Description
            {
                get { return GetField<string>("Description", string.Empty); }
            }

            public int TraxID
            {
                get { return GetField<int>("TraxID", int.MinValue); }
            }

            public int OrgTraxID
            {
                get { return GetField<int>("OrgTraxID", int.MinValue); }
            }

            /// <summary>
            /// Holds the 0, 1 or 2 computed by the select's CASE, not a stored column.
            /// </summary>
            public int SortOrder
            {
                get { return GetField<int>("SortOrder", int.MinValue); }
            }
        }
    }
}
