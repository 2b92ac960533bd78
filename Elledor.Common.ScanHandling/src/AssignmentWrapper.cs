/*
 * Wraps a scanned assignment, given either as an Assignment tag or as an assignment barcode, and
 * exposes its code, name and level by testing the source's runtime type in each getter.
 */
using System;

using Elledor.App.Common.Barcode;
using Elledor.App.Common.Validate.Proxy;
using Elledor.Tags;

namespace Elledor.Common.ScanHandling
{
	public sealed class AssignmentWrapper : ScanWrapper
	{
		public const int DEFAULT_LEVEL = 1;

		public AssignmentWrapper(Object assignment)
			: base(assignment)
		{
			// Any other source type is rejected here, so every getter finds one of these two
			// types.
			if (!(assignment is Assignment) && !(assignment is IAssignmentBarcode)) {
				throw new ArgumentException("Unsupported type.");
			}
		}

		public String IdentityCode
		{
			get {
				Object obj = this.Source;
				if (obj is Assignment) {
					return ((Assignment)obj).IdentityCode ;
				} else if (obj is IAssignmentBarcode) {
					return ((IAssignmentBarcode)obj).Assignment;
				}
				return null;
			}
		}
		public Int32 Level
		{
			// A barcode carries no level, so any source that is not an Assignment reports
			// DEFAULT_LEVEL, which is 1.
			get { return (this.Source as Assignment) == null ? DEFAULT_LEVEL : ((Assignment)this.Source).Level; }
		}
		public String Name
		{
			get {
				Object obj = this.Source;
				if (obj is Assignment) {
					return ((Assignment)obj).Name;
				} else if (obj is IAssignmentBarcode) {
					// For a barcode, the same Assignment string serves as both IdentityCode and
					// Name.
					return ((IAssignmentBarcode)obj).Assignment;
				}
				return null;
			}
		}

		protected override SalIdentity CreateSalamanderIdentity()
		{
			// ScanWrapper.SalamanderIdentity calls this on first access and caches the result.
			return new SalIdentityAssignment(this.IdentityCode, this.Name, Int32.MinValue);
		}
	}
}
