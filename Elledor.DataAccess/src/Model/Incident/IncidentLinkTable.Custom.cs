/*
 * Maps the IncidentLink table, whose rows pair an IncidentID with a ParentIncidentID and an
 * IsActive flag, onto an in-memory DataTable through the Table base class. Static Column
 * descriptors live in one dictionary shared by every instance. The constructor supplies the Table
 * base with the SQL texts, the key names and a matching DataTable schema. Fill methods bind select
 * parameters, set a WHERE text and call Fill. The base class calls the Add*Parameters overrides to
 * bind placeholders when rows are written, and two relations point both ID columns at the Incident
 * table.
 */
namespace Elledor.DataAccess.Model.Incident
{
    using Elledor.DataAccess.Common;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;

    public partial class IncidentLinkTable : Table
    {
        // These fields supply the model, table and column names
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "IncidentLink";
        private static readonly string _identityColumn = IncidentLink.C_INCIDENTLINKID;
        /// <summary>
        /// IncidentLinkID is both the identity column and the whole primary key; inserts leave it
        /// out, while updates and deletes match on it.
        /// </summary>
        private static readonly string[] _primaryKeyColumns = { IncidentLink.C_INCIDENTLINKID };

        internal static readonly Column IncidentLinkIDCol = new Column(IncidentLink.C_INCIDENTLINKID, "Int32", "@" + IncidentLink.C_INCIDENTLINKID, false, 0, false);
        internal static readonly Column IncidentIDCol = new Column(IncidentLink.C_INCIDENTID, "Int32", "@" + IncidentLink.C_INCIDENTID, false, 0, false);
        internal static readonly Column ParentIncidentIDCol = new Column(IncidentLink.C_PARENTINCIDENTID, "Int32", "@" + IncidentLink.C_PARENTINCIDENTID, false, 0, false);
        internal static readonly Column IsActiveCol = new Column(IncidentLink.C_ISACTIVE, "Boolean", "@" + IncidentLink.C_ISACTIVE, false, 0, true);
        internal static readonly Column RowIDCol = new Column(IncidentLink.C_ROWID, "Guid", "@" + IncidentLink.C_ROWID, false, 0, true);
        internal static readonly Column RowCreatedCol = new Column(IncidentLink.C_ROWCREATED, "DateTime", "@" + IncidentLink.C_ROWCREATED, false, 0, true);
        internal static readonly Column RowVersionCol = new Column(IncidentLink.C_ROWVERSION, "DateTime", "@" + IncidentLink.C_ROWVERSION, false, 0, true);
        internal static readonly Column RowStatusCol = new Column(IncidentLink.C_ROWSTATUS, "String", "@" + IncidentLink.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// Every instance points its Columns property at this one dictionary, which the static
        /// constructor fills.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        /// <summary>
        /// Returns null for a name that is not in the dictionary instead of throwing.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column result;
            if (ColumnsDict.TryGetValue(name, out result))
                return result;
            else
                return null;
        }

        private static readonly string _selectCommandText = "SELECT IncidentLinkID, IncidentID, ParentIncidentID, IsActive, RowID, RowCreated, RowVersion, RowStatus FROM IncidentLink";
        /// <summary>
        /// IncidentLinkID is absent from the insert because the database assigns it as the identity
        /// column.
        /// </summary>
        private static readonly string _insertCommandText = "INSERT INTO IncidentLink(IncidentID, ParentIncidentID, IsActive, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IncidentID, @ParentIncidentID, @IsActive, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        private static readonly string _updateCommandText = "UPDATE IncidentLink SET IncidentID = @IncidentID, ParentIncidentID = @ParentIncidentID, IsActive = @IsActive, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentLinkID = @IncidentLinkID";
        private static readonly string _deleteCommandText = "DELETE FROM IncidentLink WHERE IncidentLinkID = @IncidentLinkID";

        /// <summary>
        /// Runs after the static field initializers, so the descriptors already exist when they are
        /// registered.
        /// </summary>
        static IncidentLinkTable()
        {
            ColumnsDict[IncidentLink.C_INCIDENTLINKID] = IncidentLinkIDCol;
            ColumnsDict[IncidentLink.C_INCIDENTID] = IncidentIDCol;
            ColumnsDict[IncidentLink.C_PARENTINCIDENTID] = ParentIncidentIDCol;
            ColumnsDict[IncidentLink.C_ISACTIVE] = IsActiveCol;
            ColumnsDict[IncidentLink.C_ROWID] = RowIDCol;
            ColumnsDict[IncidentLink.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[IncidentLink.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[IncidentLink.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Schema columns follow the order of the select list, and RowCreated and RowVersion are
        /// held in UTC mode.
        /// </summary>
        public IncidentLinkTable()
            : base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

            // These constructure columns names and data types. This allows GetSchema to be called.

            this._table.Columns.Add(new DataColumn(IncidentLink.C_INCIDENTLINKID, typeof(Int32)));
            this._table.Columns.Add(new DataColumn(IncidentLink.C_INCIDENTID, typeof(Int32)));
            this._table.Columns.Add(new DataColumn(IncidentLink.C_PARENTINCIDENTID, typeof(Int32)));
            this._table.Columns.Add(new DataColumn(IncidentLink.C_ISACTIVE, typeof(Boolean)));
            this._table.Columns.Add(new DataColumn(IncidentLink.C_ROWID, typeof(Guid)));
            this._table.Columns.Add(new DataColumn(IncidentLink.C_ROWCREATED, typeof(DateTime)){DateTimeMode=DataSetDateTime.Utc});
            this._table.Columns.Add(new DataColumn(IncidentLink.C_ROWVERSION, typeof(DateTime)){DateTimeMode=DataSetDateTime.Utc});
            this._table.Columns.Add(new DataColumn(IncidentLink.C_ROWSTATUS, typeof(String)));
        }

        /// <summary>
        /// Creates a new typed row from scratch.
        /// </summary>
        /// <returns>IncidentLink</returns>
        public IncidentLink NewRow()
        {
            // DataTable.NewRow gives a detached row that is not yet part of the table.
            DataRow dataRow = this._table.NewRow();
            IncidentLink row = new IncidentLink(this, dataRow);
            return row;
        }

        /// <summary>
        /// Creates a new row and adds it to this Table at the same time.
        /// </summary>
        /// <returns>IncidentLink</returns>
        public IncidentLink AddNewRow()
        {
            IncidentLink newRow = NewRow();
            // Attaching the row through the base Add makes it part of the table;
            // UpdateIncidentLink relies on this before it calls Update.
            this.Add(newRow);
            return newRow;
        }

        /// <summary>
        /// Returns an existing row by wrapping the DataRow in a typed data row.
        /// </summary>
        /// <param name="idx">index to data row to return typed</param>
        /// <returns><b>IncidentLink</b></returns>
        public new IncidentLink this[int idx]
        {
            get
            {
                // Wraps the DataRow at idx anew on every access; an out-of-range index throws.
                DataRow dataRow = DataTable.Rows[idx];
                IncidentLink row = new IncidentLink(this, dataRow);
                return row;
            }
        }

        public IncidentLink SelectByPk(int IncidentLinkID)
        {
            IncidentLink row = null;
            // Searches loaded rows only; IncidentLinkID 12 gives the filter IncidentLinkID = '12',
            // and anything other than exactly one match returns null.
            DataRow[] rows = DataTable.Select(String.Format("IncidentLinkID = '{0}'", 
                                                            IncidentLinkID));
            if (rows != null && rows.Length == 1)
                row = new IncidentLink(this, rows[0]);
            return row;
        }


        /// <summary>
        /// Seven parameters in the same order as the seven placeholders of the insert text.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IncidentIDCol);
            AddParameter(command, ParentIncidentIDCol);
            AddParameter(command, IsActiveCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }


        /// <summary>
        /// The key is bound last because it appears only in the WHERE clause.
        /// </summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IncidentIDCol);
            AddParameter(command, ParentIncidentIDCol);
            AddParameter(command, IsActiveCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, IncidentLinkIDCol);
        }


        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IncidentLinkIDCol);
        }
        
        /// <summary>
        /// Typed wrapper - use used as row iterator.
        /// </summary>
        /// <remarks>
        /// Exposes the underlying DataTable as rows of the table's typed data row, <see cref="IncidentLink">IncidentLink</see>.
        /// </remarks>
        public IList<IncidentLink> Rows
        {
            // A new read-only typed view is made on each read; writing through its indexer calls
            // NotSupported.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentLink>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            public override IncidentLink this[int index]
            {
                get { return new IncidentLink(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }

        
        /// <summary>
        /// This clears earlier select parameters, like FillByLk, so only this one stays bound.
        /// </summary>
        public void FillByPk(int IncidentLinkID)
        {
            ClearSelectParameters();
            Parameter p1 = new Parameter(IncidentLinkIDCol, IncidentLinkID);
            AddSelectParameter(p1);

            // Fill() with WHERE clause
            this.SelectWhereText = " WHERE " + p1.Clause;
            this.Fill();
        }

        public override Relation[] ForeignRelations
        {
            get
            {
                // Both relations target the IncidentID column of Incident, one from IncidentID and
                // one from ParentIncidentID, each marked ToOne and Correlation; every read creates
                // a new array and two new IncidentTable instances.
                return new Relation[] { new Relation("FR_IncidentLink.IncidentID.Incident" // Name
			, new IncidentTable() // SubTable instance
			, "Incident" // Sub Table name
			, Incident.C_INCIDENTID // Sub table column
			, this.TableName // Table Name
			, IncidentLink.C_INCIDENTID // Table column name
			, "ToOne"
			, "Correlation")
                              , new Relation("FR_IncidentLink.ParentIncidentID.Incident" // Name
			, new IncidentTable() // SubTable instance
			, "Incident" // Sub Table name
			, Incident.C_INCIDENTID // Sub table column
			, this.TableName // Table Name
			, IncidentLink.C_PARENTINCIDENTID // Table column name
			, "ToOne"
			, "Correlation")
                };
            }
        }

        public override Relation ParentRelation
        {
            // This table declares no parent relation and no child relations.
            get { return null; }
        }


        public override Relation[] ChildRelations
        {
            get 
            { 
                return new Relation[] { };
            }
        }
 
        /// <summary>
        /// Clears earlier select parameters so the RowID is the only one bound when Fill runs.
        /// </summary>
        public void FillByLk(Guid RowID)
        {
            ClearSelectParameters();
            Parameter p = new Parameter(RowIDCol, RowID);
            AddSelectParameter(p);
            SelectWhereText = " WHERE " + p.Clause;
            Fill();
        }
        
        // override on Table
        public override void FillByLk(DataRow inRow)
        {
    		// When no RowID is stored, the call returns without loading anything.
    		if(inRow[IncidentLink.C_ROWID] == DBNull.Value)
				return;

            FillByLk((Guid)inRow[IncidentLink.C_ROWID]);
        }

        public override DataRow SelectByLk(DataRow inRow)
        {
            DataRow row = null;
            // Looks up the RowID of inRow among the loaded rows and returns the DataRow only when
            // exactly one row matches.
            DataRow[] rows = DataTable.Select(String.Format("RowID = '{0}'"
                                                            , inRow[IncidentLink.C_ROWID]));

            if (rows != null && rows.Length == 1)
                row = rows[0];
            return row;
        }

	}
}
