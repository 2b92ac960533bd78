/*
 * Lists medical-history entries for one trax on an incident and on every incident linked under it,
 * newest ActivityDate first. The transport organization name and equipment identity code are
 * attached when present. Fill registers three parameters, builds the query around their clauses,
 * then calls the base Fill.
 */
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class GetPatientMedicalHistoryView : View
    {
        public GetPatientMedicalHistoryView()
            : base("Incident", "IncidentTraxMedicalHistory")
        {

        }

        public void Fill(int traxID, int incidentID)
        {
            Parameter incidentParm = new Parameter(IncidentLinkTable.ParentIncidentIDCol, incidentID, Parameter.Operator.EQ, "il");
            Parameter traxParm = new Parameter(IncidentTraxTable.TraxIDCol, traxID, Parameter.Operator.EQ, "it");
            // Passes the same incident ID again under the fixed name @IncidentID2. The UNION below
            // uses it so that the incident itself is searched along with the incidents
            // IncidentLink lists under it.
            Parameter incidentid2 = new Parameter(IncidentTable.IncidentIDCol, incidentID, "@IncidentID2");

            AddSelectParameter(incidentParm);
            AddSelectParameter(traxParm);
            AddSelectParameter(incidentid2);

            StringBuilder sb = new StringBuilder();
            sb.Append(@"SELECT ActivityDate, TransportETAMinutes, TriageComplaintCode, TriagePriorityCode, ");
            sb.Append(@"TriagePriority, TriageAge, TriageAgeUnit, it.IncidentTraxID, ");
            sb.Append(@"o.Name as TransportName, e.IdentityCode as TransportUnit ");
            sb.Append(@"FROM IncidentTraxMedicalHistory m ");
            sb.Append(@"INNER JOIN IncidentTrax it ON m.incidentTraxID = it.incidentTraxID ");
            // Outer joins keep entries that have no transport equipment or organization;
            // TransportName and TransportUnit are null in that case.
            sb.Append(@"left outer join TraxEquipment e on m.transportequipmenttraxid = e.traxid ");
            sb.Append(@"left outer join TraxOrganization o on e.orgtraxid = o.traxid ");
            sb.Append(@" WHERE ");
            sb.Append(traxParm.Clause);
            sb.Append(@" AND ");
            sb.Append(" it.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(incidentParm.Clause);
            sb.Append(" UNION select @IncidentID2 as IncidentID) ");
            sb.Append(@" ORDER BY m.ActivityDate DESC ");

            SelectCommandText = sb.ToString();

            Fill();
        }
    }
}
