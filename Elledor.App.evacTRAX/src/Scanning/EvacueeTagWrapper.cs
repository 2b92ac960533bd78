/*
 * Reads person fields from either a tag or a passport barcode, whichever the subclass constructor
 * supplied. Each constructor sets exactly one of the two and rejects null, and Source prefers the
 * tag. Because Source is dynamic, each getter catches any failure during the member lookup and
 * returns null instead. Birth dates at DateTime.MinValue or DateTime.MaxValue are treated as
 * absent.
 */
using System;
using Elledor.App.Common.Barcode;
using Elledor.Tags;

namespace Elledor.App.evacTRAX.Scanning
{
    internal abstract class EvacueeTagWrapper<TType, BType>
        where TType : Tag, IPersonTag
        where BType : IPassportBarcode
    {
        private readonly TType tag;
        private readonly BType barcode;

        protected EvacueeTagWrapper(TType tag)
        {
            if (tag == null)
                throw new ArgumentNullException();
            this.tag = tag;
        }

        protected EvacueeTagWrapper(BType barcode)
        {
            if (barcode == null)
                throw new ArgumentNullException();
            this.barcode = barcode;
        }

        public BType Barcode { get { return barcode; } }

        public virtual DateTime? BirthDate
        {
            get
            {
                try
                {
                    return ConvertDateTime(Source.BirthDate);
                }
                catch
                {
                    return null;
                }
            }
        }

        public string FirstName
        {
            get
            {
                try
                {
                    return Source.FirstName;
                }
                catch
                {
                    return null;
                }
            }
        }

        public virtual string IdentityCode
        {
            get
            {
                try
                {
                    return Source.IdentityCode;
                }
                catch
                {
                    return null;
                }
            }
        }

        public string LastName
        {
            get
            {
                try
                {
                    return Source.LastName;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Members are bound at run time, so a source type that lacks FirstName, BirthDate or the
        /// other fields throws here; the getters above turn that into null.
        /// </summary>
        protected dynamic Source { get { return tag != null ? (dynamic)tag : barcode; } }

        public TType Tag { get { return tag; } }

        /// <summary>
        /// The value passes through only when it lies strictly between the DateTime limits. For
        /// example, DateTime.MinValue or a null input both yield null.
        /// </summary>
        protected static DateTime? ConvertDateTime(DateTime? input)
        {
            return input.HasValue && input > DateTime.MinValue && input < DateTime.MaxValue ? input : null;
        }

    }

}
