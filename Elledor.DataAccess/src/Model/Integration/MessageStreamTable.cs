/*
 * Maps the MessageStream table, whose rows carry a Stream text and a MessageEnvelopeID, onto an
 * in-memory DataTable with typed MessageStream rows. The static constructor collects the column
 * descriptors into ColumnsDict. The instance constructor passes them, the MessageStreamID key and
 * the SQL texts to the Table base while building DataColumns in the same order.
 * Fill(messageEnvelopeID) and FillByPk set a WHERE text and parameters before the base Fill loads
 * rows. Saving goes through the Add*Parameters overrides, which add columns in the order of the
 * statement placeholders.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Integration
{
    
    public class MessageStreamTable : Elledor.DataAccess.Common.Table
    {
        /// <summary>
        /// Static field initializers, ColumnsDict's included, run before this body, so every entry
        /// stored here is an already built descriptor. Seven columns are keyed by their
        /// MessageStream name constants.
        /// </summary>
        static MessageStreamTable()
        {
            ColumnsDict[MessageStream.C_MESSAGESTREAMID] = MessageStreamIDCol;
            ColumnsDict[MessageStream.C_STREAM] = StreamCol;
            ColumnsDict[MessageStream.C_MESSAGEENVELOPEID] = MessageEnvelopeIDCol;
            ColumnsDict[MessageStream.C_ROWID] = RowIDCol;
            ColumnsDict[MessageStream.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[MessageStream.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[MessageStream.C_ROWSTATUS] = RowStatusCol;
        } /* static constructor */

        #region Column Name - Ordinal mapping

        
        /// <summary>
        /// Ordinals 0 to 6 follow the constructor's DataColumn order and the SELECT column list,
        /// with Stream at 1 between the key and MessageEnvelopeID. A change to one of the three
        /// must be made in all of them.
        /// </summary>
        public enum ColumnIndex
        {
            MessageStreamID = 0,
            Stream = 1,
            MessageEnvelopeID = 2,
            RowID = 3,
            RowCreated = 4,
            RowVersion = 5,
            RowStatus = 6
        } /* enum common column name */
        #endregion Column Name - Ordinal mapping

        #region Retrieve Methods

         /// <summary>
         /// Loads every MessageStream row with the given MessageEnvelopeID, and nothing here limits
         /// that to one row. Clearing first drops the parameters of any earlier fill so only this
         /// one is bound. Its clause alone then forms SelectWhereText.
         /// </summary>
         public void Fill(   int    messageEnvelopeID)
         {
             ClearSelectParameters();
             
             Parameter parm0 = new Parameter(MessageEnvelopeIDCol, messageEnvelopeID);
             
             AddSelectParameter(parm0);
             
             SelectWhereText = " WHERE " + parm0.Clause;
             
             Fill();
         } /* Fill */
        #endregion Retrieve Methods

        #region Properties
        /// <summary>
        /// Model name
        /// </summary>
        private static readonly string _model = "Integration";

        /// <summary>
        /// Database table name
        /// </summary>
        private static readonly string _tableName = "MessageStream";
        
        /// <summary>
        /// Identity column name
        /// </summary>
        private static readonly string _identityColumn = MessageStream.C_MESSAGESTREAMID;
        
        /// <summary>
        /// Primary key columns
        /// </summary>
        private static readonly string[] _primaryKeyColumns = {MessageStream.C_MESSAGESTREAMID};


        internal static readonly Column MessageStreamIDCol =
            new Column(MessageStream.C_MESSAGESTREAMID, "Int32", "@" + MessageStream.C_MESSAGESTREAMID, false, 0, false);
        
        internal static readonly Column StreamCol =
            new Column(MessageStream.C_STREAM, "String", "@" + MessageStream.C_STREAM, true, -1);
        
        internal static readonly Column MessageEnvelopeIDCol =
            new Column(MessageStream.C_MESSAGEENVELOPEID, "Int32", "@" + MessageStream.C_MESSAGEENVELOPEID, false, 0, false);
        
        internal static readonly Column RowIDCol =
            new Column(MessageStream.C_ROWID, "Guid", "@" + MessageStream.C_ROWID, true, 0, false);
        
        internal static readonly Column RowCreatedCol =
            new Column(MessageStream.C_ROWCREATED, "DateTime", "@" + MessageStream.C_ROWCREATED, true, 0, false);
        
        internal static readonly Column RowVersionCol =
            new Column(MessageStream.C_ROWVERSION, "DateTime", "@" + MessageStream.C_ROWVERSION, true, 0, false);
        
        internal static readonly Column RowStatusCol =
            new Column(MessageStream.C_ROWSTATUS, "String", "@" + MessageStream.C_ROWSTATUS, false, 1);

        /// <summary>
        /// Build a dictionary containing columns in the table.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = 
            new Dictionary<string, Column>();

        /// <summary>
        /// Get column with name
        /// </summary>
        /// <param name="name">The column name</param>
        /// <returns>The column</returns>
        public static Column GetColumn(string name)
        {
            // An unknown name yields null through TryGetValue's default out value. The lookup is
            // case-sensitive under the default comparer, and a null name throws.
            Column col;
            ColumnsDict.TryGetValue(name, out col);
            return col;
        } /* GetColumn */
        
        #endregion Properties
        
        #region Constructor
        
        /// <summary>
        /// Promoted constructor which sets the schema, table, columns, primary key, and identity
        /// </summary>
        public MessageStreamTable() : base(_model, _tableName)
        {
            // The identity and the key are both MessageStreamID. The insert text omits that
            // column, while the update and delete texts use it in their WHERE clause.
            IdentityColumn    = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns           = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

             // The order of these calls gives each DataColumn the ordinal that ColumnIndex
             // assumes.
             _table.Columns.Add(new DataColumn(MessageStream.C_MESSAGESTREAMID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(MessageStream.C_STREAM, typeof(String)));
            _table.Columns.Add(new DataColumn(MessageStream.C_MESSAGEENVELOPEID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(MessageStream.C_ROWID, typeof(Guid)));
            // RowCreated and RowVersion use UTC mode, so the DataTable holds their values as UTC.
            _table.Columns.Add(new DataColumn(MessageStream.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MessageStream.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MessageStream.C_ROWSTATUS, typeof(String)));
        } /* constructor */
        
        /// <summary>
        /// Create a new typed row
        /// </summary>
        /// <returns>The typed row</returns>
        public MessageStream NewRow()
        {
            // The new row has this table's columns but is not in _table's Rows until it is passed
            // to Add, as AddNewRow does.
            DataRow row = _table.NewRow();
            MessageStream t = new MessageStream(this, row);
            return t;
        } /* NewRow */

        /// <summary>
        /// Appends a typed row to the table
        /// </summary>
        /// <returns>The typed row</returns>
        public MessageStream AddNewRow()
        {
            // Use this when the new row should join the table at once. Its fields are set on the
            // returned object.
            MessageStream t = NewRow();
            Add(t);
            return t;
        } /* AddNewRow */

        /// <summary>
        /// Get a typed row by index.
        /// </summary>
        public MessageStream this[int idx]
        {
            get
            {
                // Each read wraps the DataRow in a fresh MessageStream, and an out-of-range index
                // throws from DataTable.Rows.
                DataRow row = DataTable.Rows[idx];
                MessageStream t = new MessageStream(this, row);
                return t;
            }

        } /* Indexer */
        
        /// <summary>
        /// Get a typed row by primary key
        /// </summary>
        /// <returns>The typed row</returns>
        public MessageStream SelectByPk(
                                    Int32    MessageStreamID)
        {
            MessageStream item = null;
            // Only rows already in memory are searched, so Fill or FillByPk must run first.
            // MessageStreamID 7 yields the filter "MessageStreamID = '7'", whose quoted value the
            // DataTable converts to Int32 for the comparison.
            DataRow[] rows = DataTable.Select(
                        String.Format("MessageStreamID = '{0}'",
                                        MessageStreamID));
            // Null comes back unless exactly one loaded row matches.
            if (rows != null && rows.Length == 1) item = new MessageStream(this, rows[0]);
            return item;
        } /* SelectByPk */
        #endregion Constructor
                       
        #region Persistence
        /// <summary>
        /// Add parameters for Insert
        /// </summary>
        /// <param name="command">The command</param>
        /// <param name="conn">The database connection</param>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
             // Six values, Stream first, follow the order of the insert placeholders.
             // MessageStreamID is absent because the insert text does not name it.
             AddParameter(command, StreamCol);
            AddParameter(command, MessageEnvelopeIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        } /* AddInsertParameters */

        /// <summary>
        /// Add parameters for Update
        /// </summary>
        /// <param name="command">The command</param>
        /// <param name="conn">The database connection</param>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
             AddParameter(command, StreamCol);
            AddParameter(command, MessageEnvelopeIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            // MessageStreamID is added after the SET values because it appears last, in the WHERE
            // clause.
            AddParameter(command, MessageStreamIDCol);
        } /* AddUpdateParameters */

        /// <summary>
        /// Add parameters for Delete
        /// </summary>
        /// <param name="command">The command</param>
        /// <param name="conn">The database connection</param>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
             // Only the key is bound, since the delete text names nothing else.
             AddParameter(command, MessageStreamIDCol);
        } /* AddDeleteParameters */
        #endregion Persistence
        
        #region Strongly typed memebers

        /// <summary>
        /// Return a strongly typed collection of rows.
        /// </summary>
        public new IList<MessageStream> Rows
        {
            get 
            {
                // A new wrapper is returned on each access, and it hides the base Rows to expose
                // MessageStream items.
                return new TypedReadOnlyTableWrapper(this);
            }
        }
        
        sealed private class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<MessageStream>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) 
            {
            } 

            public override MessageStream this[int index]
            {
                get 
                {
                    // Each index access reads the DataTable's current rows through the Table
                    // passed in, so rows added later are seen.
                    return new MessageStream(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    // Writes through the list are turned away by NotSupported.
                    NotSupported();
                }
            } 
        }
        #endregion Strongly Typed Members

        #region Select statements

        /// <summary>
        /// Select command text
        /// </summary>
        private static readonly string _selectCommandText = @"SELECT MessageStreamID, Stream, MessageEnvelopeID, RowID, RowCreated, RowVersion, RowStatus FROM MessageStream";
        
        /// <summary>
        /// Insert command text
        /// </summary>
        private static readonly string _insertCommandText = @"INSERT INTO MessageStream(Stream, MessageEnvelopeID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Stream, @MessageEnvelopeID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        
        /// <summary>
        /// Update command text
        /// </summary>
        private static readonly string _updateCommandText = @"UPDATE MessageStream SET Stream = @Stream, MessageEnvelopeID = @MessageEnvelopeID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE MessageStreamID = @MessageStreamID";
        
        /// <summary>
        /// Delete command text
        /// </summary>
        private static readonly string _deleteCommandText = "DELETE FROM MessageStream WHERE MessageStreamID = @MessageStreamID";

        /// <summary>
        /// Fill a strongly typed by primary key
        /// </summary>
        public void FillByPk(
				Int32 MessageStreamID)
        {
            // Clears any parameters left from a previous fill before the key is set, as Fill does.
            ClearSelectParameters();
            // MessageStreamID is bound as the sole parameter, so the loaded set holds only the row
            // with that key.
            Parameter p = new Parameter(MessageStreamIDCol, MessageStreamID);
            AddSelectParameter(p);
            SelectWhereText = " WHERE " + p.Clause;
            Fill();
        } /* FillByPk */

        #endregion Select Statements
    } /* class MessageStreamTable */
} /* namespace Elledor.DataAccess.Model.Integration */
