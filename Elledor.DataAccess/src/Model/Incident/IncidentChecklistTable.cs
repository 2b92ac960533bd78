/*
 * Maps the IncidentChecklist database table onto a typed in-memory DataTable and the SQL used to
 * read and write it. The static constructor registers static Column descriptors in a shared
 * dictionary. Each instance hands that dictionary, the command texts and the key settings to the
 * base Table, then builds matching DataColumns. Fill methods add a select parameter and a WHERE
 * text before calling the base Fill. The insert, update and delete overrides add parameters in the
 * same order as the placeholders in the command texts, and rows are handed out as
 * IncidentChecklist wrappers created on each access.
 */
namespace Elledor.DataAccess.Model.Incident
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Elledor.DataAccess.Common;


    /// <summary>
    /// Represents the IncidentChecklist table. 
    /// </summary>
    public class IncidentChecklistTable : Table
    {
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "IncidentChecklist";


        /// <summary>
        /// The identity column is also the only primary key column. It is absent from the INSERT
        /// text and the insert parameters, and appears in UPDATE and DELETE only in the WHERE
        /// clause.
        /// </summary>
        private static readonly string _identityColumn = IncidentChecklist.C_INCIDENTCHECKLISTID;
        private static readonly string[] _primaryKeyColumns = { IncidentChecklist.C_INCIDENTCHECKLISTID };


        /// <summary>
        /// Each parameter name is "@" plus the column constant. The command texts below are literal
        /// strings, so renaming a constant also means editing the matching placeholder in that SQL.
        /// </summary>
        internal static readonly Column IncidentChecklistIDCol = new Column(IncidentChecklist.C_INCIDENTCHECKLISTID, "Int32", "@"+IncidentChecklist.C_INCIDENTCHECKLISTID, false, 0, false);
		internal static readonly Column NameCol = new Column(IncidentChecklist.C_NAME, "String", "@"+IncidentChecklist.C_NAME, false, 50, true);
		internal static readonly Column OrdinalCol = new Column(IncidentChecklist.C_ORDINAL, "Int16", "@"+IncidentChecklist.C_ORDINAL, false, 0, true);
		internal static readonly Column IsCheckedCol = new Column(IncidentChecklist.C_ISCHECKED, "Boolean", "@"+IncidentChecklist.C_ISCHECKED, false, 0, true);
		internal static readonly Column IsProtectedCol = new Column(IncidentChecklist.C_ISPROTECTED, "Boolean", "@"+IncidentChecklist.C_ISPROTECTED, false, 0, true);
		internal static readonly Column ParentIncidentChecklistIDCol = new Column(IncidentChecklist.C_PARENTINCIDENTCHECKLISTID, "Int32", "@"+IncidentChecklist.C_PARENTINCIDENTCHECKLISTID, true, 0, true);
		internal static readonly Column IncidentIDCol = new Column(IncidentChecklist.C_INCIDENTID, "Int32", "@"+IncidentChecklist.C_INCIDENTID, false, 0, false);
		internal static readonly Column RowIDCol = new Column(IncidentChecklist.C_ROWID, "Guid", "@"+IncidentChecklist.C_ROWID, false, 0, true);
		internal static readonly Column RowCreatedCol = new Column(IncidentChecklist.C_ROWCREATED, "DateTime", "@"+IncidentChecklist.C_ROWCREATED, false, 0, true);
		internal static readonly Column RowVersionCol = new Column(IncidentChecklist.C_ROWVERSION, "DateTime", "@"+IncidentChecklist.C_ROWVERSION, false, 0, true);
		internal static readonly Column RowStatusCol = new Column(IncidentChecklist.C_ROWSTATUS, "String", "@"+IncidentChecklist.C_ROWSTATUS, false, 1, false);
		
		
		/// <summary>
		/// This one dictionary is shared by every instance, because the constructor assigns it to
		/// Columns by reference. Any change made through one table is seen by all of them.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		
		/// <summary>
		/// For an unknown name, TryGetValue leaves column at its default, so null is returned. A
		/// null name makes Dictionary throw ArgumentNullException.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column column;
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}
		
		
		/// <summary>
		/// Table definition 
		/// </summary>
	    public enum ColumnIndex
		{
		    /// <summary>
		    /// Values follow the order of the SELECT list and of the DataColumns added in the
		    /// constructor. That makes them valid positional indexes into a loaded row.
		    /// </summary>
		    IncidentChecklistID = 0, 
		    Name = 1, 
		    Ordinal = 2, 
		    IsChecked = 3, 
		    IsProtected = 4, 
		    ParentIncidentChecklistID = 5, 
		    IncidentID = 6, 
		    RowID = 7, 
		    RowCreated = 8, 
		    RowVersion = 9, 
		    RowStatus = 10 
		}
		
		/// <summary>
		/// Holds no WHERE clause; the fill methods supply one through SelectWhereText.
		/// </summary>
		private static readonly string _selectCommandText = "SELECT IncidentChecklistID, Name, Ordinal, IsChecked, IsProtected, ParentIncidentChecklistID, IncidentID, RowID, RowCreated, RowVersion, RowStatus FROM IncidentChecklist";
		/// <summary>
		/// Omits IncidentChecklistID. Its ten placeholders match the order used in
		/// AddInsertParameters.
		/// </summary>
		private static readonly string _insertCommandText = "INSERT INTO IncidentChecklist(Name, Ordinal, IsChecked, IsProtected, ParentIncidentChecklistID, IncidentID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Name, @Ordinal, @IsChecked, @IsProtected, @ParentIncidentChecklistID, @IncidentID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		/// <summary>
		/// Rewrites every non-key column, including RowID and RowCreated. The key placeholder comes
		/// last, matching AddUpdateParameters, which adds IncidentChecklistIDCol last.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE IncidentChecklist SET Name = @Name, Ordinal = @Ordinal, IsChecked = @IsChecked, IsProtected = @IsProtected, ParentIncidentChecklistID = @ParentIncidentChecklistID, IncidentID = @IncidentID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentChecklistID = @IncidentChecklistID";
		private static readonly string _deleteCommandText = "DELETE FROM IncidentChecklist WHERE IncidentChecklistID = @IncidentChecklistID";

		
		/// <summary>
		/// Runs once, before the first use of the type, so ColumnsDict is full before any instance
		/// copies it into Columns.
		/// </summary>
		static IncidentChecklistTable()
		{
            ColumnsDict[IncidentChecklist.C_INCIDENTCHECKLISTID] = IncidentChecklistIDCol;
            ColumnsDict[IncidentChecklist.C_NAME] = NameCol;
            ColumnsDict[IncidentChecklist.C_ORDINAL] = OrdinalCol;
            ColumnsDict[IncidentChecklist.C_ISCHECKED] = IsCheckedCol;
            ColumnsDict[IncidentChecklist.C_ISPROTECTED] = IsProtectedCol;
            ColumnsDict[IncidentChecklist.C_PARENTINCIDENTCHECKLISTID] = ParentIncidentChecklistIDCol;
            ColumnsDict[IncidentChecklist.C_INCIDENTID] = IncidentIDCol;
            ColumnsDict[IncidentChecklist.C_ROWID] = RowIDCol;
            ColumnsDict[IncidentChecklist.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[IncidentChecklist.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[IncidentChecklist.C_ROWSTATUS] = RowStatusCol;
        }

		
		/// <summary>
        ///  fill the IncidentChecklist Table by the IncidentID foreign key.
        /// </summary>
        /// <param name="IncidentID">IncidentID key</param> 
        public void FillByIncident(int IncidentID)
        {
            // The Parameter's Clause becomes the WHERE condition, and rows come back sorted by
            // Ordinal.
            Parameter p = new Parameter(IncidentIDCol, IncidentID);
            AddSelectParameter(p);
            // The sort column comes from the enum member's name, so ColumnIndex.Ordinal must keep the same
            // spelling as the Ordinal column. Unlike FillByLk, this method does not clear earlier
            // select parameters before adding its own.
            SelectWhereText = string.Format(" WHERE {0} ORDER BY {1}", p.Clause, ColumnIndex.Ordinal.ToString());
            Fill();
        }
		
		
		/// <summary>
		/// Initializes a new instance of Incident.IncidentChecklistTable.
		/// </summary>
		public IncidentChecklistTable() : base(_model, _tableName)
		{
			// Ties the base Table to the shared static settings, so every instance issues the same
			// SQL and uses the same column map.
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
			
			// DataColumns are added in ColumnIndex order, so index 6 is IncidentID both here and
			// in the enum.
			_table.Columns.Add(new DataColumn(IncidentChecklist.C_INCIDENTCHECKLISTID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(IncidentChecklist.C_NAME, typeof(System.String)));
			_table.Columns.Add(new DataColumn(IncidentChecklist.C_ORDINAL, typeof(System.Int16)));
			_table.Columns.Add(new DataColumn(IncidentChecklist.C_ISCHECKED, typeof(System.Boolean)));
			_table.Columns.Add(new DataColumn(IncidentChecklist.C_ISPROTECTED, typeof(System.Boolean)));
			_table.Columns.Add(new DataColumn(IncidentChecklist.C_PARENTINCIDENTCHECKLISTID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(IncidentChecklist.C_INCIDENTID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(IncidentChecklist.C_ROWID, typeof(System.Guid)));
			// RowCreated and RowVersion use DataSetDateTime.Utc, so their DateTime values are held
			// in the DataTable as UTC.
			_table.Columns.Add(new DataColumn(IncidentChecklist.C_ROWCREATED, typeof(System.DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IncidentChecklist.C_ROWVERSION, typeof(System.DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IncidentChecklist.C_ROWSTATUS, typeof(System.String)));
		}


		/// <summary>
		/// Returns a new IncidentChecklist row.
		/// </summary>
		public IncidentChecklist NewRow()
		{
			// The DataRow has the table's schema but is detached: it is not in Rows until it is
			// passed to Add, as AddNewRow does.
			DataRow row = _table.NewRow();
			return new IncidentChecklist(this, row);
		}


		/// <summary>
		/// Adds a new IncidentChecklist row.
		/// </summary>
		public IncidentChecklist AddNewRow()
		{
			IncidentChecklist row = NewRow();
			Add(row);
			return row;
		}
		
		
		/// <summary>
		/// Returns the IncidentChecklist row at the index specified.
		/// </summary>
		public IncidentChecklist this[int idx]
		{
			get
			{
				// An out-of-range idx throws IndexOutOfRangeException from DataRowCollection. Each
				// read builds a new wrapper, so two reads of the same index are not
				// reference-equal.
				DataRow dataRow = DataTable.Rows[idx];
				IncidentChecklist row = new IncidentChecklist(this, dataRow);
				return row;
			}
		}
		
		
        /// <summary>
        /// Returns the IncidentChecklist with the specified primary key,
        /// or null if not found.
        /// </summary>
        public IncidentChecklist SelectByPk(int IncidentChecklistID)
        {
            IncidentChecklist row = null;
            // Searches only rows already loaded, not the database. For 5 the filter is
            // "IncidentChecklistID = '5'". Zero matches or more than one both return null.
            DataRow[] rows = DataTable.Select(string.Format("IncidentChecklistID = '{0}'", IncidentChecklistID));
            if (rows != null && rows.Length == 1)
                row = new IncidentChecklist(this, rows[0]);

            return row;
        }
		
		
		/// <summary>
		/// The order must match the placeholder order in _insertCommandText. IncidentChecklistIDCol
		/// is left out because the INSERT does not set it.
		/// </summary>
		protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, NameCol);
			AddParameter(command, OrdinalCol);
			AddParameter(command, IsCheckedCol);
			AddParameter(command, IsProtectedCol);
			AddParameter(command, ParentIncidentChecklistIDCol);
			AddParameter(command, IncidentIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}
		
		
		/// <summary>
		/// Same ten columns as the insert, then the key for the WHERE clause.
		/// </summary>
		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, NameCol);
			AddParameter(command, OrdinalCol);
			AddParameter(command, IsCheckedCol);
			AddParameter(command, IsProtectedCol);
			AddParameter(command, ParentIncidentChecklistIDCol);
			AddParameter(command, IncidentIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, IncidentChecklistIDCol);
		}
		
		
		/// <summary>
		/// Only the key is needed, since the DELETE text filters on IncidentChecklistID alone.
		/// </summary>
		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, IncidentChecklistIDCol);
		}
		


		/// <summary>
		/// Returns a read-only collection of all <see>IncidentChecklist</see> rows contained by this table.
		/// </summary>
		public IList<IncidentChecklist> Rows
		{
			get
			{
				// A new read-only wrapper is built on each get. Writing through its indexer is
				// rejected by the wrapper's setter.
				return new TypedReadOnlyTableWrapper(this);
			}
		}


		/// <summary>
		/// Fills the table with the IncidentChecklist row from the database for the given primary key.
		/// </summary>
		public void FillByPk(int IncidentChecklistID)
		{
		    Parameter p1 = new Parameter(IncidentChecklistIDCol, IncidentChecklistID);

			// Unlike FillByLk, this does not call ClearSelectParameters first, so parameters left
			// from an earlier fill remain registered.
			AddSelectParameter(p1);
			SelectWhereText = " WHERE " + p1.Clause;

			Fill();
		}


		/// <summary>
		/// Returns the foreign relations of this table.
		/// </summary>
		public override Relation[] ForeignRelations 
		{
            // Each read builds a new array and a new IncidentTable. The single relation links
            // IncidentChecklist.IncidentID to Incident.IncidentID as ToOne.
            get { return 
                new Relation[]
                { 
                    new Relation("FR_IncidentChecklist.IncidentID.Incident", new IncidentTable(), "Incident", Incident.C_INCIDENTID, TableName, IncidentChecklist.C_INCIDENTID, "ToOne", "Foreign")
                };
            }
        }


		/// <summary>
		/// Returns the parent relation of this table.
		/// </summary>
		public override Relation ParentRelation
		{
			// The table declares no parent relation.
			get { return null; }
		}


		/// <summary>
		/// Returns the child relations of this table.
		/// </summary>
		public override Relation[] ChildRelations
		{
			get {
                    // The table declares no child relations, so callers get an empty array rather
                    // than null.
                    Relation[] relations = new Relation[] { 
                                                           };
			        return relations;
                }
		}


		/// <summary>
		/// Gets IncidentChecklist row with the given logical key.
		/// </summary>
		public void FillByLk(Guid RowID)
		{
		    // Clearing first keeps parameters from earlier fills off this query.
		    ClearSelectParameters();
		    
		    Parameter p1 = new Parameter(RowIDCol, RowID);

			AddSelectParameter(p1);
			SelectWhereText = " WHERE " + p1.Clause;

			Fill();
		}


		/// <summary>
		/// Gets a IncidentChecklist row with the given logical key.
		/// </summary>
		public override void FillByLk(DataRow inRow)
		{
		    // When the incoming RowID is DBNull, the method returns without filling and the table
		    // is left unchanged.
		    if(inRow[IncidentChecklist.C_ROWID] == Convert.DBNull)
		        return;
			FillByLk((Guid) inRow[IncidentChecklist.C_ROWID]);
		}


		/// <summary>
		/// Returns the row with the logical key.
		/// </summary>
		public override DataRow SelectByLk(DataRow inRow)
		{
			DataRow selected = null;
			// Searches only loaded rows, using the RowID read from inRow. It returns null when no
			// row matches or when more than one does.
			DataRow[] foundRows = DataTable.Select(string.Format("RowID = '{0}'",
					inRow[IncidentChecklist.C_ROWID]));
			if(foundRows != null && foundRows.Length == 1)
				selected = foundRows[0];

			return selected;
		}

		#region TypedReadOnlyTableWrapper

		/// <summary>
		/// Gives the Rows property typed, index-based access to the table's DataRows.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentChecklist>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{
			}


			public override IncidentChecklist this[int index]
			{
				// Wraps the DataRow at index in a new IncidentChecklist on every read.
				get { return new IncidentChecklist(Table, Table.DataTable.Rows[index]); }
				// Any write through the indexer is passed to NotSupported, which keeps the
				// collection read-only.
				set { ReadOnlyTableWrapper<IncidentChecklist>.NotSupported(); }
			}
		}

		#endregion

	}
}
