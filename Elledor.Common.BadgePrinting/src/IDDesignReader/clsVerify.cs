/*
 * Holds one verification rule: the verify number and field number it applies to, length, offset,
 * pad/trim and compare settings, a value and a description. The numbers start at int.MinValue and
 * the remaining ints at 0.
 */
using System;
namespace Elledor.Common.BadgePrinting.IDDesignReader
{
	public class clsVerify : ICloneable
	{
		
		private int _intVerifyNumber = int.MinValue;
		public int intVerifyNumber {
			get {
				return this._intVerifyNumber;
			}
			set {
				this._intVerifyNumber = value;
			}
		}
		private int _intFieldNumber = int.MinValue;
		public int intFieldNumber {
			get {
				return this._intFieldNumber;
			}
			set {
				this._intFieldNumber = value;
			}
		}
		/// <summary>
		/// Starts at 0, unlike the field of the same name in clsDesignAreaLine, which starts at
		/// int.MinValue.
		/// </summary>
		private int _intMAXLENGTH = 0;
		public int intMAXLENGTH {
			get {
				return this._intMAXLENGTH;
			}
			set {
				this._intMAXLENGTH = value;
			}
		}
		private int _intOFFSET = 0;
		public int intOFFSET {
			get {
				return this._intOFFSET;
			}
			set {
				this._intOFFSET = value;
			}
		}
		private int _intPADTRIM = 0;
		public int intPADTRIM {
			get {
				return this._intPADTRIM;
			}
			set {
				this._intPADTRIM = value;
			}
		}
		/// <summary>
		/// Starts at 0, so a rule built empty carries compare setting 0.
		/// </summary>
		private int _intCompare = 0;
		public int intCompare {
			get {
				return this._intCompare;
			}
			set {
				this._intCompare = value;
			}
		}
		private string _strValue = null;
		public string strValue {
			get {
				return this._strValue;
			}
			set {
				this._strValue = value;
			}
		}
		private string _strDESCRIPTION = null;
		public string strDESCRIPTION {
			get {
				return this._strDESCRIPTION;
			}
			set {
				this._strDESCRIPTION = value;
			}
		}

		public clsVerify()
		{
		}

		/// <summary>
		/// Arguments are stored in the order given; value goes to strValue and compare to
		/// intCompare.
		/// </summary>
		public clsVerify(int verifyNumber, int fieldNumber, int mAXLENGTH, int oFFSET, int pADTRIM, int compare, string value, string dESCRIPTION) : this()
		{
			this.intVerifyNumber = verifyNumber;
			this.intFieldNumber = fieldNumber;
			this.intMAXLENGTH = mAXLENGTH;
			this.intOFFSET = oFFSET;
			this.intPADTRIM = pADTRIM;
			this.intCompare = compare;
			this.strValue = value;
			this.strDESCRIPTION = dESCRIPTION;
		}

		/// <summary>
		/// The fields are ints and strings only, so the shallow copy is independent of the
		/// original.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
