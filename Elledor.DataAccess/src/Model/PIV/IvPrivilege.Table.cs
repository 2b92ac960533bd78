/*
 * Describes the IvPrivilege table of the PIV model to the base Table: Column metadata with fixed
 * lengths for OID, Name, Description and RowStatus, the four SQL command texts, and the DataTable
 * layout. The static constructor builds those shared objects once. Each instance passes them to
 * the base and adds DataColumns under the IvPrivilege name constants. Typed access wraps DataRows
 * in new IvPrivilege objects. FillByPk loads one row by key from the database, while SelectByPk
 * searches only rows already loaded. The Add*Parameters overrides bind columns in the order of the
 * command texts' placeholders.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Elledor.DataAccess.Common;

#endregion


namespace Elledor.DataAccess.Model.PIV
{
	public class IvPrivilegeTable : Table
	{

		#region Constructors

		private static readonly String _model;
		private static readonly String _tableName;
		private static readonly String _identityColumn;
		private static readonly String[] _primaryKeyColumns;

		/// <summary>
		/// Runs once per type, before any instance constructor reads the static columns, the
		/// dictionary or the command texts.
		/// </summary>
		static IvPrivilegeTable()
		{
			_model = "PIV";
			_tableName = "IvPrivilege";
			_identityColumn = IvPrivilege.C_IVPRIVILEGEID;
			_primaryKeyColumns = new String[] { IvPrivilege.C_IVPRIVILEGEID };

			IvPrivilegeIDCol = new Column(IvPrivilege.C_IVPRIVILEGEID, "Int32", "@" + IvPrivilege.C_IVPRIVILEGEID, false, 0, false);
			// The lengths set here, 100 for OID and Name, 200 for Description and 1 for RowStatus,
			// are the MaximumLength values that IvPrivilege's string setters pass on. The fourth
			// argument is true only for Description and the three Row* columns other than
			// RowStatus.
			OIDCol = new Column(IvPrivilege.C_OID, "String", "@" + IvPrivilege.C_OID, false, 100, false);
			NameCol = new Column(IvPrivilege.C_NAME, "String", "@" + IvPrivilege.C_NAME, false, 100, false);
			DescriptionCol = new Column(IvPrivilege.C_DESCRIPTION, "String", "@" + IvPrivilege.C_DESCRIPTION, true, 200, false);
			RowIDCol = new Column(IvPrivilege.C_ROWID, "Guid", "@" + IvPrivilege.C_ROWID, true, 0, false);
			RowCreatedCol = new Column(IvPrivilege.C_ROWCREATED, "DateTime", "@" + IvPrivilege.C_ROWCREATED, true, 0, false);
			RowVersionCol = new Column(IvPrivilege.C_ROWVERSION, "DateTime", "@" + IvPrivilege.C_ROWVERSION, true, 0, false);
			RowStatusCol = new Column(IvPrivilege.C_ROWSTATUS, "String", "@" + IvPrivilege.C_ROWSTATUS, false, 1, false);

			ColumnsDict = new Dictionary<String, Column>();

			_selectCommandText =
@"SELECT IvPrivilegeID, OID, Name, Description, RowID, RowCreated, RowVersion, RowStatus FROM IvPrivilege";

			// IvPrivilegeID is omitted here because it is the registered identity column, so
			// AddInsertParameters binds only the seven listed columns.
			_insertCommandText =
@"INSERT INTO IvPrivilege(OID, Name, Description, RowID, RowCreated, RowVersion, RowStatus) VALUES (@OID, @Name, @Description, @RowID, @RowCreated, @RowVersion, @RowStatus)";

			// All seven non-key columns are written. One row is chosen by @IvPrivilegeID.
			_updateCommandText =
@"UPDATE IvPrivilege SET OID = @OID, Name = @Name, Description = @Description, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IvPrivilegeID = @IvPrivilegeID";

			_deleteCommandText =
@"DELETE FROM IvPrivilege WHERE IvPrivilegeID = @IvPrivilegeID";

			ColumnsDict[IvPrivilege.C_IVPRIVILEGEID] = IvPrivilegeIDCol;
			ColumnsDict[IvPrivilege.C_OID] = OIDCol;
			ColumnsDict[IvPrivilege.C_NAME] = NameCol;
			ColumnsDict[IvPrivilege.C_DESCRIPTION] = DescriptionCol;
			ColumnsDict[IvPrivilege.C_ROWID] = RowIDCol;
			ColumnsDict[IvPrivilege.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[IvPrivilege.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[IvPrivilege.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// The shared statics are handed to the base, then _table gets DataColumns with the same
		/// names the IvPrivilege properties read.
		/// </summary>
		public IvPrivilegeTable()
			: base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;

			Columns = ColumnsDict;

			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new DataColumn(IvPrivilege.C_IVPRIVILEGEID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(IvPrivilege.C_OID, typeof(String)));
			_table.Columns.Add(new DataColumn(IvPrivilege.C_NAME, typeof(String)));
			_table.Columns.Add(new DataColumn(IvPrivilege.C_DESCRIPTION, typeof(String)));
			_table.Columns.Add(new DataColumn(IvPrivilege.C_ROWID, typeof(Guid)));
			// RowCreated and RowVersion are the only DateTime columns here, and both use UTC mode.
			_table.Columns.Add(new DataColumn(IvPrivilege.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IvPrivilege.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IvPrivilege.C_ROWSTATUS, typeof(String)));
		}

		#endregion

		#region Columns

		internal static readonly Column IvPrivilegeIDCol;
		internal static readonly Column OIDCol;
		internal static readonly Column NameCol;
		internal static readonly Column DescriptionCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;

		internal static readonly IDictionary<String, Column> ColumnsDict;

		/// <summary>
		/// The member order follows the order in which DataColumns are added, so IvPrivilegeID = 0
		/// through RowStatus = 7 match the column positions.
		/// </summary>
		public enum ColumnNames
		{
			IvPrivilegeID,
			OID,
			Name,
			Description,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}

		/// <summary>
		/// Uses an exact, case-sensitive lookup. A missing name yields the default value of Column
		/// rather than an exception.
		/// </summary>
		public static Column GetColumn(String name)
		{
			Column column;

			ColumnsDict.TryGetValue(name, out column);

			return column;
		}

		#endregion

		#region Commands

		private static readonly String _selectCommandText;
		private static readonly String _insertCommandText;
		private static readonly String _updateCommandText;
		private static readonly String _deleteCommandText;

		#endregion

		#region Add/New

		/// <summary>
		/// Returns a detached row wrapper. It joins the table only after it is passed to Add.
		/// </summary>
		public IvPrivilege NewRow()
		{
			DataRow row = _table.NewRow();
			IvPrivilege ivPrivilege = new IvPrivilege(this, row);

			return ivPrivilege;
		}

		/// <summary>
		/// Creates the row and passes it to Add straight away, so the caller fills in fields on a
		/// row that Add has already received.
		/// </summary>
		public IvPrivilege AddNewRow()
		{
			IvPrivilege ivPrivilege = NewRow();

			Add(ivPrivilege);

			return ivPrivilege;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Builds a new wrapper on every read. An out-of-range idx throws IndexOutOfRangeException
		/// from DataRowCollection.
		/// </summary>
		public IvPrivilege this[int idx]
		{
			get
			{
				DataRow row = DataTable.Rows[idx];
				IvPrivilege ivPrivilege = new IvPrivilege(this, row);
				return ivPrivilege;
			}
		}

		/// <summary>
		/// This is an in-memory search of loaded rows, e.g. "IvPrivilegeID = '3'". It returns null
		/// unless exactly one row matches.
		/// </summary>
		public IvPrivilege SelectByPk(int IvPrivilegeID)
		{
			IvPrivilege rset = null;
			DataRow[] rows = DataTable.Select(String.Format("IvPrivilegeID = '{0}'", IvPrivilegeID));

			if (rows != null && rows.Length == 1)
				rset = new IvPrivilege(this, rows[0]);

			return rset;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Binds the seven non-key columns in the INSERT text's order.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, OIDCol);
			AddParameter(command, NameCol);
			AddParameter(command, DescriptionCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Binds the same seven columns, then the key for the WHERE clause.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, OIDCol);
			AddParameter(command, NameCol);
			AddParameter(command, DescriptionCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, IvPrivilegeIDCol);
		}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, IvPrivilegeIDCol);
		}

		#endregion

		#region Iterator

		/// <summary>
		/// Returns a fresh read-only list on each access. It reads rows when they are indexed, and
		/// its setter calls NotSupported.
		/// </summary>
		public IList<IvPrivilege> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IvPrivilege>
		{

			#region Constructors

			public TypedReadOnlyTableWrapper(Table table)
				: base(table)
			{
			}

			#endregion

			#region Properties

			public override IvPrivilege this[int index]
			{
				get
				{
					IvPrivilege ivPrivilege = new IvPrivilege(Table, Table.DataTable.Rows[index]);
					return ivPrivilege;
				}
				set
				{
					NotSupported();
				}
			}
			#endregion

		}

		#endregion

		#region Fill

		/// <summary>
		/// Sets the key parameter and the " WHERE " text from its Clause, both before Fill runs.
		/// </summary>
		public void FillByPk(int IvPrivilegeID)
		{
			Parameter pIvPrivilegeID = new Parameter(IvPrivilegeIDCol, IvPrivilegeID);

			AddSelectParameter(pIvPrivilegeID);

			SelectWhereText = " WHERE " + pIvPrivilegeID.Clause;

			Fill();
		}

		#endregion

	}

}
