/*
 * Builds and runs a query that lists the active assignments of an incident, matching either of two
 * incident ids, and returns each assignment's id with the description of the assignment it points
 * to. Each Fill registers its parameters with AddSelectParameter, then writes SelectCommandText
 * from their Clause text and calls the base Fill().
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentAssignmentByOrgAndIncidentView : View
    {
        public IncidentAssignmentByOrgAndIncidentView()
            : base("Incident", "IncidentAssignment")
        {

        }

        public void Fill(int incidentID, int externalIncID)
        {
            Parameter paramIncidentID = new Parameter(IncidentAssignmentTable.IncidentIDCol, incidentID);
            AddSelectParameter(paramIncidentID);

            // This parameter uses the same column as the first one, so it gets its own name,
            // @ExternalIncidentID, which lets both conditions on IncidentID sit in one statement.
            Parameter paramExternalIncID = new Parameter(IncidentAssignmentTable.IncidentIDCol, externalIncID, "@ExternalIncidentID");
            AddSelectParameter(paramExternalIncID);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("SELECT IncidentAssignment.IncidentAssignmentID, TraxAssignment.Description FROM IncidentAssignment INNER JOIN TraxAssignment ON IncidentAssignment.AssignmentTraxID = TraxAssignment.TraxID ");
            sb.Append(" WHERE (" + paramIncidentID.Clause);
            sb.Append(" OR ");
            sb.Append(paramExternalIncID.Clause);
            // Obsolete assignments are left out. The parentheses keep the OR inside them, so this
            // test applies to both ids.
            sb.Append(") AND IncidentAssignment.IsObsolete = 0");
            sb.Append(" ORDER BY Description");

            this.SelectCommandText = sb.ToString();
            Fill();
        }

        public void Fill(int incidentID, int externalIncID, string assignment)
        {
            Parameter paramIncidentID = new Parameter(IncidentAssignmentTable.IncidentIDCol, incidentID);
            AddSelectParameter(paramIncidentID);

            Parameter paramExternalIncID = new Parameter(IncidentAssignmentTable.IncidentIDCol, externalIncID, "@ExternalIncidentID");
            // int.MinValue means there is no external incident. In that case the parameter is not
            // registered and the OR clause below is not written, which leaves WHERE (incident
            // condition) AND the remaining tests.
            if (externalIncID != int.MinValue)
                AddSelectParameter(paramExternalIncID);

            // Narrows the result to assignments whose description matches assignment. Unlike the
            // other overload, this one adds no ORDER BY.
            Parameter ptDescription = new Parameter(TraxAssignmentTable.DescriptionCol, assignment);
            AddSelectParameter(ptDescription);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("SELECT IncidentAssignment.IncidentAssignmentID, TraxAssignment.Description FROM IncidentAssignment INNER JOIN TraxAssignment ON IncidentAssignment.AssignmentTraxID = TraxAssignment.TraxID ");
            sb.Append(" WHERE (" + paramIncidentID.Clause);
            if (externalIncID != int.MinValue)
            {
                sb.Append(" OR ");
                sb.Append(paramExternalIncID.Clause);
            }
            sb.Append(") AND IncidentAssignment.IsObsolete = 0");
            sb.Append(" AND ");
            sb.Append(ptDescription.Clause);

            this.SelectCommandText = sb.ToString();
            Fill();
        }
    }
}
