/*
 * Maps the IncidentTraxVerifyHistory table onto an in-memory DataTable and onto the SQL that loads
 * and saves it. A static constructor fills a column dictionary that every instance shares. Each
 * instance's constructor passes the SQL text, key columns and that dictionary to the Table base
 * and adds one DataColumn per database column. SelectLatest, SelectByPk and SelectByLk search only
 * rows already in that DataTable. FillByPk and FillByLk set a WHERE clause and a parameter and
 * then call Fill to load from the database. The Add*Parameters overrides supply parameters for the
 * insert, update and delete statements, and rows are returned wrapped as IncidentTraxVerifyHistory
 * objects.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Table class for the IncidentTraxVerifyHistory table.
	/// </summary>
	public class IncidentTraxVerifyHistoryTable : Table
	{
		/// <summary>
		/// Both values are passed to the base constructor by the instance constructor.
		/// </summary>
		private static readonly string _model = "Incident";
		private static readonly string _tableName = "IncidentTraxVerifyHistory";

		// ADO.NET Stuff
		private static readonly string _selectCommandText =
			"SELECT IncidentTraxVerifyHistoryID, ActivityDate, ExpireDate, IdentityResult, VerifyResult, VerifyReason, Treatment, Issuer, IncidentTraxID, IncidentDeviceID, RowID, RowCreated, RowVersion, RowStatus FROM IncidentTraxVerifyHistory";

		/// <summary>
		/// The insert leaves out IncidentTraxVerifyHistoryID, the identity column, so the database
		/// assigns it; AddInsertParameters likewise adds no parameter for it.
		/// </summary>
		private static readonly string _insertCommandText =
			"INSERT INTO IncidentTraxVerifyHistory(ActivityDate, ExpireDate, IdentityResult, VerifyResult, VerifyReason, Treatment, Issuer, IncidentTraxID, IncidentDeviceID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@ActivityDate, @ExpireDate, @IdentityResult, @VerifyResult, @VerifyReason, @Treatment, @Issuer, @IncidentTraxID, @IncidentDeviceID, @RowID, @RowCreated, @RowVersion, @RowStatus)";

		/// <summary>
		/// Every column except the key is overwritten, and the row is found by
		/// IncidentTraxVerifyHistoryID, which AddUpdateParameters adds after the other thirteen
		/// parameters.
		/// </summary>
		private static readonly string _updateCommandText =
			"UPDATE IncidentTraxVerifyHistory SET ActivityDate = @ActivityDate, ExpireDate = @ExpireDate, IdentityResult = @IdentityResult, VerifyResult = @VerifyResult, VerifyReason = @VerifyReason, Treatment = @Treatment, Issuer = @Issuer, IncidentTraxID = @IncidentTraxID, IncidentDeviceID = @IncidentDeviceID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentTraxVerifyHistoryID = @IncidentTraxVerifyHistoryID";

		/// <summary>
		/// Deletes by primary key only; AddDeleteParameters supplies that single parameter.
		/// </summary>
		private static readonly string _deleteCommandText =
			"DELETE FROM IncidentTraxVerifyHistory WHERE IncidentTraxVerifyHistoryID = @IncidentTraxVerifyHistoryID";

		/// <summary>
		/// Returns the loaded row for the given IncidentTraxID with the newest ActivityDate, or
		/// null when no loaded row matches; it searches only what has already been put in the
		/// DataTable, not the database. For incidentTraxID 42 the filter is IncidentTraxID = 42 and
		/// the sort is ActivityDate desc, so among rows dated 1 March and 3 March the 3 March row
		/// comes first and is returned.
		/// </summary>
		public IncidentTraxVerifyHistory SelectLatest(int incidentTraxID)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(IncidentTraxIDCol.Name).Append(" = ").Append(incidentTraxID);

			DataRow[] rows = _table.Select(sb.ToString(), ActivityDateCol.Name + " desc");

			return rows.Length > 0 ? new IncidentTraxVerifyHistory(this, rows[0]) : null;
		}

		#region Columns

		// Primary Key(s)
		private static readonly string _identityColumn = IncidentTraxVerifyHistory.C_INCIDENTTRAXVERIFYHISTORYID;
		/// <summary>
		/// Single-column primary key, handed to the base class by the instance constructor.
		/// </summary>
		private static readonly string[] _primaryKeyColumns = new string[] { IncidentTraxVerifyHistory.C_INCIDENTTRAXVERIFYHISTORYID };

		/// <summary>
		/// Each Column pairs a database column name with its type name and a parameter name formed
		/// by prefixing the column name with "@", which matches the placeholders in the SQL text
		/// above.
		/// </summary>
		internal static readonly Column IncidentTraxVerifyHistoryIDCol =
			new Column(IncidentTraxVerifyHistory.C_INCIDENTTRAXVERIFYHISTORYID, "Int32", "@" + IncidentTraxVerifyHistory.C_INCIDENTTRAXVERIFYHISTORYID, false, 0, false);

		internal static readonly Column ActivityDateCol =
			new Column(IncidentTraxVerifyHistory.C_ACTIVITYDATE, "DateTime", "@" + IncidentTraxVerifyHistory.C_ACTIVITYDATE, false, 0, true);

		internal static readonly Column ExpireDateCol =
			new Column(IncidentTraxVerifyHistory.C_EXPIREDATE, "DateTime", "@" + IncidentTraxVerifyHistory.C_EXPIREDATE, true, 0, true);

		internal static readonly Column IdentityResultCol =
			new Column(IncidentTraxVerifyHistory.C_IDENTITYRESULT, "Int32", "@" + IncidentTraxVerifyHistory.C_IDENTITYRESULT, false, 0, true);

		internal static readonly Column VerifyResultCol =
			new Column(IncidentTraxVerifyHistory.C_VERIFYRESULT, "Int32", "@" + IncidentTraxVerifyHistory.C_VERIFYRESULT, false, 0, true);

		internal static readonly Column VerifyReasonCol =
			new Column(IncidentTraxVerifyHistory.C_VERIFYREASON, "String", "@" + IncidentTraxVerifyHistory.C_VERIFYREASON, true, 50, true);

		internal static readonly Column TreatmentCol =
			new Column(IncidentTraxVerifyHistory.C_TREATMENT, "Int32", "@" + IncidentTraxVerifyHistory.C_TREATMENT, false, 0, true);

		internal static readonly Column IssuerCol =
			new Column(IncidentTraxVerifyHistory.C_ISSUER, "String", "@" + IncidentTraxVerifyHistory.C_ISSUER, true, 255, true);

		internal static readonly Column IncidentTraxIDCol =
			new Column(IncidentTraxVerifyHistory.C_INCIDENTTRAXID, "Int32", "@" + IncidentTraxVerifyHistory.C_INCIDENTTRAXID, false, 0, false);

		internal static readonly Column IncidentDeviceIDCol =
			new Column(IncidentTraxVerifyHistory.C_INCIDENTDEVICEID, "Int32", "@" + IncidentTraxVerifyHistory.C_INCIDENTDEVICEID, false, 0, false);

		internal static readonly Column RowIDCol =
			new Column(IncidentTraxVerifyHistory.C_ROWID, "Guid", "@" + IncidentTraxVerifyHistory.C_ROWID, false, 0, true);

		internal static readonly Column RowCreatedCol =
			new Column(IncidentTraxVerifyHistory.C_ROWCREATED, "DateTime", "@" + IncidentTraxVerifyHistory.C_ROWCREATED, false, 0, true);

		internal static readonly Column RowVersionCol =
			new Column(IncidentTraxVerifyHistory.C_ROWVERSION, "DateTime", "@" + IncidentTraxVerifyHistory.C_ROWVERSION, false, 0, true);

		internal static readonly Column RowStatusCol =
			new Column(IncidentTraxVerifyHistory.C_ROWSTATUS, "String", "@" + IncidentTraxVerifyHistory.C_ROWSTATUS, false, 1, false);

		/// <summary>
		/// Filled once in the static constructor and assigned to Columns by every instance, so all
		/// tables of this type share the same dictionary object.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		/// <summary>
		/// Positions follow the SELECT column list and the order in which the constructor adds
		/// DataColumns, from IncidentTraxVerifyHistoryID at 0 to RowStatus at 13; for example
		/// Issuer is 7. Reordering one list without the others would make these indexes point at
		/// the wrong column.
		/// </summary>
		public enum ColumnIndex : int
		{
			IncidentTraxVerifyHistoryID,
			ActivityDate,
			ExpireDate,
			IdentityResult,
			VerifyResult,
			VerifyReason,
			Treatment,
			Issuer,
			IncidentTraxID,
			IncidentDeviceID,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}

		/// <summary>
		/// Looks a column up by its exact name; an unknown name leaves the out variable at its
		/// default, so null is returned instead of an exception being thrown.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column column;
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}

		#endregion

		/// <summary>
		/// Static field initializers run before this body, so every Column referenced here already
		/// exists when it is stored in ColumnsDict.
		/// </summary>
		static IncidentTraxVerifyHistoryTable()
		{
			ColumnsDict[IncidentTraxVerifyHistory.C_INCIDENTTRAXVERIFYHISTORYID] = IncidentTraxVerifyHistoryIDCol;
			ColumnsDict[IncidentTraxVerifyHistory.C_ACTIVITYDATE] = ActivityDateCol;
			ColumnsDict[IncidentTraxVerifyHistory.C_EXPIREDATE] = ExpireDateCol;
			ColumnsDict[IncidentTraxVerifyHistory.C_IDENTITYRESULT] = IdentityResultCol;
			ColumnsDict[IncidentTraxVerifyHistory.C_VERIFYRESULT] = VerifyResultCol;
			ColumnsDict[IncidentTraxVerifyHistory.C_VERIFYREASON] = VerifyReasonCol;
			ColumnsDict[IncidentTraxVerifyHistory.C_TREATMENT] = TreatmentCol;
			ColumnsDict[IncidentTraxVerifyHistory.C_ISSUER] = IssuerCol;
			ColumnsDict[IncidentTraxVerifyHistory.C_INCIDENTTRAXID] = IncidentTraxIDCol;
			ColumnsDict[IncidentTraxVerifyHistory.C_INCIDENTDEVICEID] = IncidentDeviceIDCol;
			ColumnsDict[IncidentTraxVerifyHistory.C_ROWID] = RowIDCol;
			ColumnsDict[IncidentTraxVerifyHistory.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[IncidentTraxVerifyHistory.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[IncidentTraxVerifyHistory.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="IncidentTraxVerifyHistoryTable"/> class.
		/// </summary>
		public IncidentTraxVerifyHistoryTable() : base(_model, _tableName)
		{
			// The base class receives the key, the shared column dictionary and the four SQL
			// statements before any DataColumn is added.
			this.IdentityColumn = _identityColumn;
			this.PrimaryKeyColumns = _primaryKeyColumns;
			this.Columns = ColumnsDict;

			this.SelectCommandText = _selectCommandText;
			this.InsertCommandText = _insertCommandText;
			this.UpdateCommandText = _updateCommandText;
			this.DeleteCommandText = _deleteCommandText;

			// Initialize Columns
			DataColumn dcIncidentTraxVerifyHistoryID = new DataColumn(IncidentTraxVerifyHistory.C_INCIDENTTRAXVERIFYHISTORYID, typeof(System.Int32));
			// DataColumns are added in the same order as the ColumnIndex values, so positional
			// access by ColumnIndex lines up with the right column.
			_table.Columns.Add(dcIncidentTraxVerifyHistoryID);

			// Date columns use DataSetDateTime.Utc, so the DataTable holds their values as UTC;
			// the same setting is repeated for ExpireDate, RowCreated and RowVersion.
			DataColumn dcActivityDate = new DataColumn(IncidentTraxVerifyHistory.C_ACTIVITYDATE, typeof(System.DateTime)) { DateTimeMode = DataSetDateTime.Utc };
			_table.Columns.Add(dcActivityDate);

			DataColumn dcExpireDate = new DataColumn(IncidentTraxVerifyHistory.C_EXPIREDATE, typeof(System.DateTime)) { DateTimeMode = DataSetDateTime.Utc };
			_table.Columns.Add(dcExpireDate);

			DataColumn dcIdentityResult = new DataColumn(IncidentTraxVerifyHistory.C_IDENTITYRESULT, typeof(System.Int32));
			_table.Columns.Add(dcIdentityResult);

			DataColumn dcVerifyResult = new DataColumn(IncidentTraxVerifyHistory.C_VERIFYRESULT, typeof(System.Int32));
			_table.Columns.Add(dcVerifyResult);

			DataColumn dcVerifyReason = new DataColumn(IncidentTraxVerifyHistory.C_VERIFYREASON, typeof(System.String));
			_table.Columns.Add(dcVerifyReason);

			DataColumn dcTreatment = new DataColumn(IncidentTraxVerifyHistory.C_TREATMENT, typeof(System.Int32));
			_table.Columns.Add(dcTreatment);

			DataColumn dcIssuer = new DataColumn(IncidentTraxVerifyHistory.C_ISSUER, typeof(System.String));
			_table.Columns.Add(dcIssuer);

			DataColumn dcIncidentTraxID = new DataColumn(IncidentTraxVerifyHistory.C_INCIDENTTRAXID, typeof(System.Int32));
			_table.Columns.Add(dcIncidentTraxID);

			DataColumn dcIncidentDeviceID = new DataColumn(IncidentTraxVerifyHistory.C_INCIDENTDEVICEID, typeof(System.Int32));
			_table.Columns.Add(dcIncidentDeviceID);

			DataColumn dcRowID = new DataColumn(IncidentTraxVerifyHistory.C_ROWID, typeof(System.Guid));
			_table.Columns.Add(dcRowID);

			DataColumn dcRowCreated = new DataColumn(IncidentTraxVerifyHistory.C_ROWCREATED, typeof(System.DateTime)) { DateTimeMode = DataSetDateTime.Utc };
			_table.Columns.Add(dcRowCreated);

			DataColumn dcRowVersion = new DataColumn(IncidentTraxVerifyHistory.C_ROWVERSION, typeof(System.DateTime)) { DateTimeMode = DataSetDateTime.Utc };
			_table.Columns.Add(dcRowVersion);

			DataColumn dcRowStatus = new DataColumn(IncidentTraxVerifyHistory.C_ROWSTATUS, typeof(System.String));
			_table.Columns.Add(dcRowStatus);

		}

		/// <summary>
		/// Creates a new <see cref="IncidentTraxVerifyHistory"/> object.
		///
		/// </summary>
		/// <returns>A new <see cref="IncidentTraxVerifyHistory"/> object.</returns>
		public IncidentTraxVerifyHistory NewRow()
		{
			// DataTable.NewRow builds a row from the table's schema without attaching it;
			// AddNewRow passes it to Add, while a caller of NewRow alone must add it itself.
			DataRow dr = _table.NewRow();
			return new IncidentTraxVerifyHistory(this, dr);
		}

		/// <summary>
		/// Creates a new <see cref="IncidentTraxVerifyHistory"/> object.
		///
		/// </summary>
		/// <returns>A new <see cref="IncidentTraxVerifyHistory"/> object.</returns>
		public IncidentTraxVerifyHistory AddNewRow()
		{
			// Same as NewRow followed by Add, returning the wrapper that was added.
			IncidentTraxVerifyHistory row = this.NewRow();
			Add(row);
			return row;
		}

		/// <summary>
		/// Gets a <see cref="IncidentTraxVerifyHistory"/> object by index.
		///
		/// </summary>
		/// /// <param name="idx">Index.
		/// </param>
		/// <returns>A <see cref="IncidentTraxVerifyHistory"/> object.</returns>
		public IncidentTraxVerifyHistory this[int idx]
		{
			get
			{
				// Wraps the DataRow at idx in a new object on each access; an index outside the
				// loaded rows throws from the DataRowCollection.
				DataRow dr = this.DataTable.Rows[idx];
				IncidentTraxVerifyHistory row = new IncidentTraxVerifyHistory(this, dr);
				return row;
			}
		}

		/// <summary>
		/// Method to retrieve a specific row from the table.
		/// </summary>
		/// <param name="IncidentTraxVerifyHistoryID">Incidenttraxverifyhistoryid.</param>
		/// <returns><see cref="IncidentTraxVerifyHistory"/> if found; <c>null</c> otherwise.</returns>
		public IncidentTraxVerifyHistory SelectByPk(int IncidentTraxVerifyHistoryID)
		{
			IncidentTraxVerifyHistory row = null;
			// Searches only loaded rows, with a filter such as IncidentTraxVerifyHistoryID = '7'
			// for ID 7. A row is returned only when exactly one matches; no match, or more than
			// one, gives null.
			DataRow[] rows = this.DataTable.Select(string.Format("IncidentTraxVerifyHistoryID = '{0}'", IncidentTraxVerifyHistoryID));
			if (rows != null && rows.Length == 1) { row = new IncidentTraxVerifyHistory(this, rows[0]); }
			return row;
		}

		// override this method to add parameters

		/// <summary>
		/// Adds the insert parameters to the <see cref="DbCommand" />.
		/// <param name="command"><see cref="DbCommand"/></param>
		/// <param name="conn"><see cref="DbConnection"/></param>
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			// Parameters are added in the same order as the placeholders in the INSERT text,
			// thirteen in all, with none for the identity column.
			AddParameter(command, ActivityDateCol);
			AddParameter(command, ExpireDateCol);
			AddParameter(command, IdentityResultCol);
			AddParameter(command, VerifyResultCol);
			AddParameter(command, VerifyReasonCol);
			AddParameter(command, TreatmentCol);
			AddParameter(command, IssuerCol);
			AddParameter(command, IncidentTraxIDCol);
			AddParameter(command, IncidentDeviceIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Adds the update parameters to the <see cref="DbCommand" />.
		/// <param name="command"><see cref="DbCommand"/></param>
		/// <param name="conn"><see cref="DbConnection"/></param>
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			// The first thirteen parameters set the columns; the key parameter comes last and
			// feeds the WHERE clause.
			AddParameter(command, ActivityDateCol);
			AddParameter(command, ExpireDateCol);
			AddParameter(command, IdentityResultCol);
			AddParameter(command, VerifyResultCol);
			AddParameter(command, VerifyReasonCol);
			AddParameter(command, TreatmentCol);
			AddParameter(command, IssuerCol);
			AddParameter(command, IncidentTraxIDCol);
			AddParameter(command, IncidentDeviceIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, IncidentTraxVerifyHistoryIDCol);
		}

		/// <summary>
		/// Adds the delete parameters to the <see cref="DbCommand" />.
		/// <param name="command"><see cref="DbCommand"/></param>
		/// <param name="conn"><see cref="DbConnection"/></param>
		/// </summary>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, IncidentTraxVerifyHistoryIDCol);
		}

		/// <summary>
		/// Returns a <c>Typed</c><see cref="IList{IncidentTraxVerifyHistory}"/> object representing the rows
		/// of this table. This method returns a wrapper of the inner <see cref="DataTable"/> that is
		/// specifically typed to the type of rows in this table.
		///</summary>
		public IList<IncidentTraxVerifyHistory> Rows
		{
			// A new read-only wrapper is built on each access; it reads the table's current rows,
			// and each indexed item is a fresh IncidentTraxVerifyHistory.
			get { return new TypedReadOnlyTableWrapper(this); }
		}


		/// <summary>
		/// Fills a <see cref="IncidentTraxVerifyHistoryTable"/> with the record matching the primary key.
		/// </summary>
		public void FillByPk(int IncidentTraxVerifyHistoryID)
		{
			// Earlier select parameters are removed first so that only the key parameter goes into
			// this fill.
			this.ClearSelectParameters();
			Parameter pIncidentTraxVerifyHistoryID = new Parameter(IncidentTraxVerifyHistoryIDCol, IncidentTraxVerifyHistoryID);
			AddSelectParameter(pIncidentTraxVerifyHistoryID);

			// Build a new WHERE clause
			SelectWhereText = " WHERE " + pIncidentTraxVerifyHistoryID.Clause;
			// Fill runs after the WHERE clause and parameter are set, so the statement it issues
			// is limited to this key.
			Fill();
		}

		/// <summary>
		/// Gets the <c>Foreign</c><see cref="Relation"/> objects.
		/// </summary>
		public override Relation[] ForeignRelations
		{
			get
			{
				// Each access builds new IncidentTraxTable and IncidentDeviceTable instances. The
				// relations link IncidentTraxID and IncidentDeviceID here to the matching key
				// column of those tables.
				return new Relation[]
				{
					new Relation("FR_IncidentTraxVerifyHistory.IncidentTraxID.IncidentTrax", new IncidentTraxTable(), "IncidentTrax", IncidentTrax.C_INCIDENTTRAXID, this.TableName, IncidentTraxVerifyHistory.C_INCIDENTTRAXID, "ToOne", "Foreign"),
					new Relation("FR_IncidentTraxVerifyHistory.IncidentDeviceID.IncidentDevice", new IncidentDeviceTable(), "IncidentDevice", IncidentDevice.C_INCIDENTDEVICEID, this.TableName, IncidentTraxVerifyHistory.C_INCIDENTDEVICEID, "ToOne", "Foreign")
				};
			}
		}

		/// <summary>
		/// Gets the parent <c>Many-to-Many</c><see cref="Relation"/> object.
		/// </summary>
		public override Relation ParentRelation
		{
			get
			{
				// No many-to-many parent relation is defined for this table.
				return null;
			}
		}

		/// <summary>
		/// Gets the child <c>Peer</c><see cref="Relation"/> objects.
		/// </summary>
		public override Relation[] ChildRelations
		{
			get
			{
				// An empty array rather than null, so a loop over the child relations simply does
				// nothing.
				return new Relation[]
				{
				};
			}
		}

		#region LegacyKey Methods

		/// <summary>
		/// Loads the rows whose RowID equals the given Guid, building the WHERE clause from the
		/// parameter's Clause the same way FillByPk does.
		/// </summary>
		public void FillByLk(Guid RowID)
		{
			// Select parameters are cleared first so a parameter from an earlier fill is not sent
			// along with RowID. FillByPk clears them in the same way.
			this.ClearSelectParameters();
			Parameter pRowID = new Parameter(RowIDCol, RowID);
			AddSelectParameter(pRowID);

			// Build a new WHERE clause
			SelectWhereText = " WHERE " + pRowID.Clause;
			Fill();
		}

		public override void FillByLk(DataRow inRow)
		{
			// A row without a RowID value returns without filling, so the table keeps whatever
			// rows it already held.
			if (inRow[IncidentTraxVerifyHistory.C_ROWID] == DBNull.Value) { return; }
			FillByLk((Guid)inRow[IncidentTraxVerifyHistory.C_ROWID]);
		}

		public override DataRow SelectByLk(DataRow inRow)
		{
			DataRow row = null;
			// Matches loaded rows on the RowID value of inRow, written into the filter as quoted
			// text; like SelectByPk, it returns the row only when exactly one matches and
			// otherwise returns null.
			DataRow[] rows = this.DataTable.Select(string.Format("RowID = '{0}'", inRow[IncidentTraxVerifyHistory.C_ROWID]));
			if (rows != null && rows.Length == 1) { row = rows[0]; }
			return row;
		}
		#endregion

		#region ReturnTable

		/// <summary>
		/// Gives IList access to the rows: the indexer builds a new IncidentTraxVerifyHistory
		/// around the DataRow at that index, and assignment through it goes to NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper:ReadOnlyTableWrapper<IncidentTraxVerifyHistory>
		{
			public TypedReadOnlyTableWrapper(Table table):base(table)
			{
			}
			public override IncidentTraxVerifyHistory this[int index]
			{
				get
				{
					return new IncidentTraxVerifyHistory(this.Table, this.Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}
		#endregion
	}
}
