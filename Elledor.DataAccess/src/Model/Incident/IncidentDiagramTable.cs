using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Model.Incident
{
	// ============================================================================

    /// <summary>
    /// DataAccess class for IncidentDiagram
    /// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("DataAccessGenerator", "4.0.5406.19314")]
	public class IncidentDiagramTable : Table
	{	
	    private static readonly string _model = "Incident";
		private static readonly string _tableName = "IncidentDiagram";
		
		private static readonly string _identityColumn = IncidentDiagram.C_INCIDENTDIAGRAMID;
		private static readonly string[] _primaryKeyColumns = new string[] 
		{ 
			  IncidentDiagram.C_INCIDENTDIAGRAMID
		};

        // ---------------------------------------------
        // Column definitions
        // ---------------------------------------------
        internal static readonly Column IncidentDiagramIDCol = new Column(IncidentDiagram.C_INCIDENTDIAGRAMID, Parameter.DataType.Int32, "@" + IncidentDiagram.C_INCIDENTDIAGRAMID, false, 0, false);
        internal static readonly Column IncidentIDCol = new Column(IncidentDiagram.C_INCIDENTID, Parameter.DataType.Int32, "@" + IncidentDiagram.C_INCIDENTID, false, 0, false);
        internal static readonly Column PageNameCol = new Column(IncidentDiagram.C_PAGENAME, Parameter.DataType.String, "@" + IncidentDiagram.C_PAGENAME, true, 20, true);
        internal static readonly Column OrdinalCol = new Column(IncidentDiagram.C_ORDINAL, Parameter.DataType.Int16, "@" + IncidentDiagram.C_ORDINAL, false, 0, true);
        internal static readonly Column ZoomCol = new Column(IncidentDiagram.C_ZOOM, Parameter.DataType.Decimal, "@" + IncidentDiagram.C_ZOOM, false, 0, true);
        internal static readonly Column RowIDCol = new Column(IncidentDiagram.C_ROWID, Parameter.DataType.Guid, "@" + IncidentDiagram.C_ROWID, false, 0, true);
        internal static readonly Column RowCreatedCol = new Column(IncidentDiagram.C_ROWCREATED, Parameter.DataType.DateTime, "@" + IncidentDiagram.C_ROWCREATED, false, 0, true);
        internal static readonly Column RowVersionCol = new Column(IncidentDiagram.C_ROWVERSION, Parameter.DataType.DateTime, "@" + IncidentDiagram.C_ROWVERSION, false, 0, true);
        internal static readonly Column RowStatusCol = new Column(IncidentDiagram.C_ROWSTATUS, Parameter.DataType.String, "@" + IncidentDiagram.C_ROWSTATUS, false, 1, false);

		// static accesor (used by factory generator)
		public static Column GetColumn(string name)
		{
			Column col = null;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		// columns name keyed dictionary
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		// selects all columns
        private static readonly string _selectCommandText = "SELECT IncidentDiagramID, IncidentID, PageName, Ordinal, Zoom, RowID, RowCreated, RowVersion, RowStatus FROM IncidentDiagram";
        private static readonly string _insertCommandText = "INSERT INTO IncidentDiagram(IncidentID, PageName, Ordinal, Zoom, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IncidentID, @PageName, @Ordinal, @Zoom, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        private static readonly string _updateCommandText = "UPDATE IncidentDiagram SET IncidentID = @IncidentID, PageName = @PageName, Ordinal = @Ordinal, Zoom = @Zoom, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentDiagramID = @IncidentDiagramID";
        private static readonly string _deleteCommandText = "DELETE FROM IncidentDiagram WHERE IncidentDiagramID = @IncidentDiagramID";

		/// <summary>
		/// Static constructor; registers the column definitions by name
		/// </summary>
		static IncidentDiagramTable()
		{
			ColumnsDict[IncidentDiagram.C_INCIDENTDIAGRAMID] = IncidentDiagramIDCol;
			ColumnsDict[IncidentDiagram.C_INCIDENTID] = IncidentIDCol;
			ColumnsDict[IncidentDiagram.C_PAGENAME] = PageNameCol;
			ColumnsDict[IncidentDiagram.C_ORDINAL] = OrdinalCol;
			ColumnsDict[IncidentDiagram.C_ZOOM] = ZoomCol;
			ColumnsDict[IncidentDiagram.C_ROWID] = RowIDCol;
			ColumnsDict[IncidentDiagram.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[IncidentDiagram.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[IncidentDiagram.C_ROWSTATUS] = RowStatusCol;
		}

            /// <summary>
        /// Constructor for IncidentDiagramTable
        /// </summary>
		public IncidentDiagramTable() : base(_model, _tableName)
		{
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;
            this.Columns = ColumnsDict;

			this.SelectCommandText = _selectCommandText;
			this.InsertCommandText = _insertCommandText;
			this.UpdateCommandText = _updateCommandText;
			this.DeleteCommandText = _deleteCommandText;

            // ---------------------------------------------
            // In-memory table definitions
            // ---------------------------------------------
            _table.Columns.Add(new DataColumn(IncidentDiagram.C_INCIDENTDIAGRAMID, typeof(int)));
            _table.Columns.Add(new DataColumn(IncidentDiagram.C_INCIDENTID, typeof(int)));
            _table.Columns.Add(new DataColumn(IncidentDiagram.C_PAGENAME, typeof(string)));
            _table.Columns.Add(new DataColumn(IncidentDiagram.C_ORDINAL, typeof(short)));
            _table.Columns.Add(new DataColumn(IncidentDiagram.C_ZOOM, typeof(decimal)));
            _table.Columns.Add(new DataColumn(IncidentDiagram.C_ROWID, typeof(Guid)));
            _table.Columns.Add(new DataColumn(IncidentDiagram.C_ROWCREATED, typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(IncidentDiagram.C_ROWVERSION, typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(IncidentDiagram.C_ROWSTATUS, typeof(string)));
		}

		/// <summary>
		/// Explicit, typed, NewRow 
		/// </summary>
		public new IncidentDiagram NewRow()
		{
			// create the underlying datatable row
			DataRow tableRow = _table.NewRow();

			// return a typed row
			IncidentDiagram row = new IncidentDiagram(this, tableRow);
			return row;
		}

		/// <summary>
		///  Convenience method to create a new row and add it to the collection, all in one operation
		/// </summary>
		public IncidentDiagram AddNewRow()
		{
			IncidentDiagram row = this.NewRow();
			this.Add(row);
			return row;
		}

        /// <summary>
        /// Explicit, typed 'this' indexer
        /// </summary>
        public new IncidentDiagram this[int idx]
        {
	        get
	        {
				DataRow r = this.DataTable.Rows[idx];
				IncidentDiagram row = new IncidentDiagram(this, r);
				return row;
	        }
        }
        
        /// <summary>
        /// Select a row by its Primary Key. If not found, return null.
        /// </summary>
        public IncidentDiagram SelectByPk(int IncidentDiagramID)
        {
			// assume that pk and rowID are convertible to a unique string
            IncidentDiagram pkRow = null;
            // Select and return the first one (there is only ever one because pk is unique)
            DataRow[] rows = this.DataTable.Select(String.Format("IncidentDiagramID = '{0}'", IncidentDiagramID));
            if (rows != null && rows.Length == 1)
                pkRow = new IncidentDiagram(this, rows[0]);

            return pkRow;
        }
        
        protected override void AddInsertParameters(DbCommand command, DbConnection conn )
		{
            // note: the order of these Add's is important
			AddParameter(command, IncidentIDCol);
			AddParameter(command, PageNameCol);
			AddParameter(command, OrdinalCol);
			AddParameter(command, ZoomCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}
        
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
            // note: the order of these Add's is important
			AddParameter(command, IncidentIDCol);
			AddParameter(command, PageNameCol);
			AddParameter(command, OrdinalCol);
			AddParameter(command, ZoomCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, IncidentDiagramIDCol);
		}
		
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, IncidentDiagramIDCol);
		}
		
		/// <summary>
		/// Typed accessor for the underlying table's collection. Read-only.
		/// </summary>
		public new IList<IncidentDiagram> Rows
		{
			get 
			{
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		// typed readonly, similar to what (2.0)tableadapter would generate
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentDiagram>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{
			}
	
			public override IncidentDiagram this[int index] 
			{
				get { return new IncidentDiagram(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}

		/// <summary>
		/// Enumeration column names
		/// </summary>
		public enum IncidentDiagramColumns
		{
			/// <summary>
			/// Gets the 'IncidentDiagramID' column name
			/// </summary>
			IncidentDiagramID,
			/// <summary>
			/// Gets the 'IncidentID' column name
			/// </summary>
			IncidentID,
			/// <summary>
			/// Gets the 'PageName' column name
			/// </summary>
			PageName,
			/// <summary>
			/// Gets the 'Ordinal' column name
			/// </summary>
			Ordinal,
			/// <summary>
			/// Gets the 'Zoom' column name
			/// </summary>
			Zoom,
			/// <summary>
			/// Gets the 'RowID' column name
			/// </summary>
			RowID,
			/// <summary>
			/// Gets the 'RowCreated' column name
			/// </summary>
			RowCreated,
			/// <summary>
			/// Gets the 'RowVersion' column name
			/// </summary>
			RowVersion,
			/// <summary>
			/// Gets the 'RowStatus' column name
			/// </summary>
			RowStatus
		}


		// =============================================================
		// Proc related methods
		// =============================================================
		public IncidentDiagram AddIncidentDiagram(int incidentID, string pageName, short ordinal, decimal zoom)
		{
            IncidentDiagram row = this.NewRow();

			// wrap everything in a transaction
			ConnectionFactory connFactory = new ConnectionFactory(Model);
			DbConnection conn = connFactory.Open();
			DbTransaction trans = conn.BeginTransaction();
			try {
				this.Transaction = trans;

				// set input parameters
				row.IncidentID = incidentID;
				row.PageName = pageName;
				row.Ordinal = ordinal;
				row.Zoom = zoom;

				// add the new row to the collection
				this.Add(row);

				// call base's Update to persist the Insert
				base.Update();

				// commit transaction
				trans.Commit();
			} catch {
				// rollback
				trans.Rollback();
				throw;
			} finally {
				connFactory.ReturnConnection(conn);
			} 
			return row;
		}

        public void FillByIncidentID(int incidentID)
        {
            ClearSelectParameters();
            this.SelectCommandText = "SELECT * FROM IncidentDiagram ";

            Parameter incidentIDParam = new Parameter("IncidentDiagram.IncidentID", Parameter.DataType.Int32, incidentID, "@IncidentID");
            AddSelectParameter(incidentIDParam);
            SelectWhereText = " WHERE " + incidentIDParam.Clause + " ORDER BY " + IncidentDiagram.C_ROWCREATED;

            Fill();
        }

        public void FillByIncidentID(int incidentID, int ordinal)
        {
            ClearSelectParameters();

            Parameter incidentIDParam = new Parameter(IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParam);
            Parameter ordinalParam = new Parameter(OrdinalCol, ordinal);
            AddSelectParameter(ordinalParam);

            SelectWhereText = " WHERE " + incidentIDParam.Clause + " AND " + ordinalParam.Clause;

            Fill();
        }

        				
		
		/// <summary>
		/// Filter by primary key
		/// </summary>
		public void FillByPk(int IncidentDiagramID)
		{
			Parameter IncidentDiagramIDParam = new Parameter(IncidentDiagramIDCol, IncidentDiagramID);
			AddSelectParameter(IncidentDiagramIDParam);
			SelectWhereText = " WHERE " + IncidentDiagramIDParam.Clause;
			Fill();
		}
		
		/// <summary>
		/// ForeignRelations
		/// </summary>
		public override Relation[] ForeignRelations
		{ 
			get 
			{ 
				return new Relation[]{new Relation("FR_IncidentDiagram.IncidentID.Incident", new IncidentTable(), "Incident", Incident.C_INCIDENTID, TableName, IncidentDiagram.C_INCIDENTID, "ToOne", "Foreign")};
				 
			} 
		}

		/// <summary>
		/// ParentRelation
		/// </summary>
		public override Relation ParentRelation
		{ 
			get 
			{ 
				return null;
			} 
		}

		/// <summary>
		/// ChildRelations
		/// </summary>
		public override Relation[] ChildRelations
		{ 
			get 
			{ 
				return new Relation[]{};
			} 
		}

		/// <summary>
		/// Filter by the lk
		/// </summary>
		public void FillByLk(Guid RowID)
		{
			this.ClearSelectParameters();
			
			Parameter RowIDParam = new Parameter(RowIDCol, RowID);
			this.AddSelectParameter(RowIDParam);
			this.SelectWhereText = " WHERE " + RowIDParam.Clause;
			
			this.Fill();
		}

		/// <summary>
		/// Filter by the lk
		/// </summary>
		public override void FillByLk(DataRow inRow)
		{
			if(inRow[IncidentDiagram.C_ROWID] == Convert.DBNull)
				return;
				
			this.FillByLk((System.Guid)inRow[IncidentDiagram.C_ROWID]);
		}
	
		/// <summary>
		/// Explicit, typed, SelectByLk method
		/// </summary>
		public override DataRow SelectByLk(DataRow inRow)
		{
			// assume that pk and rowID are convertible to a unique string
            DataRow row = null;
            
            // Select and return the first one (there is only ever one by _RowID)
            DataRow[] rows = this.DataTable.Select(String.Format("RowID = '{0}'", inRow[IncidentDiagram.C_ROWID]));
            if (rows != null && rows.Length == 1)
                row = rows[0];

            return row;
		}
        
    }

}
