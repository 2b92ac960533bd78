/*
 * Keeps the MsgHistory table of the Incident model as an in-memory DataTable, and supplies the SQL
 * text and parameter lists for reading and writing it through the shared Table base class. The
 * static constructor builds one Column descriptor per database column, the four command strings
 * and the name-to-column dictionary. Each instance constructor copies these into base properties
 * and adds seventeen DataColumns in SELECT-list order. The FillBy methods each register select
 * parameters, compose WHERE text (some with ORDER BY) and then call Fill. Loaded rows are read
 * back as MsgHistory wrappers through the indexer, Rows and SelectByPk.
 */
using System.Data;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class MsgHistoryTable : Elledor.DataAccess.Common.Table
    {
        /// <summary>
        /// Runs after the static constructor, so the command strings and dictionary it assigns are
        /// already built; it then adds the DataColumns the typed rows read from.
        /// </summary>
        public MsgHistoryTable() : base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;
            // add the columns
            _table.Columns.Add(new DataColumn(MsgHistory.C_MSGHISTORYID, typeof (int)));
            _table.Columns.Add(new DataColumn(MsgHistory.C_INCIDENTID, typeof (int)));
            _table.Columns.Add(new DataColumn(MsgHistory.C_ORIGINATOR, typeof (string)));
            _table.Columns.Add(new DataColumn(MsgHistory.C_INCIDENTDEVICE, typeof (string)));
            _table.Columns.Add(new DataColumn(MsgHistory.C_CONTEXT, typeof (string)));
            _table.Columns.Add(new DataColumn(MsgHistory.C_ACTION, typeof (string)));
            // IsMachineRead is the only bool column and is paired with the "Boolean" type name in
            // its descriptor.
            _table.Columns.Add(new DataColumn(MsgHistory.C_ISMACHINEREAD, typeof (bool)));
            _table.Columns.Add(new DataColumn(MsgHistory.C_ITEMIDENTITY, typeof (string)));
            _table.Columns.Add(new DataColumn(MsgHistory.C_FROMIDENTITY, typeof (string)));
            _table.Columns.Add(new DataColumn(MsgHistory.C_TOIDENTITY, typeof (string)));
            // With DataSetDateTime.Utc the column holds UTC values, so a local DateTime assigned
            // to TimeStamp, RowCreated or RowVersion is converted on the way in.
            _table.Columns.Add(new DataColumn(MsgHistory.C_TIMESTAMP, typeof (System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            // Message is held as a byte array in the DataTable; its descriptor carries the type
            // name "Image".
            _table.Columns.Add(new DataColumn(MsgHistory.C_MESSAGE, typeof (byte[])));
            _table.Columns.Add(new DataColumn(MsgHistory.C_HASHCODE, typeof (int)));
            _table.Columns.Add(new DataColumn(MsgHistory.C_ROWID, typeof (System.Guid)));
            _table.Columns.Add(new DataColumn(MsgHistory.C_ROWCREATED, typeof (System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MsgHistory.C_ROWVERSION, typeof (System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MsgHistory.C_ROWSTATUS, typeof (string)));
        }
        /// <summary>
        /// Values run from 0 to 16 in the same order as the DataColumns above and the SELECT list.
        /// For example, ColumnIndex.TimeStamp is 10 and ColumnIndex.Message is 11. Inserting a
        /// column in one of the three without the others shifts every later index.
        /// </summary>
        public enum ColumnIndex
        {
            MsgHistoryID,
            IncidentID,
            Originator,
            IncidentDevice,
            Context,
            Action,
            IsMachineRead,
            ItemIdentity,
            FromIdentity,
            ToIdentity,
            TimeStamp,
            Message,
            HashCode,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus,
        }
        private static readonly string _model;
        private static readonly string _tableName;
        private static readonly string _identityColumn;
        private static readonly string[] _primaryKeyColumns;

        #region Fields

        /// <summary>
        /// Shared by all instances and created once in the static constructor; the FillBy methods
        /// and parameter lists refer to these descriptors rather than to raw column names.
        /// </summary>
        internal static readonly Column MsgHistoryIDCol;
        internal static readonly Column IncidentIDCol;
        internal static readonly Column OriginatorCol;
        internal static readonly Column IncidentDeviceCol;
        internal static readonly Column ContextCol;
        internal static readonly Column ActionCol;
        internal static readonly Column IsMachineReadCol;
        internal static readonly Column ItemIdentityCol;
        internal static readonly Column FromIdentityCol;
        internal static readonly Column ToIdentityCol;
        internal static readonly Column TimeStampCol;
        internal static readonly Column MessageCol;
        internal static readonly Column HashCodeCol;
        internal static readonly Column RowIDCol;
        internal static readonly Column RowCreatedCol;
        internal static readonly Column RowVersionCol;
        internal static readonly Column RowStatusCol;
        #endregion

        /// <summary>
        /// Maps each column-name constant to its descriptor. Keys use the default string comparer,
        /// so GetColumn lookups are case-sensitive.
        /// </summary>
        internal static readonly System.Collections.Generic.IDictionary<string, Column> ColumnsDict;
        /// <summary>
        /// Loads the rows for one incident whose HashCode equals hashCode. Both conditions must
        /// hold, because the two clauses are joined with AND.
        /// </summary>
        public void FillByHashCode( int incidentID, int hashCode )
        {
            Clear();
            // Add parameters for the WHERE clause
            var param0 = new Parameter( IncidentIDCol, incidentID );
            var param1 = new Parameter( HashCodeCol, hashCode );
            AddSelectParameter( param0 );
            AddSelectParameter( param1 );
            // No ORDER BY is added here, so SQL leaves the order of the returned rows unspecified,
            // unlike FillByIncident and FillByEntity.
            SelectWhereText = " WHERE " + param0.Clause + " AND " + param1.Clause;

            Fill();
        }

        /// <summary>
        /// Loads every history row of one incident, oldest first. Clear runs before the parameter
        /// is added, and Fill runs only after the WHERE text is complete.
        /// </summary>
        public void FillByIncident( int incidentID )
        {
            Clear();
            // Add parameters for the WHERE clause
            var param0 = new Parameter( IncidentIDCol, incidentID );
            
            AddSelectParameter( param0 );
            // MsgHistoryID breaks ties between equal timestamps, so the order is fixed. For
            // example, two rows at the same TimeStamp with IDs 17 and 18 always come back as 17,
            // then 18.
            SelectWhereText = " WHERE " + param0.Clause + " ORDER BY " + MsgHistory.C_TIMESTAMP + " ASC, " + MsgHistory.C_MSGHISTORYID + " ASC";

            Fill();
        }

        /// <summary>
        /// Loads one incident's rows whose ItemIdentity equals Identity. Both values travel as
        /// parameters, and only their Clause texts enter the WHERE string.
        /// </summary>
        public void FillByEntity( int incidentID, string Identity )
        {
            Clear();
            // Add parameters for the WHERE clause
            var param0 = new Parameter( IncidentIDCol, incidentID );
            var param1 = new Parameter( ItemIdentityCol, Identity );
            
            AddSelectParameter( param0 );
            AddSelectParameter( param1 );
            // Sorts the same way as FillByIncident, by time and then by MsgHistoryID. Here the
            // time column's name is taken from TimeStampCol.Name instead of the constant.
            SelectWhereText = " WHERE " + param0.Clause + " AND " + param1.Clause + " ORDER BY " + TimeStampCol.Name + " ASC, " + MsgHistory.C_MSGHISTORYID + " ASC";

            Fill();
        }

        #region SQL Code
        private static readonly string _selectCommandText;
        private static readonly string _insertCommandText;
        private static readonly string _updateCommandText;
        private static readonly string _deleteCommandText;
        #endregion

        #region TypedTableBase

        #region Constructors

        #region Static Constructor
        /// <summary>
        /// Runs once, before the first instance is created or any static member is read, and fills
        /// every readonly static that the instance constructor and the overrides depend on.
        /// </summary>
        static MsgHistoryTable()
        {
            #region Variable Initialization
            _model = "Incident";
            _tableName = "MsgHistory";
            _identityColumn = MsgHistory.C_MSGHISTORYID;
            _primaryKeyColumns = new[] { MsgHistory.C_MSGHISTORYID };
            // Arguments are the column name, a type name, the "@"-prefixed placeholder used in the
            // command text, a flag, a number and a second flag. The number is 256 for identity and
            // device strings, 25 for Context and Action, 1 for RowStatus and 0 otherwise.
            MsgHistoryIDCol = new Column(MsgHistory.C_MSGHISTORYID, "Int32", 
                        "@" + MsgHistory.C_MSGHISTORYID, false, 0, false);
            IncidentIDCol = new Column(MsgHistory.C_INCIDENTID, "Int32", 
                        "@" + MsgHistory.C_INCIDENTID, false, 0, false);
            OriginatorCol = new Column(MsgHistory.C_ORIGINATOR, "String", 
                        "@" + MsgHistory.C_ORIGINATOR, false, 256, false);
            IncidentDeviceCol = new Column(MsgHistory.C_INCIDENTDEVICE, "String", 
                        "@" + MsgHistory.C_INCIDENTDEVICE, false, 256, false);
            ContextCol = new Column(MsgHistory.C_CONTEXT, "String", 
                        "@" + MsgHistory.C_CONTEXT, false, 25, false);
            ActionCol = new Column(MsgHistory.C_ACTION, "String", 
                        "@" + MsgHistory.C_ACTION, false, 25, false);
            IsMachineReadCol = new Column(MsgHistory.C_ISMACHINEREAD, "Boolean", 
                        "@" + MsgHistory.C_ISMACHINEREAD, false, 0, false);
            // The fourth argument is true only for ItemIdentity, FromIdentity and ToIdentity, and
            // false for every other column of this table.
            ItemIdentityCol = new Column(MsgHistory.C_ITEMIDENTITY, "String", 
                        "@" + MsgHistory.C_ITEMIDENTITY, true, 256, false);
            FromIdentityCol = new Column(MsgHistory.C_FROMIDENTITY, "String", 
                        "@" + MsgHistory.C_FROMIDENTITY, true, 256, false);
            ToIdentityCol = new Column(MsgHistory.C_TOIDENTITY, "String", 
                        "@" + MsgHistory.C_TOIDENTITY, true, 256, false);
            TimeStampCol = new Column(MsgHistory.C_TIMESTAMP, "DateTime", 
                        "@" + MsgHistory.C_TIMESTAMP, false, 0, false);
            MessageCol = new Column(MsgHistory.C_MESSAGE, "Image", 
                        "@" + MsgHistory.C_MESSAGE, false, 0, false);
            HashCodeCol = new Column(MsgHistory.C_HASHCODE, "Int32", 
                        "@" + MsgHistory.C_HASHCODE, false, 0, false);
            RowIDCol = new Column(MsgHistory.C_ROWID, "Guid", 
                        "@" + MsgHistory.C_ROWID, false, 0, false);
            RowCreatedCol = new Column(MsgHistory.C_ROWCREATED, "DateTime", 
                        "@" + MsgHistory.C_ROWCREATED, false, 0, false);
            RowVersionCol = new Column(MsgHistory.C_ROWVERSION, "DateTime", 
                        "@" + MsgHistory.C_ROWVERSION, false, 0, false);
            RowStatusCol = new Column(MsgHistory.C_ROWSTATUS, "String", 
                        "@" + MsgHistory.C_ROWSTATUS, false, 1, false);
            // Created empty here and filled only after the command strings are set.
            ColumnsDict = new System.Collections.Generic.Dictionary<string, Column>();
            #endregion
            #region Commands
            _selectCommandText = "SELECT MsgHistoryID, IncidentID, Originator, IncidentDevice, Context, Action, IsMachineRead, ItemIdentity, FromIdentity, ToIdentity, TimeStamp, Message, HashCode, RowID, RowCreated, RowVersion, RowStatus FROM MsgHistory";
            // MsgHistoryID, the identity column, is absent from the column list, and
            // AddInsertParameters adds no parameter for it either.
            _insertCommandText = "INSERT INTO MsgHistory(IncidentID, Originator, IncidentDevice, Context, Action, IsMachineRead, ItemIdentity, FromIdentity, ToIdentity, TimeStamp, Message, HashCode, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IncidentID, @Originator, @IncidentDevice, @Context, @Action, @IsMachineRead, @ItemIdentity, @FromIdentity, @ToIdentity, @TimeStamp, @Message, @HashCode, @RowID, @RowCreated, @RowVersion, @RowStatus)";
            // Every non-key column is overwritten from the row, and MsgHistoryID only selects
            // which row changes; AddUpdateParameters follows this placeholder order.
            _updateCommandText = "UPDATE MsgHistory SET IncidentID = @IncidentID, Originator = @Originator, IncidentDevice = @IncidentDevice, Context = @Context, Action = @Action, IsMachineRead = @IsMachineRead, ItemIdentity = @ItemIdentity, FromIdentity = @FromIdentity, ToIdentity = @ToIdentity, TimeStamp = @TimeStamp, Message = @Message, HashCode = @HashCode, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE MsgHistoryID = @MsgHistoryID";
            _deleteCommandText = "DELETE FROM MsgHistory WHERE MsgHistoryID = @MsgHistoryID";
            #endregion
            #region ColumnsDict
            // Each key is the same constant used as the descriptor's name, so
            // GetColumn(MsgHistory.C_TIMESTAMP) returns TimeStampCol.
            ColumnsDict[MsgHistory.C_MSGHISTORYID] = MsgHistoryIDCol;
            ColumnsDict[MsgHistory.C_INCIDENTID] = IncidentIDCol;
            ColumnsDict[MsgHistory.C_ORIGINATOR] = OriginatorCol;
            ColumnsDict[MsgHistory.C_INCIDENTDEVICE] = IncidentDeviceCol;
            ColumnsDict[MsgHistory.C_CONTEXT] = ContextCol;
            ColumnsDict[MsgHistory.C_ACTION] = ActionCol;
            ColumnsDict[MsgHistory.C_ISMACHINEREAD] = IsMachineReadCol;
            ColumnsDict[MsgHistory.C_ITEMIDENTITY] = ItemIdentityCol;
            ColumnsDict[MsgHistory.C_FROMIDENTITY] = FromIdentityCol;
            ColumnsDict[MsgHistory.C_TOIDENTITY] = ToIdentityCol;
            ColumnsDict[MsgHistory.C_TIMESTAMP] = TimeStampCol;
            ColumnsDict[MsgHistory.C_MESSAGE] = MessageCol;
            ColumnsDict[MsgHistory.C_HASHCODE] = HashCodeCol;
            ColumnsDict[MsgHistory.C_ROWID] = RowIDCol;
            ColumnsDict[MsgHistory.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[MsgHistory.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[MsgHistory.C_ROWSTATUS] = RowStatusCol;
            #endregion
        }
        #endregion

        public static Column GetColumn( string name )
        {
            Column column;
            // TryGetValue leaves column null when the name is unknown, so callers get null back
            // rather than an exception; a null name throws ArgumentNullException.
            ColumnsDict.TryGetValue( name, out column );
            return column;
        }
        #endregion

//creates a new typed row     
        public MsgHistory NewRow()
        {
            // DataTable.NewRow only creates a detached row with the table's schema; the row is not
            // part of the table until it goes through Add.
            var row = _table.NewRow();
            return new MsgHistory( this, row );
        }

        public MsgHistory AddNewRow()
        {
            // Unlike NewRow, this hands the wrapper to Add before returning it.
            var result = NewRow();
            Add( result );
            return result;
        }

        public MsgHistory this[int idx]
        {
            get
            {
                // A new MsgHistory wrapper is built on each access, so repeated reads of one index
                // return different objects over the same DataRow.
                var row = DataTable.Rows[ idx ];
                var result = new MsgHistory( this, row );
                return result;
            }
        }

        public MsgHistory SelectByPk( int MsgHistoryID )
        {
            MsgHistory result = null;
            // DataTable.Select searches only rows already loaded, not the database. For
            // MsgHistoryID 7, the filter text is "MsgHistoryID = '7'".
            var rows = DataTable.Select( string.Format( "MsgHistoryID = '{0}'", MsgHistoryID ) );
            // No match and more than one match both return null, so a caller cannot tell the two
            // apart from the result.
            if (rows != null && rows.Length == 1 )
                result = new MsgHistory( this, rows[0] );
            return result;
        }

        /// <summary>
        /// Sixteen parameters, one per INSERT placeholder and in the same order; MsgHistoryID is
        /// not among them.
        /// </summary>
        protected override void AddInsertParameters( System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn )
        {
            #region Code for AddInsertParameters
            AddParameter(command, IncidentIDCol);
            AddParameter(command, OriginatorCol);
            AddParameter(command, IncidentDeviceCol);
            AddParameter(command, ContextCol);
            AddParameter(command, ActionCol);
            AddParameter(command, IsMachineReadCol);
            AddParameter(command, ItemIdentityCol);
            AddParameter(command, FromIdentityCol);
            AddParameter(command, ToIdentityCol);
            AddParameter(command, TimeStampCol);
            AddParameter(command, MessageCol);
            AddParameter(command, HashCodeCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            #endregion
        }

        protected override void AddUpdateParameters( System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn )
        {
            #region Code for AddUpdateParameters
            AddParameter(command, IncidentIDCol);
            AddParameter(command, OriginatorCol);
            AddParameter(command, IncidentDeviceCol);
            AddParameter(command, ContextCol);
            AddParameter(command, ActionCol);
            AddParameter(command, IsMachineReadCol);
            AddParameter(command, ItemIdentityCol);
            AddParameter(command, FromIdentityCol);
            AddParameter(command, ToIdentityCol);
            AddParameter(command, TimeStampCol);
            AddParameter(command, MessageCol);
            AddParameter(command, HashCodeCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            // Added last to match the WHERE placeholder at the end of the UPDATE text, after all
            // the SET values.
            AddParameter(command, MsgHistoryIDCol);
            #endregion
        }

        protected override void AddDeleteParameters( System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn )
        {
            #region Code for AddDeleteParameters
            // DELETE matches on MsgHistoryID alone, so this is its only parameter.
            AddParameter(command, MsgHistoryIDCol);
            #endregion
        }

        public System.Collections.Generic.IList<MsgHistory> Rows
        {
            // A fresh wrapper is returned each time. It indexes into the table's rows when read,
            // so it reflects rows loaded later.
            get { return new TypedReadOnlyTableWrapper( this ); }
        }
        //subtype of ReadOnlyTableWrapper where T = MsgHistory    
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<MsgHistory>
        {
            public TypedReadOnlyTableWrapper( Table table ) : base( table ) { }
            
            public override MsgHistory this[ int index ]
            {
                get { return new MsgHistory( Table, Table.DataTable.Rows[ index ] ); }
                // The setter only calls NotSupported, so rows cannot be assigned through the list.
                set { NotSupported(); }
            }
        }
        /// <summary>
        /// Loads the row whose MsgHistoryID equals the argument. The value is carried by the
        /// Parameter, and Fill runs after the WHERE text is set.
        /// </summary>
        public void FillByPk(int MsgHistoryID)
        {
            // Add parameters for the WHERE clause
            var param0 = new Parameter(MsgHistoryIDCol, MsgHistoryID);
            AddSelectParameter(param0);
            SelectWhereText = " WHERE " + param0.Clause;
            
            Fill();
        }

#endregion
    }
}
