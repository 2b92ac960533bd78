/*
 * Exposes patient details from whichever source the wrapper holds, a Patient tag or an
 * IPatientBarcode scan. Each property reads the tag when Tag is non-null and otherwise falls back
 * to the matching barcode fields, converting them into the tag's types where they differ. The
 * address built from barcode data is cached in a field, while tag values are read fresh on every
 * call.
 */
using Elledor.Tags;
using Elledor.App.Common.Barcode;

namespace Elledor.App.evacTRAX.Scanning
{
    internal sealed class PatientWrapper : EvacueeTagWrapper<Patient, IPatientBarcode>
    {
        #region Members (1)

        private PostalAddress address;

        #endregion Members (1)

        #region Constructors (2)

        public PatientWrapper(Patient tag)
            : base(tag)
        {
        }

        public PatientWrapper(IPatientBarcode barcode)
            : base(barcode)
        {
        }

        #endregion Constructors (2)

        #region Properties (4)

        public PostalAddress Address
        {
            get
            {
                if (Tag != null)
                    return Tag.Address;

                // Built once on the first read without a tag, then the same instance is returned
                // on later reads.
                if (address == null)
                {
                    address = new PostalAddress
                    {
                        City = Barcode.AddressCity,
                        Lines = { Barcode.AddressLine },
                        PostalCode = Barcode.PostalCode,
                        TerritoryCode = Barcode.StateTerritoryCode
                    };
                }

                return address;
            }
        }

        public string Class
        {
            get { return (Tag == null) ? Barcode.Class : Tag.Class; }
        }

        public string GenderCode
        {
            get { return (Tag == null) ? Barcode.GenderCode : Tag.Gender.Code.ToStringCode(); }
        }

        public System.Collections.Generic.ICollection<string> SpecialNeeds
        {
            get { return (Tag == null) ? Barcode.SpecialNeeds : Tag.SpecialNeeds; }
        }

        public CodedTriageValue Triage
        {
            get 
            {
                // Without a tag, a new CodedTriageValue is made from the barcode's priority code
                // and priority on each read.
                return (Tag != null)
                    ? Tag.Triage
                    : new CodedTriageValue(Barcode.TriagePriorityCode, Barcode.TriagePriority); 
            }
        }

        #endregion Properties (4)
    }
}
