/*
 * Map keeps MappedField entries in a dictionary keyed on FromFieldName, so each source name holds
 * at most one entry. Each AddUpdate overload builds a MappedField and passes it to DictionaryAdd,
 * which adds it when the key is new. When the key already exists, it instead copies the new values
 * into the stored object. All failures are caught, and callers only see a false return.
 */
using System;
using System.Collections.Generic;

namespace Elledor.Common.Mapping
{
	public class Map
	{
		private Dictionary<string, MappedField> _Fields;

		public Map()
		{
			_Fields = new Dictionary<string, MappedField>();
		}

		~Map()
		{
			Clear();
		}

		/// <summary>
		/// When the key exists, the stored object is kept and only receives this argument's values;
		/// the argument itself is not stored.
		/// </summary>
		public bool AddUpdate(MappedField mf)
		{
			return DictionaryAdd(mf);
		}

		/// <summary>
		/// Values an overload does not take keep the MappedField defaults: an empty description, a
		/// false delete flag and a WorkValue of -1. Because the merge copies every field, re-adding
		/// with a shorter overload resets these.
		/// </summary>
		public bool AddUpdate(string sFromFieldName, string sToFieldName)
		{
			bool bSuccessful = false;

			try
			{
				MappedField mf = new MappedField(sFromFieldName, sToFieldName);
				bSuccessful = DictionaryAdd(mf);
			}
			catch { }

			return bSuccessful;
		}

		public bool AddUpdate(string sFromFieldName, string sToFieldName, string sDescription)
		{
			bool bSuccessful = false;

			try
			{
				MappedField mf = new MappedField(sFromFieldName, sToFieldName, sDescription);
				bSuccessful = DictionaryAdd(mf);
			}
			catch { }

			return bSuccessful;
		}

		public bool AddUpdate(string sFromFieldName, string sToFieldName, string sDescription, bool bDeleteFlag)
		{
			bool bSuccessful = false;

			try
			{
				MappedField mf = new MappedField(sFromFieldName, sToFieldName, sDescription, bDeleteFlag);
				bSuccessful = DictionaryAdd(mf);
			}
			catch { }

			return bSuccessful;
		}

		public bool AddUpdate(string sFromFieldName, string sToFieldName, string sDescription, bool bDeleteFlag, int iWorkValue)
		{
			bool bSuccessful = false;

			try
			{
				MappedField mf = new MappedField(sFromFieldName, sToFieldName, sDescription, bDeleteFlag, iWorkValue);
				bSuccessful = DictionaryAdd(mf);
			}
			catch { }

			return bSuccessful;
		}

		public void Clear()
		{
			_Fields.Clear();
		}

		public bool Delete(MappedField mf)
		{
			return DictionaryRemove(mf);
		}

		/// <summary>
		/// Returns the live dictionary, so changes made through it skip the merge in DictionaryAdd.
		/// </summary>
		public Dictionary<string, MappedField> Fields
		{
			get { return _Fields; }
		}

		private bool DictionaryAdd(MappedField mf)
		{
			bool bFlag = false;
			try
			{
				// Matching is case-sensitive because the default comparer is used. The string
				// overloads always pass SkipField as false, so they clear a SkipField set earlier.
				if (!_Fields.ContainsKey(mf.FromFieldName))
				{
					_Fields.Add(mf.FromFieldName, mf);
				}
				else
				{
					MappedField mfl = _Fields[mf.FromFieldName];
					mfl.ToFieldName = mf.ToFieldName;
					mfl.Description = mf.Description;
					mfl.SkipField = mf.SkipField;
					mfl.DeleteFlag = mf.DeleteFlag;
					mfl.WorkValue = mf.WorkValue;
				}
				bFlag = true;
			}
			catch (Exception ex)
			{
				// A null key makes ContainsKey throw ArgumentNullException, and a null mf throws
				// NullReferenceException; both are logged here and give false.
				Console.WriteLine(string.Format(":DictionaryAdd:\nError:{0}", ex.Message));
			}
			return bFlag;
		}

		private MappedField DictionaryLookup(string sFromFieldName)
		{
			MappedField mfReturn = null;

			try
			{
				// A missing key throws KeyNotFoundException, which is logged, and null is
				// returned.
				mfReturn = _Fields[sFromFieldName];
			}
			catch (Exception ex)
			{
				Console.WriteLine(string.Format(":DictionaryLookup:\nError:{0}", ex.Message));
			}

			return mfReturn;
		}

		private bool DictionaryRemove(MappedField mf)
		{
			bool bFlag = false;

			try
			{
				// Only the name of mf is used. The result is false when the key is absent or mf is
				// null.
				bFlag = _Fields.Remove(mf.FromFieldName);
			}
			catch { }

			return bFlag;
		}
	}
}
