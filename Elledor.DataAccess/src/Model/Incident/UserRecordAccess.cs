/*
 * Wraps one DataRow holding five boolean flags, ItemCreate, ItemRead, ItemUpdate, ItemDelete and
 * ItemPrint, alongside an integer TypeCode, and exposes each column as a typed property over the
 * base Row's GetField and SetField. The constructor first replaces DBNull with false in all five
 * flag cells of the DataRow, so the row holds a real bool in each flag from then on. ToString
 * lists the columns in declaration order.
 */
using System;
using System.Text;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Model.Incident
{
	public class UserRecordAccess : Row
	{
        public static readonly string C_USERRECORDACCESSID = "UserRecordAccessID";
        public static readonly string C_TYPECODE = "TypeCode";
        public static readonly string C_ITEMCREATE = "ItemCreate";
        public static readonly string C_ITEMREAD = "ItemRead";
        public static readonly string C_ITEMUPDATE = "ItemUpdate";
        public static readonly string C_ITEMDELETE = "ItemDelete";
        public static readonly string C_ITEMPRINT = "ItemPrint";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
			
        #region Constructors
  		/// <summary>
  		/// The five checks are independent, and each needs its column in row or the DataRow indexer
  		/// throws ArgumentException. For a row loaded with ItemRead=true and the other four DBNull,
  		/// the row afterwards holds true for ItemRead and false for the rest.
  		/// </summary>
  		public UserRecordAccess(Table table, DataRow row) : base(table, row)
  		{
            if (Convert.IsDBNull(row[C_ITEMCREATE])) row[C_ITEMCREATE] = false;
            if (Convert.IsDBNull(row[C_ITEMREAD])) row[C_ITEMREAD] = false;
            if (Convert.IsDBNull(row[C_ITEMUPDATE])) row[C_ITEMUPDATE] = false;
            if (Convert.IsDBNull(row[C_ITEMDELETE])) row[C_ITEMDELETE] = false;
            if (Convert.IsDBNull(row[C_ITEMPRINT])) row[C_ITEMPRINT] = false;
		}
        #endregion
	
        #region Field Properties
  		public int UserRecordAccessID
		{
			get { return GetField<int>(C_USERRECORDACCESSID, int.MinValue); }
			set { SetField<int>(C_USERRECORDACCESSID, value, int.MinValue); }
		}
  		public int TypeCode
		{
			// TypeCode is a plain int with no range check here; int.MinValue is passed as the
			// default for both get and set.
			get { return GetField<int>(C_TYPECODE, int.MinValue); }
			set { SetField<int>(C_TYPECODE, value, int.MinValue); }
		}
  		public bool ItemCreate
		{
			get { return GetField<bool>(C_ITEMCREATE, false); }
			// Bool setters pass only the column name and value, with no default, unlike the int
			// and DateTime setters.
			set { SetField<bool>(C_ITEMCREATE, value); }
		}
  		public bool ItemRead
		{
			get { return GetField<bool>(C_ITEMREAD, false); }
			set { SetField<bool>(C_ITEMREAD, value); }
		}
  		public bool ItemUpdate
		{
			get { return GetField<bool>(C_ITEMUPDATE, false); }
			set { SetField<bool>(C_ITEMUPDATE, value); }
		}
  		public bool ItemDelete
		{
			get { return GetField<bool>(C_ITEMDELETE, false); }
			set { SetField<bool>(C_ITEMDELETE, value); }
		}
  		public bool ItemPrint
		{
			get { return GetField<bool>(C_ITEMPRINT, false); }
			set { SetField<bool>(C_ITEMPRINT, value); }
		}
  		public override Guid RowID
		{
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
			set { SetField<Guid>(C_ROWID, value); }
		}
  		public override DateTime RowCreated
		{
			// RowCreated and RowVersion pass DateTime.MinValue to both GetField and SetField as
			// their default.
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
			set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); }
		}
  		public override DateTime RowVersion
		{
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
			set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
		}
  		public override string RowStatus
		{
			get { return GetField<string>(C_ROWSTATUS, string.Empty); }
			// SetField gets the length limit from UserRecordAccessTable.RowStatusCol; RowStatus is
			// the only string column in this class.
			set { SetField(C_ROWSTATUS, value, UserRecordAccessTable.RowStatusCol.MaximumLength); }
		}
        #endregion
        #region ToString
		/// <summary>
		/// Flags print as True or False, for example "UserRecordAccess Row | UserRecordAccessID=3 |
		/// TypeCode=2 | ItemCreate=False | ItemRead=True | ...".
		/// </summary>
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append("UserRecordAccess Row");
			buffer.Append(" | " + C_USERRECORDACCESSID + "=");
            buffer.Append(UserRecordAccessID);
			buffer.Append(" | " + C_TYPECODE + "=");
            buffer.Append(TypeCode);
			buffer.Append(" | " + C_ITEMCREATE + "=");
            buffer.Append(ItemCreate);
			buffer.Append(" | " + C_ITEMREAD + "=");
            buffer.Append(ItemRead);
			buffer.Append(" | " + C_ITEMUPDATE + "=");
            buffer.Append(ItemUpdate);
			buffer.Append(" | " + C_ITEMDELETE + "=");
            buffer.Append(ItemDelete);
			buffer.Append(" | " + C_ITEMPRINT + "=");
            buffer.Append(ItemPrint);
			buffer.Append(" | " + C_ROWID + "=");
            buffer.Append(RowID);
			buffer.Append(" | " + C_ROWCREATED + "=");
            buffer.Append(RowCreated);
			buffer.Append(" | " + C_ROWVERSION + "=");
            buffer.Append(RowVersion);
			buffer.Append(" | " + C_ROWSTATUS + "=");
            buffer.Append(RowStatus);
			return buffer.ToString();
		}
        #endregion
	}
}
