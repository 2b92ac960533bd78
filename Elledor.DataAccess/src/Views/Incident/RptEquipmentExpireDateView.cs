/*
 * Loads equipment credentials for one incident, with the equipment's identity code, make, model,
 * description and organization. The results can optionally be limited to credentials whose
 * ExpireDate falls in a date range. filterDataTable then keeps only the latest-issued credential
 * of each IncidentTraxID. The query is built and run first, and the filter pass then walks the
 * sorted DataTable.
 */
using System;
using System.Text;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
   public class RptEquipmentExpireDateView : View
   {
      public DataTable filterDataTable;
      public RptEquipmentExpireDateView() : base("Incident", "RptEquipmentExpireDateView") { }

      public void Fill(int incidentID, DateTime fromDate, DateTime toDate,bool rangeEnabled)
      {
         RptActiveCredentialView view = new RptActiveCredentialView();
         view.Fill(incidentID);

         Parameter p = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
         AddSelectParameter(p);

         StringBuilder sqlText = new StringBuilder();
         sqlText.Append("select p.IdentityCode, ");
         sqlText.Append("p.MfgMake, ");
         sqlText.Append("p.Model, ");
         sqlText.Append("p.Description, ");
         sqlText.Append("o.name as Organization, ");
         sqlText.Append("c.IssueDate, ");
         sqlText.Append("c.ExpireDate, ");
         sqlText.Append("c.AccessRole, ");
         sqlText.Append("c.AccessLevel, ");
         sqlText.Append("i.IncidentTraxID ");
         sqlText.Append("from TraxEquipment p ");
         sqlText.Append("inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");
         sqlText.Append("inner join IncidentTrax i on p.TraxID = i.TraxID ");
         sqlText.Append("inner join IncidentCredential c on i.IncidentTraxID = c.IncidentTraxID ");
         sqlText.Append(" where ");
         sqlText.Append(p.Clause);
         // When rangeEnabled is false, fromDate and toDate are ignored and credentials with any
         // expiry date are returned.
         if (rangeEnabled)
         {
            // The range is inclusive at both ends and compares against the dates converted to UTC,
            // passed as parameters.
            Parameter fromParm = new Parameter(IncidentCredentialTable.ExpireDateCol, fromDate.ToUniversalTime(), Parameter.Operator.GTE, "@FromDate", "c");
            Parameter toParm = new Parameter(IncidentCredentialTable.ExpireDateCol, toDate.ToUniversalTime(), Parameter.Operator.LTE, "@ToDate", "c");
            AddSelectParameter(fromParm);
            AddSelectParameter(toParm);
            sqlText.Append(" and ").Append(fromParm.Clause).Append(" and ").Append(toParm.Clause).Append(' ');
         }
         // Sorting by IncidentTraxID and then by descending IssueDate is what lets the loop below
         // keep the newest credential per trax.
         sqlText.Append(" order by i.incidenttraxid, issuedate desc ");
         SelectCommandText = sqlText.ToString();
         Fill();


         // Writing a filter to get the recent entry for the active credential.
         int recentIncidentTraxID = 0;
         // For rows (5, May), (5, April), (8, June) the filter keeps (5, May) and (8, June). The
         // date range is applied in SQL before this step, so the kept row is the newest one within
         // the range.
         filterDataTable = DataTable.Clone();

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
