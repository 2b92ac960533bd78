/*
 * Counts, for each assignment description in one incident, the trax IDs of persons and cards. The
 * count skips assignments described as "Off Scene" and trax whose reference type ID is 5. The
 * person query and the card query share the same three parameters and are combined with UNION
 * before grouping. The base Fill loads the result, whose count column name is held in C_PAR.
 */
using System;
using System.Linq;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Views.Incident {
    internal class IncidentPARCountsView : View {
        public IncidentPARCountsView()
            : base("Incident", "InicdentPARCounts") {
        }

        public void Fill(int incidentID) {
            Parameter incidentIDParam = new Parameter( IncidentTraxTable.IncidentIDCol , incidentID , Parameter.Operator.EQ , "it" );
            // This parameter is built from literal column text and the named placeholder
            // @Description rather than from a table column constant.
            Parameter incidentAssignmentDescParam = new Parameter( "TraxAssignment.Description" , Parameter.DataType.String , "Off Scene" , "@Description" , Parameter.Operator.NEQ );
            Parameter traxTypeIDParam = new Parameter( TraxTable.ReferenceTraxTypeIDCol , "5" , Parameter.Operator.NEQ , "t" );

            this.AddSelectParameter(incidentIDParam);
            this.AddSelectParameter(incidentAssignmentDescParam);
            this.AddSelectParameter(traxTypeIDParam);

            StringBuilder sb = new StringBuilder();
            sb.Append("select COUNT(tbl.PAR) AS PAR, tbl.Assignment from ");
            sb.Append("(select tp.TraxID AS PAR, TraxAssignment.description as Assignment ");
            sb.Append("from TraxPerson tp ");
            sb.Append("inner join trax t on tp.traxid = t.traxid ");
            sb.Append("inner join incidenttrax it on tp.traxid = it.traxid ");
            sb.Append("inner join incidentassignment ia on it.incidentassignmentid = ia.incidentassignmentid ");
            sb.Append("inner join TraxAssignment on ia.assignmenttraxid = TraxAssignment.traxid ");
            sb.Append(" where ");
            // Each clause is appended twice, once per half of the UNION, so both halves are
            // filtered the same way.
            sb.Append(incidentIDParam.Clause);
            sb.Append(" AND ");
            sb.Append(incidentAssignmentDescParam.Clause);
            sb.Append(" AND ");
            sb.Append(traxTypeIDParam.Clause);
            // UNION drops duplicate (TraxID, Assignment) pairs, so an ID found as both person and
            // card under one assignment counts once.
            sb.Append(" union ");
            sb.Append("select tc.TraxID AS PAR, TraxAssignment.description as Assignment ");
            sb.Append("from TraxCard tc ");
            sb.Append("inner join trax t on tc.traxid = t.traxid ");
            sb.Append("inner join incidenttrax it on tc.traxid = it.traxid ");
            sb.Append("inner join incidentassignment ia on it.incidentassignmentid = ia.incidentassignmentid ");
            sb.Append("inner join TraxAssignment on ia.assignmenttraxid = TraxAssignment.traxid ");
            sb.Append(" where ");
            sb.Append(incidentIDParam.Clause);
            sb.Append(" AND ");
            sb.Append(incidentAssignmentDescParam.Clause);
            sb.Append(" AND ");
            sb.Append(traxTypeIDParam.Clause);
            sb.Append(") tbl ");
            // Gives one row per assignment: 3 persons and 2 cards under the same description yield
            // PAR 5.
            sb.Append(" group by tbl.Assignment ");

            this.SelectCommandText = sb.ToString();

            this.Fill();
        }

        /// <summary>
        /// Names the count column produced by the COUNT(tbl.PAR) AS PAR alias.
        /// </summary>
        public static string C_PAR = "PAR";
    }
}
