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
    /// Class that represents a row in the MessageException table.
    /// </summary>
    public class MessageException : Row
    {

        /// <summary>
        /// Constructor for the <see cref="MessageException"/> class
        /// </summary>
        /// <param name="table"><see cref="Table"/> associated with this row. The row will be added to this table.</param>
        /// <param name="row"><see cref="DataRow"/> with which to initialize this row.</param>
        public MessageException(Table table, DataRow row) : base(table, row) {}

        // START - Generated code - DO NOT EDIT. CTRL-4 or CTRL-SHIFT-4 to regenerate

        /// <summary>
        /// C_MESSAGEEXCEPTIONID constant
        /// </summary>
        public static readonly string C_MESSAGEEXCEPTIONID = "MessageExceptionID";
        
        /// <summary>
        /// C_STIMESSAGE constant
        /// </summary>
        public static readonly string C_STIMESSAGE = "ElledorMessage";
        
        /// <summary>
        /// C_ERRORMESSAGE constant
        /// </summary>
        public static readonly string C_ERRORMESSAGE = "ErrorMessage";
        
        /// <summary>
        /// C_ROWID constant
        /// </summary>
        public static readonly string C_ROWID = "RowID";
        
        /// <summary>
        /// C_ROWCREATED constant
        /// </summary>
        public static readonly string C_ROWCREATED = "RowCreated";
        
        /// <summary>
        /// C_ROWVERSION constant
        /// </summary>
        public static readonly string C_ROWVERSION = "RowVersion";
        
        /// <summary>
        /// C_ROWSTATUS constant
        /// </summary>
        public static readonly string C_ROWSTATUS = "RowStatus";
        
        /// <summary>
        /// C_MESSAGEQUEUEID constant
        /// </summary>
        public static readonly string C_MESSAGEQUEUEID = "MessageQueueID";
        /// <summary>
        /// Gets or sets the MessageExceptionID.
        /// </summary>
        public int MessageExceptionID
        {
            get { return GetField<int>(C_MESSAGEEXCEPTIONID, int.MinValue); }
            set { SetField(C_MESSAGEEXCEPTIONID, value, int.MinValue); }
        }
        
        /// <summary>
        /// Gets or sets the ElledorMessage.
        /// </summary>
        public string ElledorMessage
        {
            get { return GetField<string>(C_STIMESSAGE, string.Empty); }
            set { SetField(C_STIMESSAGE, value); }
        }
        
        /// <summary>
        /// Gets or sets the ErrorMessage.
        /// </summary>
        public string ErrorMessage
        {
            get { return GetField<string>(C_ERRORMESSAGE, string.Empty); }
            set { SetField(C_ERRORMESSAGE, value); }
        }
        
        /// <summary>
        /// Gets or sets the RowID.
        /// </summary>
        public override Guid RowID
        {
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
            set { SetField(C_ROWID, value); }
        }
        
        /// <summary>
        /// Gets or sets the RowCreated.
        /// </summary>
        public override DateTime RowCreated
        {
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }
        
        /// <summary>
        /// Gets or sets the RowVersion.
        /// </summary>
        public override DateTime RowVersion
        {
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }
        
        /// <summary>
        /// Gets or sets the RowStatus.
        /// </summary>
        public override string RowStatus
        {
            get { return GetField<string>(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, MessageExceptionTable.RowStatusCol.MaximumLength); }
        }
        /// <summary>
        /// Gets or sets the MessageQueueID.
        /// </summary>
        public int MessageQueueID
        {
            get { return GetField<int>(C_MESSAGEQUEUEID, int.MinValue); }
            set { SetField(C_MESSAGEQUEUEID, value, int.MinValue); }
        }

        // END - Generated code - DO NOT EDIT. CTRL-4 or CTRL-SHIFT-4 to regenerate
        
        /// <summary>
        /// Returns a string that represents the current object, suitably formatted for logging.
        /// </summary>
        public override string ToString()
        {
            return string.Format("MessageException Row | {0}={1} | {2}={3} | {4}={5} | {6}={7} | {8}={9} | {10}={11} | {12}={13} | {14}={15}",
                                 C_MESSAGEEXCEPTIONID, MessageExceptionID,
                                 C_STIMESSAGE, ElledorMessage,
                                 C_ERRORMESSAGE, ErrorMessage,
                                 C_ROWID, RowID,
                                 C_ROWCREATED, RowCreated,
                                 C_ROWVERSION, RowVersion,
                                 C_ROWSTATUS, RowStatus,
                                 C_MESSAGEQUEUEID, MessageQueueID);
        }
    }

    /// <summary>
    /// Class that represents the MessageException table.
    /// </summary>
    public class MessageExceptionTable : Table
    {
        private static readonly string _model;
        private static readonly string _tableName;
        private static readonly string _identityColumn;
        private static readonly string[] _primaryKeyColumns;
        internal static readonly Column MessageExceptionIDCol;
        internal static readonly Column ElledorMessageCol;
        internal static readonly Column ErrorMessageCol;
        internal static readonly Column RowIDCol;
        internal static readonly Column RowCreatedCol;
        internal static readonly Column RowVersionCol;
        internal static readonly Column RowStatusCol;
        internal static readonly Column MessageQueueIDCol;
        internal static readonly IDictionary<string, Column> ColumnsDict;
        private static readonly string _selectCommandText;
        private static readonly string _insertCommandText;
        private static readonly string _updateCommandText;
        private static readonly string _deleteCommandText;

        static MessageExceptionTable()
        {
            _model = "Integration";
            _tableName = "MessageException";
            _identityColumn = MessageException.C_MESSAGEEXCEPTIONID;
            _primaryKeyColumns = new string[] { MessageException.C_MESSAGEEXCEPTIONID };
            MessageExceptionIDCol = new Column(MessageException.C_MESSAGEEXCEPTIONID, "Int32", "@" + MessageException.C_MESSAGEEXCEPTIONID, false, 0, false);
            ElledorMessageCol = new Column(MessageException.C_STIMESSAGE, "String", "@" + MessageException.C_STIMESSAGE, true, -1, false);
            ErrorMessageCol = new Column(MessageException.C_ERRORMESSAGE, "String", "@" + MessageException.C_ERRORMESSAGE, true, -1, false);
            RowIDCol = new Column(MessageException.C_ROWID, "Guid", "@" + MessageException.C_ROWID, true, 0, false);
            RowCreatedCol = new Column(MessageException.C_ROWCREATED, "DateTime", "@" + MessageException.C_ROWCREATED, true, 0, false);
            RowVersionCol = new Column(MessageException.C_ROWVERSION, "DateTime", "@" + MessageException.C_ROWVERSION, true, 0, false);
            RowStatusCol = new Column(MessageException.C_ROWSTATUS, "String", "@" + MessageException.C_ROWSTATUS, false, 1, false);
            MessageQueueIDCol = new Column(MessageException.C_MESSAGEQUEUEID, "Int32", "@" + MessageException.C_MESSAGEQUEUEID, false, 0, false);

            ColumnsDict = new Dictionary<string, Column>();

            _selectCommandText = "SELECT MessageExceptionID, ElledorMessage, ErrorMessage, RowID, RowCreated, RowVersion, RowStatus, MessageQueueID FROM MessageException";
            _insertCommandText = "INSERT INTO MessageException(ElledorMessage, ErrorMessage, RowID, RowCreated, RowVersion, RowStatus, MessageQueueID) VALUES (@ElledorMessage, @ErrorMessage, @RowID, @RowCreated, @RowVersion, @RowStatus, @MessageQueueID)";
            _updateCommandText = "UPDATE MessageException SET ElledorMessage = @ElledorMessage, ErrorMessage = @ErrorMessage, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus, MessageQueueID = @MessageQueueID WHERE MessageExceptionID = @MessageExceptionID";
            _deleteCommandText = "DELETE FROM MessageException WHERE MessageExceptionID = @MessageExceptionID";

            ColumnsDict[MessageException.C_MESSAGEEXCEPTIONID] = MessageExceptionIDCol;
            ColumnsDict[MessageException.C_STIMESSAGE] = ElledorMessageCol;
            ColumnsDict[MessageException.C_ERRORMESSAGE] = ErrorMessageCol;
            ColumnsDict[MessageException.C_ROWID] = RowIDCol;
            ColumnsDict[MessageException.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[MessageException.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[MessageException.C_ROWSTATUS] = RowStatusCol;
            ColumnsDict[MessageException.C_MESSAGEQUEUEID] = MessageQueueIDCol;
        }

        /// <summary>
        /// Returns the <see cref="Column"/> with the specified name, this can be different from MessageExceptionTable.Cols.ColumnName if
        /// the table has been altered after the Model has been generated
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column col; ColumnsDict.TryGetValue(name, out col); return col;
        }

        /// <summary>
        /// Constructor for the table
        /// </summary>
        public MessageExceptionTable() : base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

            _table.Columns.Add(new DataColumn(MessageException.C_MESSAGEEXCEPTIONID, typeof(int))); // PK
            _table.Columns.Add(new DataColumn(MessageException.C_STIMESSAGE, typeof(string)));
            _table.Columns.Add(new DataColumn(MessageException.C_ERRORMESSAGE, typeof(string)));
            _table.Columns.Add(new DataColumn(MessageException.C_ROWID, typeof(Guid)));
            _table.Columns.Add(new DataColumn(MessageException.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MessageException.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MessageException.C_ROWSTATUS, typeof(string)));
            _table.Columns.Add(new DataColumn(MessageException.C_MESSAGEQUEUEID, typeof(int)));

        }

        /// <summary>
        /// Returns a new <see cref="MessageException"/> associated with this table. 
        /// This creates a new DataRow and initializes it with default values for the dataset schema
        /// </summary>
        public MessageException NewRow()
        {
            DataRow row = _table.NewRow();
            return new MessageException(this, row);
        }

        /// <summary>
        /// Returns a new <see cref="MessageException"/> associated with this table that has been added to the underlying DataTable. 
        /// This creates a new DataRow and initializes it with default values for the dataset schema
        /// </summary>
        public MessageException AddNewRow()
        {
            MessageException row = NewRow();
            Add(row);
            return row;
        }

        /// <summary>
        /// Gets the Row at the i-th position.
        /// </summary>
        public MessageException this[int idx]
        {
            get { DataRow row = DataTable.Rows[idx]; MessageException item = new MessageException(this, row); return item; }
        }

        /// <summary>
        /// Gets a <see cref="MessageException"/> with the a specific MessageExceptionID.
        /// </summary>
        public MessageException SelectByPk(int MessageExceptionID)
        {
            MessageException row = null;
            DataRow[] rows = DataTable.Select(string.Format("MessageExceptionID = '{0}'", MessageExceptionID));
            if (rows != null && rows.Length == 1)
                row = new MessageException(this, rows[0]); 
            return row;
        }

        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, ElledorMessageCol);
            AddParameter(command, ErrorMessageCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, MessageQueueIDCol);
       }

        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, ElledorMessageCol);
            AddParameter(command, ErrorMessageCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, MessageQueueIDCol);
            AddParameter(command, MessageExceptionIDCol);
       }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, MessageExceptionIDCol);
       }

        /// <summary>
        /// An enum that lets you refer to the columns of this table in a strongly typed manner
        /// </summary>
        public enum Cols : int
        {
            MessageExceptionID = 0,
            ElledorMessage,
            ErrorMessage,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus,
            MessageQueueID,
         }

        /// <summary>
        /// Wrapper that provides typed access to the current row
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<MessageException>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }
            public override MessageException this[int index] { get { return new MessageException(Table, Table.DataTable.Rows[index]); } set { NotSupported(); } }
        }

        /// <summary>
        /// Returns a readonly list of all the rows
        /// </summary>
        public IList<MessageException> Rows { get { return new TypedReadOnlyTableWrapper(this); } }

        /// <summary>
        /// Fills the table with all the rows that have the specified MessageExceptionID.
        /// </summary>
        public void FillByPk(int MessageExceptionID)
        {
            Parameter param = new Parameter(MessageExceptionIDCol, MessageExceptionID);
            AddSelectParameter(param);
            SelectWhereText = " WHERE " + param.Clause;
            Fill();
        }

        // END - Generated code - DO NOT EDIT. CTRL-4 or CTRL-SHIFT-4 to regenerate
    }
}
