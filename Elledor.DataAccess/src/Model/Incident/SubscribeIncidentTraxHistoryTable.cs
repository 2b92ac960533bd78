/*
 * Maps the SubscribeIncidentTraxHistory table for the data-access layer by building, once per
 * type, its column descriptors, a name-to-column dictionary and its SELECT, INSERT, UPDATE and
 * DELETE text in the static constructor. Each instance copies those shared values into the base
 * Table properties and adds matching typed DataColumns to its in-memory _table. Loaded rows are
 * handed out as SubscribeIncidentTraxHistory wrappers, created fresh on each access over the
 * underlying DataRow. FillByPk and FillByLk set a select parameter and WHERE text and then call
 * Fill to query, while SelectByPk and SelectByLk only search rows already loaded. The parameter
 * overrides add values in the order the command text places its placeholders.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class SubscribeIncidentTraxHistoryTable : Table
	{
		static private readonly string _model;
		static private readonly string _tableName;
		/// <summary>
		/// The identity column is also the only primary key column, and the insert text leaves it
		/// out of both its column list and its VALUES list.
		/// </summary>
		static private readonly string _identityColumn;
		static private readonly string[] _primaryKeyColumns;
		
		internal static readonly Column SubscribeIncidentTraxHistoryIDCol;
		internal static readonly Column SubscribeTraxIDCol;
		internal static readonly Column IncidentTraxHistoryIDCol;
		internal static readonly Column SyncDateCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;
		
		/// <summary>
		/// One dictionary is shared by every instance, because the instance constructor assigns
		/// this same reference to Columns.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict;

		private static readonly string _selectCommandText;
		private static readonly string _insertCommandText;
		private static readonly string _updateCommandText;
		private static readonly string _deleteCommandText;
		
		/// <summary>
		/// TryGetValue leaves col null when the name is absent, so unknown names return null rather
		/// than throwing; the default string comparer makes the lookup case-sensitive.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}
		
		/// <summary>
		/// Runs once before the type is first used, so every column, the dictionary and all four
		/// command strings are ready before any instance constructor reads them.
		/// </summary>
		static SubscribeIncidentTraxHistoryTable()
		{
			_model = "Incident";
			_tableName = "SubscribeIncidentTraxHistory";
			_identityColumn = SubscribeIncidentTraxHistory.C_SUBSCRIBEINCIDENTTRAXHISTORYID;
			_primaryKeyColumns = new string[] {SubscribeIncidentTraxHistory.C_SUBSCRIBEINCIDENTTRAXHISTORYID};
			
			// Each parameter name is "@" plus the column name, which is the same placeholder
			// spelling the command text below builds, so AddParameter output lines up with the
			// SQL.
			SubscribeIncidentTraxHistoryIDCol = new Column(SubscribeIncidentTraxHistory.C_SUBSCRIBEINCIDENTTRAXHISTORYID, "Int32", "@" + SubscribeIncidentTraxHistory.C_SUBSCRIBEINCIDENTTRAXHISTORYID, false, 0, false);
			SubscribeTraxIDCol = new Column(SubscribeIncidentTraxHistory.C_SUBSCRIBETRAXID, "Int32", "@" + SubscribeIncidentTraxHistory.C_SUBSCRIBETRAXID, false, 0, false);
			IncidentTraxHistoryIDCol = new Column(SubscribeIncidentTraxHistory.C_INCIDENTTRAXHISTORYID, "Int32", "@" + SubscribeIncidentTraxHistory.C_INCIDENTTRAXHISTORYID, false, 0, false);
			SyncDateCol = new Column(SubscribeIncidentTraxHistory.C_SYNCDATE, "DateTime", "@" + SubscribeIncidentTraxHistory.C_SYNCDATE, false, 0, true);
			RowIDCol = new Column(SubscribeIncidentTraxHistory.C_ROWID, "Guid", "@" + SubscribeIncidentTraxHistory.C_ROWID, false, 0, true);
			RowCreatedCol = new Column(SubscribeIncidentTraxHistory.C_ROWCREATED, "DateTime", "@" + SubscribeIncidentTraxHistory.C_ROWCREATED, false, 0, true);
			RowVersionCol = new Column(SubscribeIncidentTraxHistory.C_ROWVERSION, "DateTime", "@" + SubscribeIncidentTraxHistory.C_ROWVERSION, false, 0, true);
			RowStatusCol = new Column(SubscribeIncidentTraxHistory.C_ROWSTATUS, "String", "@" + SubscribeIncidentTraxHistory.C_ROWSTATUS, false, 1, false);
			ColumnsDict = new Dictionary<string, Column>();

			// Lists all eight columns with no WHERE clause; the Fill methods supply the condition
			// separately through SelectWhereText.
			_selectCommandText
				= "SELECT"
					+ " " + SubscribeIncidentTraxHistory.C_SUBSCRIBEINCIDENTTRAXHISTORYID
					+ ", " + SubscribeIncidentTraxHistory.C_SUBSCRIBETRAXID
					+ ", " + SubscribeIncidentTraxHistory.C_INCIDENTTRAXHISTORYID
					+ ", " + SubscribeIncidentTraxHistory.C_SYNCDATE
					+ ", " + SubscribeIncidentTraxHistory.C_ROWID
					+ ", " + SubscribeIncidentTraxHistory.C_ROWCREATED
					+ ", " + SubscribeIncidentTraxHistory.C_ROWVERSION
					+ ", " + SubscribeIncidentTraxHistory.C_ROWSTATUS
					+ " FROM " + _tableName;

			// Inserts seven columns, omitting the identity column, with one placeholder per column
			// in the same order.
			_insertCommandText
				= "INSERT INTO " + _tableName + "("
					+ SubscribeIncidentTraxHistory.C_SUBSCRIBETRAXID
					+ ", " + SubscribeIncidentTraxHistory.C_INCIDENTTRAXHISTORYID
					+ ", " + SubscribeIncidentTraxHistory.C_SYNCDATE
					+ ", " + SubscribeIncidentTraxHistory.C_ROWID
					+ ", " + SubscribeIncidentTraxHistory.C_ROWCREATED
					+ ", " + SubscribeIncidentTraxHistory.C_ROWVERSION
					+ ", " + SubscribeIncidentTraxHistory.C_ROWSTATUS 
					+ ") VALUES ("
					+ "@" + SubscribeIncidentTraxHistory.C_SUBSCRIBETRAXID
					+ ", @" + SubscribeIncidentTraxHistory.C_INCIDENTTRAXHISTORYID
					+ ", @" + SubscribeIncidentTraxHistory.C_SYNCDATE
					+ ", @" + SubscribeIncidentTraxHistory.C_ROWID
					+ ", @" + SubscribeIncidentTraxHistory.C_ROWCREATED
					+ ", @" + SubscribeIncidentTraxHistory.C_ROWVERSION
					+ ", @" + SubscribeIncidentTraxHistory.C_ROWSTATUS 
					+ ")";

			// Sets all seven non-key columns, RowID included, and finds the row by the identity
			// column alone.
			_updateCommandText
				= "UPDATE " + _tableName + " SET "
					+ SubscribeIncidentTraxHistory.C_SUBSCRIBETRAXID + " = @" + SubscribeIncidentTraxHistory.C_SUBSCRIBETRAXID
					+ ", " + SubscribeIncidentTraxHistory.C_INCIDENTTRAXHISTORYID + " = @" + SubscribeIncidentTraxHistory.C_INCIDENTTRAXHISTORYID
					+ ", " + SubscribeIncidentTraxHistory.C_SYNCDATE + " = @" + SubscribeIncidentTraxHistory.C_SYNCDATE
					+ ", " + SubscribeIncidentTraxHistory.C_ROWID + " = @" + SubscribeIncidentTraxHistory.C_ROWID
					+ ", " + SubscribeIncidentTraxHistory.C_ROWCREATED + " = @" + SubscribeIncidentTraxHistory.C_ROWCREATED
					+ ", " + SubscribeIncidentTraxHistory.C_ROWVERSION + " = @" + SubscribeIncidentTraxHistory.C_ROWVERSION
					+ ", " + SubscribeIncidentTraxHistory.C_ROWSTATUS + " = @" + SubscribeIncidentTraxHistory.C_ROWSTATUS
					+ " WHERE " + SubscribeIncidentTraxHistory.C_SUBSCRIBEINCIDENTTRAXHISTORYID + " = @" + SubscribeIncidentTraxHistory.C_SUBSCRIBEINCIDENTTRAXHISTORYID;

			_deleteCommandText
				= "DELETE FROM " + _tableName + " WHERE " + SubscribeIncidentTraxHistory.C_SUBSCRIBEINCIDENTTRAXHISTORYID + " = @" + SubscribeIncidentTraxHistory.C_SUBSCRIBEINCIDENTTRAXHISTORYID;

			// The dictionary is filled only after it is created above, keyed by the same name
			// constants the DataColumns use.
			ColumnsDict[SubscribeIncidentTraxHistory.C_SUBSCRIBEINCIDENTTRAXHISTORYID] = SubscribeIncidentTraxHistoryIDCol;
			ColumnsDict[SubscribeIncidentTraxHistory.C_SUBSCRIBETRAXID] = SubscribeTraxIDCol;
			ColumnsDict[SubscribeIncidentTraxHistory.C_INCIDENTTRAXHISTORYID] = IncidentTraxHistoryIDCol;
			ColumnsDict[SubscribeIncidentTraxHistory.C_SYNCDATE] = SyncDateCol;
			ColumnsDict[SubscribeIncidentTraxHistory.C_ROWID] = RowIDCol;
			ColumnsDict[SubscribeIncidentTraxHistory.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[SubscribeIncidentTraxHistory.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[SubscribeIncidentTraxHistory.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Ordinals run from 0 to 7 in the order the instance constructor adds DataColumns, so for
		/// example (int)ColumnIndex.SyncDate is 3, the index of the SyncDate column.
		/// </summary>
		public enum ColumnIndex
		{
			SubscribeIncidentTraxHistoryID,
			SubscribeTraxID,
			IncidentTraxHistoryID,
			SyncDate,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}

		/// <summary>
		/// SubscribeIncidentTraxHistoryTable ctor.
		/// </summary>
		public SubscribeIncidentTraxHistoryTable() : base(_model, _tableName)
		{
			// These are per-instance assignments of the shared static values; the base Table works
			// from these properties, not from the static fields.
			this.IdentityColumn = _identityColumn;
			this.PrimaryKeyColumns = _primaryKeyColumns;
			this.Columns = ColumnsDict;
			this.SelectCommandText = _selectCommandText;
			this.InsertCommandText = _insertCommandText;
			this.UpdateCommandText = _updateCommandText;
			this.DeleteCommandText = _deleteCommandText;
			
			// create columns
			_table.Columns.Add(new DataColumn(SubscribeIncidentTraxHistory.C_SUBSCRIBEINCIDENTTRAXHISTORYID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(SubscribeIncidentTraxHistory.C_SUBSCRIBETRAXID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(SubscribeIncidentTraxHistory.C_INCIDENTTRAXHISTORYID, typeof(System.Int32)));
			// The three DateTime columns use DataSetDateTime.Utc so their values are held as UTC
			// in the DataTable.
			_table.Columns.Add(new DataColumn(SubscribeIncidentTraxHistory.C_SYNCDATE, typeof(System.DateTime)){DateTimeMode=DataSetDateTime.Utc});
			_table.Columns.Add(new DataColumn(SubscribeIncidentTraxHistory.C_ROWID, typeof(System.Guid)));
			_table.Columns.Add(new DataColumn(SubscribeIncidentTraxHistory.C_ROWCREATED, typeof(System.DateTime)){DateTimeMode=DataSetDateTime.Utc});
			_table.Columns.Add(new DataColumn(SubscribeIncidentTraxHistory.C_ROWVERSION, typeof(System.DateTime)){DateTimeMode=DataSetDateTime.Utc});
			_table.Columns.Add(new DataColumn(SubscribeIncidentTraxHistory.C_ROWSTATUS, typeof(System.String)));
		}


		/// <summary>
		/// Create a new <see cref="SubscribeIncidentTraxHistory"/> row.
		/// </summary>
		public SubscribeIncidentTraxHistory NewRow()
		{
		    // The DataRow is created from this table's schema but stays detached until it is
		    // added; AddNewRow combines both steps.
		    DataRow row = _table.NewRow();
		    return new SubscribeIncidentTraxHistory(this, row);
		}

		public SubscribeIncidentTraxHistory AddNewRow()
		{
			SubscribeIncidentTraxHistory r = this.NewRow ();
			this.Add (r);
			return r;
		}
		
		/// <summary>
		/// Get indexed <see cref="SubscribeIncidentTraxHistory"/> row.
		/// </summary>
		public SubscribeIncidentTraxHistory this[int idx]
		{
			get
			{
				// A new wrapper is built on every access over the existing DataRow; an index
				// outside the loaded rows throws from the row collection.
				DataRow row = DataTable.Rows[idx];
				SubscribeIncidentTraxHistory modelrow = new SubscribeIncidentTraxHistory(this, row);
				return modelrow;
			}
		}
		
		/// <summary>
		/// Return <see cref="SubscribeIncidentTraxHistory"/> by primary key.
		/// Returns null if no row found with specified key.
		/// </summary>
		public SubscribeIncidentTraxHistory SelectByPk(int SubscribeIncidentTraxHistoryID)
		{
			SubscribeIncidentTraxHistory modelrow = null;
			// Searches only rows already in memory. For key 42 the filter reads
			// "SubscribeIncidentTraxHistoryID = '42'"; zero or several matches both return null.
			DataRow[] rows = this.DataTable.Select(
                    string.Format("SubscribeIncidentTraxHistoryID = '{0}'", SubscribeIncidentTraxHistoryID));
			if ( ( rows != null ) && ( rows.Length == 1 ) )
				modelrow = new SubscribeIncidentTraxHistory (this, rows[0]);
			return modelrow;
		}

		/// <summary>
		/// Seven parameters in the order the insert placeholders appear, with no parameter for the
		/// identity column.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, SubscribeTraxIDCol);
			this.AddParameter(command, IncidentTraxHistoryIDCol);
			this.AddParameter(command, SyncDateCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// The key parameter is added last, matching its position in the WHERE clause at the end of
		/// the update text.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, SubscribeTraxIDCol);
			this.AddParameter(command, IncidentTraxHistoryIDCol);
			this.AddParameter(command, SyncDateCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
			this.AddParameter(command, SubscribeIncidentTraxHistoryIDCol);
		}

		/// <summary>
		/// Delete needs only the identity value used in its WHERE clause.
		/// </summary>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, SubscribeIncidentTraxHistoryIDCol);
		}
		
		/// <summary>
		/// Return result rows as strongly typed <see cref="SubscribeIncidentTraxHistory"/>.
		/// </summary>
		public IList<SubscribeIncidentTraxHistory> Rows
		{
			get
			{
				// Each read returns a new read-only wrapper, whose indexer setter rejects writes.
				return new TypedReadOnlyTableWrapper (this);
			}
		}
		
		/// <summary>
		/// Populate the table by primary key.
		/// </summary>
		public void FillByPk(int SubscribeIncidentTraxHistoryID)
		{
			// Builds a parameter from the key column and value and uses its Clause as the WHERE
			// text before running Fill.
			Parameter param = new Parameter(SubscribeIncidentTraxHistoryIDCol, SubscribeIncidentTraxHistoryID);
			this.AddSelectParameter(param);
			this.SelectWhereText = " WHERE " + param.Clause;
			this.Fill();
		}


		#region Class Relations

				
		#region ForeignRelations

		public override Relation[] ForeignRelations 
		{
			get 
			{
				// Each read builds a new array and new table instances. Two to-one links are
				// described: SubscribeTraxID to SubscribeTrax and IncidentTraxHistoryID to
				// IncidentTraxHistory.
				return new Relation[] { 
					new Relation("FR_SubscribeIncidentTraxHistory.SubscribeTraxID.SubscribeTrax", new SubscribeTraxTable(), "SubscribeTrax", SubscribeTrax.C_SUBSCRIBETRAXID, TableName, SubscribeIncidentTraxHistory.C_SUBSCRIBETRAXID, "ToOne", "Foreign"),

					new Relation("FR_SubscribeIncidentTraxHistory.IncidentTraxHistoryID.IncidentTraxHistory", new IncidentTraxHistoryTable(), "IncidentTraxHistory", IncidentTraxHistory.C_INCIDENTTRAXHISTORYID, TableName, SubscribeIncidentTraxHistory.C_INCIDENTTRAXHISTORYID, "ToOne", "Foreign")
				};
			}
		}
		#endregion
		
		
		#region ParentRelation

		public override Relation ParentRelation
		{
			get
			{
				return null;
			}
		}
		#endregion
		
		
		#region ChildRelations

		public override Relation[] ChildRelations
		{
			get
			{
				// An empty array rather than null, so callers can iterate it without a null check.
				return new Relation[] { };
			}
		}
		#endregion

		#endregion

		#region rowid based selects

		/// <summary>
		/// Populate the table by logical unique key '': rowid.
		/// </summary>
		public void FillByLk(System.Guid RowID)
		{
			// Clearing first leaves the RowID condition as the only select parameter when Fill
			// runs.
			this.ClearSelectParameters();
			Parameter param = new Parameter(RowIDCol, RowID);
			this.AddSelectParameter(param);
			this.SelectWhereText = " WHERE " + param.Clause;
			this.Fill();
		}

		/// <summary>
		/// Populate the table by logical unique key '': rowid.
		/// </summary>
		public override void FillByLk(DataRow inRow)
		{
			// A DBNull RowID returns without filling, so the table keeps whatever rows it already
			// had.
			if (inRow[SubscribeIncidentTraxHistory.C_ROWID] == Convert.DBNull) return;
			this.FillByLk((System.Guid)inRow[SubscribeIncidentTraxHistory.C_ROWID]);
		}

		/// <summary>
		/// Return <see cref="DataRow"/> by logical unique key '': rowid.
		/// Returns null unless exactly one row matches.
		/// </summary>
		public override DataRow SelectByLk(DataRow inRow)
		{
			DataRow outRow = null;
			// Matches on the RowID text from inRow among rows already loaded; null is returned
			// unless exactly one row matches.
			DataRow[] rows = this.DataTable.Select(
                    string.Format("RowID = '{0}'", inRow[SubscribeIncidentTraxHistory.C_ROWID]));
			if ((rows != null) && (rows.Length == 1))
				outRow = rows[0];
			return outRow;
		}

		#endregion
		
		#region TypedReadOnlyTableWrapper class

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<SubscribeIncidentTraxHistory>
		{
			public TypedReadOnlyTableWrapper(Table table) :
				base(table)
			{
			}

			public override SubscribeIncidentTraxHistory this[int index]
			{
				get
				{
					// Reads straight through to the table's current DataRow at that index, so the
					// wrapper reflects rows added after it was created.
					return new SubscribeIncidentTraxHistory(Table, Table.DataTable.Rows[index]);
				}
				set
				{
					// Writes through the list are rejected; rows change only through the table and
					// row objects.
					NotSupported();
				}
			}

		}

		#endregion

	}
}
