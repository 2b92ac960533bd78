/*
 * Adapts a tag-model Organization or a scanned IBarcodeOrganization to the codes and name that
 * CreateSalamanderIdentity passes to SalIdentityOrganization. Each getter tests the model type
 * first and the barcode interface second. String getters return null when neither matches, except
 * CategoryCode, which falls back to the name of ResourceCategory.None. The category is offered
 * both as a code string and as the integer value of a ResourceCategory, converting the barcode's
 * ORGType when needed.
 */
using ScannerTags = Elledor.App.Common.Barcode;
using Elledor.Tags;
using ValidateTags = Elledor.App.Common.Validate.Proxy;

namespace Elledor.Common.ScanHandling
{
    public sealed class OrganizationWrapper : ScanWrapper
    {
        /* Constructors */
        public OrganizationWrapper(object organization) : base(organization)
        { 
            if (!(organization is Organization || organization is ScannerTags.IBarcodeOrganization))
            { throw new System.ArgumentException("Unsupported type."); }
        }

        /* Properties */
        public string CountryCode
        {
            get
            {
                var source = this.Source;

                if (source is Organization)
                {
                    return ((Organization)source).CountryCode;
                }
                if (source is ScannerTags.IBarcodeOrganization)
                {
                    return ((ScannerTags.IBarcodeOrganization)source).ORGCountry;
                }

                return null;
            }
        }

        protected override ValidateTags.SalIdentity CreateSalamanderIdentity()
        {
            // Unlike the other wrappers, this identity uses no organization wrapper; this object's
            // own country, territory, category and identity codes plus Name are passed directly.
            return new ValidateTags.SalIdentityOrganization(
                this.CountryCode,
                this.TerritoryCode,
                this.CategoryCode,
                this.IdentityCode,
                this.Name,
                System.Int32.MinValue
            );
        }

        public string IdentityCode
        {
            get
            {
                var source = this.Source;

                if (source is Organization)
                {
                    return ((Organization)source).IdentityCode;
                }
                if (source is ScannerTags.IBarcodeOrganization)
                {
                    return ((ScannerTags.IBarcodeOrganization)source).ORGID;
                }

                return null;
            }
        }

        public string Name
        {
            get
            {
                var source = this.Source;

                if (source is Organization)
                {
                    return ((Organization)source).Name;
                }
                // Name tests IResourceBarcode rather than IBarcodeOrganization, so a barcode
                // organization that does not implement IResourceBarcode yields a null Name, which
                // then flows into the identity.
                if (source is ScannerTags.IResourceBarcode)
                {
                    return ((ScannerTags.IResourceBarcode)source).ORGName;
                }

                return null;
            }
        }

        public string CategoryCode
        {
            get
            {
                var source = this.Source;

                if (source is Organization)
                {
                    // A model category is rendered through GetAltCode, while a barcode's ORGType
                    // string is returned as scanned.
                    return ((Organization)source).Category.GetAltCode();
                }
                if (source is ScannerTags.IBarcodeOrganization)
                {
                    return ((ScannerTags.IBarcodeOrganization)source).ORGType;
                }

                // Enum ToString gives the member name, so this fallback is the string "None".
                return ResourceCategory.None.ToString();
            }
        }

        public int CategoryCodeID
        {
            get
            {
                // Starting at ResourceCategory.None means an unmatched source gives
                // (int)ResourceCategory.None. A barcode's ORGType string goes through
                // GetResourceCategory before the cast.
                var category = ResourceCategory.None;
                var source = this.Source;

                if (source is Organization)
                {
                    category = ((Organization)source).Category;
                }
                else if (source is ScannerTags.IBarcodeOrganization)
                {
                    category = ((ScannerTags.IBarcodeOrganization)source).ORGType.GetResourceCategory();
                }

                return (int)category;
            }
        }

        public string TerritoryCode
        {
            get
            {
                var source = this.Source;

                if (source is Organization)
                {
                    return ((Organization)source).TerritoryCode;
                }
                if (source is ScannerTags.IBarcodeOrganization)
                {
                    // The barcode's territory comes from its ORGState field.
                    return ((ScannerTags.IBarcodeOrganization)source).ORGState;
                }

                return null;
            }
        }
    }
}
