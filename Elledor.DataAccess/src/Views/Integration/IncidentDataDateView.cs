/*
 * Computes the highest RowVersion for one organization as a single value. It draws on the
 * organization's externally sourced locations, child organizations, incidents, incident
 * assignments and incident references, plus its ExternalReference and AppSetting rows.
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Integration
{
    public class IncidentDataDateView : View
    {
        public IncidentDataDateView()
            : base("Incident", "IncidentDataDate")
        {
        }

        public void Fill(int OrgTraxID)
        {
            Parameter pOrgTraxID = new Parameter(ExternalReferenceTable.OrgTraxIDCol, OrgTraxID);
            AddSelectParameter(pOrgTraxID);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Every branch exposes its organization as OrgTraxID: TraxOrganization through
            // ParentOrgTraxID, and assignments and references through their Incident. This lets
            // the one condition on the derived table x filter all sources. The ExternalReference,
            // AppSetting and IncidentReference branches have no IsExternal test. When no rows
            // match, MAX still returns one row, holding NULL.
            sb.Append("select max(RowVersion) as RowVersion from (\r\n                        select OrgTraxID, RowVersion from Location where IsExternal = 1 \r\n                        union \r\n                        select ParentOrgTraxID as OrgTraxID, RowVersion from TraxOrganization where IsExternal = 1 \r\n                        union \r\n                        select OrgTraxID, Rowversion from Incident where IsExternal = 1 \r\n                        union \r\n                        select i.OrgTraxID, a.RowVersion from IncidentAssignment a \r\n                          inner join Incident i on i.incidentid = a.incidentid \r\n                          and i.IsExternal = 1 \r\n                        union \r\n                        select OrgTraxid, RowVersion from ExternalReference \r\n                        union \r\n                        select OrgTraxid, RowVersion from AppSetting\r\n                        union \r\n                        select i.OrgTraxid, r.RowVersion from IncidentReference r\r\n                          inner join Incident i on i.incidentid = r.incidentid \r\n                        ) x where ");
            sb.Append(pOrgTraxID.Clause);

            this.SelectCommandText = sb.ToString();
            Fill();
        }

    }
}
