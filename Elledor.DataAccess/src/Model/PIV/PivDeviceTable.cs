/*
 * Describes the PivDevice table and turns its DataRows into typed PivDevice objects. Static fields
 * hold the column descriptors, the SQL command texts and a dictionary of columns, which the static
 * constructor fills; every instance then shares them through the base Table properties. Each
 * instance constructor also builds the schema of its own DataTable. NewRow, the indexer,
 * SelectByPk and Rows each wrap a DataRow in a fresh PivDevice. The base class is expected to call
 * the Add*Parameters overrides, which bind columns in the same order as the placeholders in the
 * matching command text.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Elledor.DataAccess.Model.PIV
{
	/// <summary>
	/// Représente la table 'PivDevice'.
	/// </summary>
	public class PivDeviceTable : Elledor.DataAccess.Common.Table
	{
		#region statique
		#region Membres décrivant la table
		/// <summary>
		/// Model and table name are passed to the base constructor; the other static members are
		/// copied onto each instance in the instance constructor.
		/// </summary>
		private static readonly string _model = "PIV";
		private static readonly string _tableName = "PivDevice";
		/// <summary>
		/// PivDeviceID is both the identity column and the only key column, which is why the insert
		/// text leaves it out and the update and delete texts use it in their WHERE clause.
		/// </summary>
		private static readonly string _identityColumn = PivDevice.C_PIVDEVICEID;
		private static readonly string[] _primaryKeyColumns = { PivDevice.C_PIVDEVICEID };
		#endregion
		#region Membres décrivant les colonnes de la table
		/// <summary>
		/// Each parameter name is "@" plus the column name, matching the placeholders in the
		/// command texts below, so renaming a column means changing both.
		/// </summary>
		internal static readonly Elledor.DataAccess.Common.Column PivDeviceIDCol = new Elledor.DataAccess.Common.Column(PivDevice.C_PIVDEVICEID, "Int32", "@" + PivDevice.C_PIVDEVICEID, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column DeviceNameCol = new Elledor.DataAccess.Common.Column(PivDevice.C_DEVICENAME, "String", "@" + PivDevice.C_DEVICENAME, true, 255, false);
		internal static readonly Elledor.DataAccess.Common.Column IsDisabledCol = new Elledor.DataAccess.Common.Column(PivDevice.C_ISDISABLED, "Boolean", "@" + PivDevice.C_ISDISABLED, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column SoftwareVersionCol = new Elledor.DataAccess.Common.Column(PivDevice.C_SOFTWAREVERSION, "String", "@" + PivDevice.C_SOFTWAREVERSION, true, 255, false);
		internal static readonly Elledor.DataAccess.Common.Column LastConnectedCol = new Elledor.DataAccess.Common.Column(PivDevice.C_LASTCONNECTED, "DateTime", "@" + PivDevice.C_LASTCONNECTED, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column DeviceTypeCol = new Elledor.DataAccess.Common.Column(PivDevice.C_DEVICETYPE, "String", "@" + PivDevice.C_DEVICETYPE, true, 255, false);
		internal static readonly Elledor.DataAccess.Common.Column IsBiobetricsEnabledCol = new Elledor.DataAccess.Common.Column(PivDevice.C_ISBIOBETRICSENABLED, "Boolean", "@" + PivDevice.C_ISBIOBETRICSENABLED, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column DeviceAssignmentCol = new Elledor.DataAccess.Common.Column(PivDevice.C_DEVICEASSIGNMENT, "String", "@" + PivDevice.C_DEVICEASSIGNMENT, true, 255, false);
		internal static readonly Elledor.DataAccess.Common.Column OrganizationIDCol = new Elledor.DataAccess.Common.Column(PivDevice.C_ORGANIZATIONID, "Int32", "@" + PivDevice.C_ORGANIZATIONID, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowIDCol = new Elledor.DataAccess.Common.Column(PivDevice.C_ROWID, "Guid", "@" + PivDevice.C_ROWID, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowCreatedCol = new Elledor.DataAccess.Common.Column(PivDevice.C_ROWCREATED, "DateTime", "@" + PivDevice.C_ROWCREATED, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowVersionCol = new Elledor.DataAccess.Common.Column(PivDevice.C_ROWVERSION, "DateTime", "@" + PivDevice.C_ROWVERSION, true, 0, false);
		/// <summary>
		/// RowStatus is the only string column given 1 rather than 255 as its fifth argument.
		/// </summary>
		internal static readonly Elledor.DataAccess.Common.Column RowStatusCol = new Elledor.DataAccess.Common.Column(PivDevice.C_ROWSTATUS, "String", "@" + PivDevice.C_ROWSTATUS, false, 1, false);
		/// <summary>
		/// One dictionary shared by every instance, since the instance constructor assigns this
		/// same object to Columns; it is filled only in the static constructor.
		/// </summary>
		internal static readonly IDictionary<string, Elledor.DataAccess.Common.Column> ColumnsDict = new Dictionary<string, Elledor.DataAccess.Common.Column>();
		#endregion
		#region Membres décrivant les commandes CRUD
		// Select
		private static readonly string _selectCommandText = "SELECT PivDeviceID, DeviceName, IsDisabled, SoftwareVersion, LastConnected, DeviceType, IsBiobetricsEnabled, DeviceAssignment, OrganizationID, RowID, RowCreated, RowVersion, RowStatus FROM PivDevice";
		// Insert
		private static readonly string _insertCommandText = "INSERT INTO PivDevice(DeviceName, IsDisabled, SoftwareVersion, LastConnected, DeviceType, IsBiobetricsEnabled, DeviceAssignment, OrganizationID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@DeviceName, @IsDisabled, @SoftwareVersion, @LastConnected, @DeviceType, @IsBiobetricsEnabled, @DeviceAssignment, @OrganizationID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		// Update
		private static readonly string _updateCommandText = "UPDATE PivDevice SET DeviceName = @DeviceName, IsDisabled = @IsDisabled, SoftwareVersion = @SoftwareVersion, LastConnected = @LastConnected, DeviceType = @DeviceType, IsBiobetricsEnabled = @IsBiobetricsEnabled, DeviceAssignment = @DeviceAssignment, OrganizationID = @OrganizationID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE PivDeviceID = @PivDeviceID";
		// Delete
		private static readonly string _deleteCommandText = "DELETE FROM PivDevice WHERE PivDeviceID = @PivDeviceID";
		#endregion
		#region Constructeur statique

		/// <summary>
		/// Static field initializers run before this body, so every Col field already exists when
		/// it is put in the dictionary under its column name, giving 13 entries.
		/// </summary>
		static PivDeviceTable()
		{
			ColumnsDict[PivDevice.C_PIVDEVICEID] = PivDeviceIDCol;
			ColumnsDict[PivDevice.C_DEVICENAME] = DeviceNameCol;
			ColumnsDict[PivDevice.C_ISDISABLED] = IsDisabledCol;
			ColumnsDict[PivDevice.C_SOFTWAREVERSION] = SoftwareVersionCol;
			ColumnsDict[PivDevice.C_LASTCONNECTED] = LastConnectedCol;
			ColumnsDict[PivDevice.C_DEVICETYPE] = DeviceTypeCol;
			ColumnsDict[PivDevice.C_ISBIOBETRICSENABLED] = IsBiobetricsEnabledCol;
			ColumnsDict[PivDevice.C_DEVICEASSIGNMENT] = DeviceAssignmentCol;
			ColumnsDict[PivDevice.C_ORGANIZATIONID] = OrganizationIDCol;
			ColumnsDict[PivDevice.C_ROWID] = RowIDCol;
			ColumnsDict[PivDevice.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[PivDevice.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[PivDevice.C_ROWSTATUS] = RowStatusCol;
		}
		#endregion
		/// <summary>
		/// Retourne une colonne à partir de son nom.
		/// </summary>
		public static Elledor.DataAccess.Common.Column GetColumn(string name)
		{
			Elledor.DataAccess.Common.Column result;
			// TryGetValue leaves result null for an unknown name, so GetColumn returns null rather
			// than throwing; a null name still throws from the dictionary.
			ColumnsDict.TryGetValue(name, out result);
			return result;
		}
		#endregion
		#region Constructeur d'instance
		/// <summary>
		/// Constructeur d'instance.
		/// </summary>
		public PivDeviceTable()
			: base(_model, _tableName)
		{
			this.IdentityColumn = _identityColumn;
			this.PrimaryKeyColumns = _primaryKeyColumns;
			this.Columns = ColumnsDict;
			this.SelectCommandText = _selectCommandText;
			this.InsertCommandText = _insertCommandText;
			this.UpdateCommandText = _updateCommandText;
			this.DeleteCommandText = _deleteCommandText;
			// Columns are added in the same order as the SELECT list and the ColumnIndex enum,
			// e.g. LastConnected is the fifth column added and ColumnIndex.LastConnected is 4.
			_table.Columns.Add(new DataColumn(PivDevice.C_PIVDEVICEID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(PivDevice.C_DEVICENAME, typeof(System.String)));
			_table.Columns.Add(new DataColumn(PivDevice.C_ISDISABLED, typeof(System.Boolean)));
			_table.Columns.Add(new DataColumn(PivDevice.C_SOFTWAREVERSION, typeof(System.String)));
            // The three DateTime columns (LastConnected, RowCreated, RowVersion) store their
            // values in UTC mode.
            _table.Columns.Add(new DataColumn(PivDevice.C_LASTCONNECTED, typeof(System.DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(PivDevice.C_DEVICETYPE, typeof(System.String)));
			_table.Columns.Add(new DataColumn(PivDevice.C_ISBIOBETRICSENABLED, typeof(System.Boolean)));
			_table.Columns.Add(new DataColumn(PivDevice.C_DEVICEASSIGNMENT, typeof(System.String)));
			_table.Columns.Add(new DataColumn(PivDevice.C_ORGANIZATIONID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(PivDevice.C_ROWID, typeof(System.Guid)));
            _table.Columns.Add(new DataColumn(PivDevice.C_ROWCREATED, typeof(System.DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(PivDevice.C_ROWVERSION, typeof(System.DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(PivDevice.C_ROWSTATUS, typeof(System.String)));
		}

		/// <summary>
		/// Retourne une nouvelle ligne initialisée à partir des valeurs par défaut des colonnes de la table.
		/// </summary>
		public PivDevice NewRow()
		{
			// The DataRow is detached from the table until Add is called; the PivDevice
			// constructor sets IsDisabled and IsBiobetricsEnabled to false when they are DBNull.
			DataRow row = _table.NewRow();
			PivDevice result = new PivDevice(this, row);
			return result;
		}

		/// <summary>
		/// Créé une nouvelle ligne et l'ajoute à la table.
		/// </summary>
		public PivDevice AddNewRow()
		{
			PivDevice result = NewRow();
			// Unlike NewRow, this also adds the row to the table through the base Add.
			this.Add(result);
			return result;
		}

		/// <summary>
		/// Retourne une ligne à partir de son index, de 0 à Count-1.
		/// </summary>
		public PivDevice this[int idx]
		{
			get
			{
				// Each read builds a new PivDevice over the same DataRow, so two reads of one
				// index give distinct objects sharing data; an index outside 0..Count-1 makes Rows
				// throw.
				DataRow row = this.DataTable.Rows[idx];
				PivDevice result = new PivDevice(this, row);
				return result;
			}
		}

		/// <summary>
		/// Selects a single row or null
		/// </summary>
		public  PivDevice SelectByPk(int PivDeviceID )
		{
			PivDevice result = null;
			// Searches only rows already in the DataTable, with the key formatted in quotes, e.g.
			// 42 gives the filter "PivDeviceID = '42'"; zero matches or more than one match both
			// return null.
			DataRow[] rows = this.DataTable.Select(string.Format("PivDeviceID = '{0}'",PivDeviceID));
			if( rows != null && rows.Length == 1 )
				result = new PivDevice(this,rows[0]);
			return result;
		}

		#region recouvrements des méthodes de Table
		/// <summary>
		/// Ajoute les paramètres à la commande d'insertion.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			// Same order as the INSERT placeholders; PivDeviceIDCol is not bound because the
			// insert text does not set the identity column.
			this.AddParameter(command, DeviceNameCol);
			this.AddParameter(command, IsDisabledCol);
			this.AddParameter(command, SoftwareVersionCol);
			this.AddParameter(command, LastConnectedCol);
			this.AddParameter(command, DeviceTypeCol);
			this.AddParameter(command, IsBiobetricsEnabledCol);
			this.AddParameter(command, DeviceAssignmentCol);
			this.AddParameter(command, OrganizationIDCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Ajoute les paramètres à la commande mise à jour.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, DeviceNameCol);
			this.AddParameter(command, IsDisabledCol);
			this.AddParameter(command, SoftwareVersionCol);
			this.AddParameter(command, LastConnectedCol);
			this.AddParameter(command, DeviceTypeCol);
			this.AddParameter(command, IsBiobetricsEnabledCol);
			this.AddParameter(command, DeviceAssignmentCol);
			this.AddParameter(command, OrganizationIDCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
			// The key is bound last and feeds only the WHERE clause of the update text.
			this.AddParameter(command, PivDeviceIDCol);
		}

		/// <summary>
		/// Ajoute les paramètres à la commande suppression.
		/// </summary>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			// The delete text uses only the key, so only PivDeviceIDCol is bound.
			this.AddParameter(command, PivDeviceIDCol);
		}

		/// <summary>
		/// Retourne les lignes sous la forme d'une liste typée en lecture seule.
		/// </summary>
		public IList<PivDevice> Rows
		{
			get
			{
				// Builds a new read-only wrapper on each access; it reads the live DataTable
				// through the table rather than a copy of the rows.
				return new TypedReadOnlyTableWrapper(this);
			}
		}
		#endregion
		#region méthodes pour remplir par des clauses standards
		/// <summary>
		/// Remplit la table avec ses valeurs par défaut.
		/// </summary>
		public  void FillByPk(int PivDeviceID )
		{
			// The parameter is registered and the WHERE text is set before Fill is called, because
			// Fill runs with whatever select parameters and SelectWhereText are set at that
			// moment.
			Elledor.DataAccess.Common.Parameter p = new Elledor.DataAccess.Common.Parameter(PivDeviceIDCol, PivDeviceID);
			AddSelectParameter(p);
			SelectWhereText = " WHERE " + p.Clause;
			Fill();
		}

		#endregion
		#endregion

		#region nested members
		/// <summary>
		/// Typed list view over a table, returned by Rows, that converts each DataRow into a
		/// PivDevice when it is read.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : Elledor.DataAccess.Common.ReadOnlyTableWrapper<PivDevice>
		{
			public TypedReadOnlyTableWrapper(Elledor.DataAccess.Common.Table table)
				: base(table)
			{
			}

			public override PivDevice this[int index]
			{
				get
				{
					// As with the table indexer, each read makes a new PivDevice, so its
					// constructor can write the false defaults into DBNull boolean fields of the
					// row.
					return new PivDevice(this.Table, this.Table.DataTable.Rows[index]);
				}
				set
				{
					// Writing through the indexer is refused with NotSupported, which is what
					// keeps the list read-only.
					NotSupported();
				}
			}
		}

		/// <summary>
		/// Enumération des colonnes de la table.
		/// </summary>
		public enum ColumnIndex
		{
			/// <summary>
			/// Values start at 0 and follow the order in which the constructor adds the
			/// DataColumns, so reordering either one breaks any code that indexes columns with this
			/// enum.
			/// </summary>
			PivDeviceID,
			DeviceName,
			IsDisabled,
			SoftwareVersion,
			LastConnected,
			DeviceType,
			IsBiobetricsEnabled,
			DeviceAssignment,
			OrganizationID,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus,
		}
		#endregion
	}
}
