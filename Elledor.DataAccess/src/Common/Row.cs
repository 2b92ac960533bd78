/*
 * Wraps one DataRow together with the Table it belongs to, as the base for typed row classes.
 * Subclasses read columns through GetField, which turns DBNull into a caller-chosen default. They
 * write through the SetField overloads, which turn a sentinel, null or empty value into DBNull and
 * touch the column only when the new value differs. The IsEqual overloads compare a stored column
 * value with a typed value under the same sentinel rules.
 */
namespace Elledor.DataAccess.Common
{
	using System;
	using System.Data;

	public abstract class Row
	{
		/// <summary>
		/// Leaves both the table and the row null, so any GetField or SetField call on such an
		/// instance fails until a subclass supplies a row.
		/// </summary>
		public Row() : this(null, null) { }
		
		protected DataRow _row = null;
		
		protected Table _table = null;

		public static readonly string C_ROWCREATED = "RowCreated";

		public static readonly string C_ROWVERSION = "RowVersion";

		public Row(Table table, DataRow row)
		{
			_row = row;
			_table = table;
		}
		
		public DataRow DataRow
		{
			get { return _row; }
		}
		
		public Table Table
		{
			get { return _table; }
		}
		
		/// <summary>
		/// These defaults return a fixed empty value and ignore assignment; they only carry data
		/// when a subclass overrides them.
		/// </summary>
		public virtual Guid RowID
		{
			get { return Guid.Empty; }
			set { }
		}
		
		public virtual DateTime RowCreated
		{
			get { return DateTime.MinValue; }
			set { }
		}
		
		public virtual DateTime RowVersion
		{
			get { return DateTime.MinValue; }
			set { }
		}
		
		public virtual String RowStatus
		{
			get { return String.Empty; }
			set { }
		}

        /// <summary>
        /// The cast unboxes the stored object, so T must be the column's exact type: an Int32
        /// column read as Int64 throws InvalidCastException instead of converting.
        /// </summary>
        protected T GetField< T >(String Name, T Default)
        {
            if (_row.IsNull(Name))
                return Default;
			else
				return (T) _row[Name];           
        }
		
		/// <summary>
		/// NullValue is the sentinel for DBNull. With Int32.MinValue as the sentinel, assigning
		/// Int32.MinValue clears the column (only if it is not already null), and any other value
		/// is written only when it differs from the stored one.
		/// </summary>
		protected void SetField< T >(String Name, T Value, T NullValue) where T : struct, IEquatable< T >
		{
		    if(Value.Equals(NullValue))
			{
				if(!_row.IsNull(Name))
					_row[Name] = DBNull.Value;
			}
			else if(!Value.Equals(_row[Name]))
			{
				_row[Name] = Value;
			}
		}
		
		/// <summary>
		/// Stores the value as given (a null as DBNull), writing only when it changes.
		/// </summary>
		protected void SetField< T >(String Name, T Value)
		{
			object value = (object)Value ?? DBNull.Value;
			if(!value.Equals(_row[Name]))
				_row[Name] = value;
		}

		/// <summary>
		/// Null or empty strings are stored as DBNull; a non-empty value longer than MaximumLength
		/// throws, so with a limit of 50 a 51-character value is rejected, naming "Table.Column" in
		/// the exception.
		/// </summary>
		protected void SetField(String Name, String Value, Int32 MaximumLength)
		{
			if(String.IsNullOrEmpty(Value))
			{
				if(!_row.IsNull(Name))
					_row[Name] = DBNull.Value;
			}
			else
			{
					
				if(Value.Length > MaximumLength)
					throw new ArgumentOutOfRangeException(this.Table.TableName + "." + Name, "Attribute value: '" + Value + "' exceeds Maximum Length ( " + MaximumLength + " )!");
				else if(!Value.Equals(_row[Name]))
					_row[Name] = Value;
			}
		}
		
		
		
		/// <summary>
		/// DBNull counts as equal to the Int16.MinValue sentinel. object.Equals also needs the same
		/// boxed type, so a stored Int32 5 does not equal an Int16 5.
		/// </summary>
		public bool IsEqual(object CurValue, Int16 Value)
		{
			bool Result = false;
			if((Convert.IsDBNull(CurValue) && Value == Int16.MinValue) || object.Equals(CurValue, Value))
				Result = true;
	
			return Result;
		}

		public bool IsEqual(object CurValue, Int32 Value)
		{
			bool Result = false;
			if((Convert.IsDBNull(CurValue) && Value == Int32.MinValue) || object.Equals(CurValue, Value))
				Result = true;
	
			return Result;
		}

		public bool IsEqual(object CurValue, Int64 Value)
		{
			bool Result = false;
			if((Convert.IsDBNull(CurValue) && Value == Int64.MinValue) || object.Equals(CurValue, Value))
				Result = true;
	
			return Result;
		}
		
		public bool IsEqual(object CurValue, String Value)
		{
			bool Result = false;
			if((Convert.IsDBNull(CurValue) && Value == null) || object.Equals(CurValue, Value))
				Result = true;
	
			return Result;
		}
		
		/// <summary>
		/// A null boolean column counts as false.
		/// </summary>
		public bool IsEqual(object CurValue, Boolean Value)
		{
			bool Result = false;
			if((Convert.IsDBNull(CurValue) && Value == false) || object.Equals(CurValue, Value))
				Result = true;
	
			return Result;
		}
		
		public bool IsEqual(object CurValue, DateTime Value)
		{
			bool Result = false;
			if((Convert.IsDBNull(CurValue) && Value == DateTime.MinValue) || object.Equals(CurValue, Value))
				Result = true;
	
			return Result;
		}
		
		/// <summary>
		/// Guid has no sentinel here, so DBNull never equals any Guid, including Guid.Empty.
		/// </summary>
		public bool IsEqual(object CurValue, Guid Value)
		{
			bool Result = false;
			if(object.Equals(CurValue, Value))
				Result = true;
			return Result;
		}
		
		public bool IsEqual(object CurValue, Decimal Value)
		{
			bool Result = false;
			if((Convert.IsDBNull(CurValue) && Value == Decimal.MinValue) || object.Equals(CurValue, Value))
				Result = true;

			return Result;

		}
		
		public bool IsEqual(object CurValue, Byte[] Value)
		{
			return false;
		}
	}
}
