/*
 * Maps the UserSetting table to an in-memory DataTable held by the Table base class, describing
 * each column once in static Column objects that the constructor, the parameter builders and the
 * name lookup all share. Fill methods register select parameters and a WHERE suffix, then call
 * Fill. AddUpdate chains a fill by app, user and setting with either a new row or the first loaded
 * row, then calls Update. Typed UserSetting objects are built on demand around the underlying
 * DataRow objects by the indexer, SelectByPk and the Rows wrapper.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class UserSettingTable : Table
    {
		static readonly string _model = "Incident";
        static readonly string _tableName = "UserSetting";
        static readonly string _identityColumn = UserSetting.C_USERSETTINGID;
        static readonly string[] _primaryKeyColumns = new string[] { UserSetting.C_USERSETTINGID };
        /// <summary>
        /// String columns carry a nonzero number here (50, 200, 1) and the Int32, Guid and DateTime
        /// columns carry 0; the parameter name is always the column name prefixed with "@" so it
        /// matches the placeholders in the SQL texts below.
        /// </summary>
        internal static readonly Column UserSettingIDCol = new Column(UserSetting.C_USERSETTINGID, "Int32", "@" + UserSetting.C_USERSETTINGID, false, 0, false);
        internal static readonly Column AppNameCol = new Column(UserSetting.C_APPNAME, "String", "@" + UserSetting.C_APPNAME, true, 50, false);
        internal static readonly Column SettingCol = new Column(UserSetting.C_SETTING, "String", "@" + UserSetting.C_SETTING, false, 50, false);
        internal static readonly Column ValueCol = new Column(UserSetting.C_VALUE, "String", "@" + UserSetting.C_VALUE, false, 200, false);
        internal static readonly Column UserIDCol = new Column(UserSetting.C_USERID, "Int32", "@" + UserSetting.C_USERID, true, 0, false);
        internal static readonly Column RowIDCol = new Column(UserSetting.C_ROWID, "Guid", "@" + UserSetting.C_ROWID, true, 0, false);
        internal static readonly Column RowCreatedCol = new Column(UserSetting.C_ROWCREATED, "DateTime", "@" + UserSetting.C_ROWCREATED, true, 0, false);
        internal static readonly Column RowVersionCol = new Column(UserSetting.C_ROWVERSION, "DateTime", "@" + UserSetting.C_ROWVERSION, true, 0, false);
        internal static readonly Column RowStatusCol = new Column(UserSetting.C_ROWSTATUS, "String", "@" + UserSetting.C_ROWSTATUS, false, 1, false);
        /// <summary>
        /// One dictionary shared by every instance, because the constructor assigns it to Columns
        /// rather than copying it.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        /// <summary>
        /// Static field initializers run before this body, so every Col field already exists when
        /// it is stored here.
        /// </summary>
        static UserSettingTable()
        {
            ColumnsDict[UserSetting.C_USERSETTINGID] = UserSettingIDCol;
            ColumnsDict[UserSetting.C_APPNAME] = AppNameCol;
            ColumnsDict[UserSetting.C_SETTING] = SettingCol;
            ColumnsDict[UserSetting.C_VALUE] = ValueCol;
            ColumnsDict[UserSetting.C_USERID] = UserIDCol;
            ColumnsDict[UserSetting.C_ROWID] = RowIDCol;
            ColumnsDict[UserSetting.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[UserSetting.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[UserSetting.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// An unknown name leaves the default from TryGetValue instead of throwing; a null name
        /// throws from Dictionary.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column column;
            ColumnsDict.TryGetValue(name, out column);
            return column;
        }

        static readonly string _selectCommandText = "SELECT UserSettingID, AppName, Setting, Value, UserID, RowID, RowCreated, RowVersion, RowStatus FROM UserSetting";
        /// <summary>
        /// UserSettingID is left out because it is the IdentityColumn; it appears only as the key
        /// in the UPDATE and DELETE WHERE clauses.
        /// </summary>
        static readonly string _insertCommandText = "INSERT INTO UserSetting(AppName, Setting, Value, UserID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@AppName, @Setting, @Value, @UserID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        static readonly string _updateCommandText = "UPDATE UserSetting SET AppName = @AppName, Setting = @Setting, Value = @Value, UserID = @UserID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE UserSettingID = @UserSettingID";
        static readonly string _deleteCommandText = "DELETE FROM UserSetting WHERE UserSettingID = @UserSettingID";
        /// <summary>
        /// The enum member's name, via ToString, becomes the AppName value, so renaming a member
        /// changes which rows match.
        /// </summary>
        public void FillByApplicationUser(Enum_ApplicationCode appName, int userID)
        {
            FillByApplicationUser(appName.ToString(), userID);
        }
        public void FillByApplicationUser(Enum_ApplicationCode appName, int userID, string[] settingnames)
        {
            FillByApplicationUser(appName.ToString(), userID, settingnames);
        }
        public void FillByApplicationUser(string appName, int userID)
        {

            Clear();
            Parameter param1 = new Parameter(AppNameCol, appName);
            AddSelectParameter(param1);

            Parameter param2 = new Parameter(UserIDCol, userID);
            AddSelectParameter(param2);

            // Results are ordered by Setting; the two clauses come from the Parameter objects
            // registered just above.
            SelectWhereText = string.Format(" WHERE {0} AND {1} ORDER BY {2}", param1.Clause, param2.Clause, UserSetting.C_SETTING);
            Fill();
        }
        public void FillByApplicationUser(string appName, int userID, string[] settingnames)
        {

            Clear();
            Parameter param1 = new Parameter(AppNameCol, appName);
            AddSelectParameter(param1);

            Parameter param2 = new Parameter(UserIDCol, userID);
            AddSelectParameter(param2);

            // When the helper returns null or empty, for example for no setting names, the else
            // branch gives the same query as the two-argument overload.
            string whereIN = DataUtility.ArrayToSQLInString(UserSetting.C_SETTING, settingnames);

            if (!string.IsNullOrEmpty(whereIN))
                SelectWhereText = string.Format(" WHERE {0} AND {1} and {2} ORDER BY {3}", param1.Clause, param2.Clause, whereIN, UserSetting.C_SETTING);
            else
                SelectWhereText = string.Format(" WHERE {0} AND {1} ORDER BY {2}", param1.Clause, param2.Clause, UserSetting.C_SETTING);
            
            Fill();
        }
        public void FillByUniqueID(string appName, int userID, string setting)
        {

            Clear();
            Parameter param1 = new Parameter(AppNameCol, appName);
            AddSelectParameter(param1);

            Parameter param2 = new Parameter(UserIDCol, userID);
            AddSelectParameter(param2);

            Parameter param3 = new Parameter(SettingCol, setting);
            AddSelectParameter(param3);

            // No ORDER BY here, since app, user and setting are treated as one key and a single
            // row is expected.
            SelectWhereText = string.Format(" WHERE {0} and {1} and {2}", param1.Clause, param2.Clause, param3.Clause);
            Fill();
        }
        public UserSetting AddUpdate(Enum_ApplicationCode appName, int userID, string setting, string value)
        {
            return AddUpdate(appName.ToString(), userID, setting, value);
        }
        /// <summary>
        /// Inserts or updates one setting value. Example: AddUpdate("X", 7, "Theme", "Dark") with
        /// no stored match loads zero rows, adds a row with AppName "X", UserID 7 and Setting
        /// "Theme", sets Value "Dark" and calls Update; if a match exists, only Value of the first
        /// loaded row is changed.
        /// </summary>
        public UserSetting AddUpdate(string appName, int userID, string setting, string value)
        {
            UserSetting row = null;
            // DataTable.Clear removes every loaded row, so afterwards the table holds only the
            // rows for this key and any new row.
            this.DataTable.Clear();
            this.FillByUniqueID(appName, userID, setting);
            if (this.DataTable.Rows.Count == 0)
            {
                row = AddNewRow();
                row.AppName = appName;
                row.Setting = setting;
                row.UserID = userID;
            }
            else
                row = this.Rows[0];

            row.Value = value;
            this.Update();
            return row;

        }

		public UserSettingTable() : base(_model, _tableName)
		{
		    this.IdentityColumn = UserSettingTable._identityColumn;
		    this.PrimaryKeyColumns = UserSettingTable._primaryKeyColumns;
            this.Columns = UserSettingTable.ColumnsDict;
		    this.SelectCommandText = UserSettingTable._selectCommandText;
		    this.InsertCommandText = UserSettingTable._insertCommandText;
		    this.UpdateCommandText = UserSettingTable._updateCommandText;
		    this.DeleteCommandText = UserSettingTable._deleteCommandText;
		    // Columns are added in the SELECT order, so ColumnIndex values equal the DataColumn
		    // ordinals.
		    _table.Columns.Add(new DataColumn(UserSetting.C_USERSETTINGID, typeof(int)));
		    _table.Columns.Add(new DataColumn(UserSetting.C_APPNAME, typeof(string)));
		    _table.Columns.Add(new DataColumn(UserSetting.C_SETTING, typeof(string)));
		    _table.Columns.Add(new DataColumn(UserSetting.C_VALUE, typeof(string)));
		    _table.Columns.Add(new DataColumn(UserSetting.C_USERID, typeof(int)));
		    _table.Columns.Add(new DataColumn(UserSetting.C_ROWID, typeof(Guid)));
		    // RowCreated and RowVersion use UTC DateTimeMode, unlike the other columns.
		    _table.Columns.Add(new DataColumn(UserSetting.C_ROWCREATED, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc});
		    _table.Columns.Add(new DataColumn(UserSetting.C_ROWVERSION, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc});
		    _table.Columns.Add(new DataColumn(UserSetting.C_ROWSTATUS, typeof(string)));
		}

        /// <summary>
        /// DataTable.NewRow gives a detached row that takes the schema but is not in the table
        /// until AddNewRow passes it to Add.
        /// </summary>
        public UserSetting NewRow()
        {
            DataRow row = _table.NewRow();
            return new UserSetting(this, row);
        }

        public UserSetting AddNewRow()
        {
            UserSetting row = NewRow();
            this.Add(row);
            return row;
        }

        /// <summary>
        /// Each read builds a new UserSetting around the same DataRow, so two reads of one index
        /// give distinct objects over shared data; an index out of range throws from the row
        /// collection.
        /// </summary>
        public UserSetting this[int idx]
        {
            get
            {
                DataRow row = this.DataTable.Rows[idx];
                UserSetting typedRow = new UserSetting(this, row);
                return typedRow;
            }
        }

        /// <summary>
        /// Searches only rows already loaded into the DataTable, not the database, and returns null
        /// when zero or more than one row matches.
        /// </summary>
        public UserSetting SelectByPk(int UserSettingID)
        {
            UserSetting typedRow = null;
            DataRow[] rows = this.DataTable.Select(string.Format("UserSettingID = '{0}'", UserSettingID));
            if (rows != null && rows.Length == 1)
                typedRow = new UserSetting(this, rows[0]);
            return typedRow;
        }
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
			// Order follows the placeholders in the INSERT text; keep both in step when a column
			// is added or removed.
			AddParameter(command, UserSettingTable.AppNameCol);
			AddParameter(command, UserSettingTable.SettingCol);
			AddParameter(command, UserSettingTable.ValueCol);
			AddParameter(command, UserSettingTable.UserIDCol);
			AddParameter(command, UserSettingTable.RowIDCol);
			AddParameter(command, UserSettingTable.RowCreatedCol);
			AddParameter(command, UserSettingTable.RowVersionCol);
            AddParameter(command, UserSettingTable.RowStatusCol);
        }
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
			AddParameter(command, UserSettingTable.AppNameCol);
			AddParameter(command, UserSettingTable.SettingCol);
			AddParameter(command, UserSettingTable.ValueCol);
			AddParameter(command, UserSettingTable.UserIDCol);
			AddParameter(command, UserSettingTable.RowIDCol);
			AddParameter(command, UserSettingTable.RowCreatedCol);
			AddParameter(command, UserSettingTable.RowVersionCol);
			AddParameter(command, UserSettingTable.RowStatusCol);
			// Added last to match the WHERE clause placed after the SET list in the UPDATE text.
			AddParameter(command, UserSettingTable.UserSettingIDCol);
        }
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
			AddParameter(command, UserSettingTable.UserSettingIDCol);
        }
        /// <summary>
        /// Returns a new read-only wrapper on each call; it reads the live DataTable, so later
        /// fills change what it shows.
        /// </summary>
        public IList<UserSetting> Rows
        {
            get
            {
                return new TypedReadOnlyTableWrapper(this);
            }
        }
		/// <summary>
		/// Like the other fills this clears earlier rows and select parameters first, so a second
		/// call does not add to them.
		/// </summary>
		public void FillByPk(int UserSettingID)
		{
			Clear();
			Parameter param = new Parameter(UserSettingIDCol, UserSettingID);
            AddSelectParameter(param);
			this.SelectWhereText = " WHERE " + param.Clause;
            Fill();
		}
        sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<UserSetting>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table)
            {
            }
            public override UserSetting this[int index]
            {
                get
                {
                    // Creates a typed row per access, in the same way as the table's own indexer.
                    return new UserSetting(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    // Assigning through the list is rejected; rows change only through the typed
                    // row objects or the table's methods.
                    NotSupported();
                }
            }
        }

		public enum ColumnIndex { UserSettingID, AppName, Setting, Value, UserID, RowID, RowCreated, RowVersion, RowStatus }
    }
}
