/*
 * Selects TraxPerson rows whose own RowStatus is 'R' but which have at least one qualification or
 * PII row whose RowStatus is not 'R'. FillView builds one branch per related table and unions
 * them. Both branches return only person columns, so UNION collapses a person found by both into
 * one row.
 */
using System.Data.Common;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxPersonSyncView : View
    {
        public TraxPersonSyncView() : base("Incident", "TraxPerson") 
        { 
        }

        public void FillView()
        {
            StringBuilder selectString = new StringBuilder();
            // DISTINCT collapses the repeat rows that a person with several qualifications would
            // otherwise produce.
            selectString.Append("SELECT DISTINCT p.TraxID, p.IdentityCode, p.LastName, p.FirstName, p.MiddleName, p.NameTitle, p.NameSuffix, p.Class, p.OrgTraxID, p.OrgRank, p.RowID, p.RowCreated, p.RowVersion, p.RowStatus FROM TraxPerson p ");
            selectString.Append("INNER JOIN traxqualification q on p.traxid = q.traxid ");
            selectString.Append("WHERE q.rowstatus != 'R' and p.rowstatus = 'R' ");
            selectString.Append("UNION ");
            selectString.Append("SELECT DISTINCT p.TraxID, p.IdentityCode, p.LastName, p.FirstName, p.MiddleName, p.NameTitle, p.NameSuffix, p.Class, p.OrgTraxID, p.OrgRank, p.RowID, p.RowCreated, p.RowVersion, p.RowStatus FROM TraxPerson p ");
            selectString.Append("INNER JOIN traxpii pii on p.traxid = pii.traxid ");
            selectString.Append("WHERE pii.rowstatus != 'R' and p.rowstatus = 'R' ");

            SelectCommandText = selectString.ToString();
            Fill();
        }
    }
}
