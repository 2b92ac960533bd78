/*
 * Maps the MessageQueue database table onto an in-memory DataTable and gives typed access to its
 * rows as MessageQueue objects. The static constructor gathers the static Column descriptors into
 * ColumnsDict. The instance constructor hands those columns, the key and the four SQL texts to the
 * Table base and builds matching DataColumns. Callers load rows with Fill(interfaceServiceID,
 * status) or FillByPk, which set select parameters and a WHERE text before calling the base Fill.
 * They then read rows by index, by key or through Rows. Saving goes through the Add*Parameters
 * overrides, which add columns in the order of the SQL placeholders.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Integration
{
    
    public class MessageQueueTable : Elledor.DataAccess.Common.Table
    {
        /// <summary>
        /// This runs once before the type is first used. By then C# has run every static field
        /// initializer, including ColumnsDict declared further down, so the dictionary and each Col
        /// field already exist. The keys are the MessageQueue name constants, so GetColumn finds a
        /// column by its database name.
        /// </summary>
        static MessageQueueTable()
        {
            ColumnsDict[MessageQueue.C_MESSAGEQUEUEID] = MessageQueueIDCol;
            ColumnsDict[MessageQueue.C_MESSAGEENVELOPEID] = MessageEnvelopeIDCol;
            ColumnsDict[MessageQueue.C_INTERFACESERVICEID] = InterfaceServiceIDCol;
            ColumnsDict[MessageQueue.C_STATUS] = StatusCol;
            ColumnsDict[MessageQueue.C_PROCESSEDDATE] = ProcessedDateCol;
            ColumnsDict[MessageQueue.C_ERRORMESSAGE] = ErrorMessageCol;
            ColumnsDict[MessageQueue.C_ROWID] = RowIDCol;
            ColumnsDict[MessageQueue.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[MessageQueue.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[MessageQueue.C_ROWSTATUS] = RowStatusCol;
        } /* static constructor */

        #region Column Name - Ordinal mapping

        
        /// <summary>
        /// The ordinals follow the order of the DataColumns added in the constructor and of the
        /// column list in _selectCommandText, so MessageQueueID is 0 and RowStatus is 9. Adding or
        /// moving a column means changing all three together.
        /// </summary>
        public enum ColumnIndex
        {
            MessageQueueID = 0,
            MessageEnvelopeID = 1,
            InterfaceServiceID = 2,
            Status = 3,
            ProcessedDate = 4,
            ErrorMessage = 5,
            RowID = 6,
            RowCreated = 7,
            RowVersion = 8,
            RowStatus = 9
        } /* enum common column name */
        #endregion Column Name - Ordinal mapping

        #region Retrieve Methods

         /// <summary>
         /// Loads the rows whose InterfaceServiceID and Status both equal the arguments. Earlier
         /// select parameters are cleared first so that a previous Fill or FillByPk leaves none of
         /// its own on the query. The two parameter clauses are then joined with AND into
         /// SelectWhereText before the parameterless base Fill runs.
         /// </summary>
         public void Fill(   int    interfaceServiceID,    string status)
         {
             ClearSelectParameters();
             
             Parameter parm0 = new Parameter(InterfaceServiceIDCol, interfaceServiceID);
             Parameter parm1 = new Parameter(StatusCol, status);
             
             AddSelectParameter(parm0);
             AddSelectParameter(parm1);
             
             // The text starts with a space and WHERE, which suits it to following the FROM clause
             // of _selectCommandText. With both arguments set it reads as two clauses joined by
             // AND, so a row must match both.
             SelectWhereText = " WHERE " + parm0.Clause + " AND " + parm1.Clause;
             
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
        private static readonly string _tableName = "MessageQueue";
        
        /// <summary>
        /// Identity column name
        /// </summary>
        private static readonly string _identityColumn = MessageQueue.C_MESSAGEQUEUEID;
        
        /// <summary>
        /// Primary key columns
        /// </summary>
        private static readonly string[] _primaryKeyColumns = {MessageQueue.C_MESSAGEQUEUEID};


        internal static readonly Column MessageQueueIDCol =
            new Column(MessageQueue.C_MESSAGEQUEUEID, "Int32", "@" + MessageQueue.C_MESSAGEQUEUEID, false, 0, false);
        
        internal static readonly Column MessageEnvelopeIDCol =
            new Column(MessageQueue.C_MESSAGEENVELOPEID, "Int32", "@" + MessageQueue.C_MESSAGEENVELOPEID, false, 0, false);
        
        internal static readonly Column InterfaceServiceIDCol =
            new Column(MessageQueue.C_INTERFACESERVICEID, "Int32", "@" + MessageQueue.C_INTERFACESERVICEID, false, 0, false);
        
        internal static readonly Column StatusCol =
            new Column(MessageQueue.C_STATUS, "String", "@" + MessageQueue.C_STATUS, false, 20);
        
        internal static readonly Column ProcessedDateCol =
            new Column(MessageQueue.C_PROCESSEDDATE, "DateTime", "@" + MessageQueue.C_PROCESSEDDATE, true, 0, false);
        
        internal static readonly Column ErrorMessageCol =
            new Column(MessageQueue.C_ERRORMESSAGE, "String", "@" + MessageQueue.C_ERRORMESSAGE, true, 500);
        
        internal static readonly Column RowIDCol =
            new Column(MessageQueue.C_ROWID, "Guid", "@" + MessageQueue.C_ROWID, true, 0, false);
        
        internal static readonly Column RowCreatedCol =
            new Column(MessageQueue.C_ROWCREATED, "DateTime", "@" + MessageQueue.C_ROWCREATED, true, 0, false);
        
        internal static readonly Column RowVersionCol =
            new Column(MessageQueue.C_ROWVERSION, "DateTime", "@" + MessageQueue.C_ROWVERSION, true, 0, false);
        
        internal static readonly Column RowStatusCol =
            new Column(MessageQueue.C_ROWSTATUS, "String", "@" + MessageQueue.C_ROWSTATUS, false, 1);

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
            // TryGetValue leaves col at null when the name is absent, so an unknown name returns
            // null rather than throwing. The default string comparer makes the lookup
            // case-sensitive, and a null name throws ArgumentNullException from the dictionary.
            Column col;
            ColumnsDict.TryGetValue(name, out col);
            return col;
        } /* GetColumn */
        
        #endregion Properties
        
        #region Constructor
        
        /// <summary>
        /// Promoted constructor which sets the schema, table, columns, primary key, and identity
        /// </summary>
        public MessageQueueTable() : base(_model, _tableName)
        {
            // MessageQueueID is named as the identity here, and the insert text and insert
            // parameters both leave that column out. The update and delete texts still use it in
            // their WHERE clause.
            IdentityColumn    = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns           = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

             // The order of these calls sets each DataColumn's ordinal, which ColumnIndex relies
             // on.
             _table.Columns.Add(new DataColumn(MessageQueue.C_MESSAGEQUEUEID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(MessageQueue.C_MESSAGEENVELOPEID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(MessageQueue.C_INTERFACESERVICEID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(MessageQueue.C_STATUS, typeof(String)));
            // The DateTime columns, here and for RowCreated and RowVersion, use
            // DataSetDateTime.Utc, so the DataTable holds their values as UTC.
            _table.Columns.Add(new DataColumn(MessageQueue.C_PROCESSEDDATE, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MessageQueue.C_ERRORMESSAGE, typeof(String)));
            _table.Columns.Add(new DataColumn(MessageQueue.C_ROWID, typeof(Guid)));
            _table.Columns.Add(new DataColumn(MessageQueue.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MessageQueue.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MessageQueue.C_ROWSTATUS, typeof(String)));
        } /* constructor */
        
        /// <summary>
        /// Create a new typed row
        /// </summary>
        /// <returns>The typed row</returns>
        public MessageQueue NewRow()
        {
            // DataTable.NewRow gives a row with this table's schema that is not yet in its Rows.
            // The row becomes part of the table only when passed to Add, as AddNewRow does.
            DataRow row = _table.NewRow();
            MessageQueue t = new MessageQueue(this, row);
            return t;
        } /* NewRow */

        /// <summary>
        /// Appends a typed row to the table
        /// </summary>
        /// <returns>The typed row</returns>
        public MessageQueue AddNewRow()
        {
            // Creates and attaches the row in one call. The caller sets its fields afterward on
            // the returned object.
            MessageQueue t = NewRow();
            Add(t);
            return t;
        } /* AddNewRow */

        /// <summary>
        /// Get a typed row by index.
        /// </summary>
        public MessageQueue this[int idx]
        {
            get
            {
                // A new MessageQueue wrapper is built on every read, so two reads of one index
                // give two objects built on the same DataRow. An index outside the loaded rows
                // throws from DataTable.Rows.
                DataRow row = DataTable.Rows[idx];
                MessageQueue t = new MessageQueue(this, row);
                return t;
            }

        } /* Indexer */
        
        /// <summary>
        /// Get a typed row by primary key
        /// </summary>
        /// <returns>The typed row</returns>
        public MessageQueue SelectByPk(
                                    Int32    MessageQueueID)
        {
            MessageQueue item = null;
            // Searches only rows already loaded into the DataTable, not the database. For
            // MessageQueueID 42 the filter is "MessageQueueID = '42'", and the quoted value is
            // converted to the column's Int32 type for the comparison. Select with only a filter
            // looks at current rows, so deleted rows are not matched.
            DataRow[] rows = DataTable.Select(
                        String.Format("MessageQueueID = '{0}'",
                                        MessageQueueID));
            // A row is returned only for exactly one match. With no match the result stays null.
            if (rows != null && rows.Length == 1) item = new MessageQueue(this, rows[0]);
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
             // MessageQueueID is left out because the insert text does not name it. The nine
             // parameters come in the same order as the VALUES placeholders.
             AddParameter(command, MessageEnvelopeIDCol);
            AddParameter(command, InterfaceServiceIDCol);
            AddParameter(command, StatusCol);
            AddParameter(command, ProcessedDateCol);
            AddParameter(command, ErrorMessageCol);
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
             AddParameter(command, MessageEnvelopeIDCol);
            AddParameter(command, InterfaceServiceIDCol);
            AddParameter(command, StatusCol);
            AddParameter(command, ProcessedDateCol);
            AddParameter(command, ErrorMessageCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            // The key goes last, matching its place in the WHERE clause after the SET list.
            AddParameter(command, MessageQueueIDCol);
        } /* AddUpdateParameters */

        /// <summary>
        /// Add parameters for Delete
        /// </summary>
        /// <param name="command">The command</param>
        /// <param name="conn">The database connection</param>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
             // Only the key is bound, as the delete text names no other placeholder.
             AddParameter(command, MessageQueueIDCol);
        } /* AddDeleteParameters */
        #endregion Persistence
        
        #region Strongly typed memebers

        /// <summary>
        /// Return a strongly typed collection of rows.
        /// </summary>
        public new IList<MessageQueue> Rows
        {
            get 
            {
                // Each read of Rows makes a new wrapper over this table rather than a copied list.
                // The new modifier hides the base Rows so callers get MessageQueue items.
                return new TypedReadOnlyTableWrapper(this);
            }
        }
        
        sealed private class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<MessageQueue>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) 
            {
            } 

            public override MessageQueue this[int index]
            {
                get 
                {
                    // Rows are wrapped on demand from the table's current DataTable.Rows, so the
                    // indexer sees rows added after Rows was read.
                    return new MessageQueue(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    // Assignment through the list is turned away via NotSupported. Rows are added
                    // through the table's own methods such as AddNewRow.
                    NotSupported();
                }
            } 
        }
        #endregion Strongly Typed Members

        #region Select statements

        /// <summary>
        /// Select command text
        /// </summary>
        private static readonly string _selectCommandText = @"SELECT MessageQueueID, MessageEnvelopeID, InterfaceServiceID, Status, ProcessedDate, ErrorMessage, RowID, RowCreated, RowVersion, RowStatus FROM MessageQueue";
        
        /// <summary>
        /// Insert command text
        /// </summary>
        private static readonly string _insertCommandText = @"INSERT INTO MessageQueue(MessageEnvelopeID, InterfaceServiceID, Status, ProcessedDate, ErrorMessage, RowID, RowCreated, RowVersion, RowStatus) VALUES (@MessageEnvelopeID, @InterfaceServiceID, @Status, @ProcessedDate, @ErrorMessage, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        
        /// <summary>
        /// Update command text
        /// </summary>
        private static readonly string _updateCommandText = @"UPDATE MessageQueue SET MessageEnvelopeID = @MessageEnvelopeID, InterfaceServiceID = @InterfaceServiceID, Status = @Status, ProcessedDate = @ProcessedDate, ErrorMessage = @ErrorMessage, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE MessageQueueID = @MessageQueueID";
        
        /// <summary>
        /// Delete command text
        /// </summary>
        private static readonly string _deleteCommandText = "DELETE FROM MessageQueue WHERE MessageQueueID = @MessageQueueID";

        /// <summary>
        /// Fill a strongly typed by primary key
        /// </summary>
        public void FillByPk(
				Int32 MessageQueueID)
        {
            // Like Fill, this clears earlier select parameters so that only the key parameter
            // stays on the command.
            ClearSelectParameters();
            // The key becomes the only select parameter, so the WHERE text selects just the row
            // with that MessageQueueID.
            Parameter p = new Parameter(MessageQueueIDCol, MessageQueueID);
            AddSelectParameter(p);
            SelectWhereText = " WHERE " + p.Clause;
            Fill();
        } /* FillByPk */

        #endregion Select Statements
    } /* class MessageQueueTable */
} /* namespace Elledor.DataAccess.Model.Integration */
