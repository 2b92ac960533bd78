/*
 * Checks whether a traxID is linked to a crew on an incident by selecting the constant 1 for each
 * matching join row, so membership shows as the filled table having rows. The constructor builds
 * the joins, adds the traxid and incidentid parameters, sets the transaction and runs Fill at
 * once.
 */
using System;
using System.Data.Common;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class IsCrewMemberView : View
    {
        public IsCrewMemberView(int traxID, int incidentID, DbTransaction trans)
            : base("Incident", "IsCrew")
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select 1 from traxequipment inner join incidenttrax on incidenttrax.traxid = traxequipment.traxid ");
            sb.Append("inner join incidentassignment on incidentassignment.incidentassignmentid = incidenttrax.incidentassignmentid ");
            sb.Append("inner join traxteam on traxteam.traxid = incidentassignment.assignmenttraxid ");

            Parameter param1 = new Parameter("traxequipment.traxid", Parameter.DataType.Int32, traxID, "@traxid");
            Parameter param2 = new Parameter("incidenttrax.incidentid", Parameter.DataType.Int32, incidentID, "@incidentid");
            AddSelectParameter(param1);
            AddSelectParameter(param2);

            // The join text already ends in a space before WHERE is added. The two clauses come
            // from the parameters registered just above, so their placeholders line up with bound
            // values.
            sb.Append(" WHERE " + param1.Clause + " and " + param2.Clause);
            Transaction = trans;
            SelectCommandText = sb.ToString();
            Fill();
        }
    }
}
