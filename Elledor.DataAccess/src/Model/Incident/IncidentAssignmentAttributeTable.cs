/*
 * Maps the IncidentAssignmentAttribute database table onto an in-memory DataTable and exposes its
 * rows as IncidentAssignmentAttribute wrappers. The static constructor builds one shared set of
 * Column descriptors, a name-to-Column dictionary and the fixed SELECT, INSERT, UPDATE and DELETE
 * text. Each instance constructor hands these to the Table base and adds matching DataColumns. The
 * Fill methods reset the instance, register select parameters and set a WHERE fragment before
 * calling Fill. The AddInsert/Update/DeleteParameters overrides supply parameters in the order of
 * the placeholders in the SQL text, and row access by index, by primary key or through Rows wraps
 * DataRows already loaded.
 */
namespace Elledor.DataAccess.Model.Incident
{
	using System;
	using System.Text;
	using System.Data;
	using System.Data.Common;
	using System.Collections;
	using System.Collections.Generic;

	using Elledor.DataAccess.Common;
	
	/// <summary>
	/// IncidentAssignmentAttributeTable 
	/// </summary>
	public class IncidentAssignmentAttributeTable : Table
	{
		/// <summary>
		/// Static schema values shared by every instance; they are set once in the static
		/// constructor and copied onto each instance by the instance constructor.
		/// </summary>
		private static readonly string _model;
		private static readonly string _tableName;
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;

        #region Column Schema Variables

		// Column Schema variables
		internal static readonly Column IncidentAssignmentAttributeIDCol;
		internal static readonly Column IncidentAssignmentIDCol;
		internal static readonly Column IncidentDeviceIDCol;
		internal static readonly Column SettingCol;
		internal static readonly Column ValueCol;
		internal static readonly Column ActivityDateCol;
		internal static readonly Column GPSLatCol;
		internal static readonly Column GPSLongCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;
        /// <summary>
        /// Maps each column name constant to its Column; it uses the default string comparer, so
        /// lookups through GetColumn are case-sensitive.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict;
        #endregion

        #region Enums

        /// <summary>
        /// The IncidentAssignmentAttributes Model Columns.
        /// </summary>
        public enum ColumnIndex
        {
		    /// <summary>
		    /// Members follow the order in which the constructor adds DataColumns, so
		    /// IncidentAssignmentAttributeID is 0 and RowStatus is 11; adding or reordering a
		    /// member here without the same change in the constructor puts the two orders out of
		    /// step.
		    /// </summary>
		    IncidentAssignmentAttributeID,
		    IncidentAssignmentID,
		    IncidentDeviceID,
		    Setting,
		    Value,
		    ActivityDate,
		    GPSLat,
		    GPSLong,
		    RowID,
		    RowCreated,
		    RowVersion,
		    RowStatus,
        }
        #endregion

        #region SQL

		// Select, Insert, Update and Delete commands
		private static readonly string _selectCommandText;
		/// <summary>
		/// The INSERT text leaves out IncidentAssignmentAttributeID, the identity column, while
		/// UPDATE and DELETE match rows on it.
		/// </summary>
		private static readonly string _insertCommandText;
		private static readonly string _updateCommandText;
		private static readonly string _deleteCommandText;

        #endregion

        public void FillByIncidentAssignmentID(int incidentAssignmentID)
        {
            // Runs before AddSelectParameter and SelectWhereText below, so the filter set here is
            // the one in place when Fill runs.
            Recycle();

            Parameter incidentAssignmentIDParm = new Parameter(IncidentAssignmentIDCol, incidentAssignmentID);
            AddSelectParameter(incidentAssignmentIDParm);
            // The filter is the literal " WHERE " followed by the clause text the Parameter builds
            // for IncidentAssignmentIDCol.
            this.SelectWhereText = " WHERE " + incidentAssignmentIDParm.Clause;
            this.Fill();
        }

        public void FillByIncidentAssignmentIDSetting(int incidentAssignmentID, string setting)
        {
            // A null or empty setting drops the second condition, so
            // FillByIncidentAssignmentIDSetting(5, "") loads every attribute of assignment 5
            // rather than only those with an empty Setting.
            if (string.IsNullOrEmpty(setting))
            {
                this.FillByIncidentAssignmentID(incidentAssignmentID);
                return;
            }

            this.Recycle();
            Parameter incidentAssignmentIDParm = new Parameter(IncidentAssignmentIDCol, incidentAssignmentID);
            Parameter settingParm = new Parameter(SettingCol, setting);
            AddSelectParameter(incidentAssignmentIDParm);
            AddSelectParameter(settingParm);

            // Builds " WHERE <assignment clause> AND <setting clause>", using the two parameters
            // registered just above.
            StringBuilder whereText = new StringBuilder();
            whereText.Append(" WHERE ");
            whereText.Append(incidentAssignmentIDParm.Clause);
            whereText.Append(" AND ");
            whereText.Append(settingParm.Clause);
            this.SelectWhereText = whereText.ToString();
            this.Fill();
        }
		/// <summary>
		/// Runs once, before the type is first used; the Column fields, ColumnsDict and command
		/// text must all be set here because the instance constructor and GetColumn read them. Each
		/// Column gets its name, a type name, the name prefixed with "@" as its SQL parameter name,
		/// a flag, a length and a second flag. The length is 50 for Setting, 200 for Value, 1 for
		/// RowStatus and 0 elsewhere.
		/// </summary>
		static IncidentAssignmentAttributeTable()
		{
			_model = "Incident";
			_tableName = "IncidentAssignmentAttribute";
			_identityColumn = IncidentAssignmentAttribute.C_INCIDENTASSIGNMENTATTRIBUTEID;
			_primaryKeyColumns = new string[] { IncidentAssignmentAttribute.C_INCIDENTASSIGNMENTATTRIBUTEID };

			IncidentAssignmentAttributeIDCol = new Column(IncidentAssignmentAttribute.C_INCIDENTASSIGNMENTATTRIBUTEID, "Int32", "@" + IncidentAssignmentAttribute.C_INCIDENTASSIGNMENTATTRIBUTEID, false, 0, false);
			IncidentAssignmentIDCol = new Column(IncidentAssignmentAttribute.C_INCIDENTASSIGNMENTID, "Int32", "@" + IncidentAssignmentAttribute.C_INCIDENTASSIGNMENTID, false, 0, false);
			IncidentDeviceIDCol = new Column(IncidentAssignmentAttribute.C_INCIDENTDEVICEID, "Int32", "@" + IncidentAssignmentAttribute.C_INCIDENTDEVICEID, false, 0, false);
			SettingCol = new Column(IncidentAssignmentAttribute.C_SETTING, "String", "@" + IncidentAssignmentAttribute.C_SETTING, false, 50, false);
			ValueCol = new Column(IncidentAssignmentAttribute.C_VALUE, "String", "@" + IncidentAssignmentAttribute.C_VALUE, true, 200, false);
			ActivityDateCol = new Column(IncidentAssignmentAttribute.C_ACTIVITYDATE, "DateTime", "@" + IncidentAssignmentAttribute.C_ACTIVITYDATE, true, 0, false);
			GPSLatCol = new Column(IncidentAssignmentAttribute.C_GPSLAT, "decimal", "@" + IncidentAssignmentAttribute.C_GPSLAT, true, 0, false);
			GPSLongCol = new Column(IncidentAssignmentAttribute.C_GPSLONG, "decimal", "@" + IncidentAssignmentAttribute.C_GPSLONG, true, 0, false);
			RowIDCol = new Column(IncidentAssignmentAttribute.C_ROWID, "Guid", "@" + IncidentAssignmentAttribute.C_ROWID, false, 0, false);
			RowCreatedCol = new Column(IncidentAssignmentAttribute.C_ROWCREATED, "DateTime", "@" + IncidentAssignmentAttribute.C_ROWCREATED, false, 0, false);
			RowVersionCol = new Column(IncidentAssignmentAttribute.C_ROWVERSION, "DateTime", "@" + IncidentAssignmentAttribute.C_ROWVERSION, false, 0, false);
			RowStatusCol = new Column(IncidentAssignmentAttribute.C_ROWSTATUS, "String", "@" + IncidentAssignmentAttribute.C_ROWSTATUS, false, 1, false);
            ColumnsDict = new Dictionary<string, Column>();


			_selectCommandText = "SELECT IncidentAssignmentAttributeID, IncidentAssignmentID, IncidentDeviceID, Setting, Value, ActivityDate, GPSLat, GPSLong, RowID, RowCreated, RowVersion, RowStatus FROM IncidentAssignmentAttribute";
			_insertCommandText = "INSERT INTO IncidentAssignmentAttribute(IncidentAssignmentID, IncidentDeviceID, Setting, Value, ActivityDate, GPSLat, GPSLong, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IncidentAssignmentID, @IncidentDeviceID, @Setting, @Value, @ActivityDate, @GPSLat, @GPSLong, @RowID, @RowCreated, @RowVersion, @RowStatus)";
			_updateCommandText = "UPDATE IncidentAssignmentAttribute SET IncidentAssignmentID = @IncidentAssignmentID, IncidentDeviceID = @IncidentDeviceID, Setting = @Setting, Value = @Value, ActivityDate = @ActivityDate, GPSLat = @GPSLat, GPSLong = @GPSLong, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentAssignmentAttributeID = @IncidentAssignmentAttributeID";
			_deleteCommandText = "DELETE FROM IncidentAssignmentAttribute WHERE IncidentAssignmentAttributeID = @IncidentAssignmentAttributeID";
            // Entries are added after the SQL strings but still inside the static constructor, so
            // the dictionary is complete before any instance or GetColumn call can see it.
            ColumnsDict[IncidentAssignmentAttribute.C_INCIDENTASSIGNMENTATTRIBUTEID] = IncidentAssignmentAttributeIDCol;
            ColumnsDict[IncidentAssignmentAttribute.C_INCIDENTASSIGNMENTID] = IncidentAssignmentIDCol;
            ColumnsDict[IncidentAssignmentAttribute.C_INCIDENTDEVICEID] = IncidentDeviceIDCol;
            ColumnsDict[IncidentAssignmentAttribute.C_SETTING] = SettingCol;
            ColumnsDict[IncidentAssignmentAttribute.C_VALUE] = ValueCol;
            ColumnsDict[IncidentAssignmentAttribute.C_ACTIVITYDATE] = ActivityDateCol;
            ColumnsDict[IncidentAssignmentAttribute.C_GPSLAT] = GPSLatCol;
            ColumnsDict[IncidentAssignmentAttribute.C_GPSLONG] = GPSLongCol;
            ColumnsDict[IncidentAssignmentAttribute.C_ROWID] = RowIDCol;
            ColumnsDict[IncidentAssignmentAttribute.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[IncidentAssignmentAttribute.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[IncidentAssignmentAttribute.C_ROWSTATUS] = RowStatusCol;
		}

        /// <summary>
        /// Returns the Column for an exact column name. For an unknown name, TryGetValue leaves
        /// column at its default and that default is returned, so callers must check it; a null
        /// name makes the dictionary throw ArgumentNullException.
        /// </summary>
        public static Column GetColumn(string name)
        {
            ColumnsDict.TryGetValue(name, out Column column);
            return column;
        }

        #region Constructors

		/// <summary>
		/// Passes the model and table names to the base, then points the instance at the shared
		/// static schema and SQL; Columns refers to the same dictionary for every instance.
		/// </summary>
		public IncidentAssignmentAttributeTable()
			: base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;

		    SelectCommandText = _selectCommandText;
		    InsertCommandText = _insertCommandText;
		    UpdateCommandText = _updateCommandText;
		    DeleteCommandText = _deleteCommandText;
            // DataColumns are added in ColumnIndex order, with CLR types that mirror the type
            // names given to each Column.
            _table.Columns.Add(new DataColumn(IncidentAssignmentAttribute.C_INCIDENTASSIGNMENTATTRIBUTEID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(IncidentAssignmentAttribute.C_INCIDENTASSIGNMENTID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(IncidentAssignmentAttribute.C_INCIDENTDEVICEID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(IncidentAssignmentAttribute.C_SETTING, typeof(System.String)));
            _table.Columns.Add(new DataColumn(IncidentAssignmentAttribute.C_VALUE, typeof(System.String)));
            // The three DateTime columns use DataSetDateTime.Utc, so the DataTable holds their
            // values in UTC form.
            _table.Columns.Add(new DataColumn(IncidentAssignmentAttribute.C_ACTIVITYDATE, typeof(System.DateTime)) {DateTimeMode = DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(IncidentAssignmentAttribute.C_GPSLAT, typeof(System.Decimal)));
            _table.Columns.Add(new DataColumn(IncidentAssignmentAttribute.C_GPSLONG, typeof(System.Decimal)));
            _table.Columns.Add(new DataColumn(IncidentAssignmentAttribute.C_ROWID, typeof(System.Guid)));
            _table.Columns.Add(new DataColumn(IncidentAssignmentAttribute.C_ROWCREATED, typeof(System.DateTime)) {DateTimeMode = DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(IncidentAssignmentAttribute.C_ROWVERSION, typeof(System.DateTime)) {DateTimeMode = DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(IncidentAssignmentAttribute.C_ROWSTATUS, typeof(System.String)));




		}

        #endregion

        #region Public Functions

		/// <summary>
		/// Create a new row in a format ready to be inserted into this table.
		/// </summary>
		public IncidentAssignmentAttribute NewRow()
		{
		    // The DataRow comes from _table.NewRow, so it has this table's schema but stays
		    // detached until Add is called, as AddNewRow does.
		    DataRow row = _table.NewRow();
          	IncidentAssignmentAttribute rw = null;
			rw = new IncidentAssignmentAttribute(this, row);
			return rw;
		}

        /// <summary>
        /// Creates a new IncidentAssignmentAttribute instance and immediately adds it to the table.		
        /// </summary>
        /// <returns>A new IncidentAssignmentAttribute instance.</returns>
        public IncidentAssignmentAttribute AddNewRow()
        {
            IncidentAssignmentAttribute rw = NewRow();
            Add(rw);
            return rw;
        }

        /// <summary>
        /// Retrieve an indexed (sequential) row from the table.
        /// </summary>
        /// <param name="idx">The row index.</param>
        /// <returns>An IncidentAssignmentAttribute instance.</returns>
        public IncidentAssignmentAttribute this[int idx]
        {
            get 
            {
                // Reads only rows already loaded in DataTable; an idx outside 0 to Count-1 throws
                // IndexOutOfRangeException. Each call returns a new wrapper around the same
                // DataRow.
                DataRow row = DataTable.Rows[idx];
                IncidentAssignmentAttribute rw = new IncidentAssignmentAttribute(this, row);
                return rw; 
            }
        }

		/// <summary>
		/// Retrieves a row based on the primary key.
		/// </summary>
		/// <param name="IncidentAssignmentAttributeID"></param>
		/// <returns></returns>
		public IncidentAssignmentAttribute SelectByPk(int IncidentAssignmentAttributeID)
		{
			IncidentAssignmentAttribute retVal = null;
			// Filters only the rows already in memory and sends no database query; for ID 42 the
			// filter is IncidentAssignmentAttributeID = '42'. Returns null when no row or more
			// than one row matches.
			DataRow[] rows = DataTable.Select(string.Format("IncidentAssignmentAttributeID = '{0}'", IncidentAssignmentAttributeID));
			if (rows != null && rows.Length == 1) retVal = new IncidentAssignmentAttribute(this, rows[0]);
			return retVal;
		}
        #endregion

        #region ADO.NET Specific

        #region AddInsertParameters
        protected override void AddInsertParameters(System.Data.Common.DbCommand command, DbConnection conn)
        {
			// Eleven parameters in the order of the INSERT column list; the identity column is
			// left out because the INSERT text does not set it.
			AddParameter(command, IncidentAssignmentIDCol);
			AddParameter(command, IncidentDeviceIDCol);
			AddParameter(command, SettingCol);
			AddParameter(command, ValueCol);
			AddParameter(command, ActivityDateCol);
			AddParameter(command, GPSLatCol);
			AddParameter(command, GPSLongCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
        }
        #endregion

        #region AddUpdateParameters
        protected override void AddUpdateParameters(System.Data.Common.DbCommand command, DbConnection conn)
        {
			AddParameter(command, IncidentAssignmentIDCol);
			AddParameter(command, IncidentDeviceIDCol);
			AddParameter(command, SettingCol);
			AddParameter(command, ValueCol);
			AddParameter(command, ActivityDateCol);
			AddParameter(command, GPSLatCol);
			AddParameter(command, GPSLongCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// The key comes last, matching its single use in the UPDATE statement's WHERE clause
			// after the eleven SET placeholders.
			AddParameter(command, IncidentAssignmentAttributeIDCol);
        }
        #endregion

        #region AddDeleteParameters
        protected override void AddDeleteParameters(System.Data.Common.DbCommand command, DbConnection conn)
        {
			// Only the key is added, matching the single placeholder in the DELETE statement.
			AddParameter(command, IncidentAssignmentAttributeIDCol);
        }
        #endregion
        #endregion

        #region Strongly Typed Rows

        public IList<IncidentAssignmentAttribute> Rows
        {
            // Builds a new read-only wrapper on each access; its indexer reads
            // Table.DataTable.Rows at the moment of the call.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentAssignmentAttribute>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override IncidentAssignmentAttribute this[int index]
            {
                // Each read creates a new IncidentAssignmentAttribute over the live DataRow, so
                // two reads of the same index give distinct objects over one row.
                get { return new IncidentAssignmentAttribute(Table, Table.DataTable.Rows[index]); }
                // Assigning through Rows is rejected by calling NotSupported.
                set { NotSupported(); }
            }
        }



        #endregion

        /// <summary>
        /// Like the other fill methods this one calls Recycle first, so select parameters and
        /// rows left from an earlier fill on the same instance are cleared.
        /// </summary>
        public void FillByPk(int IncidentAssignmentAttributeID)
        {
            this.Recycle();
			Parameter IncidentAssignmentAttributeIDParm = new Parameter(IncidentAssignmentAttributeIDCol, IncidentAssignmentAttributeID);
			AddSelectParameter(IncidentAssignmentAttributeIDParm);
            // Filters on the identity column using the same pattern as FillByIncidentAssignmentID.
            this.SelectWhereText = " WHERE " + IncidentAssignmentAttributeIDParm.Clause;
            this.Fill();
        }
    }
}
