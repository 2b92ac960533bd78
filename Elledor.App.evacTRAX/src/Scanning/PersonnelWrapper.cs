/*
 * Exposes personnel details from either a Personnel tag or an IPersonnelBarcode scan. Rank reads
 * the tag when present and otherwise the barcode; birth date and identity code first take the base
 * wrapper's value and use the barcode only when that value is missing and a barcode is held.
 */
using Elledor.Tags;
using Elledor.App.Common.Barcode;

namespace Elledor.App.evacTRAX.Scanning
{
    internal sealed class PersonnelWrapper : EvacueeTagWrapper<Personnel, IPersonnelBarcode>
    {
        #region Constructors (2)

        public PersonnelWrapper(Personnel tag)
            : base(tag)
        {
        }

        public PersonnelWrapper(IPersonnelBarcode barcode)
            : base(barcode)
        {
        }

        #endregion Constructors (2)

        #region Properties (3)

        public override System.DateTime? BirthDate
        {
            get
            {
                var value = base.BirthDate;

                // The barcode's parsed date of birth is converted by the base helper only as a
                // fallback.
                if (!value.HasValue && Barcode != null)
                    value = ConvertDateTime(Barcode.ParsedDOB);

                return value;
            }
        }

        public override string IdentityCode
        {
            get
            {
                string value = base.IdentityCode;

                if (value == null && Barcode != null)
                    value = Barcode.PID;

                return value;
            }
        }

        public string Rank
        {
            get { return (Tag == null) ? Barcode.Rank : Tag.Rank; }
        }

        #endregion Properties (3)
    }
}
