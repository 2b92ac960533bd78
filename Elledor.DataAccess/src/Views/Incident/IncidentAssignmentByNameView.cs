/*
 * Finds the assignments of one incident whose TraxAssignment description equals a given name, and
 * exposes each loaded row as an IncidentAssignment model.
 */
using System;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentAssignmentByNameView : View
    {
        public IncidentAssignment this[int index]
        {
            get
            {
                // An out-of-range index throws ArgumentOutOfRangeException before any row is
                // wrapped.
                if (0 <= index && index < this.DataTable.Rows.Count)
                     return new IncidentAssignment(this, this.DataTable.Rows[index]);
                throw new ArgumentOutOfRangeException();
            }
        }

        public IncidentAssignmentByNameView()
            : base("Incident", "IncidentAssignment")
        {
        }
        
        public void Fill(int incidentId, string assignmentName)
        {
            // The aliases "ia" and "ta" passed here are the same aliases the FROM clause below
            // gives IncidentAssignment and TraxAssignment.
            Parameter idPar = new Parameter(IncidentAssignmentTable.IncidentIDCol, incidentId, Parameter.Operator.EQ, "ia");
            Parameter namePar = new Parameter(TraxAssignmentTable.DescriptionCol, assignmentName, Parameter.Operator.EQ, "ta");

            this.AddSelectParameter(idPar);
            this.AddSelectParameter(namePar);

            StringBuilder sb = new StringBuilder();
            // Only IncidentAssignment columns are selected. TraxAssignment is joined just to
            // filter on its description, so every assignment of the incident with that exact name
            // is returned.
            sb.Append("select ia.* from IncidentAssignment ia inner join TraxAssignment ta on ia.AssignmentTraxID = ta.TraxID where ");
            sb.Append(idPar.Clause);
            sb.Append(" and ");
            sb.Append(namePar.Clause);

            SelectCommandText = sb.ToString();

            Fill();
        }

    }
}
