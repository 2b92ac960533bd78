/*
 * Extension methods that fill organization and qualification data from scanned tags and barcodes.
 * CopyFrom copies a tag's Organization into an existing OrgInfo. GetOrganization builds a new
 * OrgInfo from whichever interface a ScanWrapper's Source implements. SetQualifications adds a
 * tag's qualification codes to a resource.
 */
using Elledor.App.Command.Conduit;
using Elledor.App.Common.Barcode;
using Elledor.Common.Interfaces.Data;
using Elledor.Tags;

namespace Elledor.Common.ScanHandling {
    public static class OrgInfoExtensions {
        public static void CopyFrom(this OrgInfo self, Organization orgTag) {
            // A None category is stored as Unknown; unlike GetOrganization, this method leaves
            // OrgType unset.
            if (orgTag.Category != ResourceCategory.None) {
                self.OrgCategoryID = (int)orgTag.Category;
            }
            else {
                self.OrgCategoryID = (int)ResourceCategory.Unknown;
            }

            self.OrgCode = orgTag.IdentityCode;
            self.OrgCountry = orgTag.CountryCode;
            self.OrgName = orgTag.Name;
            self.OrgState = orgTag.TerritoryCode;
        }
    }

    public static class IResourceInfoExtensions {
        public static void SetQualifications(this IResourceInfo self, QualifiedResourceTag tag) {
            // A null tag, or one with no qualifications, adds nothing; codes are added to whatever
            // the collection already holds.
            if (tag != null && tag.Qualifications.Count > 0) {
                foreach (Qualification q in tag.Qualifications)
                    self.Qualifications.Add(q.Code);
            }
        }
    }


    internal static class ScanWrapperExtensions {
        public static OrgInfo GetOrganization(this ScanWrapper self) {
            if (self == null) return null;

            OrgInfo result = null;

            object source = self.Source;
            // The organizational tag is checked first, so a source implementing both interfaces is
            // read as a tag; a None category passes through unchanged here, unlike CopyFrom.
            if (source is IOrganizationalTag) {
                var orgTag = (source as IOrganizationalTag).Organization;
                result = new OrgInfo() {
                    OrgCategoryID = (int)orgTag.Category,
                    OrgCode = orgTag.IdentityCode,
                    OrgCountry = orgTag.CountryCode,
                    OrgName = orgTag.Name,
                    OrgState = orgTag.TerritoryCode,
                    OrgType = orgTag.Category.GetAltCode()
                };
            }
            else if (source is IBarcodeOrganization) {
                var orgTag = source as IBarcodeOrganization;
                result = new OrgInfo() {
                    OrgCode = orgTag.ORGID,
                    OrgCountry = orgTag.ORGCountry,
                    OrgState = orgTag.ORGState,
                    OrgType = orgTag.ORGType
                };

                // OrgName is filled only for resource barcodes, and OrgCategoryID is not set on
                // this path.
                if (source is IResourceBarcode)
                    result.OrgName = ((IResourceBarcode)source).ORGName;
            }

            // Null when the wrapper is null or its source is neither kind.
            return result;
        }
    }
}
