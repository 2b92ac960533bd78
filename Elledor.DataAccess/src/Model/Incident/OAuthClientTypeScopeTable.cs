/*
 * Maps the OAuthClientTypeScope table between SQL commands and an in-memory ADO.NET DataTable held
 * by the base Table class. The static Column descriptors and the name dictionary are built once
 * and shared by every instance. The constructor hands them, the key settings and the four SQL
 * texts to the base class, then adds matching DataColumns to _table. FillByClientType and FillByPk
 * set a select parameter and WHERE text before calling Fill. The indexer, Rows and SelectByPk wrap
 * DataRows in new OAuthClientTypeScope objects, and the Add*Parameters overrides supply parameters
 * for the insert, update and delete commands.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;
using System.Linq;

namespace Elledor.DataAccess.Model.Incident {
    public class OAuthClientTypeScopeTable : Table {

        #region Schema


        /// <summary>
        /// Model and table names go to the base constructor; the table name is the same one written
        /// into the SQL texts below.
        /// </summary>
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "OAuthClientTypeScope";

        /// <summary>
        /// The identity column and the only primary key column are the same ID column, so the
        /// insert text leaves it out and the update and delete texts find a row by it.
        /// </summary>
        private static readonly string _identityColumn = OAuthClientTypeScope.C_OAUTHCLIENTTYPESCOPEID;
        private static readonly string[] _primaryKeyColumns = { OAuthClientTypeScope.C_OAUTHCLIENTTYPESCOPEID };

        /// <summary>
        /// Each descriptor pairs a column name with a type name and a parameter name built as '@'
        /// plus the column name, which matches the placeholders in the SQL texts. The fourth
        /// argument is true only for the five token settings and Scope; the fifth is 256 for Scope,
        /// 1 for RowStatus and 0 elsewhere.
        /// </summary>
        internal static readonly Column OAuthClientTypeScopeIDCol = new Column(OAuthClientTypeScope.C_OAUTHCLIENTTYPESCOPEID, "Int32", "@" + OAuthClientTypeScope.C_OAUTHCLIENTTYPESCOPEID, false, 0, false);
        internal static readonly Column OAuthClientTypeIDCol = new Column(OAuthClientTypeScope.C_OAUTHCLIENTTYPEID, "Int32", "@" + OAuthClientTypeScope.C_OAUTHCLIENTTYPEID, false, 0, false);
        internal static readonly Column RefreshTokenExpiresSecondsCol = new Column(OAuthClientTypeScope.C_REFRESHTOKENEXPIRESSECONDS, "Int32", "@" + OAuthClientTypeScope.C_REFRESHTOKENEXPIRESSECONDS, true, 0, false);
        internal static readonly Column RefreshTokenMaxUseCol = new Column(OAuthClientTypeScope.C_REFRESHTOKENMAXUSE, "Int32", "@" + OAuthClientTypeScope.C_REFRESHTOKENMAXUSE, true, 0, false);
        internal static readonly Column AccessTokenExpiresSecondsCol = new Column(OAuthClientTypeScope.C_ACCESSTOKENEXPIRESSECONDS, "Int32", "@" + OAuthClientTypeScope.C_ACCESSTOKENEXPIRESSECONDS, true, 0, false);
        internal static readonly Column AccessTokenMaxUseCol = new Column(OAuthClientTypeScope.C_ACCESSTOKENMAXUSE, "Int32", "@" + OAuthClientTypeScope.C_ACCESSTOKENMAXUSE, true, 0, false);
        internal static readonly Column AccessKeepAliveSecondsCol = new Column(OAuthClientTypeScope.C_ACCESSKEEPALIVESECONDS, "Int32", "@" + OAuthClientTypeScope.C_ACCESSKEEPALIVESECONDS, true, 0, false);
        internal static readonly Column ScopeCol = new Column(OAuthClientTypeScope.C_SCOPE, "String", "@" + OAuthClientTypeScope.C_SCOPE, true, 256, false);
        internal static readonly Column RequiresLoginCol = new Column(OAuthClientTypeScope.C_REQUIRESLOGIN, "Boolean", "@" + OAuthClientTypeScope.C_REQUIRESLOGIN, false, 0, false);
        internal static readonly Column RowIDCol = new Column(OAuthClientTypeScope.C_ROWID, "Guid", "@" + OAuthClientTypeScope.C_ROWID, false, 0, false);
        internal static readonly Column RowCreatedCol = new Column(OAuthClientTypeScope.C_ROWCREATED, "DateTime", "@" + OAuthClientTypeScope.C_ROWCREATED, false, 0, false);
        internal static readonly Column RowVersionCol = new Column(OAuthClientTypeScope.C_ROWVERSION, "DateTime", "@" + OAuthClientTypeScope.C_ROWVERSION, false, 0, false);
        internal static readonly Column RowStatusCol = new Column(OAuthClientTypeScope.C_ROWSTATUS, "String", "@" + OAuthClientTypeScope.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// Static, so the one dictionary filled by the static constructor is shared by all
        /// instances through Columns; it maps each column-name constant to its descriptor.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        /// <summary>
        /// Values run from 0 to 12 in the same order as the SELECT list and the DataColumns added
        /// in the constructor, so Scope = 7 names the eighth column in both.
        /// </summary>
        public enum ColumnIndex : int {
            OAuthClientTypeScopeID,
            OAuthClientTypeID,
            RefreshTokenExpiresSeconds,
            RefreshTokenMaxUse,
            AccessTokenExpiresSeconds,
            AccessTokenMaxUse,
            AccessKeepAliveSeconds,
            Scope,
            RequiresLogin,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus
        }

        /// <summary>
        /// Loads the rows whose OAuthClientTypeID equals the argument. Recycle is called before the
        /// parameter and WHERE text are set, then Fill runs the select text with ' WHERE ' plus the
        /// parameter's clause.
        /// </summary>
        public void FillByClientType(int clienttype) {
            Recycle();

            Parameter param = new Parameter(OAuthClientTypeIDCol, clienttype);
            AddSelectParameter(param);

            SelectWhereText = " WHERE " + param.Clause;
            Fill();
        }

        /// <summary>
        /// Column order here matches ColumnIndex and the DataColumns; the insert list omits
        /// OAuthClientTypeScopeID because it is the identity column, and update and delete match on
        /// it.
        /// </summary>
        private const string _selectCommandText = "SELECT OAuthClientTypeScopeID, OAuthClientTypeID, RefreshTokenExpiresSeconds, RefreshTokenMaxUse, AccessTokenExpiresSeconds, AccessTokenMaxUse, AccessKeepAliveSeconds, Scope, RequiresLogin, RowID, RowCreated, RowVersion, RowStatus FROM OAuthClientTypeScope";
        private const string _insertCommandText = "INSERT INTO OAuthClientTypeScope(OAuthClientTypeID, RefreshTokenExpiresSeconds, RefreshTokenMaxUse, AccessTokenExpiresSeconds, AccessTokenMaxUse, AccessKeepAliveSeconds, Scope, RequiresLogin, RowID, RowCreated, RowVersion, RowStatus) VALUES (@OAuthClientTypeID, @RefreshTokenExpiresSeconds, @RefreshTokenMaxUse, @AccessTokenExpiresSeconds, @AccessTokenMaxUse, @AccessKeepAliveSeconds, @Scope, @RequiresLogin, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        private const string _updateCommandText = "UPDATE OAuthClientTypeScope SET OAuthClientTypeID = @OAuthClientTypeID, RefreshTokenExpiresSeconds = @RefreshTokenExpiresSeconds, RefreshTokenMaxUse = @RefreshTokenMaxUse, AccessTokenExpiresSeconds = @AccessTokenExpiresSeconds, AccessTokenMaxUse = @AccessTokenMaxUse, AccessKeepAliveSeconds = @AccessKeepAliveSeconds, Scope = @Scope, RequiresLogin = @RequiresLogin, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE OAuthClientTypeScopeID = @OAuthClientTypeScopeID";
        private const string _deleteCommandText = "DELETE FROM OAuthClientTypeScope WHERE OAuthClientTypeScopeID = @OAuthClientTypeScopeID";

        /// <summary>
        /// Runs once before the type is first used, filling ColumnsDict so GetColumn and every
        /// instance's Columns see all thirteen descriptors.
        /// </summary>
        static OAuthClientTypeScopeTable() {
            ColumnsDict[OAuthClientTypeScope.C_OAUTHCLIENTTYPESCOPEID] = OAuthClientTypeScopeIDCol;
            ColumnsDict[OAuthClientTypeScope.C_OAUTHCLIENTTYPEID] = OAuthClientTypeIDCol;
            ColumnsDict[OAuthClientTypeScope.C_REFRESHTOKENEXPIRESSECONDS] = RefreshTokenExpiresSecondsCol;
            ColumnsDict[OAuthClientTypeScope.C_REFRESHTOKENMAXUSE] = RefreshTokenMaxUseCol;
            ColumnsDict[OAuthClientTypeScope.C_ACCESSTOKENEXPIRESSECONDS] = AccessTokenExpiresSecondsCol;
            ColumnsDict[OAuthClientTypeScope.C_ACCESSTOKENMAXUSE] = AccessTokenMaxUseCol;
            ColumnsDict[OAuthClientTypeScope.C_ACCESSKEEPALIVESECONDS] = AccessKeepAliveSecondsCol;
            ColumnsDict[OAuthClientTypeScope.C_SCOPE] = ScopeCol;
            ColumnsDict[OAuthClientTypeScope.C_REQUIRESLOGIN] = RequiresLoginCol;
            ColumnsDict[OAuthClientTypeScope.C_ROWID] = RowIDCol;
            ColumnsDict[OAuthClientTypeScope.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[OAuthClientTypeScope.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[OAuthClientTypeScope.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Returns null for a name not in ColumnsDict, because TryGetValue leaves the out value at
        /// its default. Lookup uses the dictionary's default case-sensitive string comparer, and a
        /// null name makes TryGetValue throw.
        /// </summary>
        public static Column GetColumn(string name) {
            Column col;
            ColumnsDict.TryGetValue(name, out col);
            return col;
        }

        /// <summary>
        /// The base constructor runs first with the model and table names; this body then assigns
        /// the shared schema and SQL texts and builds the DataTable columns.
        /// </summary>
        public OAuthClientTypeScopeTable()
            : base(_model, _tableName) {

            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;

            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

            // DataColumns are added in the same order as the SELECT list, with CLR types matching
            // the descriptors' type names.
            _table.Columns.Add(new DataColumn(OAuthClientTypeScope.C_OAUTHCLIENTTYPESCOPEID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(OAuthClientTypeScope.C_OAUTHCLIENTTYPEID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(OAuthClientTypeScope.C_REFRESHTOKENEXPIRESSECONDS, typeof(Int32)));
            _table.Columns.Add(new DataColumn(OAuthClientTypeScope.C_REFRESHTOKENMAXUSE, typeof(Int32)));
            _table.Columns.Add(new DataColumn(OAuthClientTypeScope.C_ACCESSTOKENEXPIRESSECONDS, typeof(Int32)));
            _table.Columns.Add(new DataColumn(OAuthClientTypeScope.C_ACCESSTOKENMAXUSE, typeof(Int32)));
            _table.Columns.Add(new DataColumn(OAuthClientTypeScope.C_ACCESSKEEPALIVESECONDS, typeof(Int32)));
            _table.Columns.Add(new DataColumn(OAuthClientTypeScope.C_SCOPE, typeof(string)));
            _table.Columns.Add(new DataColumn(OAuthClientTypeScope.C_REQUIRESLOGIN, typeof(bool)));
            _table.Columns.Add(new DataColumn(OAuthClientTypeScope.C_ROWID, typeof(Guid)));
            _table.Columns.Add(new DataColumn(OAuthClientTypeScope.C_ROWCREATED, typeof(DateTime)));
            // DateTimeMode is set right after each column is added, while the table has no rows,
            // since ADO.NET restricts changing it once rows exist; Utc marks stored values as UTC.
            _table.Columns[OAuthClientTypeScope.C_ROWCREATED].DateTimeMode = DataSetDateTime.Utc;
            _table.Columns.Add(new DataColumn(OAuthClientTypeScope.C_ROWVERSION, typeof(DateTime)));
            _table.Columns[OAuthClientTypeScope.C_ROWVERSION].DateTimeMode = DataSetDateTime.Utc;
            _table.Columns.Add(new DataColumn(OAuthClientTypeScope.C_ROWSTATUS, typeof(string)));
        }

        #endregion

        /// <summary>
        /// DataTable.NewRow gives a row with this table's schema that is not yet in Rows; AddNewRow
        /// passes it to the base Add.
        /// </summary>
        public OAuthClientTypeScope NewRow() {
            DataRow row = _table.NewRow();
            return new OAuthClientTypeScope(this, row);
        }

        public OAuthClientTypeScope AddNewRow() {
            OAuthClientTypeScope newRow = NewRow();
            Add(newRow);
            return newRow;
        }

        /// <summary>
        /// Each read builds a new wrapper over the same DataRow, so two reads of one index give
        /// different objects that share data. An index out of range makes Rows[idx] throw.
        /// </summary>
        public OAuthClientTypeScope this[int idx] {
            get {
                DataRow row = DataTable.Rows[idx];
                OAuthClientTypeScope newRow = new OAuthClientTypeScope(this, row);
                return newRow;
            }
        }

        /// <summary>
        /// Searches only rows already loaded into DataTable, not the database, using a DataTable
        /// filter expression; for ID 5 the filter is OAuthClientTypeScopeID = '5'. It returns null
        /// when no row matches and also when more than one does.
        /// </summary>
        public OAuthClientTypeScope SelectByPk(int OAuthClientTypeScopeID) {
            OAuthClientTypeScope row = null;
            DataRow[] rows = DataTable.Select(string.Format("OAuthClientTypeScopeID = '{0}'", OAuthClientTypeScopeID));
            if (rows != null && rows.Length == 1)
                row = new OAuthClientTypeScope(this, rows[0]);
            return row;
        }

        /// <summary>
        /// Parameters follow the insert text's placeholder order, from OAuthClientTypeID to
        /// RowStatus, without the identity column.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn) {
            AddParameter(command, OAuthClientTypeIDCol);
            AddParameter(command, RefreshTokenExpiresSecondsCol);
            AddParameter(command, RefreshTokenMaxUseCol);
            AddParameter(command, AccessTokenExpiresSecondsCol);
            AddParameter(command, AccessTokenMaxUseCol);
            AddParameter(command, AccessKeepAliveSecondsCol);
            AddParameter(command, ScopeCol);
            AddParameter(command, RequiresLoginCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }

        /// <summary>
        /// The same twelve parameters as insert, then the ID last for the WHERE clause of the
        /// update text.
        /// </summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn) {
            AddParameter(command, OAuthClientTypeIDCol);
            AddParameter(command, RefreshTokenExpiresSecondsCol);
            AddParameter(command, RefreshTokenMaxUseCol);
            AddParameter(command, AccessTokenExpiresSecondsCol);
            AddParameter(command, AccessTokenMaxUseCol);
            AddParameter(command, AccessKeepAliveSecondsCol);
            AddParameter(command, ScopeCol);
            AddParameter(command, RequiresLoginCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, OAuthClientTypeScopeIDCol);
        }

        /// <summary>
        /// Only the key is needed, matching the single placeholder in the delete text.
        /// </summary>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn) {
            AddParameter(command, OAuthClientTypeScopeIDCol);
        }

        /// <summary>
        /// Typed read-only view: the indexer wraps the DataRow at the index in a new
        /// OAuthClientTypeScope on each read, and assignment goes to NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<OAuthClientTypeScope> {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }


            public override OAuthClientTypeScope this[int index] {
                get { return new OAuthClientTypeScope(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }

        /// <summary>
        /// Returns a new wrapper over this table on every call.
        /// </summary>
        public IList<OAuthClientTypeScope> Rows {
            get {
                var typedReadOnlyTableWrapper = new TypedReadOnlyTableWrapper(this);
                return typedReadOnlyTableWrapper;
            }
        }

        /// <summary>
        /// Loads the row whose ID equals the argument, building the parameter and WHERE text as
        /// FillByClientType does before calling Fill.
        /// </summary>
        public void FillByPk(int OAuthClientTypeScopeID) {

            Parameter param = new Parameter(OAuthClientTypeScopeIDCol, OAuthClientTypeScopeID);
            AddSelectParameter(param);
            SelectWhereText = " WHERE " + param.Clause;

            Fill();
        }

    }
}
