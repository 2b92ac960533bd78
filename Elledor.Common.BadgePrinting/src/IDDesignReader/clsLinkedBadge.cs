/*
 * Pairs a linked badge name with a record count.
 */
using System;
namespace Elledor.Common.BadgePrinting.IDDesignReader
{
	public class clsLinkedBadge : ICloneable
	{
		
		private string _strLinkedBadgeName = null;
		public string strLinkedBadgeName {
			get {
				return this._strLinkedBadgeName;
			}
			set {
				this._strLinkedBadgeName = value;
			}
		}
		/// <summary>
		/// Starts at 1, so a badge built empty counts as a single record.
		/// </summary>
		private int _intRecordCount = 1;
		public int intRecordCount {
			get {
				return this._intRecordCount;
			}
			set {
				this._intRecordCount = value;
			}
		}

		public clsLinkedBadge()
		{
		}

		/// <summary>
		/// The numberCopies argument is stored as intRecordCount.
		/// </summary>
		public clsLinkedBadge(string linkedBadgeName, int numberCopies) : this()
		{
			this.strLinkedBadgeName = linkedBadgeName;
			this.intRecordCount = numberCopies;
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
