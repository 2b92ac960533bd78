using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Provides members to get data from and save data to the ExternalReference 
    /// table in the Incident Management database.
    /// </summary>
    public class ExternalReferenceTable : Table
    {
        /// <summary>
        /// Model and table names passed to the base constructor, which pairs this class with the
        /// ExternalReference table of the Incident model.
        /// </summary>
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "ExternalReference";
        /// <summary>
        /// ExternalReferenceID is the identity column, so the database assigns it and the INSERT
        /// command never supplies it.
        /// </summary>
        private static readonly string _identityColumn = ExternalReference.C_EXTERNALREFERENCEID;
        private static readonly string[] _primaryKeyColumns = { ExternalReference.C_EXTERNALREFERENCEID };
        internal static readonly Column ExternalReferenceIDCol = new Column(ExternalReference.C_EXTERNALREFERENCEID, "Int32", "@" + ExternalReference.C_EXTERNALREFERENCEID, false, 0, false);
        internal static readonly Column ReferenceCategoryIDCol = new Column(ExternalReference.C_REFERENCECATEGORYID, "Int32", "@" + ExternalReference.C_REFERENCECATEGORYID, true, 0, true);
        internal static readonly Column CodeCol = new Column(ExternalReference.C_CODE, "String", "@" + ExternalReference.C_CODE, true, 50, true);
        internal static readonly Column DescriptionCol = new Column(ExternalReference.C_DESCRIPTION, "String", "@" + ExternalReference.C_DESCRIPTION, true, 50, true);
        internal static readonly Column OrgTraxIDCol = new Column(ExternalReference.C_ORGTRAXID, "Int32", "@" + ExternalReference.C_ORGTRAXID, true, 0, false);
        internal static readonly Column PropertiesCol = new Column(ExternalReference.C_PROPERTIES, "String", "@" + ExternalReference.C_PROPERTIES, true, 256, true);
        internal static readonly Column SortOrderCol = new Column(ExternalReference.C_SORTORDER, "Int32", "@" + ExternalReference.C_SORTORDER, true, 0, true);
        internal static readonly Column IsObsoleteCol = new Column(ExternalReference.C_ISOBSOLETE, "Boolean", "@" + ExternalReference.C_ISOBSOLETE, false, 0, true);
        internal static readonly Column RowIDCol = new Column(ExternalReference.C_ROWID, "Guid", "@" + ExternalReference.C_ROWID, false, 0, true);
        internal static readonly Column RowCreatedCol = new Column(ExternalReference.C_ROWCREATED, "DateTime", "@" + ExternalReference.C_ROWCREATED, false, 0, true);
        internal static readonly Column RowVersionCol = new Column(ExternalReference.C_ROWVERSION, "DateTime", "@" + ExternalReference.C_ROWVERSION, false, 0, true);
        internal static readonly Column RowStatusCol = new Column(ExternalReference.C_ROWSTATUS, "String", "@" + ExternalReference.C_ROWSTATUS, false, 1, false);
        /// <summary>
        /// Keyed by the exact column names. The static constructor fills it and all instances share
        /// it, as the Columns map and as the allowed names for caller-supplied sort terms.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict
            = new Dictionary<string, Column>();

        // table field name
        public enum TableFieldName { ExternalReferenceID, ReferenceCategoryID, Code, Description, OrgTraxID, Properties, SortOrder, IsObsolete, RowID, RowCreated, RowVersion, RowStatus, }

        // get description from category code using outsides lookup reference
        public string GetDescriptionByCategoryCode(int referenceCategoryID,
                                                string code,
                                                int orgTraxID)
        {
            // Stays null when neither the organization-specific table nor the general reference
            // table has a matching code.
            string desc = null;
            // Only non-obsolete rows count here. A code with no active organization row, or with
            // several, falls through to the general reference table.
            ExternalReference extRef = this.FillByCategoryCode(referenceCategoryID,
                                                               code,
                                                               orgTraxID, 
                                                               false);
            if (extRef != null)
                desc = extRef.Description;
            else
            {
                // The fallback table takes this table's transaction, so it reads in the same
                // transaction context as the caller.
                ReferenceTable refRef = new ReferenceTable();
                refRef.Transaction = Transaction;
                refRef.FillByCode(referenceCategoryID, code);
                // Takes the first row when several general reference rows share the code.
                if (refRef.DataTable.Rows.Count>0)
                    desc = refRef.Rows[0].Description;
            }
            return desc;
        }

        // fill by ref id
        public ExternalReference FillByCategoryCode(int referenceCategoryID,
                                                    string code,
                                                    int orgTraxID) {
            return FillByCategoryCode(referenceCategoryID, code, orgTraxID, false);
        }

        /// <summary>
        /// Replaces whatever this table held with the rows matching category, code and
        /// organization. Returns a wrapper only when exactly one row matches; zero or several
        /// matches both give null, and the caller cannot tell which.
        /// </summary>
        public ExternalReference FillByCategoryCode(int referenceCategoryID,
                                                    string code,
                                                    int orgTraxID,
                                                    bool IncludeObsolete) {
            // clear
            this.DataTable.Clear();
            // Parameters from a previous query would otherwise stay attached to this one.
            this.ClearSelectParameters();

            // create parameters
            Parameter referenceCategoryIDParam = new Parameter(ReferenceCategoryIDCol, referenceCategoryID);
            Parameter codeParam = new Parameter(CodeCol, code);
            Parameter orgTraxIDParam = new Parameter(OrgTraxIDCol, orgTraxID);
            Parameter isObsoleteParam = new Parameter(IsObsoleteCol, false);

            // add select parameters
            this.AddSelectParameter(referenceCategoryIDParam);
            this.AddSelectParameter(codeParam);
            this.AddSelectParameter(orgTraxIDParam);
            this.AddSelectParameter(isObsoleteParam);

            // add text
            StringBuilder sb = new StringBuilder();
            sb.Append(" WHERE ");
            sb.Append(referenceCategoryIDParam.Clause);
            sb.Append(" AND ");
            sb.Append(codeParam.Clause);
            sb.Append(" AND ");
            sb.Append(orgTraxIDParam.Clause);
            // With IncludeObsolete set, obsolete rows can match as well, and the clause on
            // IsObsolete is left out of the filter.
            if (!IncludeObsolete)
            {
                sb.Append(" AND ");
                sb.Append(isObsoleteParam.Clause);
            }
            this.SelectWhereText = sb.ToString();

            // fill
            this.Fill();

            // A single match is required because callers treat the result as the one row for that
            // code.
            if (this.DataTable.Rows.Count == 1) {
                return this.Rows[0];
            } else {
                return null;
            }
        }

        // fill by ref id
        public ExternalReference FillByCategoryDescription(int referenceCategoryID,
                                                           string value,
                                                           int orgTraxID) {
            // clear
            this.DataTable.Clear();
            this.ClearSelectParameters();

            // create parameters
            Parameter referenceCategoryIDParam = new Parameter(ReferenceCategoryIDCol, referenceCategoryID);
            // Matches on the full description text, so the caller must pass the stored description
            // exactly as the database compares it.
            Parameter descriptionParam = new Parameter(DescriptionCol, value);
            Parameter orgTraxIDParam = new Parameter(OrgTraxIDCol, orgTraxID);

            // add select parameters
            this.AddSelectParameter(referenceCategoryIDParam);
            this.AddSelectParameter(descriptionParam);
            this.AddSelectParameter(orgTraxIDParam);

            // add text
            this.SelectWhereText = " WHERE "
                + referenceCategoryIDParam.Clause
                + " AND "
                + descriptionParam.Clause
                + " AND "
                + orgTraxIDParam.Clause;

            // fill
            this.Fill();

            // As with the code lookup, duplicate descriptions within a category give null instead
            // of an arbitrary row.
            if (this.DataTable.Rows.Count == 1) {
                return this.Rows[0];
            } else {
                return null;
            }
        }

        /// <summary>
        /// Fills this table with all rows in the ExternalReference table in the database
        /// with ReferenceCategoryID equal to the specified value and OrgTraxID
        /// equal to the specified value.
        /// </summary>
        /// <param name="referenceCategoryID"></param>
        /// <param name="orgTraxID"></param>
        public void FillByCategory(Enum_ReferenceCategory referenceCategoryID,
                                   int orgTraxID) {
            FillByCategory(referenceCategoryID, orgTraxID, false);
        }

        /// <summary>
        /// Takes the enum overload's value as its underlying int, so the category enum must keep
        /// values that match ReferenceCategoryID in the database.
        /// </summary>
        public void FillByCategory(Enum_ReferenceCategory referenceCategoryID,
                                   int orgTraxID,
                                   bool IncludeObsolete) {
            FillByCategory((int)referenceCategoryID, orgTraxID, IncludeObsolete);
        }
        public void FillByCategory(int referenceCategoryID,
                           int orgTraxID) {
            FillByCategory(referenceCategoryID, orgTraxID, false);
        }
        /// <summary>
        /// Replaces the table contents with every row of one category for one organization. Rows
        /// are ordered by SortOrder, then Code, so rows with equal SortOrder come out in a stable
        /// code order.
        /// </summary>
        public void FillByCategory(int referenceCategoryID,
                                   int orgTraxID,
                                   bool IncludeObsolete)
        {
            // Empties the table before filling so rows from an earlier query are not mixed into
            // this result.
            Clear();

            Parameter referenceCategoryIDParam
                = new Parameter(ReferenceCategoryIDCol, referenceCategoryID);
            Parameter orgTraxIDParam
                = new Parameter(OrgTraxIDCol, orgTraxID);
            Parameter IsObsoleteParam
                = new Parameter(IsObsoleteCol, false);

            AddSelectParameter(referenceCategoryIDParam);
            AddSelectParameter(orgTraxIDParam);
            // The IsObsolete parameter is added only when its clause is added, which keeps
            // parameters and placeholders in step.
            if (!IncludeObsolete)
                AddSelectParameter(IsObsoleteParam);

            StringBuilder sb = new StringBuilder();
            sb.Append(" where ");
            sb.Append(referenceCategoryIDParam.Clause);
            sb.Append(" and ");
            sb.Append(orgTraxIDParam.Clause);
            if (!IncludeObsolete)
            {
                sb.Append(" and ");
                sb.Append(IsObsoleteParam.Clause);
            }
            sb.Append(" order by ");
            sb.Append(ExternalReference.C_SORTORDER);
            sb.Append(", ");
            sb.Append(ExternalReference.C_CODE);
            SelectWhereText = sb.ToString();

            Fill();
        }

        public void FillByProperty(Enum_ReferenceCategory categoryID,
                                   string PropertyName,
                                   string PropertyValue,
                                   string SortStatement,
                                   int orgTraxID)
        {
            FillByProperty((int)categoryID,
                          PropertyName,
                          PropertyValue,
                          SortStatement,
                          orgTraxID);
        }
        /// <summary>
        /// Finds rows whose Properties XML text contains one property with the given name and exact
        /// value. The match is a LIKE on the serialized text, not an XML query, so it only works
        /// when the stored text starts with &lt;Properties&gt;, writes the attribute in double
        /// quotes with no extra spaces, and ends with &lt;/Properties&gt;.
        /// </summary>
        public void FillByProperty(int categoryID,
                                   string PropertyName,
                                   string PropertyValue,
                                   string SortStatement,
                                   int orgTraxID)
        {
            // Only parameters are cleared here, not the DataTable, so any rows already loaded stay
            // alongside the new ones.
            ClearSelectParameters();

            Parameter orgTraxIDParam
                = new Parameter(OrgTraxIDCol, orgTraxID);
            AddSelectParameter(orgTraxIDParam);

            Parameter CategoryIDParam
                = new Parameter(ReferenceCategoryIDCol, categoryID);
            AddSelectParameter(CategoryIDParam);

            StringBuilder sb = new StringBuilder();
            sb.Append(" where ");
            sb.Append(CategoryIDParam.Clause);
            sb.Append(" and ");
            sb.Append(orgTraxIDParam.Clause);
            sb.Append(" and ");
            sb.Append(PropertiesCol.Name);
            // Name and value are written into the SQL text, not bound as parameters. Each goes
            // through EscapeLiteral first, so a quote inside them cannot end the string literal.
            sb.Append(" like '<Properties>%<Property name=\"");
            sb.Append(EscapeLiteral(PropertyName));
            sb.Append("\">");
            sb.Append(EscapeLiteral(PropertyValue));
            sb.Append("</Property>%</Properties>' order by ");
            // With no sort statement the rows are ordered by Description. Any caller-supplied sort
            // is rebuilt from known column names before it reaches the SQL.
            sb.Append(string.IsNullOrEmpty(SortStatement) ? DescriptionCol.Name : BuildOrderBy(SortStatement));
            SelectWhereText = sb.ToString();

            Fill();
        }

        // doubles single quotes so a value stays inside its SQL string literal
        private static string EscapeLiteral(string value)
        {
            // Null stays null, and appending null to the builder adds nothing. For example, O'Neil
            // becomes O''Neil.
            return value == null ? null : value.Replace("'", "''");
        }

        // rebuilds a sort list of "column [ASC|DESC]" terms from the columns of this table
        private static string BuildOrderBy(string sortStatement)
        {
            // Splits on commas into terms, and each term must be a column name optionally followed
            // by ASC or DESC. For example, "code desc, [SortOrder]" becomes "Code DESC,
            // SortOrder".
            string[] terms = sortStatement.Split(',');
            for (int i = 0; i < terms.Length; i++)
            {
                // A null separator array splits on any whitespace, and empty entries are dropped,
                // so runs of spaces between the column and the direction are allowed.
                string[] parts = terms[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                string columnName = null;
                // An empty term, or one with more than two words, leaves columnName null and is
                // rejected below. Trailing or doubled commas therefore throw.
                if (parts.Length == 1 || parts.Length == 2)
                {
                    // Square brackets around the name are accepted and stripped before the lookup.
                    string requested = parts[0].TrimStart('[').TrimEnd(']');
                    foreach (string key in ColumnsDict.Keys)
                    {
                        if (string.Equals(key, requested, StringComparison.OrdinalIgnoreCase))
                        {
                            // The dictionary's own spelling is used in the output, never the
                            // caller's text, so only known column names reach the SQL.
                            columnName = key;
                            break;
                        }
                    }
                }
                if (columnName == null)
                    throw new ArgumentException("Invalid sort column.", "SortStatement");
                if (parts.Length == 2)
                {
                    // The direction check ignores case, and the direction is written out in upper
                    // case.
                    string direction = parts[1].ToUpperInvariant();
                    if (direction != "ASC" && direction != "DESC")
                        throw new ArgumentException("Invalid sort direction.", "SortStatement");
                    columnName += " " + direction;
                }
                terms[i] = columnName;
            }
            return string.Join(", ", terms);
        }

        /// <summary>
        /// Fills this table with all rows in the ExternalReference table in the database
        /// with OrgTraxID equal to the specified value.
        /// </summary>
        public void FillByOrg(int orgTraxID)
        {
            // clear
            this.DataTable.Clear();
            // Loads every row for the organization, obsolete ones included, because Sync needs all
            // existing rows in order to match incoming rows by RowID.
            this.ClearSelectParameters();

            // create parameters
            Parameter orgTraxIDParam = new Parameter(OrgTraxIDCol, orgTraxID);

            // add select parameters
            this.AddSelectParameter(orgTraxIDParam);

            // add text
            this.SelectWhereText = " WHERE "
                + orgTraxIDParam.Clause;

            // fill
            this.Fill();
        }

        /// <summary>
        /// Sync the data from the specified DataSet to the underlying database.
        /// Retrieve rows from the specified DataSet, check whether the ExternalReference.RowID
        /// values in the specified DataSet already exists in the underlying database, then
        /// update/delete rows as necessary.
        /// </summary>
        /// <param name="inSet"></param>
        public void Sync(DataSet inSet, IDictionary<string, IDictionary<int, int>> keyDict, int orgTraxID)
        {
            // performance monitor
            long tsStart = Logger.GetTimeMilliSeconds();

            // Stores the caller's key map on the table, presumably for use when relations are
            // synced.
            KeyDict = keyDict;

            // get ExternalReference table
            System.Data.DataTable inTable = inSet.Tables[this.TableName];

            // A DataSet without this table leaves the database untouched; existing rows are not
            // marked obsolete.
            if (inTable == null)
                return;

            // Must run before the matching loop, since SelectByLk only searches rows already
            // loaded in this table.
            FillByOrg(orgTraxID);

            // for rows already in there table
            var keyDictLocal = new Dictionary<int, int>();
            // Incoming rows are matched to stored rows by RowID, not by ExternalReferenceID, so
            // RowID is what identifies an entry across systems.
            DataRow pRow;
            foreach (DataRow inRow in inTable.Rows)
            {
                // check if the row already exists in the current data table
                pRow = this.SelectByLk(inRow);

                // if exist, update the row data
                if (pRow != null)
                {
                    // A matched row's ID is recorded so the second loop keeps it active even when
                    // copying changed nothing and the row is still Unchanged.
                    this.Copy(inRow, pRow);
                    // Only the key matters; the value 0 has no meaning.
                    keyDictLocal[(int)pRow[this.PrimaryKeyColumns[0]]] = 0;
                }

                // else, add a new row
                else
                {
                    // The row is added to the table before the copy, so it is in the Added state
                    // when the values arrive.
                    pRow = this.DataTable.NewRow();
                    this.DataTable.Rows.Add(pRow);
                    // New rows get no ID until Update runs, so their ID stays DBNull and the
                    // second loop skips them.
                    this.Copy(inRow, pRow);
                }

                // sync relations (otherwise, it wouldn't get updated because no change on itself)
                if (!pRow.RowState.Equals(DataRowState.Unchanged))
                    this.SyncRelations(inSet, inRow, pRow);
            }

            // Marks as obsolete every stored row for this organization that the incoming data no
            // longer supplies.
            int extRefID;
            foreach (DataRow outRow in this.DataTable.Rows)
            {
                // Rows added in this sync have no ID yet and cannot be obsolete.
                if (!outRow[this.PrimaryKeyColumns[0]].Equals(System.DBNull.Value))
                {
                    // A stored row counts as missing when its ID was not recorded in the first
                    // loop and the row is still Unchanged. Rows already marked obsolete are set
                    // again, which makes them Modified and writes them back on Update.
                    extRefID = (int)outRow[this.PrimaryKeyColumns[0]];
                    //   ... if record with ID not in local dictionary
                    if (!keyDictLocal.ContainsKey(extRefID)
                        //   ... and is current row
                        && outRow.RowState.Equals(DataRowState.Unchanged))
                    {
                        //   ... make the row obsolete
                        outRow["IsObsolete"] = true;
                    }
                }
            }

            // Update
            this.Update();

            // performance monitor
            long tsEnd = Logger.GetTimeMilliSeconds();
            Logger.PerfMon(tsStart, tsEnd,
                this.TableName + " | Sync(inSet, trans)",
                LogType.TableSync);
        }

        /* -------------------------------------------------------------- *
         * These methods are here to allow this table class to interact with
         * similarly defined table classes in a generic fashion.
         * -------------------------------------------------------------- */

        /// <summary>
        /// Provides a string representation of the SELECT command used to obtain
        /// data for this table.
        /// </summary>
        private static readonly string _selectCommandText = @"SELECT ExternalReferenceID, ReferenceCategoryID, Code, Description, OrgTraxID, Properties, SortOrder, IsObsolete, RowID, RowCreated, RowVersion, RowStatus FROM ExternalReference";
        /// <summary>
        /// Provides a string representation of the INSERT command used to create
        /// new rows of data in this table.
        /// </summary>
        private static readonly string _insertCommandText = @"INSERT INTO ExternalReference(ReferenceCategoryID, Code, Description, OrgTraxID, Properties, SortOrder, IsObsolete, RowID, RowCreated, RowVersion, RowStatus) VALUES (@ReferenceCategoryID, @Code, @Description, @OrgTraxID, @Properties, @SortOrder, @IsObsolete, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        /// <summary>
        /// Provides a string representation of the UPDATE command used to update
        /// rows of data in this table.
        /// </summary>
        private static readonly string _updateCommandText = @"UPDATE ExternalReference SET ReferenceCategoryID = @ReferenceCategoryID, Code = @Code, Description = @Description, OrgTraxID = @OrgTraxID, Properties = @Properties, SortOrder = @SortOrder, IsObsolete = @IsObsolete, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE ExternalReferenceID = @ExternalReferenceID";
        /// <summary>
        /// Provides a string representation of the DELETE command used to delete
        /// rows of data in this table.
        /// </summary>
        private static readonly string _deleteCommandText = @"DELETE FROM ExternalReference WHERE ExternalReferenceID = @ExternalReferenceID";

        /// <summary>
        /// Runs once per AppDomain, before the first instance is created, so ColumnsDict is
        /// complete before any constructor assigns it to Columns.
        /// </summary>
        static ExternalReferenceTable()
        {
            // Populate mapping dictionaries
            ColumnsDict[ExternalReference.C_EXTERNALREFERENCEID] = ExternalReferenceIDCol;
            ColumnsDict[ExternalReference.C_REFERENCECATEGORYID] = ReferenceCategoryIDCol;
            ColumnsDict[ExternalReference.C_CODE] = CodeCol;
            ColumnsDict[ExternalReference.C_DESCRIPTION] = DescriptionCol;
            ColumnsDict[ExternalReference.C_ORGTRAXID] = OrgTraxIDCol;
            ColumnsDict[ExternalReference.C_PROPERTIES] = PropertiesCol;
            ColumnsDict[ExternalReference.C_SORTORDER] = SortOrderCol;
            ColumnsDict[ExternalReference.C_ISOBSOLETE] = IsObsoleteCol;
            ColumnsDict[ExternalReference.C_ROWID] = RowIDCol;
            ColumnsDict[ExternalReference.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[ExternalReference.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[ExternalReference.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Obtain a column using its name.
        /// </summary>
        /// <param name="name">The column name.</param>
        /// <returns>A references to the column.</returns>
        public static Column GetColumn(string name)
        {
            // Returns null for an unknown name. The lookup is case-sensitive, unlike the
            // sort-column check.
            Column column;
            ColumnsDict.TryGetValue(name, out column);
            return column;
        }

        /// <summary>
        /// Constructs a new instance of the ExternalReferenceTable class.
        /// </summary>
        public ExternalReferenceTable()
            : base(_model, _tableName)
        {
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;
            this.Columns = ColumnsDict;
            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;
            this.DeleteCommandText = _deleteCommandText;

            // The columns are added in the same order as the SELECT list, and the types match the
            // Column definitions above.
            _table.Columns.Add(
                new DataColumn(ExternalReference.C_EXTERNALREFERENCEID, typeof(Int32)));
            _table.Columns.Add(
                new DataColumn(ExternalReference.C_REFERENCECATEGORYID, typeof(Int32)));
            _table.Columns.Add(
                new DataColumn(ExternalReference.C_CODE, typeof(string)));
            _table.Columns.Add(
                new DataColumn(ExternalReference.C_DESCRIPTION, typeof(string)));
            _table.Columns.Add(
                new DataColumn(ExternalReference.C_ORGTRAXID, typeof(Int32)));
            _table.Columns.Add(
                new DataColumn(ExternalReference.C_PROPERTIES, typeof(string)));
            _table.Columns.Add(
                new DataColumn(ExternalReference.C_SORTORDER, typeof(Int32)));
            _table.Columns.Add(
                new DataColumn(ExternalReference.C_ISOBSOLETE, typeof(bool)));
            _table.Columns.Add(
                new DataColumn(ExternalReference.C_ROWID, typeof(Guid)));
            // Both timestamp columns use UTC mode, so the values are stored as UTC and are not
            // shifted to local time.
            _table.Columns.Add(
                new DataColumn(ExternalReference.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(
                new DataColumn(ExternalReference.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(
                new DataColumn(ExternalReference.C_ROWSTATUS, typeof(string)));
        }

        /// <summary>
        /// Creates a new ExternalReferenceRow object that references a new Row in this Table.
        /// </summary>
        /// <returns>The newly created ExternalReferenceRow object.</returns>
        public ExternalReference NewRow()
        {
            // Create a new DataRow based on this TableSchema
            DataRow row = _table.NewRow();

            // Create a new wrapper for this row
            return new ExternalReference(this, row);
        }

        /// <summary>
        /// Creates a new ExternalReferenceRow object that references a new Row in this Table,
        /// then adds that new Row to the Rows collection of this table.
        /// </summary>
        /// <returns>The newly created ExternalReferenceRow object.</returns>
        public ExternalReference AddNewRow()
        {
            // Add registers the wrapper's row in the table; a row from NewRow alone stays
            // detached.
            ExternalReference wrapper = NewRow();
            Add(wrapper);
            return wrapper;
        }

        /// <summary>
        /// Provides an indexer into the set of rows in this Table.
        /// </summary>
        public ExternalReference this[int idx]
        {
            get
            {
                // Each access builds a new wrapper around the same DataRow, so two wrappers for
                // the same index are different objects that share the same data.
                DataRow row = this.DataTable.Rows[idx];
                ExternalReference erow = new ExternalReference(this, row);
                return erow;
            }
        }

        /// <summary>
        /// Provides the ExternalReference for the specified unique key.
        /// </summary>
        /// <param name="ExternalReferenceID">The unique key.</param>
        /// <returns>The ExternalReference, or null if not found.</returns>
        public ExternalReference SelectByPk(int ExternalReferenceID)
        {
            ExternalReference erow = null;
            // The ID is quoted inside a DataTable filter expression and compared against the
            // integer column. Only already loaded rows are searched.
            DataRow[] rows = this.DataTable.Select(String.Format("ExternalReferenceID = '{0}'", ExternalReferenceID));
            // Returns null when there is no match or more than one.
            if ((rows != null) && (rows.Length == 1))
                erow = new ExternalReference(this, rows[0]);
            return erow;
        }

        /// <summary>
        /// Populates the specified DbCommand object with InsertParameters for this table.
        /// </summary>
        /// <param name="command">DbCommand object to receive the parameters.</param>
        /// <param name="conn">DbConnection object.</param>
        protected override void AddInsertParameters(DbCommand command,
                                                    DbConnection conn)
        {
            // The order matches the placeholders in the INSERT text; ExternalReferenceID is left
            // out because the database generates it.
            this.AddParameter(command, ReferenceCategoryIDCol);
            this.AddParameter(command, CodeCol);
            this.AddParameter(command, DescriptionCol);
            this.AddParameter(command, OrgTraxIDCol);
            this.AddParameter(command, PropertiesCol);
            this.AddParameter(command, SortOrderCol);
            this.AddParameter(command, IsObsoleteCol);
            this.AddParameter(command, RowIDCol);
            this.AddParameter(command, RowCreatedCol);
            this.AddParameter(command, RowVersionCol);
            this.AddParameter(command, RowStatusCol);
        }

        /// <summary>
        /// Populates the specified DbCommand object with UpdateParameters for this table.
        /// </summary>
        /// <param name="command">DbCommand object to receive the parameters.</param>
        /// <param name="conn">DbConnection object.</param>
        protected override void AddUpdateParameters(DbCommand command,
                                                    DbConnection conn)
        {
            this.AddParameter(command, ReferenceCategoryIDCol);
            this.AddParameter(command, CodeCol);
            this.AddParameter(command, DescriptionCol);
            this.AddParameter(command, OrgTraxIDCol);
            this.AddParameter(command, PropertiesCol);
            this.AddParameter(command, SortOrderCol);
            this.AddParameter(command, IsObsoleteCol);
            this.AddParameter(command, RowIDCol);
            this.AddParameter(command, RowCreatedCol);
            this.AddParameter(command, RowVersionCol);
            this.AddParameter(command, RowStatusCol);
            // The key goes last because it is used only in the UPDATE command's WHERE clause.
            this.AddParameter(command, ExternalReferenceIDCol);
        }

        /// <summary>
        /// Populates the specified DbCommand object with DeleteParameters for this table.
        /// </summary>
        /// <param name="command">DbCommand object to receive the parameters.</param>
        /// <param name="conn">DbConnection object.</param>
        protected override void AddDeleteParameters(DbCommand command,
                                                    DbConnection conn)
        {
            this.AddParameter(command, ExternalReferenceIDCol);
        }

        /// <summary>
        /// Provides a typed collection of ExternalReferenceRow objects.
        /// </summary>
        public IList<ExternalReference> Rows
        {
            // Each access returns a new read-only view over the current rows, so later fills show
            // through it.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<ExternalReference>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override ExternalReference this[int index]
            {
                get { return new ExternalReference(this.Table, this.Table.DataTable.Rows[index]); }
                // Assigning through the typed view is rejected; rows are changed through their
                // wrappers.
                set { NotSupported(); }
            }
        }

        /* -------------------------------------------------------------- *
         * These methods are here to allow the developer to use table-specific
         * functions to select and retrieve data.
         * -------------------------------------------------------------- */

        /// <summary>
        /// Fills this table with all rows in the ExternalReference table in the database
        /// with ExternalReferenceID equal to the specified value.
        /// </summary>
        /// <param name="ExternalReferenceID"></param>
        public void FillByPk(int ExternalReferenceID)
        {
            // Unlike the other fill methods, this one clears neither the loaded rows nor the
            // earlier select parameters.
            Parameter param0 = new Parameter(ExternalReferenceIDCol, ExternalReferenceID);
            this.AddSelectParameter(param0);
            this.SelectWhereText = " WHERE " + param0.Clause;
            this.Fill();
        }

        public override Relation[] ForeignRelations
        {
            get
            {
                // Links OrgTraxID to TraxOrganization.TraxID, so every row's organization must
                // exist there.
                return new Relation[] {
                 new Relation("FR_ExternalReference.OrgTraxID.TraxOrganization", new TraxOrganizationTable(), "TraxOrganization", TraxOrganization.C_TRAXID, this.TableName, ExternalReference.C_ORGTRAXID, "ToOne", "Foreign")
                       };
            }
        }

        public override Relation ParentRelation
        {
            get
            {
                return null;
            }
        }
        public override Relation[] ChildRelations
        {
            get
            {
                return new Relation[] {
                            };
            }
        }

        /// <summary>
        /// Fills this table with all rows in the ExternalReference table in the database
        /// with RowID equal to the specified value.
        /// </summary>
        /// <param name="RowID"></param>
        public void FillByLk(Guid RowID)
        {
            // clear
            this.ClearSelectParameters();

            // create parameters
            Parameter param = new Parameter(RowIDCol, RowID);

            // add select parameters
            this.AddSelectParameter(param);

            // add text
            this.SelectWhereText = " WHERE " + param.Clause;

            // fill
            this.Fill();
        }

        /// <summary>
        /// Fills this table with all rows in the ExternalReference table in the database
        /// with RowID equal to the specified value.
        /// </summary>
        /// <param name="inRow"></param>
        public override void FillByLk(DataRow inRow)
        {
            // A row without a RowID leaves this table unchanged and runs no query.
            if (inRow[ExternalReference.C_ROWID] == Convert.DBNull)
                return;

            this.FillByLk((Guid)inRow[ExternalReference.C_ROWID]);
        }

        /// <summary>
        /// Provides the ExternalReference for the specified unique key.
        /// </summary>
        /// <param name="inRow">The unique key.</param>
        /// <returns>The ExternalReference, or null if not found.</returns>
        public override DataRow SelectByLk(DataRow inRow)
        {
            DataRow erow = null;
            // The RowID is formatted as text inside a filter expression. Only rows already loaded
            // are searched, so a fill must come first.
            DataRow[] rows = this.DataTable.Select(String.Format("RowID = '{0}'", inRow[ExternalReference.C_ROWID]));
            // Zero matches or duplicate RowIDs both give null, and Sync then treats the incoming
            // row as new.
            if ((rows != null) && (rows.Length == 1))
                erow = rows[0];
            return erow;
        }
    }
}
