/*
 * Base for scan wrappers. It holds the non-null scanned object and reads its expiration and raw
 * bytes whether it is a Tag or a passport barcode. Subclasses supply the identity, which is
 * created on first request and then reused.
 */
using System;

using Elledor.App.Common.Barcode;
using Elledor.App.Common.Validate.Proxy;
using Elledor.Tags;

namespace Elledor.Common.ScanHandling
{
	public abstract class ScanWrapper
	{
		private SalIdentity salamanderIdentity;
		private readonly Object source;

		protected ScanWrapper(Object tag)
		{
			if (tag == null) {
				// Rejecting null here means Source is never null for any wrapper.
				throw new ArgumentNullException();
			}
			this.source = tag;
		}

		public virtual DateTime? ExpirationDate
		{
			get {
				if (this.source is Tag) {
					return ((Tag)this.source).ExpirationDate;
				} else if (this.source is IPassportBarcode) {
					DateTime bcDate = ((IPassportBarcode)this.source).BCExpires;
					// A barcode expiry of DateTime.MinValue is reported as no expiration date, so
					// the result is null.
					return bcDate > DateTime.MinValue ? (DateTime?)bcDate : null;
				}
				return null;
			}
		}
		public SalIdentity SalamanderIdentity {
			get {
				// CreateSalamanderIdentity runs on first access, and later calls return the cached
				// instance.
				if (this.salamanderIdentity == null) {
					this.salamanderIdentity = CreateSalamanderIdentity();
				}
				return this.salamanderIdentity;
			}
		}
		public Object Source {
			get { return this.source; }
		}
		public virtual byte[] SourceRaw
		{
			get {
				if (this.source is Tag) {
					return ((Tag)this.source).Source;
				} else if (this.source is IPassportBarcode) {
					return ((IPassportBarcode)this.source).BarcodeDataBytes;
				}
				return null;
			}
		}

		protected abstract SalIdentity CreateSalamanderIdentity();
	}
}
