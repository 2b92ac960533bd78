/*
 * Maps the IncidentCredential database table onto an in-memory DataTable and wraps its rows as
 * typed IncidentCredential objects. The static constructor registers the static Column descriptors
 * in ColumnsDict. Each instance then hands those descriptors, the key settings and four SQL texts
 * to the base Table, and builds matching DataColumns. The Fill methods add a select Parameter and
 * set SelectWhereText before calling Fill, and the Add*Parameters overrides supply parameters in
 * the order of the SQL placeholders. AddIncidentCredential works out a print count from the stored
 * rows for the same IncidentTraxID, then adds and saves one row, while OnPreUpdate puts a single
 * space into blank AccessRole and AccessLevel values.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using Elledor.DataAccess.Common;
namespace Elledor.DataAccess.Model.Incident
{
	//Typed Table
	public class IncidentCredentialTable : Table, IPrePostUpdate
	{
		private static readonly string _model = "Incident";
		private static readonly string _tableName = "IncidentCredential";
		/// <summary>
		/// IncidentCredentialID is both the identity column and the only primary key column, which
		/// is why the insert SQL and AddInsertParameters leave it out.
		/// </summary>
		private static readonly string _identityColumn = IncidentCredential.C_INCIDENTCREDENTIALID;
		private static readonly string[] _primaryKeyColumns = { IncidentCredential.C_INCIDENTCREDENTIALID };
		/// <summary>
		/// Each descriptor's parameter name is "@" plus the column name, so it must match the
		/// placeholders written into the SQL texts below; renaming a column means changing both
		/// places.
		/// </summary>
		internal static readonly Column IncidentCredentialIDCol = new Column(IncidentCredential.C_INCIDENTCREDENTIALID, "Int32", "@" + IncidentCredential.C_INCIDENTCREDENTIALID, false, 0, false);
		internal static readonly Column IdentityCodeCol = new Column(IncidentCredential.C_IDENTITYCODE, "String", "@" + IncidentCredential.C_IDENTITYCODE, true, 20, true);
		internal static readonly Column IssueDateCol = new Column(IncidentCredential.C_ISSUEDATE, "DateTime", "@" + IncidentCredential.C_ISSUEDATE, false, 0, true);
		internal static readonly Column ExpireDateCol = new Column(IncidentCredential.C_EXPIREDATE, "DateTime", "@" + IncidentCredential.C_EXPIREDATE, true, 0, true);
		internal static readonly Column AccessRoleCol = new Column(IncidentCredential.C_ACCESSROLE, "String", "@" + IncidentCredential.C_ACCESSROLE, false, 25, true);
		internal static readonly Column AccessLevelCol = new Column(IncidentCredential.C_ACCESSLEVEL, "String", "@" + IncidentCredential.C_ACCESSLEVEL, false, 25, true);
		internal static readonly Column SourceCodeCol = new Column(IncidentCredential.C_SOURCECODE, "String", "@" + IncidentCredential.C_SOURCECODE, false, 10, true);
		internal static readonly Column PrintCountCol = new Column(IncidentCredential.C_PRINTCOUNT, "Int32", "@" + IncidentCredential.C_PRINTCOUNT, false, 0, true);
		internal static readonly Column IncidentTraxIDCol = new Column(IncidentCredential.C_INCIDENTTRAXID, "Int32", "@" + IncidentCredential.C_INCIDENTTRAXID, false, 0, false);
		internal static readonly Column IncidentDeviceIDCol = new Column(IncidentCredential.C_INCIDENTDEVICEID, "Int32", "@" + IncidentCredential.C_INCIDENTDEVICEID, false, 0, false);
		internal static readonly Column RowIDCol = new Column(IncidentCredential.C_ROWID, "Guid", "@" + IncidentCredential.C_ROWID, false, 0, true);
		internal static readonly Column RowCreatedCol = new Column(IncidentCredential.C_ROWCREATED, "DateTime", "@" + IncidentCredential.C_ROWCREATED, false, 0, true);
		internal static readonly Column RowVersionCol = new Column(IncidentCredential.C_ROWVERSION, "DateTime", "@" + IncidentCredential.C_ROWVERSION, false, 0, true);
		internal static readonly Column RowStatusCol = new Column(IncidentCredential.C_ROWSTATUS, "String", "@" + IncidentCredential.C_ROWSTATUS, false, 1, false);
		/// <summary>
		/// Static and filled once by the static constructor; the same dictionary object is assigned
		/// to Columns on every instance, so changing it affects all tables of this type.
		/// </summary>
		internal static readonly IDictionary<string,Column> ColumnsDict = new Dictionary<string,Column>();
		static IncidentCredentialTable()
		{
			ColumnsDict[IncidentCredential.C_INCIDENTCREDENTIALID] = IncidentCredentialIDCol;
			ColumnsDict[IncidentCredential.C_IDENTITYCODE] = IdentityCodeCol;
			ColumnsDict[IncidentCredential.C_ISSUEDATE] = IssueDateCol;
			ColumnsDict[IncidentCredential.C_EXPIREDATE] = ExpireDateCol;
			ColumnsDict[IncidentCredential.C_ACCESSROLE] = AccessRoleCol;
			ColumnsDict[IncidentCredential.C_ACCESSLEVEL] = AccessLevelCol;
			ColumnsDict[IncidentCredential.C_SOURCECODE] = SourceCodeCol;
			ColumnsDict[IncidentCredential.C_PRINTCOUNT] = PrintCountCol;
			ColumnsDict[IncidentCredential.C_INCIDENTTRAXID] = IncidentTraxIDCol;
			ColumnsDict[IncidentCredential.C_INCIDENTDEVICEID] = IncidentDeviceIDCol;
			ColumnsDict[IncidentCredential.C_ROWID] = RowIDCol;
			ColumnsDict[IncidentCredential.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[IncidentCredential.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[IncidentCredential.C_ROWSTATUS] = RowStatusCol;
		}
		/// <summary>
		/// TryGetValue leaves result at its default, so an unknown name returns null rather than
		/// throwing; a null name still throws ArgumentNullException from the dictionary.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column result;
			ColumnsDict.TryGetValue(name, out result);
			return result;
		}
		/// <summary>
		/// Carries no WHERE clause; the Fill methods set SelectWhereText to the filter they need.
		/// </summary>
		private static readonly string _selectCommandText = "SELECT IncidentCredentialID, IdentityCode, IssueDate, ExpireDate, AccessRole, AccessLevel, SourceCode, PrintCount, IncidentTraxID, IncidentDeviceID, RowID, RowCreated, RowVersion, RowStatus FROM IncidentCredential";
		private static readonly string _insertCommandText = "INSERT INTO IncidentCredential(IdentityCode, IssueDate, ExpireDate, AccessRole, AccessLevel, SourceCode, PrintCount, IncidentTraxID, IncidentDeviceID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IdentityCode, @IssueDate, @ExpireDate, @AccessRole, @AccessLevel, @SourceCode, @PrintCount, @IncidentTraxID, @IncidentDeviceID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		/// <summary>
		/// All non-key columns are overwritten, and the row is matched by IncidentCredentialID,
		/// whose parameter AddUpdateParameters adds last.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE IncidentCredential SET IdentityCode = @IdentityCode, IssueDate = @IssueDate, ExpireDate = @ExpireDate, AccessRole = @AccessRole, AccessLevel = @AccessLevel, SourceCode = @SourceCode, PrintCount = @PrintCount, IncidentTraxID = @IncidentTraxID, IncidentDeviceID = @IncidentDeviceID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentCredentialID = @IncidentCredentialID";
		private static readonly string _deleteCommandText = "DELETE FROM IncidentCredential WHERE IncidentCredentialID = @IncidentCredentialID";
		public IncidentCredentialTable() : base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
			// The columns are added in the same order as the SELECT list and the Cols enum, and
			// the four DateTime columns use UTC mode.
			_table.Columns.Add(new DataColumn(IncidentCredential.C_INCIDENTCREDENTIALID, typeof(int) ));
			_table.Columns.Add(new DataColumn(IncidentCredential.C_IDENTITYCODE, typeof(string) ));
			_table.Columns.Add(new DataColumn(IncidentCredential.C_ISSUEDATE, typeof(DateTime) ){DateTimeMode = DataSetDateTime.Utc});
			_table.Columns.Add(new DataColumn(IncidentCredential.C_EXPIREDATE, typeof(DateTime) ){DateTimeMode = DataSetDateTime.Utc});
			_table.Columns.Add(new DataColumn(IncidentCredential.C_ACCESSROLE, typeof(string) ));
			_table.Columns.Add(new DataColumn(IncidentCredential.C_ACCESSLEVEL, typeof(string) ));
			_table.Columns.Add(new DataColumn(IncidentCredential.C_SOURCECODE, typeof(string) ));
			_table.Columns.Add(new DataColumn(IncidentCredential.C_PRINTCOUNT, typeof(int) ));
			_table.Columns.Add(new DataColumn(IncidentCredential.C_INCIDENTTRAXID, typeof(int) ));
			_table.Columns.Add(new DataColumn(IncidentCredential.C_INCIDENTDEVICEID, typeof(int) ));
			_table.Columns.Add(new DataColumn(IncidentCredential.C_ROWID, typeof(Guid) ));
			_table.Columns.Add(new DataColumn(IncidentCredential.C_ROWCREATED, typeof(DateTime) ){DateTimeMode = DataSetDateTime.Utc});
			_table.Columns.Add(new DataColumn(IncidentCredential.C_ROWVERSION, typeof(DateTime) ){DateTimeMode = DataSetDateTime.Utc});
			_table.Columns.Add(new DataColumn(IncidentCredential.C_ROWSTATUS, typeof(string) ));
		}
		/// <summary>
		/// The DataRow is created by the DataTable but not added to it, so the returned entity
		/// stays detached until Add is called, as AddNewRow does.
		/// </summary>
		public IncidentCredential NewRow()
		{
			var row = _table.NewRow();
			return new IncidentCredential(this, row);
		}
		public IncidentCredential AddNewRow()
		{
			var result = NewRow();
			Add(result);
			return result;
		}
		/// <summary>
		/// Each read builds a fresh wrapper over the same DataRow; an index outside the loaded rows
		/// throws from DataRowCollection.
		/// </summary>
		public IncidentCredential this[int idx]
		{
			get
			{
				var row = DataTable.Rows[idx];
				var result = new IncidentCredential(this, row);
				return result;
			}
		}
		/// <summary>
		/// Searches only rows already loaded, not the database, and the number is quoted, so 42
		/// gives the filter "IncidentCredentialID = '42'". Returns null unless exactly one row
		/// matches.
		/// </summary>
		public IncidentCredential SelectByPk(int IncidentCredentialID)
		{
			IncidentCredential result = null;
			var rows = DataTable.Select(String.Format("IncidentCredentialID = '{0}'", IncidentCredentialID));
			if(rows != null && rows.Length == 1)
				result = new IncidentCredential(this, rows[0]);
			return result;
		}
		/// <summary>
		/// The thirteen parameters follow the VALUES placeholder order of the insert text, without
		/// the identity column.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, IdentityCodeCol);
			AddParameter(command, IssueDateCol);
			AddParameter(command, ExpireDateCol);
			AddParameter(command, AccessRoleCol);
			AddParameter(command, AccessLevelCol);
			AddParameter(command, SourceCodeCol);
			AddParameter(command, PrintCountCol);
			AddParameter(command, IncidentTraxIDCol);
			AddParameter(command, IncidentDeviceIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}
		/// <summary>
		/// The same thirteen parameters as the insert, then IncidentCredentialID for the WHERE
		/// clause.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, IdentityCodeCol);
			AddParameter(command, IssueDateCol);
			AddParameter(command, ExpireDateCol);
			AddParameter(command, AccessRoleCol);
			AddParameter(command, AccessLevelCol);
			AddParameter(command, SourceCodeCol);
			AddParameter(command, PrintCountCol);
			AddParameter(command, IncidentTraxIDCol);
			AddParameter(command, IncidentDeviceIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, IncidentCredentialIDCol);
		}
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, IncidentCredentialIDCol);
		}
		/// <summary>
		/// The member order matches the DataColumn order in the constructor, so each value equals
		/// its column index; for example, PrintCount is 7.
		/// </summary>
		public enum Cols
		{
			IncidentCredentialID,
			IdentityCode,
			IssueDate,
			ExpireDate,
			AccessRole,
			AccessLevel,
			SourceCode,
			PrintCount,
			IncidentTraxID,
			IncidentDeviceID,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}
		/// <summary>
		/// A read-only typed view: the getter wraps the live DataRow at that index, and the setter
		/// calls NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentCredential>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }
			public override IncidentCredential this[int index]
			{
				get { return new IncidentCredential(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
		/// <summary>
		/// A new wrapper is returned on each access, but it reads the table's current rows, so it
		/// shows rows added or cleared later.
		/// </summary>
		public IList<IncidentCredential> Rows { get { return new TypedReadOnlyTableWrapper(this); } }
		/// <summary>
		/// Builds one Parameter on the identity column, turns its Clause into the WHERE text and
		/// loads the matching rows through Fill.
		/// </summary>
		public void FillByPk(int IncidentCredentialID)
		{
			var param = new Parameter(IncidentCredentialIDCol, IncidentCredentialID);
			AddSelectParameter(param);
			SelectWhereText = " WHERE " + param.Clause;
			Fill();
		}
		/// <summary>
		/// Builds a new array and new IncidentTraxTable and IncidentDeviceTable objects on each
		/// access, with one to-one link from IncidentTraxID and one from IncidentDeviceID.
		/// </summary>
		public override Relation[] ForeignRelations { get { return new[]  {
			new Relation("FR_IncidentCredential.IncidentTraxID.IncidentTrax", new IncidentTraxTable(), "IncidentTrax", IncidentTrax.C_INCIDENTTRAXID, TableName, IncidentCredential.C_INCIDENTTRAXID, "ToOne","Foreign"),
			new Relation("FR_IncidentCredential.IncidentDeviceID.IncidentDevice", new IncidentDeviceTable(), "IncidentDevice", IncidentDevice.C_INCIDENTDEVICEID, TableName, IncidentCredential.C_INCIDENTDEVICEID, "ToOne","Foreign")
		};  } }
		public override Relation ParentRelation { get { return null; } }
		/// <summary>
		/// The table has no child relations, so this is an empty array rather than null.
		/// </summary>
		public override Relation[] ChildRelations { get { return new Relation[0];  } }
		/// <summary>
		/// Uses RowID as the lookup key. Earlier select parameters are cleared first so that only
		/// the RowID filter is added before Fill.
		/// </summary>
		public void FillByLk(Guid RowID)
		{
			ClearSelectParameters();
			var param = new Parameter(RowIDCol, RowID);
			AddSelectParameter(param);
			SelectWhereText = " WHERE " + param.Clause;
			Fill();
		}
		/// <summary>
		/// A row whose RowID is DBNull cannot be looked up, so the method returns without loading
		/// anything; otherwise the value is cast to Guid.
		/// </summary>
		public override void FillByLk(DataRow inRow)
		{
			if(inRow[IncidentCredential.C_ROWID] == Convert.DBNull)
				return;
			FillByLk((Guid)inRow[IncidentCredential.C_ROWID]);
		}
		/// <summary>
		/// Matches against loaded rows only, putting the incoming RowID into a quoted filter, and
		/// returns null unless exactly one row matches.
		/// </summary>
		public override DataRow SelectByLk(DataRow inRow)
		{
			DataRow result = null;
			var rows = DataTable.Select(String.Format("RowID = '{0}'", inRow[IncidentCredential.C_ROWID]));
			if(rows != null && rows.Length == 1)
				result = rows[0];
			return result;
		}
		/// <summary>
		/// Fills the IncidentCredential table with the rows for the matching IncidentTraxID
		/// </summary>
		/// <param name="incidentTraxID"></param>
		public void FillByIncidentTraxID(int incidentTraxID)
		{
			// Passes false, so no ORDER BY is added.
			FillByIncidentTraxID(incidentTraxID, false);
		}
		/// <summary>
		/// Fills the IncidentCredential table with the rows for the matching IncidentTraxID
		/// </summary>
		/// <param name="incidentTraxID"></param>
		/// <param name="DecendingIssueDate">set true to organize by DESC issue date</param>
		public void FillByIncidentTraxID(int incidentTraxID, bool DecendingIssueDate)
		{
			try
			{
				// Clear is called before the parameter and WHERE text are built for this fill.
				Clear();
				Parameter param = new Parameter(IncidentTraxIDCol, incidentTraxID);
				AddSelectParameter(param);
				StringBuilder sb = new StringBuilder(" WHERE ");
				sb.Append(param.Clause);
				// With true, the text becomes " WHERE " plus the parameter clause plus " ORDER BY
				// IssueDate DESC".
				if(DecendingIssueDate)
					sb.Append(String.Format(" ORDER BY {0} DESC", IncidentCredential.C_ISSUEDATE));
				SelectWhereText = sb.ToString();
				Fill();
			}
			catch(Exception ex)
			{
				// Any failure is rethrown as an ApplicationException that carries only the
				// original message; the inner exception is not attached.
				throw new ApplicationException(String.Format("IncidentCredentialTable " +
					"FillByIncidentTraxID Error:\n{0}", ex.Message));
			}
		}
		/// <summary>
		/// Adds a new row and saves it to the IncidentCredential table with the specified incidentTraxID.
		/// Sets the PrintCount to 0 if CredentialPrinted is false; otherwise the print count is set to 1
		/// greater than the highest existing print count, or 1 if there is none.
		/// </summary>
		/// <param name="IncidentTraxID"></param>
		/// <param name="IncidentDeviceID"></param>
		/// <param name="IdentityCode"></param>
		/// <param name="IssueDate"></param>
		/// <param name="ExpireDate"></param>
		/// <param name="AccessLevel"></param>
		/// <param name="AccessRole"></param>
		/// <param name="SourceCode"></param>
		/// <param name="CredentialPrinted"></param>
		/// <returns>IncidentCredential entity</returns>
		public IncidentCredential AddIncidentCredential(int IncidentTraxID, int IncidentDeviceID, string IdentityCode,
			DateTime IssueDate, DateTime ExpireDate, string AccessLevel, string AccessRole,
			string SourceCode, bool CredentialPrinted)
		{
			IncidentCredential result = null;
			// Stays 0 when CredentialPrinted is false, so the stored rows are not read at all in
			// that case.
			int PrintCount = 0;
			try
			{
				if(CredentialPrinted)
				{
					// Loads every stored credential for this IncidentTraxID so the highest
					// existing PrintCount can be found.
					FillByIncidentTraxID(IncidentTraxID);
					// A DataView sorted by PrintCount descending puts the highest count first; for
					// stored counts 1, 3 and 2 the new count is 3 + 1 = 4. With no rows, the count
					// is 1.
					if(DataTable.Rows.Count > 0)
						PrintCount = Convert.ToInt32(new DataView(DataTable, String.Empty,
							String.Format("{0} DESC", IncidentCredential.C_PRINTCOUNT), DataViewRowState.CurrentRows)[0][IncidentCredential.C_PRINTCOUNT]) + 1;
					else
						PrintCount = 1;
					// Removes the loaded rows, so the Update below has only the new row to send
					// and does not touch the rows that were read.
					DataTable.Clear();
				}
				// RowID, RowCreated, RowVersion and RowStatus are not set here.
				result = NewRow();
				result.IncidentTraxID = IncidentTraxID;
				result.IssueDate = IssueDate;
				result.ExpireDate = ExpireDate;
				result.IncidentDeviceID = IncidentDeviceID;
				result.IdentityCode = IdentityCode;
				result.AccessLevel = AccessLevel;
				result.AccessRole = AccessRole;
				result.SourceCode = SourceCode;
				result.PrintCount = PrintCount;
				// The row is added and then saved at once, so a failed save surfaces through the
				// catch below.
				Add(result);
				Update();
			}
			catch(Exception ex)
			{
				// Wraps any failure in an ApplicationException with the original message only.
				throw new ApplicationException(String.Format("IncidentCredentialTable " +
					"AddUpdateIncidentCredential Error:\n{0}", ex.Message));
			}
			// Returns only when Add and Update have both completed; a failure throws instead of
			// returning null.
			return result;
		}
		/// <summary>
		/// This event is called before the update....Use it to perform any pre-update validation
		/// or set any default values that need to be set.
		/// </summary>
		/// <param name="insertCommand"></param>
		/// <param name="deleteCommand"></param>
		/// <param name="updateCommand"></param>
		/// <param name="connection"></param>
		public void OnPreUpdate(DbCommand insertCommand, DbCommand deleteCommand,
														DbCommand updateCommand, DbConnection connection)
		{
			// Need to make sure that the AccessRole and AccessLevel
			// table fields are not null...if they are replace with a
			// single blank character string
			if(DataTable.Rows.Count > 0)
			{
				// Both column indexes are looked up once, outside the row loop.
				int ARKey = DataTable.Columns.IndexOf(IncidentCredential.C_ACCESSROLE);
				int ALevelKey = DataTable.Columns.IndexOf(IncidentCredential.C_ACCESSLEVEL);
				for(int i = 0; i < DataTable.Rows.Count; i++)
				{
					// A deleted row's current values cannot be read (DataRow throws
					// DeletedRowInaccessibleException), so those rows are skipped.
					if(DataTable.Rows[i].RowState == DataRowState.Deleted)
						continue;
					// The first test catches null and empty values and, through the short-circuit,
					// keeps Trim from being called on null; the second catches whitespace-only
					// values. So "" and "   " both become " ".
					if(String.IsNullOrEmpty(DataUtility.ReadString(DataTable.Rows[i][ARKey])) ||
						String.IsNullOrEmpty(DataUtility.ReadString(DataTable.Rows[i][ARKey]).Trim()))
						DataTable.Rows[i][ARKey] = " ";
					// Applies the same blank-to-single-space rule to AccessLevel.
					if(String.IsNullOrEmpty(DataUtility.ReadString(DataTable.Rows[i][ALevelKey])) ||
						String.IsNullOrEmpty(DataUtility.ReadString(DataTable.Rows[i][ALevelKey]).Trim()))
						DataTable.Rows[i][ALevelKey] = " ";
				}
			}
		}
		/// <summary>
		/// This event is called after the update has completed...use it to perform any clean-up,
		/// or post processing that needs to happen
		/// </summary>
		public void OnPostUpdate()
		{
		}
	}
}
