/*
 * Finds, for one incident and one trax, the highest IncidentTraxMedicalHistoryID per matching
 * IncidentTraxID. Fill builds the query from two equality parameters aliased to the IncidentTrax
 * table, registers both, then calls the base Fill to run it.
 */
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class GetMaxIncidentTraxMedicalHistoryID : View
    {
        public GetMaxIncidentTraxMedicalHistoryID()
            : base("Incident", "IncidentTraxMedicalHistory")
        {

        }

        public void Fill(int incidentID, int traxID)
        {
            Parameter incidentID_Param = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "it");
            Parameter traxID_Param = new Parameter(IncidentTraxTable.TraxIDCol, traxID, Parameter.Operator.EQ, "it");

            var sb = new StringBuilder();
            sb.Append(@"SELECT h.IncidentTraxID, MAX(h.IncidentTraxMedicalHistoryID) AS IncidentTraxMedicalHistoryID ");
            sb.Append(@"FROM IncidentTraxMedicalHistory h ");
            sb.Append(@"INNER JOIN IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID ");

            sb.Append(@"WHERE ");
            sb.Append(incidentID_Param.Clause);
            sb.Append(" AND ");
            sb.Append(traxID_Param.Clause);
            // Grouping by IncidentTraxID makes MAX work per link row, so if two IncidentTrax rows
            // match, two result rows come back.
            sb.Append(@" group by h.IncidentTraxID");

            SelectCommandText = sb.ToString();
            // The clause text above refers to these parameters, so both must be added before
            // Fill() executes the command.
            AddSelectParameter(incidentID_Param);
            AddSelectParameter(traxID_Param);
            Fill();
        }
    }
}
