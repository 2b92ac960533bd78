/*
 * Presents either a tag-model Equipment object or a scanned IEquipmentBarcode through one set of
 * read-only properties, and builds a SalIdentityEquipment from them. Every getter reads Source
 * from the base class. It tests Equipment first and the barcode interface second, and returns null
 * when neither matches. Barcode dates are screened so that missing values and DateTime.MinValue
 * surface as null rather than as real dates. The identity combines the inherited organization's
 * four codes with this object's IdentityCode and Description.
 */
using System;
using Elledor.Tags;
using ScannerTags = Elledor.App.Common.Barcode;
using ValidateTags = Elledor.App.Common.Validate.Proxy;

namespace Elledor.Common.ScanHandling
{
    public sealed class EquipmentWrapper : QualifiedResourceWrapper
    {
        public EquipmentWrapper(object equipment) : base(equipment)
        {
            // Only these two source types are accepted; anything else fails this test and throws
            // ArgumentException.
            if (!(equipment is Equipment || equipment is ScannerTags.IEquipmentBarcode))
            { throw new ArgumentException("Unsupported type."); }
        }

        protected override ValidateTags.SalIdentity CreateSalamanderIdentity()
        {
            var org = this.Organization;
            // Arguments are the organization's country, territory, category and identity codes,
            // then this equipment's identity code and Description. The trailing Int32.MinValue is
            // passed unchanged, as every wrapper in this namespace does.
            return new ValidateTags.SalIdentityEquipment(
                org.CountryCode,
                org.TerritoryCode,
                org.CategoryCode,
                org.IdentityCode,
                this.IdentityCode,
                this.Description,
                Int32.MinValue
            );
        }

        public DateTime? DateInService
        {
            get
            {
                var source = Source;

                if (source is Equipment)
                {
                    return ((Equipment)source).DateInService;
                }
                if (source is ScannerTags.IEquipmentBarcode)
                {
                    var value = ((ScannerTags.IEquipmentBarcode)source).ParsedDateInService;

                    // A barcode date not later than DateTime.MinValue is treated as absent and
                    // falls through to null.
                    if (value > DateTime.MinValue) { return value; }
                }

                return default(DateTime?);
            }
        }

        public DateTime? DateOfManufacture
        {
            get
            {
                var source = Source;

                if (source is Equipment)
                {
                    return ((Equipment)source).DateOfManufacture;
                }
                if (source is ScannerTags.IEquipmentBarcode)
                {
                    var value = ((ScannerTags.IEquipmentBarcode)source).ParsedMfgDate;

                    // The barcode supplies only a year, so it is widened to the first day of that
                    // year; for example, year 2015 gives January 1 of 2015. A year outside 1 to
                    // 9999 makes the DateTime constructor throw ArgumentOutOfRangeException.
                    if (value.HasValue) { return new DateTime(value.Value, 1, 1); }
                }

                return default(DateTime?);
            }
        }

        public string Description
        {
            get
            {
                var source = Source;

                if (source is Equipment)
                {
                    return ((Equipment)source).Description;
                }
                if (source is ScannerTags.IEquipmentBarcode)
                {
                    return ((ScannerTags.IEquipmentBarcode)source).Description;
                }

                return null;
            }
        }

        public string Kind
        {
            get
            {
                var source = Source;

                if (source is Equipment)
                {
                    // An Equipment is read through its ResourceTag view, and its Kind is converted
                    // with ToString. A barcode's EquipmentType string is returned as scanned.
                    return ((ResourceTag)(Equipment)source).Kind.ToString();
                }
                if (source is ScannerTags.IEquipmentBarcode)
                {
                    return ((ScannerTags.IEquipmentBarcode)source).EquipmentType;
                }

                return null;
            }
        }

        public string Make
        {
            get
            {
                var source = Source;

                if (source is Equipment)
                {
                    return ((Equipment)source).Make;
                }
                if (source is ScannerTags.IEquipmentBarcode)
                {
                    return ((ScannerTags.IEquipmentBarcode)source).MfgMake;
                }

                return null;
            }
        }

        public string Model
        {
            get
            {
                var source = Source;

                if (source is Equipment)
                {
                    return ((Equipment)source).Model;
                }
                if (source is ScannerTags.IEquipmentBarcode)
                {
                    return ((ScannerTags.IEquipmentBarcode)source).Model;
                }

                return null;
            }
        }
    }
}
