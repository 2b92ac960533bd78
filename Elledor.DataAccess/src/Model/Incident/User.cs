/*
 * Wraps one DataRow as a user record, giving a typed property for each column that reads and
 * writes through the base Row's GetField and SetField by the C_ name constants. The constructor
 * turns DBNull into false in the Inactive, TrackApp, TagApp and RequiresLogin cells before any
 * property is used; SystemAdministrator is not among them. String setters take their length limits
 * from UserTable's column definitions, and ToString walks the properties in declaration order with
 * the password masked.
 */
using System;
using System.Text;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Model.Incident
{
	public class User : Row
	{
        /// <summary>
        /// Public static readonly name strings; each property and each ToString label reads its
        /// column name from these, so the spelling lives in one place per column.
        /// </summary>
        public static readonly string C_USERID = "UserID";
        public static readonly string C_PRIMARYORG = "PrimaryOrg";
        public static readonly string C_USERNAME = "Username";
        public static readonly string C_PASSWORD = "Password";
        public static readonly string C_INACTIVE = "Inactive";
        public static readonly string C_TRACKAPP = "TrackApp";
        public static readonly string C_TAGAPP = "TagApp";
        public static readonly string C_SYSTEMADMINISTRATOR = "SystemAdministrator";
        public static readonly string C_FULLNAME = "FullName";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        public static readonly string C_REQUIRESLOGIN = "RequiresLogin";
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_TIMEZONE = "Timezone";
			
        #region Constructors
  		/// <summary>
  		/// Each indexer access needs the named column to exist in row, or DataRow throws
  		/// ArgumentException. The four checks are independent and write false straight into the
  		/// DataRow; SystemAdministrator is not checked, so a DBNull there stays in the row.
  		/// </summary>
  		public User(Table table, DataRow row) : base(table, row)
  		{
            if (Convert.IsDBNull(row[C_INACTIVE])) row[C_INACTIVE] = false;
            if (Convert.IsDBNull(row[C_TRACKAPP])) row[C_TRACKAPP] = false;
            if (Convert.IsDBNull(row[C_TAGAPP])) row[C_TAGAPP] = false;
            if (Convert.IsDBNull(row[C_REQUIRESLOGIN])) row[C_REQUIRESLOGIN] = false;
		}
        #endregion
	
        #region Field Properties
  		public int UserID
		{
			// Int columns pass int.MinValue to GetField and to SetField alike; changing the
			// sentinel means changing both sides.
			get { return GetField<int>(C_USERID, int.MinValue); }
			set { SetField<int>(C_USERID, value, int.MinValue); }
		}
  		public int PrimaryOrg
		{
			get { return GetField<int>(C_PRIMARYORG, int.MinValue); }
			set { SetField<int>(C_PRIMARYORG, value, int.MinValue); }
		}
  		public string Username
		{
			get { return GetField<string>(C_USERNAME, string.Empty); }
			// The maximum length comes from UserTable.UsernameCol at run time, so changing that
			// column's definition changes what SetField is given here.
			set { SetField(C_USERNAME, value, UserTable.UsernameCol.MaximumLength); }
		}
  		public string Password
		{
			get { return GetField<string>(C_PASSWORD, string.Empty); }
			set { SetField(C_PASSWORD, value, UserTable.PasswordCol.MaximumLength); }
		}
  		public bool Inactive
		{
			get { return GetField<bool>(C_INACTIVE, false); }
			set { SetField<bool>(C_INACTIVE, value); }
		}
  		public bool TrackApp
		{
			get { return GetField<bool>(C_TRACKAPP, false); }
			set { SetField<bool>(C_TRACKAPP, value); }
		}
  		public bool TagApp
		{
			get { return GetField<bool>(C_TAGAPP, false); }
			set { SetField<bool>(C_TAGAPP, value); }
		}
  		public bool SystemAdministrator
		{
			// Unlike Inactive, TrackApp, TagApp and RequiresLogin, this column's DBNull is not
			// replaced in the constructor, so the raw DataRow may still hold DBNull; the getter
			// passes false as its default to GetField.
			get { return GetField<bool>(C_SYSTEMADMINISTRATOR, false); }
			set { SetField<bool>(C_SYSTEMADMINISTRATOR, value); }
		}
  		public string FullName
		{
			get { return GetField<string>(C_FULLNAME, string.Empty); }
			set { SetField(C_FULLNAME, value, UserTable.FullNameCol.MaximumLength); }
		}
  		public override Guid RowID
		{
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
			// RowID's setter passes no default, unlike the DateTime row fields below, which pass
			// DateTime.MinValue on both get and set.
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
			set { SetField(C_ROWSTATUS, value, UserTable.RowStatusCol.MaximumLength); }
		}
  		public bool RequiresLogin
		{
			get { return GetField<bool>(C_REQUIRESLOGIN, false); }
			set { SetField<bool>(C_REQUIRESLOGIN, value); }
		}
  		public int TraxID
		{
			get { return GetField<int>(C_TRAXID, int.MinValue); }
			set { SetField<int>(C_TRAXID, value, int.MinValue); }
		}
  		public string Timezone
		{
			get { return GetField<string>(C_TIMEZONE, string.Empty); }
			set { SetField(C_TIMEZONE, value, UserTable.TimezoneCol.MaximumLength); }
		}
        #endregion
        #region ToString
		/// <summary>
		/// Appends every column in declaration order, with the Password value masked. Adding a column means
		/// adding both its C_ constant and a matching pair of Append lines here.
		/// </summary>
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();
			// With UserID 7 and Username ops the text starts "User Row | UserID=7 | PrimaryOrg=...
			// | Username=ops | Password=********", each pair joined by " | ".
			buffer.Append("User Row");
			buffer.Append(" | " + C_USERID + "=");
            buffer.Append(UserID);
			buffer.Append(" | " + C_PRIMARYORG + "=");
            buffer.Append(PrimaryOrg);
			buffer.Append(" | " + C_USERNAME + "=");
            buffer.Append(Username);
			buffer.Append(" | " + C_PASSWORD + "=");
            // A fixed mask is appended instead of reading the Password property, so the output
            // never contains the stored value and looks the same whether the column is empty or
            // set.
            buffer.Append("********");
			buffer.Append(" | " + C_INACTIVE + "=");
            buffer.Append(Inactive);
			buffer.Append(" | " + C_TRACKAPP + "=");
            buffer.Append(TrackApp);
			buffer.Append(" | " + C_TAGAPP + "=");
            buffer.Append(TagApp);
			buffer.Append(" | " + C_SYSTEMADMINISTRATOR + "=");
            buffer.Append(SystemAdministrator);
			buffer.Append(" | " + C_FULLNAME + "=");
            buffer.Append(FullName);
			buffer.Append(" | " + C_ROWID + "=");
            buffer.Append(RowID);
			buffer.Append(" | " + C_ROWCREATED + "=");
            buffer.Append(RowCreated);
			buffer.Append(" | " + C_ROWVERSION + "=");
            buffer.Append(RowVersion);
			buffer.Append(" | " + C_ROWSTATUS + "=");
            buffer.Append(RowStatus);
			buffer.Append(" | " + C_REQUIRESLOGIN + "=");
            buffer.Append(RequiresLogin);
			buffer.Append(" | " + C_TRAXID + "=");
            buffer.Append(TraxID);
			buffer.Append(" | " + C_TIMEZONE + "=");
            // Timezone comes last because the Append pairs follow declaration order; a new column
            // added after it would need its pair placed here, before the return.
            buffer.Append(Timezone);
			return buffer.ToString();
		}
        #endregion
	}
}
