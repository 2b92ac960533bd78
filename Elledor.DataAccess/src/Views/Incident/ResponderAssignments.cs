/*
 * Lists responder assignment history: each row pairs an incident ID and trax ID with a history
 * activity date and the assignment description. SelectionString supplies the select and joins,
 * each fill method may add a where clause, and SortString is appended last, so the pieces must be
 * joined in that order. FillView reads all incidents; the two Fill overloads narrow to one
 * incident, or to one incident and one trax.
 */
using System;
using System.Data.Common;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class ResponderAssignments : View
    {
        public ResponderAssignments() : base("Incident", "ResponderAssignments")
        {
        }

        /// <summary>
        /// With no where clause, every joined row across all incidents is returned.
        /// </summary>
        public void FillView()
        {
            StringBuilder sb = new StringBuilder(this.SelectionString());
            sb.Append(SortString());
            SelectCommandText = sb.ToString();
            Fill();
        }

        public void Fill(Int32 incidentID)
        {
            StringBuilder sb = new StringBuilder(this.SelectionString());
            sb.Append(" WHERE");
            // The Int32 is formatted straight into the command text; no parameter is registered
            // for it.
            sb.Append(String.Format(" IncidentTrax.{0} = {1}", IncidentTrax.C_INCIDENTID, incidentID));
            sb.Append(this.SortString());
            SelectCommandText = sb.ToString();
            Fill();
        }

        public void Fill(Int32 incidentID, Int32 traxID)
        {
            StringBuilder sb = new StringBuilder(this.SelectionString());
            sb.Append(" WHERE");
            sb.Append(String.Format(" IncidentTrax.{0} = {1}", IncidentTrax.C_INCIDENTID, incidentID));
            sb.Append(" AND");
            // Trax is joined to IncidentTrax on this same ID, so filtering on Trax.TraxID limits
            // the rows to that trax's IncidentTrax entries.
            sb.Append(String.Format(" Trax.{0} = {1}", Trax.C_TRAXID, traxID));
            sb.Append(this.SortString());
            SelectCommandText = sb.ToString();
            Fill();
        }

        /// <summary>
        /// Builds the chain Trax → IncidentTrax → IncidentAssignment → TraxAssignment (through
        /// AssignmentTraxID) → IncidentTraxHistory. Every join is inner, so a trax lacking an
        /// assignment or any history row is left out. Each history row produces its own output row.
        /// </summary>
        private String SelectionString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT");
            sb.Append(String.Format(" IncidentTrax.{0}", IncidentTrax.C_INCIDENTID));
            sb.Append(String.Format(", Trax.{0}", Trax.C_TRAXID));
            sb.Append(String.Format(", IncidentTraxHistory.{0}", IncidentTraxHistory.C_ACTIVITYDATE));
            sb.Append(String.Format(", TraxAssignment.{0}", TraxAssignment.C_DESCRIPTION));
            sb.Append(" FROM");
            sb.Append(" Trax");
            sb.Append(" INNER JOIN IncidentTrax ON");
            sb.Append(String.Format(" Trax.{0}", Trax.C_TRAXID));
            sb.Append(" =");
            sb.Append(String.Format(" IncidentTrax.{0}", IncidentTrax.C_TRAXID));
            sb.Append(" INNER JOIN IncidentAssignment ON");
            sb.Append(String.Format(" IncidentTrax.{0}", IncidentTrax.C_INCIDENTASSIGNMENTID));
            sb.Append(" =");
            sb.Append(String.Format(" IncidentAssignment.{0}", IncidentAssignment.C_INCIDENTASSIGNMENTID));
            sb.Append(" INNER JOIN TraxAssignment ON");
            sb.Append(String.Format(" IncidentAssignment.{0}", IncidentAssignment.C_ASSIGNMENTTRAXID));
            sb.Append(" =");
            sb.Append(String.Format(" TraxAssignment.{0}", TraxAssignment.C_TRAXID));
            sb.Append(" INNER JOIN IncidentTraxHistory ON");
            sb.Append(String.Format(" IncidentTrax.{0}", IncidentTrax.C_INCIDENTTRAXID));
            sb.Append(" =");
            sb.Append(String.Format(" IncidentTraxHistory.{0}", IncidentTraxHistory.C_INCIDENTTRAXID));
            return sb.ToString();
        }
        /// <summary>
        /// Sorts by incident, then trax, then newest activity first, so the first row for a trax
        /// within an incident is its latest history entry. Each fragment starts with a space so it
        /// can follow a where clause directly.
        /// </summary>
        private String SortString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" ORDER BY");
            sb.Append(String.Format(" IncidentTrax.{0}", IncidentTrax.C_INCIDENTID));
            sb.Append(String.Format(", Trax.{0}", Trax.C_TRAXID));
            sb.Append(String.Format(", IncidentTraxHistory.{0} DESC", IncidentTraxHistory.C_ACTIVITYDATE));
            return sb.ToString();
        }
    }
}
