/*
 * Maps the IvIssuer database table onto an in-memory DataTable and typed IvIssuer row wrappers,
 * and supplies the SQL text, column metadata and parameter lists that the base Table class works
 * with. A static constructor fills one column dictionary shared by all instances, while each
 * instance builds a seven-column DataTable that follows the order of the SELECT list and
 * ColumnOrdinal. FillByName and FillByPk each call Recycle, add one filter parameter and set the
 * WHERE clause before the base Fill. Row access always goes through new wrappers over the loaded
 * DataRows.
 */
#pragma warning disable 1591

namespace Elledor.DataAccess.Model.PIV
{
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Collections;
	using System.Collections.Generic;
	using Elledor.DataAccess.Common;
    using System.IO;

	/// <summary>
	/// Represents the IvIssuer table.
	/// </summary>
	public class IvIssuerTable : Elledor.DataAccess.Common.Table
	{
		private static readonly string _model = "PIV";
		private static readonly string _tableName = "IvIssuer";
		/// <summary>
		/// IvIssuerID is both the identity column and the only primary key column, so the insert
		/// text omits it.
		/// </summary>
		private static readonly string _identityColumn = IvIssuer.C_IVISSUERID;
		private static readonly string[] _primaryKeyColumns = new string[] { IvIssuer.C_IVISSUERID};

		/// <summary>
		/// Each descriptor pairs a column name with a type name and an @-prefixed parameter name,
		/// and is reused by filters, parameter lists and ColumnsDict.
		/// </summary>
		internal static readonly Elledor.DataAccess.Common.Column IvIssuerIDCol = new Elledor.DataAccess.Common.Column(IvIssuer.C_IVISSUERID, "Int32", "@" + IvIssuer.C_IVISSUERID, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column DNameCol = new Elledor.DataAccess.Common.Column(IvIssuer.C_DNAME, "String", "@" + IvIssuer.C_DNAME, false, 200, false);
		internal static readonly Elledor.DataAccess.Common.Column RowIDCol = new Elledor.DataAccess.Common.Column(IvIssuer.C_ROWID, "Guid", "@" + IvIssuer.C_ROWID, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowCreatedCol = new Elledor.DataAccess.Common.Column(IvIssuer.C_ROWCREATED, "DateTime", "@" + IvIssuer.C_ROWCREATED, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowVersionCol = new Elledor.DataAccess.Common.Column(IvIssuer.C_ROWVERSION, "DateTime", "@" + IvIssuer.C_ROWVERSION, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowStatusCol = new Elledor.DataAccess.Common.Column(IvIssuer.C_ROWSTATUS, "String", "@" + IvIssuer.C_ROWSTATUS, false, 1, false);
		internal static readonly Elledor.DataAccess.Common.Column MapPrivilegesCol = new Elledor.DataAccess.Common.Column(IvIssuer.C_MAPPRIVILEGES, "Boolean", "@" + IvIssuer.C_MAPPRIVILEGES, false, 0, false);

		/// <summary>
		/// Shared by every instance; the instance constructor assigns this same dictionary to
		/// Columns.
		/// </summary>
		internal static readonly IDictionary<string, Elledor.DataAccess.Common.Column> ColumnsDict = new System.Collections.Generic.Dictionary<string, Elledor.DataAccess.Common.Column>();
		/// <summary>
		/// An unknown name yields the type's default value instead of throwing.
		/// </summary>
		static public Elledor.DataAccess.Common.Column GetColumn(string name)
		{
			Elledor.DataAccess.Common.Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		/// <summary>
		/// Zero matching rows gives null, one gives a wrapper over that row, and two or more throw
		/// InvalidDataException with the name in the message.
		/// </summary>
		public IvIssuer FillByName(string name)
		{
		    Recycle();
			Elledor.DataAccess.Common.Parameter p = new Elledor.DataAccess.Common.Parameter(DNameCol, name);
			AddSelectParameter(p);
			SelectWhereText = " WHERE " + p.Clause;
			Fill();
			if (Rows.Count == 0) return null;
            if (Rows.Count == 1) return Rows[0];
            throw new InvalidDataException("Multiple issuers exist in IvIssuer table for issuer name '" + name + "'");
		}

		/// <summary>
		/// Column order here matches the DataColumn order in the constructor and the ColumnOrdinal
		/// values.
		/// </summary>
		private static readonly string _selectCommandText = "SELECT IvIssuerID, DName, RowID, RowCreated, RowVersion, RowStatus, MapPrivileges "
		 + "FROM IvIssuer";

		/// <summary>
		/// Six placeholders, matched one for one by AddInsertParameters.
		/// </summary>
		private static readonly string _insertCommandText = "INSERT INTO IvIssuer("
		 + "DName, RowID, RowCreated, RowVersion, RowStatus, MapPrivileges) "
		 + "VALUES (@DName, @RowID, @RowCreated, @RowVersion, @RowStatus, @MapPrivileges)";

		/// <summary>
		/// The key appears only in the WHERE clause and is added last by AddUpdateParameters.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE IvIssuer SET "
		+ "DName = @DName, "
		+ "RowID = @RowID, "
		+ "RowCreated = @RowCreated, "
		+ "RowVersion = @RowVersion, "
		+ "RowStatus = @RowStatus, "
		+ "MapPrivileges = @MapPrivileges WHERE IvIssuerID = @IvIssuerID";

		private static readonly string _deleteCommandText = "DELETE FROM IvIssuer "
			 + "WHERE IvIssuerID = @IvIssuerID";

		/// <summary>
		/// Runs once before the type is first used, so the dictionary is complete before any
		/// lookup.
		/// </summary>
		static IvIssuerTable()
		{
			ColumnsDict[IvIssuer.C_IVISSUERID] = IvIssuerIDCol;
			ColumnsDict[IvIssuer.C_DNAME] = DNameCol;
			ColumnsDict[IvIssuer.C_ROWID] = RowIDCol;
			ColumnsDict[IvIssuer.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[IvIssuer.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[IvIssuer.C_ROWSTATUS] = RowStatusCol;
			ColumnsDict[IvIssuer.C_MAPPRIVILEGES] = MapPrivilegesCol;
		}
		/// <summary>
		/// A column change has to be made here, in the SQL strings, the parameter lists,
		/// ColumnsDict and ColumnOrdinal together.
		/// </summary>
		public IvIssuerTable()
			: base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new DataColumn(IvIssuer.C_IVISSUERID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(IvIssuer.C_DNAME, typeof(System.String)));
			_table.Columns.Add(new DataColumn(IvIssuer.C_ROWID, typeof(System.Guid)));
			// DataSetDateTime.Utc makes the DataTable treat RowCreated and RowVersion values as
			// UTC.
			_table.Columns.Add(new DataColumn(IvIssuer.C_ROWCREATED, typeof(System.DateTime)){ DateTimeMode = DataSetDateTime.Utc,
});
			_table.Columns.Add(new DataColumn(IvIssuer.C_ROWVERSION, typeof(System.DateTime)){ DateTimeMode = DataSetDateTime.Utc,
});
			_table.Columns.Add(new DataColumn(IvIssuer.C_ROWSTATUS, typeof(System.String)));
			// MapPrivileges is the one Boolean column, added last to match its place in the SELECT
			// list.
			_table.Columns.Add(new DataColumn(IvIssuer.C_MAPPRIVILEGES, typeof(System.Boolean)));
		}

		/// <summary>CreateNewRow creates a new row in the underlying DataTable using the
		/// <see cref="DataTable.NewRow"/> method and constructs a
		/// wrapper object for the new row.  Note that the new
		/// row is not added to the table's rows collection so the client
		/// must call Add to add the row.
		/// </summary>
		public IvIssuer NewRow()
		{
		   DataRow row = _table.NewRow();
		   return new IvIssuer(this, row);
		}
               
		/// <summary>AddNewRow adds a new row to the table's row collection and
		/// returns a wrapper object for the new table.
		/// </summary>
		public IvIssuer AddNewRow()
		{
		   IvIssuer row = NewRow();
		   Add(row);
		   return row;
		}

		/// <summary>this allows indexed access to the contained rows of this table
		/// </summary>
	    public IvIssuer this[int idx]
		{
				get
				{
				   // Each read builds a fresh wrapper over the shared DataRow; an index out of
				   // range throws from the row collection.
				   DataRow row = DataTable.Rows[idx];
				   IvIssuer item = new IvIssuer(this, row);
				   return item;
				}
		}

		public IvIssuer SelectByPk(int IvIssuerID)
		{
			IvIssuer row = null;

			// Searches only rows already loaded, with no query; for id 3 the filter is "IvIssuerID
			// = '3'", and anything but exactly one match returns null.
			DataRow[] rows = DataTable.Select(string.Format("IvIssuerID = '{0}'", IvIssuerID));
			if (rows != null && rows.Length == 1)
				row = new IvIssuer(this, rows[0]);

			return row;
		}

		/// <summary>
		/// Implements <see cref="Elledor.DataAccess.Common.Table.AddInsertParameters"/>.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			// Order follows the placeholders in the insert text.
			AddParameter(command, DNameCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, MapPrivilegesCol);
		}

		/// <summary>
		/// Implements <see cref="Elledor.DataAccess.Common.Table.AddUpdateParameters"/>.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			// SET values come first, then the key for the WHERE clause.
			AddParameter(command, DNameCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, MapPrivilegesCol);
			AddParameter(command, IvIssuerIDCol);
		}

		/// <summary>
		/// Implements <see cref="Elledor.DataAccess.Common.Table.AddDeleteParameters"/>.
		/// </summary>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, IvIssuerIDCol);
		}

		/// <summary>Returns a read-only list of IvIssuer rows in the table.
		/// </summary>
		public IList<IvIssuer> Rows
		{
			get 
			{
				// A new wrapper on each call, reading the table's current rows.
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		/// <summary>
		/// Fills the table with the query 'SELECT ... FROM IvIssuer'
		/// </summary>
		public void FillByPk(int IvIssuerID)
		{
			// Recycle runs before the key filter is added, then Fill loads at most one row for the
			// key.
			Recycle();
			Elledor.DataAccess.Common.Parameter p;
			p = new Elledor.DataAccess.Common.Parameter(IvIssuerIDCol, IvIssuerID);
			AddSelectParameter(p);
			SelectWhereText = " WHERE " + p.Clause;
			Fill();
		}

		/// <summary>
		/// The setter routes to NotSupported, so the list stays read-only.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IvIssuer>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table){}

			/// <summary>
			/// Gets an PIV.IvIssuer
			/// </summary>
			public override IvIssuer this[int index]
			{
				get
				{
					return new IvIssuer(Table, Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}

		/// <summary>
		/// Values 0 to 6 match the DataColumn positions set up in the constructor.
		/// </summary>
		public enum ColumnOrdinal
		{
			IvIssuerID,
			DName,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus,
			MapPrivileges,
		}

	}
}
#pragma warning restore 1591
