/*
 * Describes the OAuthAccessTokenSetting database table and loads, edits and saves its rows through
 * the base Table class. Static metadata is shared by every instance: column descriptors, a
 * name-to-column dictionary filled in the static constructor, and the SQL text for select, insert,
 * update and delete. The instance constructor hands this metadata to the base and builds the
 * in-memory DataTable schema. Rows are exposed as OAuthAccessTokenSetting wrappers created on
 * demand over the underlying DataRows. The query methods set a select parameter and WHERE text on
 * the base and then call Fill; FillByAccessToken first resolves a token string to its ID through
 * OAuthAccessTokenTable.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class OAuthAccessTokenSettingTable : Table
    {
        #region TABLE METADATA

        // TABLE INFORMATION
        private static readonly string _model = @"Incident";
        /// <summary>
        /// _identityColumn names the key column that the insert text and insert parameters leave
        /// out; the update and delete statements find rows by it.
        /// </summary>
        private static readonly string _tableName = @"OAuthAccessTokenSetting";
        private static readonly string _identityColumn = OAuthAccessTokenSetting.C_OAUTHACCESSTOKENSETTINGID;
        private static readonly string[] _primaryKeyColumns = new[] {
			OAuthAccessTokenSetting.C_OAUTHACCESSTOKENSETTINGID};

        // COLUMN INFORMATION
        internal static readonly Column OAuthAccessTokenSettingIDCol = new Column(OAuthAccessTokenSetting.C_OAUTHACCESSTOKENSETTINGID, "Int32", @"@" + OAuthAccessTokenSetting.C_OAUTHACCESSTOKENSETTINGID, false, 0, false);
        /// <summary>
        /// Each Column takes the name, a type name, the @-prefixed parameter name, two flags and a
        /// length: 50 for Setting, 200 for Value, 1 for RowStatus and 0 for the non-string columns.
        /// </summary>
        internal static readonly Column OAuthAccessTokenIDCol = new Column(OAuthAccessTokenSetting.C_OAUTHACCESSTOKENID, "Int32", @"@" + OAuthAccessTokenSetting.C_OAUTHACCESSTOKENID, false, 0, false);
        internal static readonly Column SettingCol = new Column(OAuthAccessTokenSetting.C_SETTING, "String", @"@" + OAuthAccessTokenSetting.C_SETTING, false, 50, false);
        internal static readonly Column ValueCol = new Column(OAuthAccessTokenSetting.C_VALUE, "String", @"@" + OAuthAccessTokenSetting.C_VALUE, false, 200, false);
        internal static readonly Column RowIDCol = new Column(OAuthAccessTokenSetting.C_ROWID, "Guid", @"@" + OAuthAccessTokenSetting.C_ROWID, false, 0, false);
        internal static readonly Column RowCreatedCol = new Column(OAuthAccessTokenSetting.C_ROWCREATED, "DateTime", @"@" + OAuthAccessTokenSetting.C_ROWCREATED, false, 0, false);
        internal static readonly Column RowVersionCol = new Column(OAuthAccessTokenSetting.C_ROWVERSION, "DateTime", @"@" + OAuthAccessTokenSetting.C_ROWVERSION, false, 0, false);
        internal static readonly Column RowStatusCol = new Column(OAuthAccessTokenSetting.C_ROWSTATUS, "String", @"@" + OAuthAccessTokenSetting.C_ROWSTATUS, false, 1, false);
        /// <summary>
        /// Filled once by the static constructor and then assigned by reference to every instance's
        /// Columns, so all instances share one dictionary.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
        // COMMAND INFORMATION
        private static readonly string _selectCommandText = @"SELECT OAuthAccessTokenSettingID, OAuthAccessTokenID, Setting, Value, RowID, RowCreated, RowVersion, RowStatus FROM OAuthAccessTokenSetting";
        /// <summary>
        /// Insert omits OAuthAccessTokenSettingID; AddInsertParameters adds exactly the seven
        /// parameters this text names.
        /// </summary>
        private static readonly string _insertCommandText = @"INSERT INTO OAuthAccessTokenSetting(OAuthAccessTokenID, Setting, Value, RowID, RowCreated, RowVersion, RowStatus) VALUES (@OAuthAccessTokenID, @Setting, @Value, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        private static readonly string _updateCommandText = @"UPDATE OAuthAccessTokenSetting SET OAuthAccessTokenID = @OAuthAccessTokenID, Setting = @Setting, Value = @Value, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE OAuthAccessTokenSettingID = @OAuthAccessTokenSettingID";
        private static readonly string _deleteCommandText = @"DELETE FROM OAuthAccessTokenSetting WHERE OAuthAccessTokenSettingID = @OAuthAccessTokenSettingID";
        // INDEX ENUM
        public enum ColumnIndex
        {
            /// <summary>
            /// Ordinals follow the column order of the select text and of the DataColumns added in
            /// the constructor, so all three must be reordered together.
            /// </summary>
            OAuthAccessTokenSettingID = 0,
            OAuthAccessTokenID = 1,
            Setting = 2,
            Value = 3,
            RowID = 4,
            RowCreated = 5,
            RowVersion = 6,
            RowStatus = 7,
        };

        #endregion

        #region TABLE INITIALIZATION
        /// <summary>
        /// Runs once before the type is first used, so ColumnsDict is complete before any instance
        /// or GetColumn call reads it.
        /// </summary>
        static OAuthAccessTokenSettingTable()
        {
            // INITALIZE COLUMN DICTIONARY
            ColumnsDict[OAuthAccessTokenSetting.C_OAUTHACCESSTOKENSETTINGID] = OAuthAccessTokenSettingIDCol;
            ColumnsDict[OAuthAccessTokenSetting.C_OAUTHACCESSTOKENID] = OAuthAccessTokenIDCol;
            ColumnsDict[OAuthAccessTokenSetting.C_SETTING] = SettingCol;
            ColumnsDict[OAuthAccessTokenSetting.C_VALUE] = ValueCol;
            ColumnsDict[OAuthAccessTokenSetting.C_ROWID] = RowIDCol;
            ColumnsDict[OAuthAccessTokenSetting.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[OAuthAccessTokenSetting.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[OAuthAccessTokenSetting.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// TryGetValue leaves col at its default when the name is absent, so an unknown or
        /// differently cased name returns that default instead of throwing.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column col;
            ColumnsDict.TryGetValue(name, out col);
            return col;
        }
        #endregion

        #region CLASS INITIALIZATION

        /// <summary>
        /// Hands the shared metadata to the base, then adds the DataColumns to _table in
        /// ColumnIndex order; the base constructor must already have created _table.
        /// </summary>
        public OAuthAccessTokenSettingTable()
            : base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

            // CONSTRUCT DATATABLE SHEMA
            _table.Columns.Add(new System.Data.DataColumn(OAuthAccessTokenSetting.C_OAUTHACCESSTOKENSETTINGID, typeof(int)));
            _table.Columns.Add(new System.Data.DataColumn(OAuthAccessTokenSetting.C_OAUTHACCESSTOKENID, typeof(int)));
            _table.Columns.Add(new System.Data.DataColumn(OAuthAccessTokenSetting.C_SETTING, typeof(string)));
            _table.Columns.Add(new System.Data.DataColumn(OAuthAccessTokenSetting.C_VALUE, typeof(string)));
            _table.Columns.Add(new System.Data.DataColumn(OAuthAccessTokenSetting.C_ROWID, typeof(Guid)));
            // DateTimeMode Utc makes the DataColumn hold RowCreated and RowVersion as UTC values.
            _table.Columns.Add(new System.Data.DataColumn(OAuthAccessTokenSetting.C_ROWCREATED, typeof(DateTime))
            {
                DateTimeMode = System.Data.DataSetDateTime.Utc
            });
            _table.Columns.Add(new System.Data.DataColumn(OAuthAccessTokenSetting.C_ROWVERSION, typeof(DateTime))
            {
                DateTimeMode = System.Data.DataSetDateTime.Utc
            });
            _table.Columns.Add(new System.Data.DataColumn(OAuthAccessTokenSetting.C_ROWSTATUS, typeof(string)));
        }
        #endregion

        #region ROW INITIALIZATION
        /// <summary>
        /// The DataRow takes _table's schema but is not in the table yet; AddNewRow is the path
        /// that also calls Add.
        /// </summary>
        public OAuthAccessTokenSetting NewRow()
        {
            System.Data.DataRow row = _table.NewRow();
            return new OAuthAccessTokenSetting(this, row);
        }

        public OAuthAccessTokenSetting AddNewRow()
        {
            OAuthAccessTokenSetting newRow = NewRow();
            Add(newRow);
            return newRow;
        }

        /// <summary>
        /// Builds a fresh wrapper on every call, so two reads of the same index give different
        /// objects over one DataRow. An index outside Rows throws from DataRowCollection.
        /// </summary>
        public OAuthAccessTokenSetting this[int idx]
        {
            get
            {
                System.Data.DataRow row = DataTable.Rows[idx];
                OAuthAccessTokenSetting r = new OAuthAccessTokenSetting(this, row);
                return r;
            }
        }

        /// <summary>
        /// Searches only the rows already loaded into DataTable, not the database. For ID 42 the
        /// filter is OAuthAccessTokenSettingID = '42', and the result is null unless exactly one
        /// row matches.
        /// </summary>
        public OAuthAccessTokenSetting SelectByPk(int OAuthAccessTokenSettingID)
        {
            OAuthAccessTokenSetting row = null;
            System.Data.DataRow[] foundRows = DataTable.Select(string.Format("OAuthAccessTokenSettingID = '{0}'", OAuthAccessTokenSettingID));
            if ((foundRows != null) && (foundRows.Length == 1))
                row = new OAuthAccessTokenSetting(this, foundRows[0]);

            return row;
        }
        #endregion

        #region ADO.NET UPDATE METHODS 

        /// <summary>
        /// Parameters are added in the order their placeholders appear in the insert text; the
        /// identity column is left out because the insert does not set it.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, OAuthAccessTokenIDCol);
            AddParameter(command, SettingCol);
            AddParameter(command, ValueCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);

        }

        /// <summary>
        /// Same as insert, plus OAuthAccessTokenSettingID last, which feeds the WHERE clause of the
        /// update.
        /// </summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, OAuthAccessTokenIDCol);
            AddParameter(command, SettingCol);
            AddParameter(command, ValueCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, OAuthAccessTokenSettingIDCol);
        }

        /// <summary>
        /// The delete text needs only the key column.
        /// </summary>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, OAuthAccessTokenSettingIDCol);
        }
        #endregion
        #region ROW COLLECTION
        /// <summary>
        /// Read-only list view over the DataTable rows: the setter calls NotSupported, and each
        /// read wraps the DataRow currently at that index.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<OAuthAccessTokenSetting>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }
            public override OAuthAccessTokenSetting this[int index]
            {
                get { return new OAuthAccessTokenSetting(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }
        /// <summary>
        /// Returns a new wrapper on each access, and its indexer reads straight from
        /// DataTable.Rows.
        /// </summary>
        public IList<OAuthAccessTokenSetting> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }
        #endregion
        #region QUERY METHODS
        /// <summary>
        /// The select parameter and WHERE text have to be set on the base before Fill is called.
        /// </summary>
        public void FillByPk(int OAuthAccessTokenSettingID)
        {
            // BUILD SELECT
            Parameter parm = new Parameter(OAuthAccessTokenSettingIDCol, OAuthAccessTokenSettingID);
            AddSelectParameter(parm);
            SelectWhereText = " WHERE " + parm.Clause;

            // EXECUTE SELECT
            Fill();
        }

        public void FillByAccessToken(string accesstoken)
        {
            // Recycle runs before any lookup, including when the token is not found.
            Recycle();

            // GET ACCESS TOKEN ID
            OAuthAccessTokenTable tokenTable = new OAuthAccessTokenTable(){ Transaction = Transaction };
            OAuthAccessToken token = tokenTable.FillByAccessToken(accesstoken);
            // When no token matches, no select is built or run.
            if (token != null)
            {
                // BUILD SELECT
                Parameter traxIDParm = new Parameter(OAuthAccessTokenIDCol, token.OAuthAccessTokenID);
                AddSelectParameter(traxIDParm);
                SelectWhereText = " WHERE " + traxIDParm.Clause;

                // The ORDER BY is appended after the WHERE text, giving WHERE followed by the
                // parameter's clause and then ORDER BY Setting, so the rows come back sorted by
                // setting name.
                SelectWhereText += " ORDER BY " + OAuthAccessTokenSetting.C_SETTING;

                // EXECUTE SELECT
                Fill();
            }            
        }
        #endregion
    }
}
