/*
 * Loads the TraxTeam entries of ORGANIZATION trax type linked to one incident, with a NIMS type
 * description, credential and assignment, and reshapes the loaded rows into per-TraxID lists of
 * display strings. Fill(int) joins Trax to IncidentTrax, TraxTeam, IncidentCredential,
 * IncidentAssignment and TraxAssignment, and left-joins Reference for the NIMS type. It registers
 * the incident and trax-type parameters and runs the base Fill. GetIncidentTeam works on whatever
 * rows that Fill left in the view's table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elledor.DataAccess.Common;
using System.Data;

namespace Elledor.DataAccess.Views.Incident
{
    public class TeamByIncidentView : View
    {
        public TeamByIncidentView()
            : base("Incident", "TeamIncidentView")
        {}

        /// <summary>
        /// Returns one list per distinct TraxID, with the named columns rendered as strings in
        /// columnNames order.
        /// </summary>
        public Dictionary<string, List<string>> GetIncidentTeam(
            string[] columnNames)
        {
            Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();

            // Validate column names
            foreach (string name in columnNames)
            {
                // All names are validated first, so a bad name throws ArgumentException before any
                // output is built.
                if (!this._table.Columns.Contains(name))
                    throw new ArgumentException(
                        string.Format(
                            "TeamByIncidentView.GetIncidentTeam: Column {0} is invalid.",
                            name));
            }

            if (this._table.Rows.Count > 0)
            {
                foreach (DataRow row in this._table.Rows)
                {
                    // The first row per TraxID wins. If rows for TraxIDs 4, 4 and 8 arrive, the
                    // dictionary holds "4" and "8", built from the first and third rows.
                    if (!dict.ContainsKey(DataUtility.ReadInt32(row[Model.Incident.Trax.C_TRAXID]).ToString()))
                    {
                        List<string> list = new List<string>();

                        foreach (string name in columnNames)
                        {
                            // The switch matches the column's full type name. Anything other than
                            // Int32, DateTime or String falls to the default branch and is read as
                            // a string.
                            switch (this._table.Columns[name].DataType.ToString())
                            {
                                case "System.Int32":
                                    // Int32.MinValue doubles as the fallback, and a value equal to
                                    // it is written as an empty string.
                                    int i = DataUtility.ReadInt32(row[name], Int32.MinValue);
                                    list.Add(i != Int32.MinValue ? i.ToString() : string.Empty);
                                    break;

                                case "System.DateTime":
                                    DateTime dt = DataUtility.ReadDateTime(row[name], DateTime.MinValue);
                                    if (dt != DateTime.MinValue)
                                    {
                                        // ToLocalTime converts Utc and Unspecified values from UTC
                                        // to the local zone and leaves Local values as they are.
                                        dt = dt.ToLocalTime();

                                        // Month, day, year and hour carry no leading zeros, and
                                        // only the minute is padded, so 7 minutes past 8:00
                                        // appears as 8:07.
                                        list.Add(
                                            string.Format(
                                                "{0}/{1}/{2} {3}:{4}",
                                                dt.Month.ToString(),
                                                dt.Day.ToString(),
                                                dt.Year.ToString(),
                                                dt.Hour.ToString(),
                                                dt.Minute.ToString("00")));
                                    }
                                    else
                                        list.Add(string.Empty);
                                    break;

                                case "System.String":
                                    list.Add(DataUtility.ReadString(row[name]));
                                    break;

                                default:
                                    list.Add(DataUtility.ReadString(row[name]));
                                    break;
                            }
                        }

                        dict.Add(DataUtility.ReadInt32(row[Model.Incident.Trax.C_TRAXID]).ToString(), list);
                    }
                }
            }

            return dict;
        }

        public void Fill(int incidentID)
        {
            StringBuilder sb = new StringBuilder();

            // Generate Sql statement
            sb.Append("SELECT");
            sb.Append(string.Format(" Trax.{0}", Model.Incident.Trax.C_REFERENCETRAXTYPEID));
            sb.Append(string.Format(", Trax.{0}", Model.Incident.Trax.C_TRAXID));
            sb.Append(string.Format(", IncidentTrax.{0}", Model.Incident.IncidentTrax.C_INCIDENTID));
            sb.Append(string.Format(", IncidentTrax.{0}", Model.Incident.IncidentTrax.C_INCIDENTTRAXID));
            sb.Append(string.Format(", TraxTeam.{0}", Model.Incident.TraxTeam.C_NAME));
            sb.Append(string.Format(", TraxTeam.{0}", Model.Incident.TraxTeam.C_DESIGNATION));
            sb.Append(string.Format(", TraxTeam.{0}", Model.Incident.TraxTeam.C_SUBKIND));
            // The Reference description is aliased to the TraxTeam NIMS type column name, so that
            // column carries the description text rather than the TraxTeam code. The alias also
            // keeps it apart from TraxAssignment's description column.
            sb.Append(string.Format(", rNimsType.{0} as {1}", Model.Incident.Reference.C_DESCRIPTION, Model.Incident.TraxTeam.C_NIMSTYPE));
            sb.Append(string.Format(", TraxTeam.{0}", Model.Incident.TraxTeam.C_IDENTITYCODE));
            sb.Append(string.Format(", IncidentCredential.{0}", Model.Incident.IncidentCredential.C_ACCESSROLE));
            sb.Append(string.Format(", IncidentCredential.{0}", Model.Incident.IncidentCredential.C_ACCESSLEVEL));
            sb.Append(string.Format(", IncidentCredential.{0}", Model.Incident.IncidentCredential.C_ISSUEDATE));
            sb.Append(string.Format(", IncidentCredential.{0}", Model.Incident.IncidentCredential.C_EXPIREDATE));
            sb.Append(string.Format(", TraxAssignment.{0}", Model.Incident.TraxAssignment.C_DESCRIPTION));
            // Inner joins drop any team whose IncidentTrax row lacks a credential or an
            // assignment.
            sb.Append(" FROM Trax INNER JOIN IncidentTrax ON");
            sb.Append(string.Format(" Trax.{0} = IncidentTrax.{1}",
                Model.Incident.Trax.C_TRAXID, Model.Incident.IncidentTrax.C_TRAXID));
            sb.Append(" INNER JOIN TraxTeam ON");
            sb.Append(string.Format(" Trax.{0} = TraxTeam.{1}",
                Model.Incident.Trax.C_TRAXID, Model.Incident.TraxEquipment.C_TRAXID));
            sb.Append(" INNER JOIN IncidentCredential ON");
            sb.Append(string.Format(" IncidentTrax.{0} = IncidentCredential.{1}",
                Model.Incident.IncidentTrax.C_INCIDENTTRAXID, Model.Incident.IncidentCredential.C_INCIDENTTRAXID));
            // The NIMS category test sits in the ON clause rather than in WHERE. A team with no
            // matching Reference row is therefore still returned, with a null NIMS type column.
            sb.Append(" LEFT JOIN Reference rNimsType ON");
            // The category ID is written into the SQL as its integer value rather than passed as a
            // parameter.
            sb.Append(string.Format(" TraxTeam.{0} = rNimsType.{1} AND rNimsType.{2} = {3}",
                Model.Incident.TraxTeam.C_NIMSTYPE, Model.Incident.Reference.C_CODE,
                Model.Incident.Reference.C_REFERENCECATEGORYID, (int)Enum_ReferenceCategory.NIMS_TYPE));
            sb.Append(" INNER JOIN IncidentAssignment ON");
            sb.Append(string.Format(" IncidentTrax.{0} = IncidentAssignment.{1}",
                Model.Incident.IncidentTrax.C_INCIDENTASSIGNMENTID, Model.Incident.IncidentAssignment.C_INCIDENTASSIGNMENTID));
            sb.Append(" INNER JOIN TraxAssignment ON");
            sb.Append(string.Format(" IncidentAssignment.{0} = TraxAssignment.{1}",
                Model.Incident.IncidentAssignment.C_ASSIGNMENTTRAXID, Model.Incident.TraxAssignment.C_TRAXID));

            Parameter incidentPar = new Parameter(string.Format("IncidentTrax.{0}", Model.Incident.IncidentTrax.C_INCIDENTID),
                                                    Parameter.DataType.Int32, (object)incidentID, "@IncidentID");
            // ORGANIZATION limits the Trax rows to that trax type.
            Parameter rttPar = new Parameter(string.Format("Trax.{0}", Model.Incident.Trax.C_REFERENCETRAXTYPEID),
                                                    Parameter.DataType.Int32, (object)(int)Enum_ReferenceTraxType.ORGANIZATION, "@TraxType");

            // Both parameters are registered before the base Fill runs, and their Clause text
            // makes up the WHERE condition below.
            AddSelectParameter(incidentPar);
            AddSelectParameter(rttPar);

            sb.Append(" WHERE ");
            sb.Append(incidentPar.Clause);
            sb.Append(" AND ");
            sb.Append(rttPar.Clause);
            // Rows are sorted by team name, then newest issue date first. Among a team's rows with
            // the same name, the latest credential comes first, and that is the row
            // GetIncidentTeam keeps.
            sb.Append(" ORDER BY  ");
            sb.Append(string.Format(" TraxTeam.{0}", Model.Incident.TraxTeam.C_NAME));
            sb.Append(string.Format(", IncidentCredential.{0} DESC", Model.Incident.IncidentCredential.C_ISSUEDATE));

            SelectCommandText = sb.ToString();

            // Fill view
            Fill();
        }
    }
}
