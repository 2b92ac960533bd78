/*
 * Extends the organization description with an optional category ID. It can be filled from a
 * TraxOrganization record, copied from another organization, or left empty.
 */
using Elledor.Common.Interfaces.Data;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.App.Command.Conduit
{
    public sealed class OrgInfo : OrganizationInfo
    {
        public OrgInfo(TraxOrganization o) : base(true)
        {
            CopyFrom(o);
        }

        public OrgInfo(IOrganization o) : base(o)
        {
            // The category is not part of IOrganization, so it is copied only when the source is
            // another OrgInfo.
            if (o is OrgInfo)
            {
                categoryID = (o as OrgInfo).categoryID;
            }

            ThrowOnInvalidValue = true;
        }

        public OrgInfo() : base(true)
        {
        }

        public int? OrgCategoryID
        {
            get { return categoryID; }
            set { categoryID = value; }
        }
        System.Nullable<int> categoryID;

        public void CopyFrom(TraxOrganization org)
        {
            // A null record leaves every field unchanged.
            if (org != null)
            {
                OrgID = org.TraxID;
                OrgCode = org.IdentityCode;
                OrgName = org.Name;
                OrgType = org.TypeCode;
                // The display names are blanked instead of keeping earlier values. The country is
                // set to a fixed code because none of the record fields read here supply one.
                OrgTypeName = string.Empty;
                OrgState = org.StateTerritoryCode;
                OrgStateName = string.Empty;
                OrgCountry = "ZZ";
                OrgCountryName = string.Empty;
            }
        }
    }
}
