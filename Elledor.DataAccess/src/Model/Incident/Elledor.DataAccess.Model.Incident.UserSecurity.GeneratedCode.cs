/*
 * Maps the UserSecurity table of the Incident model, whose rows tie a user to a security group and
 * an OrgTraxID value with ReadOnly and IncludeChildren flags, onto the shared Table base. The
 * constructor gives the base static Column descriptors, a name-keyed dictionary and four fixed SQL
 * texts, and builds the matching DataTable schema. The Add*Parameters overrides supply parameters
 * in the order the SQL texts name them. Fill methods set the instance's WHERE text, adding select
 * parameters for single values, before calling the base Fill, and loaded rows are read as
 * UserSecurity objects through the indexer, SelectByPk or the read-only Rows list.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident {
    public class UserSecurityTable : Table
    {
    	#region Static Fields
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "UserSecurity";
        /// <summary>
        /// UserSecurityID is both identity and sole primary key, so it is left out of the insert
        /// and used only in the update and delete WHERE clauses.
        /// </summary>
        private static readonly string _identityColumn = UserSecurity.C_USERSECURITYID;
        private static readonly string[] _primaryKeyColumns = new string[]{UserSecurity.C_USERSECURITYID};

		/// <summary>
		/// Unlike the User table's descriptors, RowID, RowCreated and RowVersion here pass true as
		/// the fourth constructor argument; only RowStatus has a nonzero length.
		/// </summary>
		internal static readonly Column UserSecurityIDCol = new Column(UserSecurity.C_USERSECURITYID, "Int32", "@"+UserSecurity.C_USERSECURITYID, false, 0, false);        
		internal static readonly Column UserIDCol = new Column(UserSecurity.C_USERID, "Int32", "@"+UserSecurity.C_USERID, false, 0, false);        
		internal static readonly Column SecurityGroupIDCol = new Column(UserSecurity.C_SECURITYGROUPID, "Int32", "@"+UserSecurity.C_SECURITYGROUPID, false, 0, false);        
		internal static readonly Column OrgTraxIDCol = new Column(UserSecurity.C_ORGTRAXID, "Int32", "@"+UserSecurity.C_ORGTRAXID, false, 0, false);        
		internal static readonly Column ReadOnlyCol = new Column(UserSecurity.C_READONLY, "Boolean", "@"+UserSecurity.C_READONLY, false, 0, false);        
		internal static readonly Column IncludeChildrenCol = new Column(UserSecurity.C_INCLUDECHILDREN, "Boolean", "@"+UserSecurity.C_INCLUDECHILDREN, false, 0, false);        
		internal static readonly Column RowIDCol = new Column(UserSecurity.C_ROWID, "Guid", "@"+UserSecurity.C_ROWID, true, 0, false);        
		internal static readonly Column RowCreatedCol = new Column(UserSecurity.C_ROWCREATED, "DateTime", "@"+UserSecurity.C_ROWCREATED, true, 0, false);        
		internal static readonly Column RowVersionCol = new Column(UserSecurity.C_ROWVERSION, "DateTime", "@"+UserSecurity.C_ROWVERSION, true, 0, false);        
		internal static readonly Column RowStatusCol = new Column(UserSecurity.C_ROWSTATUS, "String", "@"+UserSecurity.C_ROWSTATUS, false, 1, false);        
        
		/// <summary>
		/// Shared by all instances and filled once by the static constructor; GetColumn returns the
		/// default of Column for names not stored here.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		public static Column GetColumn(string name)	
		{
			Column column;	
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}

        /// <summary>
        /// The SELECT list order matches the DataColumns added in the constructor and the
        /// ColumnIndex values.
        /// </summary>
        private static readonly string _selectCommandText = "SELECT UserSecurityID, UserID, SecurityGroupID, OrgTraxID, ReadOnly, IncludeChildren, RowID, RowCreated, RowVersion, RowStatus FROM UserSecurity";
        /// <summary>
        /// UserSecurityID is omitted so the database assigns it.
        /// </summary>
        private static readonly string _insertCommandText = "INSERT INTO UserSecurity(UserID, SecurityGroupID, OrgTraxID, ReadOnly, IncludeChildren, RowID, RowCreated, RowVersion, RowStatus) VALUES (@UserID, @SecurityGroupID, @OrgTraxID, @ReadOnly, @IncludeChildren, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        private static readonly string _updateCommandText = "UPDATE UserSecurity SET UserID = @UserID, SecurityGroupID = @SecurityGroupID, OrgTraxID = @OrgTraxID, ReadOnly = @ReadOnly, IncludeChildren = @IncludeChildren, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE UserSecurityID = @UserSecurityID";
        private static readonly string _deleteCommandText = "DELETE FROM UserSecurity WHERE UserSecurityID = @UserSecurityID";
        #endregion

        /// <summary>
        /// Runs after the static field initializers, so each descriptor is set before being keyed
        /// by its name constant.
        /// </summary>
        static UserSecurityTable() 
        {
            ColumnsDict[UserSecurity.C_USERSECURITYID] = UserSecurityIDCol;
            ColumnsDict[UserSecurity.C_USERID] = UserIDCol;
            ColumnsDict[UserSecurity.C_SECURITYGROUPID] = SecurityGroupIDCol;
            ColumnsDict[UserSecurity.C_ORGTRAXID] = OrgTraxIDCol;
            ColumnsDict[UserSecurity.C_READONLY] = ReadOnlyCol;
            ColumnsDict[UserSecurity.C_INCLUDECHILDREN] = IncludeChildrenCol;
            ColumnsDict[UserSecurity.C_ROWID] = RowIDCol;
            ColumnsDict[UserSecurity.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[UserSecurity.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[UserSecurity.C_ROWSTATUS] = RowStatusCol;
        }
    	
        public UserSecurityTable() : base(_model, _tableName) 
        {
        	IdentityColumn = _identityColumn;
        	PrimaryKeyColumns = _primaryKeyColumns;
    	
        	Columns = ColumnsDict;
    	
    		SelectCommandText = _selectCommandText;
    		InsertCommandText = _insertCommandText;
    		UpdateCommandText = _updateCommandText;
    		DeleteCommandText = _deleteCommandText;
		
			// Keep this order aligned with ColumnIndex and the SELECT list; the two timestamp
			// columns below use UTC mode, so values read back carry DateTimeKind.Utc.
			_table.Columns.Add(new DataColumn(UserSecurity.C_USERSECURITYID, typeof(int)));
			_table.Columns.Add(new DataColumn(UserSecurity.C_USERID, typeof(int)));
			_table.Columns.Add(new DataColumn(UserSecurity.C_SECURITYGROUPID, typeof(int)));
			_table.Columns.Add(new DataColumn(UserSecurity.C_ORGTRAXID, typeof(int)));
			_table.Columns.Add(new DataColumn(UserSecurity.C_READONLY, typeof(bool)));
			_table.Columns.Add(new DataColumn(UserSecurity.C_INCLUDECHILDREN, typeof(bool)));
			_table.Columns.Add(new DataColumn(UserSecurity.C_ROWID, typeof(Guid)));
			_table.Columns.Add(new DataColumn(UserSecurity.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(UserSecurity.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(UserSecurity.C_ROWSTATUS, typeof(string)));
		}
		
		/// <summary>
		/// Creates a new typed userSecurity.
		/// </summary>

		public new UserSecurity NewRow()
		{
			// The new row has this schema but is not yet in the table; AddNewRow passes it to Add.
			DataRow dataRow = _table.NewRow();
			return new UserSecurity(this, dataRow);
		}
		
		/// <summary>
		/// Creates a new typed UserSecurityTable with an associated userSecurity that has been added to the table's typed list of rows.
		/// </summary>

		public UserSecurity AddNewRow()
		{
			UserSecurity row = NewRow();
			Add(row);
			return row;
		}

		/// <summary>
		/// Gets the typed userSecurity at the specified index.
		/// </summary>

		public UserSecurity this[int idx] 
		{
			get
			{
				// A fresh UserSecurity wrapper is built on every access; an out-of-range index
				// throws from the row collection.
				DataRow dataRow = DataTable.Rows[idx];
				UserSecurity row = new UserSecurity(this, dataRow);
				return row;
			}
		}
		
		public UserSecurity SelectByPk(int UserSecurityID)
		{
			UserSecurity row = null;
			// Filters rows already in memory, not the database; for ID 12 the expression is
			// UserSecurityID = '12', and anything other than exactly one match returns null.
			DataRow[] rows = DataTable.Select(string.Format("UserSecurityID = '{0}'", UserSecurityID));
			if (rows != null && rows.Length == 1) 
				row = new UserSecurity(this, rows[0]);
			return row;
		}

		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			// No UserSecurityID parameter, since the insert text has none; the order follows the
			// VALUES list.
			AddParameter(command, UserIDCol);
			AddParameter(command, SecurityGroupIDCol);
			AddParameter(command, OrgTraxIDCol);
			AddParameter(command, ReadOnlyCol);
			AddParameter(command, IncludeChildrenCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, UserIDCol);
			AddParameter(command, SecurityGroupIDCol);
			AddParameter(command, OrgTraxIDCol);
			AddParameter(command, ReadOnlyCol);
			AddParameter(command, IncludeChildrenCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// The key goes last to match @UserSecurityID in the WHERE clause.
			AddParameter(command, UserSecurityIDCol);
		}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, UserSecurityIDCol);
		}

		public IList<UserSecurity> Rows 
		{	
			get
			{
				// Each call returns a new wrapper over this table; assignments through it call
				// NotSupported.
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		public void FillByPk(int UserSecurityID)
		{
			// As in UserTable.FillByPk(int), Clear is not called before Fill.
			Parameter parameter = new Parameter(UserSecurityIDCol, UserSecurityID);
			AddSelectParameter(parameter);
			SelectWhereText = " WHERE " + parameter.Clause;
			Fill();
		}

		public void FillByOrgTraxIDUserIDSecurityGroupID(int organizationID, int userID, int securityGroupID)
		{
			Clear();
			Parameter orgParameter = new Parameter(OrgTraxIDCol, organizationID);
			AddSelectParameter(orgParameter);
			Parameter userParameter = new Parameter(UserIDCol, userID);
			AddSelectParameter(userParameter);
			Parameter groupParameter = new Parameter(SecurityGroupIDCol, securityGroupID);
			AddSelectParameter(groupParameter);
			// The three conditions are joined with AND, so for (3, 10, 2) only rows linking user
			// 10 to group 2 under OrgTraxID 3 are loaded.
			SelectWhereText = string.Format(" WHERE {0} AND {1} AND {2}", orgParameter.Clause, userParameter.Clause, groupParameter.Clause);
			Fill();
		}

		public void FillByOrgTraxIDSecurityGroupID(int organizationID, int[] securityGroupIDs)
		{
			Clear();
			// The group IDs go into the SQL text as an IN condition, while the organization stays
			// a command parameter.
			string inClause = DataUtility.ArrayToSQLInString<int>(UserSecurity.C_SECURITYGROUPID, securityGroupIDs);
			// When the IN text is null or empty the method returns before adding the organization
			// parameter, so no query runs and the table stays as Clear left it.
			if (string.IsNullOrEmpty(inClause))
				return;
			Parameter orgParameter = new Parameter(OrgTraxIDCol, organizationID);
			AddSelectParameter(orgParameter);
			SelectWhereText = string.Format(" WHERE {0} AND {1}", orgParameter.Clause, inClause);
			Fill();
		}

		public void FillByUserID(int userID)
		{
			Clear();
			Parameter parameter = new Parameter(UserIDCol, userID);
			AddSelectParameter(parameter);
			SelectWhereText = " WHERE " + parameter.Clause;
			Fill();
		}

		public void FillByUserID(int[] userID)
		{
			Clear();
			// Same pattern as UserTable.FillByPk(int[]): an empty IN text skips the query.
			string inClause = DataUtility.ArrayToSQLInString<int>(UserSecurity.C_USERID, userID);
			if (!string.IsNullOrEmpty(inClause))
			{
				SelectWhereText = " WHERE " + inClause;
				Fill();
			}
		}

		public void FillByUserIDItems(IEnumerable<int> userID)
		{
			Clear();
			// Accepts any sequence of IDs through ItemsToSQLInString instead of an array; an empty
			// result text skips Fill.
			string inClause = DataUtility.ItemsToSQLInString<int>(UserSecurity.C_USERID, userID);
			if (!string.IsNullOrEmpty(inClause))
			{
				SelectWhereText = " WHERE " + inClause;
				Fill();
			}
		}

		public void FillBySecurityGroupID(int securityGroupID)
		{
			Clear();
			// Loads every row for one security group, across all users and organizations.
			Parameter parameter = new Parameter(SecurityGroupIDCol, securityGroupID);
			AddSelectParameter(parameter);
			SelectWhereText = " WHERE " + parameter.Clause;
			Fill();
		}

		public void FillByOrganizationID(int organizationID)
		{
			Clear();
			// Loads every row whose OrgTraxID equals the given value, regardless of user or group.
			Parameter parameter = new Parameter(OrgTraxIDCol, organizationID);
			AddSelectParameter(parameter);
			SelectWhereText = " WHERE " + parameter.Clause;
			Fill();
		}
		
		/// <summary>
		/// This class wraps a Table inside a list.  It is intented to protect the table from being extended
		/// by providing row access in a read only manner.
		/// </summary>

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<UserSecurity>
		{
			/// <summary>
			/// The indexer reads the wrapped table's DataTable rows at access time; setting a row
			/// calls NotSupported.
			/// </summary>
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }
			
			public override UserSecurity this[int index] 
			{
				get { return new UserSecurity(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
		
		/// <summary>
		/// Values 0 through 9 follow the order of the DataColumns created in the constructor.
		/// </summary>
		public enum ColumnIndex
		{

			/// <summary>Represents the UserSecurityID column in the UserSecurity database table.</summary>
			UserSecurityID,
			
			/// <summary>Represents the UserID column in the UserSecurity database table.</summary>
			UserID,
			
			/// <summary>Represents the SecurityGroupID column in the UserSecurity database table.</summary>
			SecurityGroupID,
			
			/// <summary>Represents the OrgTraxID column in the UserSecurity database table.</summary>
			OrgTraxID,
			
			/// <summary>Represents the ReadOnly column in the UserSecurity database table.</summary>
			ReadOnly,
			
			/// <summary>Represents the IncludeChildren column in the UserSecurity database table.</summary>
			IncludeChildren,
			
			/// <summary>Represents the RowID column in the UserSecurity database table.</summary>
			RowID,
			
			/// <summary>Represents the RowCreated column in the UserSecurity database table.</summary>
			RowCreated,
			
			/// <summary>Represents the RowVersion column in the UserSecurity database table.</summary>
			RowVersion,
			
			/// <summary>Represents the RowStatus column in the UserSecurity database table.</summary>
			RowStatus
		}
 	}
}

#pragma warning restore 1591
