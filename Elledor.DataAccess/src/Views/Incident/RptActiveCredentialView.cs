/*
 * Loads the credentials of people in one incident, with their name, rank and organization.
 * Afterwards filterDataTable keeps only the latest-issued credential for each IncidentTraxID. Fill
 * runs the query into DataTable first, and the filter pass depends on its sort order.
 */
using System.Text;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
   public class RptActiveCredentialView : View
   {
      public DataTable filterDataTable;
      public RptActiveCredentialView() : base("Incident", "RptActiveCredentialView") { }

      public void Fill(int incidentID)
      {
         Parameter p = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
         AddSelectParameter(p);

         StringBuilder sqlText = new StringBuilder();
         sqlText.Append("select p.LastName, ");
         sqlText.Append("p.FirstName, ");
         sqlText.Append("p.orgrank as Rank, ");
         sqlText.Append("o.name as Organization, ");
         sqlText.Append("c.IssueDate, ");
         sqlText.Append("c.ExpireDate, ");
         sqlText.Append("c.AccessRole, ");
         sqlText.Append("c.AccessLevel, ");
         sqlText.Append("i.IncidentTraxID ");
         sqlText.Append("from TraxPerson p ");
         sqlText.Append("inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");
         sqlText.Append("inner join IncidentTrax i on p.TraxID = i.TraxID ");
         sqlText.Append("inner join IncidentCredential c on i.IncidentTraxID = c.IncidentTraxID ");
         sqlText.Append(" where ");
         sqlText.Append(p.Clause);
         // Sorting by IncidentTraxID and then by newest IssueDate puts each trax's latest
         // credential first in its group, which the filter below relies on.
         sqlText.Append(" order by i.incidenttraxid, issuedate desc ");

         SelectCommandText = sqlText.ToString();
         Fill();

         // Writing a filter to get the recent entry for the active credential.
         int recentIncidentTraxID = 0;
         // Clone copies only the schema, so filterDataTable starts empty with the same columns.
         filterDataTable = DataTable.Clone();

         // Keeps the first row of each run of equal IDs. For rows (7, March), (7, January), (9,
         // February) it imports (7, March) and (9, February). Comparing only with the previous ID
         // is enough because the sort makes equal IDs adjacent.
         foreach (DataRow row in DataTable.Rows)
         {
            int incidentTraxID = (int)row["IncidentTraxID"];

            // Skip if already added
            if (recentIncidentTraxID == incidentTraxID) continue;

            filterDataTable.ImportRow(row);
            recentIncidentTraxID = incidentTraxID;
         }
      }
   }
}
