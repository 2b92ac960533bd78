/*
 * Wraps one DataRow that ties a UserID to a SecurityGroupID and an OrgTraxID, with ReadOnly and
 * IncludeChildren flags, exposing each column as a typed property over the base Row's GetField and
 * SetField. The constructor replaces DBNull with false in both flag cells so the DataRow holds
 * real bools, and ToString then reads every property in declaration order for a one-line dump.
 */
using System;
using System.Text;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Model.Incident
{
	public class UserSecurity : Row
	{
        public static readonly string C_USERSECURITYID = "UserSecurityID";
        public static readonly string C_USERID = "UserID";
        public static readonly string C_SECURITYGROUPID = "SecurityGroupID";
        public static readonly string C_ORGTRAXID = "OrgTraxID";
        public static readonly string C_READONLY = "ReadOnly";
        public static readonly string C_INCLUDECHILDREN = "IncludeChildren";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
			
        #region Constructors
  		/// <summary>
  		/// The row must contain ReadOnly and IncludeChildren columns, since the DataRow indexer
  		/// throws ArgumentException for an unknown name; the false is written into the DataRow
  		/// passed in, not into a separate copy.
  		/// </summary>
  		public UserSecurity(Table table, DataRow row) : base(table, row)
  		{
            if (Convert.IsDBNull(row[C_READONLY])) row[C_READONLY] = false;
            if (Convert.IsDBNull(row[C_INCLUDECHILDREN])) row[C_INCLUDECHILDREN] = false;
		}
        #endregion
	
        #region Field Properties
  		public int UserSecurityID
		{
			get { return GetField<int>(C_USERSECURITYID, int.MinValue); }
			set { SetField<int>(C_USERSECURITYID, value, int.MinValue); }
		}
  		public int UserID
		{
			// All four int keys pass int.MinValue to GetField and SetField; keep both sides the
			// same when changing that default.
			get { return GetField<int>(C_USERID, int.MinValue); }
			set { SetField<int>(C_USERID, value, int.MinValue); }
		}
  		public int SecurityGroupID
		{
			get { return GetField<int>(C_SECURITYGROUPID, int.MinValue); }
			set { SetField<int>(C_SECURITYGROUPID, value, int.MinValue); }
		}
  		public int OrgTraxID
		{
			get { return GetField<int>(C_ORGTRAXID, int.MinValue); }
			set { SetField<int>(C_ORGTRAXID, value, int.MinValue); }
		}
  		public bool ReadOnly
		{
			// This property reads the ReadOnly column, a stored flag; it does not make this object
			// or its DataRow read-only.
			get { return GetField<bool>(C_READONLY, false); }
			set { SetField<bool>(C_READONLY, value); }
		}
  		public bool IncludeChildren
		{
			get { return GetField<bool>(C_INCLUDECHILDREN, false); }
			set { SetField<bool>(C_INCLUDECHILDREN, value); }
		}
  		public override Guid RowID
		{
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
			set { SetField<Guid>(C_ROWID, value); }
		}
  		public override DateTime RowCreated
		{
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
			// The length limit comes from UserSecurityTable.RowStatusCol; RowStatus is this
			// class's only string column.
			set { SetField(C_ROWSTATUS, value, UserSecurityTable.RowStatusCol.MaximumLength); }
		}
        #endregion
        #region ToString
		/// <summary>
		/// Example output: "UserSecurity Row | UserSecurityID=4 | UserID=7 | SecurityGroupID=2 |
		/// OrgTraxID=9 | ReadOnly=False | IncludeChildren=True | ...".
		/// </summary>
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append("UserSecurity Row");
			buffer.Append(" | " + C_USERSECURITYID + "=");
            buffer.Append(UserSecurityID);
			buffer.Append(" | " + C_USERID + "=");
            buffer.Append(UserID);
			buffer.Append(" | " + C_SECURITYGROUPID + "=");
            buffer.Append(SecurityGroupID);
			buffer.Append(" | " + C_ORGTRAXID + "=");
            buffer.Append(OrgTraxID);
			buffer.Append(" | " + C_READONLY + "=");
            buffer.Append(ReadOnly);
			buffer.Append(" | " + C_INCLUDECHILDREN + "=");
            buffer.Append(IncludeChildren);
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
