/*
 * Maps the InterfaceService table, which holds per-partner service settings such as service name,
 * region, URI, credentials, method names and an enabled flag, to an in-memory DataTable and
 * parameterized SQL. Static Column descriptors and a name-keyed dictionary are built once and
 * handed, with fixed command texts, to the Table base class by each instance, which also adds
 * matching DataColumns. FillByServiceNameAndPartner resets the select parameters, sets a
 * two-condition WHERE suffix and calls Fill. LoadByServiceNameAndPartner builds on it to return a
 * single typed row or null. The insert, update and delete overrides add parameters in the order
 * the SQL texts name them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Integration
{
	public class InterfaceServiceTable : Table
	{
		private static readonly string _model;
		private static readonly string _tableName;
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;
		internal static readonly Column InterfaceServiceIDCol;
		internal static readonly Column ServiceNameCol;
		internal static readonly Column RegionCol;
		internal static readonly Column URICol;
		internal static readonly Column UserNameCol;
		internal static readonly Column PasswordCol;
		internal static readonly Column MethodNameCol;
		internal static readonly Column TransferMethodCol;
		internal static readonly Column IsEnabledCol;
		internal static readonly Column PartnerInterfaceIDCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;
		internal static readonly IDictionary<string, Column> ColumnsDict;
		/// <summary>
		/// The column lists in these texts must match the Column fields, the DataColumns and the
		/// Add*Parameters overrides. INSERT omits InterfaceServiceID as the identity column, and
		/// UPDATE and DELETE locate the row only by that key.
		/// </summary>
		private static readonly string _selectCommandText = "SELECT InterfaceServiceID, ServiceName, Region, URI, UserName, Password, MethodName, TransferMethod, IsEnabled, PartnerInterfaceID, RowID, RowCreated, RowVersion, RowStatus FROM InterfaceService";
		private static readonly string _insertCommandText = "INSERT INTO InterfaceService(ServiceName, Region, URI, UserName, Password, MethodName, TransferMethod, IsEnabled, PartnerInterfaceID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@ServiceName, @Region, @URI, @UserName, @Password, @MethodName, @TransferMethod, @IsEnabled, @PartnerInterfaceID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText = "UPDATE InterfaceService SET ServiceName = @ServiceName, Region = @Region, URI = @URI, UserName = @UserName, Password = @Password, MethodName = @MethodName, TransferMethod = @TransferMethod, IsEnabled = @IsEnabled, PartnerInterfaceID = @PartnerInterfaceID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE InterfaceServiceID = @InterfaceServiceID";
		private static readonly string _deleteCommandText = "DELETE FROM InterfaceService WHERE InterfaceServiceID = @InterfaceServiceID";

		/// <summary>
		/// Calls ClearSelectParameters first so that only the two parameters registered here take
		/// part in this Fill. The suffix is " WHERE " followed by the ServiceName clause, " AND ",
		/// and the PartnerInterfaceID clause.
		/// </summary>
		public void FillByServiceNameAndPartner(string serviceName, int partnerInterfaceID)
		{
			ClearSelectParameters();

			var serviceNameParam = new Parameter(ServiceNameCol, serviceName);
			var partnerInterfaceIDParam = new Parameter(PartnerInterfaceIDCol, partnerInterfaceID);

			AddSelectParameter(serviceNameParam);
			AddSelectParameter(partnerInterfaceIDParam);

			SelectWhereText = " WHERE " + serviceNameParam.Clause + " AND " + partnerInterfaceIDParam.Clause;
			Fill();
		}

		/// <summary>
		/// Returns a row only when the fill loads exactly one. No match, or two or more matches
		/// such as the same service name stored twice for one partner, leaves the result null, and
		/// Rows[0] wraps the single loaded DataRow.
		/// </summary>
		public InterfaceService LoadByServiceNameAndPartner(string serviceName, int partnerInterfaceID)
		{
			InterfaceService interfaceService = null;
			FillByServiceNameAndPartner(serviceName, partnerInterfaceID);
			if (DataTable.Rows.Count == 1)
			{
				interfaceService = Rows[0];
			}

			return interfaceService;
		}

		/// <summary>
		/// Runs once, before the type is first used. Each descriptor is named by an
		/// InterfaceService constant with an "@"-prefixed parameter name that matches the command
		/// placeholders, and all fourteen are indexed by column name in ColumnsDict.
		/// </summary>
		static InterfaceServiceTable()
		{
			_model = "Integration";
			_tableName = "InterfaceService";
			_identityColumn = InterfaceService.C_INTERFACESERVICEID;
			_primaryKeyColumns = new string[] { InterfaceService.C_INTERFACESERVICEID };
			InterfaceServiceIDCol = new Column(InterfaceService.C_INTERFACESERVICEID, "Int32", "@" + InterfaceService.C_INTERFACESERVICEID, false, 0, false);
			ServiceNameCol = new Column(InterfaceService.C_SERVICENAME, "String", "@" + InterfaceService.C_SERVICENAME, false, 50, false);
			RegionCol = new Column(InterfaceService.C_REGION, "String", "@" + InterfaceService.C_REGION, true, 100, false);
			URICol = new Column(InterfaceService.C_URI, "String", "@" + InterfaceService.C_URI, true, 100, false);
			UserNameCol = new Column(InterfaceService.C_USERNAME, "String", "@" + InterfaceService.C_USERNAME, true, 50, false);
			PasswordCol = new Column(InterfaceService.C_PASSWORD, "String", "@" + InterfaceService.C_PASSWORD, true, 50, false);
			MethodNameCol = new Column(InterfaceService.C_METHODNAME, "String", "@" + InterfaceService.C_METHODNAME, true, 50, false);
			TransferMethodCol = new Column(InterfaceService.C_TRANSFERMETHOD, "String", "@" + InterfaceService.C_TRANSFERMETHOD, true, 100, false);
			IsEnabledCol = new Column(InterfaceService.C_ISENABLED, "Boolean", "@" + InterfaceService.C_ISENABLED, false, 0, false);
			PartnerInterfaceIDCol = new Column(InterfaceService.C_PARTNERINTERFACEID, "Int32", "@" + InterfaceService.C_PARTNERINTERFACEID, false, 0, false);
			RowIDCol = new Column(InterfaceService.C_ROWID, "Guid", "@" + InterfaceService.C_ROWID, true, 0, false);
			RowCreatedCol = new Column(InterfaceService.C_ROWCREATED, "DateTime", "@" + InterfaceService.C_ROWCREATED, true, 0, false);
			RowVersionCol = new Column(InterfaceService.C_ROWVERSION, "DateTime", "@" + InterfaceService.C_ROWVERSION, true, 0, false);
			RowStatusCol = new Column(InterfaceService.C_ROWSTATUS, "String", "@" + InterfaceService.C_ROWSTATUS, false, 1, false);
			ColumnsDict = new Dictionary<string, Column>();

			ColumnsDict[InterfaceService.C_INTERFACESERVICEID] = InterfaceServiceIDCol;
			ColumnsDict[InterfaceService.C_SERVICENAME] = ServiceNameCol;
			ColumnsDict[InterfaceService.C_REGION] = RegionCol;
			ColumnsDict[InterfaceService.C_URI] = URICol;
			ColumnsDict[InterfaceService.C_USERNAME] = UserNameCol;
			ColumnsDict[InterfaceService.C_PASSWORD] = PasswordCol;
			ColumnsDict[InterfaceService.C_METHODNAME] = MethodNameCol;
			ColumnsDict[InterfaceService.C_TRANSFERMETHOD] = TransferMethodCol;
			ColumnsDict[InterfaceService.C_ISENABLED] = IsEnabledCol;
			ColumnsDict[InterfaceService.C_PARTNERINTERFACEID] = PartnerInterfaceIDCol;
			ColumnsDict[InterfaceService.C_ROWID] = RowIDCol;
			ColumnsDict[InterfaceService.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[InterfaceService.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[InterfaceService.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// TryGetValue leaves column at its default value for a name that is not a key, so unknown
		/// names return that default instead of throwing.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column column;
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}

		/// <summary>
		/// Gives the base class the shared metadata, then adds the fourteen DataColumns in the same
		/// order as the ColumnIndex members, so each enum value matches that column's position
		/// among the columns added here.
		/// </summary>
		public InterfaceServiceTable() : base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new DataColumn(InterfaceService.C_INTERFACESERVICEID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(InterfaceService.C_SERVICENAME, typeof(String)));
			_table.Columns.Add(new DataColumn(InterfaceService.C_REGION, typeof(String)));
			_table.Columns.Add(new DataColumn(InterfaceService.C_URI, typeof(String)));
			_table.Columns.Add(new DataColumn(InterfaceService.C_USERNAME, typeof(String)));
			_table.Columns.Add(new DataColumn(InterfaceService.C_PASSWORD, typeof(String)));
			_table.Columns.Add(new DataColumn(InterfaceService.C_METHODNAME, typeof(String)));
			_table.Columns.Add(new DataColumn(InterfaceService.C_TRANSFERMETHOD, typeof(String)));
			// IsEnabled is typed Boolean here, in line with the "Boolean" type given to its Column
			// descriptor.
			_table.Columns.Add(new DataColumn(InterfaceService.C_ISENABLED, typeof(Boolean)));
			_table.Columns.Add(new DataColumn(InterfaceService.C_PARTNERINTERFACEID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(InterfaceService.C_ROWID, typeof(Guid)));
			// DateTimeMode Utc makes both timestamp columns hold their DateTime values as UTC.
			_table.Columns.Add(new DataColumn(InterfaceService.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(InterfaceService.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(InterfaceService.C_ROWSTATUS, typeof(String)));
		}

		/// <summary>
		/// The member order mirrors the order in which the constructor adds DataColumns, so
		/// changing one without the other breaks index-based access.
		/// </summary>
		public enum ColumnIndex
		{
			InterfaceServiceID,
			ServiceName,
			Region,
			URI,
			UserName,
			Password,
			MethodName,
			TransferMethod,
			IsEnabled,
			PartnerInterfaceID,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}

		/// <summary>
		/// Creates a detached DataRow with this table's schema and wraps it, and Add is still
		/// needed to put the row into the table.
		/// </summary>
		public InterfaceService NewRow()
		{
			var row = _table.NewRow();
			return new InterfaceService(this, row);
		}

		/// <summary>
		/// Calls NewRow and then Add, so the returned wrapper refers to a row that already belongs
		/// to the table and can be filled in before saving.
		/// </summary>
		public InterfaceService AddNewRow()
		{
			var tableRow = NewRow();
			Add(tableRow);
			return tableRow;
		}

		/// <summary>
		/// Every access builds a new InterfaceService wrapper over the DataRow at idx, and an
		/// out-of-range idx makes DataTable.Rows throw IndexOutOfRangeException.
		/// </summary>
		public InterfaceService this[int idx]
		{
			get
			{
				var dataRow = DataTable.Rows[idx];
				var tableRow = new InterfaceService(this, dataRow);
				return tableRow;
			}
		}

		/// <summary>
		/// Searches only rows already in memory. For key 5 the filter is "InterfaceServiceID =
		/// '5'", and null is returned unless exactly one loaded row matches.
		/// </summary>
		public InterfaceService SelectByPk(int InterfaceServiceID)
		{
			InterfaceService tableRow = null;
			var dataRows = DataTable.Select(String.Format("InterfaceServiceID = '{0}'", InterfaceServiceID));	
			if (dataRows != null && dataRows.Length == 1) tableRow = new InterfaceService(this, dataRows[0]);
			return tableRow;
		}

		/// <summary>
		/// The thirteen parameters follow the INSERT placeholder order, and the identity key is not
		/// among them.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, ServiceNameCol);
			AddParameter(command, RegionCol);
			AddParameter(command, URICol);
			AddParameter(command, UserNameCol);
			AddParameter(command, PasswordCol);
			AddParameter(command, MethodNameCol);
			AddParameter(command, TransferMethodCol);
			AddParameter(command, IsEnabledCol);
			AddParameter(command, PartnerInterfaceIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Adds the same thirteen parameters as insert, followed by InterfaceServiceID for the
		/// UPDATE's WHERE clause.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, ServiceNameCol);
			AddParameter(command, RegionCol);
			AddParameter(command, URICol);
			AddParameter(command, UserNameCol);
			AddParameter(command, PasswordCol);
			AddParameter(command, MethodNameCol);
			AddParameter(command, TransferMethodCol);
			AddParameter(command, IsEnabledCol);
			AddParameter(command, PartnerInterfaceIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, InterfaceServiceIDCol);
		}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, InterfaceServiceIDCol);
		}	
				
		/// <summary>
		/// A read-only typed view in which each get wraps the DataRow at that index in a new
		/// InterfaceService, while the setter routes to NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<InterfaceService>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }
			public override InterfaceService this[int index]
			{
				get { return new InterfaceService(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}

		/// <summary>
		/// Returns a new wrapper on each read, and its indexer reads the table's DataTable rows at
		/// the moment of access. LoadByServiceNameAndPartner goes through this property.
		/// </summary>
		public IList<InterfaceService> Rows { get { return new TypedReadOnlyTableWrapper(this); } }

		/// <summary>
		/// Clears the current select parameters, then adds the key parameter.
		/// </summary>
		public void FillByPk(int InterfaceServiceID)
		{
			// Without this call, parameters left by an earlier fill, such as
			// FillByServiceNameAndPartner, could sit beside the key parameter while the WHERE text
			// names only the key.
			ClearSelectParameters();
			var InterfaceServiceIDParam = new Parameter(InterfaceServiceIDCol, InterfaceServiceID);
			AddSelectParameter(InterfaceServiceIDParam);
			SelectWhereText = " WHERE " + InterfaceServiceIDParam.Clause;
			Fill();
		}
		
	}
}
