/*
 * Maps the IncidentAssignment database table to a typed in-memory table of IncidentAssignment
 * rows, supplying the SQL texts, column metadata and parameter order that the Table base class
 * uses to fill and save rows. Fill methods build a WHERE text from Parameter clauses, register
 * those parameters, then call Fill; Select methods search only the rows already loaded in memory.
 * The get-or-create methods first look in memory, then query the database, then add a row, link it
 * to a parent assignment (often the incident's "On Scene" assignment) and call Update. Sync merges
 * an incoming DataSet into the external rows for an organisation and marks rows that were not
 * received as obsolete.
 */
#define TRACE
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;

namespace Elledor.DataAccess.Model.Incident
{
    public class IncidentAssignmentTable : Table
    {
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "IncidentAssignment";
        private static readonly string _identityColumn = IncidentAssignment.C_INCIDENTASSIGNMENTID;
        /// <summary>
        /// The single key column is also the identity column, so inserts leave it out and updates
        /// and deletes filter on it.
        /// </summary>
        private static readonly string[] _primaryKeyColumns =
            new string[] { IncidentAssignment.C_INCIDENTASSIGNMENTID };

        #region Column Declarations

        internal static readonly Column IncidentAssignmentIDCol =
            new Column(IncidentAssignment.C_INCIDENTASSIGNMENTID, "Int32", "@" + IncidentAssignment.C_INCIDENTASSIGNMENTID, false, 0, false);
        internal static readonly Column IncidentIDCol =
            new Column(IncidentAssignment.C_INCIDENTID, "Int32", "@" + IncidentAssignment.C_INCIDENTID, false, 0, false);
        internal static readonly Column AssignmentTraxIDCol =
            new Column(IncidentAssignment.C_ASSIGNMENTTRAXID, "Int32", "@" + IncidentAssignment.C_ASSIGNMENTTRAXID, false, 0, false);
        internal static readonly Column ParentIDCol =
            new Column(IncidentAssignment.C_PARENTID, "Int32", "@" + IncidentAssignment.C_PARENTID, true, 0, false);
        internal static readonly Column IsObsoleteCol =
            new Column(IncidentAssignment.C_ISOBSOLETE, "Boolean", "@" + IncidentAssignment.C_ISOBSOLETE, false, 0, true);
        internal static readonly Column RowIDCol =
            new Column(IncidentAssignment.C_ROWID, "Guid", "@" + IncidentAssignment.C_ROWID, false, 0, true);
        internal static readonly Column RowCreatedCol =
            new Column(IncidentAssignment.C_ROWCREATED, "DateTime", "@" + IncidentAssignment.C_ROWCREATED, false, 0, true);
        internal static readonly Column RowVersionCol =
            new Column(IncidentAssignment.C_ROWVERSION, "DateTime", "@" + IncidentAssignment.C_ROWVERSION, false, 0, true);
        internal static readonly Column RowStatusCol =
            new Column(IncidentAssignment.C_ROWSTATUS, "String", "@" + IncidentAssignment.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// Filled once by the static constructor and then handed to every instance as its Columns,
        /// so all instances share this one dictionary.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        private static readonly string _selectCommandText =
            "SELECT IncidentAssignmentID, IncidentID, AssignmentTraxID, ParentID, IsObsolete, RowID, RowCreated, RowVersion, RowStatus FROM IncidentAssignment";
        private static readonly string _insertCommandText =
            "INSERT INTO IncidentAssignment(IncidentID, AssignmentTraxID, ParentID, IsObsolete, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IncidentID, @AssignmentTraxID, @ParentID, @IsObsolete, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        private static readonly string _updateCommandText =
            "UPDATE IncidentAssignment SET IncidentID = @IncidentID, AssignmentTraxID = @AssignmentTraxID, ParentID = @ParentID, IsObsolete = @IsObsolete, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentAssignmentID = @IncidentAssignmentID";
        private static readonly string _deleteCommandText =
            "DELETE FROM IncidentAssignment WHERE IncidentAssignmentID = @IncidentAssignmentID";

        static IncidentAssignmentTable()
        {
            ColumnsDict[IncidentAssignment.C_INCIDENTASSIGNMENTID] = IncidentAssignmentIDCol;
            ColumnsDict[IncidentAssignment.C_INCIDENTID] = IncidentIDCol;
            ColumnsDict[IncidentAssignment.C_ASSIGNMENTTRAXID] = AssignmentTraxIDCol;
            ColumnsDict[IncidentAssignment.C_PARENTID] = ParentIDCol;
            ColumnsDict[IncidentAssignment.C_ISOBSOLETE] = IsObsoleteCol;
            ColumnsDict[IncidentAssignment.C_ROWID] = RowIDCol;
            ColumnsDict[IncidentAssignment.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[IncidentAssignment.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[IncidentAssignment.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Ordinals follow the column order of the SELECT text and of the DataColumns added in the
        /// instance constructor; reordering one of them without the others breaks index-based
        /// reads.
        /// </summary>
        public enum ColumnOrdinal
        {
            IncidentAssignmentID = 0,
            IncidentID = 1,
            AssignmentTraxID = 2,
            ParentID = 3,
            IsObsolete = 4,
            RowID = 5,
            RowCreated = 6,
            RowVersion = 7,
            RowStatus = 8
        }
        #endregion

        /// <summary>
        /// Unknown names leave TryGetValue's out value at its default, so the result is null rather
        /// than an exception; a null name still throws from Dictionary.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column column;
            ColumnsDict.TryGetValue(name, out column);
            return column;
        }

        /// <summary>
        /// Each instance builds its own DataTable schema but reuses the static SQL texts and the
        /// shared column dictionary.
        /// </summary>
        public IncidentAssignmentTable()
            : base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;
            _table.Columns.Add(new DataColumn(IncidentAssignment.C_INCIDENTASSIGNMENTID, typeof(int)));
            _table.Columns.Add(new DataColumn(IncidentAssignment.C_INCIDENTID, typeof(int)));
            _table.Columns.Add(new DataColumn(IncidentAssignment.C_ASSIGNMENTTRAXID, typeof(int)));
            _table.Columns.Add(new DataColumn(IncidentAssignment.C_PARENTID, typeof(int)));
            _table.Columns.Add(new DataColumn(IncidentAssignment.C_ISOBSOLETE, typeof(bool)));
            _table.Columns.Add(new DataColumn(IncidentAssignment.C_ROWID, typeof(Guid)));
            // Both timestamp columns use DataSetDateTime.Utc, so their values are held with UTC
            // kind in the DataTable.
            _table.Columns.Add(new DataColumn(IncidentAssignment.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(IncidentAssignment.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(IncidentAssignment.C_ROWSTATUS, typeof(string)));
        }

        /// <summary>
        /// The row is created from the table schema but not added; AddNewRow is the variant that
        /// also adds it.
        /// </summary>
        public IncidentAssignment NewRow()
        {
            DataRow row = _table.NewRow();
            return new IncidentAssignment(this, row);
        }

        public IncidentAssignment AddNewRow()
        {
            IncidentAssignment row = NewRow();
            Add(row);
            return row;
        }

        /// <summary>
        /// Each access wraps the DataRow in a new IncidentAssignment; an index outside the loaded
        /// rows throws from the row collection.
        /// </summary>
        public IncidentAssignment this[int idx]
        {
            get
            {
                DataRow row = DataTable.Rows[idx];
                IncidentAssignment ret = new IncidentAssignment(this, row);
                return ret;
            }
        }

        /// <summary>
        /// Searches only loaded rows; zero matches or more than one match both give null.
        /// </summary>
        public IncidentAssignment SelectByPk(int IncidentAssignmentID)
        {
            IncidentAssignment ret = null;
            DataRow[] rows = DataTable.Select(string.Format("IncidentAssignmentID = '{0}'", IncidentAssignmentID));
            if (rows != null && rows.Length == 1)
                ret = new IncidentAssignment(this, rows[0]);
            return ret;
        }

        /// <summary>
        /// Every column except the identity column, in the same order as the VALUES list of the
        /// INSERT text.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IncidentIDCol);
            AddParameter(command, AssignmentTraxIDCol);
            AddParameter(command, ParentIDCol);
            AddParameter(command, IsObsoleteCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }

        /// <summary>
        /// The identity column goes last because it is used only by the WHERE clause of the UPDATE
        /// text.
        /// </summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IncidentIDCol);
            AddParameter(command, AssignmentTraxIDCol);
            AddParameter(command, ParentIDCol);
            AddParameter(command, IsObsoleteCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, IncidentAssignmentIDCol);
        }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IncidentAssignmentIDCol);
        }

        /// <summary>
        /// The wrapper reads the DataTable at each index access, so it reflects rows added after it
        /// was obtained; a new wrapper is built per call.
        /// </summary>
        public IList<IncidentAssignment> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        /// <summary>
        /// Select parameters are added without being cleared here, so any earlier parameters remain
        /// registered alongside this one.
        /// </summary>
        public void FillByPk(int IncidentAssignmentID)
        {
            Parameter param = new Parameter(IncidentAssignmentIDCol, IncidentAssignmentID);
            AddSelectParameter(param);
            SelectWhereText = " WHERE " + param.Clause;
            Fill();
        }

        /// <summary>
        /// A new array with new related-table instances is built on each read: IncidentID links to
        /// Incident, and AssignmentTraxID links to TraxAssignment.TraxID.
        /// </summary>
        public override Relation[] ForeignRelations
        {
            get
            {
                return new Relation[]
                {
                    new Relation("FR_IncidentAssignment.IncidentID.Incident", new IncidentTable(), "Incident",
                        Incident.C_INCIDENTID, TableName, IncidentAssignment.C_INCIDENTID, "ToOne", "Foreign"),
                    new Relation("FR_IncidentAssignment.AssignmentTraxID.TraxAssignment", new TraxAssignmentTable(), "TraxAssignment",
                        TraxAssignment.C_TRAXID, TableName, IncidentAssignment.C_ASSIGNMENTTRAXID, "ToOne", "Foreign")
                };
            }
        }

        /// <summary>
        /// A self-relation: ParentID points at the IncidentAssignmentID of another row of this same
        /// table.
        /// </summary>
        public override Relation ParentRelation
        {
            get
            {
                Relation relation = new Relation("PR_IncidentAssignment.ParentID.IncidentAssignment", new IncidentAssignmentTable(), "IncidentAssignment",
                    IncidentAssignment.C_INCIDENTASSIGNMENTID, TableName, IncidentAssignment.C_PARENTID, "ToOne", "Parent");
                return relation;
            }
        }

        /// <summary>
        /// No table is declared as a child of this one, so an empty array is returned.
        /// </summary>
        public override Relation[] ChildRelations
        {
            get { return new Relation[0]; }
        }

        public void FillByLk(Guid RowID)
        {
            // Clearing first ensures that only the RowID parameter backs the WHERE text.
            ClearSelectParameters();
            Parameter param = new Parameter(RowIDCol, RowID);
            AddSelectParameter(param);
            SelectWhereText = " WHERE " + param.Clause;
            Fill();
        }

        /// <summary>
        /// A row without a RowID has no lookup key, so nothing is filled.
        /// </summary>
        public override void FillByLk(DataRow inRow)
        {
            if (inRow[IncidentAssignment.C_ROWID] == Convert.DBNull)
                return;
            FillByLk((Guid)inRow[IncidentAssignment.C_ROWID]);
        }

        /// <summary>
        /// Matches loaded rows on the RowID of the incoming row; a missing row or a duplicate RowID
        /// gives null, which Sync treats as "insert".
        /// </summary>
        public override DataRow SelectByLk(DataRow inRow)
        {
            DataRow ret = null;
            DataRow[] rows = DataTable.Select(string.Format("RowID = '{0}'", inRow[IncidentAssignment.C_ROWID]));
            if (rows != null && rows.Length == 1)
                ret = rows[0];
            return ret;
        }

        public void FillByIncident(int[] incidentIDs)
        {
            // The table is cleared even when no fill follows, so an input that yields no filter
            // text leaves the table empty.
            Clear();
            string filter = DataUtility.ArrayToSQLInString<int>(IncidentIDCol.Name, incidentIDs);
            if (!string.IsNullOrEmpty(filter))
            {
                SelectWhereText = " WHERE " + filter;
                Fill();
            }
        }

        /// <summary>
        /// Passing -1 fails the traxID &gt; 0 test below, so only the incident filter is used.
        /// </summary>
        public void FillByIncident(int incidentID)
        {
            FillByIncident(incidentID, -1);
        }

        public void FillByIncident(int incidentID, int traxID)
        {
            Parameter paramIncidentID = new Parameter(IncidentIDCol, incidentID);
            AddSelectParameter(paramIncidentID);

            StringBuilder filter = new StringBuilder(" WHERE ");
            filter.Append(paramIncidentID.Clause);

            Parameter paramTraxID = null;
            // Zero or negative trax ids add no condition; for example, incidentID 4 and traxID 0
            // give just the IncidentID clause.
            if (traxID > 0)
            {
                paramTraxID = new Parameter(AssignmentTraxIDCol, traxID);
                AddSelectParameter(paramTraxID);
                filter.Append(" AND ");
                filter.Append(paramTraxID.Clause);
            }

            SelectWhereText = filter.ToString();
            Fill();
        }
        /// <summary>
        /// The row count is taken after clearing and before the fill, so the first appended row
        /// sits at that index; for example, 3 rows kept plus 1 fetched returns this[3], and nothing
        /// fetched returns null.
        /// </summary>
        public IncidentAssignment FillByPk(int incidentAssignmentID, bool clearTable)
        {
            Clear(clearTable);
            int retAdd = DataTable.Rows.Count;
            FillByPk(incidentAssignmentID);
            return DataTable.Rows.Count > retAdd ? this[retAdd] : null;
        }

        /// <summary>
        /// Searches only loaded rows; both ids are written into the filter as plain numbers.
        /// </summary>
        public IncidentAssignment[] SelectByIncident(int incidentID, int traxID)
        {
            DataRow[] rows = DataTable.Select(string.Format("{0} = {1} and {2} = {3}",
                IncidentAssignment.C_ASSIGNMENTTRAXID, traxID, IncidentAssignment.C_INCIDENTID, incidentID));
            IncidentAssignment[] ret = new IncidentAssignment[rows.Length];
            for (int i = 0; i < ret.Length; ++i)
                ret[i] = new IncidentAssignment(this, rows[i]);
            return ret;
        }
        public IncidentAssignment[] SelectByTraxID(int traxID)
        {
            DataRow[] rows = DataTable.Select(string.Format("{0} = {1}", IncidentAssignment.C_ASSIGNMENTTRAXID, traxID));
            IncidentAssignment[] ret = new IncidentAssignment[rows.Length];
            for (int i = 0; i < ret.Length; ++i)
                ret[i] = new IncidentAssignment(this, rows[i]);
            return ret;
        }

        /// <summary>
        /// The loaded rows are cleared first, so Rows[0] can only come from this query; the result
        /// is 0 when nothing matches, and only the first match is used when several exist.
        /// </summary>
        public int GetIncidentAssignmentID(int incidentID, int assignmentTraxID)
        {
            DataTable.Clear();
            IncidentAssignment tr;
            int ret = 0;
            Parameter pIncident = new Parameter(IncidentIDCol, incidentID);
            Parameter pAssignTrax = new Parameter(AssignmentTraxIDCol, assignmentTraxID);
            AddSelectParameter(pIncident);
            AddSelectParameter(pAssignTrax);
            StringBuilder selectClause = new StringBuilder(" WHERE ");
            selectClause.Append(pIncident.Clause);
            selectClause.Append(" AND ");
            selectClause.Append(pAssignTrax.Clause);
            SelectWhereText = selectClause.ToString();
            Fill();

            if (DataTable.Rows.Count > 0)
            {
                tr = new IncidentAssignment(this, DataTable.Rows[0]);
                ret = tr.IncidentAssignmentID;
            }

            return ret;
        }
        public IncidentAssignment FillByUniqueID(int incidentID,
            int traxAssignmentID, bool clearTable)
        {
            Clear(clearTable);
            Parameter pIncident = new Parameter(IncidentIDCol, incidentID);
            Parameter pAssignTrax = new Parameter(AssignmentTraxIDCol, traxAssignmentID);
            AddSelectParameter(pIncident);
            AddSelectParameter(pAssignTrax);
            string incClause = pIncident.Clause;
            string trxClause = pAssignTrax.Clause;
            // The capacity of 12 covers the fixed text: " where " (7) plus " and " (5), plus both
            // clauses.
            SelectWhereText = new StringBuilder(incClause.Length + trxClause.Length + 12)
                .Append(" where ")
                .Append(incClause)
                .Append(" and ")
                .Append(trxClause)
                .ToString();
            // Counting after Clear lets the return pick the first row this fill appended, as in
            // FillByPk above.
            int orgCount = DataTable.Rows.Count;
            Fill();
            return DataTable.Rows.Count > orgCount ? this[orgCount] : null;
        }

        /// <summary>
        /// Looks only at rows already loaded and returns the first match when several exist; the
        /// capacity is only a size hint.
        /// </summary>
        public IncidentAssignment SelectByUniqueID(int incidentID, int traxAssignmentID)
        {
            string incCol = IncidentIDCol.Name;
            string trxCol = AssignmentTraxIDCol.Name;
            DataRow[] rows = DataTable.Select(new StringBuilder(incCol.Length + trxCol.Length + 24)
                .Append(incCol).Append(" = ").Append(incidentID)
                .Append(" and ").Append(trxCol).Append(" = ").Append(traxAssignmentID)
                .ToString());
            return rows.Length > 0 ? new IncidentAssignment(this, rows[0]) : null;
        }

        /// <summary>
        /// The database is queried only when the pair is not already in memory, and the table is
        /// not cleared, so earlier loaded rows stay.
        /// </summary>
        public IncidentAssignment GetByUniqueID(int incidentID, int traxAssignmentID)
        {
            return SelectByUniqueID(incidentID, traxAssignmentID)
                ?? FillByUniqueID(incidentID, traxAssignmentID, false);
        }

        public void FillByUniqueID(int traxAssignmentID, bool clearTable, params int[] incidentIDs)
        {
            if (incidentIDs == null)
                throw new ArgumentNullException("incidentIDs");
            if (incidentIDs.Length < 1)
                throw new ArgumentException("No incidents have been specified.");
            // A single id takes the equality-based overload, whose return value is discarded here.
            if (incidentIDs.Length == 1)
            {
                FillByUniqueID(incidentIDs[0], traxAssignmentID, clearTable);
            }
            else
            {
                // When the table is kept, the select parameters are still reset so that only the
                // trax parameter backs the new WHERE text.
                if (clearTable)
                    Clear();
                else
                    ClearSelectParameters();
                Parameter pAssignTrax = new Parameter(AssignmentTraxIDCol, traxAssignmentID);
                AddSelectParameter(pAssignTrax);

                // The text ends with the IncidentID column name and a space, and
                // ItemsToSQLInString appends the id list to this builder to finish the condition.
                StringBuilder whereText = new StringBuilder()
                    .Append(" where ")
                    .Append(pAssignTrax.Clause)
                    .Append(" and ")
                    .Append(IncidentIDCol.Name).Append(' ');
                SelectWhereText = DataUtility.ItemsToSQLInString(incidentIDs, whereText, false).ToString();
                Fill();
            }
        }

        /// <summary>
        /// Unlike GetByUniqueID, this overload clears the table before filling.
        /// </summary>
        public IncidentAssignment FillByUniqueID(int incidentID, int traxAssignmentID)
        {
            return FillByUniqueID(incidentID, traxAssignmentID, true);
        }

        public IncidentAssignment AddUpdateIncidentAssignment(int incidentID, int traxAssignmentID)
        {
            IncidentAssignment incAssignment = null;
            // The table is cleared by this fill, so this[0] below is the fetched row and only the
            // first match is used.
            FillByUniqueID(incidentID, traxAssignmentID, true);
            if (DataTable.Rows.Count > 0)
            {
                incAssignment = this[0];
                // An existing obsolete assignment is revived rather than duplicated; a row that is
                // not obsolete is returned without saving.
                if (incAssignment.IsObsolete)
                {
                    incAssignment.IsObsolete = false;
                    Update();
                }
            }
            else
            {
                int? parentID = default(int?);
                // A separate table sharing the same transaction finds the parent, so this table's
                // loaded rows are not disturbed; the first row for the description is used.
                TraxAssignmentTable trTable = new TraxAssignmentTable { Transaction = Transaction };
                trTable.FillByDescription("On Scene", null);
                if (trTable.Rows.Count > 0)
                {
                    // Another instance is used because a fill with clearing on this table would
                    // drop the rows being edited.
                    IncidentAssignmentTable incTable = new IncidentAssignmentTable { Transaction = Transaction };
                    incTable.FillByUniqueID(incidentID, trTable[0].TraxID, true);
                    if (incTable.Rows.Count > 0)
                        parentID = incTable[0].IncidentAssignmentID;
                }
                incAssignment = AddNewRow();
                incAssignment.IncidentID = incidentID;
                incAssignment.AssignmentTraxID = traxAssignmentID;
                // ParentID is set only when an "On Scene" assignment was found for the same
                // incident.
                if (parentID.HasValue)
                    incAssignment.ParentID = parentID.Value;
                Update();
            }
            return incAssignment;
        }
        public IncidentAssignment AddUpdateIncidentAssignment(int incidentID, int traxAssignmentID, int? parentID)
        {
            IncidentAssignment incAssignment = null;
            FillByUniqueID(incidentID, traxAssignmentID, true);
            bool isUpdate = false;
            if (!(DataTable.Rows.Count > 0))
            {
                incAssignment = this.AddNewRow();
                incAssignment.IncidentID = incidentID;
                incAssignment.AssignmentTraxID = traxAssignmentID;
                isUpdate = true;
            }
            else
            {
                incAssignment = this[0];
            }
            // Ids below 1 count as "no parent"; for example, int.MinValue or 0 both become null.
            if (parentID.HasValue && parentID.Value < 1)
                parentID = null;
            // The stored parent gets the same rule, so a stored int.MinValue compares equal to a
            // requested null and no save happens.
            int? lkParentID = incAssignment.ParentID;
            if (lkParentID.GetValueOrDefault() < 1 && lkParentID.HasValue)
                lkParentID = null;
            // Example: requested 5 with stored int.MinValue becomes 5 versus null, so ParentID is
            // set to 5 and the row is saved.
            if (!(parentID == lkParentID))
            {
                // With no parent wanted, int.MinValue is written, which the normalisation above
                // reads back as null.
                incAssignment.ParentID = parentID.HasValue ? parentID.Value : int.MinValue;
                isUpdate = true;
            }
            // A new row always saves because isUpdate was set when it was added; an existing row
            // saves only when its parent changed.
            if (isUpdate)
                this.Update();
            return incAssignment;
        }

        public IncidentAssignment AddUpdateIncidentAssignmentByTraxID(int incidentID, int traxAssignmentID, int? parentTraxID)
        {
            IncidentAssignment incLastStatus;
            // The incoming parent is a trax id; it is turned into the IncidentAssignmentID of that
            // trax's assignment for the same incident.
            if (parentTraxID != null && parentTraxID > 0)
            {
                // int.MinValue as parent is normalised to null by the called overload, so the
                // parent assignment is created or found with no parent of its own.
                incLastStatus = AddUpdateIncidentAssignment(incidentID, int.Parse(parentTraxID.ToString()), int.MinValue);

                // From here on the variable holds an assignment id, not a trax id, which is what
                // the final call expects as parentID.
                parentTraxID = incLastStatus.IncidentAssignmentID;
                // The table is recycled between the two calls, and the final call re-fills with
                // clearing.
                this.Recycle();
            }

            // A null or non-positive parentTraxID reaches the call unchanged and is normalised to
            // "no parent" there.
            return AddUpdateIncidentAssignment(incidentID, traxAssignmentID, parentTraxID);
        }

        public void FillByExternalIncident(int orgTraxID)
        {
            // The alias argument "i" matches the alias given to Incident in the join below, since
            // the filter column belongs to the Incident table.
            Parameter pOrgTraxID = new Parameter(IncidentTable.OrgTraxIDCol, orgTraxID, Parameter.Operator.EQ, "i");
            AddSelectParameter(pOrgTraxID);

            StringBuilder selectTxt = new StringBuilder();
            // The whole SELECT text of this instance is replaced with a join, so later fills on
            // this instance also use the join.
            selectTxt.Append("select * from IncidentAssignment ia ");
            // Only assignments of incidents flagged IsExternal are loaded.
            selectTxt.Append("inner join Incident i on ia.incidentid = i.incidentid and i.IsExternal = 1 ");
            selectTxt.Append("where ");
            selectTxt.Append(pOrgTraxID.Clause);

            SelectCommandText = selectTxt.ToString();
            Fill();
        }

        /// <summary>
        /// Fills the table with IncidentAssignment records for rows which equal the specified assignment trax id
        /// </summary>
        /// <param name="traxID">Specified assignment trax id</param>
        public void FillByTraxID(int traxID)
        {
            // Clears first, so the table holds only assignments of this trax after the fill.
            Clear();
            Parameter param = new Parameter(AssignmentTraxIDCol, traxID);
            AddSelectParameter(param);

            SelectWhereText = string.Format(" WHERE {0}", param.Clause);
            Fill();
        }

        /// <summary>
        /// Fills the incident assignments by the assignment trax id
        /// </summary>
        /// <param name="incidentID">The incident id of the incidents to fill.</param>
        /// <param name="traxIDs">The assignment trax id</param>
        public void FillByTraxID(int incidentID, IEnumerable<int> traxIDs)
        {
            // The table is cleared first; when the trax list yields no IN text, no query runs and
            // the table stays empty.
            Clear();
            Parameter param = new Parameter(IncidentIDCol, incidentID);
            AddSelectParameter(param);
            string inClause = DataUtility.ItemsToSQLInString(AssignmentTraxIDCol.Name, traxIDs);
            if (!string.IsNullOrEmpty(inClause))
            {
                SelectWhereText = string.Format(" WHERE {0} and {1}", inClause, param.Clause);
                Fill();
            }
        }

        public void Sync(DataSet inSet, IDictionary<string, IDictionary<int, int>> keyDict, int orgTraxID)
        {
            long start = Logger.GetTimeMilliSeconds();
            // The key map is stored on the table before any row is copied or related rows are
            // synced.
            this.KeyDict = keyDict;
            DataTable inTable = inSet.Tables[TableName];
            // An incoming set without a table of this name leaves the local data untouched.
            if (inTable == null)
                return;

            // Loads the existing external rows so that incoming rows can be matched to them in
            // memory by RowID.
            FillByExternalIncident(orgTraxID);
            // Used as a set of matched primary keys; the stored value 0 is never read.
            Dictionary<int, int> foundNightlies = new Dictionary<int, int>();
            DataRow lkRow;
            foreach (DataRow inRow in inTable.Rows)
            {
                lkRow = SelectByLk(inRow);
                if (lkRow != null)
                {
                    Copy(inRow, lkRow);
                    foundNightlies[(int)lkRow[PrimaryKeyColumns[0]]] = 0;
                }
                else
                {
                    // An incoming row with no local RowID match becomes a new local row, added
                    // before copying.
                    lkRow = DataTable.NewRow();
                    DataTable.Rows.Add(lkRow);
                    Copy(inRow, lkRow);
                }
                // Related data is synced only for rows that the copy added or changed.
                if (lkRow.RowState != DataRowState.Unchanged)
                    SyncRelations(inSet, inRow, lkRow);
            }

            int pk;
            // Mark unfound as obsolete
            foreach (DataRow r in DataTable.Rows)
            {
                // New rows whose key is still DBNull are passed over by this check.
                if (r[PrimaryKeyColumns[0]] != DBNull.Value)
                {
                    pk = (int)r[PrimaryKeyColumns[0]];
                    // Only rows still Unchanged qualify, so rows just added or modified by the
                    // copy are never marked obsolete here.
                    if (!foundNightlies.ContainsKey(pk) && r.RowState == DataRowState.Unchanged && (bool)r["IsExternal"])
                    {
                        r["IsObsolete"] = true;
                    }
                }
            }

            // A single Update saves the inserts, the copied changes and the obsolete flags
            // together.
            Update();
            long end = Logger.GetTimeMilliSeconds();
            Logger.PerfMon(start, end, TableName + " | Sync(inSet, trans)", LogType.TableSync);
        }

        public static IncidentAssignment GetOrCreateIncidentAssignment(int assignmentTraxID, TableCache tc, params int[] incidentIDs)
        {
            if (tc == null) throw new ArgumentNullException("tc");
            if (incidentIDs == null) throw new ArgumentNullException("incidentIDs");
            if (incidentIDs.Length < 1) throw new ArgumentException("No incidents have been specified.");
            if (incidentIDs.Length == 1)
            {
                // A single incident takes the per-incident overload with no parent trax, which
                // looks up the "On Scene" parent itself.
                return GetOrCreateIncidentAssignment(incidentIDs[0], assignmentTraxID, null, tc);
            }

            // The cached table is used without clearing, so rows loaded earlier stay available to
            // later lookups.
            IncidentAssignmentTable iaTable = tc.GetTable<IncidentAssignmentTable>(false);
            int orgCount = iaTable.DataTable.Rows.Count;

            // Rows appended by this fill start at orgCount, so the first new match is returned.
            iaTable.FillByUniqueID(assignmentTraxID, false, incidentIDs);
            if (orgCount < iaTable.DataTable.Rows.Count)
                return iaTable[orgCount];

            int? parentID = null;
            TraxAssignmentTable trTable = tc.GetTable<TraxAssignmentTable>(false);
            trTable.FillByDescription("On Scene", null);
            // A parent is taken only when the description gives exactly one trax type, and only
            // when an assignment of the first incident exists for it.
            if (trTable.DataTable.Rows.Count == 1)
            {
                IncidentAssignment onSceneAssignment = iaTable.GetByUniqueID(incidentIDs[0], trTable[0].TraxID);
                if (onSceneAssignment != null)
                    parentID = onSceneAssignment.IncidentAssignmentID;
            }

            // Only the first incident id is stored on the new row; the other ids served only the
            // lookup above.
            IncidentAssignment newAssignment = iaTable.AddNewRow();
            newAssignment.AssignmentTraxID = assignmentTraxID;
            newAssignment.IncidentID = incidentIDs[0];
            // int.MinValue is written when no parent was found.
            newAssignment.ParentID = parentID.HasValue ? parentID.Value : int.MinValue;
            iaTable.Update();
            return newAssignment;
        }
        public static IncidentAssignment GetOrCreateIncidentAssignment(int incidentID, int assignmentTraxID, int? parentAssignmentTraxID, TableCache tc)
        {
            if (tc == null) throw new ArgumentNullException("tc");
            IncidentAssignment onSceneAssignment = null;
            IncidentAssignmentTable iaTable = tc.GetTable<IncidentAssignmentTable>(false);

            // Memory first, then the database, so repeated calls against the same cache avoid
            // re-querying.
            IncidentAssignment iaRow = iaTable.GetByUniqueID(incidentID, assignmentTraxID);
            if (iaRow == null)
            {
                // The parent trax id is resolved to that trax's assignment for the same incident;
                // a missing parent assignment leaves ParentID unset.
                if (parentAssignmentTraxID.HasValue)
                {
                    onSceneAssignment = iaTable.GetByUniqueID(incidentID, parentAssignmentTraxID.Value);
                }
                else
                {
                    TraxAssignmentTable trTable = tc.GetTable<TraxAssignmentTable>(false);
                    // This FillByDescription overload returns a single TraxAssignment or null, so
                    // no row-count test is needed.
                    TraxAssignment trOnScene = trTable.FillByDescription("On Scene", null, false);
                    if (trOnScene != null)
                        onSceneAssignment = iaTable.GetByUniqueID(incidentID, trOnScene.TraxID);
                }

                iaRow = iaTable.AddNewRow();
                iaRow.AssignmentTraxID = assignmentTraxID;
                iaRow.IncidentID = incidentID;
                if (onSceneAssignment != null)
                    iaRow.ParentID = onSceneAssignment.IncidentAssignmentID;
                iaTable.Update();
            }
            else if (parentAssignmentTraxID.HasValue)
            {
                onSceneAssignment = iaTable.GetByUniqueID(incidentID, parentAssignmentTraxID.Value);
                if (onSceneAssignment != null && onSceneAssignment.IncidentAssignmentID != iaRow.ParentID)
                {
                    iaRow.ParentID = onSceneAssignment.IncidentAssignmentID;
                    iaTable.Update();
                }
            }
            return iaRow;
        }

        /// <summary>
        /// Gets or creates the <see cref="IncidentAssignment"/> by incident id and trax id. If an assignment was created,
        /// or the parent id is specified, and it does not match the assigment's parent id, an update query will be run.
        /// </summary>
        /// <param name="incidentID">The incident id.</param>
        /// <param name="traxID">The assignment trax id.</param>
        /// <param name="parentIncidentAssignmentID">The parent incident assignment id (optional).</param>
        /// <param name="tc">The table cache.</param>
        public static IncidentAssignment GetOrCreate(int incidentID, int traxID, int? parentIncidentAssignmentID, TableCache tc)
        {
            if (tc == null) throw new ArgumentNullException("tc");
            // A missing parent becomes int.MinValue, so a null request is compared and stored as
            // int.MinValue.
            int parid = parentIncidentAssignmentID.GetValueOrDefault(int.MinValue);
            IncidentAssignmentTable iaTable = tc.GetTable<IncidentAssignmentTable>(false);

            IncidentAssignment iaRow = iaTable.GetByUniqueID(incidentID, traxID);
            if (iaRow == null)
            {
                iaRow = iaTable.AddNewRow();
                iaRow.AssignmentTraxID = traxID;
                iaRow.IncidentID = incidentID;
                iaRow.IsNew = true;
                iaRow.ParentID = parid;
            }
            else if (iaRow.ParentID != parid)
            {
                iaRow.ParentID = parid;
                iaRow.IsUpdated = true;
            }

            // Update runs only when IsUpdated reads true at this point.
            if (iaRow.IsUpdated)
                iaTable.Update();
            return iaRow;
        }

        /// <summary>
        /// Lets the Rows property expose loaded rows as IncidentAssignment objects while refusing
        /// writes through the list.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentAssignment>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            public override IncidentAssignment this[int index]
            {
                // Wraps the DataRow at the given index on each read, so no wrapper objects are
                // cached.
                get { return new IncidentAssignment(Table, Table.DataTable.Rows[index]); }
                set { ReadOnlyTableWrapper<IncidentAssignment>.NotSupported(); }
            }
        }
    }
}
