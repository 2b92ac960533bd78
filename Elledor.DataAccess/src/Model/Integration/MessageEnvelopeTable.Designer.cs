using Elledor.DataAccess.Common;

// ReSharper disable RedundantUsingDirective
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
// ReSharper restore RedundantUsingDirective

namespace Elledor.DataAccess.Model.Integration
{
    /// <summary>
    /// Class that represents the MessageEnvelope table.
    /// </summary>
    public class MessageEnvelopeTable : Table
    {
        private static readonly string _model;
        private static readonly string _tableName;
        private static readonly string _identityColumn;
        private static readonly string[] _primaryKeyColumns;
        internal static readonly Column MessageEnvelopeIDCol;
        internal static readonly Column MessageTypeCol;
        internal static readonly Column MessageVersionCol;
        internal static readonly Column MessageDateTimeCol;
        internal static readonly Column MessageOriginCol;
        internal static readonly Column MessageDestinationCol;
        internal static readonly Column MessageContentTypeCol;
        internal static readonly Column MessageObjectTypeCol;
        internal static readonly Column MessageXsdCol;
        internal static readonly Column MessageQueueCol;
        internal static readonly Column MessageStatusCol;
        internal static readonly Column RowIDCol;
        internal static readonly Column RowCreatedCol;
        internal static readonly Column RowVersionCol;
        internal static readonly Column RowStatusCol;
        internal static readonly IDictionary<string, Column> ColumnsDict;
        private static readonly string _selectCommandText;
        private static readonly string _insertCommandText;
        private static readonly string _updateCommandText;
        private static readonly string _deleteCommandText;

        static MessageEnvelopeTable()
        {
            _model = "Integration";
            _tableName = "MessageEnvelope";
            _identityColumn = MessageEnvelope.C_MESSAGEENVELOPEID;
            _primaryKeyColumns = new string[] { MessageEnvelope.C_MESSAGEENVELOPEID };
            MessageEnvelopeIDCol = new Column(MessageEnvelope.C_MESSAGEENVELOPEID, "Int32", "@" + MessageEnvelope.C_MESSAGEENVELOPEID, false, 0, false);
            MessageTypeCol = new Column(MessageEnvelope.C_MESSAGETYPE, "String", "@" + MessageEnvelope.C_MESSAGETYPE, false, 50, false);
            MessageVersionCol = new Column(MessageEnvelope.C_MESSAGEVERSION, "Int32", "@" + MessageEnvelope.C_MESSAGEVERSION, true, 0, false);
            MessageDateTimeCol = new Column(MessageEnvelope.C_MESSAGEDATETIME, "DateTime", "@" + MessageEnvelope.C_MESSAGEDATETIME, false, 0, false);
            MessageOriginCol = new Column(MessageEnvelope.C_MESSAGEORIGIN, "String", "@" + MessageEnvelope.C_MESSAGEORIGIN, true, 50, false);
            MessageDestinationCol = new Column(MessageEnvelope.C_MESSAGEDESTINATION, "String", "@" + MessageEnvelope.C_MESSAGEDESTINATION, true, 50, false);
            MessageContentTypeCol = new Column(MessageEnvelope.C_MESSAGECONTENTTYPE, "String", "@" + MessageEnvelope.C_MESSAGECONTENTTYPE, true, 20, false);
            MessageObjectTypeCol = new Column(MessageEnvelope.C_MESSAGEOBJECTTYPE, "String", "@" + MessageEnvelope.C_MESSAGEOBJECTTYPE, true, 50, false);
            MessageXsdCol = new Column(MessageEnvelope.C_MESSAGEXSD, "String", "@" + MessageEnvelope.C_MESSAGEXSD, true, 50, false);
            MessageQueueCol = new Column(MessageEnvelope.C_MESSAGEQUEUE, "String", "@" + MessageEnvelope.C_MESSAGEQUEUE, true, 50, false);
            MessageStatusCol = new Column(MessageEnvelope.C_MESSAGESTATUS, "String", "@" + MessageEnvelope.C_MESSAGESTATUS, true, 20, false);
            RowIDCol = new Column(MessageEnvelope.C_ROWID, "Guid", "@" + MessageEnvelope.C_ROWID, true, 0, false);
            RowCreatedCol = new Column(MessageEnvelope.C_ROWCREATED, "DateTime", "@" + MessageEnvelope.C_ROWCREATED, true, 0, false);
            RowVersionCol = new Column(MessageEnvelope.C_ROWVERSION, "DateTime", "@" + MessageEnvelope.C_ROWVERSION, true, 0, false);
            RowStatusCol = new Column(MessageEnvelope.C_ROWSTATUS, "String", "@" + MessageEnvelope.C_ROWSTATUS, false, 1, false);

            ColumnsDict = new Dictionary<string, Column>();

            _selectCommandText = "SELECT MessageEnvelopeID, MessageType, MessageVersion, MessageDateTime, MessageOrigin, MessageDestination, MessageContentType, MessageObjectType, MessageXsd, MessageQueue, MessageStatus, RowID, RowCreated, RowVersion, RowStatus FROM MessageEnvelope";
            _insertCommandText = "INSERT INTO MessageEnvelope(MessageType, MessageVersion, MessageDateTime, MessageOrigin, MessageDestination, MessageContentType, MessageObjectType, MessageXsd, MessageQueue, MessageStatus, RowID, RowCreated, RowVersion, RowStatus) VALUES (@MessageType, @MessageVersion, @MessageDateTime, @MessageOrigin, @MessageDestination, @MessageContentType, @MessageObjectType, @MessageXsd, @MessageQueue, @MessageStatus, @RowID, @RowCreated, @RowVersion, @RowStatus)";
            _updateCommandText = "UPDATE MessageEnvelope SET MessageType = @MessageType, MessageVersion = @MessageVersion, MessageDateTime = @MessageDateTime, MessageOrigin = @MessageOrigin, MessageDestination = @MessageDestination, MessageContentType = @MessageContentType, MessageObjectType = @MessageObjectType, MessageXsd = @MessageXsd, MessageQueue = @MessageQueue, MessageStatus = @MessageStatus, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE MessageEnvelopeID = @MessageEnvelopeID";
            _deleteCommandText = "DELETE FROM MessageEnvelope WHERE MessageEnvelopeID = @MessageEnvelopeID";

            ColumnsDict[MessageEnvelope.C_MESSAGEENVELOPEID] = MessageEnvelopeIDCol;
            ColumnsDict[MessageEnvelope.C_MESSAGETYPE] = MessageTypeCol;
            ColumnsDict[MessageEnvelope.C_MESSAGEVERSION] = MessageVersionCol;
            ColumnsDict[MessageEnvelope.C_MESSAGEDATETIME] = MessageDateTimeCol;
            ColumnsDict[MessageEnvelope.C_MESSAGEORIGIN] = MessageOriginCol;
            ColumnsDict[MessageEnvelope.C_MESSAGEDESTINATION] = MessageDestinationCol;
            ColumnsDict[MessageEnvelope.C_MESSAGECONTENTTYPE] = MessageContentTypeCol;
            ColumnsDict[MessageEnvelope.C_MESSAGEOBJECTTYPE] = MessageObjectTypeCol;
            ColumnsDict[MessageEnvelope.C_MESSAGEXSD] = MessageXsdCol;
            ColumnsDict[MessageEnvelope.C_MESSAGEQUEUE] = MessageQueueCol;
            ColumnsDict[MessageEnvelope.C_MESSAGESTATUS] = MessageStatusCol;
            ColumnsDict[MessageEnvelope.C_ROWID] = RowIDCol;
            ColumnsDict[MessageEnvelope.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[MessageEnvelope.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[MessageEnvelope.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Returns the <see cref="Column"/> with the specified name, this can be different from MessageEnvelopeTable.Cols.ColumnName if
        /// the table has been altered after the Model has been generated
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column col; ColumnsDict.TryGetValue(name, out col); return col;
        }

        /// <summary>
        /// Constructor for the table
        /// </summary>
        public MessageEnvelopeTable() : base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

            _table.Columns.Add(new DataColumn(MessageEnvelope.C_MESSAGEENVELOPEID, typeof(int))); // PK
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_MESSAGETYPE, typeof(string)));
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_MESSAGEVERSION, typeof(int)));
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_MESSAGEDATETIME, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_MESSAGEORIGIN, typeof(string)));
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_MESSAGEDESTINATION, typeof(string)));
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_MESSAGECONTENTTYPE, typeof(string)));
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_MESSAGEOBJECTTYPE, typeof(string)));
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_MESSAGEXSD, typeof(string)));
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_MESSAGEQUEUE, typeof(string)));
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_MESSAGESTATUS, typeof(string)));
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_ROWID, typeof(Guid)));
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MessageEnvelope.C_ROWSTATUS, typeof(string)));

        }

        /// <summary>
        /// Returns a new <see cref="MessageEnvelope"/> associated with this table. 
        /// This creates a new DataRow and initializes it with default values for the dataset schema
        /// </summary>
        public MessageEnvelope NewRow()
        {
            DataRow row = _table.NewRow();
            return new MessageEnvelope(this, row);
        }

        /// <summary>
        /// Returns a new <see cref="MessageEnvelope"/> associated with this table that has been added to the underlying DataTable. 
        /// This creates a new DataRow and initializes it with default values for the dataset schema
        /// </summary>
        public MessageEnvelope AddNewRow()
        {
            MessageEnvelope row = NewRow();
            Add(row);
            return row;
        }

        /// <summary>
        /// Gets the Row at the i-th position.
        /// </summary>
        public MessageEnvelope this[int idx]
        {
            get { DataRow row = DataTable.Rows[idx]; MessageEnvelope item = new MessageEnvelope(this, row); return item; }
        }

        /// <summary>
        /// Gets a <see cref="MessageEnvelope"/> with the a specific MessageEnvelopeID.
        /// </summary>
        public MessageEnvelope SelectByPk(int MessageEnvelopeID)
        {
            MessageEnvelope row = null;
            DataRow[] rows = DataTable.Select(string.Format("MessageEnvelopeID = '{0}'", MessageEnvelopeID));
            if (rows != null && rows.Length == 1)
                row = new MessageEnvelope(this, rows[0]); 
            return row;
        }

        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, MessageTypeCol);
            AddParameter(command, MessageVersionCol);
            AddParameter(command, MessageDateTimeCol);
            AddParameter(command, MessageOriginCol);
            AddParameter(command, MessageDestinationCol);
            AddParameter(command, MessageContentTypeCol);
            AddParameter(command, MessageObjectTypeCol);
            AddParameter(command, MessageXsdCol);
            AddParameter(command, MessageQueueCol);
            AddParameter(command, MessageStatusCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
       }

        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, MessageTypeCol);
            AddParameter(command, MessageVersionCol);
            AddParameter(command, MessageDateTimeCol);
            AddParameter(command, MessageOriginCol);
            AddParameter(command, MessageDestinationCol);
            AddParameter(command, MessageContentTypeCol);
            AddParameter(command, MessageObjectTypeCol);
            AddParameter(command, MessageXsdCol);
            AddParameter(command, MessageQueueCol);
            AddParameter(command, MessageStatusCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, MessageEnvelopeIDCol);
       }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, MessageEnvelopeIDCol);
       }

        /// <summary>
        /// An enum that lets you refer to the columns of this table in a strongly typed manner
        /// </summary>
        public enum Cols : int
        {
            MessageEnvelopeID = 0,
            MessageType,
            MessageVersion,
            MessageDateTime,
            MessageOrigin,
            MessageDestination,
            MessageContentType,
            MessageObjectType,
            MessageXsd,
            MessageQueue,
            MessageStatus,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus,
         }

        /// <summary>
        /// Wrapper that provides typed access to the current row
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<MessageEnvelope>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }
            public override MessageEnvelope this[int index] { get { return new MessageEnvelope(Table, Table.DataTable.Rows[index]); } set { NotSupported(); } }
        }

        /// <summary>
        /// Returns a readonly list of all the rows
        /// </summary>
        public IList<MessageEnvelope> Rows { get { return new TypedReadOnlyTableWrapper(this); } }

        /// <summary>
        /// Fills the table with all the rows that have the specified MessageEnvelopeID.
        /// </summary>
        public void FillByPk(int MessageEnvelopeID)
        {
            Parameter param = new Parameter(MessageEnvelopeIDCol, MessageEnvelopeID);
            AddSelectParameter(param);
            SelectWhereText = " WHERE " + param.Clause;
            Fill();
        }

        // END - Generated code - DO NOT EDIT. CTRL-4 or CTRL-SHIFT-4 to regenerate
    }
}
