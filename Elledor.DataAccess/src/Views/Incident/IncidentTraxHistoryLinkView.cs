/*
 * Loads IncidentTraxHistoryLink rows for one history ID and one trax, limited to incidents linked
 * under a given parent incident. Fill registers three equality parameters, puts their clauses
 * after the joins, and runs the base Fill.
 */
using System;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	public class IncidentTraxHistoryLinkView : View 
	{
        public IncidentTraxHistoryLinkView()
            : base("Incident", "IncidentTraxHistoryLinkView")
        {
        }

        public void Fill( Int32 IncidentID, Int32 TraxID, Int32 IncidentTraxHistoryID )
	    {
            Parameter parentIncidentID= new Parameter(IncidentLinkTable.ParentIncidentIDCol, IncidentID, Parameter.Operator.EQ, "il");
            AddSelectParameter(parentIncidentID);
            Parameter traxID = new Parameter(IncidentTraxTable.TraxIDCol, TraxID, Parameter.Operator.EQ, "it");
            AddSelectParameter(traxID);
			Parameter incidentTraxHistoryID = new Parameter(IncidentTraxHistoryLinkTable.IncidentTraxHistoryIDCol, IncidentTraxHistoryID, Parameter.Operator.EQ, "hl");
			AddSelectParameter(incidentTraxHistoryID);

	        StringBuilder sb = new StringBuilder();
            // Because of the inner join on IncidentLink, only incidents that have a link row under
            // the given parent match. The select * brings back the columns of all three joined
            // tables.
            sb.Append(@"select * from IncidentTraxHistoryLink hl
             inner join IncidentTrax it on hl.IncidentTraxID = it.IncidentTraxID
             inner join IncidentLink il on it.IncidentID = il.IncidentID
             where ");
            sb.Append(parentIncidentID.Clause);
            sb.Append(" AND ");
            sb.Append(traxID.Clause);
			sb.Append(" AND ");
			sb.Append(incidentTraxHistoryID.Clause);

            SelectCommandText = sb.ToString();
            Fill();
	    }
	}
}
