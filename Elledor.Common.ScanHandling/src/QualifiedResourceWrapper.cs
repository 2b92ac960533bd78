/*
 * Base wrapper for resources that carry an organisation and qualifications, read from either a
 * qualified-resource tag or a personnel or equipment barcode. The organisation and the barcode
 * qualifications are built on first access and cached in the fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Elledor.App.Common.Barcode;
using Elledor.Tags;

namespace Elledor.Common.ScanHandling
{
	public abstract class QualifiedResourceWrapper : ScanWrapper
	{
		private OrganizationWrapper organization = null;
		private ICollection<Qualification> qualifications = null;

		protected QualifiedResourceWrapper(Object resource)
			: base(resource)
		{ }

		private ICollection<Qualification> ConvertQuals(IEnumerable<String> sourceQuals)
		{
			// Null or empty entries are dropped, each remaining string becomes a Qualification,
			// and ToArray materialises the result once.
			return sourceQuals.Where(q => !String.IsNullOrEmpty(q)).Select(q => new Qualification(q)).ToArray();
		}

		public String IdentityCode
		{
			get {
				Object obj = this.Source;
				if (obj is QualifiedResourceTag) {
					return ((QualifiedResourceTag)obj).IdentityCode;
				} else if (obj is IPersonnelBarcode) {
					return ((IPersonnelBarcode)obj).PID;
				} else if (obj is IEquipmentBarcode) {
					return ((IEquipmentBarcode)obj).EID;
				}
				return null;
			}
		}
		public OrganizationWrapper Organization
		{
			get {
				// If the source matches neither type, the field stays null and this check runs
				// again on every access.
				if (this.organization == null) {
					Object obj = this.Source;
					if (obj is IOrganizationalTag) {
						this.organization = new OrganizationWrapper(((IOrganizationalTag)obj).Organization);
					} else if (obj is IResourceBarcode) {
						// For a barcode, the barcode object itself is handed to
						// OrganizationWrapper.
						this.organization = new OrganizationWrapper(obj);
					}
				}
				return this.organization;
			}
		}
		public ICollection<Qualification> Qualifications
		{
			get {
				Object obj = this.Source;
				if (obj is QualifiedResourceTag) {
					// Tag qualifications are returned from the tag on each call, while barcode
					// qualifications are converted once and cached.
					return ((QualifiedResourceTag)obj).Qualifications;
				} else if (this.qualifications == null && obj is IResourceBarcode) {
					this.qualifications = this.ConvertQuals(((IResourceBarcode)obj).Quals);
				}
				return this.qualifications;
			}
		}
	}
}
