/*
 * Wraps one DataRow holding a string Value stored under an AppName and a Setting name for a
 * UserID, exposing each column as a typed property over the base Row's GetField and SetField. It
 * has no bool columns, so the constructor does nothing beyond the base call, and DBNull values
 * stay in the DataRow as loaded. ToString reads all properties back in declaration order.
 */
using System;
using System.Text;
using System.Data;
using System.Configuration;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Model.Incident
{
	public class UserSetting : Row
	{
        public static readonly string C_USERSETTINGID = "UserSettingID";
        public static readonly string C_APPNAME = "AppName";
        public static readonly string C_SETTING = "Setting";
        public static readonly string C_VALUE = "Value";
        public static readonly string C_USERID = "UserID";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
			
        #region Constructors
  		/// <summary>
  		/// No normalization runs here; any DBNull in the row stays, and each getter supplies
  		/// string.Empty, int.MinValue, Guid.Empty or DateTime.MinValue as its default to GetField.
  		/// </summary>
  		public UserSetting(Table table, DataRow row) : base(table, row)
  		{
		}
        #endregion
	
        #region Field Properties
  		public int UserSettingID
		{
			get { return GetField<int>(C_USERSETTINGID, int.MinValue); }
			set { SetField<int>(C_USERSETTINGID, value, int.MinValue); }
		}
  		public string AppName
		{
			get { return GetField<string>(C_APPNAME, string.Empty); }
			set { SetField(C_APPNAME, value, UserSettingTable.AppNameCol.MaximumLength); }
		}
  		public string Setting
		{
			get { return GetField<string>(C_SETTING, string.Empty); }
			set { SetField(C_SETTING, value, UserSettingTable.SettingCol.MaximumLength); }
		}
  		public string Value
		{
			get { return GetField<string>(C_VALUE, string.Empty); }
			// Value is kept as a string whatever the setting stands for; this class does no
			// conversion, and SetField receives ValueCol's MaximumLength from UserSettingTable.
			set { SetField(C_VALUE, value, UserSettingTable.ValueCol.MaximumLength); }
		}
  		public int UserID
		{
			get { return GetField<int>(C_USERID, int.MinValue); }
			// UserID uses int.MinValue as the default on both get and set, the same as
			// UserSettingID.
			set { SetField<int>(C_USERID, value, int.MinValue); }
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
			set { SetField(C_ROWSTATUS, value, UserSettingTable.RowStatusCol.MaximumLength); }
		}
        #endregion
        #region ToString
		/// <summary>
		/// Appends Value unmasked, for example "UserSetting Row | UserSettingID=1 | AppName=Track |
		/// Setting=Theme | Value=Dark | UserID=7 | ...".
		/// </summary>
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append("UserSetting Row");
			buffer.Append(" | " + C_USERSETTINGID + "=");
            buffer.Append(UserSettingID);
			buffer.Append(" | " + C_APPNAME + "=");
            buffer.Append(AppName);
			buffer.Append(" | " + C_SETTING + "=");
            buffer.Append(Setting);
			buffer.Append(" | " + C_VALUE + "=");
            buffer.Append(Value);
			buffer.Append(" | " + C_USERID + "=");
            buffer.Append(UserID);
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
