/*
 * Returns each victim of one IncidentTrax record with its latest triage priority and that
 * priority's description. Fill left-joins IncidentTrax to TraxVictim, TraxVictimTriage and
 * ReferenceTriagePriority and filters on the IncidentTraxID parameter. It keeps only the newest
 * triage row per victim.
 */
using System;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
  class TraxVictimByIncidentTraxIDView : View
  {
    public TraxVictimByIncidentTraxIDView()
      : base("Incident", "TraxVictim")
    {
    }

    public void Fill(int incidentTraxID)
    {
      StringBuilder ssql = new StringBuilder();

      ssql.Append("SELECT ");
      ssql.Append("IncidentTrax.IncidentTraxID, ");
      ssql.Append("TraxVictim.VictimID, ");
      ssql.Append("TraxVictimTriage.PriorityCode, ");
      ssql.Append("TraxVictimTriage.TriageTime, ");
      ssql.Append("ReferenceTriagePriority.Description AS TriageDescription ");

      ssql.Append("FROM (((IncidentTrax ");
      ssql.Append("LEFT JOIN TraxVictim ON TraxVictim.TraxID = IncidentTrax.TraxID) ");
      ssql.Append("LEFT JOIN TraxVictimTriage ON TraxVictimTriage.TraxID = TraxVictim.TraxID AND TraxVictimTriage.VictimID = TraxVictim.VictimID) ");
      ssql.Append("LEFT JOIN ReferenceTriagePriority ON ReferenceTriagePriority.Code = TraxVictimTriage.PriorityCode) ");

      Parameter parmIncidentTraxID = new Parameter(IncidentTrax.C_INCIDENTTRAXID, Parameter.DataType.Int32, incidentTraxID, "@IncidentTraxID");
      AddSelectParameter(parmIncidentTraxID);

      ssql.Append("WHERE ");
      ssql.Append(parmIncidentTraxID.Clause);
      // Keeps the triage row whose time equals the victim's maximum: of rows at t1 < t2, only t2
      // survives, and two rows both at the maximum both survive. The IS NULL branch keeps victims
      // with no triage, and also a record with no victim, whose left-joined columns are all null.
      ssql.Append(" AND (TraxVictimTriage.TriageTime IN (SELECT Max(TriageTime) FROM TraxVictimTriage as TVT2 ");
      ssql.Append("WHERE TVT2.TraxID = TraxVictim.TraxID AND TVT2.VictimID = TraxVictim.VictimID) ");
      ssql.Append("OR TraxVictimTriage.TriageTime IS NULL) ");

      SelectCommandText = ssql.ToString();
      Fill();
    }
  }
}
