/*
 * Maps the MsgSubscriptions table, with its IncidentID and ItemIdentity columns, onto the shared
 * Table base. Static Column metadata, SQL text and a local DataTable schema are set up once, and
 * each instance hands them to the base in its constructor. Fill methods clear the instance,
 * register select parameters, set a WHERE text and call Fill. Add and Remove follow the same
 * steps, then change the loaded rows and call Update. Rows are exposed as MsgSubscriptions
 * wrappers created on each access over the underlying DataRow.
 */
namespace Elledor.DataAccess.Model.Incident
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Text;
    using Elledor.DataAccess.Common;

    #endregion
    
    /// <summary>
    /// Provides data access to records in the MsgSubscriptions table.
    /// </summary>
    public class MsgSubscriptionsTable : Table
    {
        #region Fields
        
                /// <summary>
                /// The model and table names go to the base constructor; the identity column is the
                /// one left out of the INSERT text.
                /// </summary>
                private static readonly string _model = "Incident";

        private static readonly string _tableName = "MsgSubscriptions";

        private static readonly string _identityColumn = "MsgSubscriptionsID";

        private static readonly string[] _primaryKeyColumns = new string[] {"MsgSubscriptionsID"};

        /// <summary>
        /// Each Column pairs the database column name and a type name with the SQL parameter name
        /// used in the command texts below.
        /// </summary>
        internal static readonly Column MsgSubscriptionsIDCol
            = new Column("MsgSubscriptionsID",
                         "Int32",
                         "@MsgSubscriptionsID",
                         false,
                         0,
                         false);

        internal static readonly Column IncidentIDCol
            = new Column("IncidentID",
                         "Int32",
                         "@IncidentID",
                         false,
                         0,
                         false);

        internal static readonly Column ItemIdentityCol
            = new Column("ItemIdentity",
                         "String",
                         "@ItemIdentity",
                         true,
                         256,
                         false);

        internal static readonly Column RowIDCol
            = new Column("RowID",
                         "Guid",
                         "@RowID",
                         false,
                         0,
                         false);

        internal static readonly Column RowCreatedCol
            = new Column("RowCreated",
                         "DateTime",
                         "@RowCreated",
                         false,
                         0,
                         false);

        internal static readonly Column RowVersionCol
            = new Column("RowVersion",
                         "DateTime",
                         "@RowVersion",
                         false,
                         0,
                         false);

        internal static readonly Column RowStatusCol
            = new Column("RowStatus",
                         "String",
                         "@RowStatus",
                         false,
                         1,
                         false);

        /// <summary>
        /// Filled in the static constructor and shared by every instance as its Columns map.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        private static readonly string _selectCommandText
            = "SELECT MsgSubscriptionsID, IncidentID, ItemIdentity, RowID, RowCreated, RowVersion, RowStatus FROM MsgSubscriptions";

        /// <summary>
        /// MsgSubscriptionsID is omitted because it is the identity column; the other six columns
        /// match AddInsertParameters one for one.
        /// </summary>
        private static readonly string _insertCommandText
            = "INSERT INTO MsgSubscriptions(IncidentID, ItemIdentity, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IncidentID, @ItemIdentity, @RowID, @RowCreated, @RowVersion, @RowStatus)";

        /// <summary>
        /// Writes every non-key column and locates the row by MsgSubscriptionsID, which
        /// AddUpdateParameters adds last.
        /// </summary>
        private static readonly string _updateCommandText
            = "UPDATE MsgSubscriptions SET IncidentID = @IncidentID, ItemIdentity = @ItemIdentity, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE MsgSubscriptionsID = @MsgSubscriptionsID";

        private static readonly string _deleteCommandText
            = "DELETE FROM MsgSubscriptions WHERE MsgSubscriptionsID = @MsgSubscriptionsID";
                
        #endregion

        #region Public Methods
        
        /// <summary>
        /// Static field initializers run before this body, so every Column referenced here already
        /// exists. The keys are the same MsgSubscriptions constants that name the DataTable columns
        /// in the instance constructor.
        /// </summary>
        static MsgSubscriptionsTable()
        {
            ColumnsDict[MsgSubscriptions.C_MSGSUBSCRIPTIONSID] = MsgSubscriptionsIDCol;
            ColumnsDict[MsgSubscriptions.C_INCIDENTID] = IncidentIDCol;
            ColumnsDict[MsgSubscriptions.C_ITEMIDENTITY] = ItemIdentityCol;
            ColumnsDict[MsgSubscriptions.C_ROWID] = RowIDCol;
            ColumnsDict[MsgSubscriptions.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[MsgSubscriptions.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[MsgSubscriptions.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// An unknown name yields the default value left by TryGetValue instead of throwing.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column column;
            ColumnsDict.TryGetValue(name, out column);
            return column;
        }
        
        #endregion

        #region Constructors

        public MsgSubscriptionsTable() : base(_model, _tableName)
        {
            // Hands the shared static metadata and command texts to the base Table before any fill
            // or update can run.
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;
            this.Columns = ColumnsDict;

            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;
            this.DeleteCommandText = _deleteCommandText;

            // The DataColumn order matches the ColumnIndex values 0 to 6 and the SELECT column
            // list.
            _table.Columns.Add(new DataColumn(MsgSubscriptions.C_MSGSUBSCRIPTIONSID, typeof(global::System.Int32)));
            _table.Columns.Add(new DataColumn(MsgSubscriptions.C_INCIDENTID, typeof(global::System.Int32)));
            _table.Columns.Add(new DataColumn(MsgSubscriptions.C_ITEMIDENTITY, typeof(global::System.String)));
            _table.Columns.Add(new DataColumn(MsgSubscriptions.C_ROWID, typeof(global::System.Guid)));
            // Utc mode marks the DateTime values held in the local table as UTC.
            _table.Columns.Add(new DataColumn(MsgSubscriptions.C_ROWCREATED, typeof(global::System.DateTime)){ DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MsgSubscriptions.C_ROWVERSION, typeof(global::System.DateTime)){ DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MsgSubscriptions.C_ROWSTATUS, typeof(global::System.String)));
        }
        
        #endregion

        #region Row Handling
        
        #region Public Properties

        public enum ColumnIndex
        {
            MsgSubscriptionsID = 0,
            IncidentID = 1,
            ItemIdentity = 2,
            RowID = 3,
            RowCreated = 4,
            RowVersion = 5,
            RowStatus = 6,
        }

        /// <summary>
        /// A new wrapper is created on every read, so two reads of the same index give separate
        /// objects over one DataRow; an out-of-range index throws from the row collection.
        /// </summary>
        public MsgSubscriptions this[int idx]
        {
            get
            {
                DataRow row = DataTable.Rows[idx];
                MsgSubscriptions msgSubscriptions = new MsgSubscriptions(this, row);
                return msgSubscriptions;
            }
        }

        #endregion

        #region Public methods

        public MsgSubscriptions NewRow()
        {
            // DataTable.NewRow creates a row with this schema but does not attach it; AddNewRow
            // does that through Add.
            DataRow row = _table.NewRow();
            return new MsgSubscriptions(this, row);
        }

        /// <summary>
        /// Creates a new MsgSubscriptions object instance, adds it to the table, and returns the instance.
        /// </summary>
        public MsgSubscriptions AddNewRow()
        {
            MsgSubscriptions msgSubscriptions = NewRow();
            Add(msgSubscriptions);

            return msgSubscriptions;
        }

        /// <summary>
        /// Finds a row by its primary key, returns null if one is not found.
        /// </summary>
        public MsgSubscriptions SelectByPk(int MsgSubscriptionsID)
        {
            MsgSubscriptions msgSubscriptions = null;

            // Searches only rows already loaded into the local DataTable, not the database, so a
            // fill must run first. Null is returned when there is no match or when there is more
            // than one.
            DataRow[] rows = DataTable.Select(String.Format("MsgSubscriptionsID = '{0}'", MsgSubscriptionsID));
            if (null != rows &&
                1 == rows.Length) msgSubscriptions = new MsgSubscriptions(this, rows[0]);

            return msgSubscriptions;
        }

        /// <summary>
        /// Fills this Table object by expected relation.
        /// </summary>
        public void FillByIncident(int incidentID)
        {
            Clear();

            Parameter incidentIDParam = new Parameter(IncidentIDCol, incidentID);

            AddSelectParameter(incidentIDParam);
            StringBuilder whereClause = new StringBuilder(" WHERE ");
            whereClause.Append(incidentIDParam.Clause);
            SelectWhereText = whereClause.ToString();

            Fill();
        }

        /// <summary>
        /// Adds a subscription.
        /// </summary>
        public void Add(int incidentID, string identity)
        {
            // Loads the rows matching both the incident and the identity, and inserts a new row
            // only when that load returns none.
            Clear();

            Parameter incidentIDParam = new Parameter(IncidentIDCol, incidentID);
            Parameter identityParam = new Parameter(ItemIdentityCol, identity);

            AddSelectParameter(incidentIDParam);
            AddSelectParameter(identityParam);
            StringBuilder whereClause = new StringBuilder(" WHERE ");
            whereClause.Append(incidentIDParam.Clause);
            whereClause.Append(" AND ");
            whereClause.Append(identityParam.Clause);
            SelectWhereText = whereClause.ToString();

            Fill();
            if (DataTable.Rows.Count <= 0)
            {
                // AddNewRow attaches the row before its two fields are set, and Update then writes
                // the pending insert; the other columns are not set here.
                MsgSubscriptions msgSubscriptions = AddNewRow();
                msgSubscriptions.ItemIdentity = identity;
                msgSubscriptions.IncidentID = incidentID;
                Update();
            }
        }
        
        /// <summary>
        /// Removes a subscription.
        /// </summary>
        public void Remove(int incidentID, string identity)
        {
            Clear();

            Parameter incidentIDParam = new Parameter(IncidentIDCol, incidentID);
            Parameter identityParam = new Parameter(ItemIdentityCol, identity);

            AddSelectParameter(incidentIDParam);
            AddSelectParameter(identityParam);
            StringBuilder whereClause = new StringBuilder(" WHERE ");
            whereClause.Append(incidentIDParam.Clause);
            whereClause.Append(" AND ");
            whereClause.Append(identityParam.Clause);
            SelectWhereText = whereClause.ToString();

            Fill();
            // Deletes only the first matching row even if the load returned several; Update then
            // writes the deletion.
            if (DataTable.Rows.Count > 0) 
            {
                DataTable.Rows[0].Delete();
                Update();
            }
        }
        
        #endregion

        #region Protected Methods
        
        /// <summary>
        /// Adds parameters for insert command.
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="conn">Connection</param>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            // Added in the same order as the columns in the INSERT text.
            AddParameter(command, IncidentIDCol);
            AddParameter(command, ItemIdentityCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }

        /// <summary>
        /// Adds parameters for update command.
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="conn">Connection</param>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IncidentIDCol);
            AddParameter(command, ItemIdentityCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            // The key goes last, matching its place in the UPDATE text's WHERE clause.
            AddParameter(command, MsgSubscriptionsIDCol);
        }

        /// <summary>
        /// Adds parameters for delete command.
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="conn">Connection</param>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            // The DELETE text needs only the key.
            AddParameter(command, MsgSubscriptionsIDCol);
        }

        #endregion
        
        #region Typed Read-Only Table Wrapper

        /// <summary>
        /// Presents the table's DataRows as MsgSubscriptions objects through IList. The getter
        /// wraps the row at the index on each call, and the setter calls NotSupported instead of
        /// storing anything.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<MsgSubscriptions>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table)
            { }

            public override MsgSubscriptions this[int index]
            {
                get
                {
                    return new MsgSubscriptions(Table, Table.DataTable.Rows[index]);
                }

                set
                {
                    NotSupported();
                }
            }
        }

        /// <summary>
        /// Each access creates a new wrapper over this table, so indexing reflects whatever rows
        /// are loaded at that moment.
        /// </summary>
        public IList<MsgSubscriptions> Rows
        {
            get
            {
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Fills this Table object by its primary key.
        /// </summary>
        public void FillByPk(int MsgSubscriptionsID)
        {
            // Like FillByIncident and Add, this calls Clear before it fills.
            Clear();

            Parameter MsgSubscriptionsIDParam = new Parameter(MsgSubscriptionsIDCol, MsgSubscriptionsID);

            AddSelectParameter(MsgSubscriptionsIDParam);
            // Built from the parameter's Clause the same way as the other fills, but with a single
            // condition.
            SelectWhereText = " WHERE " + MsgSubscriptionsIDParam.Clause;

            Fill();
        }
        #endregion
        
        #endregion
    }
}
