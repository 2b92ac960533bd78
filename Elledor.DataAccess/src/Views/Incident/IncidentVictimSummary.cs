/*
 * Lists the evacuees tracked in one incident with their identity code, names, class and assigned
 * location, sorted by last name. Fill and FillByVictim both clear the view and call BeginFill,
 * which registers the evacuee-type and incident parameters and starts the where text. FillByVictim
 * then appends optional prefix filters. Both finish with EndFill, which adds the ordering, stores
 * the where text and runs the base Fill. IncidentVictimSummaryRow wraps each result row and reads
 * its columns with a fallback of int.MinValue or an empty string.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System.Text;

    using Elledor.DataAccess.Common;

    public class IncidentVictimSummary : View
    {
        public const string VIEW_NAME = "IncidentVictimSummary";

        public IncidentVictimSummaryRow this[int index]
        {
            // Each call builds a new wrapper around the DataRow at that position; there is no
            // range check here, so a bad index fails inside DataTable.Rows.
            get { return new IncidentVictimSummaryRow(this, this.DataTable.Rows[index]); }
        }

        public IncidentVictimSummary()
            : base("Incident", VIEW_NAME)
        {
            // The left join on Location keeps people with no assigned location; their Location
            // column is then null, and the row wrapper reads it with an empty-string fallback.
            this.SelectCommandText = "select tp.TraxID, tp.IdentityCode, tp.LastName, tp.FirstName, tp.Class, l.Name as Location "
                                     + "from Trax t "
                                     + "inner join TraxPerson tp on tp.TraxID = t.TraxID "
                                     + "inner join IncidentTrax it on t.TraxID = it.TraxID "
                                     + "left join Location l on l.LocationID = it.AssignedLocationID ";
        }

        public void Fill(int incidentID)
        {
            // Clear runs before BeginFill registers its select parameters, so each fill starts
            // from a cleared view.
            this.Clear();

            var sb = this.BeginFill(incidentID);

            this.EndFill(sb);
        }

        public void FillByVictim(
            int incidentID,
            string lastName,
            string firstName,
            string identityCode,
            string location)
        {
            this.Clear();

            var sb = this.BeginFill(incidentID);

            // Each non-empty argument adds a prefix match, for example a last name of O'Ne becomes
            // (tp.<last name column> like 'O''Ne%'). Null or empty arguments add nothing, so with
            // all four empty the result is the same as Fill.
            AddLikeClause(sb, "tp", global::Elledor.DataAccess.Model.Incident.TraxPerson.C_LASTNAME, lastName);
            AddLikeClause(sb, "tp", global::Elledor.DataAccess.Model.Incident.TraxPerson.C_FIRSTNAME, firstName);
            AddLikeClause(sb, "tp", global::Elledor.DataAccess.Model.Incident.TraxPerson.C_IDENTITYCODE, identityCode);
            AddLikeClause(sb, "l", global::Elledor.DataAccess.Model.Incident.Location.C_NAME, location);

            this.EndFill(sb);
        }

        /// <summary>
        /// Returns a builder already holding " where &lt;evacuee clause&gt; and &lt;incident
        /// clause&gt;", which callers extend with " and ..." pieces before passing it to EndFill.
        /// </summary>
        private StringBuilder BeginFill(int incidentID)
        {
            // Keeps only records whose reference type is Evacuee, so other tracked kinds in the
            // incident are left out.
            var traxIdType = new Parameter(
                global::Elledor.DataAccess.Model.Incident.TraxTable.ColumnsDict[global::Elledor.DataAccess.Model.Incident.Trax.C_REFERENCETRAXTYPEID],
                (int)global::Elledor.DataAccess.Model.Incident.TraxType.Evacuee,
                Parameter.Operator.EQ,
                "t");
            // The "it" alias here and the "t" alias above must match the aliases used in
            // SelectCommandText, or the clauses name unknown tables.
            var incidentParam = new Parameter(
                global::Elledor.DataAccess.Model.Incident.IncidentTraxTable.ColumnsDict[global::Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTID],
                incidentID,
                Parameter.Operator.EQ,
                "it");

            this.AddSelectParameter(traxIdType);
            this.AddSelectParameter(incidentParam);

            var sb = new StringBuilder();
            sb.Append(" where ");
            sb.Append(traxIdType.Clause);
            sb.Append(" and ");
            sb.Append(incidentParam.Clause);

            return sb;
        }

        private void EndFill(StringBuilder sb)
        {
            // The ordering is appended after every filter clause because it must close the where
            // text.
            sb.Append(" order by tp.");
            sb.Append(global::Elledor.DataAccess.Model.Incident.TraxPerson.C_LASTNAME);

            this.SelectWhereText = sb.ToString();

            this.Fill();
        }

        /// <summary>
        /// Only the value has its single quotes doubled; alias and column name are inserted as
        /// given, and the trailing % makes it a starts-with match.
        /// </summary>
        private static void AddLikeClause(StringBuilder sb, string alias, string colName, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                sb.Append(" and (");
                sb.Append(alias);
                sb.Append('.');
                sb.Append(colName);
                sb.Append(" like '");
                sb.Append(value.Replace("'", "''"));
                sb.Append("%')");
            }
        }
    }

    public class IncidentVictimSummaryRow : Row
    {
        public IncidentVictimSummaryRow(Table table, System.Data.DataRow row)
            : base(table, row)
        {
        }

        public int TraxID
        {
            // int.MinValue is the fallback passed for TraxID.
            get { return this.GetField<int>(global::Elledor.DataAccess.Model.Incident.TraxPerson.C_TRAXID, int.MinValue); }
        }

        public string IdentityCode
        {
            get { return this.GetField<string>(global::Elledor.DataAccess.Model.Incident.TraxPerson.C_IDENTITYCODE, string.Empty); }
        }

        public string LastName
        {
            get { return this.GetField<string>(global::Elledor.DataAccess.Model.Incident.TraxPerson.C_LASTNAME, string.Empty); }
        }

        public string FirstName
        {
            get { return this.GetField<string>(global::Elledor.DataAccess.Model.Incident.TraxPerson.C_FIRSTNAME, string.Empty); }
        }

        public string Location
        {
            // Location is read by the alias given to l.Name in the select list, not by a model
            // column constant.
            get { return this.GetField<string>("Location", string.Empty); }
        }

        public string Class
        {
            get { return this.GetField<string>("Class", string.Empty); }
        }
    }
}
