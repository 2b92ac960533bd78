/*
 * Looks up an incident's tracked items together with the incident assignment each one is linked
 * to, limited to given assignment ids. Both Fill overloads build the same SELECT and FROM into
 * SelectCommandText and register their conditions with AddSelectParameter. They then put the WHERE
 * text built from those conditions into SelectWhereText before calling Fill().
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System.Collections.Generic;

namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentAssignmentTraxIDs : View
    {
        public IncidentAssignmentTraxIDs()
            : base("Incident", "IncidentAssignmentTraxIDs")
        {
        }

        
        public void Fill(int incidentID, IEnumerable<int> TeamTraxID)
        {
            System.Text.StringBuilder sbSQLQuery = new System.Text.StringBuilder(0);
            sbSQLQuery.Append("SELECT");
            sbSQLQuery.Append(string.Format(" Trax.{0}", Elledor.DataAccess.Model.Incident.Trax.C_TRAXID));
            sbSQLQuery.Append(string.Format(", IncidentTrax.{0}", Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTTRAXID));
            sbSQLQuery.Append(string.Format(", IncidentAssignment.{0}", Elledor.DataAccess.Model.Incident.IncidentAssignment.C_INCIDENTASSIGNMENTID));
            sbSQLQuery.Append(string.Format(", IncidentAssignment.{0}", Elledor.DataAccess.Model.Incident.IncidentAssignment.C_INCIDENTID));
            sbSQLQuery.Append(string.Format(", IncidentAssignment.{0}", Elledor.DataAccess.Model.Incident.IncidentAssignment.C_ASSIGNMENTTRAXID));

            sbSQLQuery.Append(" FROM Trax INNER JOIN IncidentTrax");
            sbSQLQuery.Append(string.Format(" ON Trax.{0} = IncidentTrax.{1}", Elledor.DataAccess.Model.Incident.Trax.C_TRAXID, Elledor.DataAccess.Model.Incident.IncidentTrax.C_TRAXID));
            // The LEFT JOIN keeps IncidentTrax rows that have no assignment. However, the WHERE
            // tests IncidentAssignment columns, which are NULL for such rows, so only assigned
            // rows come back.
            sbSQLQuery.Append(" LEFT JOIN IncidentAssignment");
            sbSQLQuery.Append(string.Format(" ON IncidentTrax.{0} = IncidentAssignment.{1}", Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTASSIGNMENTID, Elledor.DataAccess.Model.Incident.IncidentAssignment.C_INCIDENTASSIGNMENTID));

            this.SelectCommandText = sbSQLQuery.ToString();

            // The condition is tied to the IncidentAssignment table because IncidentTrax, also in
            // this join, has an IncidentID column too.
            Parameter pIncidentID = new Parameter(IncidentAssignmentTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "IncidentAssignment");
            this.AddSelectParameter(pIncidentID);

            // If TeamTraxID is null, or its ids produce an empty filter string, no query runs,
            // even though the command text and incident parameter have already been set.
            if (TeamTraxID != null)
            {
                // The filter text is built from the AssignmentTraxID column name and the given
                // ids, and it is joined to the incident condition with AND.
                string sAssignmentTraxIDFilter = Elledor.DataAccess.Common.DataUtility.ItemsToSQLInString<int>(IncidentAssignmentTable.AssignmentTraxIDCol.Name, TeamTraxID);
                if (!string.IsNullOrEmpty(sAssignmentTraxIDFilter))
                {
                    this.SelectWhereText = " WHERE " + pIncidentID.Clause + " AND " + sAssignmentTraxIDFilter;
                    this.Fill();
                }
            }
        }

        public void Fill(int incidentID, int TeamTraxID, Elledor.DataAccess.Common.Enum_ReferenceTraxType rtt)
        {
            System.Text.StringBuilder sbSQLQuery = new System.Text.StringBuilder(0);
            sbSQLQuery.Append("SELECT");
            sbSQLQuery.Append(string.Format(" Trax.{0}", Elledor.DataAccess.Model.Incident.Trax.C_TRAXID));
            sbSQLQuery.Append(string.Format(", IncidentTrax.{0}", Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTTRAXID));
            sbSQLQuery.Append(string.Format(", IncidentAssignment.{0}", Elledor.DataAccess.Model.Incident.IncidentAssignment.C_INCIDENTASSIGNMENTID));
            sbSQLQuery.Append(string.Format(", IncidentAssignment.{0}", Elledor.DataAccess.Model.Incident.IncidentAssignment.C_INCIDENTID));
            sbSQLQuery.Append(string.Format(", IncidentAssignment.{0}", Elledor.DataAccess.Model.Incident.IncidentAssignment.C_ASSIGNMENTTRAXID));

            sbSQLQuery.Append(" FROM Trax INNER JOIN IncidentTrax");
            sbSQLQuery.Append(string.Format(" ON Trax.{0} = IncidentTrax.{1}", Elledor.DataAccess.Model.Incident.Trax.C_TRAXID, Elledor.DataAccess.Model.Incident.IncidentTrax.C_TRAXID));
            sbSQLQuery.Append(" LEFT JOIN IncidentAssignment");
            sbSQLQuery.Append(string.Format(" ON IncidentTrax.{0} = IncidentAssignment.{1}", Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTASSIGNMENTID, Elledor.DataAccess.Model.Incident.IncidentAssignment.C_INCIDENTASSIGNMENTID));

            this.SelectCommandText = sbSQLQuery.ToString();

            Parameter pIncidentID = new Parameter(IncidentAssignmentTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "IncidentAssignment");
            this.AddSelectParameter(pIncidentID);

            // Unlike the other overload, this one matches a single assignment id by equality and
            // also limits the result by Trax.ReferenceTraxTypeID.
            Parameter pAssignmentTraxID = new Parameter(IncidentAssignmentTable.AssignmentTraxIDCol, TeamTraxID, Parameter.Operator.EQ, "IncidentAssignment");
            this.AddSelectParameter(pAssignmentTraxID);

            // The enum is passed as its underlying int, which is compared with
            // Trax.ReferenceTraxTypeID.
            Parameter pReferenceTraxTypeID = new Parameter(TraxTable.ReferenceTraxTypeIDCol, (int)rtt, Parameter.Operator.EQ, "Trax");
            this.AddSelectParameter(pReferenceTraxTypeID);

            // All three conditions must hold, so a trax whose type differs from rtt is dropped
            // even when its assignment matches.
            this.SelectWhereText = " WHERE " + pIncidentID.Clause + " AND " + pAssignmentTraxID.Clause + " AND " + pReferenceTraxTypeID.Clause;
            this.Fill();
        }

    }
}
