/*
 * Maps the IncidentTraxMedicalHistory database table to an in-memory DataTable and to typed
 * IncidentTraxMedicalHistory row wrappers. The static constructor builds one Column definition per
 * table column and registers each in ColumnsDict by column name. Every instance then shares those
 * columns and the SQL texts, and it adds matching DataColumns to its own DataTable. Fill-style
 * methods reset the select parameters, set a WHERE text and call the inherited Fill, while the
 * Select-style methods search only rows already loaded and wrap the matching DataRow.
 * GetMaxByIncidentIDAndTraxID combines the link and trax tables to find the newest history row,
 * and Copy fills special-needs text from the reference table.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using System.Collections.Generic;
using System.Data.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// A strongly-typed list of IncidentTraxMedicalHistory objects.
	/// </summary>
	public partial class IncidentTraxMedicalHistoryTable : Table
	{
		#region column Fields

		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column IncidentTraxMedicalHistoryIDCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column TypeCodeCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column ActivityDateCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column TransportEquipmentTraxIDCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column TransportETAMinutesCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column TriageComplaintCodeCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column TriagePriorityCodeCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column TriagePriorityCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column TriageLevelCodeCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column TriageAgeCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column TriageAgeUnitCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column TriageSpecialNeedsRefIDCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column TriageSpecialNeedsCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column TriageSpecialNeedsCodeCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column IncidentTraxIDCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column IncidentDeviceIDCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column RowIDCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column RowCreatedCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column RowVersionCol;
				
		/// <summary>
		/// Internal field containing the column's definition.
		/// </summary>
		internal static readonly Column RowStatusCol;

	/// <summary>
	/// Internal field containing the list of columns.
	/// </summary>
	internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
		#endregion
		#region Column Indices
		/// <summary>
		/// The identifiers of the columns.
		/// </summary>
		public enum ColumnIndex
		{
				/// <summary>
				/// IncidentTraxMedicalHistoryID
				/// </summary>
				IncidentTraxMedicalHistoryID,
				/// <summary>
				/// TypeCode
				/// </summary>
				TypeCode,
				/// <summary>
				/// ActivityDate
				/// </summary>
				ActivityDate,
				/// <summary>
				/// TransportEquipmentTraxID
				/// </summary>
				TransportEquipmentTraxID,
				/// <summary>
				/// TransportETAMinutes
				/// </summary>
				TransportETAMinutes,
				/// <summary>
				/// TriageComplaintCode
				/// </summary>
				TriageComplaintCode,
				/// <summary>
				/// TriagePriorityCode
				/// </summary>
				TriagePriorityCode,
				/// <summary>
				/// TriagePriority
				/// </summary>
				TriagePriority,
				/// <summary>
				/// TriageLevelCode
				/// </summary>
				TriageLevelCode,
				/// <summary>
				/// TriageAge
				/// </summary>
				TriageAge,
				/// <summary>
				/// TriageAgeUnit
				/// </summary>
				TriageAgeUnit,
				/// <summary>
				/// TriageSpecialNeedsRefID
				/// </summary>
				TriageSpecialNeedsRefID,
				/// <summary>
				/// TriageSpecialNeeds
				/// </summary>
				TriageSpecialNeeds,
				/// <summary>
				/// TriageSpecialNeedsCode
				/// </summary>
				TriageSpecialNeedsCode,
				/// <summary>
				/// IncidentTraxID
				/// </summary>
				IncidentTraxID,
				/// <summary>
				/// IncidentDeviceID
				/// </summary>
				IncidentDeviceID,
				/// <summary>
				/// RowID
				/// </summary>
				RowID,
				/// <summary>
				/// RowCreated
				/// </summary>
				RowCreated,
				/// <summary>
				/// RowVersion
				/// </summary>
				RowVersion,
				/// <summary>
				/// RowStatus
				/// </summary>
				RowStatus,
		}
		#endregion

	#region SQL Fragments

	/// <summary>
	/// Model name handed to the base constructor together with _tableName; the ConnectionFactory in
	/// GetMaxByIncidentIDAndTraxID is opened with the same "Incident" name.
	/// </summary>
	private static readonly string _model = "Incident";

	private static readonly string _tableName = "IncidentTraxMedicalHistory";

	/// <summary>
	/// The identity column is also the only primary key column, and the insert text leaves it out
	/// so the database supplies its value.
	/// </summary>
	private static readonly string _identityColumn = IncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID;

	private static readonly string[] _primaryKeyColumns = { IncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID };
		
	/// <summary>
	/// Lists all twenty columns in the same order as ColumnIndex and the DataColumns added in the
	/// instance constructor; the filter methods put their conditions in SelectWhereText and leave
	/// this text as it is.
	/// </summary>
	private static readonly string _selectCommandText =
		@"SELECT IncidentTraxMedicalHistoryID, TypeCode, ActivityDate, TransportEquipmentTraxID, TransportETAMinutes, TriageComplaintCode, TriagePriorityCode, TriagePriority, TriageLevelCode, TriageAge, TriageAgeUnit, TriageSpecialNeedsRefID, TriageSpecialNeeds, TriageSpecialNeedsCode, IncidentTraxID, IncidentDeviceID, RowID, RowCreated, RowVersion, RowStatus FROM IncidentTraxMedicalHistory";
    /// <summary>
    /// Has nineteen placeholders, one for each column except the identity, in exactly the order
    /// AddInsertParameters adds them.
    /// </summary>
    private static readonly string _insertCommandText =
        @"INSERT INTO IncidentTraxMedicalHistory(TypeCode, ActivityDate, TransportEquipmentTraxID, TransportETAMinutes, TriageComplaintCode, TriagePriorityCode, TriagePriority, TriageLevelCode, TriageAge, TriageAgeUnit, TriageSpecialNeedsRefID, TriageSpecialNeeds, TriageSpecialNeedsCode, IncidentTraxID, IncidentDeviceID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TypeCode, @ActivityDate, @TransportEquipmentTraxID, @TransportETAMinutes, @TriageComplaintCode, @TriagePriorityCode, @TriagePriority, @TriageLevelCode, @TriageAge, @TriageAgeUnit, @TriageSpecialNeedsRefID, @TriageSpecialNeeds, @TriageSpecialNeedsCode, @IncidentTraxID, @IncidentDeviceID, @RowID, @RowCreated, @RowVersion, @RowStatus)";

    /// <summary>
    /// Sets the same nineteen columns and matches on the identity, so AddUpdateParameters must add
    /// the identity parameter after the other nineteen.
    /// </summary>
    private static readonly string _updateCommandText = 
        @"UPDATE IncidentTraxMedicalHistory SET TypeCode = @TypeCode, ActivityDate = @ActivityDate, TransportEquipmentTraxID = @TransportEquipmentTraxID, TransportETAMinutes = @TransportETAMinutes, TriageComplaintCode = @TriageComplaintCode, TriagePriorityCode = @TriagePriorityCode, TriagePriority = @TriagePriority, TriageLevelCode = @TriageLevelCode, TriageAge = @TriageAge, TriageAgeUnit = @TriageAgeUnit, TriageSpecialNeedsRefID = @TriageSpecialNeedsRefID, TriageSpecialNeeds = @TriageSpecialNeeds, TriageSpecialNeedsCode = @TriageSpecialNeedsCode, IncidentTraxID = @IncidentTraxID, IncidentDeviceID = @IncidentDeviceID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentTraxMedicalHistoryID = @IncidentTraxMedicalHistoryID";

    /// <summary>
    /// Deletes by identity alone, which is why AddDeleteParameters adds a single parameter.
    /// </summary>
    private static readonly string _deleteCommandText = 
        @"DELETE FROM IncidentTraxMedicalHistory WHERE IncidentTraxMedicalHistoryID = @IncidentTraxMedicalHistoryID";
	#endregion

	/// <summary>
	/// Gets the column based on the provided name.
	/// </summary>
	/// <param name="name">The name of the column to find.</param>
	/// <returns>A <see cref="Column"/> object.</returns>
	public static Column GetColumn(string name)
	{
		// GetColumn returns null for a name that is not registered, because TryGetValue leaves the
		// out value at its default when the key is absent.
		Column col;
		// The dictionary uses the default string comparer, so the lookup is case-sensitive and
		// must use the exact column-name constant.
		ColumnsDict.TryGetValue(name, out col);
		return col;
	}

		#region Constructors
		/// <summary>
		/// Runs once before the type is first used, so every column field and ColumnsDict are
		/// filled before any instance constructor reads them.
		/// </summary>
		static IncidentTraxMedicalHistoryTable()
		{
			// Each Column gets the column-name constant, a CLR type name, and a parameter name of
			// "@" plus that column name, which matches the placeholders in the insert, update and
			// delete texts.
			IncidentTraxMedicalHistoryIDCol =
				new Column(
				IncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID,
				"Int32",
				"@" + IncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID,
								false,
				0,
								false
				);
			TypeCodeCol =
				new Column(
				IncidentTraxMedicalHistory.C_TYPECODE,
				"String",
				"@" + IncidentTraxMedicalHistory.C_TYPECODE,
								false,
				20,
				true
				);
			ActivityDateCol =
				new Column(
				IncidentTraxMedicalHistory.C_ACTIVITYDATE,
				"DateTime",
				"@" + IncidentTraxMedicalHistory.C_ACTIVITYDATE,
								false,
				0,
				true
				);
			TransportEquipmentTraxIDCol =
				new Column(
				IncidentTraxMedicalHistory.C_TRANSPORTEQUIPMENTTRAXID,
				"Int32",
				"@" + IncidentTraxMedicalHistory.C_TRANSPORTEQUIPMENTTRAXID,
				                true,
				0,
				false
				);
			TransportETAMinutesCol =
				new Column(
				IncidentTraxMedicalHistory.C_TRANSPORTETAMINUTES,
				"Int32",
				"@" + IncidentTraxMedicalHistory.C_TRANSPORTETAMINUTES,
				                true,
				0,
				true
				);
			TriageComplaintCodeCol =
				new Column(
				IncidentTraxMedicalHistory.C_TRIAGECOMPLAINTCODE,
				"String",
				"@" + IncidentTraxMedicalHistory.C_TRIAGECOMPLAINTCODE,
				                true,
				50,
				true
				);
			TriagePriorityCodeCol =
				new Column(
				IncidentTraxMedicalHistory.C_TRIAGEPRIORITYCODE,
				"String",
				"@" + IncidentTraxMedicalHistory.C_TRIAGEPRIORITYCODE,
				                true,
				15,
				true
				);
			TriagePriorityCol =
				new Column(
				IncidentTraxMedicalHistory.C_TRIAGEPRIORITY,
				"String",
				"@" + IncidentTraxMedicalHistory.C_TRIAGEPRIORITY,
				                true,
				50,
				true
				);
			TriageLevelCodeCol =
				new Column(
				IncidentTraxMedicalHistory.C_TRIAGELEVELCODE,
				"String",
				"@" + IncidentTraxMedicalHistory.C_TRIAGELEVELCODE,
				                true,
				15,
				true
				);
			TriageAgeCol =
				new Column(
				IncidentTraxMedicalHistory.C_TRIAGEAGE,
				"Int32",
				"@" + IncidentTraxMedicalHistory.C_TRIAGEAGE,
				                true,
				0,
				true
				);
			TriageAgeUnitCol =
				new Column(
				IncidentTraxMedicalHistory.C_TRIAGEAGEUNIT,
				"String",
				"@" + IncidentTraxMedicalHistory.C_TRIAGEAGEUNIT,
				                true,
				15,
				true
				);
			TriageSpecialNeedsRefIDCol =
				new Column(
				IncidentTraxMedicalHistory.C_TRIAGESPECIALNEEDSREFID,
				"Int32",
				"@" + IncidentTraxMedicalHistory.C_TRIAGESPECIALNEEDSREFID,
				                true,
				0,
				true
				);
			TriageSpecialNeedsCol =
				new Column(
				IncidentTraxMedicalHistory.C_TRIAGESPECIALNEEDS,
				"String",
				"@" + IncidentTraxMedicalHistory.C_TRIAGESPECIALNEEDS,
				                true,
				50,
				true
				);
			TriageSpecialNeedsCodeCol =
				new Column(
				IncidentTraxMedicalHistory.C_TRIAGESPECIALNEEDSCODE,
				"String",
				"@" + IncidentTraxMedicalHistory.C_TRIAGESPECIALNEEDSCODE,
				                true,
				15,
				true
				);
			IncidentTraxIDCol =
				new Column(
				IncidentTraxMedicalHistory.C_INCIDENTTRAXID,
				"Int32",
				"@" + IncidentTraxMedicalHistory.C_INCIDENTTRAXID,
								false,
				0,
								false
				);
			IncidentDeviceIDCol =
				new Column(
				IncidentTraxMedicalHistory.C_INCIDENTDEVICEID,
				"Int32",
				"@" + IncidentTraxMedicalHistory.C_INCIDENTDEVICEID,
								false,
				0,
								false
				);
			RowIDCol =
				new Column(
				IncidentTraxMedicalHistory.C_ROWID,
				"Guid",
				"@" + IncidentTraxMedicalHistory.C_ROWID,
								false,
				0,
				true
				);
			RowCreatedCol =
				new Column(
				IncidentTraxMedicalHistory.C_ROWCREATED,
				"DateTime",
				"@" + IncidentTraxMedicalHistory.C_ROWCREATED,
								false,
				0,
				true
				);
			RowVersionCol =
				new Column(
				IncidentTraxMedicalHistory.C_ROWVERSION,
				"DateTime",
				"@" + IncidentTraxMedicalHistory.C_ROWVERSION,
								false,
				0,
				true
				);
			RowStatusCol =
				new Column(
				IncidentTraxMedicalHistory.C_ROWSTATUS,
				"String",
				"@" + IncidentTraxMedicalHistory.C_ROWSTATUS,
								false,
				1,
								false
				);
			// Registration comes after all columns are built so that no dictionary entry can hold
			// a null field; GetColumn and every instance read this one dictionary.
			ColumnsDict[IncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID] = IncidentTraxMedicalHistoryIDCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_TYPECODE] = TypeCodeCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_ACTIVITYDATE] = ActivityDateCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_TRANSPORTEQUIPMENTTRAXID] = TransportEquipmentTraxIDCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_TRANSPORTETAMINUTES] = TransportETAMinutesCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_TRIAGECOMPLAINTCODE] = TriageComplaintCodeCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_TRIAGEPRIORITYCODE] = TriagePriorityCodeCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_TRIAGEPRIORITY] = TriagePriorityCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_TRIAGELEVELCODE] = TriageLevelCodeCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_TRIAGEAGE] = TriageAgeCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_TRIAGEAGEUNIT] = TriageAgeUnitCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_TRIAGESPECIALNEEDSREFID] = TriageSpecialNeedsRefIDCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_TRIAGESPECIALNEEDS] = TriageSpecialNeedsCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_TRIAGESPECIALNEEDSCODE] = TriageSpecialNeedsCodeCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_INCIDENTTRAXID] = IncidentTraxIDCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_INCIDENTDEVICEID] = IncidentDeviceIDCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_ROWID] = RowIDCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[IncidentTraxMedicalHistory.C_ROWSTATUS] = RowStatusCol;
		}
		
		/// <summary>
		/// Use this constructor to indicate the database model.
		/// </summary>
		public IncidentTraxMedicalHistoryTable() : base(_model, _tableName)
		{
			// The base constructor has already run with the model and table names, so _table
			// exists when the columns are added below.
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
					// Every instance is given the same static dictionary object rather than a copy
					// of it.
					Columns = ColumnsDict;
			
			
			// The four command texts are static and shared; HasPriority and FillByVictimIdentity
			// change SelectCommandText on one instance and then set it back.
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
					// DataColumns are added in ColumnIndex order, and their CLR types match the
					// type names given in the static Column definitions.
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID, typeof(Int32)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_TYPECODE, typeof(String)));
					// ActivityDate, RowCreated and RowVersion are the only columns put in
					// DataSetDateTime.Utc mode, so their values are kept as UTC DateTime values.
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_ACTIVITYDATE, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_TRANSPORTEQUIPMENTTRAXID, typeof(Int32)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_TRANSPORTETAMINUTES, typeof(Int32)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_TRIAGECOMPLAINTCODE, typeof(String)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_TRIAGEPRIORITYCODE, typeof(String)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_TRIAGEPRIORITY, typeof(String)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_TRIAGELEVELCODE, typeof(String)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_TRIAGEAGE, typeof(Int32)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_TRIAGEAGEUNIT, typeof(String)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_TRIAGESPECIALNEEDSREFID, typeof(Int32)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_TRIAGESPECIALNEEDS, typeof(String)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_TRIAGESPECIALNEEDSCODE, typeof(String)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_INCIDENTTRAXID, typeof(Int32)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_INCIDENTDEVICEID, typeof(Int32)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_ROWID, typeof(Guid)));
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_ROWCREATED, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_ROWVERSION, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
					_table.Columns.Add(new DataColumn(IncidentTraxMedicalHistory.C_ROWSTATUS, typeof(String)));
    	}
		#endregion

		#region Factory Methods
		/// <summary>
		/// Creates a new <see cref="IncidentTraxMedicalHistory"/> object.
		/// </summary>
		/// <returns>A new <see cref="IncidentTraxMedicalHistory"/> class.</returns>
		public IncidentTraxMedicalHistory NewRow()
		{
			// The DataRow this creates is detached and does not count in DataTable.Rows until it
			// is added, as AddNewRow does.
			DataRow row = _table.NewRow();
			return new IncidentTraxMedicalHistory(this, row);
		}
		
		/// <summary>
		/// Creates a new <see cref="IncidentTraxMedicalHistory"/> object and adds it to the table.
		/// </summary>
		/// <returns>A new <see cref="IncidentTraxMedicalHistory"/> class.</returns>
		public IncidentTraxMedicalHistory AddNewRow()
		{
			var newRow = NewRow();
			// Adding goes through the inherited Add, so the wrapper returned below refers to a row
			// that is now part of the table.
			Add(newRow);
			return newRow;
		}
		#endregion
		#region Typed Accessor Methods
		/// <summary>
		/// Indexer to access the typed row wrapper.
		/// </summary>
		/// <param name="idx">Index to access.</param>
		/// <returns>IncidentTraxMedicalHistory</returns>
		public IncidentTraxMedicalHistory this[int idx]
		{
			get
			{
				// Every access creates a new wrapper over the same DataRow, and an index outside
				// the loaded rows throws from DataRowCollection.
				var row = DataTable.Rows[idx];
				var item = new IncidentTraxMedicalHistory(this, row);
				return item;
			}
		}
		
		/// <summary>
		/// Selects an <see cref="IncidentTraxMedicalHistory"/> object according to its
		/// PrimaryKey.
		/// </summary>

			/// <param name="IncidentTraxMedicalHistoryID">IncidentTraxMedicalHistoryID</param>

		/// <returns>If found, the <see cref="IncidentTraxMedicalHistory"/> object; otherwise, <c>null</c></returns>
		public IncidentTraxMedicalHistory SelectByPk(int IncidentTraxMedicalHistoryID)
		{
			IncidentTraxMedicalHistory entity = null;
			// Searches only rows already loaded in the DataTable and does not query the database;
			// for example, an ID of 42 becomes the filter IncidentTraxMedicalHistoryID = '42'.
			var rows = DataTable.Select(
				String.Format("IncidentTraxMedicalHistoryID = '{0}'",
				IncidentTraxMedicalHistoryID));
			// Returns null both when no row matches and when more than one row matches.
			if (rows != null && rows.Length == 1) entity = new IncidentTraxMedicalHistory(this, rows[0]);
			return entity;
		}
		#endregion
		#region Parameter Logic
		
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
				// Each call adds a parameter for one column, in the placeholder order of
				// _insertCommandText, with the identity left out.
				AddParameter(command, TypeCodeCol);
									AddParameter(command, ActivityDateCol);
									AddParameter(command, TransportEquipmentTraxIDCol);
									AddParameter(command, TransportETAMinutesCol);
									AddParameter(command, TriageComplaintCodeCol);
									AddParameter(command, TriagePriorityCodeCol);
									AddParameter(command, TriagePriorityCol);
									AddParameter(command, TriageLevelCodeCol);
									AddParameter(command, TriageAgeCol);
									AddParameter(command, TriageAgeUnitCol);
									AddParameter(command, TriageSpecialNeedsRefIDCol);
									AddParameter(command, TriageSpecialNeedsCol);
									AddParameter(command, TriageSpecialNeedsCodeCol);
									AddParameter(command, IncidentTraxIDCol);
									AddParameter(command, IncidentDeviceIDCol);
									AddParameter(command, RowIDCol);
									AddParameter(command, RowCreatedCol);
									AddParameter(command, RowVersionCol);
									AddParameter(command, RowStatusCol);
					}
		
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
				AddParameter(command, TypeCodeCol);
									AddParameter(command, ActivityDateCol);
									AddParameter(command, TransportEquipmentTraxIDCol);
									AddParameter(command, TransportETAMinutesCol);
									AddParameter(command, TriageComplaintCodeCol);
									AddParameter(command, TriagePriorityCodeCol);
									AddParameter(command, TriagePriorityCol);
									AddParameter(command, TriageLevelCodeCol);
									AddParameter(command, TriageAgeCol);
									AddParameter(command, TriageAgeUnitCol);
									AddParameter(command, TriageSpecialNeedsRefIDCol);
									AddParameter(command, TriageSpecialNeedsCol);
									AddParameter(command, TriageSpecialNeedsCodeCol);
									AddParameter(command, IncidentTraxIDCol);
									AddParameter(command, IncidentDeviceIDCol);
									AddParameter(command, RowIDCol);
									AddParameter(command, RowCreatedCol);
									AddParameter(command, RowVersionCol);
									AddParameter(command, RowStatusCol);
									// The identity is added last, for the WHERE clause of
									// _updateCommandText.
									AddParameter(command, IncidentTraxMedicalHistoryIDCol);
						}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			// Only the key is bound, which matches the single placeholder in _deleteCommandText.
			AddParameter(command, IncidentTraxMedicalHistoryIDCol);
		}
		#endregion
		#region Typed Convenience Methods
		
		/// <summary>
		/// Return all rows in the table.
		/// </summary>
		/// <returns>Strongly-typed list of IncidentTraxMedicalHistory rows.</returns>
		public new IList<IncidentTraxMedicalHistory> Rows
		{
			get
			{
				// Hides the base Rows with a typed, read-only view, and a new wrapper object is
				// built on every get.
				return new TypedReadOnlyTableWrapper(this);
			}
		}
		
		/// <summary>
		/// Fills the table by the corresponding <see cref="Column"/>.
		/// </summary>
		
			/// <param name="IncidentTraxMedicalHistoryID"></param>

		public void FillByPk(int IncidentTraxMedicalHistoryID)
		{
			// Earlier select parameters are cleared so a previous fill on the same instance does
			// not leave its parameters behind.
			ClearSelectParameters();
			// The parameter is built from the shared column definition, and its Clause supplies
			// the condition text for the WHERE below.
			var p1 = new Parameter(IncidentTraxMedicalHistoryIDCol, IncidentTraxMedicalHistoryID);
			AddSelectParameter(p1);
			// Replaces any WHERE text left by an earlier fill on this instance instead of adding
			// to it.
			SelectWhereText = " WHERE " + p1.Clause;
			Fill();
		}
		#endregion
		#region Typed Relation Properties

		/// <summary>
		/// An array of all foreign <see cref="Relation"/> attributes.
		/// </summary>
		
		public override Relation[] ForeignRelations
		{
			get
			{
				// A new array is built on every get, and each Relation gets a new table instance
				// on the foreign side; all three links are ToOne from a column of this table to
				// the key of the other table.
				var relations =  new Relation[]
				{
					new Relation("FR_IncidentTraxMedicalHistory.TransportEquipmentTraxID.TraxEquipment", new TraxEquipmentTable(), "TraxEquipment", TraxEquipment.C_TRAXID, TableName, IncidentTraxMedicalHistory.C_TRANSPORTEQUIPMENTTRAXID, "ToOne", "Foreign"),
					new Relation("FR_IncidentTraxMedicalHistory.IncidentTraxID.IncidentTrax", new IncidentTraxTable(), "IncidentTrax", IncidentTrax.C_INCIDENTTRAXID, TableName, IncidentTraxMedicalHistory.C_INCIDENTTRAXID, "ToOne", "Foreign"),
					new Relation("FR_IncidentTraxMedicalHistory.IncidentDeviceID.IncidentDevice", new IncidentDeviceTable(), "IncidentDevice", IncidentDevice.C_INCIDENTDEVICEID, TableName, IncidentTraxMedicalHistory.C_INCIDENTDEVICEID, "ToOne", "Foreign"),				};
				return relations;
			}
		}
		
		/// <summary>
		/// The parent <see cref="Relation"/>, if any.
		/// </summary>
		
		public override Relation ParentRelation
		{
			get
			{
				// This table declares no parent relation.
				return null;
			}
		}
		
		/// <summary>
		/// An array of all child <see cref="Relation"/> attributes.
		/// </summary>
		
		public override Relation[] ChildRelations
		{
			get
			{
				 // Always returns an empty array and never null, so callers can loop over it
				 // without a null check.
				 var relations =  new Relation[]
				 {
					
					 };
				return relations;
			}
		}
		#endregion

		#region TypedTableWrapper
		/// <summary>
		/// The typed view returned by Rows; it reads through the base table's DataTable, so it
		/// reflects any later fills or clears.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentTraxMedicalHistory>
		{
            /// <summary>
            /// Usage externally should be limited to a read-only collection.
			/// </summary>
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{}

			/// <summary>
			/// Indexer to access the typed row wrapper.
			/// </summary>
			/// <param name="index">Index to access.</param>
			/// <returns>IncidentTraxMedicalHistory</returns>
			public override IncidentTraxMedicalHistory this[int index]
			{
				get
				{
					// A new typed wrapper is created for each indexed read, just as the outer
					// indexer does.
					return new IncidentTraxMedicalHistory(Table, Table.DataTable.Rows[index]);
				}
				// Assignment through the view is refused with NotSupported, so rows can only be
				// changed through the table itself.
				set { NotSupported(); }
			}
		}
		#endregion

		#region Lookup methods

		/// <summary>
		/// Fills the table by the corresponding <see cref="Column"/>.
		/// </summary>
		
			/// <param name="RowID"></param>

		public void FillByLk(Guid RowID)
		{
            // Loads rows by RowID. Earlier select parameters are cleared first so that only this
            // condition is bound.
            ClearSelectParameters();
			var p1 = new Parameter(RowIDCol, RowID);
			AddSelectParameter(p1);
			SelectWhereText = " WHERE " + p1.Clause;
			Fill();
		}
		
		/// <summary>
		/// Fills the table by fields in a row that correspond to the <see cref="Table"/> definition.
		/// </summary>
		/// <param name="inRow">A <see cref="DataRow"/> that contains the fields to be used for querying.</param>
		
		public override void FillByLk(DataRow inRow)
		{
			// When the source row has no RowID, nothing is filled and the table keeps its current
			// rows.
			if (inRow[IncidentTraxMedicalHistory.C_ROWID] == Convert.DBNull) return;
			// The unboxing cast needs the stored value to be a Guid, which the Guid-typed RowID
			// DataColumn provides.
			FillByLk((Guid) inRow[IncidentTraxMedicalHistory.C_ROWID]);
		}
		
		/// <summary>
		/// Selects a row in memory by its lookup key.
		/// </summary>
		/// <param name="inRow">The <see cref="DataRow"/> to perform the selection.</param>
		/// <returns>The <see cref="DataRow"/> in the <see cref="DataTable"/> or <c>null</c>.</returns>
		public override DataRow SelectByLk(DataRow inRow)
		{
			DataRow row = null;
			// Searches only rows already loaded, formatting the source row's RowID as a quoted
			// literal in the filter.
			var rows = DataTable.Select(
				String.Format("RowID = '{0}'",
				inRow[IncidentTraxMedicalHistory.C_ROWID]));
			// Returns null unless exactly one loaded row has that RowID.
			if (rows != null && rows.Length == 1) row = rows[0];
			return row;
		}
		#endregion

		public IncidentTraxMedicalHistory FillByUniqueID(int transportEquipmentID, int transportETAMinutes, string triageComplaintCode, string triagePriorityCode, string triageLevelCode, int triageAge, string triageAgeUnit, int triageSpecialNeedsRefID)
		{
			// The eight conditions are combined with AND, so a row is loaded only if every one of
			// the eight column values matches.
			ClearSelectParameters();
            
			// The transportEquipmentID argument is bound to the TransportEquipmentTraxID column.
			var p1 = new Parameter(TransportEquipmentTraxIDCol, transportEquipmentID);
			var p2 = new Parameter(TransportETAMinutesCol, transportETAMinutes);
			var p3 = new Parameter(TriageComplaintCodeCol, triageComplaintCode);
			var p4 = new Parameter(TriagePriorityCodeCol, triagePriorityCode);
			var p5 = new Parameter(TriageLevelCodeCol, triageLevelCode);
			var p6 = new Parameter(TriageAgeCol, triageAge);
			var p7 = new Parameter(TriageAgeUnitCol, triageAgeUnit);
			var p8 = new Parameter(TriageSpecialNeedsRefIDCol, triageSpecialNeedsRefID);
			
			AddSelectParameter(p1);
			AddSelectParameter(p2);
			AddSelectParameter(p3);
			AddSelectParameter(p4);
			AddSelectParameter(p5);
			AddSelectParameter(p6);
			AddSelectParameter(p7);
			AddSelectParameter(p8);

			// The eight clauses appear in the same p1 to p8 order in which the parameters were
			// added above.
			SelectWhereText = String.Format(" WHERE {0} AND {1} AND {2} AND {3} AND {4} AND {5} AND {6} AND {7}", p1.Clause,p2.Clause,p3.Clause,p4.Clause,p5.Clause,p6.Clause,p7.Clause,p8.Clause);
			
			Fill();

			// Returns the wrapper for the first row of the DataTable after Fill, or null when the
			// table has no rows.
			return DataTable.Rows.Count > 0 ? this[0] : null;
		}
		
        public IncidentTraxMedicalHistory FillByIncidentTraxID(int incidentTraxID, bool clearTable)
        {
            // Passing false keeps the rows already loaded, so rows for several trax IDs can pile
            // up in one table, as GetMaxByIncidentIDAndTraxID does.
            if (clearTable) DataTable.Clear();

            ClearSelectParameters();

            var p1 = new Parameter(IncidentTraxIDCol, incidentTraxID);
            AddSelectParameter(p1);

            // The ORDER BY is carried in the WHERE text: newest ActivityDate first, ties broken by
            // newer RowCreated, then by the higher ID.
            SelectWhereText = new StringBuilder(" where ").Append(p1.Clause).Append(" order by ").Append(ActivityDateCol.Name).Append(" desc, ").Append(RowCreatedCol.Name).Append(" desc, ").Append(IncidentTraxMedicalHistoryIDCol.Name).Append(" desc").ToString();
            // The count taken before Fill is where new rows start; for example, with 3 rows
            // already loaded and 2 fetched, this[3] is the first fetched row, the newest by the
            // ordering above.
            int count = DataTable.Rows.Count;
            Fill();
            // Returns null when Fill added no rows.
            return DataTable.Rows.Count > count ? this[count] : null;
        }

        public IncidentTraxMedicalHistory FillByIncidentTraxID(int incidentTraxID)
        {
            // The single-argument overload always empties the table before filling.
            return FillByIncidentTraxID(incidentTraxID, true);
        }

        public IncidentTraxMedicalHistory GetMaxByIncidentIDAndTraxID(int incidentID, int traxID)
		{
            // This table is cleared first; the loop below then appends history rows for each trax
            // without clearing again.
            Clear();
            IncidentTraxMedicalHistory maxModel = null;
            IncidentLinkTable incidentLinkTable = null;
            IncidentTraxTable incidentTraxTable = null;
            ConnectionFactory factory = null;
            DbConnection connection = null;
            // A connection and transaction are opened here only when the caller has not set a
            // Transaction; a non-null connection later shows that this method owns them.
            if (Transaction == null)
            {
                factory = new ConnectionFactory("Incident");
                connection = factory.Open();
                Transaction = connection.BeginTransaction();
            }
            try
            {
                // The link table shares this table's transaction, so all the reads below use the
                // same connection.
                incidentLinkTable = new IncidentLinkTable();
                incidentLinkTable.Transaction = Transaction;
                incidentLinkTable.FillByParentIncidentID(incidentID);
                // If the incident has link rows, each linked incident is checked; otherwise the
                // given incident is used directly.
                if (incidentLinkTable.DataTable.Rows.Count > 0)
                {
                    // dt holds the latest ActivityDate seen so far, so any history row with a real
                    // date beats the starting value.
                    DateTime dt = DateTime.MinValue;
                    incidentTraxTable = new IncidentTraxTable();
                    incidentTraxTable.Transaction = Transaction;
                    for (int i = 0; i < incidentLinkTable.DataTable.Rows.Count; i++)
                    {
                        // Each link row supplies one linked IncidentID, and the trax table is
                        // filled for that incident with the requested trax.
                        int iccidentID = incidentLinkTable[i].IncidentID;
                        incidentTraxTable.FillByUniqueID(traxID, iccidentID);
                        // Only the first matching IncidentTrax is used for each linked incident.
                        IncidentTrax[] traxes = incidentTraxTable.SelectByIncident(iccidentID, traxID);
                        if (traxes.Length > 0)
                        {
                            int iccidentTraxID = traxes[0].IncidentTraxID;
                            // Passing false keeps the rows from earlier iterations; SelectLatest
                            // below filters by this trax ID, so those rows do not affect its
                            // result.
                            FillByIncidentTraxID(iccidentTraxID, false);
                            IncidentTraxMedicalHistory tmpModel = SelectLatest(iccidentTraxID);
                            // Because the comparison is strict, a tie keeps the row found first;
                            // for example, dates of 10:00 then 10:00 keep the first, while 10:00
                            // then 10:05 switch to the second.
                            if (tmpModel != null && tmpModel.ActivityDate > dt)
                            {
                                maxModel = tmpModel;
                                dt = maxModel.ActivityDate;
                            }
                        }
                    }
                }
                else
                {
                    DateTime dt = DateTime.MinValue;
                    incidentTraxTable = new IncidentTraxTable();
                    incidentTraxTable.Transaction = Transaction;
                    // No links: the trax row is looked up for the incident passed in, and its
                    // newest history row is the result when one exists.
                    incidentTraxTable.FillByUniqueID(traxID, incidentID);
                    if (incidentTraxTable.Rows.Count > 0)
                    {
                        int iccidentTraxID = incidentTraxTable[0].IncidentTraxID;
                        FillByIncidentTraxID(iccidentTraxID, false);
                        IncidentTraxMedicalHistory tmpModel = SelectLatest(iccidentTraxID);
                        if (tmpModel != null && tmpModel.ActivityDate > dt)
                        {
                            maxModel = tmpModel;
                            dt = maxModel.ActivityDate;
                        }
                    }
                }
            }
            finally
            {
                // Teardown runs only for a connection this method opened, so a transaction
                // supplied by the caller is left untouched and still set.
                if (connection != null)
                {
                    // Transaction is reset to null after disposal so that later calls on this
                    // instance open their own transaction again.
                    Transaction.Dispose();
                    Transaction = null;
                    factory.ReturnConnection(connection);
                    connection = null;
                    factory = null;
                }
                // The helper tables are cleared and their DataTables disposed, but maxModel wraps
                // a row of this table, so it stays readable after the method returns.
                if (incidentTraxTable != null)
                {
                    incidentTraxTable.Clear(); 
                    incidentTraxTable.DataTable.Dispose();
                }
                if (incidentLinkTable != null)
                {
                    incidentLinkTable.Clear();
                    incidentLinkTable.DataTable.Dispose();
                }
            }
            return maxModel;
		}
        
        public bool HasPriority(int incidentTraxID)
        {
            ClearSelectParameters();
            // The select text is saved and replaced with a bare "select 1" query, then restored
            // after Fill so later fills on this instance select all columns again.
            string str = SelectCommandText;
            SelectCommandText = "select 1 from " + TableName;
            Parameter param1 = new Parameter(IncidentTraxIDCol, incidentTraxID);
            // The second condition pairs TriagePriorityCode with a null value and the NEQ
            // operator.
            Parameter param2 = new Parameter(TriagePriorityCodeCol, (object)null, Parameter.Operator.NEQ);
            AddSelectParameter(param1);
            AddSelectParameter(param2);
            SelectWhereText = " where " + param1.Clause + " and " + param2.Clause;
            // The result rows are appended to this DataTable, and the method returns true only if
            // Fill added at least one row.
            int count = DataTable.Rows.Count;
            Fill();
            SelectCommandText = str;
            return DataTable.Rows.Count > count;
        }

        public IncidentTraxMedicalHistory SelectLatest(int incidentTraxID)
        {
            // Searches only rows already loaded, with an unquoted numeric filter on IncidentTraxID
            // and a sort on ActivityDate descending.
            StringBuilder filter = new StringBuilder();
            filter.Append(IncidentTraxIDCol.Name);
            filter.Append(" = ");
            filter.Append(incidentTraxID);
            string sort = string.Concat(ActivityDateCol.Name, " desc");
            DataRow[] rows = _table.Select(filter.ToString(), sort);
            // The first sorted row is the one with the newest ActivityDate; the result is null
            // when no loaded row has that IncidentTraxID.
            return rows.Length > 0 ? new IncidentTraxMedicalHistory(this, rows[0]) : null;
        }
        
		public void FillByVictimIdentity(string IdentityCode)
		{
			// The parameter is built on TraxPersonTable's IdentityCode column with the alias "p",
			// so its clause refers to the TraxPerson join below.
			Parameter param = new Parameter(TraxPersonTable.IdentityCodeCol, IdentityCode, Parameter.Operator.EQ, "p");
			AddSelectParameter(param);

			StringBuilder sb = new StringBuilder();
			// Only the history columns (m.*) are selected, so the result fits this table's
			// DataColumns; the two joins go from history to trax to person.
			sb.Append("select m.* from IncidentTraxMedicalHistory m ");
			sb.Append("inner join IncidentTrax i on m.IncidentTraxID = i.IncidentTraxID ");
			sb.Append("inner join TraxPerson p on i.TraxID = p.TraxID ");
			sb.Append("where ");
			sb.Append(param.Clause);

			// This replaces the table's select text for this fill only; the plain table select is
			// put back afterwards so later fills on the same instance use it.
			SelectCommandText = sb.ToString();

			try
			{
				Fill();
			}
			finally
			{
				SelectCommandText = _selectCommandText;
			}
		}
		
        /// <summary>
        /// Copies the given row to the given destination row.
        /// </summary>
        /// <param name="row">The row from which to copy the data.</param>
        /// <param name="copyRow">The row to which the data should be copied.</param>
        /// <remarks>
        /// The special needs description and code are filled in from the reference table
        /// when only a reference ID or code is present.
        /// </remarks>
        public override void Copy(DataRow row, DataRow copyRow)
        {
            // When the source row already has a special-needs description, it is copied as it is
            // and no reference lookup happens.
            if (!string.IsNullOrEmpty(row[TriageSpecialNeedsCol.Name] as string))
            {
                base.Copy(row, copyRow);
                return;
            }
            // refID becomes -1 when the column holds DBNull or a value that is not an int.
            int refID = row[TriageSpecialNeedsRefIDCol.Name] as int? ?? -1;
            string code = row[TriageSpecialNeedsCodeCol.Name] as string;
            // With neither a positive reference ID nor a code, there is nothing to look up, so a
            // plain copy is made.
            if (refID <= 0 && string.IsNullOrEmpty(code))
            {
                base.Copy(row, copyRow);
                return;
            }

            // A new reference table is filled on each call, using this table's transaction, with
            // every entry in the special-needs category.
            ReferenceTable table = new ReferenceTable()
                {
                    Transaction = Transaction
                };
            table.FillByCategory(Elledor.DataAccess.Common.Enum_ReferenceCategory.SpecialNeedsCodes);

            Reference reference = null;
            // The code is tried before the ID, so when both are present the code decides which
            // reference is used.
            if (!string.IsNullOrEmpty(code))
            {
                reference = table.SelectByCode(code);
            }
            if (reference == null && refID > 0)
            {
                reference = table.SelectByPk(refID);
            }
            if (reference != null)
            {
                // After the plain copy, the description and code are overwritten with the
                // reference's values; the copied RefID is left as it was.
                base.Copy(row, copyRow);
                copyRow[TriageSpecialNeedsCol.Name] = reference.Description;
                copyRow[TriageSpecialNeedsCodeCol.Name] = reference.Code;
            }
            else
            {
                // When no reference matches, the copy keeps the source's description but has its
                // RefID and code set to DBNull.
                base.Copy(row, copyRow);
                copyRow[TriageSpecialNeedsRefIDCol.Name] = DBNull.Value;
                copyRow[TriageSpecialNeedsCodeCol.Name] = DBNull.Value;
            }
        }
    }
}
