/*
 * Loads the responders linked to one incident, with each person's credential and assignment, and
 * reshapes the loaded rows into lists of display strings keyed by TraxID. Fill(int) joins Trax to
 * IncidentTrax, TraxPerson, IncidentCredential, IncidentAssignment and TraxAssignment. It
 * registers the incident and responder-type parameters with the base view and runs the base Fill.
 * GetIncidentResponders only reads rows already in the view's table, so it reflects the most
 * recent Fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elledor.DataAccess.Common;
using System.Data;

namespace Elledor.DataAccess.Views.Incident
{
    public class RespondersByIncidentView : View
    {
        public RespondersByIncidentView()
            : base("Incident", "ResponderIncidentView")
        {}

        /// <summary>
        /// Builds one list of column values per distinct TraxID, in the order the names appear in
        /// columnNames.
        /// </summary>
        public Dictionary<string, List<string>> GetIncidentResponders(
            string[] columnNames)
        {
            Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();

			// Validate column names
			foreach (string name in columnNames)
			{
				// A single unknown name throws ArgumentException before any row is processed.
				if (!this._table.Columns.Contains(name))
					throw new ArgumentException(
						string.Format(
							"RespondersByIncidentView.GetIncidentResponders: Column {0} is invalid.",
							name));
			}

            if (this._table.Rows.Count > 0)
            {
                foreach (DataRow row in this._table.Rows)
                {
                    // A TraxID already in the dictionary is skipped, so each responder contributes
                    // only its first row. Rows with TraxIDs 7, 9 and 7 give keys "7" and "9" from
                    // the first two rows.
                    if (!dict.ContainsKey(DataUtility.ReadInt32(row[global::Elledor.DataAccess.Model.Incident.Trax.C_TRAXID]).ToString()))
                    {
                        List<string> list = new List<string>();

                        foreach (string name in columnNames)
                        {
                            // The switch compares the column's full .NET type name. Types other
                            // than Int32, DateTime and String use the default branch, which reads
                            // them as strings.
                            switch (this._table.Columns[name].DataType.ToString())
                            {
                                case "System.Int32":
                                    // A result of Int32.MinValue, which is also the fallback
                                    // passed in, is written as an empty string.
                                    int i = DataUtility.ReadInt32(row[name], Int32.MinValue);
									list.Add(i != Int32.MinValue ? i.ToString() : string.Empty);
									break;

                                case "System.DateTime":
									DateTime dt = DataUtility.ReadDateTime(row[name], DateTime.MinValue);
									// DateTime.MinValue, the fallback passed in, produces an empty
									// string instead of a formatted date.
									if (dt != DateTime.MinValue)
                                    {
										// ToLocalTime treats Unspecified and Utc values as UTC, so
										// stored times are shown in the machine's local zone.
										dt = dt.ToLocalTime();

										// Only the minute is zero-padded: 9:05 in the evening is
										// written as 21:05, and a single-digit month or day has no
										// leading zero.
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
            sb.Append(string.Format(", TraxPerson.{0}", global::Elledor.DataAccess.Model.Incident.TraxPerson.C_LASTNAME));
            sb.Append(string.Format(", TraxPerson.{0}", global::Elledor.DataAccess.Model.Incident.TraxPerson.C_FIRSTNAME));
            sb.Append(string.Format(", TraxPerson.{0}", global::Elledor.DataAccess.Model.Incident.TraxPerson.C_IDENTITYCODE));
            sb.Append(string.Format(", TraxPerson.{0}", global::Elledor.DataAccess.Model.Incident.TraxPerson.C_ORGRANK));
            sb.Append(string.Format(", IncidentCredential.{0}", global::Elledor.DataAccess.Model.Incident.IncidentCredential.C_ACCESSROLE));
            sb.Append(string.Format(", IncidentCredential.{0}", global::Elledor.DataAccess.Model.Incident.IncidentCredential.C_ACCESSLEVEL));
            sb.Append(string.Format(", IncidentCredential.{0}", global::Elledor.DataAccess.Model.Incident.IncidentCredential.C_ISSUEDATE));
            sb.Append(string.Format(", IncidentCredential.{0}", global::Elledor.DataAccess.Model.Incident.IncidentCredential.C_EXPIREDATE));
            sb.Append(string.Format(", TraxAssignment.{0}", global::Elledor.DataAccess.Model.Incident.TraxAssignment.C_DESCRIPTION));
            // Inner joins drop any responder whose IncidentTrax row has no credential or no
            // assignment.
            sb.Append(" FROM Trax INNER JOIN IncidentTrax ON");
            sb.Append(string.Format(" Trax.{0} = IncidentTrax.{1}",
                global::Elledor.DataAccess.Model.Incident.Trax.C_TRAXID, global::Elledor.DataAccess.Model.Incident.IncidentTrax.C_TRAXID));
            sb.Append(" INNER JOIN TraxPerson ON");
            sb.Append(string.Format(" Trax.{0} = TraxPerson.{1}",
                global::Elledor.DataAccess.Model.Incident.Trax.C_TRAXID, global::Elledor.DataAccess.Model.Incident.TraxPerson.C_TRAXID));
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
            // The trax type is fixed to Responder, which limits the Trax rows to that type.
            Parameter rttPar = new Parameter(string.Format("Trax.{0}", global::Elledor.DataAccess.Model.Incident.Trax.C_REFERENCETRAXTYPEID),
                                                    Parameter.DataType.Int32, (object)(int)Enum_ReferenceTraxType.Responder, "@TraxType");

            // Parameters are registered before the base Fill runs, and their Clause text forms the
            // WHERE condition below.
            AddSelectParameter(incidentPar);
            AddSelectParameter(rttPar);

            sb.Append(" WHERE ");
            sb.Append(incidentPar.Clause);
            sb.Append(" AND ");
            sb.Append(rttPar.Clause);
            // Rows are sorted by last name, then newest issue date first. Among a responder's rows
            // that share a last name, the most recently issued credential comes first, and that is
            // the row GetIncidentResponders keeps.
            sb.Append(" ORDER BY  ");
            sb.Append(string.Format(" TraxPerson.{0}", global::Elledor.DataAccess.Model.Incident.TraxPerson.C_LASTNAME));
            sb.Append(string.Format(", IncidentCredential.{0} DESC", global::Elledor.DataAccess.Model.Incident.IncidentCredential.C_ISSUEDATE));

            this.SelectCommandText = sb.ToString();

            // Fill view
            this.Fill();
        }
    }
}
