using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System.Linq;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Model.Incident
{
    public class IncidentDiagramNodeTable : Table
    {
#region Columns
        static readonly string _model = "Incident";
        static readonly string _tableName = "IncidentDiagramNode";
        static readonly string _identityColumn = IncidentDiagramNode.C_INCIDENTDIAGRAMNODEID;
        static readonly string[] _primaryKeyColumns = { IncidentDiagramNode.C_INCIDENTDIAGRAMNODEID };

        internal static readonly Column IncidentDiagramNodeIDCol = new Column(IncidentDiagramNode.C_INCIDENTDIAGRAMNODEID, "Int32", "@"+IncidentDiagramNode.C_INCIDENTDIAGRAMNODEID, false, 0, false);
        internal static readonly Column IncidentDiagramIDCol = new Column(IncidentDiagramNode.C_INCIDENTDIAGRAMID, "Int32", "@"+IncidentDiagramNode.C_INCIDENTDIAGRAMID, false, 0, false);
        internal static readonly Column IncidentDiagramParentNodeIDCol = new Column(IncidentDiagramNode.C_INCIDENTDIAGRAMPARENTNODEID, "Int32", "@"+IncidentDiagramNode.C_INCIDENTDIAGRAMPARENTNODEID, true, 0, false);
        internal static readonly Column TraxIDCol = new Column(IncidentDiagramNode.C_TRAXID, "Int32", "@"+IncidentDiagramNode.C_TRAXID, true, 0, false);
        internal static readonly Column XCol = new Column(IncidentDiagramNode.C_X, "Decimal", "@"+IncidentDiagramNode.C_X, false, 0, true);
        internal static readonly Column YCol = new Column(IncidentDiagramNode.C_Y, "Decimal", "@"+IncidentDiagramNode.C_Y, false, 0, true);
        internal static readonly Column IsExpandedCol = new Column(IncidentDiagramNode.C_ISEXPANDED, "Boolean", "@"+IncidentDiagramNode.C_ISEXPANDED, false, 0, true);
        internal static readonly Column IsVisibleCol = new Column(IncidentDiagramNode.C_ISVISIBLE, "Boolean", "@"+IncidentDiagramNode.C_ISVISIBLE, false, 0, true);
        internal static readonly Column IsNoteCol = new Column(IncidentDiagramNode.C_ISNOTE, "Boolean", "@"+IncidentDiagramNode.C_ISNOTE, false, 0, true);
        internal static readonly Column NoteTextCol = new Column(IncidentDiagramNode.C_NOTETEXT, "String", "@"+IncidentDiagramNode.C_NOTETEXT, true, 255, true);
        internal static readonly Column RowIDCol = new Column(IncidentDiagramNode.C_ROWID, "Guid", "@"+IncidentDiagramNode.C_ROWID, false, 0, true);
        internal static readonly Column RowCreatedCol = new Column(IncidentDiagramNode.C_ROWCREATED, "DateTime", "@"+IncidentDiagramNode.C_ROWCREATED, false, 0, true);
        internal static readonly Column RowVersionCol = new Column(IncidentDiagramNode.C_ROWVERSION, "DateTime", "@"+IncidentDiagramNode.C_ROWVERSION, false, 0, true);
        internal static readonly Column RowStatusCol = new Column(IncidentDiagramNode.C_ROWSTATUS, "String", "@"+IncidentDiagramNode.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// This dictionary is filled once by the static constructor and shared by every instance.
        /// Its keys are the column name constants.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();


        // SELECT commandtext => SelectCommandText
        static readonly string _selectCommandText = "SELECT IncidentDiagramNodeID, IncidentDiagramID, IncidentDiagramParentNodeID, TraxID, X, Y, IsExpanded, IsVisible, IsNote, NoteText, RowID, RowCreated, RowVersion, RowStatus FROM IncidentDiagramNode";
        // INSERT commandtext => InsertCommandText
        static readonly string _insertCommandText = "INSERT INTO IncidentDiagramNode(IncidentDiagramID, IncidentDiagramParentNodeID, TraxID, X, Y, IsExpanded, IsVisible, IsNote, NoteText, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IncidentDiagramID, @IncidentDiagramParentNodeID, @TraxID, @X, @Y, @IsExpanded, @IsVisible, @IsNote, @NoteText, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        // UPDATE commandtext => UpdateCommandText
        static readonly string _updateCommandText = "UPDATE IncidentDiagramNode SET IncidentDiagramID = @IncidentDiagramID, IncidentDiagramParentNodeID = @IncidentDiagramParentNodeID, TraxID = @TraxID, X = @X, Y = @Y, IsExpanded = @IsExpanded, IsVisible = @IsVisible, IsNote = @IsNote, NoteText = @NoteText, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentDiagramNodeID = @IncidentDiagramNodeID";
        // DELETE commandtext => DeleteCommandText
        static readonly string _deleteCommandText = "DELETE FROM IncidentDiagramNode WHERE IncidentDiagramNodeID = @IncidentDiagramNodeID";

        // * _ => row index order
        // if this enumeration yields a compiler error
        // indicating that inappropriate values are
        // assigned to members, it means that a column
        // exists with the same name as an enum value;
        // to correct this, you should simply choose
        // a different name and do not alter any
        // generated names
        public enum ColumnIndex
        {
            /// <summary>
            /// Each value is the ordinal of its column, from 0 to 13. The order follows the SELECT
            /// list and the DataColumns added in the constructor, so all three must change
            /// together.
            /// </summary>
            IncidentDiagramNodeID,
            IncidentDiagramID,
            IncidentDiagramParentNodeID,
            TraxID,
            X,
            Y,
            IsExpanded,
            IsVisible,
            IsNote,
            NoteText,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus
        }


        /// <summary>
        /// Hydrate IncidentDiagramNode from a new row from IncidentDiagramNodeTable and populate it with supplied data too.
        /// </summary>
        public IncidentDiagramNode AddIncidentDiagramNode(int incidentDiagramID, int incidentDiagramParentNodeID, int traxID, decimal x, decimal y, bool isExpanded, bool isVisible, bool isNote, string noteText)
        {
            // The row is created before the connection opens; this only builds the in-memory row
            // and touches no database.
            var oRow = this.NewRow();

            var connFactory = new ConnectionFactory(this.Model);
            var conn = connFactory.Open();
            // The transaction is taken on the connection from this factory, and the next line
            // hands it to the table. That way Update below runs inside it.
            var trans = conn.BeginTransaction();

            try
            {
                this.Transaction = trans;

                oRow.IncidentDiagramID = incidentDiagramID;
                oRow.TraxID = traxID;
                // The parent node and linked record columns allow null, but this method takes
                // plain ints, so it always stores a value in both.
                oRow.IncidentDiagramParentNodeID = incidentDiagramParentNodeID;
                oRow.IsExpanded = isExpanded;
                oRow.IsNote = isNote;
                oRow.IsVisible = isVisible;
                oRow.NoteText = noteText;
                oRow.X = x;
                oRow.Y = y;

                Add(oRow);

                // Update writes the added row through the INSERT command and its parameters.
                Update();

                // The commit comes only after Update has returned, so a failed insert is never
                // committed.
                trans.Commit();
            }
            catch
            {
                // The rollback undoes any partial write. The bare throw passes the original
                // exception to the caller with its stack intact.
                trans.Rollback();
                throw;
            }
            finally
            {
                // The connection goes back to the factory on every path, whether the commit
                // succeeded or failed.
                connFactory.ReturnConnection(conn);
            }

            // The caller gets the same wrapper that was filled above.
            return oRow;
        }


        /// <summary>
        /// SELECT rows from [IncidentDiagramNode] filtered by [IncidentDiagramID].
        /// </summary>
        public void FillByIncidentDiagramID(int incidentDiagramID)
        {
            // set parameters
            ClearSelectParameters();
            
            // The row filter is not part of this text; it is added below through SelectWhereText.
            string s = "SELECT * FROM IncidentDiagramNode ";
            
            SelectCommandText = s;

            // Here the parameter is built from a qualified field name and an explicit type, not
            // from the static Column.
            var p_IncidentDiagramID = new Parameter("IncidentDiagramNode.IncidentDiagramID", Parameter.DataType.Int32, incidentDiagramID, "@IncidentDiagramID"); // filter

            AddSelectParameter(p_IncidentDiagramID);
            
            // set where clause
            SelectWhereText =  " WHERE " + p_IncidentDiagramID.Clause;

            // fill data table using current select parameters
            this.Fill();
        }


        /// <summary>
        /// SELECT rows from [IncidentDiagramNode] filtered by [TraxID].
        /// </summary>
        public void FillByTraxID(int traxID)
        {
            // Rows already loaded are cleared first, so the table holds only the nodes for this
            // TraxID.
            this.Clear();
            
            var p_TraxID = new Parameter(TraxIDCol, traxID); // filter
            
            AddSelectParameter(p_TraxID);


            this.SelectWhereText = string.Format(" WHERE {0}", p_TraxID.Clause);

            this.Fill();
        }
        
        /// <summary>
        /// Retrieves parameter instance using field name on specified table.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column column;

            // An unknown name is not an error; TryGetValue leaves the column null and null is
            // returned.
            ColumnsDict.TryGetValue(name, out column);

            return column;
        }

        /// <summary>
        /// Initializes dictionaries of metadata
        /// </summary>
        static IncidentDiagramNodeTable()
        {
            // Each entry is keyed by the same constant the Column was built with, so GetColumn
            // finds a column by its database name.
            ColumnsDict[IncidentDiagramNode.C_INCIDENTDIAGRAMNODEID] = IncidentDiagramNodeIDCol;
            ColumnsDict[IncidentDiagramNode.C_INCIDENTDIAGRAMID] = IncidentDiagramIDCol;
            ColumnsDict[IncidentDiagramNode.C_INCIDENTDIAGRAMPARENTNODEID] = IncidentDiagramParentNodeIDCol;
            ColumnsDict[IncidentDiagramNode.C_TRAXID] = TraxIDCol;
            ColumnsDict[IncidentDiagramNode.C_X] = XCol;
            ColumnsDict[IncidentDiagramNode.C_Y] = YCol;
            ColumnsDict[IncidentDiagramNode.C_ISEXPANDED] = IsExpandedCol;
            ColumnsDict[IncidentDiagramNode.C_ISVISIBLE] = IsVisibleCol;
            ColumnsDict[IncidentDiagramNode.C_ISNOTE] = IsNoteCol;
            ColumnsDict[IncidentDiagramNode.C_NOTETEXT] = NoteTextCol;
            ColumnsDict[IncidentDiagramNode.C_ROWID] = RowIDCol;
            ColumnsDict[IncidentDiagramNode.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[IncidentDiagramNode.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[IncidentDiagramNode.C_ROWSTATUS] = RowStatusCol;

        }

        
        /// <summary>
        /// Instantiates an IncidentDiagramNodeTable.
        /// </summary>
        public IncidentDiagramNodeTable()
            : base(_model, _tableName)
        {
            // IPK
            this.IdentityColumn = _identityColumn;
            // Primary Key
            this.PrimaryKeyColumns = _primaryKeyColumns;
            // Columns 
            this.Columns = ColumnsDict;
            
            // SQL Commands 
            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;
            this.DeleteCommandText = _deleteCommandText;

            // The DataColumns are added in the enum order and the SELECT order, so an index such
            // as X = 4 lands on the X column.
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_INCIDENTDIAGRAMNODEID, typeof(int)));
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_INCIDENTDIAGRAMID, typeof(int)));
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_INCIDENTDIAGRAMPARENTNODEID, typeof(int)));
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_TRAXID, typeof(int)));
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_X, typeof(decimal)));
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_Y, typeof(decimal)));
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_ISEXPANDED, typeof(bool)));
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_ISVISIBLE, typeof(bool)));
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_ISNOTE, typeof(bool)));
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_NOTETEXT, typeof(string)));
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_ROWID, typeof(System.Guid)));
            // RowCreated and RowVersion use UTC mode, so their DateTime values are held as UTC in
            // the DataTable.
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(IncidentDiagramNode.C_ROWSTATUS, typeof(string)));

            
        }
        
        /// <summary>
        /// Creates an empty IncidentDiagramNode row
        /// <returns>IncidentDiagramNode initialized from the empty table.</returns>
        /// </summary>
        public IncidentDiagramNode NewRow()
        {
            // A DataRow created here is not yet in the table; AddNewRow or Add must attach it.
            var oRow = _table.NewRow();

            return new IncidentDiagramNode(this, oRow);
        }

        /// <summary>
        /// Creates an empty IncidentDiagramNode row and adds it to the backing table.
        /// <returns>IncidentDiagramNode initialized from the empty table.</returns>
        /// </summary>
        public IncidentDiagramNode AddNewRow()
        {
            var oRow = NewRow();
            
            // Unlike NewRow, this attaches the row, so it counts in Rows and is written by the
            // next Update.
            Add(oRow);
            
            return oRow;
        }
        
        /// <summary>
        /// Hydrate IncidentDiagramNode from table referenced by index.
        /// <param name="idx">Index of row to wrap into IncidentDiagramNode.</param>
        /// <returns>IncidentDiagramNode wrapping the table.</returns>
        /// </summary>
        public IncidentDiagramNode this[int idx]
        {
            get 
            {
                // An index outside the loaded rows throws from the Rows collection. Each access
                // builds a new wrapper.
                var row = DataTable.Rows[idx];

                var rowWrapper = new IncidentDiagramNode(this, row);

                return rowWrapper;
            }
        }
        
        /// <summary>
        /// Hydrate IncidentDiagramNode using a DataRow matching the primary key criteria if exists; null otherwise.
        /// <param name="IncidentDiagramNodeID">Value to match against as filter.</param>
        /// <returns>IncidentDiagramNode wrapping the DataRow if it exists; null otherwise.</returns>
        /// </summary>
        public IncidentDiagramNode SelectByPk(int IncidentDiagramNodeID)
        {
            IncidentDiagramNode rowWrapper = null;

            // The key is formatted into a DataTable filter expression and matched only against
            // rows already loaded, never against the database. A wrapper is returned only when
            // exactly one row matches; otherwise the result is null.
            DataRow[] rows = DataTable.Select(string.Format("IncidentDiagramNodeID = '{0}'", IncidentDiagramNodeID));
            
            if (rows != null && rows.Length == 1)
                rowWrapper = new IncidentDiagramNode(this, rows[0]);
            
            return rowWrapper;
        }

        /// <summary>
        /// Determines the parameters for INSERT. Parameters are identified using "@' + ColumName".
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            // The identity column IncidentDiagramNodeID is left out because the INSERT text has no
            // @IncidentDiagramNodeID; the database assigns that value.
            AddParameter(command, IncidentDiagramIDCol);
            AddParameter(command, IncidentDiagramParentNodeIDCol);
            AddParameter(command, TraxIDCol);
            AddParameter(command, XCol);
            AddParameter(command, YCol);
            AddParameter(command, IsExpandedCol);
            AddParameter(command, IsVisibleCol);
            AddParameter(command, IsNoteCol);
            AddParameter(command, NoteTextCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }
        
        /// <summary>
        /// Determines the parameters for UPDATE. Parameters are identified using "@' + ColumName".
        /// </summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IncidentDiagramIDCol);
            AddParameter(command, IncidentDiagramParentNodeIDCol);
            AddParameter(command, TraxIDCol);
            AddParameter(command, XCol);
            AddParameter(command, YCol);
            AddParameter(command, IsExpandedCol);
            AddParameter(command, IsVisibleCol);
            AddParameter(command, IsNoteCol);
            AddParameter(command, NoteTextCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
			// The key goes after the thirteen SET values, matching the UPDATE text where
			// @IncidentDiagramNodeID appears only in the WHERE clause.
			AddParameter(command, IncidentDiagramNodeIDCol);
        }
        
        /// <summary>
        /// Determines the parameters for DELETE. Parameters are identified using "@' + ColumName".
        /// </summary>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            // DELETE matches on the key alone, so this is its only parameter.
            AddParameter(command, IncidentDiagramNodeIDCol);
        }
        
        public IList<IncidentDiagramNode> Rows
        {
            // Every access returns a new read-only view over the current rows.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentDiagramNode>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            public override IncidentDiagramNode this[int index]
            {
                get
                {
                    // Each index access makes a new wrapper around the row at that position.
                    IncidentDiagramNode row = new IncidentDiagramNode(Table, Table.DataTable.Rows[index]);

                    return row;
                }
                set
                {
                    // Rows cannot be replaced through this view; writes go through the table
                    // itself.
                    NotSupported();
                }
            }
        }

        /// <summary>
        /// Executes a SQL SELECT SQL with the where clause defined by IncidentDiagramNodeID = @IncidentDiagramNodeID.
        /// </summary>
        public void FillByPk(int IncidentDiagramNodeID)
        {
            // Only the key is used as the filter, so at most one row is expected.
            var p_IncidentDiagramNodeID = new Parameter(IncidentDiagramNodeIDCol, IncidentDiagramNodeID); // filter
            this.AddSelectParameter(p_IncidentDiagramNodeID);
            this.SelectWhereText =  " WHERE " + p_IncidentDiagramNodeID.Clause;
            this.Fill();
        }
        
        /// <summary>
        /// Retrieves collection of foreign keys for this table.
        /// <returns>array of Relation objects</returns>
        /// </summary>
        public override Relation[] ForeignRelations
        {
            get
            {
                // Each access builds new Relation objects and new table instances. These cover the
                // diagram, the parent node in this same table, and the linked Trax record.
                return new Relation[]
                {
            new Relation("FR_IncidentDiagramNode.IncidentDiagramID.IncidentDiagram", new IncidentDiagramTable(), "IncidentDiagram", IncidentDiagram.C_INCIDENTDIAGRAMID, this.TableName, IncidentDiagramNode.C_INCIDENTDIAGRAMID, "ToOne", "Foreign"),
            new Relation("FR_IncidentDiagramNode.IncidentDiagramParentNodeID.IncidentDiagramNode", new IncidentDiagramNodeTable(), "IncidentDiagramNode", IncidentDiagramNode.C_INCIDENTDIAGRAMNODEID, this.TableName, IncidentDiagramNode.C_INCIDENTDIAGRAMPARENTNODEID, "ToOne", "Foreign"),
            new Relation("FR_IncidentDiagramNode.TraxID.Trax", new TraxTable(), "Trax", Trax.C_TRAXID, this.TableName, IncidentDiagramNode.C_TRAXID, "ToOne", "Foreign")
                };
            }
        }

        /// <summary>
        /// Retrieves a relation (if any) identifying the parent table for this table.
        /// <returns>Relation if exists; otherwise, null.</returns>
        /// </summary>
        public override Relation ParentRelation
        {
            get
            {
                // This table has no parent relation, so null is always returned.
                return null;
            }
        }

        /// <summary>
        /// Retrieves collection of relation object identifying the child relationships for this table.
        /// <returns>array of Relation</returns>
        /// </summary>
        public override Relation[] ChildRelations
        {
            get
            {
                // No child relations are declared; an empty array is returned, never null.
                return new Relation[]{};
            }
        }

        /// <summary>
        /// Selects a row based upon the Logical Primary Key
        /// <param name="RowID">RowID</param>
        /// </summary>
        public void FillByLk(Guid RowID)
        {
            // Select parameters from an earlier fill are cleared, so only RowID filters this
            // query.
            this.ClearSelectParameters();
            var p_RowID = new Parameter(RowIDCol, RowID); // filter
            this.AddSelectParameter(p_RowID);
        
            this.SelectWhereText =  " WHERE " + p_RowID.Clause;
            this.Fill();
        }
        
        /// <summary>
        /// Selects a row based upon the Logical Primary Key
        /// <param name="inRow">DataRow identifying query filter values</param>
        /// </summary>
        public override void FillByLk(DataRow inRow)
        {
            // A row with no RowID has no logical key, so nothing is loaded and the table is left
            // as it was.
            if (inRow[IncidentDiagramNode.C_ROWID] == System.Convert.DBNull)
                    return;
                
            FillByLk((Guid)inRow[IncidentDiagramNode.C_ROWID]);
        }
        
		/// <summary>
        /// Selects a DataRow based upon the Logical Primary Key
        /// <param name="inRow">DataRow identifying query filter values</param>
        /// </summary>
        public override DataRow SelectByLk(DataRow inRow)
        {
            DataRow rowWrapper = null;
            
            // This matches the logical key RowID against rows already in memory. It returns the
            // bare DataRow, not a wrapper, and returns null unless exactly one row matches.
            DataRow[] rows = DataTable.Select(string.Format("RowID = '{0}'", inRow[IncidentDiagramNode.C_ROWID]));
            
            if (rows != null && rows.Length == 1)
                rowWrapper = rows[0];

            return rowWrapper;
        }
        
#endregion
    }
}
