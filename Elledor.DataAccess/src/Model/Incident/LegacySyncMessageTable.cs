/*
 * Keeps a table that maps, for each device and record type, a message logical key to a row logical
 * key, with rows held in the in-memory DataTable owned by the Table base class. The static column
 * descriptors and SQL strings are built once and shared. The static constructor registers the
 * columns in ColumnsDict, and each instance constructor passes that dictionary and the SQL to the
 * base class and adds matching DataColumns. Fill(deviceUid, recordType, logicalKey) sets select
 * parameters and a where clause before calling the base Fill, and AddMapping adds a row and calls
 * Update, which takes its parameter lists from the overrides here. Rows are handed out as
 * LegacySyncMessage wrappers built fresh over the shared DataRows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;

namespace Elledor.DataAccess.Model.Incident
{
    public class LegacySyncMessageTable : Table
    {
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "LegacySyncMessage";
        /// <summary>
        /// The identity column is also the only primary key column, and the insert statement and
        /// its parameters both leave it out.
        /// </summary>
        private static readonly string _identityColumn = LegacySyncMessage.C_LEGACYSYNCMESSAGEID;
        private static readonly string[] _primaryKeyColumns = { LegacySyncMessage.C_LEGACYSYNCMESSAGEID };

        /// <summary>
        /// Each descriptor's parameter name is "@" plus the column name, so it lines up with the
        /// placeholders in the SQL strings below.
        /// </summary>
        internal static readonly Column LegacySyncMessageIDCol = new Column(LegacySyncMessage.C_LEGACYSYNCMESSAGEID, "Int32", "@" + LegacySyncMessage.C_LEGACYSYNCMESSAGEID, false, 0, false);
        internal static readonly Column RecordTypeCol = new Column(LegacySyncMessage.C_RECORDTYPE, "Int32", "@" + LegacySyncMessage.C_RECORDTYPE, false, 0, false);
        internal static readonly Column DeviceUIDCol = new Column(LegacySyncMessage.C_DEVICEUID, "String", "@" + LegacySyncMessage.C_DEVICEUID, false, 100, false);
        internal static readonly Column MessageLogicalKeyCol = new Column(LegacySyncMessage.C_MESSAGELOGICALKEY, "String", "@" + LegacySyncMessage.C_MESSAGELOGICALKEY, false, 200, false);
        internal static readonly Column RowLogicalKeyCol = new Column(LegacySyncMessage.C_ROWLOGICALKEY, "Guid", "@" + LegacySyncMessage.C_ROWLOGICALKEY, false, 0, false);
        internal static readonly Column RowIDCol = new Column(LegacySyncMessage.C_ROWID, "Guid", "@" + LegacySyncMessage.C_ROWID, false, 0, false);
        internal static readonly Column RowCreatedCol = new Column(LegacySyncMessage.C_ROWCREATED, "DateTime", "@" + LegacySyncMessage.C_ROWCREATED, false, 0, false);
        internal static readonly Column RowVersionCol = new Column(LegacySyncMessage.C_ROWVERSION, "DateTime", "@" + LegacySyncMessage.C_ROWVERSION, false, 0, false);
        internal static readonly Column RowStatusCol = new Column(LegacySyncMessage.C_ROWSTATUS, "String", "@" + LegacySyncMessage.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// Static, so every instance's Columns points at this one dictionary. Field initializers
        /// run before the static constructor body, so the Column fields are already set when it
        /// fills the dictionary.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        /// <summary>
        /// The select list order matches the DataColumns added in the constructor and the
        /// ColumnOrdinal values.
        /// </summary>
        private static readonly string _selectCommandText = "SELECT LegacySyncMessageID, RecordType, DeviceUID, MessageLogicalKey, RowLogicalKey, RowID, RowCreated, RowVersion, RowStatus FROM LegacySyncMessage";
        private static readonly string _insertCommandText = "INSERT INTO LegacySyncMessage(RecordType, DeviceUID, MessageLogicalKey, RowLogicalKey, RowID, RowCreated, RowVersion, RowStatus) VALUES (@RecordType, @DeviceUID, @MessageLogicalKey, @RowLogicalKey, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        /// <summary>
        /// Sets every column except the ID and filters on the ID, which is why AddUpdateParameters
        /// adds the ID parameter last.
        /// </summary>
        private static readonly string _updateCommandText = "UPDATE LegacySyncMessage SET RecordType = @RecordType, DeviceUID = @DeviceUID, MessageLogicalKey = @MessageLogicalKey, RowLogicalKey = @RowLogicalKey, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE LegacySyncMessageID = @LegacySyncMessageID";
        private static readonly string _deleteCommandText = "DELETE FROM LegacySyncMessage WHERE LegacySyncMessageID = @LegacySyncMessageID";

        /// <summary>
        /// Returns the row identified by the device UID, record type, and message logical key. If the record type
        /// is none then null is returned. If there is no such mapping then null is returned.
        /// If there is more than one mapping then the first one is returned.
        /// </summary>
        public LegacySyncMessage Fill(string deviceUid, LegacyRecordType recordType, object logicalKey)
        {
            // Clear runs before the None check, so a call with LegacyRecordType.None still goes
            // through it before returning null.
            Clear();

            if (recordType == LegacyRecordType.None)
                return null;

            var deviceUIDParam = new Parameter(DeviceUIDCol, deviceUid);
            AddSelectParameter(deviceUIDParam);

            // The enum is stored as its int value, the same cast AddMapping uses when writing
            // RecordType, so lookups compare like values.
            var recordTypeParam = new Parameter(RecordTypeCol, (int) recordType);
            AddSelectParameter(recordTypeParam);

            // The key object is turned into a string because MessageLogicalKey is a String column.
            var logicalKeyString = LegacySyncMessage.SerializeLogicalKey(logicalKey);
            var messageLogicalKeyParam = new Parameter(MessageLogicalKeyCol, logicalKeyString);
            AddSelectParameter(messageLogicalKeyParam);

            // Joins the three parameter clauses into " where <device> and <type> and <key>", so a
            // row must match all three to be loaded.
            var builder = new StringBuilder(" where ");
            builder.Append(deviceUIDParam.Clause);
            builder.Append(" and ");
            builder.Append(recordTypeParam.Clause);
            builder.Append(" and ");
            builder.Append(messageLogicalKeyParam.Clause);

            SelectWhereText = builder.ToString();

            Fill();

            // Only the first loaded row is returned; any further matching rows stay in the table
            // but are not returned.
            return _table.Rows.Count > 0 ? this[0] : null;
        }

        /// <summary>
        /// Map message logical key to row logical key for the given device uid and record type. A new row is
        /// added and saved.
        /// </summary>
        public LegacySyncMessage AddMapping(string deviceUid, LegacyRecordType recordType, object messageLK, Guid rowLK)
        {
            // No lookup is done first, so calling this twice with the same device, type and key
            // adds a second row, and Fill then returns whichever row comes first.
            LegacySyncMessage row = AddNewRow();
            row.DeviceUID = deviceUid;
            row.RecordType = (int) recordType;
            row.WriteMessageLK(messageLK);
            row.RowLogicalKey = rowLK;

            // Update is called right away, so the new row is saved before it is returned.
            Update();

            return row;
        }

        /// <summary>
        /// Registers each column under its name so GetColumn and the base class can resolve columns
        /// by name.
        /// </summary>
        static LegacySyncMessageTable()
        {
            ColumnsDict[LegacySyncMessage.C_LEGACYSYNCMESSAGEID] = LegacySyncMessageIDCol;
            ColumnsDict[LegacySyncMessage.C_RECORDTYPE] = RecordTypeCol;
            ColumnsDict[LegacySyncMessage.C_DEVICEUID] = DeviceUIDCol;
            ColumnsDict[LegacySyncMessage.C_MESSAGELOGICALKEY] = MessageLogicalKeyCol;
            ColumnsDict[LegacySyncMessage.C_ROWLOGICALKEY] = RowLogicalKeyCol;
            ColumnsDict[LegacySyncMessage.C_ROWID] = RowIDCol;
            ColumnsDict[LegacySyncMessage.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[LegacySyncMessage.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[LegacySyncMessage.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// TryGetValue leaves col at its default when the name is unknown, so an unknown name
        /// returns null instead of throwing.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column col;
            ColumnsDict.TryGetValue(name, out col);
            return col;
        }

        /// <summary>
        /// Hands the shared SQL text and column metadata to the base class, then builds the
        /// DataTable schema in the same order as the select list.
        /// </summary>
        public LegacySyncMessageTable(): base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

            _table.Columns.Add(new DataColumn(LegacySyncMessage.C_LEGACYSYNCMESSAGEID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(LegacySyncMessage.C_RECORDTYPE, typeof(Int32)));
            _table.Columns.Add(new DataColumn(LegacySyncMessage.C_DEVICEUID, typeof(string)));
            _table.Columns.Add(new DataColumn(LegacySyncMessage.C_MESSAGELOGICALKEY, typeof(string)));
            _table.Columns.Add(new DataColumn(LegacySyncMessage.C_ROWLOGICALKEY, typeof(Guid)));
            _table.Columns.Add(new DataColumn(LegacySyncMessage.C_ROWID, typeof(Guid)));
            // RowCreated and RowVersion are set to Utc DateTimeMode, so their values are held as
            // UTC in the DataTable.
            _table.Columns.Add(new DataColumn(LegacySyncMessage.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(LegacySyncMessage.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(LegacySyncMessage.C_ROWSTATUS, typeof(string)));
        }

        /// <summary>
        /// DataTable.NewRow gives a row with the table's schema that is not yet in the table;
        /// AddNewRow is the path that also adds it.
        /// </summary>
        public LegacySyncMessage NewRow()
        {
            DataRow row = _table.NewRow();
            LegacySyncMessage wrapper = new LegacySyncMessage(this, row);
            return wrapper;
        }

        public LegacySyncMessage AddNewRow()
        {
            LegacySyncMessage row = NewRow();
            this.Add(row);
            return row;
        }

        /// <summary>
        /// Builds a new wrapper on every access, so two reads of the same index give different
        /// wrapper objects over the same DataRow.
        /// </summary>
        public LegacySyncMessage this[int idx]
        {
            get
            {
                DataRow row = DataTable.Rows[idx];
                LegacySyncMessage wrapper = new LegacySyncMessage(this, row);
                return wrapper;
            }
        }

        /// <summary>
        /// Gives a list view whose getter wraps the DataRow at the given index and whose setter
        /// calls NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<LegacySyncMessage>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            public override LegacySyncMessage this[int index]
            {
                get
                {
                    return new LegacySyncMessage(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    NotSupported();
                }
            }
        }

        /// <summary>
        /// Searches only rows already loaded into the DataTable and does not query the database.
        /// For ID 42 the filter is "LegacySyncMessageID = '42'". It returns null unless exactly one
        /// loaded row matches.
        /// </summary>
        public LegacySyncMessage SelectByPk(int LegacySyncMessageID)
        {
            LegacySyncMessage row = null;
            DataRow[] result = DataTable.Select(String.Format("LegacySyncMessageID = '{0}'", LegacySyncMessageID));
            if (result != null && result.Length == 1)
                row = new LegacySyncMessage(this, result[0]);
            return row;
        }

        /// <summary>
        /// The parameters follow the order of the insert column list, and the identity column is
        /// left out.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
             AddParameter(command, RecordTypeCol);
             AddParameter(command, DeviceUIDCol);
             AddParameter(command, MessageLogicalKeyCol);
             AddParameter(command, RowLogicalKeyCol);
             AddParameter(command, RowIDCol);
             AddParameter(command, RowCreatedCol);
             AddParameter(command, RowVersionCol);
             AddParameter(command, RowStatusCol);
        }

        /// <summary>
        /// Same eight columns as the insert, plus the ID last for the WHERE clause.
        /// </summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, RecordTypeCol);
            AddParameter(command, DeviceUIDCol);
            AddParameter(command, MessageLogicalKeyCol);
            AddParameter(command, RowLogicalKeyCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, LegacySyncMessageIDCol);
        }

        /// <summary>
        /// Deletes by identity column only.
        /// </summary>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, LegacySyncMessageIDCol);
        }

 
        /// <summary>
        /// Each read returns a new read-only wrapper over this table's current rows.
        /// </summary>
        public IList<LegacySyncMessage> Rows
        {
            get
            {
                return new TypedReadOnlyTableWrapper(this);
            }
        }
        

        /// <summary>
        /// Loads by ID through the base Fill, using the same parameter-and-clause pattern as the
        /// three-key Fill but with a single condition.
        /// </summary>
        public void FillByPk(int LegacySyncMessageID)
        {
            Parameter LegacySyncMessageIDParam = new Parameter(LegacySyncMessageIDCol, LegacySyncMessageID);
            AddSelectParameter(LegacySyncMessageIDParam);
            SelectWhereText = " WHERE " + LegacySyncMessageIDParam.Clause;
            Fill();
        }

        /// <summary>
        /// Each value is the index of the DataColumn added in the constructor, so it can be used to
        /// read a row by column position.
        /// </summary>
        public enum ColumnOrdinal
        {
            LegacySyncMessageID = 0,
            RecordType = 1,
            DeviceUID = 2,
            MessageLogicalKey = 3,
            RowLogicalKey = 4,
            RowID = 5,
            RowCreated = 6,
            RowVersion = 7,
            RowStatus = 8
        }
    }
}
