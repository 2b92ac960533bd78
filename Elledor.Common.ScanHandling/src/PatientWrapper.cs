/*
 * Presents a tag-model Patient or a scanned IPatientBarcode through one property set, and builds a
 * SalIdentityPatient from the identity code and a combined "Last, First" name. Plain fields pass
 * through. Address and Triage are assembled from barcode fields on first read and cached, with no
 * emptiness check, so for a barcode source they are never null. Barcode dates at or below
 * DateTime.MinValue are reported as null.
 */
using System.Collections.Generic;
using ScannerTags = Elledor.App.Common.Barcode;
using Elledor.Tags;
using ValidateTags = Elledor.App.Common.Validate.Proxy;

namespace Elledor.Common.ScanHandling
{
    public sealed class PatientWrapper : ScanWrapper
    {
        public PatientWrapper(object patient) : base(patient)
        { 
            // Every getter below relies on this check to land in one of its two branches.
            if (!(patient is Patient || patient is ScannerTags.IPatientBarcode))
            { throw new System.ArgumentException("Unsupported type.");
}
        }

        protected override ValidateTags.SalIdentity CreateSalamanderIdentity()
        {
            // Null names concatenate as empty strings; for example, LastName "Ng" and FirstName
            // "Al" give "Ng, Al", and two null names give ", ".
            return new ValidateTags.SalIdentityPatient(
                this.IdentityCode,                  // PID
                this.LastName + ", " + this.FirstName,
                System.Int32.MinValue
            );
        }

        public PostalAddress Address
        {
            get
            {
                var source = Source;

                if (source is Patient)
                {
                    return ((Patient)source).Address;
                }
                // The address is built once from whatever the barcode holds, even when every field
                // is empty, and is reused on later reads.
                if (source is ScannerTags.IPatientBarcode && address == null)
                {
                    var patient = (ScannerTags.IPatientBarcode)source;

                    // Lines = { ... } calls Add on the PostalAddress's existing Lines collection,
                    // so exactly one line is added, even when AddressLine is null.
                    this.address = new PostalAddress
                    {
                        City = patient.AddressCity,
                        Lines = { patient.AddressLine },
                        PostalCode = patient.PostalCode,
                        TerritoryCode = patient.StateTerritoryCode
                    };
                }

                return this.address;
            }
        }

        public System.DateTime? BirthDate
        {
            get
            {
                var source = this.Source;

                if (source is Patient)
                {
                    return ((Patient)source).BirthDate;
                }
                if (source is ScannerTags.IPatientBarcode)
                {
                    var value = ((ScannerTags.IPatientBarcode)source).BirthDate;

                    // A barcode birth date not later than DateTime.MinValue counts as absent.
                    if (value > System.DateTime.MinValue) { return value; }
                }

                return default(System.DateTime?);
            }
        }

        public string Class
        {
            get
            {
                var source = Source;

                if (source is Patient)
                {
                    return ((Patient)source).Class;
                }
                if (source is ScannerTags.IPatientBarcode)
                {
                    return ((ScannerTags.IPatientBarcode)source).Class;
                }

                return null;
            }
        }

        public string FirstName
        {
            get
            {
                var source = Source;

                 if (source is Patient)
                {
                    return ((Patient)source).FirstName;
                }
                if (source is ScannerTags.IPatientBarcode)
                {
                    return ((ScannerTags.IPatientBarcode)source).FirstName;
                }

                return null;
            }
        }

        public string IdentityCode
        {
            get
            {
                var source = Source;

                if (source is Patient)
                {
                    return ((Patient)source).IdentityCode;
                }
                if (source is ScannerTags.IPatientBarcode)
                {
                    return ((ScannerTags.IPatientBarcode)source).IdentityCode;
                }

                return null;
            }
        }

        public string LastName
        {
            get
            {
                var source = Source;

                 if (source is Patient)
                {
                    return ((Patient)source).LastName;
                }
                if (source is ScannerTags.IPatientBarcode)
                {
                    return ((ScannerTags.IPatientBarcode)source).LastName;
                }

                return null;
            }
        }

        public CodedTriageValue Triage
        {
            get
            {
                var source = Source;

                if (source is Patient)
                {
                    return ((Patient)source).Triage;
                }
                // Built once from TriagePriorityCode and TriagePriority and reused on later reads.
                if (source is ScannerTags.IPatientBarcode && this.triage == null)
                {
                    var patient = (ScannerTags.IPatientBarcode)source;

                    this.triage = new CodedTriageValue(patient.TriagePriorityCode, patient.TriagePriority);
                }

                return this.triage;
            }
        }

        public ICollection<string> SpecialNeeds
        {
            get
            {
                var source = this.Source;

                if (source is Patient)
                {
                    return ((Patient)source).SpecialNeeds;
                }
                if (source is ScannerTags.IPatientBarcode)
                {
                    return ((ScannerTags.IPatientBarcode)source).SpecialNeeds;
                }

                // This is reached only if Source matches neither type. The empty array is
                // fixed-size, so callers cannot Add to it.
                return new System.String[0];
            }
        }

        public System.DateTime? TriageTime
        {
            get
            {
                var source = this.Source;

                if (source is Patient)
                {
                    return ((Patient)source).TriageTime;
                }
                if (source is ScannerTags.IPatientBarcode)
                {
                    // The barcode supplies the time as TriageUniversalTime; as with BirthDate, a
                    // value at or below DateTime.MinValue is reported as null.
                    var value = ((ScannerTags.IPatientBarcode)source).TriageUniversalTime;

                    if (value > System.DateTime.MinValue) { return value; }
                }

                return default(System.DateTime?);
            }
        }

        /// <summary>
        /// Caches for the barcode-built Address and Triage; they are never set for a Patient
        /// source.
        /// </summary>
        private PostalAddress address;
        private CodedTriageValue triage;
    }
}
