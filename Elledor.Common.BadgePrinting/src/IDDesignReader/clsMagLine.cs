/*
 * Holds a build number, a name and a list of detail lines, together with four fixed record
 * numbers.
 */
using System;
namespace Elledor.Common.BadgePrinting.IDDesignReader
{
	public class clsMagLine : ICloneable
	{
		/// <summary>
		/// The setting-name record and the prefix/suffix records for tracks 1 to 3 are numbered 100
		/// to 103.
		/// </summary>
		public const int SettingNameRecord = 100;
		public const int Track1PrefixSuffixRecord = 101;
		public const int Track2PrefixSuffixRecord = 102;
		public const int Track3PrefixSuffixRecord = 103;

		private int _intBUILDNUMBER = int.MinValue;
		public int intBUILDNUMBER {
			get {
				return this._intBUILDNUMBER;
			}
			set {
				this._intBUILDNUMBER = value;
			}
		}
		private string _Name = null;
		public string Name {
			get {
				return this._Name;
			}
			set {
				this._Name = value;
			}
		}
		/// <summary>
		/// Stays null until it is assigned; neither constructor creates a list.
		/// </summary>
		private System.Collections.Generic.List<clsBuildLineDetail> _DetailLines = null;
		internal System.Collections.Generic.List<clsBuildLineDetail> DetailLines {
			get {
				return this._DetailLines;
			}
			set {
				this._DetailLines = value;
			}
		}

		public clsMagLine()
		{
		}

		public clsMagLine(int bUILDNUMBER, string name)
		{
			this.intBUILDNUMBER = bUILDNUMBER;
			this.Name = name;
		}

		/// <summary>
		/// MemberwiseClone copies only the list reference, so the clone and the original share the
		/// same DetailLines list.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
