/*
 * Fetches the newest verify-history record for one trax. It is limited either to incidents linked
 * under a command incident, or to a given list of incidents with an optional start time. Both
 * overloads clear the view, set a where text after the fixed select text and run Fill. They return
 * the row wrapped, or null when nothing matched.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Model.Incident;

    public class LatestVerifyHistoryView : View
    {
        public LatestVerifyHistoryView()
            : base("Incident", "LatestVerifyHistory")
        {
            // top 1 combined with the "order by vh.activitydate desc" each overload appends leaves
            // at most the single latest row.
            this.SelectCommandText = "select top 1 vh.* from incidenttraxverifyhistory vh "
                                     + "inner join incidenttrax it on vh.incidenttraxid = it.incidenttraxid";
        }

        public IncidentTraxVerifyHistory this[int index]
        {
            get
            {
                if (index < 0 || this.DataTable.Rows.Count <= index)
                    throw new ArgumentOutOfRangeException();

                return new IncidentTraxVerifyHistory(this, this.DataTable.Rows[0]);
            }
        }

        public IncidentTraxVerifyHistory Fill(int entityTraxID, int commandIncidentID)
        {
            this.Clear(true);

            var sb = new StringBuilder(192);
            sb.Append(" where it.traxid = ").Append(entityTraxID);
            // The subquery keeps only incidents whose link names commandIncidentID as parent.
            sb.Append(" and it.incidentid in (select incidentid from incidentlink where parentincidentid = ");
            sb.Append(commandIncidentID);
            sb.Append(") order by vh.activitydate desc");

            this.SelectWhereText = sb.ToString();

            this.Fill();

            return this.DataTable.Rows.Count == 1 ? this[0] : null;
        }

        public IncidentTraxVerifyHistory Fill(DateTime? minActivityDate, int entityTraxID, IEnumerable<int> incidentIDs)
        {
            this.Clear(true);

            var sb = new StringBuilder();
            sb.Append(" where it.traxid = ").Append(entityTraxID);

            // Null means no lower time bound; otherwise only records strictly after the time,
            // formatted to milliseconds, are kept.
            if (minActivityDate.HasValue)
            {
                sb.Append(" and vh.activitydate > '");
                sb.Append(minActivityDate.Value.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                sb.Append('\'');
            }

            sb.Append(" and it.incidentid ");
            // This overload writes the incident list straight into sb after " and it.incidentid ".
            DataUtility.ItemsToSQLInString(incidentIDs, sb, false);

            sb.Append(" order by vh.activitydate desc");

            this.SelectWhereText = sb.ToString();

            this.Fill();

            return this.DataTable.Rows.Count == 1 ? this[0] : null;
        }
    }
}
