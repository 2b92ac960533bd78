using System;
using System.Data;
using System.Collections.Generic;
using Elledor.DataAccess.Common;

#pragma warning disable 1591

namespace Elledor.DataAccess.Model.Incident
{
	public partial class IncidentTraxHistoryTable : Table
	{
		private static readonly string _model;
		private static readonly string _tableName;
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;
		internal static readonly Column IncidentTraxHistoryIDCol; // Column: IncidentTraxHistoryID
		internal static readonly Column TypeCodeCol; // Column: TypeCode
		internal static readonly Column ActivityDateCol; // Column: ActivityDate
		internal static readonly Column IncidentTraxIDCol; // Column: IncidentTraxID
		internal static readonly Column FromIncidentAssignmentIDCol; // Column: FromIncidentAssignmentID
		internal static readonly Column ToIncidentAssignmentIDCol; // Column: ToIncidentAssignmentID
		internal static readonly Column IncidentDeviceIDCol; // Column: IncidentDeviceID
		internal static readonly Column LocationIDCol; // Column: LocationID
		internal static readonly Column AssignedLocationIDCol; // Column: AssignedLocationID
		internal static readonly Column IsMachineReadCol; // Column: IsMachineRead
		internal static readonly Column IsLeaderCol; // Column: IsLeader
		internal static readonly Column AssignmentRoleCol; // Column: AssignmentRole
		internal static readonly Column SeatPositionCol; // Column: SeatPosition
		internal static readonly Column RowIDCol; // Column: RowID
		internal static readonly Column RowCreatedCol; // Column: RowCreated
		internal static readonly Column RowVersionCol; // Column: RowVersion
		internal static readonly Column RowStatusCol; // Column: RowStatus
		internal static readonly IDictionary<string, Column> ColumnsDict;

		private static readonly string _selectCommandText;
		private static readonly string _insertCommandText;
		private static readonly string _updateCommandText;
		private static readonly string _deleteCommandText;

		static IncidentTraxHistoryTable()
		{
			_model = "Incident";
			_tableName = "IncidentTraxHistory";
			_identityColumn = IncidentTraxHistory.C_INCIDENTTRAXHISTORYID;
			_primaryKeyColumns = new string[] { IncidentTraxHistory.C_INCIDENTTRAXHISTORYID };
			IncidentTraxHistoryIDCol = new Column(IncidentTraxHistory.C_INCIDENTTRAXHISTORYID, "Int32", "@" + IncidentTraxHistory.C_INCIDENTTRAXHISTORYID, false, 0, false);
			TypeCodeCol = new Column(IncidentTraxHistory.C_TYPECODE, "String", "@" + IncidentTraxHistory.C_TYPECODE, false, 20, true);
			ActivityDateCol = new Column(IncidentTraxHistory.C_ACTIVITYDATE, "DateTime", "@" + IncidentTraxHistory.C_ACTIVITYDATE, false, 0, true);
			IncidentTraxIDCol = new Column(IncidentTraxHistory.C_INCIDENTTRAXID, "Int32", "@" + IncidentTraxHistory.C_INCIDENTTRAXID, true, 0, false);
			FromIncidentAssignmentIDCol = new Column(IncidentTraxHistory.C_FROMINCIDENTASSIGNMENTID, "Int32", "@" + IncidentTraxHistory.C_FROMINCIDENTASSIGNMENTID, true, 0, false);
			ToIncidentAssignmentIDCol = new Column(IncidentTraxHistory.C_TOINCIDENTASSIGNMENTID, "Int32", "@" + IncidentTraxHistory.C_TOINCIDENTASSIGNMENTID, true, 0, false);
			IncidentDeviceIDCol = new Column(IncidentTraxHistory.C_INCIDENTDEVICEID, "Int32", "@" + IncidentTraxHistory.C_INCIDENTDEVICEID, true, 0, false);
			LocationIDCol = new Column(IncidentTraxHistory.C_LOCATIONID, "Int32", "@" + IncidentTraxHistory.C_LOCATIONID, true, 0, false);
			AssignedLocationIDCol = new Column(IncidentTraxHistory.C_ASSIGNEDLOCATIONID, "Int32", "@" + IncidentTraxHistory.C_ASSIGNEDLOCATIONID, true, 0, false);
			IsMachineReadCol = new Column(IncidentTraxHistory.C_ISMACHINEREAD, "Boolean", "@" + IncidentTraxHistory.C_ISMACHINEREAD, false, 0, true);
			IsLeaderCol = new Column(IncidentTraxHistory.C_ISLEADER, "Boolean", "@" + IncidentTraxHistory.C_ISLEADER, true, 0, true);
			AssignmentRoleCol = new Column(IncidentTraxHistory.C_ASSIGNMENTROLE, "String", "@" + IncidentTraxHistory.C_ASSIGNMENTROLE, true, 20, true);
			SeatPositionCol = new Column(IncidentTraxHistory.C_SEATPOSITION, "String", "@" + IncidentTraxHistory.C_SEATPOSITION, true, 1, true);
			RowIDCol = new Column(IncidentTraxHistory.C_ROWID, "Guid", "@" + IncidentTraxHistory.C_ROWID, false, 0, true);
			RowCreatedCol = new Column(IncidentTraxHistory.C_ROWCREATED, "DateTime", "@" + IncidentTraxHistory.C_ROWCREATED, false, 0, true);
			RowVersionCol = new Column(IncidentTraxHistory.C_ROWVERSION, "DateTime", "@" + IncidentTraxHistory.C_ROWVERSION, false, 0, true);
			RowStatusCol = new Column(IncidentTraxHistory.C_ROWSTATUS, "String", "@" + IncidentTraxHistory.C_ROWSTATUS, false, 1, false);
			ColumnsDict = new Dictionary<string, Column>();

			_selectCommandText = "SELECT IncidentTraxHistoryID, TypeCode, ActivityDate, IncidentTraxID, FromIncidentAssignmentID, ToIncidentAssignmentID, IncidentDeviceID, LocationID, AssignedLocationID, IsMachineRead, IsLeader, AssignmentRole, SeatPosition, RowID, RowCreated, RowVersion, RowStatus FROM IncidentTraxHistory";
			_insertCommandText = "INSERT INTO IncidentTraxHistory(TypeCode, ActivityDate, IncidentTraxID, FromIncidentAssignmentID, ToIncidentAssignmentID, IncidentDeviceID, LocationID, AssignedLocationID, IsMachineRead, IsLeader, AssignmentRole, SeatPosition, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TypeCode, @ActivityDate, @IncidentTraxID, @FromIncidentAssignmentID, @ToIncidentAssignmentID, @IncidentDeviceID, @LocationID, @AssignedLocationID, @IsMachineRead, @IsLeader, @AssignmentRole, @SeatPosition, @RowID, @RowCreated, @RowVersion, @RowStatus)";
			_updateCommandText = "UPDATE IncidentTraxHistory SET TypeCode = @TypeCode, ActivityDate = @ActivityDate, IncidentTraxID = @IncidentTraxID, FromIncidentAssignmentID = @FromIncidentAssignmentID, ToIncidentAssignmentID = @ToIncidentAssignmentID, IncidentDeviceID = @IncidentDeviceID, LocationID = @LocationID, AssignedLocationID = @AssignedLocationID, IsMachineRead = @IsMachineRead, IsLeader = @IsLeader, AssignmentRole = @AssignmentRole, SeatPosition = @SeatPosition, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentTraxHistoryID = @IncidentTraxHistoryID";
			_deleteCommandText = "DELETE FROM IncidentTraxHistory WHERE IncidentTraxHistoryID = @IncidentTraxHistoryID";

			ColumnsDict[IncidentTraxHistory.C_INCIDENTTRAXHISTORYID] = IncidentTraxHistoryIDCol;
			ColumnsDict[IncidentTraxHistory.C_TYPECODE] = TypeCodeCol;
			ColumnsDict[IncidentTraxHistory.C_ACTIVITYDATE] = ActivityDateCol;
			ColumnsDict[IncidentTraxHistory.C_INCIDENTTRAXID] = IncidentTraxIDCol;
			ColumnsDict[IncidentTraxHistory.C_FROMINCIDENTASSIGNMENTID] = FromIncidentAssignmentIDCol;
			ColumnsDict[IncidentTraxHistory.C_TOINCIDENTASSIGNMENTID] = ToIncidentAssignmentIDCol;
			ColumnsDict[IncidentTraxHistory.C_INCIDENTDEVICEID] = IncidentDeviceIDCol;
			ColumnsDict[IncidentTraxHistory.C_LOCATIONID] = LocationIDCol;
			ColumnsDict[IncidentTraxHistory.C_ASSIGNEDLOCATIONID] = AssignedLocationIDCol;
			ColumnsDict[IncidentTraxHistory.C_ISMACHINEREAD] = IsMachineReadCol;
			ColumnsDict[IncidentTraxHistory.C_ISLEADER] = IsLeaderCol;
			ColumnsDict[IncidentTraxHistory.C_ASSIGNMENTROLE] = AssignmentRoleCol;
			ColumnsDict[IncidentTraxHistory.C_SEATPOSITION] = SeatPositionCol;
			ColumnsDict[IncidentTraxHistory.C_ROWID] = RowIDCol;
			ColumnsDict[IncidentTraxHistory.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[IncidentTraxHistory.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[IncidentTraxHistory.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>Default constructor</summary>
		/// <returns>Returns void</returns>
		public IncidentTraxHistoryTable()
			: base(_model, _tableName)
		{
			this.IdentityColumn = _identityColumn;
			this.PrimaryKeyColumns = _primaryKeyColumns;
			this.Columns = ColumnsDict;

			this.SelectCommandText = _selectCommandText;
			this.InsertCommandText = _insertCommandText;
			this.UpdateCommandText = _updateCommandText;
			this.DeleteCommandText = _deleteCommandText;
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_INCIDENTTRAXHISTORYID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_TYPECODE, typeof(String)));
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_ACTIVITYDATE, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_INCIDENTTRAXID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_FROMINCIDENTASSIGNMENTID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_TOINCIDENTASSIGNMENTID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_INCIDENTDEVICEID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_LOCATIONID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_ASSIGNEDLOCATIONID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_ISMACHINEREAD, typeof(Boolean)));
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_ISLEADER, typeof(Boolean)));
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_ASSIGNMENTROLE, typeof(String)));
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_SEATPOSITION, typeof(String)));
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_ROWID, typeof(Guid)));
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_ROWCREATED, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_ROWVERSION, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IncidentTraxHistory.C_ROWSTATUS, typeof(String)));
		}

		/// <summary>Returns new Row</summary>
		/// <returns>Row generic object</returns>
		/// <returns>Returns object</returns>
		public IncidentTraxHistory NewRow()
		{
			DataRow row = _table.NewRow();
			return new IncidentTraxHistory(this, row);
		}

		/// <summary>Adds and returns new Row</summary>
		/// <returns>Row generic object</returns>
		/// <returns>Returns object</returns>
		public IncidentTraxHistory AddNewRow()
		{
			IncidentTraxHistory row = this.NewRow();
			this.Add(row);
			return row;
		}

		/// <summary>Get IncidentTraxHistory at index</summary>
		/// <returns>Object</returns>
		public new IncidentTraxHistory this[int idx]
		{
			get
			{
				DataRow dr = this.DataTable.Rows[idx];
				IncidentTraxHistory row = new IncidentTraxHistory(this, dr);
				return row;
			}
		}

		public IncidentTraxHistory SelectByPk(int IncidentTraxHistoryID)
		{
			IncidentTraxHistory result = null;
			DataRow[] drs = this.DataTable.Select(String.Format("IncidentTraxHistoryID = '{0}'", IncidentTraxHistoryID));
			if (drs != null && drs.Length == 1) result = new IncidentTraxHistory(this, drs[0]);
			return result;
		}

		protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			// Always exclude identity column
			AddParameter(command, TypeCodeCol);
			AddParameter(command, ActivityDateCol);
			AddParameter(command, IncidentTraxIDCol);
			AddParameter(command, FromIncidentAssignmentIDCol);
			AddParameter(command, ToIncidentAssignmentIDCol);
			AddParameter(command, IncidentDeviceIDCol);
			AddParameter(command, LocationIDCol);
			AddParameter(command, AssignedLocationIDCol);
			AddParameter(command, IsMachineReadCol);
			AddParameter(command, IsLeaderCol);
			AddParameter(command, AssignmentRoleCol);
			AddParameter(command, SeatPositionCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, TypeCodeCol);
			AddParameter(command, ActivityDateCol);
			AddParameter(command, IncidentTraxIDCol);
			AddParameter(command, FromIncidentAssignmentIDCol);
			AddParameter(command, ToIncidentAssignmentIDCol);
			AddParameter(command, IncidentDeviceIDCol);
			AddParameter(command, LocationIDCol);
			AddParameter(command, AssignedLocationIDCol);
			AddParameter(command, IsMachineReadCol);
			AddParameter(command, IsLeaderCol);
			AddParameter(command, AssignmentRoleCol);
			AddParameter(command, SeatPositionCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, IncidentTraxHistoryIDCol);
		}

		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, IncidentTraxHistoryIDCol);
		}

		public IList<IncidentTraxHistory> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentTraxHistory>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }
			public override IncidentTraxHistory this[int index]
			{
				get { return new IncidentTraxHistory(this.Table, this.Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}

		/// <summary>
		/// Fill by primary key
		/// </summary>
		/// <returns>Returns void</returns>
		public void FillByPk(int IncidentTraxHistoryID)
		{
			Parameter param = new Parameter(IncidentTraxHistoryIDCol, IncidentTraxHistoryID);
			AddSelectParameter(param);
			this.SelectWhereText = " WHERE " + param.Clause;
			this.Fill();
		}

		/// <summary>Foreign Relations</summary>
		/// <returns>Relation[] object</returns>
		public override Relation[] ForeignRelations
		{
			get
			{
				return new Relation[]
				 {
					new Relation( "FR_IncidentTraxHistory.IncidentTraxID.IncidentTrax", new IncidentTraxTable(), "IncidentTrax", IncidentTrax.C_INCIDENTTRAXID, this.TableName, IncidentTraxHistory.C_INCIDENTTRAXID, "ToOne", "Foreign"), 
					new Relation( "FR_IncidentTraxHistory.FromIncidentAssignmentID.IncidentAssignment", new IncidentAssignmentTable(), "IncidentAssignment", IncidentAssignment.C_INCIDENTASSIGNMENTID, this.TableName, IncidentTraxHistory.C_FROMINCIDENTASSIGNMENTID, "ToOne", "Foreign"), 
					new Relation( "FR_IncidentTraxHistory.ToIncidentAssignmentID.IncidentAssignment", new IncidentAssignmentTable(), "IncidentAssignment", IncidentAssignment.C_INCIDENTASSIGNMENTID, this.TableName, IncidentTraxHistory.C_TOINCIDENTASSIGNMENTID, "ToOne", "Foreign"), 
					new Relation( "FR_IncidentTraxHistory.IncidentDeviceID.IncidentDevice", new IncidentDeviceTable(), "IncidentDevice", IncidentDevice.C_INCIDENTDEVICEID, this.TableName, IncidentTraxHistory.C_INCIDENTDEVICEID, "ToOne", "Foreign"), 
					new Relation( "FR_IncidentTraxHistory.LocationID.Location", new LocationTable(), "Location", Location.C_LOCATIONID, this.TableName, IncidentTraxHistory.C_LOCATIONID, "ToOne", "Foreign"), 
					new Relation( "FR_IncidentTraxHistory.AssignedLocationID.Location", new LocationTable(), "Location", Location.C_LOCATIONID, this.TableName, IncidentTraxHistory.C_ASSIGNEDLOCATIONID, "ToOne", "Foreign")
				 };
			}
		}

		/// <summary>Parent Relation</summary>
		/// <returns>Relation object</returns>
		public override Relation ParentRelation
		{
			get
			{
				return null; 
			}
		}

		/// <summary>Child Relations</summary>
		/// <returns>Relation[] object</returns>
		public override Relation[] ChildRelations
		{
			get
			{
				return new Relation[]
				 {
				 }; 
			}
		}

		/// <summary>Fill by lk</summary>
		/// <param name="RowID"></param>
		/// <returns>Returns void</returns>
		public void FillByLk(Guid RowID)
		{
			ClearSelectParameters();
			Parameter param = new Parameter(RowIDCol, RowID);

			// Add Select Parameter
			AddSelectParameter(param);

			SelectWhereText = " WHERE " + param.Clause;

			// Fill
			Fill();
		}

		/// <summary>Fill by lk</summary>
		/// <param name="inRow"></param>
		/// <returns>Returns void</returns>
		public override void FillByLk(DataRow inRow)
		{
			if (inRow[IncidentTraxHistory.C_ROWID] == Convert.DBNull) return;
			FillByLk((Guid)inRow[IncidentTraxHistory.C_ROWID]);
		}

		/// <summary>Select by lk</summary>
		/// <param name="inRow"></param>
		/// <returns>Returns DataRow</returns>
		public override DataRow SelectByLk( DataRow inRow)
		{
			DataRow result = null;
			DataRow[] drs = this.DataTable.Select(String.Format("RowID = '{0}'", inRow[IncidentTraxHistory.C_ROWID]));
			if (drs != null && drs.Length == 1) result = drs[0];
			return result;
		}

		public enum ColumnIndex
		{
			IncidentTraxHistoryID,
			TypeCode,
			ActivityDate,
			IncidentTraxID,
			FromIncidentAssignmentID,
			ToIncidentAssignmentID,
			IncidentDeviceID,
			LocationID,
			AssignedLocationID,
			IsMachineRead,
			IsLeader,
			AssignmentRole,
			SeatPosition,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}


	}
}
