/*
 * Pairs an index and description with a raw byte array.
 */
using System;
namespace Elledor.Common.BadgePrinting.IDDesignReader
{
	public class clsSpecialChar : ICloneable
	{
		
		private int _Index = int.MinValue;
		public int Index {
			get {
				return this._Index;
			}
			set {
				this._Index = value;
			}
		}
		private string _Description = null;
		public string Description {
			get {
				return this._Description;
			}
			set {
				this._Description = value;
			}
		}
		private byte[] _Data = null;
		public byte[] Data {
			get {
				return this._Data;
			}
			set {
				this._Data = value;
			}
		}

		public clsSpecialChar()
		{
		}

		public clsSpecialChar(int index, string description, byte[] data) : this()
		{
			this.Index = index;
			this.Description = description;
			this.Data = data;
		}

		/// <summary>
		/// The copy shares the same Data array, so writing into its bytes also changes the
		/// original.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
