/*
 * Maps the User table of the Incident model onto the shared Table base. Static Column descriptors
 * and a name-keyed dictionary describe each column, and the constructor hands these and four fixed
 * SQL texts to the base and builds a matching DataTable schema. The Add*Parameters overrides
 * supply command parameters in the order the SQL texts name them. Fill methods set the instance's
 * WHERE text, and for single values a select parameter, before calling the base Fill. Loaded rows
 * come back wrapped as User objects through the indexer, SelectByPk, FillByUsername or the
 * read-only Rows list, while EncryptPassword produces the Base64 SHA-1 form kept in the Password
 * column.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident {
    public class UserTable : Table
    {
    	#region Static Fields
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "User";
        /// <summary>
        /// UserID is both the identity column and the only primary-key column, which is why the
        /// insert text and AddInsertParameters leave it out while the update and delete texts use
        /// it in their WHERE clause.
        /// </summary>
        private static readonly string _identityColumn = User.C_USERID;
        private static readonly string[] _primaryKeyColumns = new string[]{User.C_USERID};

		/// <summary>
		/// Each descriptor pairs a column name with a type name and an '@'-prefixed parameter name;
		/// the length argument is nonzero only for the String columns here (50 for Username, 1 for
		/// RowStatus).
		/// </summary>
		internal static readonly Column UserIDCol = new Column(User.C_USERID, "Int32", "@"+User.C_USERID, false, 0, false);        
		internal static readonly Column PrimaryOrgCol = new Column(User.C_PRIMARYORG, "Int32", "@"+User.C_PRIMARYORG, true, 0, false);        
		internal static readonly Column UsernameCol = new Column(User.C_USERNAME, "String", "@"+User.C_USERNAME, false, 50, false);        
		/// <summary>
		/// The length 28 equals the size of EncryptPassword output: a 20-byte SHA-1 digest encodes
		/// to 28 Base64 characters, as 7 groups of 4 with the last group padded by one '='.
		/// </summary>
		internal static readonly Column PasswordCol = new Column(User.C_PASSWORD, "String", "@"+User.C_PASSWORD, true, 28, false);        
		internal static readonly Column InactiveCol = new Column(User.C_INACTIVE, "Boolean", "@"+User.C_INACTIVE, false, 0, false);        
		internal static readonly Column TrackAppCol = new Column(User.C_TRACKAPP, "Boolean", "@"+User.C_TRACKAPP, false, 0, false);        
		internal static readonly Column TagAppCol = new Column(User.C_TAGAPP, "Boolean", "@"+User.C_TAGAPP, false, 0, false);        
		internal static readonly Column SystemAdministratorCol = new Column(User.C_SYSTEMADMINISTRATOR, "Boolean", "@"+User.C_SYSTEMADMINISTRATOR, false, 0, false);        
		internal static readonly Column FullNameCol = new Column(User.C_FULLNAME, "String", "@"+User.C_FULLNAME, true, 51, false);        
		internal static readonly Column RowIDCol = new Column(User.C_ROWID, "Guid", "@"+User.C_ROWID, false, 0, false);        
		internal static readonly Column RowCreatedCol = new Column(User.C_ROWCREATED, "DateTime", "@"+User.C_ROWCREATED, false, 0, false);        
		internal static readonly Column RowVersionCol = new Column(User.C_ROWVERSION, "DateTime", "@"+User.C_ROWVERSION, false, 0, false);        
		internal static readonly Column RowStatusCol = new Column(User.C_ROWSTATUS, "String", "@"+User.C_ROWSTATUS, false, 1, false);        
		internal static readonly Column RequiresLoginCol = new Column(User.C_REQUIRESLOGIN, "Boolean", "@"+User.C_REQUIRESLOGIN, false, 0, false);        
		internal static readonly Column TraxIDCol = new Column(User.C_TRAXID, "Int32", "@"+User.C_TRAXID, true, 0, false);        
		internal static readonly Column TimezoneCol = new Column(User.C_TIMEZONE, "String", "@"+User.C_TIMEZONE, true, 50, false);        
        
		/// <summary>
		/// Filled once by the static constructor and shared by every UserTable; keys are the C_
		/// constants, compared case-sensitively by the default comparer.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		/// <summary>
		/// Returns the descriptor stored under the name, or the default of Column (null if it is a
		/// class) when the name is unknown; a null name makes TryGetValue throw
		/// ArgumentNullException.
		/// </summary>
		public static Column GetColumn(string name)	
		{
			Column column;	
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}

        /// <summary>
        /// The column order matches the DataColumns built by the constructor; User is bracketed
        /// because USER is a reserved word in SQL Server.
        /// </summary>
        private static readonly string _selectCommandText = "SELECT UserID, PrimaryOrg, Username, Password, Inactive, TrackApp, TagApp, SystemAdministrator, FullName, RowID, RowCreated, RowVersion, RowStatus, RequiresLogin, TraxID, Timezone FROM [User]";
        /// <summary>
        /// UserID is absent from both lists, leaving its value to the database identity.
        /// </summary>
        private static readonly string _insertCommandText = "INSERT INTO [User](PrimaryOrg, Username, Password, Inactive, TrackApp, TagApp, SystemAdministrator, FullName, RowID, RowCreated, RowVersion, RowStatus, RequiresLogin, TraxID, Timezone) VALUES (@PrimaryOrg, @Username, @Password, @Inactive, @TrackApp, @TagApp, @SystemAdministrator, @FullName, @RowID, @RowCreated, @RowVersion, @RowStatus, @RequiresLogin, @TraxID, @Timezone)";
        /// <summary>
        /// Every non-key column is set, so an update writes back the row's full current state
        /// rather than only the changed values.
        /// </summary>
        private static readonly string _updateCommandText = "UPDATE [User] SET PrimaryOrg = @PrimaryOrg, Username = @Username, Password = @Password, Inactive = @Inactive, TrackApp = @TrackApp, TagApp = @TagApp, SystemAdministrator = @SystemAdministrator, FullName = @FullName, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus, RequiresLogin = @RequiresLogin, TraxID = @TraxID, Timezone = @Timezone WHERE UserID = @UserID";
        private static readonly string _deleteCommandText = "DELETE FROM [User] WHERE UserID = @UserID";
        #endregion

        /// <summary>
        /// Static field initializers run before this body, so every descriptor already exists when
        /// it is stored under its name.
        /// </summary>
        static UserTable() 
        {
            ColumnsDict[User.C_USERID] = UserIDCol;
            ColumnsDict[User.C_PRIMARYORG] = PrimaryOrgCol;
            ColumnsDict[User.C_USERNAME] = UsernameCol;
            ColumnsDict[User.C_PASSWORD] = PasswordCol;
            ColumnsDict[User.C_INACTIVE] = InactiveCol;
            ColumnsDict[User.C_TRACKAPP] = TrackAppCol;
            ColumnsDict[User.C_TAGAPP] = TagAppCol;
            ColumnsDict[User.C_SYSTEMADMINISTRATOR] = SystemAdministratorCol;
            ColumnsDict[User.C_FULLNAME] = FullNameCol;
            ColumnsDict[User.C_ROWID] = RowIDCol;
            ColumnsDict[User.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[User.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[User.C_ROWSTATUS] = RowStatusCol;
            ColumnsDict[User.C_REQUIRESLOGIN] = RequiresLoginCol;
            ColumnsDict[User.C_TRAXID] = TraxIDCol;
            ColumnsDict[User.C_TIMEZONE] = TimezoneCol;
        }
    	
        /// <summary>
        /// Passes the model and table names to the base, then sets the key metadata, the column
        /// dictionary and the four SQL texts before defining the in-memory schema.
        /// </summary>
        public UserTable() : base(_model, _tableName) 
        {
        	IdentityColumn = _identityColumn;
        	PrimaryKeyColumns = _primaryKeyColumns;
    	
        	Columns = ColumnsDict;
    	
    		SelectCommandText = _selectCommandText;
    		InsertCommandText = _insertCommandText;
    		UpdateCommandText = _updateCommandText;
    		DeleteCommandText = _deleteCommandText;
		
			// Columns are added in the same order as ColumnIndex and the SELECT list; keep all
			// three in step when adding or moving a column.
			_table.Columns.Add(new DataColumn(User.C_USERID, typeof(int)));
			_table.Columns.Add(new DataColumn(User.C_PRIMARYORG, typeof(int)));
			_table.Columns.Add(new DataColumn(User.C_USERNAME, typeof(string)));
			_table.Columns.Add(new DataColumn(User.C_PASSWORD, typeof(string)));
			_table.Columns.Add(new DataColumn(User.C_INACTIVE, typeof(bool)));
			_table.Columns.Add(new DataColumn(User.C_TRACKAPP, typeof(bool)));
			_table.Columns.Add(new DataColumn(User.C_TAGAPP, typeof(bool)));
			_table.Columns.Add(new DataColumn(User.C_SYSTEMADMINISTRATOR, typeof(bool)));
			_table.Columns.Add(new DataColumn(User.C_FULLNAME, typeof(string)));
			_table.Columns.Add(new DataColumn(User.C_ROWID, typeof(Guid)));
			// Both timestamp columns use DataSetDateTime.Utc, so values read from them carry
			// DateTimeKind.Utc and Local values assigned to them are converted to UTC.
			_table.Columns.Add(new DataColumn(User.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(User.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(User.C_ROWSTATUS, typeof(string)));
			_table.Columns.Add(new DataColumn(User.C_REQUIRESLOGIN, typeof(bool)));
			_table.Columns.Add(new DataColumn(User.C_TRAXID, typeof(int)));
			_table.Columns.Add(new DataColumn(User.C_TIMEZONE, typeof(string)));
		}
		
		/// <summary>
		/// Creates a new typed user.
		/// </summary>
		public new User NewRow()
		{
			// DataTable.NewRow builds a row with this schema but does not attach it to the table;
			// AddNewRow is the path that also passes it to Add.
			DataRow dataRow = _table.NewRow();
			return new User(this, dataRow);
		}
		
		/// <summary>
		/// Creates a new typed UserTable with an associated user that has been added to the table's typed list of rows.
		/// </summary>
		public User AddNewRow()
		{
			User row = NewRow();
			Add(row);
			return row;
		}

		/// <summary>
		/// Gets the typed user at the specified index.
		/// </summary>
		public User this[int idx] 
		{
			get
			{
				// Each access wraps the DataRow in a new User object; an index outside the row
				// range throws IndexOutOfRangeException from the row collection.
				DataRow dataRow = DataTable.Rows[idx];
				User row = new User(this, dataRow);
				return row;
			}
		}
		
		public User SelectByPk(int UserID)
		{
			User row = null;
			// Searches only rows already loaded into the DataTable, not the database; for UserID 7
			// the filter is UserID = '7', and the quoted text is converted to the Int32 column
			// type for comparison.
			DataRow[] rows = DataTable.Select(string.Format("UserID = '{0}'", UserID));
			// Zero matches, or more than one, leave the result null.
			if (rows != null && rows.Length == 1) 
				row = new User(this, rows[0]);
			return row;
		}

		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			// UserIDCol is not added because the insert text has no @UserID; the order follows the
			// VALUES list, which matters for providers that bind parameters by position.
			AddParameter(command, PrimaryOrgCol);
			AddParameter(command, UsernameCol);
			AddParameter(command, PasswordCol);
			AddParameter(command, InactiveCol);
			AddParameter(command, TrackAppCol);
			AddParameter(command, TagAppCol);
			AddParameter(command, SystemAdministratorCol);
			AddParameter(command, FullNameCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, RequiresLoginCol);
			AddParameter(command, TraxIDCol);
			AddParameter(command, TimezoneCol);
		}

		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, PrimaryOrgCol);
			AddParameter(command, UsernameCol);
			AddParameter(command, PasswordCol);
			AddParameter(command, InactiveCol);
			AddParameter(command, TrackAppCol);
			AddParameter(command, TagAppCol);
			AddParameter(command, SystemAdministratorCol);
			AddParameter(command, FullNameCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, RequiresLoginCol);
			AddParameter(command, TraxIDCol);
			AddParameter(command, TimezoneCol);
			// UserIDCol comes last, matching the position of @UserID in the WHERE clause.
			AddParameter(command, UserIDCol);
		}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, UserIDCol);
		}

		public IList<User> Rows 
		{	
			get
			{
				// A new wrapper is created on each call; its indexer builds User objects on demand
				// and its setter calls NotSupported.
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		public void FillByPk(int UserID)
		{
			// The ID travels as a command parameter and its Clause supplies the WHERE condition;
			// unlike the array overload, this one does not call Clear before Fill.
			Parameter parameter = new Parameter(UserIDCol, UserID);
			AddSelectParameter(parameter);
			SelectWhereText = " WHERE " + parameter.Clause;
			Fill();
		}

		public void FillByPk(int[] UserIDs)
		{
			Clear();
			// DataUtility turns the IDs into IN condition text; when that text is null or empty no
			// query runs and the table stays as Clear left it.
			string inClause = DataUtility.ArrayToSQLInString<int>(User.C_USERID, UserIDs);
			if (!string.IsNullOrEmpty(inClause))
			{
				SelectWhereText = " WHERE " + inClause;
				Fill();
			}
		}

		public User FillByUsername(string username)
		{
			Clear();
			Parameter parameter = new Parameter(User.C_USERNAME, Parameter.DataType.String, username, "@Username");
			AddSelectParameter(parameter);
			SelectWhereText = " WHERE " + parameter.Clause;
			Fill();
			// When several rows share the username only the first loaded one is returned; no match
			// gives null.
			return DataTable.Rows.Count > 0 ? this[0] : null;
		}

		public void FillByTraxID(int[] traxIDs)
		{
			Recycle();
			// Starts with Recycle rather than Clear; as in FillByPk(int[]), an empty IN text skips
			// the query.
			string inClause = DataUtility.ArrayToSQLInString<int>(User.C_TRAXID, traxIDs);
			if (!string.IsNullOrEmpty(inClause))
			{
				SelectWhereText = " WHERE " + inClause;
				Fill();
			}
		}

		public void FillByOrganizationID(int orgTraxID)
		{
			Clear();
			// The orgTraxID value is matched against the PrimaryOrg column.
			Parameter parameter = new Parameter(PrimaryOrgCol, orgTraxID);
			AddSelectParameter(parameter);
			SelectWhereText = string.Format(" WHERE {0}", parameter.Clause);
			Fill();
		}

		/// <summary>
		/// Hashes a password into the form stored in the Password column.
		/// </summary>
		public static string EncryptPassword(string password)
		{
			// UTF-8 bytes are hashed with SHA-1 and Base64-encoded, so the same password always
			// yields the same 28-character string; a null password makes GetBytes throw
			// ArgumentNullException.
			byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
			byte[] hash = SHA1.Create().ComputeHash(passwordBytes);
			return Convert.ToBase64String(hash);
		}
		
		/// <summary>
		/// This class wraps a Table inside a list.  It is intented to protect the table from being extended
		/// by providing row access in a read only manner.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<User>
		{
			/// <summary>
			/// The indexer reads the wrapped Table's current DataTable rows on every access instead
			/// of holding a copy of them.
			/// </summary>
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }
			
			public override User this[int index] 
			{
				get { return new User(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
		
		/// <summary>
		/// Values run from 0 for UserID to 15 for Timezone, in the same order as the DataColumns
		/// added by the constructor.
		/// </summary>
		public enum ColumnIndex
		{

			/// <summary>Represents the UserID column in the User database table.</summary>
			UserID,
			
			/// <summary>Represents the PrimaryOrg column in the User database table.</summary>
			PrimaryOrg,
			
			/// <summary>Represents the Username column in the User database table.</summary>
			Username,
			
			/// <summary>Represents the Password column in the User database table.</summary>
			Password,
			
			/// <summary>Represents the Inactive column in the User database table.</summary>
			Inactive,
			
			/// <summary>Represents the TrackApp column in the User database table.</summary>
			TrackApp,
			
			/// <summary>Represents the TagApp column in the User database table.</summary>
			TagApp,
			
			/// <summary>Represents the SystemAdministrator column in the User database table.</summary>
			SystemAdministrator,
			
			/// <summary>Represents the FullName column in the User database table.</summary>
			FullName,
			
			/// <summary>Represents the RowID column in the User database table.</summary>
			RowID,
			
			/// <summary>Represents the RowCreated column in the User database table.</summary>
			RowCreated,
			
			/// <summary>Represents the RowVersion column in the User database table.</summary>
			RowVersion,
			
			/// <summary>Represents the RowStatus column in the User database table.</summary>
			RowStatus,
			
			/// <summary>Represents the RequiresLogin column in the User database table.</summary>
			RequiresLogin,
			
			/// <summary>Represents the TraxID column in the User database table.</summary>
			TraxID,
			
			/// <summary>Represents the Timezone column in the User database table.</summary>
			Timezone
		}
 	}
}

#pragma warning restore 1591
