/*
 * Describes the IncidentTraxHistoryLink table once, in a static constructor, as Column objects, a
 * name-to-column dictionary and four SQL command strings, and hands them to the base Table from
 * each instance's constructor. Each instance also builds a matching in-memory DataTable schema and
 * wraps its DataRows in IncidentTraxHistoryLink objects. FillByPk and FillByLk set one select
 * parameter and a WHERE clause, then call the base Fill. SelectByPk and SelectByLk search only
 * rows already loaded. The Add...Parameters overrides must match the placeholders in the insert,
 * update and delete text, so changing one of those strings means changing its override too.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;

#endregion

namespace Elledor.DataAccess.Model.Incident {

public class IncidentTraxHistoryLinkTable : Table {

	/// <summary>
	/// Static, so every instance of this table shares these values.
	/// </summary>
	private static readonly string _model;
	private static readonly string _tableName;
	private static readonly string _identityColumn;
	private static readonly string[] _primaryKeyColumns;

	/// <summary>
	/// Built once in the static constructor and shared by all instances. The row class reads
	/// RowStatusCol.MaximumLength from here.
	/// </summary>
	internal static readonly Column     IncidentTraxHistoryLinkIDCol;
	internal static readonly Column     IncidentTraxHistoryIDCol;
	internal static readonly Column     IncidentTraxIDCol;
	internal static readonly Column     RowIDCol;
	internal static readonly Column     RowCreatedCol;
	internal static readonly Column     RowVersionCol;
	internal static readonly Column     RowStatusCol;
	/// <summary>
	/// The same dictionary object is assigned to Columns in every instance, so a change made
	/// through one table shows in all of them.
	/// </summary>
	internal static readonly IDictionary<string, Column> ColumnsDict;

	private static readonly string      _selectCommandText;
	private static readonly string      _insertCommandText;
	private static readonly string      _updateCommandText;
	private static readonly string      _deleteCommandText;

	static IncidentTraxHistoryLinkTable() {
		_model                             = "Incident";
		_tableName                         = "IncidentTraxHistoryLink";
		// The identity column is left out of the insert text and is the only key in the WHERE of
		// the update and delete text.
		_identityColumn                    = IncidentTraxHistoryLink.C_INCIDENTTRAXHISTORYLINKID;
		_primaryKeyColumns                 = new[] { IncidentTraxHistoryLink.C_INCIDENTTRAXHISTORYLINKID };

		// RowIDCol, RowCreatedCol and RowVersionCol are built with true as the last argument, and
		// RowStatusCol is the only one with a non-zero fifth argument. The Column class defines
		// what these arguments mean.
		IncidentTraxHistoryLinkIDCol       = new Column(IncidentTraxHistoryLink.C_INCIDENTTRAXHISTORYLINKID, "Int32",    "@" + IncidentTraxHistoryLink.C_INCIDENTTRAXHISTORYLINKID, false, 0,  false);
		IncidentTraxHistoryIDCol           = new Column(IncidentTraxHistoryLink.C_INCIDENTTRAXHISTORYID,     "Int32",    "@" + IncidentTraxHistoryLink.C_INCIDENTTRAXHISTORYID,     false, 0,  false);
		IncidentTraxIDCol                  = new Column(IncidentTraxHistoryLink.C_INCIDENTTRAXID,            "Int32",    "@" + IncidentTraxHistoryLink.C_INCIDENTTRAXID,            false, 0,  false);
		RowIDCol                           = new Column(IncidentTraxHistoryLink.C_ROWID,                     "Guid",     "@" + IncidentTraxHistoryLink.C_ROWID,                     false, 0,  true);
		RowCreatedCol                      = new Column(IncidentTraxHistoryLink.C_ROWCREATED,                "DateTime", "@" + IncidentTraxHistoryLink.C_ROWCREATED,                false, 0,  true);
		RowVersionCol                      = new Column(IncidentTraxHistoryLink.C_ROWVERSION,                "DateTime", "@" + IncidentTraxHistoryLink.C_ROWVERSION,                false, 0,  true);
		RowStatusCol                       = new Column(IncidentTraxHistoryLink.C_ROWSTATUS,                 "String",   "@" + IncidentTraxHistoryLink.C_ROWSTATUS,                 false, 1,  false);
		ColumnsDict                        = new Dictionary<string, Column>();

		_selectCommandText                 = "SELECT IncidentTraxHistoryLinkID, IncidentTraxHistoryID, IncidentTraxID, RowID, RowCreated, RowVersion, RowStatus FROM IncidentTraxHistoryLink";
		// IncidentTraxHistoryLinkID is absent because it is the identity column. The six
		// placeholders match AddInsertParameters.
		_insertCommandText                 = "INSERT INTO IncidentTraxHistoryLink(IncidentTraxHistoryID, IncidentTraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IncidentTraxHistoryID, @IncidentTraxID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		// Every non-key column is overwritten. The row is found by @IncidentTraxHistoryLinkID,
		// which AddUpdateParameters adds last.
		_updateCommandText                 = "UPDATE IncidentTraxHistoryLink SET IncidentTraxHistoryID = @IncidentTraxHistoryID, IncidentTraxID = @IncidentTraxID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentTraxHistoryLinkID = @IncidentTraxHistoryLinkID";
		_deleteCommandText                 = "DELETE FROM IncidentTraxHistoryLink WHERE IncidentTraxHistoryLinkID = @IncidentTraxHistoryLinkID";

		ColumnsDict[IncidentTraxHistoryLink.C_INCIDENTTRAXHISTORYLINKID] = IncidentTraxHistoryLinkIDCol;
		ColumnsDict[IncidentTraxHistoryLink.C_INCIDENTTRAXHISTORYID]     = IncidentTraxHistoryIDCol;
		ColumnsDict[IncidentTraxHistoryLink.C_INCIDENTTRAXID]            = IncidentTraxIDCol;
		ColumnsDict[IncidentTraxHistoryLink.C_ROWID]                     = RowIDCol;
		ColumnsDict[IncidentTraxHistoryLink.C_ROWCREATED]                = RowCreatedCol;
		ColumnsDict[IncidentTraxHistoryLink.C_ROWVERSION]                = RowVersionCol;
		ColumnsDict[IncidentTraxHistoryLink.C_ROWSTATUS]                 = RowStatusCol;
	}

	/// <summary>
	/// TryGetValue leaves rv null for an unknown name, so callers get null instead of an exception.
	/// The default comparer is case-sensitive, so "rowid" also returns null.
	/// </summary>
	public static Column GetColumn(string name) {
		Column rv;
		ColumnsDict.TryGetValue(name, out rv);
		return rv;
	}

	/// <summary>
	/// The base constructor runs first with the model and table name. The shared static
	/// descriptions are then assigned to the base properties.
	/// </summary>
	public IncidentTraxHistoryLinkTable() : base(_model, _tableName) {
		IdentityColumn                     = _identityColumn;
		PrimaryKeyColumns                  = _primaryKeyColumns;
		Columns                            = ColumnsDict;

		SelectCommandText                  = _selectCommandText;
		InsertCommandText                  = _insertCommandText;
		UpdateCommandText                  = _updateCommandText;
		DeleteCommandText                  = _deleteCommandText;
		// The DataColumns are added in the same order as the ColumnIndex enum, so
		// ColumnIndex.RowID (3) is the fourth column.
		_table.Columns.Add(new DataColumn(IncidentTraxHistoryLink.C_INCIDENTTRAXHISTORYLINKID, typeof(int)));
		_table.Columns.Add(new DataColumn(IncidentTraxHistoryLink.C_INCIDENTTRAXHISTORYID, typeof(int)));
		_table.Columns.Add(new DataColumn(IncidentTraxHistoryLink.C_INCIDENTTRAXID, typeof(int)));
		_table.Columns.Add(new DataColumn(IncidentTraxHistoryLink.C_ROWID, typeof(Guid)));
		// DataSetDateTime.Utc makes the DataTable handle RowCreated and RowVersion as UTC values.
		_table.Columns.Add(new DataColumn(IncidentTraxHistoryLink.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
		_table.Columns.Add(new DataColumn(IncidentTraxHistoryLink.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
		_table.Columns.Add(new DataColumn(IncidentTraxHistoryLink.C_ROWSTATUS, typeof(string)));
	}

	/// <summary>
	/// DataTable.NewRow returns a row with this schema that is not yet in the Rows collection.
	/// AddNewRow is the variant that also passes it to the base Add.
	/// </summary>
	public IncidentTraxHistoryLink NewRow() {
		var row                            = _table.NewRow();
		return new IncidentTraxHistoryLink(this, row);
	}

	public IncidentTraxHistoryLink AddNewRow() {
		var rv = NewRow();
		Add(rv);
		return rv;
	}

	/// <summary>
	/// Each read wraps DataTable.Rows[idx] in a new object. An index outside 0 to Count-1 throws
	/// from the rows collection.
	/// </summary>
	public IncidentTraxHistoryLink this[int idx] {
		get {
			var row            = DataTable.Rows[idx];
			var rv             = new IncidentTraxHistoryLink(this, row);
			return rv;
		} // get
	}

	/// <summary>
	/// Searches only rows already in the DataTable and does not query the database. For 42, the
	/// filter is IncidentTraxHistoryLinkID = '42'. Returns null when no row matches and also when
	/// more than one does.
	/// </summary>
	public IncidentTraxHistoryLink SelectByPk(int IncidentTraxHistoryLinkID) {
		IncidentTraxHistoryLink rv = null;
		var rows = DataTable.Select(string.Format("IncidentTraxHistoryLinkID = '{0}'", IncidentTraxHistoryLinkID));
		if (rows != null && rows.Length == 1) rv  = new IncidentTraxHistoryLink(this, rows[0]);
		return rv;
	}

	/// <summary>
	/// The six parameters follow the order of the placeholders in the insert text. The identity
	/// column is not sent.
	/// </summary>
	protected override void AddInsertParameters(DbCommand command, DbConnection conn) {
		AddParameter(command, IncidentTraxHistoryIDCol);
		AddParameter(command, IncidentTraxIDCol);
		AddParameter(command, RowIDCol);
		AddParameter(command, RowCreatedCol);
		AddParameter(command, RowVersionCol);
		AddParameter(command, RowStatusCol);
	}

	protected override void AddUpdateParameters(DbCommand command, DbConnection conn) {
		AddParameter(command, IncidentTraxHistoryIDCol);
		AddParameter(command, IncidentTraxIDCol);
		AddParameter(command, RowIDCol);
		AddParameter(command, RowCreatedCol);
		AddParameter(command, RowVersionCol);
		AddParameter(command, RowStatusCol);
		// The key parameter comes last, matching its place in the WHERE clause of the update text.
		AddParameter(command, IncidentTraxHistoryLinkIDCol);
	}

	protected override void AddDeleteParameters(DbCommand command, DbConnection conn) {
		// The delete text uses only the key, so this is the only parameter.
		AddParameter(command, IncidentTraxHistoryLinkIDCol);
	}

	/// <summary>
	/// Zero-based positions of the DataColumns added in the constructor, from
	/// IncidentTraxHistoryLinkID = 0 to RowStatus = 6.
	/// </summary>
	public enum ColumnIndex : int {
		IncidentTraxHistoryLinkID,
		IncidentTraxHistoryID,
		IncidentTraxID,
		RowID,
		RowCreated,
		RowVersion,
		RowStatus
	}

	/// <summary>
	/// This class wraps the table in a read-only, typed interface.
	/// </summary>
	sealed private class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentTraxHistoryLink> {
		public TypedReadOnlyTableWrapper(Table table) : base(table) { }
		/// <summary>
		/// Builds a new row object for every index read. Writing through the list calls
		/// NotSupported.
		/// </summary>
		public override IncidentTraxHistoryLink this[Int32 index] {
			get { return new IncidentTraxHistoryLink(Table, Table.DataTable.Rows[index]); }
			set { NotSupported(); }
		}
	}

	/// <summary>
	/// This read-only property makes the rows of a table available in a
	/// typed list.
	/// </summary>
	public IList<IncidentTraxHistoryLink> Rows {
		// Each read returns a new wrapper. Its indexer reads the live DataTable, so rows added
		// later are reachable through a list taken earlier.
		get { return new TypedReadOnlyTableWrapper(this); }
	}

	/// <summary>
	/// Loads rows whose key equals the argument. It sets one select parameter and a WHERE built
	/// from that parameter's Clause, then calls the base Fill.
	/// </summary>
	public void FillByPk(Int32 IncidentTraxHistoryLinkID) {
		ClearSelectParameters();
		var IncidentTraxHistoryLinkIDParam = new Parameter(IncidentTraxHistoryLinkIDCol, IncidentTraxHistoryLinkID);
		AddSelectParameter(IncidentTraxHistoryLinkIDParam);
		// SelectWhereText is replaced rather than appended to. Like FillByLk, this method
		// clears earlier select parameters first.
		SelectWhereText                 = " WHERE " + IncidentTraxHistoryLinkIDParam.Clause;
		Fill();
	}

	/// <summary>
	/// Declares two ToOne relations: IncidentTraxHistoryID to IncidentTraxHistory, and
	/// IncidentTraxID to IncidentTrax. Every read constructs new table objects for both.
	/// </summary>
	public override Relation[] ForeignRelations {
		get {
			return new [] {
			new Relation("FR_IncidentTraxHistoryLink.IncidentTraxHistoryID.IncidentTraxHistory", new IncidentTraxHistoryTable(), "IncidentTraxHistory", IncidentTraxHistory.C_INCIDENTTRAXHISTORYID, TableName, IncidentTraxHistoryLink.C_INCIDENTTRAXHISTORYID, "ToOne", "Foreign"),
			new Relation("FR_IncidentTraxHistoryLink.IncidentTraxID.IncidentTrax", new IncidentTraxTable(), "IncidentTrax", IncidentTrax.C_INCIDENTTRAXID, TableName, IncidentTraxHistoryLink.C_INCIDENTTRAXID, "ToOne", "Foreign"),
			};
		}
	}

	/// <summary>
	/// This table declares no parent relation, and ChildRelations below returns an empty array.
	/// </summary>
	public override Relation ParentRelation {
		get { return null; }
	}

	public override Relation[] ChildRelations {
		get { return new Relation[] {
			}; }
	}

	/// <summary>
	/// Follows the same steps as FillByPk but matches on RowID instead of the identity key.
	/// </summary>
	public void FillByLk(Guid RowID) {
		ClearSelectParameters();
		var RowIDParam = new Parameter(RowIDCol, RowID);
		AddSelectParameter(RowIDParam);
		SelectWhereText                 = " WHERE " + RowIDParam.Clause;
		Fill();
	}

	/// <summary>
	/// Takes a row from any table that has a RowID column. If that RowID is DBNull, the method
	/// returns without loading anything. A non-Guid value makes the cast throw
	/// InvalidCastException.
	/// </summary>
	public override void FillByLk(DataRow inRow) {
		if (inRow[IncidentTraxHistoryLink.C_ROWID] == Convert.DBNull) return;
		FillByLk((Guid)inRow[IncidentTraxHistoryLink.C_ROWID]);
	}

	/// <summary>
	/// Formats inRow's RowID into the filter as a quoted string and searches only loaded rows. It
	/// returns the matching DataRow itself, not a wrapper, or null unless exactly one row matches.
	/// </summary>
	public override DataRow SelectByLk(DataRow inRow) {
		DataRow rv = null;
		var rows = DataTable.Select(string.Format("RowID = '{0}'", inRow[IncidentTraxHistoryLink.C_ROWID]));
		if (rows != null && rows.Length == 1) rv  = rows[0];
		return rv;
	}
} // Table
} // Elledor.DataAccess.Model.Incident
