/*
 * Maps the IncidentReference database table onto an in-memory DataTable through the Table base
 * class. Column descriptors, SQL command text and a column dictionary are built once as static
 * data, and each instance hands them to the base and adds matching DataColumns. The Fill methods
 * set select parameters and a WHERE or ORDER BY suffix and then call Fill to load rows, while the
 * Select methods search only rows already loaded, using DataTable.Select filter expressions.
 * AddUpdate chains the two: it loads a row by incident, category and code, creates it if absent,
 * sets its description and sort order, and writes it with Update. Each row access wraps the
 * underlying DataRow in a new IncidentReference object.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections.Generic;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class IncidentReferenceTable:Table
	{
		#region declarations
	
        private static readonly string _model = "Incident";
		private static readonly string _tableName = "IncidentReference";
		/// <summary>
		/// The identity column is also the only primary key column. The insert text and
		/// AddInsertParameters leave it out, while the update and delete texts use it only in their
		/// WHERE clause.
		/// </summary>
		private static readonly string _identityColumn = IncidentReference.C_INCIDENTREFERENCEID;
		private static readonly string[] _primaryKeyColumns = { IncidentReference.C_INCIDENTREFERENCEID };

		internal static readonly Column IncidentReferenceIDCol = new Column(IncidentReference.C_INCIDENTREFERENCEID, "Int32", "@" + IncidentReference.C_INCIDENTREFERENCEID, false, 0, false);
		internal static readonly Column ReferenceCategoryIDCol = new Column(IncidentReference.C_REFERENCECATEGORYID, "Int32", "@" + IncidentReference.C_REFERENCECATEGORYID, false, 0, true);
		internal static readonly Column CodeCol = new Column(IncidentReference.C_CODE, "String", "@" + IncidentReference.C_CODE, true, 50, true);
		internal static readonly Column DescriptionCol = new Column(IncidentReference.C_DESCRIPTION, "String", "@" + IncidentReference.C_DESCRIPTION, true, 50, true);
		internal static readonly Column SortOrderCol = new Column(IncidentReference.C_SORTORDER, "Int32", "@" + IncidentReference.C_SORTORDER, true, 0, true);
		internal static readonly Column IncidentIDCol = new Column(IncidentReference.C_INCIDENTID, "Int32", "@" + IncidentReference.C_INCIDENTID, false, 0, false);
		internal static readonly Column RowIDCol = new Column(IncidentReference.C_ROWID, "Guid", "@" + IncidentReference.C_ROWID, false, 0, true);
		internal static readonly Column RowCreatedCol = new Column(IncidentReference.C_ROWCREATED, "DateTime", "@" + IncidentReference.C_ROWCREATED, false, 0, true);
		internal static readonly Column RowVersionCol = new Column(IncidentReference.C_ROWVERSION, "DateTime", "@" + IncidentReference.C_ROWVERSION, false, 0, true);
		internal static readonly Column RowStatusCol = new Column(IncidentReference.C_ROWSTATUS, "String", "@" + IncidentReference.C_ROWSTATUS, false, 1, false);

		/// <summary>
		/// All instances share this one dictionary, which the static constructor fills and the
		/// instance constructor assigns to Columns.
		/// </summary>
		internal static readonly IDictionary<string,Column> ColumnsDict = new Dictionary<string,Column>();

		/// <summary>
		/// This text has no WHERE clause. Each Fill method puts its filter and ordering into
		/// SelectWhereText, and every suffix built here begins with a space so that it can follow
		/// this text.
		/// </summary>
		private static readonly string _selectCommandText = "SELECT IncidentReferenceID, ReferenceCategoryID, Code, Description, SortOrder, IncidentID, RowID, RowCreated, RowVersion, RowStatus FROM IncidentReference";
		private static readonly string _insertCommandText = "INSERT INTO IncidentReference(ReferenceCategoryID, Code, Description, SortOrder, IncidentID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@ReferenceCategoryID, @Code, @Description, @SortOrder, @IncidentID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText = "UPDATE IncidentReference SET ReferenceCategoryID = @ReferenceCategoryID, Code = @Code, Description = @Description, SortOrder = @SortOrder, IncidentID = @IncidentID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentReferenceID = @IncidentReferenceID";
		private static readonly string _deleteCommandText = "DELETE FROM IncidentReference WHERE IncidentReferenceID = @IncidentReferenceID";
		#endregion


		#region Rows

        /// <summary>
        /// Casts the enum to its integer value and delegates to the int overload.
        /// </summary>
        public IncidentReference AddUpdate(Enum_ReferenceCategory ReferenceCategoryID, string Code, string Description, int SortOrder, int IncidentID)
        {
            return AddUpdate((int)ReferenceCategoryID, Code, Description, SortOrder, IncidentID);
        }
        /// <summary>
        /// Upserts one row keyed by incident, category and code. The key fields are written only on
        /// a newly created row, while Description and SortOrder are overwritten in both cases. For
        /// example, two calls for incident 7 with the same category and code "A" but different
        /// descriptions leave one row holding the second description.
        /// </summary>
        public IncidentReference AddUpdate(int ReferenceCategoryID, string Code, string Description, int SortOrder, int IncidentID)
        {
            IncidentReference r = null;
            // Discards rows loaded earlier, so the row count checked below reflects only this
            // lookup. Rows previously held by this instance are lost.
            DataTable.Clear();
            FillByCode(IncidentID, ReferenceCategoryID, Code);
            if (DataTable.Rows.Count == 0)
            {
                r = AddNewRow();
                r.ReferenceCategoryID = ReferenceCategoryID;
                r.Code = Code;
                r.IncidentID = IncidentID;
            }
            else
                r = this[0];
            r.Description = Description;
            r.SortOrder = SortOrder;
            Update();
            return r;
        }


        /// <summary>
        /// Filters on category alone, so rows from every incident in that category are loaded,
        /// ordered by Description.
        /// </summary>
        public void FillByCategory(Enum_ReferenceCategory category)
        {
            // Drops parameters left from an earlier fill, so that only this call's parameter goes
            // with the new WHERE text.
            ClearSelectParameters();
            Parameter pCategoryID = new Parameter(ReferenceCategoryIDCol, (int)category);
            AddSelectParameter(pCategoryID);
            SelectWhereText = " WHERE " + pCategoryID.Clause + " ORDER BY " + IncidentReference.C_DESCRIPTION;
            Fill();
        }
        public void FillByCategory(int IncidentID, int categoryID)
        {
            FillByCategory(IncidentID, categoryID, IncidentReference.C_DESCRIPTION);
        }
        /// <summary>
        /// The enum member's name is used as the column name. For Enum_Columns.SortOrder with
        /// Ascending false, the ordering text becomes "SortOrder DESC".
        /// </summary>
        public void FillByCategory(int IncidentID, Enum_ReferenceCategory category, Enum_Columns sortColumn, bool Ascending)
        {
            StringBuilder sb = new StringBuilder(sortColumn.ToString());
            if (!Ascending && sb.Length > 0)
                sb.Append(" DESC");
            FillByCategory(IncidentID, (int)category, sb.ToString());
        }
        /// <summary>
        /// Keeps the rows already in the DataTable, because clearTable is passed as false.
        /// </summary>
        public void FillByCategory(int IncidentID, int categoryID, string sortColumn)
        {
            FillByCategory(IncidentID, categoryID, sortColumn, false);
        }
        /// <summary>
        /// Builds " WHERE &lt;incident clause&gt; AND &lt;category clause&gt;", then adds " ORDER
        /// BY " and sortColumn only when sortColumn is not null or empty. sortColumn is written
        /// into the SQL text exactly as given, so it must be a column name, optionally followed by
        /// DESC.
        /// </summary>
        public void FillByCategory(int IncidentID, int categoryID, string sortColumn, bool clearTable)
        {
            ClearSelectParameters();
            if (clearTable)
                DataTable.Clear();
            Parameter pIncidentID = new Parameter(IncidentIDCol, IncidentID);
            AddSelectParameter(pIncidentID);
            Parameter pCategoryID = new Parameter(ReferenceCategoryIDCol, categoryID);
            AddSelectParameter(pCategoryID);
            StringBuilder sb = new StringBuilder(" WHERE ");
            sb.Append(pIncidentID.Clause);
            sb.Append(" AND ");
            sb.Append(pCategoryID.Clause);
            if (!string.IsNullOrEmpty(sortColumn))
            {
                sb.Append(" ORDER BY ");
                sb.Append(sortColumn);
            }
            SelectWhereText = sb.ToString();
            Fill();
        }


        /// <summary>
        /// Only IncidentID is passed as a parameter. The category IDs are written into an IN list
        /// as integer literals, so categories {3, 5} give " WHERE &lt;incident clause&gt; AND
        /// ReferenceCategoryID IN (3,5) ORDER BY Description".
        /// </summary>
        public void FillByCategory(int IncidentID, params int[] categories)
        {
            Parameter pIncidentID = new Parameter(IncidentIDCol, IncidentID);
            AddSelectParameter(pIncidentID);
            StringBuilder sb = new StringBuilder(" WHERE ");
            sb.Append(pIncidentID.Clause);
            sb.Append(" AND ");
            sb.Append(IncidentReference.C_REFERENCECATEGORYID);
            sb.Append(" IN (");
            for (int i = 0; i < categories.Length; i++)
            {
                if (i != 0)
                    sb.Append(',');
                sb.Append(categories[i]);
            }
            sb.Append(") ORDER BY ");
            sb.Append(IncidentReference.C_DESCRIPTION);
            SelectWhereText = sb.ToString();
            Fill();
        }


        public void FillByCode(int IncidentID, Enum_ReferenceCategory category, string code)
        {
            FillByCode(IncidentID, (int)category, code);
        }
        /// <summary>
        /// Filters on incident, category and code with three select parameters and applies no
        /// ordering. AddUpdate relies on this overload to find its existing row.
        /// </summary>
        public void FillByCode(int IncidentID, int categoryID, string code)
        {
            Clear();
            Parameter pIncidentID = new Parameter(IncidentIDCol, IncidentID);
            AddSelectParameter(pIncidentID);
            Parameter pCategoryID = new Parameter(ReferenceCategoryIDCol, categoryID);
            Parameter pCode = new Parameter(CodeCol, code);
            AddSelectParameter(pCategoryID);
            AddSelectParameter(pCode);
            StringBuilder sb = new StringBuilder(" WHERE ");
            sb.Append(pIncidentID.Clause);
            sb.Append(" AND ");
            sb.Append(pCategoryID.Clause);
            sb.Append(" AND ");
            sb.Append(pCode.Clause);
            SelectWhereText = sb.ToString();
            Fill();
        }


        /// <summary>
        /// Loads the rows with one category and code across several incidents. The incident IDs are
        /// written as integer literals in an IN list, so IDs {4, 9} end the filter with "IncidentID
        /// IN (4,9)".
        /// </summary>
        public void FillByCode(IEnumerable<int> incidentIDs, Enum_ReferenceCategory category, string code)
        {
            Recycle();
            // An empty collection returns before any parameters are added or any query is run.
            if (incidentIDs is ICollection<int> && ((ICollection<int>)incidentIDs).Count < 1)
                return;
            Parameter pCategoryID = new Parameter(ReferenceCategoryIDCol, category);
            Parameter pCode = new Parameter(CodeCol, code);
            AddSelectParameter(pCategoryID);
            AddSelectParameter(pCode);
            StringBuilder sb = new StringBuilder(" WHERE ")
                .AppendClause(pCategoryID)
                .Append(" AND ")
                .AppendClause(pCode)
                .Append(" AND ")
                .Append(IncidentReference.C_INCIDENTID)
                .Append(" IN (");
            int count = 0;
            foreach (int id in incidentIDs)
            {
                if (count > 0)
                    sb.Append(',');
                sb.Append(id);
                ++count;
            }
            // A non-collection sequence that yields no IDs is caught only here. At this point the
            // parameters have already been added, but SelectWhereText is not set and Fill is not
            // called.
            if (count < 1)
                return;
            sb.Append(')');
            SelectWhereText = sb.ToString();
            Fill();
        }


        /// <summary>
        /// Searches only rows already loaded into the DataTable, so a matching Fill must come
        /// first. Code is quoted through DataUtility.SqlString. The method returns null both when
        /// no row matches and when more than one row matches.
        /// </summary>
        public IncidentReference SelectByCode(int IncidentID, int ReferenceCategoryID, string Code)
		{
            IncidentReference r = null;
            DataRow[] rows = DataTable.Select(string.Format("{0} = {1} AND {2} = {3} AND {4} = {5}",
                IncidentReference.C_INCIDENTID, IncidentID,
                IncidentReference.C_REFERENCECATEGORYID, ReferenceCategoryID,
                IncidentReference.C_CODE, DataUtility.SqlString(Code)
            ));
            if (rows != null && rows.Length == 1)
                r = new IncidentReference(this, rows[0]);
			return r;
		}


        /// <summary>
        /// Works like SelectByCode but matches on Description. It also returns null unless exactly
        /// one loaded row matches.
        /// </summary>
        public IncidentReference SelectByDescription(int IncidentID, int ReferenceCategoryID, string Description)
        {
            IncidentReference r = null;
            DataRow[] rows = DataTable.Select(string.Format("{0} = {1} AND {2} = {3} AND {4} = {5}",
                IncidentReference.C_INCIDENTID, IncidentID,
                IncidentReference.C_REFERENCECATEGORYID, ReferenceCategoryID,
                IncidentReference.C_DESCRIPTION, DataUtility.SqlString(Description)
            ));
            if (rows != null && rows.Length == 1)
                r = new IncidentReference(this, rows[0]);
            return r;
        }


        /// <summary>
        /// A null or empty argument matches rows whose value is either an empty string or DBNull,
        /// because a filter of "= ''" alone does not match nulls. For example, Code null and
        /// Description "X" give "... AND (Code = '' OR Code IS NULL) AND Description = &lt;quoted
        /// X&gt;".
        /// </summary>
        public IncidentReference SelectByCodeDescription(int IncidentID, int ReferenceCategoryID, string Code, string Description)
        {
            IncidentReference r = null;
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("{0} = {1} AND {2} = {3}",
                IncidentReference.C_INCIDENTID, IncidentID,
                IncidentReference.C_REFERENCECATEGORYID, ReferenceCategoryID
            ));
            if (string.IsNullOrEmpty(Code))
            {
                sb.Append(string.Format(" AND ({0} = '' OR {0} IS NULL)", IncidentReference.C_CODE));
            }
            else
            {
                sb.Append(string.Format(" AND {0} = {1}", IncidentReference.C_CODE, DataUtility.SqlString(Code)));
            }
            if (string.IsNullOrEmpty(Description))
            {
                sb.Append(string.Format(" AND ({0} = '' OR {0} IS NULL)", IncidentReference.C_DESCRIPTION));
            }
            else
            {
                sb.Append(string.Format(" AND {0} = {1}", IncidentReference.C_DESCRIPTION, DataUtility.SqlString(Description)));
            }
            DataRow[] rows = DataTable.Select(sb.ToString());
            if (rows != null && rows.Length == 1)
                r = new IncidentReference(this, rows[0]);
            return r;
        }
		
		#endregion

		/// <summary>
		/// Runs once, before the type is first used, so ColumnsDict is complete before any instance
		/// constructor reads it.
		/// </summary>
		static IncidentReferenceTable()
		{
			ColumnsDict[IncidentReference.C_INCIDENTREFERENCEID] = IncidentReferenceIDCol;
			ColumnsDict[IncidentReference.C_REFERENCECATEGORYID] = ReferenceCategoryIDCol;
			ColumnsDict[IncidentReference.C_CODE] = CodeCol;
			ColumnsDict[IncidentReference.C_DESCRIPTION] = DescriptionCol;
			ColumnsDict[IncidentReference.C_SORTORDER] = SortOrderCol;
			ColumnsDict[IncidentReference.C_INCIDENTID] = IncidentIDCol;
			ColumnsDict[IncidentReference.C_ROWID] = RowIDCol;
			ColumnsDict[IncidentReference.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[IncidentReference.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[IncidentReference.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Returns null for a name that has no entry, because TryGetValue leaves the out value at
		/// its default. The lookup uses the dictionary's default, case-sensitive string comparer.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column column;
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}

		/// <summary>
		/// Passes the static names, keys and command texts to the base class, then defines the
		/// DataColumns in the same order as the select list.
		/// </summary>
		public IncidentReferenceTable()
			: base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;

			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;


			_table.Columns.Add(new DataColumn(IncidentReference.C_INCIDENTREFERENCEID, typeof(int)));
			_table.Columns.Add(new DataColumn(IncidentReference.C_REFERENCECATEGORYID, typeof(int)));
			_table.Columns.Add(new DataColumn(IncidentReference.C_CODE, typeof(string)));
			_table.Columns.Add(new DataColumn(IncidentReference.C_DESCRIPTION, typeof(string)));
			_table.Columns.Add(new DataColumn(IncidentReference.C_SORTORDER, typeof(int)));
			_table.Columns.Add(new DataColumn(IncidentReference.C_INCIDENTID, typeof(int)));
			_table.Columns.Add(new DataColumn(IncidentReference.C_ROWID, typeof(System.Guid)));
			// With Utc mode, the DataColumn treats its DateTime values as UTC for both RowCreated
			// and RowVersion.
			_table.Columns.Add(new DataColumn(IncidentReference.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IncidentReference.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IncidentReference.C_ROWSTATUS, typeof(string)));
		}


		#region Rows
		
		/// <summary>
		/// The DataRow is created with this table's schema but is not attached to it. Use
		/// AddNewRow, or Add, to include it in the table.
		/// </summary>
		public IncidentReference NewRow()
		{
			DataRow row = _table.NewRow();
			return new IncidentReference(this, row);
		}


		public IncidentReference AddNewRow()
		{
			IncidentReference r = NewRow();
			Add(r);
			return r;
		}
		

		/// <summary>
		/// Creates a new wrapper on each call. An index outside the loaded rows throws from
		/// DataRowCollection.
		/// </summary>
		public IncidentReference this[int idx]
		{
			get 
			{
				DataRow row = DataTable.Rows[idx];
				IncidentReference r = new IncidentReference(this, row);
				return r;
			}
		}
		
		
		/// <summary>
		/// Searches loaded rows only. The ID is written as a quoted literal in the filter, and the
		/// method returns null unless exactly one row matches.
		/// </summary>
		public IncidentReference SelectByPk(int IncidentReferenceID)
		{
			IncidentReference r = null;
			DataRow[] rows = DataTable.Select(string.Format("IncidentReferenceID = '{0}'", IncidentReferenceID));
			if (rows != null && rows.Length == 1)
				r = new IncidentReference(this, rows[0]);
			return r;
		}

		
		#endregion
		
		
		#region Commands
		

		/// <summary>
		/// Adds parameters in the same order as the placeholders in the insert text. The identity
		/// column is left out.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, ReferenceCategoryIDCol);
			AddParameter(command, CodeCol);
			AddParameter(command, DescriptionCol);
			AddParameter(command, SortOrderCol);
			AddParameter(command, IncidentIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}


		/// <summary>
		/// The key parameter is added last, matching its position in the update text's WHERE
		/// clause.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, ReferenceCategoryIDCol);
			AddParameter(command, CodeCol);
			AddParameter(command, DescriptionCol);
			AddParameter(command, SortOrderCol);
			AddParameter(command, IncidentIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, IncidentReferenceIDCol);
		}


		/// <summary>
		/// Deletion needs only the key parameter.
		/// </summary>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, IncidentReferenceIDCol);
		}


		#endregion
		
		
		#region Typed Rows
		

		/// <summary>
		/// Exposes the live DataTable rows as a read-only list of IncidentReference objects. Each
		/// index read creates a new wrapper, and each assignment goes to NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper:ReadOnlyTableWrapper<IncidentReference>
		{
			public TypedReadOnlyTableWrapper(Table table)
				: base(table)
			{
			}


			public override IncidentReference this[int index]
			{
				get
				{
					return new IncidentReference(Table, Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}

		/// <summary>
		/// Returns a new wrapper on every read. The wrapper reads the table's current rows, so rows
		/// loaded later appear through it.
		/// </summary>
		public IList<IncidentReference> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			}
		}
		

		/// <summary>
		/// Loads the row with the given key through a single equality parameter.
		/// </summary>
		public void FillByPk(int IncidentReferenceID)
		{
			Parameter param1 = new Parameter(IncidentReferenceIDCol, IncidentReferenceID);
			AddSelectParameter(param1);
			SelectWhereText = " WHERE " + param1.Clause;
			Fill();
		}
		
		#endregion


		#region Relationships


		/// <summary>
		/// Builds a new IncidentTable and a new Relation array on every read. The single relation
		/// links this table's IncidentID to the Incident table's IncidentID.
		/// </summary>
		public override Relation[] ForeignRelations
		{
			get
			{
				return new Relation[] { new Relation("FR_IncidentReference.IncidentID.Incident", new IncidentTable(), "Incident", Incident.C_INCIDENTID, TableName, IncidentReference.C_INCIDENTID, "ToOne", "Foreign") };
			}
		}


		public override Relation ParentRelation
		{
			// Returns null because this table has no parent relation.
			get { return null; }
		}


		public override Relation[] ChildRelations
		{
			get 
			{ 
				return new Relation[] { };
			}
		}

		#endregion


		#region Logical key

	
		/// <summary>
		/// Uses RowID as the logical key and clears earlier select parameters before loading.
		/// </summary>
		public void FillByLk(Guid RowID)
		{
			ClearSelectParameters();
			Parameter param1 = new Parameter(RowIDCol, RowID);
			AddSelectParameter(param1);
			SelectWhereText = " WHERE " + param1.Clause;
			Fill();
		}


		/// <summary>
		/// Returns without loading anything when the incoming row's RowID is DBNull.
		/// </summary>
		public override void FillByLk(DataRow inRow)
		{
			if (inRow[IncidentReference.C_ROWID] == Convert.DBNull)
				return;
			FillByLk((System.Guid) inRow[IncidentReference.C_ROWID]);
		}

			
		/// <summary>
		/// Matches the incoming row's RowID against rows already loaded. It returns the raw
		/// DataRow, or null unless exactly one row matches.
		/// </summary>
		public override DataRow SelectByLk(DataRow inRow)
		{
			DataRow r = null;
			DataRow[] rows = DataTable.Select(string.Format("RowID = '{0}'",
					inRow[IncidentReference.C_ROWID]
				));
			if (rows != null && rows.Length == 1)
				r = rows[0];
			return r;
		}

		
		#endregion


		#region Enums
		/// <summary>
		/// The member names match the column names, so FillByCategory can turn a member directly
		/// into ORDER BY text with ToString.
		/// </summary>
		public enum Enum_Columns
		{
			IncidentReferenceID, ReferenceCategoryID, Code, Description, SortOrder, IncidentID, RowID, RowCreated, RowVersion, RowStatus
		}	
		public enum Enum_IncidentDictionaryKeys
		{
			ExpireDate
		}
		#endregion

	}
}
