using System;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System.Text;

namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// Every identity check of one tracked person across a parent incident and its linked
    /// incidents, newest first.
    /// </summary>
    public class VerifyHistory : View
    {
        public VerifyHistory()
            : base("Incident", "VerifyHistory")
        { }

        public void Fill(Int32 incidentID, Int32 traxID)
        {
            var traxIDParm = new Parameter(IncidentTraxTable.TraxIDCol, traxID);
            var incidentParm = new Parameter(IncidentLinkTable.ParentIncidentIDCol, incidentID);
            AddSelectParameter(traxIDParm);
            AddSelectParameter(incidentParm);

            StringBuilder sb = new StringBuilder();
            sb.Append(@"SELECT v.* from IncidentTraxVerifyHistory v");
            sb.Append(@" INNER JOIN IncidentTrax it ON v.IncidentTraxID = it.IncidentTraxID ");
            // Only the link row of the check's incident under this parent, so each check is listed
            // once; a check on the parent itself, which has no such row, is kept.
            sb.Append(@" LEFT JOIN IncidentLink l ON l.IncidentID = it.IncidentID AND l.ParentIncidentID = " + incidentParm.ParameterName + " ");
            sb.Append(" WHERE ");
            sb.Append(traxIDParm.Clause);
            sb.Append(" AND it.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(incidentParm.Clause);
            // The parent id is written straight into the SQL; being an int, it can only be digits
            // and a sign.
            sb.Append(" UNION select ");
            sb.Append(incidentID);
            sb.Append(" as incidentID )");
            sb.Append(@" Order By v.ActivityDate desc");

            SelectCommandText = sb.ToString();
            Fill();
        }
    }
}
