/*
 * Maps the IncidentImage database table onto an in-memory DataTable through the shared Table base
 * class. Static Column descriptors are registered in one dictionary that every instance reuses.
 * The constructor hands the Table base the SQL texts, the key names and a DataTable schema built
 * to match. Reads go through the fill methods, which bind select parameters, set a WHERE text and
 * call Fill. Writes go through the base class, which calls the Add*Parameters overrides to bind
 * the placeholders in the insert, update and delete texts. Rows are exposed as IncidentImage
 * wrappers over the underlying DataRows, and one relation ties IncidentTraxID to the Incident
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

    public partial class IncidentImageTable : Table
    {
        // These fields supply the model, table and column names
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "IncidentImage";
        private static readonly string _identityColumn = IncidentImage.C_INCIDENTIMAGEID;
        /// <summary>
        /// The identity column is also the only primary-key column, so inserts leave it out and
        /// updates and deletes find rows by it alone.
        /// </summary>
        private static readonly string[] _primaryKeyColumns = { IncidentImage.C_INCIDENTIMAGEID };

        internal static readonly Column IncidentImageIDCol = new Column(IncidentImage.C_INCIDENTIMAGEID, "Int32", "@" + IncidentImage.C_INCIDENTIMAGEID, false, 0, false);
        internal static readonly Column ImageCol = new Column(IncidentImage.C_IMAGE, "Image", "@" + IncidentImage.C_IMAGE, true, 0, true);
        internal static readonly Column IncidentTraxIDCol = new Column(IncidentImage.C_INCIDENTTRAXID, "Int32", "@" + IncidentImage.C_INCIDENTTRAXID, true, 0, false);
        internal static readonly Column RowIDCol = new Column(IncidentImage.C_ROWID, "Guid", "@" + IncidentImage.C_ROWID, false, 0, true);
        internal static readonly Column RowCreatedCol = new Column(IncidentImage.C_ROWCREATED, "DateTime", "@" + IncidentImage.C_ROWCREATED, false, 0, true);
        internal static readonly Column RowVersionCol = new Column(IncidentImage.C_ROWVERSION, "DateTime", "@" + IncidentImage.C_ROWVERSION, false, 0, true);
        internal static readonly Column RowStatusCol = new Column(IncidentImage.C_ROWSTATUS, "String", "@" + IncidentImage.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// Every instance shares this dictionary through the Columns assignment in the constructor,
        /// so it must hold every column before any table is built; the static constructor fills it.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        /// <summary>
        /// Looks up a descriptor by exact column name; an unknown name gives null instead of
        /// throwing.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column result;
            if (ColumnsDict.TryGetValue(name, out result))
                return result;
            else
                return null;
        }

        private static readonly string _selectCommandText = "SELECT IncidentImageID, Image, IncidentTraxID, RowID, RowCreated, RowVersion, RowStatus FROM IncidentImage";
        /// <summary>
        /// The insert omits IncidentImageID and leaves its value to the database as the identity
        /// column, while the update and the delete match on it.
        /// </summary>
        private static readonly string _insertCommandText = "INSERT INTO IncidentImage(Image, IncidentTraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Image, @IncidentTraxID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        private static readonly string _updateCommandText = "UPDATE IncidentImage SET Image = @Image, IncidentTraxID = @IncidentTraxID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentImageID = @IncidentImageID";
        private static readonly string _deleteCommandText = "DELETE FROM IncidentImage WHERE IncidentImageID = @IncidentImageID";

        /// <summary>
        /// Static field initializers run before this body, so every Col field is already set when
        /// it is stored here under its column name.
        /// </summary>
        static IncidentImageTable()
        {
            ColumnsDict[IncidentImage.C_INCIDENTIMAGEID] = IncidentImageIDCol;
            ColumnsDict[IncidentImage.C_IMAGE] = ImageCol;
            ColumnsDict[IncidentImage.C_INCIDENTTRAXID] = IncidentTraxIDCol;
            ColumnsDict[IncidentImage.C_ROWID] = RowIDCol;
            ColumnsDict[IncidentImage.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[IncidentImage.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[IncidentImage.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Columns are added to the DataTable in the same order as the select list, and both
        /// DateTime columns use UTC mode.
        /// </summary>
        public IncidentImageTable()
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

            this._table.Columns.Add(new DataColumn(IncidentImage.C_INCIDENTIMAGEID, typeof(Int32)));
            this._table.Columns.Add(new DataColumn(IncidentImage.C_IMAGE, typeof(Byte[])));
            this._table.Columns.Add(new DataColumn(IncidentImage.C_INCIDENTTRAXID, typeof(Int32)));
            this._table.Columns.Add(new DataColumn(IncidentImage.C_ROWID, typeof(Guid)));
            // UTC mode has the DataTable treat RowCreated and RowVersion values as UTC.
            this._table.Columns.Add(new DataColumn(IncidentImage.C_ROWCREATED, typeof(DateTime)){DateTimeMode=DataSetDateTime.Utc});
            this._table.Columns.Add(new DataColumn(IncidentImage.C_ROWVERSION, typeof(DateTime)){DateTimeMode=DataSetDateTime.Utc});
            this._table.Columns.Add(new DataColumn(IncidentImage.C_ROWSTATUS, typeof(String)));
        }

        /// <summary>
        /// Creates a new typed row from scratch.
        /// </summary>
        /// <returns>IncidentImage</returns>
        public IncidentImage NewRow()
        {
            // DataTable.NewRow returns a detached row, so calling NewRow alone does not put the
            // row in the table.
            DataRow dataRow = this._table.NewRow();
            IncidentImage row = new IncidentImage(this, dataRow);
            return row;
        }

        /// <summary>
        /// Creates a new row and adds it to this Table at the same time.
        /// </summary>
        /// <returns>IncidentImage</returns>
        public IncidentImage AddNewRow()
        {
            IncidentImage newRow = NewRow();
            // Add comes from the base class and attaches the row; AddUpdateIncidentImage takes
            // this path before it calls Update.
            this.Add(newRow);
            return newRow;
        }

        /// <summary>
        /// Returns an existing row by wrapping the DataRow in a typed data row.
        /// </summary>
        /// <param name="idx">index to data row to return typed</param>
        /// <returns><b>IncidentImage</b></returns>
        public new IncidentImage this[int idx]
        {
            get
            {
                // A fresh IncidentImage wrapper is built on each access, and an index outside the
                // DataTable's rows throws from the Rows collection.
                DataRow dataRow = DataTable.Rows[idx];
                IncidentImage row = new IncidentImage(this, dataRow);
                return row;
            }
        }

        public IncidentImage SelectByPk(int IncidentImageID)
        {
            IncidentImage row = null;
            // Filters only rows already loaded in memory; with IncidentImageID 42 the filter reads
            // IncidentImageID = '42'. Zero matches or more than one match both return null.
            DataRow[] rows = DataTable.Select(String.Format("IncidentImageID = '{0}'", 
                                                            IncidentImageID));
            if (rows != null && rows.Length == 1)
                row = new IncidentImage(this, rows[0]);
            return row;
        }


        /// <summary>
        /// Binds every column except the identity column, matching the six placeholders in the
        /// insert text.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, ImageCol);
            AddParameter(command, IncidentTraxIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }


        /// <summary>
        /// The identity parameter comes last because it feeds only the WHERE clause of the update
        /// text.
        /// </summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, ImageCol);
            AddParameter(command, IncidentTraxIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, IncidentImageIDCol);
        }


        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IncidentImageIDCol);
        }
        
        /// <summary>
        /// Typed wrapper - use used as row iterator.
        /// </summary>
        /// <remarks>
        /// Exposes the underlying DataTable as rows of the table's typed data row, <see cref="IncidentImage">IncidentImage</see>.
        /// </remarks>
        public IList<IncidentImage> Rows
        {
            // Each read builds a new read-only wrapper over this table; its indexer wraps the
            // DataRow at the given position and rejects writes through NotSupported.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentImage>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            public override IncidentImage this[int index]
            {
                // Reads Table.DataTable.Rows at the moment of access, so the wrapper reflects the
                // rows present then.
                get { return new IncidentImage(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }

        
        /// <summary>
        /// Binds the key as a select parameter, builds the WHERE text from that parameter's clause
        /// and reloads through Fill.
        /// </summary>
        public void FillByPk(int IncidentImageID)
        {
            Parameter p1 = new Parameter(IncidentImageIDCol, IncidentImageID);
            AddSelectParameter(p1);

            // Fill() with WHERE clause
            this.SelectWhereText = " WHERE " + p1.Clause;
            this.Fill();
        }

        public override Relation[] ForeignRelations
        {
            get
            {
                // A new array and a new IncidentTable are built on every read; the relation links
                // this table's IncidentTraxID column to the IncidentID column of Incident and is
                // marked ToOne and Foreign.
                return new Relation[] { new Relation("FR_IncidentImage.IncidentTraxID.Incident" // Name
			, new IncidentTable() // SubTable instance
			, "Incident" // Sub Table name
			, Incident.C_INCIDENTID // Sub table column
			, this.TableName // Table Name
			, IncidentImage.C_INCIDENTTRAXID // Table column name
			, "ToOne"
			, "Foreign")
                };
            }
        }

        public override Relation ParentRelation
        {
            // No parent relation and no child relations are declared for this table.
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
        /// Loads rows by RowID, clearing earlier select parameters first so only this one is bound.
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
    		// A row without a RowID has nothing to match, so nothing is loaded.
    		if(inRow[IncidentImage.C_ROWID] == DBNull.Value)
				return;

            FillByLk((Guid)inRow[IncidentImage.C_ROWID]);
        }

        public override DataRow SelectByLk(DataRow inRow)
        {
            DataRow row = null;
            // Matches the RowID of inRow, formatted as text, against the loaded rows; returns the
            // DataRow only when exactly one loaded row has that RowID.
            DataRow[] rows = DataTable.Select(String.Format("RowID = '{0}'"
                                                            , inRow[IncidentImage.C_ROWID]));

            if (rows != null && rows.Length == 1)
                row = rows[0];
            return row;
        }

	}
}
