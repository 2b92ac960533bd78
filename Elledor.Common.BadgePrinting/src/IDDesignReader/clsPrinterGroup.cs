/*
 * Pairs an integer index with a data string. Index starts at int.MinValue and Data at null.
 */
using System;
namespace Elledor.Common.BadgePrinting.IDDesignReader
{
	public class clsPrinterGroup : ICloneable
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
		private string _Data = null;
		public string Data {
			get {
				return this._Data;
			}
			set {
				this._Data = value;
			}
		}

		public clsPrinterGroup()
		{
		}

		public clsPrinterGroup(int index, string data) : this()
		{
			this.Index = index;
			this.Data = data;
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
