/*
 * Loads the equipment linked to one incident, with each item's credential and assignment, and
 * turns the loaded rows into lists of display strings keyed by TraxID. Fill(int) builds a SELECT
 * that joins Trax to IncidentTrax, TraxEquipment, IncidentCredential, IncidentAssignment and
 * TraxAssignment. It registers the incident and trax-type parameters with the base view, sets the
 * command text and runs the base Fill. GetIncidentEquipment reads only the rows already held in
 * the view's table, so its output reflects whatever the last Fill loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elledor.DataAccess.Common;
using System.Data;

namespace Elledor.DataAccess.Views.Incident
{
    public class EquipmentByIncidentView : View
    {
        public EquipmentByIncidentView()
            : base("Incident", "EquipmentIncidentView")
        {}

        /// <summary>
        /// Returns one list per distinct TraxID, holding the requested columns as strings in the
        /// order they appear in columnNames.
        /// </summary>
        public Dictionary<string, List<string>> GetIncidentEquipment(
            string[] columnNames)
        {
            Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();

			// Validate column names
			foreach (string name in columnNames)
			{
				// Every name is checked before any row is read, so one unknown column throws
				// ArgumentException and no partial dictionary is built.
				if (!this._table.Columns.Contains(name))
					throw new ArgumentException(
						string.Format(
							"EquipmentByIncidentView.GetIncidentEquipment: Column {0} is invalid.",
							name));
			}

            if (this._table.Rows.Count > 0)
            {
                foreach (DataRow row in this._table.Rows)
                {
                    // Only the first row seen for a TraxID is kept, and later rows with the same
                    // TraxID are skipped. For rows with TraxIDs 12, 12 and 30, the result has keys
                    // "12" and "30", built from the first and third rows.
                    if (!dict.ContainsKey(DataUtility.ReadInt32(row[global::Elledor.DataAccess.Model.Incident.Trax.C_TRAXID]).ToString()))
                    {
                        List<string> list = new List<string>();

                        // One string is added per requested column, so an empty columnNames array
                        // yields an empty list for each TraxID.
                        foreach (string name in columnNames)
                        {
                            // DataType.ToString gives the full type name, such as System.Int32.
                            // Any type not listed here goes to the default case and is read as a
                            // string.
                            switch (this._table.Columns[name].DataType.ToString())
                            {
                                case "System.Int32":
                                    // Int32.MinValue is the fallback, and any value equal to it,
                                    // whether read or stored, is written as an empty string. A
                                    // value of 42 becomes "42".
                                    int i = DataUtility.ReadInt32(row[name], Int32.MinValue);
                                    list.Add(i != Int32.MinValue ? i.ToString() : string.Empty);
                                    break;

                                case "System.DateTime":
                                    DateTime dt = DataUtility.ReadDateTime(row[name], DateTime.MinValue);
                                    if (dt != DateTime.MinValue)
                                    {
                                        // ToLocalTime treats Utc and Unspecified values as UTC and
                                        // shifts them by the machine's local offset; Local values
                                        // are left unchanged.
                                        dt = dt.ToLocalTime();

                                        // Month, day, year and hour are written without leading
                                        // zeros, and the hour is on the 24-hour clock. Only the
                                        // minute is padded, so 7 minutes past 14:00 prints as
                                        // 14:07.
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

                        dict.Add(DataUtility.ReadInt32(row[global::Elledor.DataAccess.Model.Incident.Trax.C_TRAXID]).ToString(), list);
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
            sb.Append(string.Format(" Trax.{0}", global::Elledor.DataAccess.Model.Incident.Trax.C_REFERENCETRAXTYPEID));
            sb.Append(string.Format(", Trax.{0}", global::Elledor.DataAccess.Model.Incident.Trax.C_TRAXID));
            sb.Append(string.Format(", IncidentTrax.{0}", global::Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTID));
            sb.Append(string.Format(", IncidentTrax.{0}", global::Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTTRAXID));
            sb.Append(string.Format(", TraxEquipment.{0}", global::Elledor.DataAccess.Model.Incident.TraxEquipment.C_DESCRIPTION));
            sb.Append(string.Format(", TraxEquipment.{0}", global::Elledor.DataAccess.Model.Incident.TraxEquipment.C_MFGMAKE));
            sb.Append(string.Format(", TraxEquipment.{0}", global::Elledor.DataAccess.Model.Incident.TraxEquipment.C_MODEL));
            sb.Append(string.Format(", TraxEquipment.{0}", global::Elledor.DataAccess.Model.Incident.TraxEquipment.C_TYPE));
            sb.Append(string.Format(", TraxEquipment.{0}", global::Elledor.DataAccess.Model.Incident.TraxEquipment.C_IDENTITYCODE));
            sb.Append(string.Format(", IncidentCredential.{0}", global::Elledor.DataAccess.Model.Incident.IncidentCredential.C_ACCESSROLE));
            sb.Append(string.Format(", IncidentCredential.{0}", global::Elledor.DataAccess.Model.Incident.IncidentCredential.C_ACCESSLEVEL));
            sb.Append(string.Format(", IncidentCredential.{0}", global::Elledor.DataAccess.Model.Incident.IncidentCredential.C_ISSUEDATE));
            sb.Append(string.Format(", IncidentCredential.{0}", global::Elledor.DataAccess.Model.Incident.IncidentCredential.C_EXPIREDATE));
            // TraxAssignment's description is renamed Assignment so it does not collide with the
            // TraxEquipment description column selected above.
            sb.Append(string.Format(", TraxAssignment.{0} as Assignment", global::Elledor.DataAccess.Model.Incident.TraxAssignment.C_DESCRIPTION));
            // All joins are inner joins, so equipment linked to the incident but lacking a
            // credential row or an assignment row is left out of the result.
            sb.Append(" FROM Trax INNER JOIN IncidentTrax ON");
            sb.Append(string.Format(" Trax.{0} = IncidentTrax.{1}",
                global::Elledor.DataAccess.Model.Incident.Trax.C_TRAXID, global::Elledor.DataAccess.Model.Incident.IncidentTrax.C_TRAXID));
            sb.Append(" INNER JOIN TraxEquipment ON");
            sb.Append(string.Format(" Trax.{0} = TraxEquipment.{1}",
                global::Elledor.DataAccess.Model.Incident.Trax.C_TRAXID, global::Elledor.DataAccess.Model.Incident.TraxEquipment.C_TRAXID));
            sb.Append(" INNER JOIN IncidentCredential ON");
            sb.Append(string.Format(" IncidentTrax.{0} = IncidentCredential.{1}",
                global::Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTTRAXID, global::Elledor.DataAccess.Model.Incident.IncidentCredential.C_INCIDENTTRAXID));
            sb.Append(" INNER JOIN IncidentAssignment ON");
            sb.Append(string.Format(" IncidentTrax.{0} = IncidentAssignment.{1}",
                global::Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTASSIGNMENTID, global::Elledor.DataAccess.Model.Incident.IncidentAssignment.C_INCIDENTASSIGNMENTID));
            sb.Append(" INNER JOIN TraxAssignment ON");
            sb.Append(string.Format(" IncidentAssignment.{0} = TraxAssignment.{1}",
                global::Elledor.DataAccess.Model.Incident.IncidentAssignment.C_ASSIGNMENTTRAXID, global::Elledor.DataAccess.Model.Incident.TraxAssignment.C_TRAXID));

            Parameter incidentPar = new Parameter(string.Format("IncidentTrax.{0}", global::Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTID),
                                                    Parameter.DataType.Int32, (object)incidentID, "@IncidentID");
            // The trax type is fixed to Equipment, which limits the Trax rows to equipment
            // entries.
            Parameter rttPar = new Parameter(string.Format("Trax.{0}", global::Elledor.DataAccess.Model.Incident.Trax.C_REFERENCETRAXTYPEID),
                                                    Parameter.DataType.Int32, (object)(int)Enum_ReferenceTraxType.Equipment, "@TraxType");

            // Both parameters are registered with the base view before its Fill runs. Their Clause
            // text forms the WHERE condition below, which keeps the query and its parameter list
            // in step.
            AddSelectParameter(incidentPar);
            AddSelectParameter(rttPar);

            sb.Append(" WHERE ");
            sb.Append(incidentPar.Clause);
            sb.Append(" AND ");
            sb.Append(rttPar.Clause);
            // Rows are sorted by description, then newest issue date first. Among the rows of one
            // TraxID that share a description, the latest credential therefore comes first, and
            // that is the row GetIncidentEquipment keeps.
            sb.Append(" ORDER BY  ");
            sb.Append(string.Format(" TraxEquipment.{0}", global::Elledor.DataAccess.Model.Incident.TraxEquipment.C_DESCRIPTION));
            sb.Append(string.Format(", IncidentCredential.{0} DESC", global::Elledor.DataAccess.Model.Incident.IncidentCredential.C_ISSUEDATE));


            SelectCommandText = sb.ToString();

            // Fill view
            Fill();
        }
    }
}
