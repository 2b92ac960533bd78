/*
 * Maps the TraxQualification table, which links a TraxID to IdentityCode strings, onto an
 * in-memory DataTable through the Table base class. Column metadata, command texts and the
 * name-to-column dictionary are static and built once; each instance constructor hands them to the
 * base and builds a matching DataTable schema. Fill methods set a WHERE text or a whole SELECT
 * text and then call Fill. The Resolve and Update methods load a TraxID's stored codes, delete
 * rows whose code is not in the incoming list and add the missing ones before calling Update. The
 * protected Add*Parameters overrides add parameters in the same order as the placeholders in the
 * command texts.
 */
using System.Data;
using Elledor.DataAccess.Common;
using System;
using System.Collections.Generic;
using System.Text;

namespace Elledor.DataAccess.Model.Incident {
	/// <summary>
	/// Database Table Object for Database Table "TraxQualification".
	/// </summary>
	public class TraxQualificationTable : Table {

		#region Public Columns

		/// <summary>
		/// Ordinals follow the column order of the select text and of the DataTable columns added
		/// in the instance constructor, 0 through 6.
		/// </summary>
		public enum ColumnOrdinal {
			TraxQualificationID=0,
			IdentityCode=1,
			TraxID=2,
			RowID=3,
			RowCreated=4,
			RowVersion=5,
			RowStatus=6
		}

		#endregion Public Columns

		#region Private Fields

		private static readonly string _model = "Incident";
		private static readonly string _tableName = "TraxQualification";
		/// <summary>
		/// The identity column is left out of the insert text and is used as the WHERE key in the
		/// update and delete texts.
		/// </summary>
		private static readonly string _identityColumn = TraxQualification.C_TRAXQUALIFICATIONID;
		private static readonly string[] _primaryKeyColumns = new string[] { TraxQualification.C_TRAXQUALIFICATIONID };

		#region Columns

		/// <summary>
		/// Each parameter name is "@" plus the column name, which matches the placeholders in the
		/// command texts below.
		/// </summary>
		internal static readonly Column TraxQualificationIDCol = new Column(TraxQualification.C_TRAXQUALIFICATIONID, "Int32", "@" + TraxQualification.C_TRAXQUALIFICATIONID, false, 0, false);
		internal static readonly Column IdentityCodeCol = new Column(TraxQualification.C_IDENTITYCODE, "String", "@" + TraxQualification.C_IDENTITYCODE, false, 10, true);
		internal static readonly Column TraxIDCol = new Column(TraxQualification.C_TRAXID, "Int32", "@" + TraxQualification.C_TRAXID, false, 0, false);
		internal static readonly Column RowIDCol = new Column(TraxQualification.C_ROWID, "Guid", "@" + TraxQualification.C_ROWID, false, 0, false);
		internal static readonly Column RowCreatedCol = new Column(TraxQualification.C_ROWCREATED, "DateTime", "@" + TraxQualification.C_ROWCREATED, false, 0, true);
		internal static readonly Column RowVersionCol = new Column(TraxQualification.C_ROWVERSION, "DateTime", "@" + TraxQualification.C_ROWVERSION, false, 0, true);
		internal static readonly Column RowStatusCol = new Column(TraxQualification.C_ROWSTATUS, "String", "@" + TraxQualification.C_ROWSTATUS, false, 1, false);
		/// <summary>
		/// Filled by the static constructor and assigned by reference to Columns in every instance,
		/// so all instances share this one dictionary.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		#endregion Columns

		#region Commands

		private static readonly string _selectCommandText = "SELECT TraxQualificationID, IdentityCode, TraxID, RowID, RowCreated, RowVersion, RowStatus FROM TraxQualification";
		private static readonly string _insertCommandText = "INSERT INTO TraxQualification(IdentityCode, TraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IdentityCode, @TraxID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText = "UPDATE TraxQualification SET IdentityCode = @IdentityCode, TraxID = @TraxID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxQualificationID = @TraxQualificationID";
		private static readonly string _deleteCommandText = "DELETE FROM TraxQualification WHERE TraxQualificationID = @TraxQualificationID";

		#endregion Commands

		#endregion Private Fields

		#region Constructors

		/// <summary>
		/// Runs before the first use of the type, so GetColumn and every instance see all seven
		/// entries.
		/// </summary>
		static TraxQualificationTable() {
			ColumnsDict[TraxQualification.C_TRAXQUALIFICATIONID] = TraxQualificationIDCol;
			ColumnsDict[TraxQualification.C_IDENTITYCODE] = IdentityCodeCol;
			ColumnsDict[TraxQualification.C_TRAXID] = TraxIDCol;
			ColumnsDict[TraxQualification.C_ROWID] = RowIDCol;
			ColumnsDict[TraxQualification.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[TraxQualification.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[TraxQualification.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Exposing the internal columns to the outside world.
		/// </summary>
		public static Column GetColumn(string name) {
			Column column;
			// An unknown name leaves column null, so GetColumn returns null rather than throwing;
			// the lookup uses the default case-sensitive comparer, so the name must match exactly.
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public TraxQualificationTable() : base(_model, _tableName) {
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
			_table.Columns.Add(new DataColumn(TraxQualification.C_TRAXQUALIFICATIONID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxQualification.C_IDENTITYCODE, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxQualification.C_TRAXID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxQualification.C_ROWID, typeof(Guid)));
			// RowCreated and RowVersion are both held in UTC mode.
			_table.Columns.Add(new DataColumn(TraxQualification.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxQualification.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxQualification.C_ROWSTATUS, typeof(String)));
		}

		#endregion Constructors

		#region New Methods

		/// <summary>
		/// Empty or null codes are skipped, and each remaining code goes through
		/// AddTraxQualificationRow, which runs its own query and may write a row. A repeated code,
		/// as in ["A","","A"], is looked up again after the first call's Update, so the list can
		/// hold two entries for "A".
		/// </summary>
		public List<TraxQualification> AddTraxQualifications(int traxID, IList<string> qualList) {
			List<TraxQualification> list = new List<TraxQualification>();
			foreach (string qual in qualList) {
				if (String.IsNullOrEmpty(qual)) continue;
				TraxQualification trow = AddTraxQualificationRow(traxID, qual);
				if (trow != null) list.Add(trow);
			}
			return list;
		}

		/// <summary>
		/// Takes the shared table from the cache and clears it before delegating, so the instance
		/// method starts from an empty table.
		/// </summary>
		public static bool ResolveTraxQualifications(int traxID, IEnumerable<string> qualifications, TableCache tc) {
			if (qualifications == null) throw new ArgumentNullException("qualifications");
			if (tc == null) throw new ArgumentNullException("tc");

			TraxQualificationTable table = tc.GetTable<TraxQualificationTable>(false);
			table.Clear();
			return table.ResolveTraxQualifications(traxID, qualifications);
		}

		/// <summary>
		/// Incoming codes are deduplicated by their uppercase form, and new rows are stored in
		/// uppercase. For example, stored "ABC" and "XYZ" with input ["abc", "def", ""] gives the
		/// keys ABC and DEF. ABC is crossed off, the XYZ row is deleted, a DEF row is added, and
		/// the method returns true after calling Update. A null list returns false with no query.
		/// </summary>
		public bool ResolveTraxQualifications(int traxID, IEnumerable<string> qualList) {
			bool updated = false;
			if (qualList == null) return updated;

			try {
				//--- Create a dictionary to prevent input of repeated data.
				Dictionary<string, string> dict = new Dictionary<string,string>();
				foreach (string qual in qualList) {
					string s = qual;
					if (String.IsNullOrEmpty(s)) continue;
					//--- Add the string to the dictionary if not alredy there.
					if (!dict.ContainsKey(s.ToUpper()))
						dict.Add(s.ToUpper(), s.ToUpper());
				}

				//--- Create a list and populate with the strings in the dictionary.
				List<string> qualifications = new List<string>();
				foreach (string s in dict.Keys) qualifications.Add(s);

				// Without clearTable, rows already in the table stay. The backward loop below skips
				// rows of other TraxIDs.
				FillByTraxID(traxID);

				//--- Read from database and compare to list of qualifications
				//--- Cross-off each match freeing old rows to be deleted.
				for (int i = _table.Rows.Count - 1; i >= 0; i--) {
					// Int32.Equals(object) is true only for a boxed Int32 of the same value, so
					// DBNull and rows of other TraxIDs are skipped.
					if (!traxID.Equals(_table.Rows[i][TraxQualification.C_TRAXID])) continue;
					int index = -1;
					int k;
					// If several entries match, only the last match's index is removed.
					for (k = 0; k < qualifications.Count; k++)
						if (qualifications[k].Equals(DataUtility.ReadString(_table.Rows[i][TraxQualification.C_IDENTITYCODE]), StringComparison.CurrentCultureIgnoreCase)) index = k;
					// Removing the matched entry means a second stored row with the same code
					// finds no match and is deleted, so stored duplicates shrink to one.
					if (index >= 0) qualifications.RemoveAt(index);
					else {
						// The loop runs backward so that deleting a row never shifts the indexes
						// still to be visited; Update then writes the delete.
						_table.Rows[i].Delete();
						updated = true;
					}
				}
				//--- Add rows for any remaining qualifications.
				foreach (string qual in qualifications) {
					string q = qual;
					// NewRow only builds a detached row; Add attaches it so that Update inserts
					// it.
					TraxQualification row = NewRow();
					row.IdentityCode = q;
					row.TraxID = traxID;
					Add(row);
					updated = true;
				}

				//--- Update database to incoming qualifications
				if (updated) Update();
			}
			catch (Exception ex) {
				// Only the inner message is carried into the ApplicationException; the inner
				// exception is not attached.
				throw new ApplicationException(String.Format("ResolveTraxQualifications Error\n{0}", ex.Message));
			}
			// True when at least one row was deleted or added.
			return updated;
		}

		/// <summary>
		///  Add a New Row Populated with TraxID and IdentityCode
		/// </summary>
		/// <param name="traxID"></param>
		/// <param name="identityCode"></param>
		/// <returns>a new row for this type if the query returns no rows, or the row present</returns>
		public TraxQualification AddTraxQualificationRow(int traxID, string identityCode) {
			// Looks up the row matching both TraxID and IdentityCode. If none is found, it adds
			// one and writes it at once; otherwise it returns the first row found.
			Clear();

			Parameter p1 = new Parameter(TraxIDCol, traxID);
			Parameter p2 = new Parameter(IdentityCodeCol, identityCode);
			AddSelectParameter(p1);
			AddSelectParameter(p2);
			string clause1 = p1.Clause;
			string clause2 = p2.Clause;
			// The capacity is the two clause lengths plus 12, which is " WHERE " (7 characters)
			// plus " AND " (5 characters).
			SelectWhereText = new StringBuilder(" WHERE ", clause1.Length + clause2.Length + 12)
						.Append(p1.Clause)
						.Append(" AND ")
						.Append(p2.Clause)
						.ToString();

			Fill();
			TraxQualification tRow = null;
			if (DataTable.Rows.Count < 1) {
				tRow = AddNewRow();
				tRow.TraxID = traxID;
				tRow.IdentityCode = identityCode;
				Update();
			}
			else {
				// If the query returns several rows, only the first is returned.
				tRow = this[0];
			}
			return tRow;
		}

		public void FillByTraxID(int traxID, bool clearTable = false) {
			Clear(clearTable);

			Parameter p = new Parameter(TraxIDCol, traxID);
			AddSelectParameter(p);
			// The 24 is only a starting buffer size; StringBuilder grows as needed.
			SelectWhereText = new StringBuilder(" where ", 24).AppendClause(p).ToString();

			Fill();
		}

		/// <summary>
		/// This is a lazy iterator, so the fill and oldCount happen only when enumeration starts.
		/// With clearTable false it yields only the rows past the old count. For example, if 3 rows
		/// are present and the fill brings the total to 5, it yields indexes 3 and 4.
		/// </summary>
		public IEnumerable<TraxQualification> EnumerateByTraxID(int traxID, bool clearTable) {
			int oldCount = clearTable ? 0 : DataTable.Rows.Count;
			FillByTraxID(traxID, clearTable);
			int count = DataTable.Rows.Count;
			for (int i = oldCount; i < count; i++)
				yield return this[i];
		}

		/// <summary>
		/// An empty array does nothing. Unlike the single-ID overload, this one neither clears the
		/// table nor resets the select parameters before filling.
		/// </summary>
		public void FillByTraxID(int[] TraxIDs) {
			if (TraxIDs.Length > 0) {
				SelectWhereText = string.Format(" WHERE {0} {1}", TraxQualification.C_TRAXID, DataUtility.ArrayToSQLInString<int>(TraxIDs));
				Fill();
			}
		}

		public List<TraxQualification> SelectResourceQualifications(int traxID) {
			List<TraxQualification> list = new List<TraxQualification>();

			// Filters only rows already in memory, with an expression such as "TraxID = 5"; no
			// query is run.
			DataRow[] rows = DataTable.Select(string.Format("{0} = {1}", TraxQualification.C_TRAXID, traxID.ToString()));
			foreach (DataRow row in rows) {
				TraxQualification tRow = new TraxQualification(this, row);
				list.Add(tRow);
			}

			return list;
		}

		/// <summary>
		/// After the fill it wraps every row in the DataTable, so rows loaded earlier for other
		/// TraxIDs are returned too, because FillByTraxID does not clear the table by default.
		/// </summary>
		public List<TraxQualification> GetResourceQualifications(int traxID) {
			FillByTraxID(traxID);

			List<TraxQualification> list = new List<TraxQualification>();
			foreach (DataRow row in DataTable.Rows) {
				TraxQualification tRow = new TraxQualification(this, row);
				list.Add(tRow);
			}

			return list;
		}

		/// <summary>
		/// All responders supporting a given incidentID (includes child incidents as well)
		/// </summary>
		/// <param name="incidentID"></param>
		public void FillResponderQualsByIncident(int incidentID) {
			// Replaces SelectCommandText on this instance and does not restore it, and the query
			// returns only distinct IdentityCode values. The IN list takes the incident itself
			// plus the incidents whose parentincidentid equals it. For incident 7 the list is
			// "select 7 union select incidentid from incidentlink where parentincidentid = 7".
			StringBuilder sql = new StringBuilder();
			sql.Append("SELECT DISTINCT tq.IdentityCode FROM ");
			sql.Append("TraxQualification tq ");
			sql.Append("INNER JOIN TraxPerson tp ON tq.TraxID = tp.TraxID ");
			sql.Append("INNER JOIN IncidentTrax it on tp.TraxID = it.TraxID ");
			sql.Append(" WHERE ");
			sql.Append("it.IncidentID in (select ");
			sql.Append(incidentID);
			sql.Append(" union select incidentid from incidentlink where parentincidentid = ");
			sql.Append(incidentID);
			sql.Append(")");
			SelectCommandText = sql.ToString();
			Fill();
		}

		/// <summary>
		/// All Equipment supporting a given incidentID (includes child incidents as well)
		/// </summary>
		/// <param name="incidentID"></param>
		public void FillEquipmentQualsByIncident(int incidentID) {
			// Same shape as the responder query, but it joins TraxEquipment instead of TraxPerson.
			StringBuilder sql = new StringBuilder();
			sql.Append("SELECT DISTINCT tq.IdentityCode FROM ");
			sql.Append("TraxQualification tq ");
			sql.Append("INNER JOIN TraxEquipment te ON tq.TraxID = te.TraxID ");
			sql.Append("INNER JOIN IncidentTrax it on te.TraxID = it.TraxID ");
			sql.Append(" WHERE ");
			sql.Append("it.IncidentID in (select ");
			sql.Append(incidentID);
			sql.Append(" union select incidentid from incidentlink where parentincidentid = ");
			sql.Append(incidentID);
			sql.Append(")");
			SelectCommandText = sql.ToString();
			Fill();
		}

		/// <summary>
		/// All Companies supporting a given incidentID
		/// </summary>
		/// <param name="incidentID"></param>
		public void FillCompanyQualsByIncident(int incidentID) {
			// Unlike the responder and equipment queries, this one matches only the given
			// incident, with no linked incidents. It uses a select parameter bound to the
			// IncidentTrax alias "it".
			StringBuilder sql = new StringBuilder();
			Parameter p = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "it");
			AddSelectParameter(p);
			sql.Append("SELECT DISTINCT tq.IdentityCode FROM ");
			sql.Append("TraxQualification tq ");
			sql.Append("INNER JOIN TraxTeam tp ON tq.TraxID = tp.TraxID ");
			sql.Append("INNER JOIN IncidentTrax it on tp.TraxID = it.TraxID ");
			sql.Append(" WHERE ");
			sql.Append(p.Clause);
			SelectCommandText = sql.ToString();
			Fill();
		}

		/// <summary>
		/// Get all qualifications of the given trax IDs, ordered by TraxID and IdentityCode.
		/// </summary>
		/// <param name="traxIDs"></param>
		public void FillQualsByTraxIDs(int[] traxIDs) {
			// Clears the table first; if the helper returns an empty IN clause, no fill takes
			// place. The ORDER BY is appended to the WHERE text.
			Clear();
			string inClause = DataUtility.ArrayToSQLInString<int>(TraxIDCol.Name, traxIDs);
			if (!String.IsNullOrEmpty(inClause)) {
				SelectWhereText = " WHERE " + inClause
					+ " ORDER BY " + TraxIDCol.Name + ", " + IdentityCodeCol.Name;
				Fill();
			}
		}

		/// <summary>
		/// Parses a comma list such as "3, 5" into "TraxID in (3,5)". Any entry that does not
		/// parse, including the empty entry in "3,,5", returns with no fill. It replaces
		/// SelectCommandText with SELECT * and does not clear the table.
		/// </summary>
		public void FillQualsByTraxIDs(string traxIDs) {
			if (!string.IsNullOrEmpty(traxIDs)) {
				List<int> ids = new List<int>();
				foreach (string s in traxIDs.Split(',')) {
					int id;
					if (!int.TryParse(s.Trim(), out id)) return;
					ids.Add(id);
				}
				SelectCommandText = string.Format("Select * from TraxQualification WHERE TraxID in ({0})", string.Join(",", ids));
				Fill();
			}
		}

		public TraxQualification SelectByUniqueID(string identityCode) {
			TraxQualification row = null;
			// Single quotes are doubled for the DataTable expression literal, so O'Neil becomes
			// 'O''Neil'; a null code formats as ''. A row is returned only when exactly one row
			// matches.
			string escaped = identityCode == null ? null : identityCode.Replace("'", "''");
			DataRow[] rows = DataTable.Select(string.Format("{0} = '{1}'", TraxQualification.C_IDENTITYCODE, escaped));
			if (rows != null && rows.Length == 1)
				row = new TraxQualification(this, rows[0]);
			return row;
		}

		/// <summary>
		/// Case-insensitive sync of one TraxID's codes. Unlike ResolveTraxQualifications, it does
		/// not clear the cached table, it keeps the input spelling rather than uppercasing it, and
		/// it calls Update even when nothing changed.
		/// </summary>
		public static void UpdateQualifications(int traxID, IEnumerable<string> qualifications, TableCache tc) {
			if (qualifications == null) throw new ArgumentNullException("qualifications");
			if (tc == null) throw new ArgumentNullException("tc");

			// We ignore case, duplicates and empty values :

			// Copy incoming qualifications into a dictionary which
			// will only contain the ones we want to keep at the end:
			IDictionary<string, string> keep;
			// The dictionary is pre-sized when the count is known. With OrdinalIgnoreCase,
			// ["abc","ABC"] collapses to one key whose value is the last spelling, "ABC".
			if (qualifications is ICollection<string>)
				keep = new Dictionary<string, string>(((ICollection<string>)qualifications).Count, StringComparer.OrdinalIgnoreCase);
			else keep = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string q in qualifications) {
				string qual = q;
				if (!String.IsNullOrEmpty(qual)) keep[qual] = qual;
			}

			TraxQualificationTable table = tc.GetTable<TraxQualificationTable>(false);

			// Delete old qualifications for the given traxID:
			foreach (TraxQualification row in table.EnumerateByTraxID(traxID, false)) {
				TraxQualification tRow = row;
				string q = tRow.IdentityCode;
				// A stored code found in keep is removed from keep, so a second stored row with
				// the same code is deleted. Whatever is left in keep is then inserted.
				if (keep.ContainsKey(q)) keep.Remove(q);
				else tRow.DataRow.Delete();
			}

			// Insert new qualifications for the given traxID:
			foreach (string q in keep.Values) {
				string qq = q;
				TraxQualification row = table.AddNewRow();
				row.IdentityCode = qq;
				row.TraxID = traxID;
			}

			// Update the database:
			table.Update();
		}

		#endregion New Methods

		#region Public Properties

		/// <summary>
		/// Returns Row Object based on the index identified.
		/// </summary>
		public TraxQualification this[int idx] {
			// Each access builds a new wrapper over DataTable.Rows[idx]; an index out of range
			// throws IndexOutOfRangeException.
			get {
				DataRow row = DataTable.Rows[idx];
				TraxQualification dbRow = new TraxQualification(this, row);
				return dbRow;
			}
		}

		/// <summary>
		/// Returns Row Object based on the Primary Key Values.
		/// </summary>
		public TraxQualification SelectByPk(int TraxQualificationID) {
			TraxQualification row = null;
			// Searches only in-memory rows and returns a row only when exactly one matches.
			DataRow[] rows = DataTable.Select(string.Format("TraxQualificationID = '{0}'", TraxQualificationID));
			if (rows != null && rows.Length == 1) {
				row = new TraxQualification(this, rows[0]);
			}
			return row;
		}

		#endregion Public Properties

		#region Protected Methods

		/// <summary>
		/// Follows the VALUES order of the insert text; the identity column is not sent.
		/// </summary>
		protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn) {
			AddParameter(command, IdentityCodeCol);
			AddParameter(command, TraxIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Sends the six SET values first and then the key used in the WHERE clause, matching the
		/// update text.
		/// </summary>
		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn) {
			AddParameter(command, IdentityCodeCol);
			AddParameter(command, TraxIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, TraxQualificationIDCol);
		}

		/// <summary>
		/// The delete text needs only the key.
		/// </summary>
		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn) {
			AddParameter(command, TraxQualificationIDCol);
		}

		#endregion Protected Methods

		#region Public Methods

		#region Row Access

		public TraxQualification NewRow() {
			DataRow row = _table.NewRow();
			return new TraxQualification(this, row);
		}

		public TraxQualification AddNewRow() {
			TraxQualification newRow = NewRow();
			Add(newRow);
			return newRow;
		}

		public IList<TraxQualification> Rows {
			// Each get returns a new read-only wrapper; its setter calls NotSupported.
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxQualification> {
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }
			public override TraxQualification this[int index] {
				get {
					return new TraxQualification(Table, Table.DataTable.Rows[index]);
				}
				set {
					NotSupported();
				}
			}
		}

		#endregion Row Access

		/// <summary>
		/// Fill Using Primary Key (TraxQualificationID).
		/// </summary>
		public void FillByPk(int TraxQualificationID) {
			// Unlike FillByLk, this does not clear earlier select parameters before adding its
			// own.
			Parameter p1 = new Parameter(TraxQualificationIDCol, TraxQualificationID);
			AddSelectParameter(p1);
			SelectWhereText = " WHERE " + p1.Clause;
			Fill();
		}

		/// <summary>
		/// Fill Using Logical Key (IdentityCode).
		/// </summary>
		public void FillByLk(string IdentityCode) {
			// Clears earlier select parameters so that only the IdentityCode parameter applies.
			ClearSelectParameters();
			Parameter p1 = new Parameter(IdentityCodeCol, IdentityCode);
			AddSelectParameter(p1);
			SelectWhereText = " WHERE " + p1.Clause;
			Fill();
		}

		/// <summary>
		/// Fill Using Logical Key taken from the given row.
		/// </summary>
		public override void FillByLk(DataRow inRow) {
			// A DBNull logical key returns without filling.
			if (Convert.IsDBNull(inRow[TraxQualification.C_IDENTITYCODE])) return;
			FillByLk((string)inRow[TraxQualification.C_IDENTITYCODE]);
		}

		/// <summary>
		/// Returns the row matching the Logical Key of the given row.
		/// </summary>
		public override DataRow SelectByLk(DataRow inRow) {
			DataRow row = null;
			// Returns a row only when exactly one in-memory row matches the IdentityCode of inRow.
			DataRow[] rows = DataTable.Select(string.Format("IdentityCode = {0}", DataUtility.SqlString((string)inRow[TraxQualification.C_IDENTITYCODE], false)));
			if (rows != null && rows.Length == 1) {
				row = rows[0];
			}
			return row;
		}

		#region Foreign and parent relations

		public override Relation[] ForeignRelations {
			get {
				// The table declares no foreign relations; each get returns a new empty array.
				Relation[] relations = new Relation[] {
				};
				return relations;
			}
		}

		public override Relation ParentRelation {
			get {
				// Links this table's TraxID to Trax.TraxID; each get builds a new TraxTable and
				// Relation.
				Relation relation = new Relation("PR_TraxQualification.TraxID.Trax", new TraxTable(), "Trax", Trax.C_TRAXID, TableName, TraxQualification.C_TRAXID, "ToOne", "Parent");
				return relation;
			}
		}

		#endregion

		#region Child Relations


		public override Relation[] ChildRelations {
			get {
				// The table declares no child relations.
				Relation[] relations = new Relation[] {
				};
				return relations;
			}
		}

		#endregion

		#endregion Public Methods

	}
}
