/*
 * One INI entry: an index and description, plus the file, application (section) and key names used
 * to locate a value. Index starts at int.MinValue and the strings at null until they are set.
 */
using System;
namespace Elledor.Common.BadgePrinting.IDDesignReader
{
	public class clsINI : ICloneable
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
		private string _FileName = null;
		public string FileName {
			get {
				return this._FileName;
			}
			set {
				this._FileName = value;
			}
		}
		private string _AppName = null;
		public string AppName {
			get {
				return this._AppName;
			}
			set {
				this._AppName = value;
			}
		}
		private string _KeyName = null;
		public string KeyName {
			get {
				return this._KeyName;
			}
			set {
				this._KeyName = value;
			}
		}

		public clsINI()
		{
		}

		public clsINI(int index, string description, string fileName, string appName, string keyName) : this()
		{
			this.Index = index;
			this.Description = description;
			this.FileName = fileName;
			this.AppName = appName;
			this.KeyName = keyName;
		}

		/// <summary>
		/// All fields are an int or strings, so the shallow copy does not share any state that can
		/// be changed in place.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
