using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Typed table over the IncidentDevice database table; each IncidentDevice row object wraps one
	/// DataRow held in this table's DataTable.
	/// </summary>
	public class IncidentDeviceTable : Elledor.DataAccess.Common.Table {
		#region Meta Data
		static string _model;
		static string _tableName;
		static string _identityColumn;
		static string[] _primaryKeyColumns;
		internal static Elledor.DataAccess.Common.Column IncidentDeviceIDCol;
		internal static Elledor.DataAccess.Common.Column DeviceUIDCol;
		internal static Elledor.DataAccess.Common.Column DeviceNameCol;
		internal static Elledor.DataAccess.Common.Column IncidentIDCol;
		internal static Elledor.DataAccess.Common.Column RowIDCol;
		internal static Elledor.DataAccess.Common.Column RowCreatedCol;
		internal static Elledor.DataAccess.Common.Column RowVersionCol;
		internal static Elledor.DataAccess.Common.Column RowStatusCol;
		internal static IDictionary<string, Elledor.DataAccess.Common.Column> ColumnsDict;
		static string _selectCommandText;
		static string _insertCommandText;
		static string _updateCommandText;
		static string _deleteCommandText;
		#endregion

		/// <summary>
		/// Finds rows matching incident, device UID and device name together, replacing whatever
		/// the table held before.
		/// </summary>
		public void FillByIncidentDevice(int incidentID, string deviceUID, string networkName)
		{
			this.Clear();

			//Create parameters
			var ipIncidentID = new Elledor.DataAccess.Common.Parameter(IncidentIDCol, incidentID);
			var ipDeviceUID = new Elledor.DataAccess.Common.Parameter(DeviceUIDCol, deviceUID);
			var ipDeviceName = new Elledor.DataAccess.Common.Parameter(DeviceNameCol, networkName);

			//Add parameters to SELECT command
			AddSelectParameter(ipIncidentID);
			AddSelectParameter(ipDeviceUID);
			AddSelectParameter(ipDeviceName);

			//Create SELECT WHERE Clause
			StringBuilder sb = new StringBuilder(" where ");
			// All three conditions are joined with and, so a row must match every value to be
			// loaded.
			sb.Append(ipIncidentID.Clause).Append(" and ").Append(ipDeviceUID.Clause).Append(" and ").Append(ipDeviceName.Clause);
			this.SelectWhereText = sb.ToString();

			//Fill row
			this.Fill();
		}

		/// <summary>
		/// One key goes through the single-key overload; several keys are matched with an IN list
		/// built from the array.
		/// </summary>
		public new void FillByPk(params int[] keys)
		{
			// An empty array falls to the IN branch, so what is selected then depends on how
			// ArrayToSQLInString handles no values.
			if (keys.Length == 1)
			{
				this.FillByPk(keys[0]);
			}
			else
			{
				SelectWhereText = string.Format(" WHERE {0} {1}", IncidentDeviceIDCol.Name, Elledor.DataAccess.Common.DataUtility.ArrayToSQLInString(keys));
				this.Fill();
			}
		}

		/// <summary>
		/// Gets a list of unique incidentIDs for the devices in the table.
		/// </summary>
		/// <returns>The incidentIDs.</returns>
		public int[] GetIncidentIDs()
		{
			// The dictionary only serves as a set of seen IDs; the order of the returned array is
			// not guaranteed to follow row order.
			var temp = new Dictionary<int, int>();

			for(int i = 0; i < this.Rows.Count; i++)
			{
				int incidentID = this[i].IncidentID;
				if (!temp.ContainsKey(incidentID)) temp[incidentID] = incidentID;
			}

			int[] retVal = new int[temp.Count];
			temp.Values.CopyTo(retVal, 0);
			return retVal;
		}

		/// <summary>
		/// Creates a new incident device for a given incident. If an incident device for the incident and device combination
		/// already exists, that device is returned.
		/// </summary>
		/// <param name="incidentID">The incidentID.</param>
		/// <param name="deviceUID">The incident device DeviceUID.</param>
		/// <param name="deviceName">The incident device name.</param>
		/// <returns>The incident device.</returns>
		public IncidentDevice AddNewIncidentDevice(int incidentID, string deviceUID, string deviceName)
		{
			// Clearing first makes the Rows.Count check below reflect only the lookup for this
			// incident and device.
			this.DataTable.Clear();

			//Define incident device to be returned.
			IncidentDevice returnRow;

			//Create parameters
			var ipIncidentID = new Elledor.DataAccess.Common.Parameter(IncidentIDCol, incidentID);
			var ipDeviceUID = new Elledor.DataAccess.Common.Parameter(DeviceUIDCol, deviceUID);
			var ipDeviceName = new Elledor.DataAccess.Common.Parameter(DeviceNameCol, deviceName);

			//Add parameters to SELECT command
			AddSelectParameter(ipIncidentID);
			AddSelectParameter(ipDeviceUID);
			AddSelectParameter(ipDeviceName);

			//Create SELECT WHERE Clause
			StringBuilder sb = new StringBuilder(" WHERE ");
			sb.Append(ipIncidentID.Clause).Append(" AND ").Append(ipDeviceUID.Clause).Append(" AND ").Append(ipDeviceName.Clause);
			SelectWhereText = sb.ToString();

			// An existing row is reused so a second call for the same incident, UID and name
			// returns that row instead of inserting a duplicate.
			this.Fill();

			//If no incident device exists add a new one to table.
			if (this.DataTable.Rows.Count == 0)
			{
				// Only the three key fields are set here; RowID, RowCreated, RowVersion and
				// RowStatus are left to the row defaults and the base Update.
				returnRow = this.NewRow();
				returnRow.IncidentID = incidentID;
				returnRow.DeviceUID = deviceUID;
				returnRow.DeviceName = deviceName;
				this.Add(returnRow);
				// Update writes the new row to the database at once, so this method has a side
				// effect even though its name says Add.
				this.Update();
			}
			else
			{
				// When several rows match, the first one filled is returned and the rest are
				// ignored.
				returnRow = new IncidentDevice(this, this.DataTable.Rows[0]);
			}

			return returnRow;
		}

		/// <summary>
		/// Creates a new incident device for a given incident, using the values for RowCreated, RowVersion, and RowID
		/// that are passed in.
		/// </summary>
		/// <param name="incidentID">The incidentID.</param>
		/// <param name="deviceUID">The DeviceUID.</param>
		/// <param name="deviceName">The device name.</param>
		/// <param name="timestamp">The timestamp created and version.</param>
		/// <param name="id">The Row ID.</param>
		/// <returns>The incidentDevice that was created.</returns>
		public IncidentDevice AddNewIncidentDevice(int incidentID, string deviceUID, string deviceName, DateTime timestamp, Guid id)
		{
			// Unlike the other overload, no lookup is done first, so calling this twice for the
			// same device inserts two rows.
			this.DataTable.Clear();

			IncidentDevice returnRow = this.NewRow();
			returnRow.IncidentID = incidentID;
			returnRow.DeviceUID = deviceUID;
			returnRow.DeviceName = deviceName;
			// The same timestamp is used for both RowCreated and RowVersion, so the new row looks
			// never modified.
			returnRow.RowCreated = timestamp;
			returnRow.RowID = id;
			returnRow.RowVersion = timestamp;
			this.Add(returnRow);
			this.Update();

			return returnRow;
		}


		/// <summary>
		/// Fills the table with unique records where the incidentID and deviceUid match.
		/// </summary>
		/// <param name="incidentID">The incidentID.</param>
		/// <param name="deviceUID">The DeviceUID.</param>
		public void FillByUniqueID(int incidentID, string deviceUID)
		{
			// Only the select parameters are cleared, not the rows, so results add to rows already
			// in the table unless the caller clears it.
			ClearSelectParameters();

			//Create parameters
			var ipIncidentID = new Elledor.DataAccess.Common.Parameter(IncidentIDCol, incidentID);
			var ipDeviceUID = new Elledor.DataAccess.Common.Parameter(DeviceUIDCol, deviceUID);

			//Add parameters to select
			AddSelectParameter(ipIncidentID);
			AddSelectParameter(ipDeviceUID);

			//Add where condition
			SelectWhereText = string.Format(" WHERE {0} AND {1}", ipIncidentID.Clause, ipDeviceUID.Clause);

			//Fills table with incident devices.
			Fill();
		}

		/// <summary>
		/// Gets all incidentdevices for the specified incident.
		/// </summary>
		/// <param name="incidentID">The incidentID.</param>
		public IncidentDevice FillByIncidentID(int incidentID)
		{
			return FillByIncidentID(incidentID, true);
		}

		/// <summary>
		/// Fills the incident device rows for an incident, newest first, and returns the first row that was added.
		/// </summary>
		/// <param name="incidentID">The incident ID.</param>
		/// <param name="clearTable">Whether the table is cleared before filling.</param>
		/// <returns>The first incident device that was added, or null.</returns>
		public IncidentDevice FillByIncidentID(int incidentID, bool clearTable)
		{
			// With clearTable false the earlier rows stay, and the rows added by this fill start
			// at index count.
			this.Clear(clearTable);

			Parameter ip = new Parameter(IncidentIDCol, incidentID);

			AddSelectParameter(ip);

			// Newest RowVersion first, so the first row added is the most recent device for the
			// incident.
			SelectWhereText = new StringBuilder(" where ",64).AppendClause(ip).Append(" order by ").Append(RowVersionCol.Name).Append(" desc").ToString();

			// Row count is taken before Fill so the first new row can be found; e.g. 3 rows before
			// and 5 after returns this[3].
			int count = this.DataTable.Rows.Count;

			this.Fill();

			if (this.DataTable.Rows.Count > count)
				return this[count];
			else
				return null;
		}

		/// <summary>
		/// Selects an incident device for each of the incidentIDs.
		/// </summary>
		/// <param name="incidentIDs">The incidents.</param>
		public void FillByIncidentID(int[] incidentIDs)
		{
			this.Clear();

			// An empty clause means there were no IDs to match, and then the table is left empty
			// rather than filled with every row.
			var clause = DataUtility.ArrayToSQLInString(IncidentIDCol.Name, incidentIDs);

			if (!string.IsNullOrEmpty(clause))
			{
				this.SelectWhereText = string.Format(" where {0} order by {1} desc", clause, RowVersionCol.Name);

				this.Fill();
			}
		}

		public IncidentDevice[] SelectByDeviceUid(string deviceUid)
		{
			// Filters only rows already in memory, without querying the database; single quotes
			// are doubled so the value stays a literal in the DataTable filter expression.
			string filter = string.Format("{0} = '{1}'", DeviceUIDCol.Name, deviceUid.Replace("'", "''"));
			string order = RowVersionCol.Name + " desc";

			DataRow[] rows = DataTable.Select(filter, order);

			IncidentDevice[] devices = new IncidentDevice[rows.Length];

			for(int i = 0; i < devices.Length; i++)
				devices[i] = new IncidentDevice(this, rows[i]);

			return devices;
		}

		/// <summary>
		/// Gets the device UID of the incident's most recent device.
		/// </summary>
		/// <param name="incidentID">The incidentID.</param>
		/// <returns>The deviceUID.</returns>
		public string GetDeviceUIDForIncident(int incidentID)
		{
			// Rows are ordered by RowVersion descending, so row 0 is the device with the latest
			// version.
			FillByIncidentID(incidentID);

			if (DataTable.Rows.Count != 0)
			{
				IncidentDevice returnValue = new IncidentDevice(this, DataTable.Rows[0]);
				return returnValue.DeviceUID;
			}
			// Null, not an empty string, means the incident has no device rows.
			return null;
		}

		/// <summary>
		/// Gets an incident device for the specified incidentID and deviceUID.
		/// </summary>
		/// <param name="incidentID">The incidentID.</param>
		/// <param name="deviceUID">The deviceUID.</param>
		/// <returns>The incident device.</returns>
		public IncidentDevice GetIncidentDevice(int incidentID, string deviceUID)
		{
			// Clearing here matters because FillByUniqueID does not clear rows itself.
			DataTable.Clear();
			IncidentDevice returnRow = null;
			FillByUniqueID(incidentID, deviceUID);
			if (DataTable.Rows.Count != 0) returnRow = new IncidentDevice(this, DataTable.Rows[0]);
			return returnRow;
		}

		/// <summary>
		/// Gets an incident device for the specified incidentID and deviceUID.
		/// </summary>
		/// <param name="incidentID">The incidentID.</param>
		/// <param name="deviceUID">The deviceUID.</param>
		/// <param name="tc">The table cache.</param>
		/// <returns>The incident device.</returns>
		public static IncidentDevice GetIncidentDeviceRow(int incidentID, string deviceUID, TableCache tc)
		{
			// The table comes from the cache and is reused, so rows loaded before may still be
			// there when index 0 is read.
			if (tc == null)
				throw new ArgumentNullException("tc");

			IncidentDeviceTable table = tc.GetTable<IncidentDeviceTable>(true);

			table.FillByUniqueID(incidentID, deviceUID);

			return (table.Rows.Count > 0 ? table[0] : null);
		}

		/// <summary>
		/// Gets an incident device for the specified rowID and deviceUID.
		/// </summary>
		/// <param name="incidentRowID">The incident's row id.</param>
		/// <param name="deviceUID">The deviceUID.</param>
		/// <returns>The incident device.</returns>
		public IncidentDevice GetIncidentDevice(string deviceUID, Guid incidentRowID)
		{
			// get the incident
			var incidentTable = new IncidentTable() {Transaction = Transaction};
			// The incident table shares this table's transaction so the lookup sees uncommitted
			// changes made in it.
			Incident incident = incidentTable.GetIncident(incidentRowID);

			DataTable.Clear();
			if (incident != null)
				FillByUniqueID(incident.IncidentID, deviceUID);
			// Null is returned both when no row and when more than one row matches.
			return (DataTable.Rows.Count == 1) ? this[0] : null;
		}

		/// <summary>
		/// Fills the table with records where the device name and deviceUid match.
		/// </summary>
		/// <param name="deviceUID">The DeviceUID.</param>
		/// <param name="deviceName">The device name.</param>
		public void FillByNames(string deviceUID, string deviceName)
		{
			// Matches on device name and UID across all incidents.
			this.Clear();

			//Create parameters
			var ipDeviceName = new Elledor.DataAccess.Common.Parameter(DeviceNameCol, deviceName);
			var ipDeviceUID = new Elledor.DataAccess.Common.Parameter(DeviceUIDCol, deviceUID);

			//Add parameters to select
			AddSelectParameter(ipDeviceName);
			AddSelectParameter(ipDeviceUID);

			//Add where condition
			SelectWhereText = string.Format(" WHERE {0} AND {1}", ipDeviceName.Clause, ipDeviceUID.Clause);

			//Fills table with incident devices.
			Fill();
		}

		public void FillByDeviceName(string deviceName)
		{
			this.Clear();

			Parameter ip = new Parameter(DeviceNameCol, deviceName);
			AddSelectParameter(ip);

			SelectWhereText = string.Format(" WHERE {0}", ip.Clause);
			Fill();
		}

		#region Constructors
		// static initializer - requires .Net Framework 1.1, use explicit static declaration if using .Net Framework 1.0
		static IncidentDeviceTable()
		{
			_model = "Incident"; _tableName = "IncidentDevice"; _identityColumn =  Elledor.DataAccess.Model.Incident.IncidentDevice.C_INCIDENTDEVICEID; _primaryKeyColumns = new string[]{ Elledor.DataAccess.Model.Incident.IncidentDevice.C_INCIDENTDEVICEID};
			IncidentDeviceIDCol = new Elledor.DataAccess.Common.Column("IncidentDeviceID", "Int32", "@" + Elledor.DataAccess.Model.Incident.IncidentDevice.C_INCIDENTDEVICEID, false, 0, false);
			DeviceUIDCol = new Elledor.DataAccess.Common.Column("DeviceUID", "String", "@" + Elledor.DataAccess.Model.Incident.IncidentDevice.C_DEVICEUID, false, 100, true);
			DeviceNameCol = new Elledor.DataAccess.Common.Column("DeviceName", "String", "@" + Elledor.DataAccess.Model.Incident.IncidentDevice.C_DEVICENAME, false, 64, true);
			IncidentIDCol = new Elledor.DataAccess.Common.Column("IncidentID", "Int32", "@" + Elledor.DataAccess.Model.Incident.IncidentDevice.C_INCIDENTID, true, 0, false);
			RowIDCol = new Elledor.DataAccess.Common.Column("RowID", "Guid", "@" + Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWID, false, 0, true);
			RowCreatedCol = new Elledor.DataAccess.Common.Column("RowCreated", "DateTime", "@" + Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWCREATED, false, 0, true);
			RowVersionCol = new Elledor.DataAccess.Common.Column("RowVersion", "DateTime", "@" + Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWVERSION, false, 0, true);
			RowStatusCol = new Elledor.DataAccess.Common.Column("RowStatus", "String", "@" + Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWSTATUS, false, 1, false);
			ColumnsDict = new System.Collections.Generic.Dictionary<string,Elledor.DataAccess.Common.Column>();
			_selectCommandText = @"SELECT IncidentDeviceID, DeviceUID, DeviceName, IncidentID, RowID, RowCreated, RowVersion, RowStatus FROM IncidentDevice";
			_insertCommandText = @"INSERT INTO IncidentDevice(DeviceUID, DeviceName, IncidentID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@DeviceUID, @DeviceName, @IncidentID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
			_updateCommandText = @"UPDATE IncidentDevice SET DeviceUID = @DeviceUID, DeviceName = @DeviceName, IncidentID = @IncidentID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentDeviceID = @IncidentDeviceID";
			_deleteCommandText = @"DELETE FROM IncidentDevice WHERE IncidentDeviceID = @IncidentDeviceID";
			ColumnsDict[Elledor.DataAccess.Model.Incident.IncidentDevice.C_INCIDENTDEVICEID] = IncidentDeviceIDCol;
			ColumnsDict[Elledor.DataAccess.Model.Incident.IncidentDevice.C_DEVICEUID] = DeviceUIDCol;
			ColumnsDict[Elledor.DataAccess.Model.Incident.IncidentDevice.C_DEVICENAME] = DeviceNameCol;
			ColumnsDict[Elledor.DataAccess.Model.Incident.IncidentDevice.C_INCIDENTID] = IncidentIDCol;
			ColumnsDict[Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWID] = RowIDCol;
			ColumnsDict[Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Select a column by name.
		/// </summary>
		/// <param name="name">The name of the column to get.</param>
		/// <returns>The column.</returns>
		static public Elledor.DataAccess.Common.Column GetColumn(string name)
		{
			// Returns null for an unknown column name instead of throwing.
			Elledor.DataAccess.Common.Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		public IncidentDeviceTable()
		: base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;

			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			// DataColumns are added in the order of ColumnIndex; changing this order breaks
			// index-based access.
			_table.Columns.Add(new System.Data.DataColumn(Elledor.DataAccess.Model.Incident.IncidentDevice.C_INCIDENTDEVICEID, typeof(Int32)));
			_table.Columns.Add(new System.Data.DataColumn(Elledor.DataAccess.Model.Incident.IncidentDevice.C_DEVICEUID, typeof(String)));
			_table.Columns.Add(new System.Data.DataColumn(Elledor.DataAccess.Model.Incident.IncidentDevice.C_DEVICENAME, typeof(String)));
			_table.Columns.Add(new System.Data.DataColumn(Elledor.DataAccess.Model.Incident.IncidentDevice.C_INCIDENTID, typeof(Int32)));
			_table.Columns.Add(new System.Data.DataColumn(Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWID, typeof(Guid)));
			// Both timestamp columns use UTC mode, so values set here are stored and compared as
			// UTC.
			_table.Columns.Add(new System.Data.DataColumn(Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWCREATED, typeof(DateTime)){DateTimeMode=DataSetDateTime.Utc});
			_table.Columns.Add(new System.Data.DataColumn(Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWVERSION, typeof(DateTime)){DateTimeMode=DataSetDateTime.Utc});
			_table.Columns.Add(new System.Data.DataColumn(Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWSTATUS, typeof(String)));
		}
		#endregion

		#region Row Methods

		/// <summary>
		/// The row is created but not attached; Add must be called for it to be part of the table.
		/// </summary>
		public IncidentDevice NewRow()
		{
			System.Data.DataRow newRow = _table.NewRow();
			return new IncidentDevice(this, newRow);
		}

		/// <summary>
		/// The new IncidentDevice will be added to the underlying table, but not the underlying database.
		/// </summary>
		/// <returns></returns>
		public IncidentDevice AddNewRow()
		{
			IncidentDevice newRow = NewRow();
			this.Add(newRow);
			return newRow;
		}

		public IncidentDevice this[int idx]
		{
			// A new wrapper is made on each access, so two reads of the same index are different
			// objects over one DataRow.
			get { System.Data.DataRow dr = this.DataTable.Rows[idx];
				IncidentDevice row = new IncidentDevice(this, dr);
				return row;
			}
		}

		public IncidentDevice SelectByPk(int IncidentDeviceID)
		{
			IncidentDevice retVal = null;
			System.Data.DataRow[] foundRows;
			// Searches only rows already loaded; returns null unless exactly one row matches.
			foundRows = DataTable.Select(string.Format("IncidentDeviceID = '{0}'",IncidentDeviceID));
			if (foundRows != null && foundRows.Length == 1) retVal = new IncidentDevice(this, foundRows[0]);
			return retVal;
		}

		/// <summary>
		/// Parameters follow the column order of the INSERT text; the identity column is left out
		/// because the database assigns it.
		/// </summary>
		protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, DeviceUIDCol);
			AddParameter(command, DeviceNameCol);
			AddParameter(command, IncidentIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// IncidentDeviceID comes last, for the WHERE part of the UPDATE.
		/// </summary>
		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, DeviceUIDCol);
			AddParameter(command, DeviceNameCol);
			AddParameter(command, IncidentIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, IncidentDeviceIDCol);
		}

		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, IncidentDeviceIDCol);
		}

		public enum ColumnIndex{IncidentDeviceID=0, DeviceUID=1, DeviceName=2, IncidentID=3, RowID=4, RowCreated=5, RowVersion=6, RowStatus=7};
		#endregion

		/// <summary>
		/// Returns a fresh read-only view on each call; setting an item through it is not
		/// supported.
		/// </summary>
		public IList<IncidentDevice> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentDevice>
		{
			public TypedReadOnlyTableWrapper(Table table)
				: base(table)
			{
			}

			public override IncidentDevice this[int index]
			{
				get
				{
					return new IncidentDevice(Table, Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}

		#region FillBy Methods
		public void FillByPk(int IncidentDeviceID)
		{
			var ipIncidentDeviceID = new Elledor.DataAccess.Common.Parameter(IncidentDeviceIDCol, IncidentDeviceID);

			AddSelectParameter(ipIncidentDeviceID);

			SelectWhereText = @" WHERE " + ipIncidentDeviceID.Clause;

			Fill();
		}
		#endregion

		#region Relations
		public override Relation[] ForeignRelations
		{
			get
			{
				Elledor.DataAccess.Common.Relation fr_IncidentDevice_IncidentID_Incident = new Elledor.DataAccess.Common.Relation("FR_IncidentDevice.IncidentID.Incident", new IncidentTable(), "Incident", Elledor.DataAccess.Model.Incident.Incident.C_INCIDENTID, TableName, Elledor.DataAccess.Model.Incident.IncidentDevice.C_INCIDENTID, "ToOne", "Foreign");
				return new Relation[]{fr_IncidentDevice_IncidentID_Incident};
			}
		}

		public override Relation ParentRelation
		{
			get
			{
				return null;
			}
		}

		public override Relation[] ChildRelations
		{
			get
			{
				return new Relation[]{};
			}
		}

		#endregion
		/// <summary>
		/// Finds a row by RowID, the lookup key; existing rows are not cleared.
		/// </summary>
		public void FillByLk(Guid RowID)
		{
			this.ClearSelectParameters();

			var ipRowID = new Elledor.DataAccess.Common.Parameter(RowIDCol, RowID);

			AddSelectParameter(ipRowID);

			SelectWhereText = @" WHERE " + ipRowID.Clause;

			Fill();
		}

		public override void FillByLk(DataRow inRow)
		{
			// A row with no RowID yields no lookup and leaves the table as it is.
			if (inRow[Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWID] == Convert.DBNull) return;
			FillByLk((Guid)inRow[Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWID]);
		}

		public override DataRow SelectByLk(DataRow inRow)
		{
			System.Data.DataRow retVal = null;
			System.Data.DataRow[] foundRows;
			// Matches only rows already in memory; returns null unless exactly one row has that
			// RowID.
			foundRows = DataTable.Select(string.Format("RowID = '{0}'",inRow[Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWID]));
			if (foundRows != null && foundRows.Length == 1) retVal = foundRows[0];
			return retVal;
		}

	}

}
