/*
 * Maps the IvIssuerOrg database table onto an in-memory DataTable and typed IvIssuerOrg row
 * wrappers, and supplies the SQL text, column metadata and parameter lists that the base Table
 * class works with. The static constructor fills one column dictionary that all instances share,
 * both for lookup by name and as their Columns set. Each instance builds a DataTable whose seven
 * columns follow the same order as the SELECT list and the ColumnOrdinal enum. The Fill methods
 * each build a one-parameter WHERE clause before calling the base Fill, and reads return new
 * wrappers over the loaded DataRows.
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
	/// Represents the IvIssuerOrg table.
	/// </summary>
	public class IvIssuerOrgTable : Elledor.DataAccess.Common.Table
	{
		private static readonly string _model = "PIV";
		private static readonly string _tableName = "IvIssuerOrg";
		/// <summary>
		/// IvIssuerOrgID is both the identity column and the only primary key column, which is why
		/// the insert text leaves it out.
		/// </summary>
		private static readonly string _identityColumn = IvIssuerOrg.C_IVISSUERORGID;
		private static readonly string[] _primaryKeyColumns = new string[] { IvIssuerOrg.C_IVISSUERORGID};

		/// <summary>
		/// Each descriptor pairs a column name with a type name and an @-prefixed parameter name;
		/// the same instance serves the select filters, the parameter lists and ColumnsDict.
		/// </summary>
		internal static readonly Elledor.DataAccess.Common.Column IvIssuerOrgIDCol = new Elledor.DataAccess.Common.Column(IvIssuerOrg.C_IVISSUERORGID, "Int32", "@" + IvIssuerOrg.C_IVISSUERORGID, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column DNameCol = new Elledor.DataAccess.Common.Column(IvIssuerOrg.C_DNAME, "String", "@" + IvIssuerOrg.C_DNAME, false, 200, false);
		internal static readonly Elledor.DataAccess.Common.Column IvIssuerIDCol = new Elledor.DataAccess.Common.Column(IvIssuerOrg.C_IVISSUERID, "Int32", "@" + IvIssuerOrg.C_IVISSUERID, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowIDCol = new Elledor.DataAccess.Common.Column(IvIssuerOrg.C_ROWID, "Guid", "@" + IvIssuerOrg.C_ROWID, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowCreatedCol = new Elledor.DataAccess.Common.Column(IvIssuerOrg.C_ROWCREATED, "DateTime", "@" + IvIssuerOrg.C_ROWCREATED, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowVersionCol = new Elledor.DataAccess.Common.Column(IvIssuerOrg.C_ROWVERSION, "DateTime", "@" + IvIssuerOrg.C_ROWVERSION, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowStatusCol = new Elledor.DataAccess.Common.Column(IvIssuerOrg.C_ROWSTATUS, "String", "@" + IvIssuerOrg.C_ROWSTATUS, false, 1, false);

		/// <summary>
		/// Static and shared by every instance; the static constructor fills it once, and the
		/// instance constructor hands this same dictionary to Columns.
		/// </summary>
		internal static readonly IDictionary<string, Elledor.DataAccess.Common.Column> ColumnsDict = new System.Collections.Generic.Dictionary<string, Elledor.DataAccess.Common.Column>();
		/// <summary>
		/// Looks a column up by its name; an unknown name yields the type's default value instead
		/// of throwing.
		/// </summary>
		static public Elledor.DataAccess.Common.Column GetColumn(string name)
		{
			Elledor.DataAccess.Common.Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		/// <summary>
		/// Calls Recycle, then filters on DName and loads the matching rows, so the result depends
		/// on how many rows share the name.
		/// </summary>
		public IvIssuerOrg FillByName(string name) {
            Recycle();
			Elledor.DataAccess.Common.Parameter p;
			p = new Elledor.DataAccess.Common.Parameter(DNameCol, name);
			AddSelectParameter(p);
			SelectWhereText = " WHERE " + p.Clause;
			Fill();
			// Rows builds a new wrapper on each access; zero matches gives null, one gives a
			// wrapper over the first DataRow, and two or more throw InvalidDataException with the
			// name in the message.
			if (Rows.Count == 0) return null;
            if (Rows.Count == 1) return Rows[0];
            throw new InvalidDataException("Multiple issuers exist in IvIssuer table for issuer name '" + name + "'");
        }
		
		/// <summary>
		/// Filters on IvIssuerID, the issuer key, rather than the primary key, so one call can load
		/// several organisation rows.
		/// </summary>
		public void Fill(int ivIssuerID)
		{
			Elledor.DataAccess.Common.Parameter p;

			p = new Elledor.DataAccess.Common.Parameter(IvIssuerIDCol, ivIssuerID);
			AddSelectParameter(p);
			System.Text.StringBuilder whereClause = new System.Text.StringBuilder(" WHERE ");
			whereClause.Append(p.Clause);
			SelectWhereText = whereClause.ToString();

			Fill();
		}

		/// <summary>
		/// Column order here matches the DataColumn order in the constructor and the ColumnOrdinal
		/// values.
		/// </summary>
		private static readonly string _selectCommandText = "SELECT IvIssuerOrgID, DName, IvIssuerID, RowID, RowCreated, RowVersion, RowStatus "
		 + "FROM IvIssuerOrg";

		/// <summary>
		/// Six placeholders, matched one for one by the parameters that AddInsertParameters adds.
		/// </summary>
		private static readonly string _insertCommandText = "INSERT INTO IvIssuerOrg("
		 + "DName, IvIssuerID, RowID, RowCreated, RowVersion, RowStatus) "
		 + "VALUES (@DName, @IvIssuerID, @RowID, @RowCreated, @RowVersion, @RowStatus)";

		/// <summary>
		/// The key appears only in the WHERE clause, so an update never changes it;
		/// AddUpdateParameters adds it last.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE IvIssuerOrg SET "
		+ "DName = @DName, "
		+ "IvIssuerID = @IvIssuerID, "
		+ "RowID = @RowID, "
		+ "RowCreated = @RowCreated, "
		+ "RowVersion = @RowVersion, "
		+ "RowStatus = @RowStatus WHERE IvIssuerOrgID = @IvIssuerOrgID";

		private static readonly string _deleteCommandText = "DELETE FROM IvIssuerOrg "
			 + "WHERE IvIssuerOrgID = @IvIssuerOrgID";

		/// <summary>
		/// Runs once for the type before first use, so ColumnsDict is complete before any instance
		/// exists or GetColumn is called.
		/// </summary>
		static IvIssuerOrgTable()
		{
			ColumnsDict[IvIssuerOrg.C_IVISSUERORGID] = IvIssuerOrgIDCol;
			ColumnsDict[IvIssuerOrg.C_DNAME] = DNameCol;
			ColumnsDict[IvIssuerOrg.C_IVISSUERID] = IvIssuerIDCol;
			ColumnsDict[IvIssuerOrg.C_ROWID] = RowIDCol;
			ColumnsDict[IvIssuerOrg.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[IvIssuerOrg.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[IvIssuerOrg.C_ROWSTATUS] = RowStatusCol;
		}
		/// <summary>
		/// Adding, removing or reordering a column means changing this column list, the SQL
		/// strings, the parameter lists, ColumnsDict and ColumnOrdinal together.
		/// </summary>
		public IvIssuerOrgTable()
			: base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new DataColumn(IvIssuerOrg.C_IVISSUERORGID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(IvIssuerOrg.C_DNAME, typeof(System.String)));
			_table.Columns.Add(new DataColumn(IvIssuerOrg.C_IVISSUERID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(IvIssuerOrg.C_ROWID, typeof(System.Guid)));
			// DataSetDateTime.Utc makes the DataTable treat RowCreated and RowVersion values as
			// UTC.
			_table.Columns.Add(new DataColumn(IvIssuerOrg.C_ROWCREATED, typeof(System.DateTime)){ DateTimeMode = DataSetDateTime.Utc,
});
			_table.Columns.Add(new DataColumn(IvIssuerOrg.C_ROWVERSION, typeof(System.DateTime)){ DateTimeMode = DataSetDateTime.Utc,
});
			_table.Columns.Add(new DataColumn(IvIssuerOrg.C_ROWSTATUS, typeof(System.String)));
		}

		/// <summary>CreateNewRow creates a new row in the underlying DataTable using the
		/// <see cref="DataTable.NewRow"/> method and constructs a
		/// wrapper object for the new row.  Note that the new
		/// row is not added to the table's rows collection so the client
		/// must call Add to add the row.
		/// </summary>
		public IvIssuerOrg NewRow()
		{
		   DataRow row = _table.NewRow();
		   return new IvIssuerOrg(this, row);
		}
               
		/// <summary>AddNewRow adds a new row to the table's row collection and
		/// returns a wrapper object for the new table.
		/// </summary>
		public IvIssuerOrg AddNewRow()
		{
		   IvIssuerOrg row = NewRow();
		   Add(row);
		   return row;
		}

		/// <summary>this allows indexed access to the contained rows of this table
		/// </summary>
	    public IvIssuerOrg this[int idx]
		{
				get
				{
				   // Each read builds a fresh wrapper over the shared DataRow, so two reads of one
				   // index give separate objects that edit the same data; an index out of range
				   // throws from the row collection.
				   DataRow row = DataTable.Rows[idx];
				   IvIssuerOrg item = new IvIssuerOrg(this, row);
				   return item;
				}
		}

		/// <summary>
		/// Searches only the rows already loaded into DataTable and runs no query; for id 7 the
		/// filter is "IvIssuerOrgID = '7'", and null comes back when no row or more than one row
		/// matches.
		/// </summary>
		public IvIssuerOrg SelectByPk(int IvIssuerOrgID)
		{
			IvIssuerOrg row = null;

			DataRow[] rows = DataTable.Select(string.Format("IvIssuerOrgID = '{0}'", IvIssuerOrgID));
			if (rows != null && rows.Length == 1)
				row = new IvIssuerOrg(this, rows[0]);

			return row;
		}

		/// <summary>
		/// Implements <see cref="Elledor.DataAccess.Common.Table.AddInsertParameters"/>.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			// Order and count follow the placeholders in the insert text.
			AddParameter(command, DNameCol);
			AddParameter(command, IvIssuerIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Implements <see cref="Elledor.DataAccess.Common.Table.AddUpdateParameters"/>.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			// The six SET values come first, then the key for the WHERE clause.
			AddParameter(command, DNameCol);
			AddParameter(command, IvIssuerIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, IvIssuerOrgIDCol);
		}

		/// <summary>
		/// Implements <see cref="Elledor.DataAccess.Common.Table.AddDeleteParameters"/>.
		/// </summary>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			// Only the key is needed, matching the delete text.
			AddParameter(command, IvIssuerOrgIDCol);
		}

		/// <summary>Returns a read-only list of IvIssuerOrg rows in the table.
		/// </summary>
		public IList<IvIssuerOrg> Rows
		{
			get 
			{
				// The wrapper reads the table's current rows, so rows loaded or added later show
				// up through it.
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		/// <summary>
		/// Fills the table with the query 'SELECT ... FROM IvIssuerOrg'
		/// </summary>
		public void FillByPk(int IvIssuerOrgID)
		{
			// Filters on the primary key, so a successful fill loads at most one matching row.
			Elledor.DataAccess.Common.Parameter p;
			p = new Elledor.DataAccess.Common.Parameter(IvIssuerOrgIDCol, IvIssuerOrgID);
			AddSelectParameter(p);
			SelectWhereText = " WHERE " + p.Clause;
			Fill();
		}

		/// <summary>
		/// Exposes the DataTable rows as IvIssuerOrg wrappers; the setter routes to NotSupported,
		/// keeping the list read-only.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IvIssuerOrg>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table){}

			/// <summary>
			/// Gets an PIV.IvIssuerOrg
			/// </summary>
			public override IvIssuerOrg this[int index]
			{
				get
				{
					return new IvIssuerOrg(Table, Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}

		/// <summary>
		/// Values 0 to 6 match the positions of the DataColumns added in the constructor.
		/// </summary>
		public enum ColumnOrdinal
		{
			IvIssuerOrgID,
			DName,
			IvIssuerID,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus,
		}

	}
}
#pragma warning restore 1591
