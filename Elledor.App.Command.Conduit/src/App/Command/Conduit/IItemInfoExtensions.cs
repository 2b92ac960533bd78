using Elledor.Common.Interfaces.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.App.Command.Conduit
{
    static class IItemInfoExtensions
    {
        // When an IItemInfo is provided by a reader, it may need have its organization filled in and
        // transformed to a DB record.
        public static TraxOrganization GetDBOrganization(this IItemInfo self, TableCache tc)
        {
            // Items without an organization have no record to look up.
            if (self.Organization == null)
            {
                return null;
            }

            // Only OrgInfo carries a category, and an already known type is never overwritten.
            if (self.Organization is OrgInfo && string.IsNullOrEmpty(self.Organization.OrgType))
            {
                var org = self.Organization as OrgInfo;

                if (org.OrgCategoryID.HasValue)
                {
                    var table = tc.GetTable<ReferenceTable>(false);

                    // Looks in the cached table first, then loads the row; a category that exists
                    // in neither throws instead of returning null.
                    var reference = table.SelectFirstByPk(org.OrgCategoryID.Value);
                    if (reference == null)
                    {
                        reference = table.FillByPk(org.OrgCategoryID.Value, false);
                        if (reference == null)
                        {
                            throw new System.NotSupportedException(string.Format("The organization category '{0}' for '{1}' cannot be found.", org.OrgCategoryID, self.TraxID));
                        }
                    }

                    // The AlternateCode is the canonical string ID used in the DB and trax.
                    self.Organization.OrgType = reference.AlternateCode;
                }
            }

            // A record is sought only when the code, country and type are all present.
            if (string.IsNullOrEmpty(self.Organization.OrgCode) ||
                string.IsNullOrEmpty(self.Organization.OrgCountry) ||
                string.IsNullOrEmpty(self.Organization.OrgType))
            {
                return null;
            }
            
            // The organization ID is likely to change — if it's a new org record (shift),
            // it should be recorded.

            var dbOrg = TraxOrganizationTable.GetOrCreateOrganization(self.Organization.OrgCode, self.Organization.OrgState, self.Organization.OrgType, self.Organization.OrgName, self.IsItemMachineRead, tc);
            // Writes the database ID back onto the item so later reads use the stored record.
            self.Organization.OrgID = dbOrg.TraxID;

            return dbOrg;
        }
    }
}
