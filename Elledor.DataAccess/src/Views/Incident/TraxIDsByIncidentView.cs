/*
 * Loads the IDs that join Trax to IncidentTrax for one incident and a caller-chosen trax type: the
 * type, the TraxID, the incident ID and the IncidentTraxID. Both filters are registered as
 * parameters whose Clause text forms the WHERE condition, and then the base Fill runs.
 */
using System;
using System.Linq;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxIDsByIncidentView : View
    {
        public TraxIDsByIncidentView()
            : base("Incident", "IncidentView")
        {}

        /// <summary>
        /// The trax type comes from the rtt argument rather than a fixed value, and it is cast to
        /// its integer value for the parameter.
        /// </summary>
        public void Fill(int incidentID, Enum_ReferenceTraxType rtt)
        {
            StringBuilder sb = new StringBuilder();

            // Generate Sql statement
            sb.Append("SELECT");
            sb.Append(string.Format(" Trax.{0}", global::Elledor.DataAccess.Model.Incident.Trax.C_REFERENCETRAXTYPEID));
            sb.Append(string.Format(", Trax.{0}", global::Elledor.DataAccess.Model.Incident.Trax.C_TRAXID));
            sb.Append(string.Format(", IncidentTrax.{0}", global::Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTID));
            sb.Append(string.Format(", IncidentTrax.{0}", global::Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTTRAXID));
            sb.Append(" FROM Trax INNER JOIN IncidentTrax ON");
            // The trailing space after the join condition separates it from the WHERE keyword
            // appended below, which has no leading space.
            sb.Append(string.Format(" Trax.{0} = IncidentTrax.{1} ",
                global::Elledor.DataAccess.Model.Incident.Trax.C_TRAXID, global::Elledor.DataAccess.Model.Incident.IncidentTrax.C_TRAXID));

            Parameter incidentPar = new Parameter(string.Format("IncidentTrax.{0}", global::Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTID),
                                                    Parameter.DataType.Int32, (object)incidentID, "@IncidentID");
            Parameter rttPar = new Parameter(string.Format("Trax.{0}", global::Elledor.DataAccess.Model.Incident.Trax.C_REFERENCETRAXTYPEID),
                                                    Parameter.DataType.Int32, (object)(int)rtt, "@TraxType");

            AddSelectParameter(incidentPar);
            AddSelectParameter(rttPar);

            sb.Append("WHERE ");
            sb.Append(incidentPar.Clause);
            sb.Append(" AND ");
            sb.Append(rttPar.Clause);

            this.SelectCommandText = sb.ToString();

            // Fill view
            this.Fill();
        }
    }
}
