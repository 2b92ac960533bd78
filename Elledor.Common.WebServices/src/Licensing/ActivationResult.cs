/*
 * Pairs the LicenseRequest it was created with, which cannot be replaced later, with an address
 * and a result that callers set.
 */
using System;

namespace Elledor.Common.WebServices.Licensing
{
	public sealed class ActivationResult
	{
		public ActivationResult(LicenseRequest request)
		{
			this.request = request;
		}

		public Uri Address
		{
			get;
			set;
		}

		public LicensingResult Result
		{
			get;
			set;
		}

		public LicenseRequest Request
		{
			get
			{
				return this.request;
			}
		}

		private readonly LicenseRequest request;
	}
}
