/*
 * Loads the traxteam rows that belong to one incident and one piece of equipment, using a
 * transaction the caller supplies. The constructor registers two typed parameters and builds a
 * four-table join whose where clause is the two parameter clauses joined by "and". It then runs
 * Fill at once, so the view is populated as soon as it is constructed.
 */
using System;
using System.Data.Common;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentTeamView : View
    {
        public IncidentTeamView(int incidentID, int equipmentTraxID, DbTransaction trans)
            : base("Incident", "IncidentTeam")
        {
            // Set before Fill so the query runs within the caller's transaction.
            Transaction = trans;
            Parameter selectIncidentParam = new Parameter("incidentassignment.incidentid", Parameter.DataType.Int32, incidentID, "@IncidentID");
            Parameter selectEquipmentParam = new Parameter("traxequipment.traxid", Parameter.DataType.Int32, equipmentTraxID, "@TraxID");
            AddSelectParameter(selectIncidentParam);
            AddSelectParameter(selectEquipmentParam);

            StringBuilder selectString = new StringBuilder();
            selectString.Append("select traxteam.* from traxassignment inner join traxteam on traxassignment.traxid = traxteam.traxid\r\n");
            // A team row matches equipment only when both identitycode and orgtraxid agree; a
            // match on one column alone is dropped.
            selectString.Append("       inner join traxequipment on traxteam.identitycode = traxequipment.identitycode and traxteam.orgtraxid = traxequipment.orgtraxid\r\n");
            selectString.Append("       inner join incidentassignment on traxassignment.traxid = incidentassignment.assignmenttraxid\r\n where ");
            selectString.Append(selectIncidentParam.Clause);
            selectString.Append(" and ");
            selectString.Append(selectEquipmentParam.Clause);

            SelectCommandText = selectString.ToString();
            Fill();
        }
    }
}
