/*
 * Typed access to the Reference table. It fixes the column metadata, the select, insert, update
 * and delete SQL, and the DataTable layout. Fill methods bind select parameters and write a WHERE
 * or ORDER BY suffix into SelectWhereText before calling the inherited Fill. Selector methods
 * search only rows already loaded, through DataTable.Select. The indexer and Rows wrap DataRow
 * objects in Reference instances. Select parameters, SelectWhereText and the loaded rows are
 * shared instance state, and each fill method clears them differently or not at all.
 * GetLogEntryTypes turns category 25 rows into LogEntryType objects keyed by enumeration.
 */
namespace Elledor.DataAccess.Model.Incident
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics;
    using System.Text;
    using Elledor.DataAccess.Common;

    /// <remarks>Represents a custom table object.</remarks>
    /// <seealso cref="Elledor.DataAccess.Common.Table" />
    public class ReferenceTable : Table
    {
        #region Class-wide Fields

        private static readonly string _model = "Incident";
        private static readonly string _tableName = "Reference";
        /// <summary>
        /// Empty, and the insert text writes ReferenceID explicitly, so the key value comes from
        /// the row itself.
        /// </summary>
        private static readonly string _identityColumn = String.Empty;

        /// <summary>
        /// Assigned by reference to PrimaryKeyColumns in every instance constructor, so all
        /// instances share this one array.
        /// </summary>
        private static readonly string[] _primaryKeyColumns = 
        { 
        Reference.C_REFERENCEID
        };

        /// <summary>
        /// Each descriptor is registered in ColumnsDict by the static constructor, bound as a
        /// select parameter by the fill methods and added to commands by the AddXParameters
        /// overrides. Its parameter name is the column name prefixed with @, which matches the
        /// placeholders in the command texts below.
        /// </summary>
        internal static readonly Column ReferenceIDCol = new Column(Reference.C_REFERENCEID, "Int32", "@" + Reference.C_REFERENCEID, false, 0, true);
        internal static readonly Column ReferenceCategoryIDCol = new Column(Reference.C_REFERENCECATEGORYID, "Int32", "@" + Reference.C_REFERENCECATEGORYID, false, 0, true);
        internal static readonly Column ParentReferenceIDCol = new Column(Reference.C_PARENTREFERENCEID, "Int32", "@" + Reference.C_PARENTREFERENCEID, true, 0, true);
        internal static readonly Column CodeCol = new Column(Reference.C_CODE, "String", "@" + Reference.C_CODE, true, 15, true);
        internal static readonly Column DescriptionCol = new Column(Reference.C_DESCRIPTION, "String", "@" + Reference.C_DESCRIPTION, true, 50, true);
        internal static readonly Column AlternateCodeCol = new Column(Reference.C_ALTERNATECODE, "String", "@" + Reference.C_ALTERNATECODE, true, 15, true);
        internal static readonly Column PropertiesCol = new Column(Reference.C_PROPERTIES, "String", "@" + Reference.C_PROPERTIES, true, 256, true);
        internal static readonly Column SortOrderCol = new Column(Reference.C_SORTORDER, "Int32", "@" + Reference.C_SORTORDER, true, 0, true);
        internal static readonly Column RowIDCol = new Column(Reference.C_ROWID, "Guid", "@" + Reference.C_ROWID, false, 0, true);
        internal static readonly Column RowCreatedCol = new Column(Reference.C_ROWCREATED, "DateTime", "@" + Reference.C_ROWCREATED, false, 0, false);
        internal static readonly Column RowVersionCol = new Column(Reference.C_ROWVERSION, "DateTime", "@" + Reference.C_ROWVERSION, false, 0, false);
        internal static readonly Column RowStatusCol = new Column(Reference.C_ROWSTATUS, "String", "@" + Reference.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// Filled once by the static constructor and shared by every instance as its Columns.
        /// GetColumn looks names up here, and CheckSortExpression uses the keys as the only column
        /// names allowed in a sort expression.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        /// <summary>
        /// Has no WHERE clause; each fill method supplies its filter through SelectWhereText.
        /// </summary>
        private static readonly string _selectCommandText =
        "SELECT ReferenceID, ReferenceCategoryID, ParentReferenceID, Code, Description, AlternateCode, Properties, SortOrder, RowID, RowCreated, RowVersion, RowStatus FROM Reference";

        /// <summary>
        /// Lists all twelve columns in the same order that AddInsertParameters adds them.
        /// </summary>
        private static readonly string _insertCommandText =
        "INSERT INTO Reference(ReferenceID, ReferenceCategoryID, ParentReferenceID, Code, Description, AlternateCode, Properties, SortOrder, RowID, RowCreated, RowVersion, RowStatus)"
        + " VALUES (@ReferenceID, @ReferenceCategoryID, @ParentReferenceID, @Code, @Description, @AlternateCode, @Properties, @SortOrder, @RowID, @RowCreated, @RowVersion, @RowStatus)";

        /// <summary>
        /// Sets every column except ReferenceID, which appears only in the WHERE clause;
        /// AddUpdateParameters therefore adds it last.
        /// </summary>
        private static readonly string _updateCommandText =
        "UPDATE Reference SET ReferenceCategoryID = @ReferenceCategoryID, ParentReferenceID = @ParentReferenceID, Code = @Code, Description = @Description, AlternateCode = @AlternateCode, Properties = @Properties, SortOrder = @SortOrder, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus"
        + " WHERE ReferenceID = @ReferenceID";

        private static readonly string _deleteCommandText =
        "DELETE FROM Reference WHERE ReferenceID = @ReferenceID";

        #endregion

        #region Modifier Methods

        /// <summary>
        /// Clears only the select parameters, not the loaded rows. Filters on ParentReferenceID
        /// equal to countryCode without any category filter and sorts by Description.
        /// </summary>
        public void FillStateByCountry(int countryCode)
        {
            this.ClearSelectParameters();
            Parameter categoryIDParam = new Parameter(ParentReferenceIDCol, countryCode);
            this.AddSelectParameter(categoryIDParam);

            this.SelectWhereText = " WHERE " + categoryIDParam.Clause + " ORDER BY " + Reference.C_DESCRIPTION;
            this.Fill();
        }
        public int GetCountryByStateCode(string StateCode)
        {
            // Clears the table first, so DataTable holds only this lookup's result when the first
            // row is read below.
            this.Clear();
            Parameter codeIDParam = new Parameter(CodeCol, StateCode);
            this.AddSelectParameter(codeIDParam);
            Parameter categoryIDParam = new Parameter(ReferenceCategoryIDCol, 2);
            this.AddSelectParameter(categoryIDParam);
            // Matches rows in category 2 whose Code equals StateCode.
            this.SelectWhereText = String.Format(" WHERE {0} and {1}  ORDER BY {2}", categoryIDParam.Clause, codeIDParam.Clause, Reference.C_DESCRIPTION);
            this.Fill();
            int intParentReferenceID = Int32.MinValue;
            // Returns the ParentReferenceID of the first sorted match, or Int32.MinValue when
            // nothing matched; a caller must test for that value.
            if (DataTable.Rows.Count > 0)
            {
                intParentReferenceID = (int)DataTable.Rows[0][Reference.C_PARENTREFERENCEID];
            }
            return intParentReferenceID;

        }
        public void FillByCategory(Enum_ReferenceCategory category)
        {
            this.FillByCategory((int)category);
        }

        /// <summary>
        /// Casts each enum value to int and goes through the params overload, which filters with an
        /// IN list.
        /// </summary>
        public void FillByCategory(Enum_ReferenceCategory[] category)
        {
            List<int> categoryValues = new List<int>();
            foreach (Enum_ReferenceCategory c in category)
                categoryValues.Add((int)c);
            this.FillByCategory(categoryValues.ToArray());
        }

        /// <summary>
        /// Sorts by Description and keeps the rows already loaded, because the chain ends with
        /// clearTable false.
        /// </summary>
        public void FillByCategory(int categoryID)
        {
            this.FillByCategory(categoryID, Reference.C_DESCRIPTION);
        }

        /// <summary>
        /// SortOrder always leads the expression. Only one DESC is added, at the end, so it applies
        /// just to the last column. Example: sortColumn Code with Ascending false gives "SortOrder,
        /// Code DESC", and SortOrder with Ascending false gives "SortOrder DESC". The enum names
        /// pass through CheckSortExpression, which throws if a name is not a ColumnsDict key.
        /// </summary>
        public void FillByCategory(Enum_ReferenceCategory category, ReferenceTable.ReferenceColumn sortColumn, bool Ascending)
        {
            StringBuilder sortColumns = new StringBuilder();
            if (sortColumn == ReferenceTable.ReferenceColumn.SortOrder)
            {
               sortColumns.Append(sortColumn.ToString());
            }
            else
            {
                sortColumns.Append(ReferenceTable.ReferenceColumn.SortOrder.ToString());
                sortColumns.Append(", ");
                sortColumns.Append(sortColumn.ToString());
            }
            if (!Ascending && sortColumns.Length > 0)
                sortColumns.Append(" DESC");

            this.FillByCategory((int)category, sortColumns.ToString());
        }

        public void FillByCategory(int categoryID, string sortColumn)
        {
            this.FillByCategory(categoryID, sortColumn, false);
        }

        /// <summary>
        /// Shared setup for FillByCategory and EnumerateByCategory. The sort text is validated
        /// before anything is cleared, so an invalid sort throws and leaves the table untouched. It
        /// is then appended verbatim after "order by".
        /// </summary>
        private void BeginFillByCategory(int categoryID, string sortColumn, bool clearTable)
        {
            CheckSortExpression(sortColumn, "sortColumn");
            this.Clear(clearTable);

            Parameter categoryIDParam = new Parameter(ReferenceCategoryIDCol, categoryID);
            this.AddSelectParameter(categoryIDParam);

            StringBuilder whereText = new StringBuilder(" where ");
            whereText.Append(categoryIDParam.Clause);
            if (!String.IsNullOrEmpty(sortColumn))
            {
                whereText.Append(" order by ");
                whereText.Append(sortColumn);
            }
            this.SelectWhereText = whereText.ToString();
        }

        public void FillByCategory(int categoryID, string sortColumn, bool clearTable)
        {
            this.BeginFillByCategory(categoryID, sortColumn, clearTable);
            this.Fill();
        }

        /// <summary>
        /// Because this is an iterator, nothing is cleared or filled until enumeration begins. It
        /// yields only rows added by this fill: with 5 rows loaded, clearTable false and 3 rows
        /// fetched, it yields indexes 5, 6 and 7. Each one is a new Reference wrapper.
        /// </summary>
        public IEnumerable<Reference> EnumerateByCategory(int categoryID, string sortColumn, bool clearTable)
        {
            this.BeginFillByCategory(categoryID, sortColumn, clearTable);

            int startIndex = this.DataTable.Rows.Count;
            this.Fill();

            int endIndex = this.DataTable.Rows.Count;

            for (int index = startIndex; index < endIndex; index++)
            {
                yield return this[index];
            }
        }

        /// <summary>
        /// Category values are appended as integer literals instead of parameters. Rows and select
        /// parameters are not cleared first. Example: {3, 7} gives " WHERE &lt;category column&gt;
        /// IN (3,7) ORDER BY &lt;description column&gt;".
        /// </summary>
        public void FillByCategory(params int[] categories)
        {
            StringBuilder sb = new StringBuilder(" WHERE ");
            sb.Append(Reference.C_REFERENCECATEGORYID);
            sb.Append(" IN (");
            for (int i = 0; i < categories.Length; i++)
            {
                if (i != 0) sb.Append(',');
                sb.Append(categories[i]);
            }
            sb.Append(") ORDER BY ");
            sb.Append(Reference.C_DESCRIPTION);

            this.SelectWhereText = sb.ToString();
            this.Fill();
        }
        public void FillWithStatesAndCountries()
        {
            this.Clear();

            // The two parameters bind the same column, so each gets its own parameter name and
            // both can sit in one command.
            Parameter statesParam = new Parameter(ReferenceCategoryIDCol, 1, "@StateCategoryID");
            Parameter countriesParam = new Parameter(ReferenceCategoryIDCol, 2, "@CountryCategoryID");

            this.AddSelectParameter(statesParam);
            this.AddSelectParameter(countriesParam);

            this.SelectWhereText = String.Format(" WHERE {0} OR {1} ORDER BY {2}",
                statesParam.Clause, countriesParam.Clause, Reference.C_DESCRIPTION);

            this.Fill();
        }
        public void FillByCode(Enum_ReferenceCategory category, string code)
        {
            this.FillByCode((int) category, code);
        }
        /// <summary>
        /// The integer code is compared as text through its ToString form.
        /// </summary>
        public void FillByCode(Enum_ReferenceCategory category, int code)
        {
            this.FillByCode(category, code.ToString());
        }
        public void FillByCode(Enum_ReferenceCategory category, int[] code)
        {
            List<string> codes = new List<String>();
            foreach (int c in code)
                codes.Add(c.ToString());
            this.FillByCode((int)category, codes.ToArray());
        }
        /// <summary>
        /// Clears the table first. A null or empty codes array, or an empty clause from
        /// DataUtility.ArrayToSQLInString, leaves the table empty and runs no query.
        /// </summary>
        public void FillByCode(int categoryID, string[] codes)
        {
            this.Clear();
            if (codes != null)
                if (codes.Length > 0)
                {
                    string whereText = DataUtility.ArrayToSQLInString(Reference.C_CODE, codes);
                    if (!String.IsNullOrEmpty(whereText))
                    {
                        Parameter categoryIDParam = new Parameter(ReferenceCategoryIDCol, categoryID);
                        this.AddSelectParameter(categoryIDParam);
                        this.SelectWhereText = String.Format(" WHERE {0} AND {1}",
                            whereText, categoryIDParam.Clause);
                        this.Fill();
                    }
                }

        }
        /// <summary>
        /// Neither rows nor select parameters are cleared before the two parameters are added.
        /// FillByAlternateCode and FillByDescription below follow the same pattern on other
        /// columns.
        /// </summary>
        public void FillByCode(int categoryID, string code)
        {
            Parameter categoryIDParam = new Parameter(ReferenceCategoryIDCol, categoryID);
            Parameter codeParam = new Parameter(CodeCol, code);

            this.AddSelectParameter(categoryIDParam);
            this.AddSelectParameter(codeParam);

            StringBuilder whereText = new StringBuilder(" where ");
            whereText.Append(categoryIDParam.Clause);
            whereText.Append(" and ");
            whereText.Append(codeParam.Clause);
            this.SelectWhereText = whereText.ToString();
            this.Fill();
        }

        public void FillByAlternateCode(int categoryID, string altCode)
        {
            Parameter categoryIDParam = new Parameter(ReferenceCategoryIDCol, categoryID);
            Parameter altCodeParam = new Parameter(AlternateCodeCol, altCode);

            this.AddSelectParameter(categoryIDParam);
            this.AddSelectParameter(altCodeParam);

            StringBuilder whereText = new StringBuilder(" where ");
            whereText.Append(categoryIDParam.Clause);
            whereText.Append(" and ");
            whereText.Append(altCodeParam.Clause);
            this.SelectWhereText = whereText.ToString();
            this.Fill();
        }
        public void FillByDescription(int categoryID,string description)
        {
            Parameter categoryIDParam = new Parameter(ReferenceCategoryIDCol, categoryID);
            Parameter descriptionParam = new Parameter(DescriptionCol, description);

            this.AddSelectParameter(categoryIDParam);
            this.AddSelectParameter(descriptionParam);

            StringBuilder whereText = new StringBuilder(" where ");
            whereText.Append(categoryIDParam.Clause);
            whereText.Append(" and ");
            whereText.Append(descriptionParam.Clause);
            this.SelectWhereText = whereText.ToString();
            this.Fill();

        }
        #endregion
        #region Business Items

        /// <summary>
        /// Searches only rows already loaded, with no query. Description is quoted through
        /// DataUtility.SqlString and the category is fixed at 7. If nothing matches, rows[0] throws
        /// IndexOutOfRangeException. A Code that Convert.ToInt32 cannot parse throws
        /// FormatException.
        /// </summary>
        public int GetIncidentTypeCode(string Name)
        {
            DataRow[] rows = this.DataTable.Select(
                   String.Format("Description = {0} AND ReferenceCategoryID = 7",
                    DataUtility.SqlString(Name)));

            DataRow rw =  rows[0];
            return System.Convert.ToInt32( rw["Code"]);
        }

        #endregion

        #region Selector Methods

        /// <summary>
        /// Uses the loaded rows only; for ReferenceID 42 the filter is "ReferenceID = 42", and the
        /// first match or null is returned.
        /// </summary>
        public Reference SelectFirstByPk(int referenceID)
        {
            string filterExpression = new StringBuilder(24)
                .Append(ReferenceIDCol.Name)
                .Append(" = ")
                .Append(referenceID)
            .ToString();
            DataRow[] rows = this.DataTable.Select(filterExpression);
            return (rows.Length > 0 ? new Reference(this, rows[0]) : null);
        }

        #endregion

        #region FillByPk

        /// <summary>Executes the fill SELECT command that is configured with a WHERE clause to find rows by the primary key(s).</summary>
        /// <param name="referenceID">The data to use when filling the column that has a matching name.</param>
        /// <param name="clearTable">Whether the table is cleared before being filled.</param>
        /// <returns>Returns null when the record is not found. Otherwise, a typed row representing the record.</returns>
        public Reference FillByPk(int referenceID, bool clearTable)
        {
            // The row count is recorded before Fill so the first newly added row can be returned.
            // Example: with 10 rows loaded, clearTable false and one row fetched, it returns
            // this[10]; if nothing is fetched, it returns null.
            this.Clear(clearTable);
            Parameter referenceIDParam = new Parameter(ReferenceIDCol, referenceID);
            string clause = referenceIDParam.Clause;
            this.AddSelectParameter(referenceIDParam);
            string WhereText = new StringBuilder(clause.Length + 7).Append(" where ").Append(clause).ToString();
            this.SelectWhereText = WhereText;
            int rowCountBeforeFill = this.DataTable.Rows.Count;
            this.Fill();
            return (this.DataTable.Rows.Count > rowCountBeforeFill ? this[rowCountBeforeFill] : null);
        }

        #endregion

        #region SelectByCode

        public Reference SelectByCode( string code )
        {
            // Quotes in code are doubled so that, for example, O'Neil becomes 'O''Neil' in the
            // DataTable filter.
            DataRow[] rows = DataTable.Select( string.Format( "Code = '{0}'", EscapeLiteral( code ) ) );
            return ( rows.Length > 0 ? new Reference( this, rows[ 0 ] ) : null );
        }

        public Reference SelectByCode( int code )
        {
            // The integer is compared as a quoted string literal, the same way the string overload
            // compares.
            DataRow[ ] rows = DataTable.Select( string.Format( "Code = '{0}'", code.ToString( ) ) );
            return ( rows.Length > 0 ? new Reference( this, rows[ 0 ] ) : null );
        }

        #endregion
        #region SelectByAlternateCode

        public Reference SelectByAlternateCode( string altCode )
        {
            DataRow[] rows = DataTable.Select(string.Format("{0} = '{1}'", AlternateCodeCol.Name, EscapeLiteral(altCode)));
            return (rows.Length > 0 ? new Reference(this, rows[0]) : null);
        }

        #endregion
        #region FillByProperty

        public void FillByProperty(Enum_ReferenceCategory categoryID, string PropertyName, string PropertyValue, string SortStatement)
        {
            this.FillByProperty((int) categoryID, PropertyName, PropertyValue, SortStatement);
        }

        /// <summary>
        /// The sort text is validated first, then only the select parameters are cleared. Property
        /// name and value are written into the LIKE pattern as quote-escaped literals, not as
        /// parameters. Example: name Color with value Red matches Properties like
        /// '&lt;Properties&gt;%&lt;Property
        /// name="Color"&gt;Red&lt;/Property&gt;%&lt;/Properties&gt;'. An empty sort orders by
        /// Description.
        /// </summary>
        public void FillByProperty(int categoryID, string PropertyName, string PropertyValue, string SortStatement)
        {
            CheckSortExpression(SortStatement, "SortStatement");

            this.ClearSelectParameters();

            Parameter categoryIDParam = new Parameter(ReferenceCategoryIDCol, categoryID);
            this.AddSelectParameter(categoryIDParam);

            StringBuilder whereText = new StringBuilder();

            whereText.Append(" where ");
            whereText.Append(categoryIDParam.Clause);
            whereText.Append(" and ");
            whereText.Append(PropertiesCol.Name);
            whereText.Append(" like '<Properties>%<Property name=\"");
            whereText.Append(EscapeLiteral(PropertyName));
            whereText.Append("\">");
            whereText.Append(EscapeLiteral(PropertyValue));
            whereText.Append("</Property>%</Properties>' order by ");
            whereText.Append(string.IsNullOrEmpty(SortStatement) ? DescriptionCol.Name : SortStatement);

            this.SelectWhereText = whereText.ToString();

            this.Fill();
        }

        /// <summary>
        /// Doubles single quotes for string literals in SQL and DataTable filters, and returns null
        /// when given null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Null or empty is accepted. Otherwise each comma-separated part must be one column name,
        /// or a column name followed by ASC or DESC; case is ignored. Example: "SortOrder, Code
        /// desc" passes, while "Code DROP" or a trailing comma (an empty part has zero tokens)
        /// throws ArgumentException.
        /// </summary>
        private static void CheckSortExpression(string sortExpression, string paramName)
        {
            if (String.IsNullOrEmpty(sortExpression)) return;
            foreach (string part in sortExpression.Split(','))
            {
                string[] tokens = part.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                bool valid = tokens.Length == 1 || (tokens.Length == 2 &&
                    (tokens[1].Equals("ASC", StringComparison.OrdinalIgnoreCase) || tokens[1].Equals("DESC", StringComparison.OrdinalIgnoreCase)));
                if (valid)
                {
                    valid = false;
                    foreach (string name in ColumnsDict.Keys)
                        if (String.Equals(name, tokens[0], StringComparison.OrdinalIgnoreCase)) { valid = true; break; }
                }
                if (!valid)
                    throw new ArgumentException("Invalid sort expression.", paramName);
            }
        }

        #endregion
        #region GetLogEntryTypes

        public IDictionary<Enum_LogEntryTypes, LogEntryType> GetLogEntryTypes(bool skipUnsupportedCodes)
        {
            // Clears the table so the dictionary is built only from this query's rows.
            this.Clear();

            Parameter categoryIDParam = new Parameter(ReferenceCategoryIDCol, 25);
            this.AddSelectParameter(categoryIDParam);

            this.SelectWhereText = " where " + categoryIDParam.Clause;
            this.Fill();

            // Capacity is the row count, which is the most entries the dictionary can receive.
            Dictionary<Enum_LogEntryTypes, LogEntryType> types = new Dictionary<Enum_LogEntryTypes, LogEntryType>(this.DataTable.Rows.Count);
            for (int i = 0; i < this.DataTable.Rows.Count; ++i)
            {
                Reference record = (this[i]);
                LogEntryType logEntryType;
                try
                {
                    logEntryType = new LogEntryType(record);
                }
                catch (ArgumentException ex)
                {
                    // With skipping on, a row that fails the LogEntryType checks is traced and
                    // left out. With skipping off, the whole load stops with an
                    // InvalidOperationException wrapping the original error.
                    if (skipUnsupportedCodes)
                    {
                        try
                        {
                            // Any exception from tracing is swallowed, so a logging failure cannot
                            // stop the remaining rows from loading.
                            Trace.WriteLine(String.Format("{0}: An unsupported code value was encountered '{1}' ({2}) - {3}", DateTime.Now, record.Code,
                                record.ReferenceID, ex));
                        }
                        catch
                        {
                        }
                        continue;
                    }
                    throw new InvalidOperationException(ex.Message, ex);
                }
                // When several rows parse to the same EntryType, the first row in the table wins
                // and the rest are ignored.
                if (!types.ContainsKey(logEntryType.EntryType)) types[logEntryType.EntryType] = logEntryType;
            }
            return types;
        }

        #endregion

        #region Methods - Public Static

        /// <summary>Gets the column associated with the specified column name.</summary>
        /// <param name="name">The column name.</param>
        /// <returns>Returns a read-only Column instance which can be used to access properties of the column.</returns>
        public static Column GetColumn(string name)
        {
            // An unknown name yields null rather than an exception. The dictionary uses its
            // default comparer, so matching is case-sensitive.
            Column column;
            ColumnsDict.TryGetValue(name, out column);
            return column;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes static members of the <see cref="ReferenceTable" /> class.
        /// </summary>
        static ReferenceTable()
        {
            // Runs before any instance or static member is used, so ColumnsDict holds all twelve
            // columns before a constructor assigns it to Columns.
            ColumnsDict[Reference.C_REFERENCEID] = ReferenceIDCol;
            ColumnsDict[Reference.C_REFERENCECATEGORYID] = ReferenceCategoryIDCol;
            ColumnsDict[Reference.C_PARENTREFERENCEID] = ParentReferenceIDCol;
            ColumnsDict[Reference.C_CODE] = CodeCol;
            ColumnsDict[Reference.C_DESCRIPTION] = DescriptionCol;
            ColumnsDict[Reference.C_ALTERNATECODE] = AlternateCodeCol;
            ColumnsDict[Reference.C_PROPERTIES] = PropertiesCol;
            ColumnsDict[Reference.C_SORTORDER] = SortOrderCol;
            ColumnsDict[Reference.C_ROWID] = RowIDCol;
            ColumnsDict[Reference.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[Reference.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[Reference.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceTable" /> class.
        /// </summary>
        public ReferenceTable() : base(_model, _tableName)
        {
            // Every instance receives the same shared key array and column dictionary, not copies.
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;
            this.Columns = ColumnsDict;

            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;
            this.DeleteCommandText = _deleteCommandText;

			// The DataTable columns follow the order of the select list, with matching .NET types.
			_table.Columns.Add(new DataColumn(Reference.C_REFERENCEID, typeof(int)));
			_table.Columns.Add(new DataColumn(Reference.C_REFERENCECATEGORYID, typeof(int)));
			_table.Columns.Add(new DataColumn(Reference.C_PARENTREFERENCEID, typeof(int)));
			_table.Columns.Add(new DataColumn(Reference.C_CODE, typeof(string)));
			_table.Columns.Add(new DataColumn(Reference.C_DESCRIPTION, typeof(string)));
			_table.Columns.Add(new DataColumn(Reference.C_ALTERNATECODE, typeof(string)));
			_table.Columns.Add(new DataColumn(Reference.C_PROPERTIES, typeof(string)));
			_table.Columns.Add(new DataColumn(Reference.C_SORTORDER, typeof(int)));
			_table.Columns.Add(new DataColumn(Reference.C_ROWID, typeof(Guid)));
			// The two DateTime columns use Utc mode.
			_table.Columns.Add(new DataColumn(Reference.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(Reference.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(Reference.C_ROWSTATUS, typeof(string)));
		}

        #endregion

        #region NewRow Methods

        /// <summary>Creates a new typed row instance.</summary>
        public Reference NewRow()
        {
            // The row has the table's schema but is not attached to it; AddNewRow attaches it
            // through Add.
            DataRow row = _table.NewRow();
            return new Reference(this, row);
        }

        public Reference AddNewRow()
        {
            Reference row = this.NewRow();
            this.Add(row);
            return row;
        }

        #endregion

        #region Indexer

        /// <summary>
        /// Each access builds a new Reference around the live DataRow; an index outside the rows
        /// throws.
        /// </summary>
        public Reference this[int idx]
        {
            get
            {
                DataRow row = this.DataTable.Rows[idx];
                Reference typedRow = new Reference(this, row);
                return typedRow;
            }
        }

        #endregion

        #region SelectByPk Method

        /// <summary>
        /// Returns a row only when exactly one loaded row matches; zero or several matches give
        /// null. SelectFirstByPk instead takes the first match.
        /// </summary>
        public Reference SelectByPk( int ReferenceID )
        {
            Reference row = null;
            DataRow[ ] rows = this.DataTable.Select( string.Format( "ReferenceID = '{0}'", ReferenceID ) );
            if( rows != null && rows.Length == 1 )
                row = new Reference( this, rows[ 0 ] );
            return row;
        }

        #endregion



        #region Add Parameter for Commands

        /// <summary>
        /// Parameters are added in the same order as their placeholders appear in the insert text.
        /// </summary>
        protected override void AddInsertParameters( DbCommand command , DbConnection conn )
        {
            AddParameter(command, ReferenceIDCol);
            AddParameter(command, ReferenceCategoryIDCol);
            AddParameter(command, ParentReferenceIDCol);
            AddParameter(command, CodeCol);
            AddParameter(command, DescriptionCol);
            AddParameter(command, AlternateCodeCol);
            AddParameter(command, PropertiesCol);
            AddParameter(command, SortOrderCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }

        /// <summary>
        /// ReferenceID comes last because it appears last, in the WHERE clause of the update text.
        /// </summary>
        protected override void AddUpdateParameters( DbCommand command , DbConnection conn )
        {
            AddParameter(command, ReferenceCategoryIDCol);
            AddParameter(command, ParentReferenceIDCol);
            AddParameter(command, CodeCol);
            AddParameter(command, DescriptionCol);
            AddParameter(command, AlternateCodeCol);
            AddParameter(command, PropertiesCol);
            AddParameter(command, SortOrderCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, ReferenceIDCol);
        }

        /// <summary>
        /// The delete binds the key alone.
        /// </summary>
        protected override void AddDeleteParameters( DbCommand command , DbConnection conn )
        {
            AddParameter(command, ReferenceIDCol);
        }

        #endregion

        /// <summary>Gets the table rows as a typed read-only list.</summary>
        public IList<Reference> Rows
        {
            // A new read-only wrapper over the live table is built on each call, so it reflects
            // later fills.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        #region FillByPk Method

        /// <summary>Executes the Fill command that is configured with a WHERE clause to find rows by the Primary Key(s).</summary>
        public void FillByPk( int ReferenceID )
        {
            // Unlike FillByPk(int, bool), this clears neither rows nor select parameters, and it
            // returns nothing.
            Parameter p1 = new Parameter( ReferenceIDCol , ReferenceID );
            this.AddSelectParameter( p1 );
            this.SelectWhereText = " WHERE " + p1.Clause;
            this.Fill( );
        }

        #endregion

        #region Navigator Methods

        #region NavigatorRelations Property

        /// <summary>
        /// The table declares no foreign, parent or child relations: empty arrays here and in
        /// ChildRelations, null for ParentRelation.
        /// </summary>
        public override Elledor.DataAccess.Common.Relation[ ] ForeignRelations
        {
            get
            {
                return new Relation[ 0 ];
            }
        }

        #endregion

        #region NavigatorParentRelation Property

        public override Elledor.DataAccess.Common.Relation ParentRelation
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region RelationChildren Property

        public override Elledor.DataAccess.Common.Relation[ ] ChildRelations
        {
            get
            {
                return new Relation[ 0 ];
            }
        }

        #endregion

        #endregion
        #region FillByLk Method

        /// <summary>
        /// Executes the Fill command that is configured with a WHERE clause to find rows by the RowID column.
        /// </summary>
        /// <remarks>This is mainly used to perform a Refresh on a row but it can be used with the SelectByLk method.</remarks>
        /// <param name="RowID">The data to use when filling the RowID.</param>
        public void FillByLk( Guid RowID )
        {
            // Only the select parameters are cleared; rows already loaded stay.
            this.ClearSelectParameters( );
            Parameter rowIDParam = new Parameter( RowIDCol , RowID );
            this.AddSelectParameter( rowIDParam );
            this.SelectWhereText = " WHERE " + rowIDParam.Clause;
            this.Fill( );
        }

        /// <summary>
        /// Executes the Fill command that is configured with a WHERE clause to find rows by the RowID column.
        /// </summary>
        /// <remarks>This is mainly used to perform a Refresh on a row but it can be used with the SelectByLk method.</remarks>
        /// <param name="inRow">A <see cref="DataRow"/> containing the RowID that will be used to find rows.</param>
        public override void FillByLk( DataRow inRow )
        {
            // A row whose RowID is DBNull causes no query at all.
            if( inRow[ Reference.C_ROWID ] == System.Convert.DBNull ) return;
            FillByLk(( Guid ) inRow[ Reference.C_ROWID ] );
        }

        #endregion
        #region SelectByLk Method

        /// <summary>Executes the Select command to find rows by the RowID column.</summary>
        /// <param name="inRow">A <see cref="DataRow"/> containing the RowID that will be used to find rows.</param>
        public override DataRow SelectByLk( DataRow inRow )
        {
            DataRow row = null;
            // The RowID value is formatted into a quoted filter literal. Only a single match is
            // returned; zero or several give null.
            DataRow[ ] rows = this.DataTable.Select( string.Format( "RowID = '{0}'" , inRow[ Reference.C_ROWID ] ) );
            if( rows != null && rows.Length == 1 )
                row = rows[ 0 ];

            return row;
        }

        #endregion

        #region TypedReadOnlyTableWrapper (Nested Type)

        /// <summary>
        /// Read-only typed view: reads wrap the live DataRow in a new Reference, and setting an
        /// element calls NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<Reference>
        {
            public TypedReadOnlyTableWrapper(Elledor.DataAccess.Common.Table table) : base(table)
            {
            }

            public override Reference this[int index]
            {
                get { return new Reference(this.Table, this.Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }

        #endregion

        /// <summary>
        /// Names mirror the column names; FillByCategory turns them into sort text with ToString.
        /// </summary>
        public enum ReferenceColumn
        {
            ReferenceID, ReferenceCategoryID, ParentReferenceID, Code, Description, AlternateCode, Properties, SortOrder, RowID, RowCreated, RowVersion, RowStatus
        }
    }
}
