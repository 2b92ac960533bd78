/*
 * Builds and runs paged SQL SELECT queries for an incident view, then reshapes the loaded rows
 * into string lists, in-memory search results or CSV. A derived class registers output columns
 * with TableFieldNamesAdd and TableFields, declares which operations each column accepts with the
 * AddFilter helpers, and then calls PostConstructor to work out sortable columns and type
 * categories. Fill gathers the selected columns and, when a qualifications column is configured,
 * first runs a preliminary query to find the identity keys whose qualifications match. It then
 * assembles SelectCommandText and SelectWhereText in BuildPage and runs the base Fill. FillQuals,
 * GetData, GetDataInt, SearchAllData and CSV all work on the results of that Fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;
using System.Xml.Linq;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// Abstract base for the incident views. A derived class supplies the FROM text through
    /// BuildFromSelectionString and fills the field and filter dictionaries in its constructor. It
    /// can also change the generated SQL through the virtual hooks OverrideFilter, CustomSelection,
    /// CustomFilter and ResolvePermissions.
    /// </summary>
    public abstract class IViewBaseClass : View, IViewBase, ITable
    {
        /// <summary>
        /// These are all the fields of the SQL Server view
        /// Key is synonym for the column name.
        /// Value is the underlying view column name.
        /// Use this variable for searching and sorting criteria.
        /// </summary>
        private Dictionary<string, string> _TableFields;

        /// <summary>
        /// Keyed by field synonym. Each entry lists the operations that BuildFilterString accepts
        /// for that field, along with an optional MinValue that BuildParameter checks. A filter on
        /// a field with no entry here is skipped silently rather than rejected.
        /// </summary>
        private Dictionary<string, IFilterColumn> _FilterFields;

        /// <summary>
        /// Only the keys are used. When BuildParameter finds a filter's field here, it normalizes
        /// that filter's date text before building the parameter.
        /// </summary>
        protected Dictionary<string, string> _FilterDateFields;

        /// <summary>
        /// Filled only by PostConstructor, with one of "Numeric", "Date" or "Alpha" per output
        /// column name.
        /// </summary>
        private Dictionary<string, string> _TableFieldTypes;

        /// <summary>
        /// Flag for user authorized to create new entries.
        /// </summary>
        private bool _AllowCreate = false;

        /// <summary>
        /// Columns to apply over user selection columns
        /// </summary>
        private List<string> _DefaultColumns = new List<string>();

        /// <summary>
        /// Filled by PostConstructor. BuildSortString does not read it; sorting is checked against
        /// TableFields instead.
        /// </summary>
        private List<string> _SortableFields;

        /// <summary>
        /// Maps an output column name to the table and column it is selected from. An empty
        /// SourceTable marks a computed column, whose select text comes from CustomSelection or
        /// from the constant permission default in BuildSelectionStringBaseFields.
        /// </summary>
        public class TableFieldName
        {
            public TableFieldName(string table,Column field,string name)
            {
                SourceTable = table;
                SourceField = field;
                Name = name;
            }
            /// <summary>
            /// Table in the database that contains this TableField. Null if it is not in any database table.
            /// </summary>
            public string SourceTable { get; set; }
            /// <summary>
            /// Source Parameter of column in Table. Null if it is not in any database table.
            /// </summary>
            public Column SourceField { get; set; }
            /// <summary>
            /// Desired name in the Data Set
            /// </summary>
            public string Name { get; set; }
        }

        /// <summary>
        /// Int32.MinValue leaves the extra filter off. Any value of 0 or more makes
        /// BuildFilterString add a GTE condition on the resource state code column.
        /// </summary>
        private int _ResourceStateMinSetting = Int32.MinValue;

        /// <summary>
        /// Keyed by the name passed to TableFieldNamesAdd. Every entry becomes one item of the
        /// inner select list, and the same key is used to look up columns when filters are turned
        /// into parameters.
        /// </summary>
        protected Dictionary<string, TableFieldName> _TableFieldNames;

        /// <summary>
        /// Constructor for IViewBaseClass derived class
        /// </summary>
        public IViewBaseClass(string modelName, string tableName, string orgnizationIdentityColumn, string viewTableName)
            :base(modelName, tableName)
        {
            // The view table name doubles as the alias of the wrapped subquery. Every generated
            // WHERE and ORDER BY references columns through it.
            ViewTableName = viewTableName;
            OrganizationIdentityColumn = orgnizationIdentityColumn;
            _TableFields = new Dictionary<string, string>();
            _FilterFields = new Dictionary<string, IFilterColumn>();
            _FilterDateFields = new Dictionary<string, string>();
            _ResourceStateMinSetting = Int32.MinValue;
            _TableFieldNames = new Dictionary<string, TableFieldName>();
            
            _TableFieldTypes = new Dictionary<string,string>();
            _SortableFields = new List<string>();

        }

        /// <summary>
        /// Constructor for IViewBaseClass derived class
        /// </summary>
        public IViewBaseClass(string modelName, string tableName, string orgnizationIdentityColumn, string viewTableName, string qualificationColumn)
            : this(modelName, tableName, orgnizationIdentityColumn, viewTableName)
        {
            // When this column and IdentityColumn are both registered in TableFieldNames, Fill
            // takes the two-query qualification path.
            QualificationsColumn = qualificationColumn;
        }

        /// <summary>
        /// Allow derived class to override filter criteria before BuildFilterString
        /// </summary>
        /// <param name="f">filter column object</param>
        /// <param name="parmfiltercount">current count of filtered rows</param>
        /// <returns>Where clause</returns>
        protected virtual string OverrideFilter(IFilterData f, int parmfiltercount)
        {
            // A null or empty return makes BuildFilterString fall back to the generic criteria for
            // the filter's operation. The count passed in is the filter's position in the filters
            // array, so an override can use it to keep its own parameter names unique.
            return null;
        }

        protected virtual string CustomSelection(string field)
        {
            // Called only for TableFieldNames entries with no SourceTable. A non-empty return is
            // inserted into the select list verbatim, so it must carry its own leading space and
            // its AS alias.
            return null;
        }

        protected virtual string CustomFilter(IFilterData[] filters)
        {
            // Consulted only by the non-qualification BuildPage, where its text is ANDed after the
            // generic criteria, or used alone as the WHERE clause when there are none.
            return null;
        }

        /// <summary>
        /// Runs as the last step of the public Fill, after the rows have been loaded.
        /// </summary>
        protected virtual void ResolvePermissions()
        {
        }

        /// <summary>
        /// Used by GetDataInt as the second part of each row key. When it is empty, that part is
        /// Int32.MinValue.
        /// </summary>
        public string OrganizationIdentityColumn { get; private set; }

        public string QualificationsColumn { get; private set; }

        /// <summary>
        /// Written by QualSortDescending while the qualification-path page query is being built.
        /// </summary>
        public bool bQualSortDescending { get; private set; }

        /// <summary>
        /// Set at the start of Fill and passed on to the nested organization lookups in
        /// BuildOrgChildrenFilterString.
        /// </summary>
        protected int UserID { get; set; }
        public string AccessToken { get; set; }

        /// <summary>
        /// Underlying View Table name.
        /// </summary>
        protected string ViewTableName { get; private set; }

        /// <summary>
        /// A plain flag; nothing in the query building here reads it.
        /// </summary>
        public bool AllowCreate
        {
            get { return _AllowCreate; }
            set { _AllowCreate = value; }
        }
        
        public string AllowUpdateColumn
        {
            get
            {
                // Returns the column name only when a field called AllowUpdate is registered, so a
                // null result means this view has no such column. The delete and print properties
                // below follow the same rule.
                return (TableFieldNames.ContainsKey("AllowUpdate"))?"AllowUpdate":null;
            }
        }
        public string AllowDeleteColumn
        {
            get
            {
                return (TableFieldNames.ContainsKey("AllowDelete"))?"AllowDelete":null;
            }
        }
        public string AllowPrintColumn
        {
            get
            {
                return (TableFieldNames.ContainsKey("AllowPrint"))?"AllowPrint":null;
            }
        }

        /// <summary>
        /// Set by Fill. CSV uses it to choose header columns, and FillQuals checks it for the
        /// qualifications column. It is null until the first Fill.
        /// </summary>
        public List<string> SelectedColumns { get; protected set; }

        /// <summary>
        /// These are all the fields of the SQL Server view
        /// Key is synonym for the column name.
        /// Value is the underlying view column name.
        /// Use this variable for searching and sorting criteria.
        /// </summary>
        public Dictionary<string, string> TableFields
        {
            get { return _TableFields; }
            protected set { _TableFields = value; }
        }

        /// <summary>
        /// Columns to apply over user selection columns
        /// Comma seperated string with all the QUALIFIED columns (Always starting with this.ViewTableName.{columnname})
        /// </summary>
        public List<string> DefaultColumns
        {
            get { return _DefaultColumns; }
            protected set { _DefaultColumns = value; }
        }

        /// <summary>
        /// Column name is the synonym for the underlying view table column
        /// </summary>
        public Dictionary<string, IFilterColumn> FilterFields
        {
            get { return _FilterFields; }
            protected set { _FilterFields = value; }
        }

        /// <summary>
        /// Exposes _FilterDateFields. Only its keys are used, in BuildParameter.
        /// </summary>
        public Dictionary<string, string> FilterDateFields
        {
            get { return _FilterDateFields; }
            protected set { _FilterDateFields = value; }
        }

        /// <summary>
        /// Category per output column name, filled by PostConstructor.
        /// </summary>
        public Dictionary<string, string> TableFieldTypes
        {
            get { return _TableFieldTypes; }
            protected set { _TableFieldTypes = value; }
        }

        public List<string> SortableFields
        {
            get { return _SortableFields; }
            protected set { _SortableFields = value; }
        }

        /// <summary>
        /// Must be set before Fill, because BuildFilterString reads it while the WHERE clause is
        /// being built.
        /// </summary>
        public int ResourceStateMinSetting
        {
            get { return _ResourceStateMinSetting; }
            set { _ResourceStateMinSetting = value; }
        }

        

        /// <summary>
        /// The field must already be in TableFields, because the underlying column name is looked
        /// up there and a missing key throws. Registering the same field twice makes Dictionary.Add
        /// throw. Only EQ is allowed.
        /// </summary>
        protected void AddFilterEqual(string fieldName, string minvalue = null)
        {
            FilterFields.Add(fieldName, new FilterColumnObject(fieldName, TableFields[fieldName], new string[] { "EQ" }, false) { MinValue = minvalue });
        }
        protected void AddFilterNumber(string fieldName, string minvalue = null)
        {
            // Same as the three-argument overload with child inclusion off.
            AddFilterNumber(fieldName, minvalue, false);
        }
        protected void AddFilterNumber(string fieldName, string minvalue, bool includeChildren)
        {
            // Accepts comparisons, inequality and list operations. IN and EXCLUDE need Selections,
            // while the others use Value through BuildParameter.
            FilterFields.Add(fieldName, new FilterColumnObject(fieldName, TableFields[fieldName], new string[] { "EQ", "GT", "GTE", "LT", "LTE", "NEQ", "IN", "EXCLUDE" }, includeChildren) { MinValue = minvalue });
        }
        protected void AddFilterDate(string fieldName, string minvalue = null)
        {
            // MinValue is set to the text of DateTime.MinValue, so the EQ, LT and LTE branches of
            // BuildParameter compare the filter text against that string.
            FilterFields.Add(fieldName, new FilterColumnObject(fieldName, TableFields[fieldName], new string[] { "EQ", "GT", "GTE", "LT", "LTE" }, false) { MinValue = DateTime.MinValue.ToString() });
        }
        protected void AddFilterLikeIn(string fieldName, string minvalue = null)
        {
            // Same as the three-argument overload with child inclusion off.
            AddFilterLikeIn(fieldName, minvalue, false);
        }
        protected void AddFilterLikeIn(string fieldName, string minvalue, bool includeChildren)
        {
            // Text matching plus exact and list operations.
            FilterFields.Add(fieldName, new FilterColumnObject(fieldName, TableFields[fieldName], new string[] { "LIKE", "STARTWITH", "EQ", "IN", "EXCLUDE" }, includeChildren) { MinValue = minvalue });
        }
        protected void AddFilterLikeInclusive(string fieldName)
        {
            // INCLUSIVE takes the place of EQ here. In the generic path it builds the same list
            // text as IN. On the qualification column, ResourceKeysForQualFiltering treats it as
            // "every selection must be present".
            FilterFields.Add(fieldName, new FilterColumnObject(fieldName, TableFields[fieldName], new string[] { "LIKE", "STARTWITH", "INCLUSIVE", "IN", "EXCLUDE" }, false));
        }

        /// <summary>
        /// Key is synonym for the column name.
        /// Value is the underlying view column name.
        /// Use this variable for retrieval of values.
        /// </summary>
        public Dictionary<string, TableFieldName> TableFieldNames
        {
            get { return _TableFieldNames; }
            protected set { _TableFieldNames = value; }
        }

        /// <summary>
        /// Must run after every TableFieldNamesAdd and AddFilter call, because computed columns
        /// become sortable only if they are already filterable. A second call would add duplicate
        /// keys to _TableFieldTypes, which throws.
        /// </summary>
        protected void PostConstructor()
        {
            if (_TableFieldNames != null)
            {
                foreach (TableFieldName tableFieldName in _TableFieldNames.Values)
                {
                    // A column backed by a table is always sortable. A computed column is sortable
                    // only when it has a filter entry.
                    if (!string.IsNullOrEmpty(tableFieldName.SourceTable))
                    {
                        _SortableFields.Add(tableFieldName.Name);
                    }
                    else if (_FilterFields != null && _FilterFields.ContainsKey(tableFieldName.Name))
                    {
                        _SortableFields.Add(tableFieldName.Name);
                    }
                    if (tableFieldName.SourceField != null && !string.IsNullOrEmpty(tableFieldName.SourceField.Type))
                    {
                        // For example, a source Type of "Int32" gives "Numeric", "DateTime" gives
                        // "Date", and "Guid" or any type not listed gives "Alpha".
                        switch (tableFieldName.SourceField.Type)
                        {
                            case "Decimal":
                            case "Int32":
                            case "Byte":
                                _TableFieldTypes.Add(tableFieldName.Name, "Numeric");
                                break;
                            case "":
                            case "DateTime":
                                _TableFieldTypes.Add(tableFieldName.Name, "Date");
                                break;
                            case "String":
                            case "Guid":
                            case "Boolean":
                            default:
                                _TableFieldTypes.Add(tableFieldName.Name, "Alpha");
                                break;
                        }
                    }
                    else
                    {
                        // A column with no source Column, or one with an empty Type, is treated as
                        // text.
                        _TableFieldTypes.Add(tableFieldName.Name, "Alpha");
                    }
                }
            }
        }

        protected void TableFieldNamesAdd(string table, Column field, string name)
        {
            // The TableFieldName Name and the dictionary key are the same string, so a name
            // registered twice throws.
            TableFieldNames.Add(name, new TableFieldName(table, field, name));
        }

        /// <summary>
        /// The returned text is appended right after the last select item with no separator, inside
        /// the wrapping subquery. It must therefore begin with a space and supply the FROM clause
        /// and any joins.
        /// </summary>
        protected abstract string BuildFromSelectionString();

        /// <summary>
        /// The order matters here: columns are resolved first, then the SQL text is built, then the
        /// query runs, and permissions are resolved last.
        /// </summary>
        public virtual void Fill(IFilterData[] filters, ISort[] sort, int userID, IEnumerable<string> columns = null)
        {
            UserID = userID;

            // A null or empty column list means every TableFields key.
            SelectedColumns = (columns == null) ? new List<string>(TableFields.Keys) : new List<string>(columns);

            if (SelectedColumns.Count == 0) SelectedColumns = new List<string>(TableFields.Keys);

            if (filters != null)
            {
                foreach (IFilterData f in filters)
                {
                    // Filter and sort fields are added to SelectedColumns so that CSV output
                    // includes them. The SQL select list itself always contains every
                    // TableFieldNames entry.
                    if (!string.IsNullOrEmpty(f.Field) && !SelectedColumns.Contains(f.Field))
                    {
                        SelectedColumns.Add(f.Field);
                    }
                }
            }
            if (sort != null)
            {
                foreach (ISort s in sort)
                {
                    if (!string.IsNullOrEmpty(s.Field) && !SelectedColumns.Contains(s.Field))
                    {
                        SelectedColumns.Add(s.Field);
                    }
                }
            }

            // The qualification path runs only when both key columns are configured and registered
            // as output columns.
            if (!string.IsNullOrEmpty(IdentityColumn) && !string.IsNullOrEmpty(QualificationsColumn)
                    && TableFieldNames.ContainsKey(IdentityColumn)
                    && TableFieldNames.ContainsKey(QualificationsColumn)
                )
            {
                IFilterData qualfilter = null;
                if (filters != null)
                {
                    foreach (IFilterData f in filters)
                    {
                        // There is no break, so if several filters target the qualifications
                        // column, the last one is used.
                        if (f.Field == QualificationsColumn)
                        {
                            qualfilter = f;
                        }
                    }
                }
                if (qualfilter != null)
                {
                    // The qualification filter is taken out of the ordinary filters so that
                    // BuildFilterString never treats it as a normal column condition;
                    // ResourceKeysForQualFiltering handles it on its own.
                    List<IFilterData> fl = new List<IFilterData>(filters);
                    fl.Remove(qualfilter);
                    filters = fl.ToArray();
                }

                // The result is null when there is no qualification criteria. In that case the
                // page query falls back to the ordinary filters.
                List<int> pks = ResourceKeysForQualFiltering(filters, qualfilter);

                Recycle();
                // Turning the flag off makes the page query emit an empty placeholder for the
                // qualifications column instead of joined codes. FillQuals supplies the actual
                // strings separately.
                IncludeQualificationDetails = false;

                this.BuildPage(filters, sort, pks);
            }
            else
            {
                IncludeQualificationDetails = false;

                // Without qualification keys, the page query carries the full filter set plus any
                // CustomFilter text.
                this.BuildPage(filters, sort);
            }

            // Runs the SelectCommandText and SelectWhereText assembled by BuildPage.
            Fill();

            ResolvePermissions();
        }

        /// <summary>
        /// QualificationDefinitions are many to one with Resources.
        /// When querying on Qualific
        /// </summary>
        /// <param name="filters"></param>
        /// <param name="qualfilter"></param>
        /// <returns></returns>
        private List<int> ResourceKeysForQualFiltering(IFilterData[] filters, IFilterData qualfilter)
        {
            // With the flag on, BuildSelectionString adds the qualification code column, so the
            // preliminary query returns one row per identity and qualification pair.
            IncludeQualificationDetails = true;
            Recycle();

            int qualFilterCount = 0;
            string[] qualFilterSelections = null;

            List<int> pks = null;
            StringBuilder sb = new StringBuilder();
            if (qualfilter != null)
            {
                // The list criteria are built from Selections only. If the helper returns empty
                // text, no criteria are added and the method returns null.
                if (!string.IsNullOrEmpty(qualfilter.Value) || (qualfilter.Selections != null && qualfilter.Selections.Length > 0))
                {
                    // Passes true as the last argument only for EXCLUDE, which is what the other
                    // list filters do for exclusion as well.
                    string criteria = DataUtility.ArrayToSQLInString<string>(string.Format("{0}.{1}", ViewTableName, QualificationsColumn), qualfilter.Selections, (qualfilter.Operation == "EXCLUDE"));
                    if (!string.IsNullOrEmpty(criteria))
                    {
                        if (sb.Length > 0) sb.Append(" AND ");
                        sb.Append(criteria);
                    }
                    // For INCLUSIVE, a key must match every selection. With selections A and B, a
                    // resource whose matching rows show A and B counts 2 and is kept, while one
                    // showing only A counts 1 and is dropped.
                    qualFilterCount = (qualfilter.Operation == "INCLUSIVE") ? qualfilter.Selections.Length : 0;
                    if (qualFilterCount > 0)
                    {
                        qualFilterSelections = qualfilter.Selections;
                    }
                }
            }
            if (sb.Length > 0)
            {
                // If there is a Qualification criteria get the list of QualificationDefinition
                // Qualification Pks that match this criteria
                string filterstring = BuildFilterString(filters);
                if (!string.IsNullOrEmpty(filterstring))
                {
                    sb.Append(" AND ");
                    sb.Append(filterstring);
                }

                this.SelectCommandText = BuildSelectionString(false);
                // The {3} placeholder is the view alias, so rows come back ordered by identity and
                // then by qualification code.
                this.SelectWhereText = string.Format(" WHERE {0} ORDER BY {3}.{1}, {3}.{2}", sb.ToString(), this.IdentityColumn, this.QualificationsColumn,this.ViewTableName);
                Fill();

                pks = new List<int>();
                if (DataTable.Rows.Count > 0)
                {
                    // The column ordinals are looked up once, before the row loops.
                    int Ridx = DataTable.Columns[this.IdentityColumn].Ordinal;
                    int Qidx = DataTable.Columns[this.QualificationsColumn].Ordinal;
                    if (qualFilterCount > 0)
                    {
                        Dictionary<int, int> Counts = new Dictionary<int, int>();
                        foreach (DataRow DTrow in DataTable.Rows)
                        {
                            // A null identity is read as Int32.MinValue and counted under that
                            // key.
                            int key = DataUtility.ReadInt32(DTrow[Ridx],Int32.MinValue);
                            if (!Counts.ContainsKey(key))
                            {
                                Counts.Add(key, 0);
                            }
                            string qual = DataUtility.ReadString(DTrow[Qidx]);
                            // Array.IndexOf does an exact, case-sensitive match of the code
                            // against the requested selections.
                            if (Array.IndexOf(qualFilterSelections, qual) >= 0)
                            {
                                Counts[key]++;
                            }

                        }
                        foreach (int key in Counts.Keys)
                        {
                            if (Counts[key] == qualFilterCount)
                            {
                                pks.Add(key);
                            }
                        }
                    }
                    else
                    {
                        // For IN and EXCLUDE, one matching row is enough. The Contains check keeps
                        // first-seen order without duplicates.
                        foreach (DataRow DTrow in DataTable.Rows)
                        {
                            int key = DataUtility.ReadInt32(DTrow[Ridx], Int32.MinValue);
                            if (!pks.Contains(key))
                            {
                                pks.Add(key);
                            }
                        }
                    }
                }
                if (pks.Count <= 0)
                {
                    // The single Int32.MinValue entry keeps the page query restricted to one
                    // negative key. An empty list would instead make BuildFilterString fall back
                    // to the unrestricted filters.
                    pks.Add(Int32.MinValue);
                }
            }
            // Null means no qualification criteria was applied. Otherwise the list holds at least
            // one entry.
            return pks;
        }
        
        private void BuildPage(IFilterData[] filters, ISort[] sort, List<int> pks)
        {
            // The sort list is scanned for the qualifications column so that bQualSortDescending
            // is recorded for later use.
            SelectCommandText = this.BuildSelectionString(QualSortDescending(sort));

            StringBuilder sbWhere = new StringBuilder();

            // When pks has entries, this returns only the key restriction, because the other
            // filters were already applied in the preliminary query. CustomFilter is not consulted
            // on this path.
            string criteria = BuildFilterString(filters,pks);
            // append where clause from BOM
            if (!string.IsNullOrEmpty(criteria))
            {
                sbWhere.Append(string.Format(" WHERE {0}", criteria));
            }

            // append where clause from BOM
            string orderby = BuildSortString(sort);
            if (!string.IsNullOrEmpty(orderby))
            {
                // Sort fields are checked by BuildSortString, which throws on a field that is not
                // in TableFields.
                sbWhere.Append(string.Format(" ORDER BY {0}",orderby));
            }

            SelectWhereText = sbWhere.ToString();
        }

        private void BuildPage(IFilterData[] filters, ISort[] sort)
        {
            // This overload leaves the qualifications column out of the select list entirely.
            SelectCommandText = this.BuildSelectionString();

            StringBuilder sbWhere = new StringBuilder();

            string criteria = BuildFilterString(filters);
            // The custom text is joined with AND after the generic criteria, or becomes the whole
            // WHERE clause when the generic criteria are empty.
            string customcriteria = CustomFilter(filters);
            // append where clause from BOM
            if (!string.IsNullOrEmpty(criteria))
            {
                sbWhere.Append(string.Format(" WHERE {0}", criteria));
                if (!string.IsNullOrEmpty(customcriteria))
                {
                    sbWhere.Append(string.Format(" AND {0}", customcriteria));
                }
            }
            else if (!string.IsNullOrEmpty(customcriteria))
            {
                sbWhere.Append(string.Format(" WHERE {0}", customcriteria));
            }

            // append where clause from BOM
            string orderby = BuildSortString(sort);
            if (!string.IsNullOrEmpty(orderby))
            {
                // ORDER BY goes after the WHERE clause in the same SelectWhereText string.
                sbWhere.Append(string.Format(" ORDER BY {0}", orderby));
            }

            SelectWhereText = sbWhere.ToString();
        }

        private bool QualSortDescending(ISort[] sort)
        {
            // Only the first sort entry on the qualifications column counts. The loop stops there,
            // whichever direction that entry has.
            bool descending = false;
            if (sort != null)
            {
                foreach (ISort s in sort)
                {
                    if (s.Field == QualificationsColumn)
                    {
                        if (s.DescendingOrder)
                        {
                            descending = true;
                        }
                        break;
                    }
                }
            }
            bQualSortDescending = descending;
            return descending;
        }

        /// <summary>
        /// Build Selection String for main Fill.
        /// </summary>
        /// <returns></returns>
        private string BuildSelectionString()
        {
            StringBuilder sb = new StringBuilder();

            // Forcing the flag off here keeps later calls to the other overload from picking up a
            // stale value.
            this.IncludeQualificationDetails = false;

            // The result has the form "SELECT * from (SELECT Distinct <fields> <from text>) as
            // <view>". That lets the appended WHERE and ORDER BY refer to the output aliases
            // through the view name.
            sb.Append("SELECT * from (");
            
            sb.Append("SELECT Distinct");
            sb.Append(BuildSelectionStringBaseFields());
            
            sb.Append(BuildFromSelectionString());

            // The alias is what the [view].[column] references in the filter, key and sort strings
            // resolve against.
            sb.Append(string.Format(") as {0}",this.ViewTableName)); 

            return sb.ToString();
        }

        /// <summary>
        /// Build Selection String for Qual Fill.
        /// Also used for the Keys that have Qualifications that match search criterior.
        /// </summary>
        /// <returns></returns>
        private string BuildSelectionString(bool QualDescending)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT * from (");
            sb.Append("SELECT Distinct");
            sb.Append(BuildSelectionStringBaseFields());
            if (this.IncludeQualificationDetails)
            {
                // When this is on, the FROM text from BuildFromSelectionString must expose a
                // QualificationDefinition source, because the code column is selected from that
                // name.
                sb.Append(
                    string.Format(
                        ", QualificationDefinition.{0} AS {1}",
                            QualificationDefinition.C_CODE,
                            this.QualificationsColumn
                    )
                );
            }
            else
            {
                // The empty-string placeholder keeps the qualifications column present in the
                // result, so later readers can rely on it existing.
                sb.Append(string.Format(", '' AS {0}", this.QualificationsColumn));
            }

            sb.Append(BuildFromSelectionString());

            sb.Append(string.Format(") as {0}", this.ViewTableName)); 

            return sb.ToString();
        }

        protected bool IncludeQualificationDetails { get; set; }

        /// <summary>
        /// Items are joined with commas, and each item begins with a space. For example, source
        /// table Res with column ResourceID and name ID gives " Res.ResourceID AS ID", and the same
        /// column under its own name gives " Res.ResourceID".
        /// </summary>
        private string BuildSelectionStringBaseFields()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string key in this.TableFieldNames.Keys)
            {
                if (string.IsNullOrEmpty(this.TableFieldNames[key].SourceTable))
                {
                    // Computed columns first try CustomSelection. The five permission names fall
                    // back to a constant 0. Any other computed name with no custom text is left
                    // out of the select list.
                    string overrideselection = this.CustomSelection(key);
                    if (string.IsNullOrEmpty(overrideselection))
                    {
                        if (key == "AllowUpdate" || key == "AllowDelete" || key == "AllowPrint" || key == "AllowAdd" || key == "AllowCreate")
                        {
                            // The constant gives permission columns a value even when the derived
                            // class supplies no custom selection for them.
                            overrideselection = string.Format(" (0) AS {0}", key);
                        }
                    }
                    if (!string.IsNullOrEmpty(overrideselection))
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(",");
                        }
                        sb.Append(overrideselection);
                    }
                }
                else
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(",");
                    }
                    // A table-backed entry must have a non-null SourceField, since its Name is
                    // read here.
                    if (this.TableFieldNames[key].SourceField.Name == this.TableFieldNames[key].Name)
                    {
                        sb.Append(
                            string.Format(
                                " {0}.{1}",
                                    this.TableFieldNames[key].SourceTable,
                                    this.TableFieldNames[key].SourceField.Name
                            )
                        );
                    }
                    else
                    {
                        sb.Append(
                            string.Format(
                                " {0}.{1} AS {2}",
                                    this.TableFieldNames[key].SourceTable,
                                    this.TableFieldNames[key].SourceField.Name,
                                    this.TableFieldNames[key].Name
                            )
                        );
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds the AND-joined WHERE text for the ordinary filters and registers the select
        /// parameters they need. filtercount advances for every filter, including skipped ones, so
        /// each parameter suffix equals the filter's array index.
        /// </summary>
        private string BuildFilterString(IFilterData[] filters)
        {
            StringBuilder sb = new StringBuilder();
            int filtercount = 0;
            if (filters != null)
            {
                foreach (IFilterData f in filters)
                {
                    if (TableFieldNames.ContainsKey(f.Field) && FilterFields.ContainsKey(f.Field))
                    {
                        // The requested operation must be one the field was registered with;
                        // otherwise an ArgumentException names the view, field and operation.
                        if (Array.IndexOf(FilterFields[f.Field].Operations, f.Operation) >= 0)
                        {
                            //handled
                        }
                        else
                        {
                            throw new ArgumentException(string.Format("IViewBaseClass:{0} Fill: Filter Column {1} operation {2} is not handled.", this.ViewTableName, f.Field.ToString(), f.Operation));
                        }

                        // The derived override is tried first. Only a null or empty result uses
                        // the generic builder.
                        string overridecriteria = OverrideFilter(f, filtercount);

                        if (string.IsNullOrEmpty(overridecriteria))
                        {
                            overridecriteria = BuildFilterString(f, filtercount);
                        }

                        // AND is written only between non-empty pieces, and a null piece appends
                        // nothing. An IN filter with no selections therefore drops out without
                        // leaving a dangling AND.
                        if (sb.Length > 0 && !string.IsNullOrEmpty(overridecriteria)) sb.Append(" AND ");
                        sb.Append(overridecriteria);
                    }

                    filtercount++;
                }
            }

            // The state condition is added only when the resource state code column is registered,
            // filterable, and allows GTE.
            if (_ResourceStateMinSetting >= 0)
            {
                if (TableFieldNames.ContainsKey(ResourceState.C_RESOURCESTATECODE) &&
                        FilterFields.ContainsKey(ResourceState.C_RESOURCESTATECODE) &&
                        Array.IndexOf(FilterFields[ResourceState.C_RESOURCESTATECODE].Operations, "GTE") >= 0)
                {
                    // The suffix is the number of filters. With two filters using suffixes 0 and
                    // 1, this parameter gets 2 and cannot clash with them.
                    Column f = this.ColumnNamed(TableFieldNames[ResourceState.C_RESOURCESTATECODE].SourceField, TableFieldNames[ResourceState.C_RESOURCESTATECODE].Name, this.ViewTableName, filtercount);
                    Parameter p = new Parameter(f, _ResourceStateMinSetting, Parameter.Operator.GTE, this.ViewTableName);
                    AddSelectParameter(p);

                    if (sb.Length > 0) sb.Append(" AND ");
                    sb.Append(p.Clause);
                }
            }
            

            return sb.ToString();
        }

        /// <summary>
        /// Scalar operations become a registered parameter and its clause. List operations become
        /// inline list text built from Selections. Any other operation with no selections returns
        /// null rather than throwing.
        /// </summary>
        private string BuildFilterString(IFilterData filter, int parmfiltercount)
        {
            string criteria = null;

            if (Array.IndexOf(new string[] { "LIKE", "STARTWITH", "EQ", "GT", "GTE", "LIKE", "LT", "LTE", "NEQ" }, filter.Operation) >= 0)
            {
                Parameter p = BuildParameter(filter, parmfiltercount);
                this.AddSelectParameter(p);
                criteria = p.Clause;
            }
            else if (filter.Selections != null && filter.Selections.Length > 0)
            {
                if (Array.IndexOf(new string[] { "IN", "EXCLUDE", "INCLUSIVE" }, filter.Operation) >= 0)
                {
                    // The column is written as view alias plus output name. The values themselves
                    // are placed in the SQL text by the helper rather than passed as parameters.
                    string selectionstring = DataUtility.ArrayToSQLInString<string>(string.Format("{0}.{1}", ViewTableName, TableFieldNames[filter.Field].Name), filter.Selections, (filter.Operation == "EXCLUDE"));
                    if (!string.IsNullOrEmpty(selectionstring))
                    {
                        criteria = selectionstring;
                    }
                }
                else
                {
                    // This is reached only when Selections are present but the operation is
                    // neither scalar nor a list operation.
                    throw new ArgumentException(string.Format("IViewBaseClass:{0} Fill: Filter Column {1} operation {2} is not handled.", this.ViewTableName, filter.Field.ToString(), filter.Operation));
                }
            }
            return criteria;
        }


        protected string BuildOrgChildrenFilterString(
                string TraxOrganizationViewList2Row_filterfieldName,
                string TraxOrganizationViewList2Row_PKname,
                IFilterData filter,
                int parmfiltercount
        )
        {
            // Only the four organization list fields listed below are handled; any other field
            // name returns null.
            string criteria = null;

            if (
                    TraxOrganizationViewList2Row_filterfieldName == TraxOrganizationViewList2Row.C_PK
                || TraxOrganizationViewList2Row_filterfieldName == TraxOrganizationViewList2Row.C_ParentOrganizationPK
                || TraxOrganizationViewList2Row_filterfieldName == TraxOrganizationViewList2Row.C_Name
                || TraxOrganizationViewList2Row_filterfieldName == TraxOrganizationViewList2Row.C_ParentOrganizationName
            )
            {
                // pks stays null when the operation is not name-like or the lookup finds no
                // organizations. Either case makes the method return null.
                List<int> pks = null;

                // Turn LIKE,EQ operations into 'IN' for name checking
                if (Array.IndexOf(new string[] { "EQ", "NEQ", "LIKE", "STARTWITH", "IN", "EXCLUDE" }, filter.Operation) >= 0)
                {
                    // The lookup filter points at the organization list field with IncludeChildren
                    // off. Expanding to child organizations happens in the overload below instead.
                    FilterDataObject namefilter = new FilterDataObject(filter);
                    namefilter.Field = TraxOrganizationViewList2Row_filterfieldName;
                    namefilter.IncludeChildren = false;
                    TraxOrganizationViewList2 orgnames = new TraxOrganizationViewList2();
                    orgnames.Transaction = this.Transaction;
                    // The nested view shares this view's Transaction and UserID, and only its key
                    // and name columns are requested.
                    orgnames.Fill(
                        new FilterDataObject[] { namefilter },
                        null,
                        UserID,
                        new string[] { TraxOrganizationViewList2Row.C_PK, TraxOrganizationViewList2Row.C_Name }
                    );
                    if (orgnames.DataTable.Rows.Count > 0)
                    {
                        pks = new List<int>();
                        foreach (TraxOrganizationViewList2Row r in orgnames.Rows)
                        {
                            pks.Add(r.PK);
                        }
                    }
                }

                // Build OrganizationChildrenView Selection string
                if (pks != null)
                {
                    // Going to change to IN
                    filter.Field = TraxOrganizationViewList2Row_PKname;
                    // Before this call, the caller's filter object has had its Field changed to
                    // the key column name, and that change remains after return.
                    criteria = BuildOrgChildrenFilterString(pks, filter, parmfiltercount);
                }
            }

            return criteria;
        }

        /// <summary>
        /// Expands the given organization keys through OrganizationChildrenView, then turns the
        /// resulting TraxID values into one generic filter on filter.Field. That field must be
        /// registered in TableFieldNames, because BuildFilterString looks it up.
        /// </summary>
        private string BuildOrgChildrenFilterString(List<int> pks, IFilterData filter, int parmfiltercount)
        {
            string criteria = null;

            OrganizationChildrenView orgview = new OrganizationChildrenView();
            orgview.Transaction = Transaction;
                                        
            orgview.Fill(UserID,pks);

            if (orgview.DataTable.Rows.Count > 0)
            {
                FilterDataObject fo = new FilterDataObject();
                fo.Field = filter.Field;
                // NEQ and EXCLUDE stay negative: several rows become EXCLUDE over all of their
                // ids, and one row becomes NEQ on that id. Every other operation becomes IN or EQ
                // in the same way.
                if (Array.IndexOf(new string[] { "NEQ", "EXCLUDE" }, filter.Operation) >= 0)
                {
                    if (orgview.DataTable.Rows.Count > 1)
                    {
                        fo.Operation = "EXCLUDE";
                        fo.Selections = new string[orgview.DataTable.Rows.Count];
                        for (int i = 0; i < orgview.DataTable.Rows.Count; i++)
                        {
                            fo.Selections[i] = orgview[i].TraxID.ToString();
                        }
                    }
                    else
                    {
                        fo.Operation = "NEQ";
                        fo.Value = orgview[0].TraxID.ToString();
                    }
                }
                else
                {
                    if (orgview.DataTable.Rows.Count > 1)
                    {
                        fo.Operation = "IN";
                        fo.Selections = new string[orgview.DataTable.Rows.Count];
                        for (int i = 0; i < orgview.DataTable.Rows.Count; i++)
                        {
                            fo.Selections[i] = orgview[i].TraxID.ToString();
                        }
                    }
                    else
                    {
                        fo.Operation = "EQ";
                        fo.Value = orgview[0].TraxID.ToString();
                    }
                }
                // The count passed in is reused, so this parameter is named like the original
                // filter would have been. When the view returns no rows, criteria stays null.
                criteria = BuildFilterString(fo, parmfiltercount);
            }
            return criteria;
        }

        protected object BuildParameterValue(IFilterData f)
        {
            // Value is used when present; otherwise the first selection is used. The result is
            // typed by the source column's Type string.
            object parmvalue = null;
            string parmstring = f.Value;
            if (string.IsNullOrEmpty(parmstring) && f.Selections != null && f.Selections.Length > 0)
                parmstring = f.Selections[0];

            // The field must be registered in TableFieldNames with a non-null SourceField.
            switch (TableFieldNames[f.Field].SourceField.Type)
            {
                case "String":
                    parmvalue = parmstring;
                    break;
                // Text that does not parse as a decimal yields an int 0 rather than a decimal.
                case "Decimal":
                    decimal decvalue = decimal.MinValue;
                    if (decimal.TryParse(parmstring, out decvalue))
                        parmvalue = decvalue;
                    else
                        parmvalue = 0;
                    break;
                // Text that does not parse yields 0. The Int32.MinValue initial value is
                // overwritten by TryParse either way.
                case "Int32":
                    int intvalue = Int32.MinValue;
                    if (Int32.TryParse(parmstring, out intvalue))
                        parmvalue = intvalue;
                    else
                        parmvalue = 0;
                    break;
                // Unparsable text yields DateTime.MinValue.
                case "DateTime":
                    DateTime datevalue = DateTime.MinValue;
                    if (DateTime.TryParse(parmstring, out datevalue))
                        parmvalue = datevalue;
                    else
                        parmvalue = DateTime.MinValue;
                    break;
                // Unparsable text yields a freshly generated Guid.
                case "Guid":
                    Guid guidvalue = Guid.NewGuid();
                    if (Guid.TryParse(parmstring, out guidvalue))
                        parmvalue = guidvalue;
                    else
                        parmvalue = Guid.NewGuid();
                    break;
                // Only text that Boolean.TryParse accepts gives true; anything else gives false.
                case "Boolean":
                    bool boolvalue = false;
                    if (Boolean.TryParse(parmstring, out boolvalue))
                        parmvalue = boolvalue;
                    else
                        parmvalue = false;
                    break;
                // Values outside 0 to 255, or non-numeric text, yield a byte 0.
                case "Byte":
                    Byte bytevalue = 0;
                    if (Byte.TryParse(parmstring, out bytevalue))
                        parmvalue = bytevalue;
                    else
                        parmvalue = (Byte)0;
                    break;
                // Any other Type string passes the text through unchanged.
                default:
                    parmvalue = parmstring;
                    break;
            }

            return parmvalue;
        }

        protected Parameter BuildParameter(IFilterData f, int parmfiltercount)
        {
            Parameter p = null;
            // The cloned column carries the output name, the view alias and an indexed default
            // parameter name.
            Column c = this.ColumnNamed(TableFieldNames[f.Field].SourceField, TableFieldNames[f.Field].Name, this.ViewTableName, parmfiltercount);

            // For date fields, the filter's Value or Selections are rewritten in place before the
            // parameter is built, so the caller sees the normalized text afterward.
            if (FilterDateFields.ContainsKey(f.Field))
            {
                if (f.Selections != null && f.Selections.Length > 0)
                {
                    for (int i = 0; i < f.Selections.Length; i++)
                    {
                        DateTime testDate = DateTime.MinValue;
                        if (DateTime.TryParse(f.Selections[i], out testDate))
                        {
                            // Dates earlier than the lower bound of the SQL Server datetime type,
                            // 1753-01-01, are raised to that floor. The field named Date gets only
                            // the short date text.
                            if (testDate.CompareTo(new DateTime(1753, 1, 1, 1, 1, 1, DateTimeKind.Utc)) < 0)
                            {
                                if (f.Field.Equals("Date"))
                                    f.Selections[i] = new DateTime(1753, 1, 1, 1, 1, 1, DateTimeKind.Utc).ToShortDateString();
                                else
                                    f.Selections[i] = new DateTime(1753, 1, 1, 1, 1, 1, DateTimeKind.Utc).ToString();
                            }
                        }
                        else
                        {
                            int year = Int32.MinValue;
                            // Text that does not parse as a date but is a whole number from 1754
                            // to 2999 becomes January 1 of that year. Any other text becomes an
                            // empty string.
                            if (Int32.TryParse(f.Selections[i], out year))
                            {
                                if (year > 1753 && year < 3000)
                                {
                                    f.Selections[i] = new DateTime(year, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc).ToString();
                                }
                                else
                                {
                                    f.Selections[i] = string.Empty;
                                }
                            }
                            else
                            {
                                f.Selections[i] = string.Empty;
                            }
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(f.Value))
                {
                    // A single Value gets the same normalization when there are no Selections.
                    DateTime testDate = DateTime.MinValue;
                    if (DateTime.TryParse(f.Value, out testDate))
                    {
                        if (testDate.CompareTo(new DateTime(1753, 1, 1, 1, 1, 1, DateTimeKind.Utc)) < 0)
                        {
                            if (f.Field.Equals("Date"))
                                f.Value = new DateTime(1753, 1, 1, 1, 1, 1, DateTimeKind.Utc).ToShortDateString();
                            else
                                f.Value = new DateTime(1753, 1, 1, 1, 1, 1, DateTimeKind.Utc).ToString();
                        }
                    }
                    else
                    {
                        int year = Int32.MinValue;
                        if (Int32.TryParse(f.Value, out year))
                        {
                            if (year > 1753 && year < 3000)
                            {
                                f.Value = new DateTime(year, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc).ToString();
                            }
                            else
                            {
                                f.Value = string.Empty;
                            }
                        }
                        else
                        {
                            f.Value = string.Empty;
                        }
                    }
                }
            }

            // Picks the SQL operator for the filter's operation. Any operation not handled here
            // throws.
            switch (f.Operation)
            {
                // LIKE wraps the raw Value in % on both sides, and STARTWITH adds % only at the
                // end. Neither goes through BuildParameterValue, so the value stays text.
                case ("LIKE"):
                    p = new Parameter(c, "%" + f.Value + "%", Parameter.Operator.LIKE, this.ViewTableName);
                    break;
                case ("STARTWITH"):
                    p = new Parameter(c, f.Value + "%", Parameter.Operator.LIKE, this.ViewTableName);
                    break;
                case ("EQ"):
                    // The typed value is used when MinValue is null, when MinValue is empty and a
                    // value was given, or when the value compares case-insensitively at or above
                    // MinValue. For example, MinValue "B" and value "A" fall below it, and the
                    // parameter gets a null value instead.
                    if (FilterFields[f.Field].MinValue == null || (FilterFields[f.Field].MinValue == string.Empty && !string.IsNullOrEmpty(f.Value)) || (FilterFields[f.Field].MinValue != string.Empty && string.Compare(f.Value, FilterFields[f.Field].MinValue, true) >= 0))
                    {
                        p = new Parameter(c, this.BuildParameterValue(f), Parameter.Operator.EQ, this.ViewTableName);
                    }
                    else
                    {
                        p = new Parameter(c, null, Parameter.Operator.EQ, this.ViewTableName);
                    }
                    break;
                // GT and GTE do not check MinValue.
                case ("GT"):
                    p = new Parameter(c, this.BuildParameterValue(f), Parameter.Operator.GT, this.ViewTableName);
                    break;
                case ("GTE"):
                    p = new Parameter(c, this.BuildParameterValue(f), Parameter.Operator.GTE, this.ViewTableName);
                    break;
                case ("LT"):
                    // LT uses the same MinValue rule as EQ.
                    if (FilterFields[f.Field].MinValue == null || (FilterFields[f.Field].MinValue == string.Empty && !string.IsNullOrEmpty(f.Value)) || (FilterFields[f.Field].MinValue != string.Empty && string.Compare(f.Value, FilterFields[f.Field].MinValue, true) >= 0))
                    {
                        p = new Parameter(c, this.BuildParameterValue(f), Parameter.Operator.LT, this.ViewTableName);
                    }
                    else
                    {
                        p = new Parameter(c, null, Parameter.Operator.LT, this.ViewTableName);
                    }
                    break;
                case ("LTE"):
                    // LTE uses the same MinValue rule as EQ.
                    if (FilterFields[f.Field].MinValue == null || (FilterFields[f.Field].MinValue == string.Empty && !string.IsNullOrEmpty(f.Value)) || (FilterFields[f.Field].MinValue != string.Empty && string.Compare(f.Value, FilterFields[f.Field].MinValue, true) >= 0))
                    {
                        p = new Parameter(c, this.BuildParameterValue(f), Parameter.Operator.LTE, this.ViewTableName);
                    }
                    else
                    {
                        p = new Parameter(c, null, Parameter.Operator.LTE, this.ViewTableName);
                    }
                    break;
                case ("NEQ"):
                    // NEQ uses the same MinValue rule as EQ.
                    if (FilterFields[f.Field].MinValue == null || (FilterFields[f.Field].MinValue == string.Empty && !string.IsNullOrEmpty(f.Value)) || (FilterFields[f.Field].MinValue != string.Empty && string.Compare(f.Value, FilterFields[f.Field].MinValue, true) >= 0))
                    {
                        p = new Parameter(c, this.BuildParameterValue(f), Parameter.Operator.NEQ, this.ViewTableName);
                    }
                    else
                    {
                        p = new Parameter(c, null, Parameter.Operator.NEQ, this.ViewTableName);
                    }
                    break;
                default:
                    throw new ArgumentException(string.Format("IViewBaseClass:{0} Fill: Filter Column {1} operation {2} is not handled.", this.ViewTableName, f.Field.ToString(), f.Operation));
            }
            if (p != null)
            {
                // The filter position is appended to whatever name the Parameter already carries,
                // so repeated filters on one field get distinct names.
                p.ParameterName = string.Format("{1}{0}", parmfiltercount, p.ParameterName);
            }

            return p;
        }

        /// <summary>
        /// A non-empty pks list replaces the filters entirely. Only a null or empty list falls back
        /// to the ordinary filter string.
        /// </summary>
        private string BuildFilterString(IFilterData[] filters, List<int> pks)
        {
            StringBuilder sb = new StringBuilder();
            if (pks != null && pks.Count > 0)
            {
                string v = null;
                // A single negative key, such as the Int32.MinValue entry added by
                // ResourceKeysForQualFiltering, becomes a direct equality. Any other list becomes
                // list text over the bracketed identity column.
                if (pks.Count == 1 && pks[0] < 0)
                {
                    v = string.Format("[{2}].[{0}] = {1}", this.IdentityColumn, pks[0], this.ViewTableName);
                }
                else
                {
                    v = DataUtility.ArrayToSQLInString<int>(
                        string.Format(
                            "[{1}].[{0}]",
                                IdentityColumn,
                                this.ViewTableName
                        ),
                        pks.ToArray()
                    );
                }

                if (!string.IsNullOrEmpty(v))
                {
                    if (sb.Length > 0) sb.Append(" AND ");
                    sb.Append(v);
                }
            }
            else
            {
                return BuildFilterString(filters);
            }
            return sb.ToString();
        }

        private Column ColumnNamed(Column original, string field, string tableAlias, int index)
        {
            Column column = new Column(original)
            {
                Name = field,

                DefaultParameterName = "@" + field + index.ToString(),

                TableAlias = tableAlias
            };

            return column;
        }

        /// <summary>
        /// Each sort field must be a TableFields key, and an unknown field throws. The name is
        /// written in brackets under the view alias, with DESC added when requested, and entries
        /// are separated by commas.
        /// </summary>
        private string BuildSortString(ISort[] sort)
        {
            StringBuilder sb = new StringBuilder();
            if (sort != null)
            {
                foreach (ISort s in sort)
                {
                    StringBuilder sborder = new StringBuilder();

                    if (TableFields.ContainsKey(s.Field))
                    {
                        // The synonym is used as given, so it resolves only if it is also an
                        // output column name of the wrapped subquery.
                        sborder.Append(String.Format("[{0}].[{1}]",this.ViewTableName, s.Field));
                        if (s.DescendingOrder) sborder.Append(" DESC");

                        if (sb.Length > 0) sb.Append(", ");
                        sb.Append(sborder.ToString());
                    }
                    else
                    {
                        throw new ArgumentException(String.Format("IViewBaseClass:{0} BuildSortString: Column {1} is invalid.", this.ViewTableName, s.Field));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns qualification text per TraxID for the given keys, or null when a qualifications
        /// column exists but the last Fill did not select it.
        /// </summary>
        public Dictionary<int, string> FillQuals(IEnumerable<int> PKs, bool QualDescending)
        {
            if (!string.IsNullOrEmpty(this.QualificationsColumn) && (this.SelectedColumns != null && !this.SelectedColumns.Contains(this.QualificationsColumn)))
            {
                return null;
            }
            Dictionary<int, string> Result = new Dictionary<int, string>();

            // Fill the Qualification String
            ConnectionFactory cf = null;
            System.Data.Common.DbConnection cn = null;
            System.Data.Common.DbTransaction tran = null;
            if (tran == null)
            {
                // The connection and transaction here come from a new "Incident" connection
                // factory and are separate from this view's Transaction property.
                cf = new ConnectionFactory("Incident");
                cn = cf.Open();
                tran = cn.BeginTransaction();
            }
            else
            {
                cn = tran.Connection;
            }
            try
            {
                // The keys are placed in the SQL text as a list on the TraxID column. When the
                // helper returns empty text, no query runs and an empty dictionary is returned.
                string filterstring = DataUtility.ItemsToSQLInString<int>(TraxCredential.C_TRAXID, PKs);
                if (!string.IsNullOrEmpty(filterstring))
                {
                    string commandText = string.Format(
                        "select TraxID, dbo.fnGetQuals(TraxCredential.TraxCredentialID, {1}) AS Qualifications from TraxCredential WHERE {0}",
                            filterstring, (QualDescending ? 1 : 0));
                    System.Data.Common.DbCommand cmd = cn.CreateCommand();
                    cmd.Transaction = tran;
                    cmd.CommandText = commandText;
                    System.Data.Common.DbDataReader dr;
                    dr = cmd.ExecuteReader();
                    if (dr.HasRows)
                    {
                        if (dr.Read())
                        {
                            do
                            {
                                // A TraxID that comes back twice makes Dictionary.Add throw.
                                Result.Add(dr.GetInt32(0), dr.GetString(1));
                            } while (dr.Read());
                        }
                    }
                    dr.Close();
                }

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The transaction is committed and the connection returned to the factory in
                // finally, on both normal and exceptional exit.
                if (cf != null)
                {
                    tran.Commit();
                    tran = null;
                    cf.ReturnConnection(cn);
                }
            }

            return Result;
        }

        public Dictionary<string, List<string>> GetData(string[] tableFields)
        {
            // Keys the rows by IdentityColumn over the base class's loaded table, with no extra
            // column data.
            return GetData(this.IdentityColumn, this._table, tableFields, new Dictionary<string, Dictionary<string, string>>());
        }

        protected Dictionary<string, List<string>> GetData(string[] tableFields, Dictionary<string, Dictionary<string, string>> specialcolumndata)
        {
            return GetData(this.IdentityColumn, this._table, tableFields, specialcolumndata);
        }

        protected Dictionary<string, List<string>> GetData(DataTable dt, string[] tableFields, Dictionary<string, Dictionary<string, string>> specialcolumndata)
        {
            return GetData(this.IdentityColumn, dt, tableFields, specialcolumndata);
        }

        /// <summary>
        /// Turns each row into a list of display strings in tableFields order, keyed by the row's
        /// key text. specialcolumndata supplies values for columns the table lacks, looked up by
        /// that same key text.
        /// </summary>
        protected Dictionary<string, List<string>> GetData(string keycolumn, DataTable dt, string[] tableFields, Dictionary<string, Dictionary<string, string>> specialcolumndata)
        {

            Dictionary<string, List<string>> retval = new Dictionary<string, List<string>>();
            List<string> data = new List<string>();
            string column;

            foreach (string s in tableFields)
            {
                column = s;
                // Every requested column and the key column must exist in the table or in
                // specialcolumndata; otherwise an ArgumentException is thrown.
                if (!dt.Columns.Contains(column)) if (!specialcolumndata.ContainsKey(column)) throw new ArgumentException(string.Format("GetData: Column {0} is invalid.", column));
            }
            if (!dt.Columns.Contains(keycolumn)) if (!specialcolumndata.ContainsKey(keycolumn)) throw new ArgumentException(string.Format("GetData: Column {0} is invalid.", keycolumn));

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string datapk = string.Empty;
                    // The key text depends on the column type. For example, an Int32 key 42 gives
                    // "42", which is also the lookup key in specialcolumndata. Two rows with the
                    // same key text make Dictionary.Add throw.
                    switch (dt.Columns[keycolumn].DataType.ToString())
                    {
                        case "System.String":
                            datapk = DataUtility.ReadString(dr[keycolumn]);
                            break;
                        case "System.Int32":
                            int intval = DataUtility.ReadInt32(dr[keycolumn]);
                            datapk = intval.ToString();
                            break;
                        case "System.DateTime":
                            DateTime dateval = DataUtility.ReadDateTime(dr[keycolumn]);
                            // Dates are formatted as month/day/year hour:minute, with only the
                            // minutes padded to two digits and no seconds. DateTime.MinValue gives
                            // an empty string.
                            datapk = (dateval == DateTime.MinValue) ? string.Empty : string.Format("{0}/{1}/{2} {3}:{4}", dateval.Month.ToString(), dateval.Day.ToString(), dateval.Year.ToString(), dateval.Hour.ToString(), dateval.Minute.ToString("00"));
                            break;
                        case "System.Boolean":
                            datapk = DataUtility.Readbool(dr[keycolumn]).ToString();
                            break;
                        case "System.Guid":
                            datapk = DataUtility.ReadGuid(dr[keycolumn]).ToString();
                            break;
                        case "System.Double":
                            datapk = DataUtility.ReadDouble(dr[keycolumn]).ToString();
                            break;
                        case "System.Decimal":
                            datapk = DataUtility.ReadDecimal(dr[keycolumn]).ToString();
                            break;
                        case "System.Int16":
                            datapk = DataUtility.ReadInt16(dr[keycolumn]).ToString();
                            break;
                        case "System.Int64":
                            datapk = DataUtility.ReadInt64(dr[keycolumn]).ToString();
                            break;
                        default:
                            datapk = DataUtility.ReadString(dr[keycolumn]);
                            break;
                    }
                    data = new List<string>();
                    foreach (string s in tableFields)
                    {
                        column = s;
                        if (specialcolumndata.ContainsKey(column))
                        {
                            // A special column with no entry for this row's key yields an empty
                            // cell.
                            if (specialcolumndata[column].ContainsKey(datapk))
                                data.Add(specialcolumndata[column][datapk]);
                            else
                                data.Add(string.Empty);
                        }
                        else
                        {
                            switch (dt.Columns[column].DataType.ToString())
                            {
                                case "System.String":
                                    data.Add(DataUtility.ReadString(dr[column]));
                                    break;
                                case "System.Int32":
                                    // A null Int32 cell becomes an empty string, because
                                    // Int32.MinValue is the read default.
                                    int intval = DataUtility.ReadInt32(dr[column], Int32.MinValue);
                                    data.Add((intval == Int32.MinValue) ? String.Empty : intval.ToString());
                                    break;
                                case "System.DateTime":
                                    DateTime dateval = DataUtility.ReadDateTime(dr[column], DateTime.MinValue);
                                    data.Add((dateval == DateTime.MinValue) ? string.Empty : string.Format("{0}/{1}/{2} {3}:{4}", dateval.Month.ToString(), dateval.Day.ToString(), dateval.Year.ToString(), dateval.Hour.ToString(), dateval.Minute.ToString("00")));
                                    break;
                                case "System.Boolean":
                                    data.Add(DataUtility.Readbool(dr[column]).ToString());
                                    break;
                                case "System.Guid":
                                    data.Add(DataUtility.ReadGuid(dr[column]).ToString());
                                    break;
                                case "System.Double":
                                    data.Add(DataUtility.ReadDouble(dr[column]).ToString());
                                    break;
                                case "System.Decimal":
                                    data.Add(DataUtility.ReadDecimal(dr[column]).ToString());
                                    break;
                                case "System.Int16":
                                    data.Add(DataUtility.ReadInt16(dr[column]).ToString());
                                    break;
                                case "System.Int64":
                                    data.Add(DataUtility.ReadInt64(dr[column]).ToString());
                                    break;
                                default:
                                    data.Add(DataUtility.ReadString(dr[column]));
                                    break;
                            }
                        }
                    }
                    retval.Add(datapk, data);
                }
            }
            return retval;
        }

        public Dictionary<ListIndexer, List<string>> GetDataInt(string[] tableFields)
        {
            // A derived class that implements IGetDataIntPre supplies its own table through
            // GetDataIntPre; otherwise the base table is used.
            if (this is IGetDataIntPre)
                return GetDataInt(this.IdentityColumn, this.OrganizationIdentityColumn, ((IGetDataIntPre)this).GetDataIntPre(tableFields), tableFields, new Dictionary<string, Dictionary<int, string>>());
            else
                return GetDataInt(this.IdentityColumn, this.OrganizationIdentityColumn, this._table, tableFields, new Dictionary<string, Dictionary<int, string>>());
        }

        /// <summary>
        /// Like GetData, but each row is keyed by a ListIndexer built from the integer identity and
        /// organization ids, and specialcolumndata is looked up by the integer identity.
        /// </summary>
        protected Dictionary<ListIndexer, List<string>> GetDataInt(string keycolumn, string orgnizationkeycolumn, DataTable dt, string[] tableFields, Dictionary<string, Dictionary<int, string>> specialcolumndata)
        {

            Dictionary<ListIndexer, List<string>> retval = new Dictionary<ListIndexer, List<string>>();
            List<string> data = new List<string>();
            string column;

            foreach (string s in tableFields)
            {
                column = s;
                if (!dt.Columns.Contains(column)) if (!specialcolumndata.ContainsKey(column)) throw new ArgumentException(string.Format("GetDataInt: Column {0} is invalid.", column));
            }
            if (!dt.Columns.Contains(keycolumn)) if (!specialcolumndata.ContainsKey(keycolumn)) throw new ArgumentException(string.Format("GetDataInt: Column {0} is invalid.", keycolumn));
            // The organization column is optional. When it is empty, GetIntVal returns
            // Int32.MinValue for it.
            if (!string.IsNullOrEmpty(orgnizationkeycolumn)) if (!dt.Columns.Contains(orgnizationkeycolumn)) if (!specialcolumndata.ContainsKey(orgnizationkeycolumn)) throw new ArgumentException(string.Format("GetDataInt: Column {0} is invalid.", orgnizationkeycolumn));

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    int datapk = GetIntVal(dt, dr, keycolumn);
                    int orgpk = GetIntVal(dt, dr, orgnizationkeycolumn);
                    data = new List<string>();
                    foreach (string c in tableFields)
                    {
                        column = c;
                        if (specialcolumndata.ContainsKey(column))
                        {
                            if (specialcolumndata[column].ContainsKey(datapk))
                                data.Add(specialcolumndata[column][datapk]);
                            else
                                data.Add(string.Empty);
                        }
                        else
                        {
                            switch (dt.Columns[column].DataType.ToString())
                            {
                                case "System.String":
                                    data.Add(DataUtility.ReadString(dr[column]));
                                    break;
                                case "System.Int32":
                                    int intval = DataUtility.ReadInt32(dr[column], Int32.MinValue);
                                    // Integer permission columns become "True" only for the value
                                    // 1; anything else, including null, becomes "False".
                                    if ((dt.Columns[column].ColumnName == "AllowCreate" || dt.Columns[column].ColumnName == "AllowRead" || dt.Columns[column].ColumnName == "AllowUpdate" || dt.Columns[column].ColumnName == "AllowDelete" || dt.Columns[column].ColumnName == "AllowPrint"))
                                    {
                                        data.Add((intval == 1) ? "True" : "False");
                                    }
                                    else
                                    {
                                        data.Add((intval == Int32.MinValue) ? String.Empty : intval.ToString());
                                    }
                                    break;
                                case "System.DateTime":
                                    DateTime dateval = DataUtility.ReadDateTime(dr[column], DateTime.MinValue);
                                    data.Add((dateval == DateTime.MinValue) ? string.Empty : string.Format("{0}/{1}/{2} {3}:{4}", dateval.Month.ToString(), dateval.Day.ToString(), dateval.Year.ToString(), dateval.Hour.ToString(), dateval.Minute.ToString("00")));
                                    break;
                                case "System.Boolean":
                                    data.Add(DataUtility.Readbool(dr[column]).ToString());
                                    break;
                                case "System.Guid":
                                    data.Add(DataUtility.ReadGuid(dr[column]).ToString());
                                    break;
                                case "System.Double":
                                    // For the wider numeric types, null reads as the type's
                                    // MinValue and is written as an empty string.
                                    double doubleval = DataUtility.ReadDouble(dr[column], Double.MinValue);
                                    data.Add((doubleval == Double.MinValue) ? "" : doubleval.ToString());
                                    break;
                                case "System.Decimal":
                                    decimal decval = DataUtility.ReadDecimal(dr[column], decimal.MinValue);
                                    data.Add((decval == decimal.MinValue) ? "" : decval.ToString());
                                    break;
                                case "System.Int16":
                                    short shortval = DataUtility.ReadInt16(dr[column], Int16.MinValue);
                                    data.Add((shortval == Int16.MinValue) ? "" : shortval.ToString());
                                    break;
                                case "System.Int64":
                                    long longval = DataUtility.ReadInt64(dr[column], Int64.MinValue);
                                    data.Add((longval == Int64.MinValue) ? "" : longval.ToString());
                                    break;
                                default:
                                    data.Add(DataUtility.ReadString(dr[column]));
                                    break;
                            }
                        }
                    }
                    // Two rows with the same identity and organization pair make Dictionary.Add
                    // throw.
                    retval.Add(new ListIndexer(datapk, orgpk), data);
                }
            }
            return retval;
        }

        /// <summary>
        /// Accepts only Int32 and Int16 key columns and throws for every other type. A null Int32
        /// key reads as Int32.MinValue.
        /// </summary>
        private int GetIntVal(DataTable dt, DataRow dr, string keycolumn)
        {
            int ret_val = Int32.MinValue;
            if (string.IsNullOrEmpty(keycolumn)) return ret_val;
            switch (dt.Columns[keycolumn].DataType.ToString())
            {
                case "System.String":
                    throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
                case "System.Int32":
                    ret_val = DataUtility.ReadInt32(dr[keycolumn], Int32.MinValue);
                    break;
                case "System.DateTime":
                    throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
                case "System.Boolean":
                    throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
                case "System.Guid":
                    throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
                case "System.Double":
                    throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
                case "System.Decimal":
                    throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
                case "System.Int16":
                    ret_val = DataUtility.ReadInt16(dr[keycolumn]);
                    break;
                case "System.Int64":
                    throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
                default:
                    throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
            }
            return ret_val;
        }

        public Dictionary<string, List<string>> SearchAllData(Dictionary<string, List<string>> source, IFilterData searchsettings)
        {
            // Each entry is flattened to a list of key followed by values, so the predicate can
            // inspect all cells while the key stays at position 0.
            List<List<string>> newsource = new List<List<string>>();

            foreach (string key in source.Keys)
            {
                List<string> templist = new List<string>();
                templist.Add(key);
                foreach (string s in source[key])
                    templist.Add(s);
                newsource.Add(templist);
            }

            // The predicate takes its filter from this field, so it must be set before FindAll
            // runs.
            _SearchAllDataFilter = searchsettings;

            List<List<string>> filtered = newsource.FindAll(SearchAllDataList);

            Dictionary<string, List<string>> ret_val = new Dictionary<string, List<string>>();
            foreach (List<string> data in filtered)
            {
                List<string> row = new List<string>();
                // Position 0 holds the key, so the copy starts at 1 to rebuild the original value
                // list.
                for (int i = 1; i < data.Count; i++)
                    row.Add(data[i]);
                ret_val.Add(data[0], row);
            }
            return ret_val;
        }

        private IFilterData _SearchAllDataFilter = null;

        /// <summary>
        /// A row matches as soon as any value cell, excluding the key, satisfies the operation.
        /// LIKE is a case-insensitive substring test, STARTWITH a case-insensitive prefix test, and
        /// EQ an exact case-sensitive test. For example, value "ab" against cell "XAbc" matches
        /// only LIKE.
        /// </summary>
        private bool SearchAllDataList(List<string> data)
        {
            bool retval = false;
            for (int i = 1; i < data.Count; i++)
            {
                if (_SearchAllDataFilter.Operation == "LIKE")
                {
                    // An empty search value matches rows that have any empty cell.
                    if (string.IsNullOrEmpty(_SearchAllDataFilter.Value))
                    {
                        if (string.IsNullOrEmpty(data[i]))
                            retval = true;
                    }
                    else if (!string.IsNullOrEmpty(data[i]))
                        if (data[i].IndexOf(_SearchAllDataFilter.Value, StringComparison.CurrentCultureIgnoreCase) >= 0)
                            retval = true;
                }
                if (_SearchAllDataFilter.Operation == "STARTWITH")
                {
                    if (string.IsNullOrEmpty(_SearchAllDataFilter.Value))
                    {
                        if (string.IsNullOrEmpty(data[i]))
                            retval = true;
                    }
                    else
                        if (!string.IsNullOrEmpty(data[i]))
                            if (data[i].IndexOf(_SearchAllDataFilter.Value, StringComparison.CurrentCultureIgnoreCase) == 0)
                                retval = true;
                }
                else if (_SearchAllDataFilter.Operation == "EQ")
                {
                    if (string.IsNullOrEmpty(_SearchAllDataFilter.Value))
                    {
                        if (string.IsNullOrEmpty(data[i]))
                            retval = true;
                    }
                    else
                        if (!string.IsNullOrEmpty(data[i]))
                            if (_SearchAllDataFilter.Value.Equals(data[i]))
                                retval = true;
                }
                else if (_SearchAllDataFilter.Operation == "GT" || _SearchAllDataFilter.Operation == "GTE" || _SearchAllDataFilter.Operation == "IN" || _SearchAllDataFilter.Operation == "EXCLUDE" || _SearchAllDataFilter.Operation == "INCLUSIVE" || _SearchAllDataFilter.Operation == "LT" || _SearchAllDataFilter.Operation == "LTE" || _SearchAllDataFilter.Operation == "NEQ")
                {
                    // Not handled by in-memory search
                }
                if (retval == true)
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Pass in Dictionary from Fill to return a stream with CSV formatted fields.
        /// </summary>
        /// <param name="qualificationcolumn"> Qualifications column if needed to be replaced</param>
        /// <param name="data">Optional Quals</param>
        /// <returns></returns>
        public Stream CSV(string qualificationcolumn = null, Dictionary<int, string> data = null)
        {
            Stream s = null;

            if (DataTable.Rows.Count > 0)
            {

                if (!string.IsNullOrEmpty(this.IdentityColumn))
                {

                    if (string.IsNullOrEmpty(qualificationcolumn))
                        qualificationcolumn = null;

                    // Qualification replacement is used only when a column name is given and data
                    // has entries; otherwise that column is written from the table like any other.
                    if (data == null || data.Count <= 0)
                    {
                        qualificationcolumn = null;
                    }

                    int IdentityIndex = this.DataTable.Columns[this.IdentityColumn].Ordinal;
                    s = new MemoryStream();
                    StreamWriter csvstreamwriter = new StreamWriter(s);
                    StringBuilder linebuilder = new StringBuilder();

                    Dictionary<string, string> selecteddatatypes = new Dictionary<string, string>();

                    // Build Header row
                    foreach (string header in SelectedColumns)
                    {
                        // Only selected columns that exist in the table become CSV columns, and
                        // their types are captured for the row loop.
                        if (DataTable.Columns.Contains(header))
                        {
                            selecteddatatypes.Add(header, DataTable.Columns[header].DataType.ToString());
                            linebuilder.Append(SafeString(header));
                            linebuilder.Append(",");
                        }
                    }
                    // The trailing comma is removed from the header line and from each data line.
                    csvstreamwriter.WriteLine(linebuilder.ToString().Substring(0, linebuilder.Length - 1));

                    foreach (DataRow dr in DataTable.Rows)
                    {
                        linebuilder = new StringBuilder();
                        // The row's identity is read as an integer to look up its qualification
                        // text. A null identity reads as Int32.MinValue.
                        int selectidx = DataUtility.ReadInt32(dr[IdentityIndex], Int32.MinValue);
                        foreach (string selecteddt in selecteddatatypes.Keys)
                        {
                            if (qualificationcolumn != null && selecteddt == qualificationcolumn)
                            {
                                // A row with no entry in data gets an empty cell, because only the
                                // comma is appended.
                                if (data.ContainsKey(selectidx))
                                {
                                    linebuilder.Append(SafeString(data[selectidx]));
                                }
                            }
                            else
                            {
                                switch (selecteddatatypes[selecteddt])
                                {
                                    case "System.String":
                                        linebuilder.Append(SafeString(DataUtility.ReadString(dr[selecteddt])));
                                        break;
                                    case "System.Int32":
                                        linebuilder.Append(DataUtility.ReadInt32(dr[selecteddt]));
                                        break;
                                    case "System.DateTime":
                                        DateTime dateval = DataUtility.ReadDateTime(dr[selecteddt]);
                                        // DateTime.MinValue is written as an empty quoted field.
                                        if (dateval == DateTime.MinValue)
                                            linebuilder.Append("\"\"");
                                        else
                                        {
                                            // A value with any time part is written as
                                            // year-month-dayThh:mm:ss.fffZ. A value at exactly
                                            // midnight is written as year-month-day only.
                                            if (dateval.Hour > 0 || dateval.Minute > 0 || dateval.Second > 0 || dateval.Millisecond > 0)
                                            {
                                                linebuilder.Append(SafeString(string.Format("{0}-{1}-{2}T{3}:{4}:{5}.{6}Z", dateval.Year.ToString(), dateval.Month.ToString("00"), dateval.Day.ToString("00"), dateval.Hour.ToString("00"), dateval.Minute.ToString("00"), dateval.Second.ToString("00"), dateval.Millisecond.ToString("000"))));
                                            }
                                            else
                                            {
                                                linebuilder.Append(SafeString(string.Format("{0}-{1}-{2}", dateval.Year.ToString(), dateval.Month.ToString("00"), dateval.Day.ToString("00"))));
                                            }
                                        }
                                        break;
                                    case "System.Boolean":
                                        linebuilder.Append(DataUtility.Readbool(dr[selecteddt]));
                                        break;
                                    // Numeric and Boolean cells are written unquoted.
                                    case "System.Byte":
                                        linebuilder.Append(DataUtility.ReadByte(dr[selecteddt]));
                                        break;
                                    case "System.Decimal":
                                        linebuilder.Append(DataUtility.ReadDecimal(dr[selecteddt]));
                                        break;
                                    case "System.Double":
                                        linebuilder.Append(DataUtility.ReadDouble(dr[selecteddt]));
                                        break;
                                    case "System.Guid":
                                        linebuilder.Append(SafeString(DataUtility.ReadGuid(dr[selecteddt]).ToString()));
                                        break;
                                    case "System.Int16":
                                        linebuilder.Append(DataUtility.ReadInt16(dr[selecteddt]));
                                        break;
                                    case "System.Int64":
                                        linebuilder.Append(DataUtility.ReadInt64(dr[selecteddt]));
                                        break;
                                    default:
                                        linebuilder.Append(selecteddatatypes[selecteddt]);
                                        break;
                                }
                            }
                            linebuilder.Append(",");
                        }
                        csvstreamwriter.WriteLine(linebuilder.ToString().Substring(0, linebuilder.Length - 1));
                    }

                    csvstreamwriter.Flush();
                    if (s.CanSeek)
                        s.Seek(0, SeekOrigin.Begin);
                }
            }

            return s;
        }

        /// <summary>
        /// Add quotes around input string and replace any quotes already within the string with
        /// two quotes (legal escape sequence) 
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        private string SafeString(string inputString)
        {
            if (string.IsNullOrEmpty(inputString))
            {
                return "\"\"";
            }
            return new StringBuilder(inputString.Length + 10).Append("\"")
                    .Append(inputString.Replace("\"", "\"\"")).Append("\"").ToString();
        }
    }
}
