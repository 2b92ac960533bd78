/*
 * Finds the latest ActivityDate of each IncidentTraxID for one trax in one incident, optionally
 * limited to history type codes. FillByMovement, FillByLeadership and the single-code Fill all end
 * in the params Fill. "Movement" and "Command Movement" are always queried together, and
 * "Leadership" alone. Results are read as (IncidentTraxID, ActivityDate) tuples.
 */
using System;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class MaxIncidentTraxHistory : View
    {
        public MaxIncidentTraxHistory()
            : base("Incident", "IncidentTraxHistory")
        { }

        public void FillByMovement(int incidentID, int traxID)
        {
            Fill(incidentID, traxID, "Movement", "Command Movement");
        }

        public void FillByLeadership(int incidentID, int traxID)
        {
            Fill(incidentID, traxID, new[] { "Leadership" });
        }

        public void Fill(int incidentID, int traxID, string typeCode)
        {
            // Any other code, including null, matches no case, so no query runs and the table is
            // left as it was.
            switch (typeCode)
            {
                case "Leadership":
                    Fill(incidentID, traxID, new[] { typeCode });
                    break;
                case "Command Movement":
                    Fill(incidentID, traxID, typeCode, "Movement");
                    break;
                case "Movement":
                    Fill(incidentID, traxID, typeCode, "Command Movement");
                    break;
            }
        }

        public void Fill(int incidentID, int traxID, params string[] typeCodes)
        {
            var incidentIDParm = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "it");
            var traxIDParm = new Parameter(IncidentTraxTable.TraxIDCol, traxID, Parameter.Operator.EQ, "it");
            AddSelectParameter(incidentIDParm);
            AddSelectParameter(traxIDParm);
            var sb = new StringBuilder(128).Append(@"select h.IncidentTraxID, max(ActivityDate) as ActivityDate from IncidentTraxHistory h join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID where ")
                .AppendClause(incidentIDParm).Append(" and ")
                .AppendClause(traxIDParm);
            // A null or empty typeCodes array adds no type filter, giving the latest date over all
            // history types.
            if (typeCodes != null && typeCodes.Length > 0)
            {
                sb.Append(" and (");
                // Parameter names are the column's default parameter name plus the index, with the
                // builder length reset each pass. For example, with prefix P, two codes get the
                // names P0 and P1. Their clauses are joined by "or" inside parentheses so the
                // group stays ANDed with the ID filters.
                var p0 = new StringBuilder(IncidentTraxHistoryTable.TypeCodeCol.DefaultParameterName);
                int prefixLength = p0.Length;
                for (int i = 0; i < typeCodes.Length; i++)
                {
                    p0.Length = prefixLength;
                    var p = new Parameter(IncidentTraxHistoryTable.TypeCodeCol, typeCodes[i], Parameter.Operator.EQ, p0.Append(i).ToString(), "h");
                    AddSelectParameter(p);
                    if (i > 0)
                        sb.Append(" or ");
                    sb.AppendClause(p);
                }
                sb.Append(')');
            }
            SelectCommandText = sb.Append(" group by h.IncidentTraxID").ToString();
            Fill();
        }

        public Tuple<int, DateTime> this[int index]
        {
            get
            {
                var row = DataTable.Rows[index];
                // Column 0 is IncidentTraxID and column 1 the max ActivityDate, by select order.
                return Tuple.Create((int)row[0], (DateTime)row[1]);
            }
        }
    }
}
