/*
 * Maps the IncidentTimer database table onto an in-memory DataTable and the SQL used to load and
 * save it. A static constructor fills one column dictionary from the static Column descriptors
 * before any instance exists. Each instance hands its base Table the key names, that dictionary
 * and four SQL texts, then adds matching DataColumns. Rows come out as IncidentTimer wrappers
 * built fresh on every access. The Add*Parameters overrides add parameters in the order the
 * INSERT, UPDATE and DELETE texts name them.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class IncidentTimerTable : Table
    {
        public IncidentTimerTable()
            : base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;

            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

            // The DataColumns use the C_ names from IncidentTimer in the same order as the SELECT
            // list, so the wrappers' indexing and the loaded schema line up.
            _table.Columns.Add(new DataColumn(IncidentTimer.C_INCIDENTTIMERID, typeof(int)));
            _table.Columns.Add(new DataColumn(IncidentTimer.C_DESCRIPTION, typeof(string)));
            _table.Columns.Add(new DataColumn(IncidentTimer.C_DURATION, typeof(int)));
            _table.Columns.Add(new DataColumn(IncidentTimer.C_ISREPEAT, typeof(bool)));
            _table.Columns.Add(new DataColumn(IncidentTimer.C_ISPROTECTED, typeof(bool)));
            _table.Columns.Add(new DataColumn(IncidentTimer.C_INCIDENTID, typeof(int)));
            _table.Columns.Add(new DataColumn(IncidentTimer.C_ROWID, typeof(Guid)));
            // In UTC mode these columns hold values with Kind Utc, and a Local DateTime is
            // converted to UTC when it is assigned.
            _table.Columns.Add(new DataColumn(IncidentTimer.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(IncidentTimer.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(IncidentTimer.C_ROWSTATUS, typeof(string)));
        }

        public IncidentTimer NewRow()
        {
            // DataTable.NewRow returns a detached row with this schema. It does not appear in the
            // indexer or in Rows until it is added.
            DataRow r = _table.NewRow();
            IncidentTimer ret = new IncidentTimer(this, r);

            return ret;
        }

        public IncidentTimer AddNewRow()
        {
            // NewRow runs first, so the IncidentTimer constructor has already written false into
            // IsRepeat and IsProtected before the row reaches Add.
            IncidentTimer ret = NewRow();
            Add(ret);

            return ret;
        }

        public IncidentTimer this[int idx]
        {
            get
            {
                // idx indexes DataTable.Rows, and an index out of range throws
                // IndexOutOfRangeException. Each call returns a new wrapper, so two reads of the
                // same index are not ReferenceEquals.
                DataRow r = DataTable.Rows[idx];
                IncidentTimer ret = new IncidentTimer(this, r);

                return ret;
            }
        }

        public IncidentTimer SelectByPk(int IncidentTimerID)
        {
            IncidentTimer ret = null;

            // This searches only rows already loaded, and rows marked Deleted are skipped. For key
            // 42 the filter is "IncidentTimerID = '42'". Zero matches, or more than one, return
            // null, so a duplicate key reads as not found.
            DataRow[] rows = DataTable.Select(String.Format("IncidentTimerID = '{0}'", IncidentTimerID));
            if (rows != null && rows.Length == 1)
                ret = new IncidentTimer(this, rows[0]);

            return ret;
        }

        public enum ColumnNames
        {
            IncidentTimerID,
            Description,
            Duration,
            IsRepeat,
            IsProtected,
            IncidentID,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus,
        }

        public static Elledor.DataAccess.Common.Column GetColumn(string name)
        {
            Elledor.DataAccess.Common.Column ret;
            // An unknown name leaves ret at its default value instead of throwing. Lookups use the
            // dictionary's default ordinal comparer, so "rowid" does not find RowID.
            ColumnsDict.TryGetValue(name, out ret);
            return ret;
        }

        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            // IncidentTimerIDCol is left out, matching the INSERT text, which omits the identity
            // column. Keep this order in step with the VALUES list in case the provider binds
            // parameters by position.
            AddParameter(command, DescriptionCol);
            AddParameter(command, DurationCol);
            AddParameter(command, IsRepeatCol);
            AddParameter(command, IsProtectedCol);
            AddParameter(command, IncidentIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }

        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, DescriptionCol);
            AddParameter(command, DurationCol);
            AddParameter(command, IsRepeatCol);
            AddParameter(command, IsProtectedCol);
            AddParameter(command, IncidentIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            // The key parameter comes last, after the SET values, matching the WHERE clause at the
            // end of the UPDATE text.
            AddParameter(command, IncidentTimerIDCol);
        }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IncidentTimerIDCol);
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentTimer>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override IncidentTimer this[int index]
            {
                // Reads wrap Table.DataTable.Rows[index] anew each time. The setter calls
                // NotSupported instead of storing anything, so the list cannot replace rows.
                get { return new IncidentTimer(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }

        public IList<IncidentTimer> Rows
        { get { return new TypedReadOnlyTableWrapper(this); } }

        public void FillByPk(int IncidentTimerID)
        {
            // The parameter and SelectWhereText are both set before Fill is called. The WHERE text
            // comes from param.Clause rather than from formatting the key into a string, as
            // SelectByPk does for its in-memory filter.
            Parameter param = new Parameter(IncidentTimerIDCol, IncidentTimerID);

            AddSelectParameter(param);
            SelectWhereText = " WHERE " + param.Clause;
            Fill();
        }

        private static readonly string _model = "Incident";
        private static readonly string _tableName = "IncidentTimer";
        private static readonly string _identityColumn = IncidentTimer.C_INCIDENTTIMERID;
        private static readonly string[] _primaryKeyColumns = { IncidentTimer.C_INCIDENTTIMERID };

        /// <summary>
        /// IncidentIDCol is the only descriptor with true as its fourth argument. The fifth
        /// argument is 50 for Description, 1 for RowStatus and 0 for the rest.
        /// </summary>
        internal static readonly Column IncidentTimerIDCol = new Column(IncidentTimer.C_INCIDENTTIMERID, "Int32", "@" + IncidentTimer.C_INCIDENTTIMERID, false, 0, false);
        internal static readonly Column DescriptionCol = new Column(IncidentTimer.C_DESCRIPTION, "String", "@" + IncidentTimer.C_DESCRIPTION, false, 50, false);
        internal static readonly Column DurationCol = new Column(IncidentTimer.C_DURATION, "Int32", "@" + IncidentTimer.C_DURATION, false, 0, false);
        internal static readonly Column IsRepeatCol = new Column(IncidentTimer.C_ISREPEAT, "Boolean", "@" + IncidentTimer.C_ISREPEAT, false, 0, false);
        internal static readonly Column IsProtectedCol = new Column(IncidentTimer.C_ISPROTECTED, "Boolean", "@" + IncidentTimer.C_ISPROTECTED, false, 0, false);
        internal static readonly Column IncidentIDCol = new Column(IncidentTimer.C_INCIDENTID, "Int32", "@" + IncidentTimer.C_INCIDENTID, true, 0, false);
        internal static readonly Column RowIDCol = new Column(IncidentTimer.C_ROWID, "Guid", "@" + IncidentTimer.C_ROWID, false, 0, false);
        internal static readonly Column RowCreatedCol = new Column(IncidentTimer.C_ROWCREATED, "DateTime", "@" + IncidentTimer.C_ROWCREATED, false, 0, false);
        internal static readonly Column RowVersionCol = new Column(IncidentTimer.C_ROWVERSION, "DateTime", "@" + IncidentTimer.C_ROWVERSION, false, 0, false);
        internal static readonly Column RowStatusCol = new Column(IncidentTimer.C_ROWSTATUS, "String", "@" + IncidentTimer.C_ROWSTATUS, false, 1, false);

        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        private static readonly string _selectCommandText = @"SELECT IncidentTimerID, Description, Duration, IsRepeat, IsProtected, IncidentID, RowID, RowCreated, RowVersion, RowStatus FROM IncidentTimer";
        private static readonly string _insertCommandText = @"INSERT INTO IncidentTimer(Description, Duration, IsRepeat, IsProtected, IncidentID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Description, @Duration, @IsRepeat, @IsProtected, @IncidentID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        private static readonly string _updateCommandText = @"UPDATE IncidentTimer SET Description = @Description, Duration = @Duration, IsRepeat = @IsRepeat, IsProtected = @IsProtected, IncidentID = @IncidentID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentTimerID = @IncidentTimerID";
        private static readonly string _deleteCommandText = @"DELETE FROM IncidentTimer WHERE IncidentTimerID = @IncidentTimerID";

        /// <summary>
        /// Static field initializers run before this body, so each Col field already exists when it
        /// is stored. The keys reuse the C_ names, so GetColumn accepts the same strings as the
        /// DataTable columns.
        /// </summary>
        static IncidentTimerTable()
        {
            ColumnsDict[IncidentTimer.C_INCIDENTTIMERID] = IncidentTimerIDCol;
            ColumnsDict[IncidentTimer.C_DESCRIPTION] = DescriptionCol;
            ColumnsDict[IncidentTimer.C_DURATION] = DurationCol;
            ColumnsDict[IncidentTimer.C_ISREPEAT] = IsRepeatCol;
            ColumnsDict[IncidentTimer.C_ISPROTECTED] = IsProtectedCol;
            ColumnsDict[IncidentTimer.C_INCIDENTID] = IncidentIDCol;
            ColumnsDict[IncidentTimer.C_ROWID] = RowIDCol;
            ColumnsDict[IncidentTimer.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[IncidentTimer.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[IncidentTimer.C_ROWSTATUS] = RowStatusCol;
        }
    }
}
