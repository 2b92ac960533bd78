/*
 * Answers whether a traxID is an active member on an incident. The constructor fixes a select-1
 * join from IncidentTrax through IncidentAssignment to TraxTeam; IsActiveMember adds both filters
 * as the where text, fills, and checks for rows.
 */
using System.Data;
using System.Data.Common;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class ResourceActiveMemberView : View
    {
        public ResourceActiveMemberView() : base("Incident", "TraxResponder")
        {
            // No where clause here; IsActiveMember supplies it through SelectWhereText.
            SelectCommandText = "select 1\r\n" +
            "from\r\n" +
            "    IncidentTrax it inner join IncidentAssignment ia \r\n" +
            "        on it.IncidentAssignmentID = ia.IncidentAssignmentID\r\n" +
            "    inner join TraxTeam tt\r\n" +
            "        on tt.TraxID = ia.AssignmentTraxID\r\n";
        }

        public bool IsActiveMember(int traxID, int incidentID)
        {
            Parameter traxIDParam = new Parameter(IncidentTraxTable.TraxIDCol, traxID, Parameter.Operator.EQ, "it");
            Parameter incidentIDParam = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "it");
            AddSelectParameter(traxIDParam);
            AddSelectParameter(incidentIDParam);

            SelectWhereText = "where " + traxIDParam.Clause + " and " + incidentIDParam.Clause;
            Fill();
            // One or several matching rows give true; none gives false.
            return DataTable.Rows.Count > 0;
        }
    }
}
