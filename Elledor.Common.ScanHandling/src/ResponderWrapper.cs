/*
 * Presents a tag-model Personnel record or a scanned IPersonnelBarcode with names, rank and birth
 * date, and builds a SalIdentityResponder from them. Getters check Personnel first, then the
 * barcode interface, and return null if neither applies. The identity combines the four codes of
 * the inherited Organization with the inherited IdentityCode and this class's last and first
 * names.
 */
using System;
using Elledor.Tags;
using ScannerTags = Elledor.App.Common.Barcode;
using ValidateTags = Elledor.App.Common.Validate.Proxy;

namespace Elledor.Common.ScanHandling
{
    public sealed class ResponderWrapper : QualifiedResourceWrapper
    {
        public ResponderWrapper(object responder) : base(responder)
        {
            // Personnel is the model type and IPersonnelBarcode the scanned form; anything else
            // throws ArgumentException.
            if (!(responder is Personnel || responder is ScannerTags.IPersonnelBarcode))
            { throw new System.ArgumentException("Unsupported type."); }
        }

        public System.DateTime? BirthDate
        {
            get
            {
                var source = this.Source;

                if (source is Personnel)
                {
                    return ((Personnel)source).BirthDate;
                }
                if (source is ScannerTags.IPersonnelBarcode)
                {
                    var value = ((ScannerTags.IPersonnelBarcode)source).ParsedDOB;

                    // A ParsedDOB at or below DateTime.MinValue is treated as no birth date and
                    // yields null.
                    if (value > System.DateTime.MinValue)
                    {
                        return value;
                    }
                }

                return default(System.DateTime?);
            }
        }

        protected override ValidateTags.SalIdentity CreateSalamanderIdentity()
        {
            var org = this.Organization;
            // Last and first names go in as separate arguments, unlike PatientWrapper, which joins
            // them. Null names are passed through as null.
            return new ValidateTags.SalIdentityResponder(
                org.CountryCode,
                org.TerritoryCode,
                org.CategoryCode,
                org.IdentityCode,
                this.IdentityCode,
                this.LastName,
                this.FirstName,
                Int32.MinValue
            );
        }

        public string FirstName
        {
            get
            {
                var source = this.Source;

                if (source is Personnel)
                {
                    return ((Personnel)source).FirstName;
                }
                if (source is ScannerTags.IPersonnelBarcode)
                {
                    return ((ScannerTags.IPersonnelBarcode)source).FirstName;
                }

                return null;
            }
        }

        public string LastName
        {
            get 
            {
                var source = this.Source;

                 if (source is Personnel)
                {
                    return ((Personnel)source).LastName;
                }
                if (source is ScannerTags.IPersonnelBarcode)
                {
                    return ((ScannerTags.IPersonnelBarcode)source).LastName;
                }

                return null;
            }
        }

        public string Rank
        {
            get 
            {
                var source = this.Source;

                if (source is Personnel)
                {
                    return ((Personnel)source).Rank;
                }
                if (source is ScannerTags.IPersonnelBarcode)
                {
                    return ((ScannerTags.IPersonnelBarcode)source).Rank;
                }

                return null;
            }
        }
    }
}
