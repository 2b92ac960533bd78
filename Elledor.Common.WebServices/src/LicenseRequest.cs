/*
 * Holds the fields of a license request and encodes them as Base64 of a small UTF-8 XML document
 * for the license service; GetVersion separately pulls a version number out of free text.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Elledor.Common.WebServices
{
	public sealed class LicenseRequest
	{
		public LicenseRequest()
		{
		}

		public String DeviceID
		{
			get;
			set;
		}

		public String GetAsServiceInput()
		{
			var device = this.DeviceID ?? String.Empty;
			var host = this.Hostname ?? String.Empty;
			var product = this.ProductName ?? String.Empty;
			var licVer = this.LicenseVersion != null ? this.LicenseVersion.ToString() : String.Empty;
			var prodVer = this.ProductVersion != null ? this.ProductVersion.ToString() : String.Empty;
			var encoding = new UTF8Encoding(false);
			// The buffer is sized exactly: 187 bytes of fixed markup, plus 36 for the key in the
			// default Guid format, plus the UTF-8 byte counts of the five values. The encoder
			// writes no byte order mark, so the markup and values fill the whole array that is
			// then encoded.
			var msg = new Byte[223 + encoding.GetByteCount(device) + encoding.GetByteCount(host) + encoding.GetByteCount(product) + encoding.GetByteCount(prodVer) + encoding.GetByteCount(licVer)];
			var mem = new MemoryStream(msg);
			var writer = new StreamWriter(mem, encoding) { AutoFlush = true };
			writer.Write("<LicenseRequest><LicenseKey>");
			writer.Write(this.Key);
			writer.Write("</LicenseKey><ProductName>");
			writer.Write(product);
			writer.Write("</ProductName><LicenseVersion>");
			writer.Write(licVer);
			writer.Write("</LicenseVersion><ProductVersion>");
			writer.Write(prodVer);
			writer.Write("</ProductVersion><Hostname>");
			writer.Write(host);
			writer.Write("</Hostname><CpuID>");
			writer.Write(device);
			writer.Write("</CpuID></LicenseRequest>");
			writer.Close();
			mem.Close();
			return Convert.ToBase64String(msg);
		}

		public static Boolean GetVersion(String input, out Version result)
		{
			if (!String.IsNullOrEmpty(input))
			{
				if (versionExp == null)
				{
					// Built once on first use and kept in the static field for later calls.
					versionExp = new Regex("\\d+(\\.\\d+){0,3}", RegexOptions.Compiled);
				}
				// Takes the first run of one to four dot-separated numbers; for example, "build
				// 4.0.30319 beta" gives 4.0.30319.
				var m = versionExp.Match(input);
				if (m.Success)
				{
					result = new Version(m.Value);
					return true;
				}
			}
			result = null;
			return false;
		}

		public String Hostname
		{
			get;
			set;
		}

		public Guid Key
		{
			get;
			set;
		}

		public Version LicenseVersion
		{
			get;
			set;
		}

		public String ProductName
		{
			get;
			set;
		}

		public Version ProductVersion
		{
			get;
			set;
		}

		static private Regex versionExp;
	}
}
