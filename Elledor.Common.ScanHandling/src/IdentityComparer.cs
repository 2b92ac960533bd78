/*
 * Decides whether two raw scans carry the same identity by parsing each through a
 * ReadParserManager and comparing the resulting identity descriptions. The last pair of identities
 * stays readable through XIdentity and YIdentity.
 */
using System;
using Elledor.Common.ReadParsing;

namespace Elledor.Common.ScanHandling {
	internal sealed class IdentityComparer {
		/* Fields */
		private string idx;
		private string idy;

		/* Constructors */
		public IdentityComparer() {
			return;
		}

		/* Properties */
		public string XIdentity {
			get { return this.idx; }
		}

		public string YIdentity {
			get { return this.idy; }
		}

		/* Methods */
		public bool Equals(byte[] x, byte[] y, ReadParserManager parserManager) {
			this.idx = IdentityComparer.GetIdentity(parserManager, x);
			this.idy = IdentityComparer.GetIdentity(parserManager, y);
			
			// A scan that fails to parse yields null, so two unparsable arrays compare unequal
			// even when their bytes match.
			return ((this.idx != null) && (this.idy != null)) && StringComparer.InvariantCulture.Equals(this.idx, this.idy);
		}

		private static string GetIdentity(ReadParserManager parserManager, byte[] b) {
			var result = parserManager.Parse(new ReadParserInput(b.Length, String.Empty, b));
			
			return (result.ResultCode == ReadParserResult.ParseCode.OK) ? result.ResultIdentityDescription : null;
		}
	}
}
