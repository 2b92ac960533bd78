namespace Elledor.DataAccess.Model.Incident
{
    using Elledor.DataAccess.Common;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Data.SqlClient;

    /// <summary>
    /// Represents a strong type for table Account.
    /// </summary>
    public class AccountTable : Elledor.DataAccess.Common.Table
    {

        /// <summary>
        /// Enumeration representing the column ordinal of the table.
        /// </summary>
        public enum ColumnIndex
        {
            /// <summary>
            /// Column ordinal for property AccountID.
            /// </summary>
            AccountID = 0,
            /// <summary>
            /// Column ordinal for property OrgTraxID.
            /// </summary>
            OrgTraxID = 1,
            /// <summary>
            /// Column ordinal for property Name.
            /// </summary>
            Name = 2,
            /// <summary>
            /// Column ordinal for property IsLiveAccount.
            /// </summary>
            IsLiveAccount = 3,
            /// <summary>
            /// Column ordinal for property TrackApp.
            /// </summary>
            TrackApp = 4,
            /// <summary>
            /// Column ordinal for property TagApp.
            /// </summary>
            TagApp = 5,
            /// <summary>
            /// Column ordinal for property RowID.
            /// </summary>
            RowID = 6,
            /// <summary>
            /// Column ordinal for property RowCreated.
            /// </summary>
            RowCreated = 7,
            /// <summary>
            /// Column ordinal for property RowVersion.
            /// </summary>
            RowVersion = 8,
            /// <summary>
            /// Column ordinal for property RowStatus.
            /// </summary>
            RowStatus = 9,
            /// <summary>
            /// Column ordinal for property Timezone.
            /// </summary>
            Timezone = 10,
        }

        /// <summary>
        /// Strong type for the Model name, that this table belongs to.
        /// </summary>
        private static readonly string _model = "Incident";

        /// <summary>
        /// The table name constant.
        /// </summary>
        private static readonly string _tableName = "Account";

        /// <summary>
        /// The identity column (see Table.IdentityColumn).
        /// </summary>
        private static readonly string _identityColumn = Account.C_ACCOUNTID;

        /// <summary>
        /// The primary key column(s) (see Table.PrimaryKeyColumns).
        /// </summary>
        /// <value>The primary key column(s) of type string.</value>
        private static readonly string[] _primaryKeyColumns = new string[] {Account.C_ACCOUNTID};

        #region Column definitions
        /// <summary>
        /// This static field holds the <see cref="Elledor.DataAccess.Common.Column"/> object 
        /// for the <c>AccountID</c> column.
        /// </summary>
        internal static readonly Elledor.DataAccess.Common.Column AccountIDCol = new Elledor.DataAccess.Common.Column(
            Account.C_ACCOUNTID, "Int32", "@"+Account.C_ACCOUNTID, false, 0, false);

        /// <summary>
        /// This static field holds the <see cref="Elledor.DataAccess.Common.Column"/> object 
        /// for the <c>OrgTraxID</c> column.
        /// </summary>
        internal static readonly Elledor.DataAccess.Common.Column OrgTraxIDCol = new Elledor.DataAccess.Common.Column(
            Account.C_ORGTRAXID, "Int32", "@"+Account.C_ORGTRAXID, false, 0, false);

        /// <summary>
        /// This static field holds the <see cref="Elledor.DataAccess.Common.Column"/> object 
        /// for the <c>Name</c> column.
        /// </summary>
        internal static readonly Elledor.DataAccess.Common.Column NameCol = new Elledor.DataAccess.Common.Column(
            Account.C_NAME, "String", "@"+Account.C_NAME, false, 50, false);

        /// <summary>
        /// This static field holds the <see cref="Elledor.DataAccess.Common.Column"/> object 
        /// for the <c>IsLiveAccount</c> column.
        /// </summary>
        internal static readonly Elledor.DataAccess.Common.Column IsLiveAccountCol = new Elledor.DataAccess.Common.Column(
            Account.C_ISLIVEACCOUNT, "Boolean", "@"+Account.C_ISLIVEACCOUNT, false, 0, false);

        /// <summary>
        /// This static field holds the <see cref="Elledor.DataAccess.Common.Column"/> object 
        /// for the <c>TrackApp</c> column.
        /// </summary>
        internal static readonly Elledor.DataAccess.Common.Column TrackAppCol = new Elledor.DataAccess.Common.Column(
            Account.C_TRACKAPP, "Int32", "@"+Account.C_TRACKAPP, true, 0, false);

        /// <summary>
        /// This static field holds the <see cref="Elledor.DataAccess.Common.Column"/> object 
        /// for the <c>TagApp</c> column.
        /// </summary>
        internal static readonly Elledor.DataAccess.Common.Column TagAppCol = new Elledor.DataAccess.Common.Column(
            Account.C_TAGAPP, "Int32", "@"+Account.C_TAGAPP, true, 0, false);

        /// <summary>
        /// This static field holds the <see cref="Elledor.DataAccess.Common.Column"/> object 
        /// for the <c>RowID</c> column.
        /// </summary>
        internal static readonly Elledor.DataAccess.Common.Column RowIDCol = new Elledor.DataAccess.Common.Column(
            Account.C_ROWID, "Guid", "@"+Account.C_ROWID, false, 0, false);

        /// <summary>
        /// This static field holds the <see cref="Elledor.DataAccess.Common.Column"/> object 
        /// for the <c>RowCreated</c> column.
        /// </summary>
        internal static readonly Elledor.DataAccess.Common.Column RowCreatedCol = new Elledor.DataAccess.Common.Column(
            Account.C_ROWCREATED, "DateTime", "@"+Account.C_ROWCREATED, false, 0, false);

        /// <summary>
        /// This static field holds the <see cref="Elledor.DataAccess.Common.Column"/> object 
        /// for the <c>RowVersion</c> column.
        /// </summary>
        internal static readonly Elledor.DataAccess.Common.Column RowVersionCol = new Elledor.DataAccess.Common.Column(
            Account.C_ROWVERSION, "DateTime", "@"+Account.C_ROWVERSION, false, 0, false);

        /// <summary>
        /// This static field holds the <see cref="Elledor.DataAccess.Common.Column"/> object 
        /// for the <c>RowStatus</c> column.
        /// </summary>
        internal static readonly Elledor.DataAccess.Common.Column RowStatusCol = new Elledor.DataAccess.Common.Column(
            Account.C_ROWSTATUS, "String", "@"+Account.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// This static field holds the <see cref="Elledor.DataAccess.Common.Column"/> object 
        /// for the <c>Timezone</c> column.
        /// </summary>
        internal static readonly Elledor.DataAccess.Common.Column TimezoneCol = new Elledor.DataAccess.Common.Column(
            Account.C_TIMEZONE, "String", "@"+Account.C_TIMEZONE, true, 50, false);

        /// <summary>
        /// This map is filled once by the static constructor. Every AccountTable instance shares it
        /// as its Columns collection, so it must not be changed per instance.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
        #endregion

        #region SQL Text
        /// <summary>
        /// This static field contains the default SQL text for the SELECT command.
        /// </summary>
        private static readonly string _selectCommandText = "SELECT AccountID, OrgTraxID, Name, IsLiveAccount, TrackApp, TagApp, RowID, RowCreated, RowVersion, RowStatus, Timezone FROM Account";

        /// <summary>
        /// This static field contains the default SQL text for the INSERT command.
        /// </summary>
        private static readonly string _insertCommandText = "INSERT INTO Account(OrgTraxID, Name, IsLiveAccount, TrackApp, TagApp, RowID, RowCreated, RowVersion, RowStatus, Timezone) VALUES (@OrgTraxID, @Name, @IsLiveAccount, @TrackApp, @TagApp, @RowID, @RowCreated, @RowVersion, @RowStatus, @Timezone)";

        /// <summary>
        /// This static field contains the default SQL text for the UPDATE command.
        /// </summary>
        private static readonly string _updateCommandText = "UPDATE Account SET OrgTraxID = @OrgTraxID, Name = @Name, IsLiveAccount = @IsLiveAccount, TrackApp = @TrackApp, TagApp = @TagApp, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus, Timezone = @Timezone WHERE AccountID = @AccountID";

        /// <summary>
        /// This static field contains the default SQL text for the DELETE command.
        /// </summary>
        private static readonly string _deleteCommandText = "DELETE FROM Account WHERE AccountID = @AccountID";

        #endregion

        /// <summary>
        /// Registers every column definition under its column name, which GetColumn and Columns
        /// depend on. A newly added column must be added both here and to the DataTable schema in
        /// the instance constructor.
        /// </summary>
        static AccountTable()
        {
            ColumnsDict[Account.C_ACCOUNTID] = AccountIDCol;
            ColumnsDict[Account.C_ORGTRAXID] = OrgTraxIDCol;
            ColumnsDict[Account.C_NAME] = NameCol;
            ColumnsDict[Account.C_ISLIVEACCOUNT] = IsLiveAccountCol;
            ColumnsDict[Account.C_TRACKAPP] = TrackAppCol;
            ColumnsDict[Account.C_TAGAPP] = TagAppCol;
            ColumnsDict[Account.C_ROWID] = RowIDCol;
            ColumnsDict[Account.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[Account.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[Account.C_ROWSTATUS] = RowStatusCol;
            ColumnsDict[Account.C_TIMEZONE] = TimezoneCol;
        }

        /// <summary>
        /// Returns null rather than throwing when the name is not a known column.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column column;
            ColumnsDict.TryGetValue(name, out column);
            return column;
        }

        /// <summary>
        /// Recycle clears earlier results before the filter is set, so only the Name match is
        /// loaded. When several accounts share the name, only the first loaded row is returned. The
        /// result is null when nothing matches.
        /// </summary>
        public Account FillByName(string name)
        {
            this.Recycle();
            var parameter = new Elledor.DataAccess.Common.Parameter(NameCol, name);
            this.AddSelectParameter(parameter);
            this.SelectWhereText = " WHERE " + parameter.Clause;
            this.Fill();
            return this.DataTable.Rows.Count > 0 ? this[0] : null;
        }

        /// <summary>
        /// When the id array yields no IN clause (for example, it is empty), the table is left
        /// recycled and empty instead of running an unfiltered select of all accounts.
        /// </summary>
        public void FillByPk(int[] accountIDs)
        {
            this.Recycle();
            string clause = Elledor.DataAccess.Common.DataUtility.ArrayToSQLInString<int>(Account.C_ACCOUNTID, accountIDs);
            if (!string.IsNullOrEmpty(clause))
            {
                this.SelectWhereText = string.Format(" WHERE {0}", clause);
                this.Fill();
            }
        }

        /// <summary>
        /// Returns only the first row when several accounts share the organisation, and null when
        /// there are none.
        /// </summary>
        public Account FillByOrg(int orgTraxID)
        {
            this.Recycle();
            var parameter = new Elledor.DataAccess.Common.Parameter(OrgTraxIDCol, orgTraxID);
            this.AddSelectParameter(parameter);
            this.SelectWhereText = " WHERE " + parameter.Clause;
            this.Fill();
            return this.DataTable.Rows.Count > 0 ? this[0] : null;
        }

        /// <summary>
        /// Find account by user from database
        /// </summary>
        /// <param name="userID">user id</param>
        /// <returns>account object if finding an account by user, null for otherwise</returns>
        public Account FindAccountByUser(int userID)
        {
            // Reads through a stored procedure into a separate DataTable, so this instance's own
            // rows and filters are left alone. The returned Account is bound to this table but
            // wraps a row from the separate table, which belongs to a different DataTable.
            DataTable data = new DataTable();

            // Create data parameters
            SqlParameter param0 = new SqlParameter("@UserID", userID);
    
            // Invoke store procedure
            ExecuteStoredProcedure("usp_qry_AccountByUser", new SqlParameter[] { param0 }, data);

            // Return account object
            if (data.Rows.Count > 0)
            {
                // Only the first row the procedure returns is used.
                return new Account(this, data.Rows[0]);
            }

            return null;
        }

        /// <summary>
        /// Find account by org traxx id from database
        /// </summary>
        /// <param name="orgTraxID">org traxx id</param>
        /// <returns>account object if finding an account by org traxx id, null for otherwise</returns>
        public Account FindAccountByOrg(int orgTraxID)
        {
            // Works like FindAccountByUser, but through the organisation procedure. The result is
            // in a separate DataTable and does not change this table's loaded rows.
            DataTable data = new DataTable();

            // Create data parameters
            SqlParameter param0 = new SqlParameter("@OrgTraxID", orgTraxID);

            // Invoke store procedure
            ExecuteStoredProcedure("usp_qry_AccountByOrg", new SqlParameter[] { param0 }, data);

            // Return account object
            if (data.Rows.Count > 0)
            {
                return new Account(this, data.Rows[0]);
            }

            return null;
        }

        #region Constructors
        /// <summary>
        /// The DataTable columns are added in the same order as the ordinals in enum ColumnIndex and the
        /// SELECT list. Reordering one of the three without the others makes them disagree.
        /// </summary>
        public AccountTable()
            : base(_model, _tableName)
        {
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;
            this.Columns = ColumnsDict;
            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;
            this.DeleteCommandText = _deleteCommandText; 
            this._table.Columns.Add(new DataColumn(Account.C_ACCOUNTID, typeof(Int32)));
            this._table.Columns.Add(new DataColumn(Account.C_ORGTRAXID, typeof(Int32)));
            this._table.Columns.Add(new DataColumn(Account.C_NAME, typeof(String)));
            this._table.Columns.Add(new DataColumn(Account.C_ISLIVEACCOUNT, typeof(Boolean)));
            this._table.Columns.Add(new DataColumn(Account.C_TRACKAPP, typeof(Int32)));
            this._table.Columns.Add(new DataColumn(Account.C_TAGAPP, typeof(Int32)));
            this._table.Columns.Add(new DataColumn(Account.C_ROWID, typeof(Guid)));
            // The two row timestamps are held in UTC mode, so DateTime values are stored and
            // returned as UTC.
            this._table.Columns.Add(new DataColumn(Account.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            this._table.Columns.Add(new DataColumn(Account.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            this._table.Columns.Add(new DataColumn(Account.C_ROWSTATUS, typeof(String)));
            this._table.Columns.Add(new DataColumn(Account.C_TIMEZONE, typeof(String)));
        }
        #endregion

        public Account NewRow()
        {
            // The new DataRow is created but not attached. Use AddNewRow, or call Add, for it to
            // be included when the table saves.
            DataRow row = _table.NewRow();

            Account tableRow = new Account(this, row);

            return tableRow;
        }

        public Account AddNewRow()
        {
            // The row is added straight away with all values empty, apart from IsLiveAccount,
            // which the constructor sets to false.
            Account accountRow = NewRow();
            Add(accountRow);
            return accountRow;
        }

        /// <summary>
        /// Gets the <see cref="Account"/> typed row located by the specified index.
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public Account this[int idx]
        {
            get
            {
                // Each access wraps the row in a new Account object. The wrappers are not cached,
                // so two reads give different objects over the same DataRow.
                DataRow row = this.DataTable.Rows[idx];

                Account tblRow = new Account(this, row);

                return tblRow;
            }
        }

        /// <summary>
        /// Read-only typed view over the table's rows, and setting an element is not supported.
        /// Each read creates a new Account wrapper.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<Account>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }
            public override Account this[int index]
            {
                get
                {
                    return new Account(this.Table, this.Table.DataTable.Rows[index]);
                }
                set
                {
                    NotSupported();
                }
            }
        }

        /// <summary>
        /// This property returns an indexed reference to the typed rows for this 'Account' table.
        /// </summary>
        public new IList<Account> Rows
        {
            get
            {
                // A new wrapper is created on every call. It is a live view, so it reflects later
                // fills rather than a snapshot.
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        /// <summary>
        /// This method selects a strong type row from the Account table by primary key.
        /// </summary>
        /// <returns>If selected, a <see cref="Elledor.DataAccess.Model.Incident.Account"/> object will be returned; otherwise, null will be returned.</returns>
        public Account SelectByPk(int AccountID)
        {
            Account row = null;

            // Select row based on primary key.
            DataRow[] rows;
            // Searches only the rows already loaded in memory; it does not query the database. The
            // id is formatted into the filter as a quoted literal. The result is null when no row
            // matches and also when more than one row matches.
            rows = DataTable.Select(string.Format("AccountID = '{0}'", AccountID));

            // if found, create account row.
            if (rows != null && rows.Length == 1)
                row = new Account(this, rows[0]);

            return row;
        }

        /// <summary>
        /// Adds insert command parameters.
        /// </summary>
        /// <param name="command"><see cref="DbCommand"/> object to which the parameters will be added.</param>
        /// <param name="conn">The <see cref="DbConnection"/> that is being used for insertion.</param>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            // The order here follows the INSERT column list. AccountID is left out because it is
            // the identity column.
            this.AddParameter(command, AccountTable.OrgTraxIDCol);
            this.AddParameter(command, AccountTable.NameCol);
            this.AddParameter(command, AccountTable.IsLiveAccountCol);
            this.AddParameter(command, AccountTable.TrackAppCol);
            this.AddParameter(command, AccountTable.TagAppCol);
            this.AddParameter(command, AccountTable.RowIDCol);
            this.AddParameter(command, AccountTable.RowCreatedCol);
            this.AddParameter(command, AccountTable.RowVersionCol);
            this.AddParameter(command, AccountTable.RowStatusCol);
            this.AddParameter(command, AccountTable.TimezoneCol);
        }

        /// <summary>
        /// Adds update command parameters.
        /// </summary>
        /// <param name="command"><see cref="DbCommand"/> object to which the parameters will be added.</param>
        /// <param name="conn">The <see cref="DbConnection"/> that is being used for update.</param>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            // Every column except the key goes into SET. AccountID is added last for the WHERE
            // clause, matching the order in the UPDATE text.
            this.AddParameter(command, AccountTable.OrgTraxIDCol);
            this.AddParameter(command, AccountTable.NameCol);
            this.AddParameter(command, AccountTable.IsLiveAccountCol);
            this.AddParameter(command, AccountTable.TrackAppCol);
            this.AddParameter(command, AccountTable.TagAppCol);
            this.AddParameter(command, AccountTable.RowIDCol);
            this.AddParameter(command, AccountTable.RowCreatedCol);
            this.AddParameter(command, AccountTable.RowVersionCol);
            this.AddParameter(command, AccountTable.RowStatusCol);
            this.AddParameter(command, AccountTable.TimezoneCol);
            this.AddParameter(command, AccountTable.AccountIDCol);
        }

        /// <summary>
        /// Adds delete command parameters.
        /// </summary>
        /// <param name="command"><see cref="DbCommand"/> object to which the parameters will be added.</param>
        /// <param name="conn">The <see cref="DbConnection"/> that is being used for delete.</param>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            // The delete matches on the primary key alone.
            this.AddParameter(command, AccountTable.AccountIDCol);

        }

        /// <summary>
        /// Fills the table with the row matching the given primary key.
        /// </summary>
        /// <param name="AccountID">The primary key value.</param>
        public void FillByPk(Int32 AccountID)
        {
            this.Recycle();
            // Create the Where clause based on the primary key.
            Parameter param0 = new Parameter(AccountTable.AccountIDCol, AccountID);
            // Like the other Fill methods, this one calls Recycle first, so rows and select
            // parameters from an earlier fill are cleared before it runs.
            base.AddSelectParameter(param0);
            this.SelectWhereText = " WHERE " + param0.Clause;

            this.Fill();
        }
    }
}
