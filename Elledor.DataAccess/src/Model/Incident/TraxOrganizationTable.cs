/*
 * Maps the TraxOrganization table to an in-memory DataTable. Static Column objects, a column
 * dictionary and fixed SQL texts are handed to the base Table in the constructor. Fill methods
 * clear or reset the select parameters, build SelectWhereText from each Parameter's Clause, and
 * call the base Fill. Select methods search only rows already loaded, using DataTable.Select. The
 * create paths look an organization up by its IdentityCode, StateTerritoryCode and TypeCode. If
 * none exists, they take its TraxID from a new Trax row before calling Update. SyncParent merges
 * an incoming DataSet into the loaded rows and creates any Trax parent rows the added
 * organizations need.
 */
using System; 
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using Elledor.DataAccess.Common; 
using Elledor.DataAccess.Interface;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// This class represents the table TraxOrganization.
    /// </summary>
    public class TraxOrganizationTable : Table
    {
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "TraxOrganization";
        /// <summary>
        /// There is no identity column, so TraxID is never generated by this table; the create
        /// paths below copy it from a newly created Trax row.
        /// </summary>
        private static readonly string _identityColumn = "";
        /// <summary>
        /// The key is the single TraxID column; SyncParent reads PrimaryKeyColumns[0] and casts it
        /// to int, so this array must keep TraxID first.
        /// </summary>
        private static readonly string[] _primaryKeyColumns = new string[] {
                                                                               TraxOrganization.C_TRAXID,
                                                                               };
        /// <summary>
        /// The numeric argument is 0 for every non-string column and a positive value for string
        /// columns (3, 1, 15, 50 and 1 here); ParentOrgTraxIDCol is the only column passing true as
        /// the fourth argument.
        /// </summary>
        internal static readonly Column TraxIDCol = new Column(TraxOrganization.C_TRAXID, "Int32", "@" + TraxOrganization.C_TRAXID, false, 0, false);
        internal static readonly Column StateTerritoryCodeCol = new Column(TraxOrganization.C_STATETERRITORYCODE, "String", "@" + TraxOrganization.C_STATETERRITORYCODE, false, 3, true);
        internal static readonly Column TypeCodeCol = new Column(TraxOrganization.C_TYPECODE, "String", "@" + TraxOrganization.C_TYPECODE, false, 1, true);
        internal static readonly Column IdentityCodeCol = new Column(TraxOrganization.C_IDENTITYCODE, "String", "@" + TraxOrganization.C_IDENTITYCODE, false, 15, true);
        internal static readonly Column NameCol = new Column(TraxOrganization.C_NAME, "String", "@" + TraxOrganization.C_NAME, false, 50, true);
        internal static readonly Column ParentOrgTraxIDCol = new Column(TraxOrganization.C_PARENTORGTRAXID, "Int32", "@" + TraxOrganization.C_PARENTORGTRAXID, true, 0, false);
        internal static readonly Column IsExternalCol = new Column(TraxOrganization.C_ISEXTERNAL, "Boolean", "@" + TraxOrganization.C_ISEXTERNAL, false, 0, true);
        internal static readonly Column IsObsoleteCol = new Column(TraxOrganization.C_ISOBSOLETE, "Boolean", "@" + TraxOrganization.C_ISOBSOLETE, false, 0, true);
        internal static readonly Column RowIDCol = new Column(TraxOrganization.C_ROWID, "Guid", "@" + TraxOrganization.C_ROWID, false, 0, false);
        internal static readonly Column RowCreatedCol = new Column(TraxOrganization.C_ROWCREATED, "DateTime", "@" + TraxOrganization.C_ROWCREATED, false, 0, true);
        internal static readonly Column RowVersionCol = new Column(TraxOrganization.C_ROWVERSION, "DateTime", "@" + TraxOrganization.C_ROWVERSION, false, 0, true);
        internal static readonly Column RowStatusCol = new Column(TraxOrganization.C_ROWSTATUS, "String", "@" + TraxOrganization.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// This enumeration represents columns of the table TraxOrganization.
        /// </summary>
        public enum ColumnEnum
        {
            /// <summary>
            /// The enum values follow the column order used in the SELECT list, the INSERT list and
            /// the DataColumns added by the constructor.
            /// </summary>
            TraxID = 0,
            StateTerritoryCode = 1,
            TypeCode = 2,
            IdentityCode = 3,
            Name = 4,
            ParentOrgTraxID = 5,
            IsExternal = 6,
            IsObsolete = 7,
            RowID = 8,
            RowCreated = 9,
            RowVersion = 10,
            RowStatus = 11,
        }

        /// <summary>
        /// One dictionary shared by every instance, keyed by the column name constants and filled
        /// by the static constructor.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        /// <summary>
        /// The SELECT text has no WHERE clause; the fill methods supply their filter through
        /// SelectWhereText instead of editing this text.
        /// </summary>
        private static readonly string _selectCommandText = "SELECT TraxID, StateTerritoryCode, TypeCode, IdentityCode, Name, ParentOrgTraxID, IsExternal, IsObsolete, RowID, RowCreated, RowVersion, RowStatus FROM TraxOrganization";
        private static readonly string _insertCommandText = "INSERT INTO TraxOrganization(TraxID, StateTerritoryCode, TypeCode, IdentityCode, Name, ParentOrgTraxID, IsExternal, IsObsolete, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TraxID, @StateTerritoryCode, @TypeCode, @IdentityCode, @Name, @ParentOrgTraxID, @IsExternal, @IsObsolete, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        /// <summary>
        /// Every non-key column is rewritten, including RowID and the row stamp columns; TraxID
        /// appears only in the WHERE, which is why AddUpdateParameters adds it last.
        /// </summary>
        private static readonly string _updateCommandText = "UPDATE TraxOrganization SET StateTerritoryCode = @StateTerritoryCode, TypeCode = @TypeCode, IdentityCode = @IdentityCode, Name = @Name, ParentOrgTraxID = @ParentOrgTraxID, IsExternal = @IsExternal, IsObsolete = @IsObsolete, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxID = @TraxID";
        private static readonly string _deleteCommandText = "DELETE FROM TraxOrganization WHERE TraxID = @TraxID";

        /// <summary>
        /// This static constructor registers the columns of the table.
        /// </summary>
        static TraxOrganizationTable()
        {
          // The static constructor runs before any member of the class is used, so GetColumn and
          // every instance's Columns see all twelve entries.
          ColumnsDict[TraxOrganization.C_TRAXID] = TraxIDCol;
          ColumnsDict[TraxOrganization.C_STATETERRITORYCODE] = StateTerritoryCodeCol;
          ColumnsDict[TraxOrganization.C_TYPECODE] = TypeCodeCol;
          ColumnsDict[TraxOrganization.C_IDENTITYCODE] = IdentityCodeCol;
          ColumnsDict[TraxOrganization.C_NAME] = NameCol;
          ColumnsDict[TraxOrganization.C_PARENTORGTRAXID] = ParentOrgTraxIDCol;
          ColumnsDict[TraxOrganization.C_ISEXTERNAL] = IsExternalCol;
          ColumnsDict[TraxOrganization.C_ISOBSOLETE] = IsObsoleteCol;
          ColumnsDict[TraxOrganization.C_ROWID] = RowIDCol;
          ColumnsDict[TraxOrganization.C_ROWCREATED] = RowCreatedCol;
          ColumnsDict[TraxOrganization.C_ROWVERSION] = RowVersionCol;
          ColumnsDict[TraxOrganization.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// This method returns a column object by the name.
        /// </summary>
        /// <param name="name"> the name of the column to get. </param>
        /// <returns> the column object or null. </returns>
        public static Column GetColumn(string name)
        {
            Column col;
            // An unknown name leaves col at null, which is returned; a null name makes
            // Dictionary.TryGetValue throw ArgumentNullException.
            ColumnsDict.TryGetValue(name, out col);
            return col;
        }

        /// <summary>
        /// This constructor registers the table.
        /// </summary>
        public TraxOrganizationTable() : base( _model , _tableName)
      {
       IdentityColumn = _identityColumn;
       PrimaryKeyColumns = _primaryKeyColumns;
       // Each instance receives the same static ColumnsDict rather than a dictionary of its own.
       Columns = ColumnsDict;
       SelectCommandText = _selectCommandText;
       InsertCommandText = _insertCommandText;
       UpdateCommandText = _updateCommandText;
       DeleteCommandText = _deleteCommandText;
          // The DataColumns are added in enum order, so column positions in the DataTable match
          // ColumnEnum values.
          _table.Columns.Add(new DataColumn(TraxOrganization.C_TRAXID, typeof(Int32)));
          _table.Columns.Add(new DataColumn(TraxOrganization.C_STATETERRITORYCODE, typeof(System.String)));
          _table.Columns.Add(new DataColumn(TraxOrganization.C_TYPECODE, typeof(System.String)));
          _table.Columns.Add(new DataColumn(TraxOrganization.C_IDENTITYCODE, typeof(System.String)));
          _table.Columns.Add(new DataColumn(TraxOrganization.C_NAME, typeof(System.String)));
          _table.Columns.Add(new DataColumn(TraxOrganization.C_PARENTORGTRAXID, typeof(Int32)));
          _table.Columns.Add(new DataColumn(TraxOrganization.C_ISEXTERNAL, typeof(System.Boolean)));
          _table.Columns.Add(new DataColumn(TraxOrganization.C_ISOBSOLETE, typeof(System.Boolean)));
          _table.Columns.Add(new DataColumn(TraxOrganization.C_ROWID, typeof(Guid)));
          // RowCreated and RowVersion use DataSetDateTime.Utc, so the DataTable stores and
          // serializes these values as UTC.
          _table.Columns.Add(new DataColumn(TraxOrganization.C_ROWCREATED, typeof(System.DateTime)){DateTimeMode = DataSetDateTime.Utc});
          _table.Columns.Add(new DataColumn(TraxOrganization.C_ROWVERSION, typeof(System.DateTime)){DateTimeMode = DataSetDateTime.Utc});
          _table.Columns.Add(new DataColumn(TraxOrganization.C_ROWSTATUS, typeof(String)));
      }

        /// <summary>
        /// This method creates a new row of the table without adding it.
        /// </summary>
        public TraxOrganization NewRow()
       {
          // The DataRow is detached, so it is not in the table and Update will not see it until
          // Add is called, as AddNewRow does.
          DataRow row = _table.NewRow();
          return new TraxOrganization(this, row);
       }

        /// <summary>
        /// This method creates a new row and adds it to the table.
        /// </summary>
        public TraxOrganization AddNewRow()
       {
          TraxOrganization row = NewRow();
          Add(row);
          return row;
       }

        /// <summary>
        /// This indexer returns a row of the table by the index.
        /// </summary>
        public TraxOrganization this[int idx]
       {
          get
          {
             // Each access wraps the DataRow in a new TraxOrganization, so two reads of the same
             // index give different wrapper objects over one row.
             DataRow row = DataTable.Rows[idx];
             TraxOrganization org = new TraxOrganization(this, row);
             return org;
          }
       }

        /// <summary>
        /// This method selects a loaded row by the primary key.
        /// </summary>
        public TraxOrganization SelectByPk(int TraxID)
       {
          TraxOrganization org = null;
          // Only the rows already loaded are searched, with no database call; zero matches or more
          // than one both return null.
          DataRow[] rows = DataTable.Select(string.Format("TraxID = '{0}'", TraxID));
          if (rows != null && rows.Length == 1) org = new TraxOrganization(this, rows[0]);
          return org;
       }

        /// <summary>
        /// This method adds parameter to an insert database command of the table.
        /// </summary>
        /// <param name="command"> the insert database command. </param>
        protected override void AddInsertParameters(DbCommand command , DbConnection conn )
       {
          // The parameters are added in the same order as the VALUES list of the insert text.
          AddParameter(command , TraxIDCol);
          AddParameter(command , StateTerritoryCodeCol);
          AddParameter(command , TypeCodeCol);
          AddParameter(command , IdentityCodeCol);
          AddParameter(command , NameCol);
          AddParameter(command , ParentOrgTraxIDCol);
          AddParameter(command , IsExternalCol);
          AddParameter(command , IsObsoleteCol);
          AddParameter(command , RowIDCol);
          AddParameter(command , RowCreatedCol);
          AddParameter(command , RowVersionCol);


          AddParameter(command , RowStatusCol);
        
       }

        /// <summary>
        /// This method adds parameter to an update database command of the table.
        /// </summary>
        /// <param name="command"> the update database command. </param>
        protected override void AddUpdateParameters(DbCommand command , DbConnection conn )
       {
          // TraxID is added last to match its place in the WHERE clause after all the SET columns.
          AddParameter(command , StateTerritoryCodeCol);
          AddParameter(command , TypeCodeCol);
          AddParameter(command , IdentityCodeCol);
          AddParameter(command , NameCol);
          AddParameter(command , ParentOrgTraxIDCol);
          AddParameter(command , IsExternalCol);
          AddParameter(command , IsObsoleteCol);
          AddParameter(command , RowIDCol);
          AddParameter(command , RowCreatedCol);
          AddParameter(command , RowVersionCol);


          AddParameter(command , RowStatusCol);
          AddParameter(command , TraxIDCol);
        
       }

        /// <summary>
        /// This method adds parameter to an delete database command of the table.
        /// </summary>
        /// <param name="command"> the delete database command. </param>
        protected override void AddDeleteParameters(DbCommand command , DbConnection conn )
       {
          // The delete command needs only the key parameter used in its WHERE clause.
          AddParameter(command , TraxIDCol);
        
       }

        /// <summary>
        /// This property returns all rows of the table.
        /// </summary>
        public IList<TraxOrganization> Rows
       {
          get
          {
             // The wrapper is a view over the live DataTable, so rows added after this call still
             // appear; writing through its indexer is not supported.
             return new TypedReadOnlyTableWrapper(this);
          }
       }

        /// <summary>
        /// This method fills the table by the primary key.
        /// </summary>
        public void FillByPk(int TraxID)
       {
          // The key value is bound through a Parameter, and its Clause text becomes the WHERE that
          // Fill applies to the select text.
          Parameter TraxIDParam = new Parameter(TraxIDCol, TraxID);
          AddSelectParameter(TraxIDParam);

          SelectWhereText = " WHERE " + TraxIDParam.Clause;
          Fill();
       }

        /// <summary>
        /// This property returns the foreign relations of the table.
        /// </summary>
        public override Relation[] ForeignRelations
       {
          get
          {
             // This is a self-relation: ParentOrgTraxID of one organization points at TraxID of
             // another. A new TraxOrganizationTable is built on every read.
             return new Relation[] { new Relation("FR_TraxOrganization.ParentOrgTraxID.TraxOrganization", new TraxOrganizationTable(), "TraxOrganization", TraxOrganization.C_TRAXID, TableName, TraxOrganization.C_PARENTORGTRAXID, "ToOne", "Foreign") };
          }
       }

        /// <summary>
        /// This property returns the parent relation of the table.
        /// </summary>
        public override Relation ParentRelation
       {
          get
          {
             // TraxID is both this table's key and a child of Trax.TraxID, so every organization
             // shares its key with a Trax row. A new TraxTable is created on each read, so
             // SyncParent's separate reads of this property return separate table objects.
             Relation relation = new Relation("PR_TraxOrganization.TraxID.Trax", new TraxTable(), "Trax", Trax.C_TRAXID, TableName, TraxOrganization.C_TRAXID, "ToOne", "Parent");
             return relation;
          }
       }

        /// <summary>
        /// This property returns the child relations of the table.
        /// </summary>
        public override Relation[] ChildRelations
       {
          get
          {
             // An empty array means no child tables are related to this one through this property.
             return new Relation[0];
          }
       }

        /// <summary>
        /// This method fills the table by the logical key.
        /// </summary>
        public void FillByLk(string StateTerritoryCode, string TypeCode, string IdentityCode)
       {
          // Earlier select parameters are dropped so that only the three logical key values below
          // are bound. Rows already loaded are not cleared.
          ClearSelectParameters();
          Parameter StateTerritoryCodeParam = new Parameter(StateTerritoryCodeCol, StateTerritoryCode);
          AddSelectParameter(StateTerritoryCodeParam);
          Parameter TypeCodeParam = new Parameter(TypeCodeCol, TypeCode);
          AddSelectParameter(TypeCodeParam);
          Parameter IdentityCodeParam = new Parameter(IdentityCodeCol, IdentityCode);
          AddSelectParameter(IdentityCodeParam);

          SelectWhereText = " WHERE " + StateTerritoryCodeParam.Clause + " AND " + TypeCodeParam.Clause + " AND " + IdentityCodeParam.Clause;
          Fill();
       }

        /// <summary>
        /// This method fills the table by the logical key of a row.
        /// </summary>
        public override void FillByLk(DataRow inRow)
       {
          // If any part of the logical key is DBNull, the method returns without filling, leaving
          // the table unchanged.
          if (inRow[TraxOrganization.C_STATETERRITORYCODE] == Convert.DBNull || inRow[TraxOrganization.C_TYPECODE] == Convert.DBNull || inRow[TraxOrganization.C_IDENTITYCODE] == Convert.DBNull) return;
          FillByLk((string)inRow[TraxOrganization.C_STATETERRITORYCODE], (string)inRow[TraxOrganization.C_TYPECODE], (string)inRow[TraxOrganization.C_IDENTITYCODE]);
       }

        /// <summary>
        /// This method selects a loaded row by the logical key of a row.
        /// </summary>
        public override DataRow SelectByLk(DataRow inRow)
       {
          DataRow row = null;
          // Each key value is turned into a filter literal by DataUtility.SqlString. A match is
          // returned only when exactly one loaded row has all three values; the string casts need
          // non-null key values in inRow.
          DataRow[] rows = DataTable.Select(string.Format("StateTerritoryCode = {0} AND TypeCode = {1} AND IdentityCode = {2}",
                                                          DataUtility.SqlString((string)inRow[TraxOrganization.C_STATETERRITORYCODE], false),
                                                          DataUtility.SqlString((string)inRow[TraxOrganization.C_TYPECODE], false),
                                                          DataUtility.SqlString((string)inRow[TraxOrganization.C_IDENTITYCODE], false)));
          if (rows != null && rows.Length == 1) row = rows[0];
          return row;
       }

        /// <summary>
        /// This method fills the table by query.
        /// </summary>
		public TraxOrganization FillByUniqueID(string identityCode, string stateTerritoryCode, string typeCode)
        {
            // This overload passes true, so the table is cleared before the lookup.
            return FillByUniqueID(identityCode, stateTerritoryCode, typeCode, true);
        }

        /// <summary>
        /// This method fills the table by query.
        /// </summary>
		public TraxOrganization FillByUniqueID(string identityCode, string stateTerritoryCode, string typeCode, bool cleareTable)
        {
            // The flag is passed to Clear. GetOrCreateOrganization passes false so that rows
            // already cached remain loaded alongside the new one.
            Clear(cleareTable);

            // The variable names do not follow their columns. The first parameter filters
            // IdentityCode, the second StateTerritoryCode and the third TypeCode, and the WHERE
            // joins all three with AND.
            Parameter stateTerritoryCodeParam = new Parameter(IdentityCodeCol, identityCode);
            Parameter typeCodeParam = new Parameter(StateTerritoryCodeCol, stateTerritoryCode);
            Parameter identityCodeParam = new Parameter(TypeCodeCol, typeCode);
            AddSelectParameter(stateTerritoryCodeParam);
            AddSelectParameter(typeCodeParam);
            AddSelectParameter(identityCodeParam);

            string stidentityCodeClause = stateTerritoryCodeParam.Clause;
            string stateTerritoryCodeClause = typeCodeParam.Clause;
            string typeClause = identityCodeParam.Clause;
            
            // The extra 17 characters of capacity cover " WHERE " (7) plus two " AND " separators
            // (5 each): 7 + 5 + 5 = 17.
            SelectWhereText = new StringBuilder(" WHERE " , stidentityCodeClause.Length + stateTerritoryCodeClause.Length + typeClause.Length + 17)
                                            .Append(stidentityCodeClause).Append(" AND ")
                                            .Append(stateTerritoryCodeClause).Append(" AND ")
                                            .Append(typeClause)
                                            .ToString();

            // The row count is taken before Fill so that the first newly loaded row can be found
            // by position. For example, with 5 rows kept and one row loaded, the count becomes 6
            // and this[5] is returned.
            int preCount = DataTable.Rows.Count;
            
            Fill();

            // If Fill adds no rows, null is returned even if a matching row was already loaded
            // before the call.
            return DataTable.Rows.Count > preCount ? this[preCount] : null;
        }

        public TraxOrganization SelectByUniqueID(string identityCode, string territoryCode, string typeCode)
        {
            // Null arguments are searched as empty strings, so they match rows holding an empty
            // value, not rows holding DBNull.
            string ident = identityCode ?? string.Empty;
            string territory = territoryCode ?? string.Empty;
            string type = typeCode ?? string.Empty;
            string identityColumn = IdentityCodeCol.Name;
            string territoryColumn = StateTerritoryCodeCol.Name;
            string typeColumn = TypeCodeCol.Name;
            // The capacity is only a starting estimate of the values, column names and " = " and "
            // and " text; the builder grows if quoting makes the filter longer.
            StringBuilder sortCols = new StringBuilder(ident.Length + identityColumn.Length + territory.Length + territoryColumn.Length + type.Length + typeColumn.Length + 32);
            sortCols.Append(identityColumn).Append(" = ");
            DataUtility.AppendSqlString(sortCols, ident);
            sortCols.Append(" and ").Append(territoryColumn).Append(" = ");
            DataUtility.AppendSqlString(sortCols, territory);
            sortCols.Append(" and ").Append(typeColumn).Append(" = ");
            DataUtility.AppendSqlString(sortCols, type);
            // This searches the loaded rows only. When several rows match, the first one in the
            // result is returned.
            DataRow[] rows = DataTable.Select(sortCols.ToString());
            return rows.Length > 0 ? new TraxOrganization(this, rows[0]) : null;
        }

        public void FillByOrgType(string typeCode, int orgTraxID)
        {
            // Clear runs first, so the table holds only the rows of this query afterwards.
            Clear();

            Parameter typeCodeParam = new Parameter(TypeCodeCol, typeCode);
            Parameter parentOrgTraxIDParam = new Parameter(ParentOrgTraxIDCol, orgTraxID);
            AddSelectParameter(typeCodeParam);
            AddSelectParameter(parentOrgTraxIDParam);
       
            // The filter selects rows whose TypeCode and ParentOrgTraxID both match, and the
            // order-by clause is appended to SelectWhereText to sort the result by Name.
            StringBuilder strSelect = new StringBuilder(" where ");
            strSelect.Append(typeCodeParam.Clause);
            strSelect.Append(" AND ");
            strSelect.Append(parentOrgTraxIDParam.Clause);
            strSelect.Append(" order by ");
            strSelect.Append(NameCol.Name);

            SelectWhereText = strSelect.ToString();
            Fill();
        }

        public void FillForMedical(string typeCode, int orgTraxID, bool bMedical)
        {
            Clear();

            // The query filters on ParentOrgTraxID and IsObsolete = false only, ordered by Name.
            Parameter parentOrgTraxIDParam = new Parameter(ParentOrgTraxIDCol, orgTraxID);
            Parameter isObsoleteParam = new Parameter(IsObsoleteCol, false);
            AddSelectParameter(parentOrgTraxIDParam);
            AddSelectParameter(isObsoleteParam);

            StringBuilder strSelect = new StringBuilder(" where ");
            strSelect.Append(parentOrgTraxIDParam.Clause);
            strSelect.Append(" and ");
            strSelect.Append(isObsoleteParam.Clause);
            strSelect.Append(" order by ");
            strSelect.Append(NameCol.Name);

            SelectWhereText = strSelect.ToString();
            Fill();
        }

        public TraxOrganization GetByUniqueID(string identityCode, string stateTerritorycode, string typeCode)
        {
            // This uses the clearing overload, so after it the table holds only the matching rows
            // and this[0] is the first of them.
            FillByUniqueID(identityCode, stateTerritorycode, typeCode);

            return DataTable.Rows.Count > 0 ? this[0] : null; 
        }

        public TraxOrganization AddTraxOrganizationRow(string stateTerritoryCode, string typeCode, string identityCode, string name, bool isMachineRead)
        {
            // The lookup clears the table, so Rows.Count reflects only matches for this identity,
            // state and type triple.
            FillByUniqueID(identityCode , stateTerritoryCode , typeCode);

            TraxOrganization org;
            if (DataTable.Rows.Count > 0)
            {
                // An existing organization is returned unchanged, including its Name, and no
                // Update is issued.
                org = this[0];
            }
            else
            {
                // The TraxTable shares this table's Transaction, so the new Trax row is written
                // within the same transaction as the organization.
                TraxTable traxTable = new TraxTable();
                traxTable.Transaction = Transaction;
                org = AddNewRow();
                // The Trax row gets the concatenated state, type and identity codes as its text;
                // for example "WA", "A" and "123" give "WAA123". Its TraxID becomes the
                // organization's key.
                org.TraxID = traxTable.GetNewTrax(TraxType.Organization, string.Concat(stateTerritoryCode, typeCode, identityCode), isMachineRead).TraxID;
                org.StateTerritoryCode = stateTerritoryCode;
                org.TypeCode = typeCode;
                org.IdentityCode = identityCode;
                org.Name = name;

                // Update writes the added row; this happens only on the create path.
                Update();
            }

            return org;
        }

        /// <summary>
        /// Unlike AddTraxOrganizationRow, Name and ParentOrgTraxID are written to existing rows
        /// too, and Update runs on every call.
        /// </summary>
        public TraxOrganization AddUpdateTraxOrganizationRow(string stateTerritoryCode, string typeCode, string identityCode, string name, int ParentOrgTraxID, bool isMachineRead)
        {
            FillByUniqueID(identityCode, stateTerritoryCode, typeCode);

            TraxOrganization org;
            if (DataTable.Rows.Count > 0)
            {
                org = this[0];
            }
            else
            {
                TraxTable traxTable = new TraxTable();
                traxTable.Transaction = Transaction;
                org = AddNewRow();
                // A new organization takes its key from a new Trax row created under the same
                // Transaction as this table.
                org.TraxID = traxTable.GetNewTrax(TraxType.Organization, stateTerritoryCode + typeCode + identityCode, isMachineRead).TraxID;
                org.StateTerritoryCode = stateTerritoryCode;
                org.TypeCode = typeCode;
                org.IdentityCode = identityCode;
            }
            // These two assignments run for both found and new rows, so an existing organization's
            // Name and parent are overwritten with the arguments.
            org.Name = name;
            org.ParentOrgTraxID = ParentOrgTraxID;
            Update();

            return org;
        }

        public TraxOrganization AddUpdateTraxOrganizationRow(string stateTerritoryCode, string typeCode, string identityCode, string name, int ParentOrgTraxID, bool isMachineRead, out Trax trax)
        {
            // trax stays null when the organization already existed; callers can test it to tell
            // whether a Trax row was created.
            trax = null;
            FillByUniqueID(identityCode, stateTerritoryCode, typeCode);

            TraxOrganization org;
            if (DataTable.Rows.Count > 0)
            {
                org = this[0];
            }
            else
            {
                TraxTable traxTable = new TraxTable();
                traxTable.Transaction = Transaction;
                org = AddNewRow();
                // The created Trax object is handed back through the out parameter, and its TraxID
                // becomes the organization's key.
                trax = traxTable.GetNewTrax(TraxType.Organization, stateTerritoryCode + typeCode + identityCode, isMachineRead);
                org.TraxID = trax.TraxID;
                org.StateTerritoryCode = stateTerritoryCode;
                org.TypeCode = typeCode;
                org.IdentityCode = identityCode;
            }
            org.Name = name;
            org.ParentOrgTraxID = ParentOrgTraxID;
            Update();

            return org;
        }

        /// <summary>
        /// All four values must match; a row is returned only when the fill loads exactly one row,
        /// otherwise null.
        /// </summary>
        public TraxOrganization FillByParentOrganization(string stateTerritoryCode, string typeCode, string identityCode, int parentOrgTraxID)
        {
            Clear();
            Parameter stateTerritoryCodeParam = new Parameter(StateTerritoryCodeCol, stateTerritoryCode);
            Parameter typeCodeParam = new Parameter(TypeCodeCol, typeCode);
            Parameter identityCodeParam = new Parameter(IdentityCodeCol, identityCode);
            Parameter parentOrgTraxIDParam = new Parameter(ParentOrgTraxIDCol, parentOrgTraxID);
            AddSelectParameter(stateTerritoryCodeParam);
            AddSelectParameter(typeCodeParam);
            AddSelectParameter(identityCodeParam);
            AddSelectParameter(parentOrgTraxIDParam);

            SelectWhereText = " WHERE " + stateTerritoryCodeParam.Clause + " AND " + typeCodeParam.Clause + " AND " + identityCodeParam.Clause + " AND " + parentOrgTraxIDParam.Clause;
            Fill();
            if (DataTable.Rows.Count == 1)
            {
               // Rows[0] wraps the single loaded row in a new TraxOrganization through the
               // read-only wrapper.
               return Rows[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// This loads the direct children of one organization, replacing whatever was loaded
        /// before.
        /// </summary>
        public void FillByParentOrganization(int parentOrgTraxID)
        {
            Clear();

            Parameter parentOrgTraxIDParam = new Parameter(ParentOrgTraxIDCol, parentOrgTraxID);
            AddSelectParameter(parentOrgTraxIDParam);

            SelectWhereText = " WHERE " + parentOrgTraxIDParam.Clause;
            Fill();
        }

        /// <summary>
        /// The OR loads the organization itself plus its direct children, one level deep;
        /// SyncParent uses this as its comparison set.
        /// </summary>
        public void FillByOrg(int orgTraxID)
        {
            Clear();

            Parameter TraxIDParam = new Parameter(TraxIDCol, orgTraxID);
            Parameter ParentOrgTraxIDParam = new Parameter(ParentOrgTraxIDCol, orgTraxID);
            AddSelectParameter(TraxIDParam);
            AddSelectParameter(ParentOrgTraxIDParam);

            SelectWhereText = " WHERE " + TraxIDParam.Clause + " OR " + ParentOrgTraxIDParam.Clause;
            Fill();
        }

        /// <summary>
        /// The key list is turned into a filter text by DataUtility rather than bound parameters.
        /// When that text is empty, the table is still cleared and no Fill runs.
        /// </summary>
        public void FillByPk(int[] TraxID)
        {
            Clear();

            string orList = DataUtility.ArrayToSQLInString<int>(TraxOrganization.C_TRAXID, TraxID);
            if (!String.IsNullOrEmpty(orList))
            {
                SelectWhereText = " WHERE " + orList;
                Fill();
            }
        }

        public TraxOrganization FillByPk(int traxID, bool clearTable)
        {
            // This overload uses the same count-before-and-after pattern as FillByUniqueID, so
            // with clearTable false the newly loaded row is found at the old count.
            Clear(clearTable);

            Parameter TraxIDParam = new Parameter(TraxIDCol, traxID);
            AddSelectParameter(TraxIDParam);

            SelectWhereText = " where " + TraxIDParam.Clause;

            int preCount = DataTable.Rows.Count;
            Fill();

            return DataTable.Rows.Count > preCount ? this[preCount] : null;
        }

        public void FillByRowID(Guid RowID)
        {
            // Only the select parameters are reset, not the loaded rows, so the row loaded by
            // RowID is added to whatever the table already holds.
            ClearSelectParameters();
            Parameter RowIDParam = new Parameter(RowIDCol, RowID);
            AddSelectParameter(RowIDParam);

            SelectWhereText = " WHERE " + RowIDParam.Clause;
            Fill();
        }

        public TraxOrganization FillByUniqueName(string identityCode, string stateTerritoryName, string typeName)
        {
            // The type description is resolved to a code through ReferenceTable using the same
            // Transaction, and the Code of the first matching entry is used.
            ReferenceTable refTable = new ReferenceTable();
            refTable.Transaction = Transaction;

            refTable.FillByDescription((int)Enum_ReferenceCategory.Organization_Type, typeName);
            string typeCode = refTable[0].Code;

            ReferenceTable stateRefTable = new ReferenceTable();
            stateRefTable.Transaction = Transaction;

            // The state name is resolved the same way under the State category before the lookup
            // by unique ID.
            stateRefTable.FillByDescription((int)Enum_ReferenceCategory.State, stateTerritoryName);
            string stateTerritoryCode = stateRefTable[0].Code;

            // The resolved codes go through the clearing FillByUniqueID, so the table is left
            // holding only the result.
            return FillByUniqueID(identityCode, stateTerritoryCode, typeCode);
        }

        /// <summary>
        /// Merges the rows of the incoming table with the same TableName into this organization and
        /// its children. Matching is by logical key, not by TraxID. Each added organization gets a
        /// new Trax parent copied from its incoming parent. Key pairs are recorded through
        /// SetDataRowSyncPk, and unmatched external rows are marked obsolete before a final Update.
        /// </summary>
        public void SyncParent(DataSet inSet, IDictionary<string, IDictionary<int, int>> keyDict, int orgTraxID)
        {
            KeyDict = keyDict;
            long t1 = Logger.GetTimeMilliSeconds();
            DataTable inTable = inSet.Tables[TableName];
            // If the incoming DataSet lacks this table, the method returns before loading anything
            // or writing any changes.
            if (inTable == null) return;
       
            // Only the organization and its direct children are loaded, so only these rows can be
            // matched or marked obsolete below.
            FillByOrg(orgTraxID);

            // The relation links incoming rows to their incoming Trax parents, so GetParentRow can
            // find the parent to copy when a row is added.
            DataRelation inRelation = createRelationship(inSet, ParentRelation);
            TraxTable parentTable = ((TraxTable)ParentRelation.RelatedTable);
            parentTable.Transaction = this.Transaction;
            // The Trax rows are loaded into the same transaction so that Modified rows can find
            // their parent with SelectByPk.
            parentTable.FillByOrg(orgTraxID);
            if (IsReplicate) parentTable.SetReplicate();

            //add sync table for performance
            Dictionary<int, int> syncTable = new Dictionary<int, int>();

            foreach (DataRow inRow in inTable.Rows)
            {
                DataRow toRow = SelectByLk(inRow);
                if (toRow != null)
                {
                    // Copy leaves the row Unchanged when no values differ, which the RowState
                    // checks below depend on.
                    Copy(inRow, toRow);
                    //mark that existing row as synched
                    syncTable[(int)toRow[PrimaryKeyColumns[0]]] = 0;
                }
                else
                {
                    toRow = DataTable.NewRow();
                    // A new row enters the table in the Added state. It is not put in syncTable
                    // and so is never marked obsolete.
                    DataTable.Rows.Add(toRow);
                    Copy(inRow, toRow);
                }

                // Related data is synced only when the row is new or actually changed by Copy.
                if (toRow.RowState != DataRowState.Unchanged) SyncRelations(inSet, inRow, toRow);

                DataRow inParentRow = inRow.GetParentRow(inRelation);
                DataRow toParentRow = null;
                if (toRow.RowState == DataRowState.Modified)
                {
                    // For a modified row the existing Trax parent is looked up among the loaded
                    // Trax rows by the row's TraxID.
                    toParentRow = parentTable.SelectByPk((int)toRow[ParentRelation.ChildColumn]).DataRow;
                }	
                if (toRow.RowState == DataRowState.Added)
                {
                    // For a new organization, the incoming parent Trax row is copied into a new
                    // Trax row and written with Update before the child key is assigned below.
                    toParentRow =  parentTable.DataTable.NewRow();
                    parentTable.DataTable.Rows.Add(toParentRow);
                    parentTable.Copy(inParentRow, toParentRow);
                    parentTable.Update();
                }
                // The pair is the incoming and local parent key. For an unchanged row no parent
                // was fetched, so the row's own TraxID values are used, which equal the parent
                // keys through the relation.
                if (toParentRow != null) SetDataRowSyncPk(parentTable.TableName, (int)inParentRow[ParentRelation.ParentColumn], (int)toParentRow[ParentRelation.ParentColumn]);
                else SetDataRowSyncPk(parentTable.TableName, (int)inRow[ParentRelation.ChildColumn], (int)toRow[ParentRelation.ChildColumn]);
                if (toRow.RowState == DataRowState.Added)
                {
                    // The new organization takes its TraxID from the Trax row just created,
                    // keeping the shared-key rule between the two tables.
                    toRow[ParentRelation.ChildColumn] = toParentRow[ParentRelation.ParentColumn];
                }
                // The incoming and local TraxID pair for this organization is recorded under this
                // table's name.
                SetDataRowSyncPk(TableName, (int)inRow[PrimaryKeyColumns[0]], (int)toRow[PrimaryKeyColumns[0]]);
            }

            //mark all rows not in input file obsolete
            foreach (DataRow toRow in DataTable.Rows)
            {
                // Rows whose key is still DBNull are skipped because the int cast below would
                // fail.
                if (toRow[PrimaryKeyColumns[0]] != DBNull.Value)
                {
                    int id = (int)toRow[PrimaryKeyColumns[0]];
                    // Only rows that were loaded, matched no incoming row, are still Unchanged and
                    // have IsExternal true are marked obsolete. For example, with 4 loaded rows
                    // and 3 matched, the fourth is flagged only if it is external.
                    if (!syncTable.ContainsKey(id) && toRow.RowState == DataRowState.Unchanged && (bool)toRow["IsExternal"])
                    {
                        toRow["IsObsolete"] = true;
                    }
                 }
            }

            // A single Update writes every added, modified and obsoleted organization row.
            Update();
            long t2 = Logger.GetTimeMilliSeconds();
            // The elapsed milliseconds between t1 and t2 are logged as a table sync measurement.
            Logger.PerfMon(t1, t2, TableName + " | SyncParent(inSet, trans)", LogType.TableSync);
        }
        
        public static TraxOrganization GetOrCreateOrganization(string identityCode, string stateCode, string typeCode, string name, bool isMachineRead, TableCache cache)
        {
            // The cached table is reused, so its loaded rows act as a lookup cache across calls.
            TraxOrganizationTable orgTable = cache.GetTable<TraxOrganizationTable>(false);
            // The loaded rows are searched first, with no database call when the organization is
            // already cached.
            TraxOrganization org = orgTable.SelectByUniqueID(identityCode, stateCode, typeCode);
            if (org == null)
            {
                // The database lookup runs with clearing off, so the cached rows stay loaded and
                // the new one is appended.
                org = orgTable.FillByUniqueID(identityCode, stateCode, typeCode, false);
                if (org == null)
                {
                    // The Trax row is created through the cache's TraxTable, and its TraxID
                    // becomes the new organization's key before Update.
                    Trax trax = cache.GetTable<TraxTable>(false).GetNewTrax(TraxType.Organization, stateCode + typeCode + identityCode, isMachineRead);
                    org = orgTable.AddNewRow();
                    org.IdentityCode = identityCode;
                    org.Name = name;
                    org.StateTerritoryCode = stateCode;
                    org.TraxID = trax.TraxID;
                    org.TypeCode = typeCode;
                    orgTable.Update();
                }
            }

            return org;
        }

        public void FillByIncidentTrax(int incidentId)
        {
            // This replaces the select text with a three-part UNION of organizations reached
            // through persons, equipment or teams whose IncidentTrax row has an assignment. UNION
            // drops organizations found by more than one route. The replaced SelectCommandText
            // stays on this instance after the call.
            SelectCommandText = string.Format(@"select o.* from TraxOrganization o
             inner join TraxPerson p on p.OrgTraxID = o.TraxID
             inner join IncidentTrax it on p.TraxID = it.TraxID and it.IncidentAssignmentID is not null
             and it.IncidentID = {0}
            UNION 
            select o.* from TraxOrganization o
             inner join TraxEquipment e on e.OrgTraxID = o.TraxID
             inner join IncidentTrax it on e.TraxID = it.TraxID and it.IncidentAssignmentID is not null
             and it.IncidentID = {0}
            UNION 
            select o.* from TraxOrganization o
             inner join TraxTeam t on t.OrgTraxID = o.TraxID
             inner join IncidentTrax it on t.TraxID = it.TraxID and it.IncidentAssignmentID is not null
             and it.IncidentID = {0}", incidentId);
            Fill();
        }

        /// <summary>
        /// This class wraps the table as a read-only list of typed rows.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxOrganization>
        {
            /// <summary>
            /// This wrapper exposes the table's rows as a typed, read-only IList for the Rows
            /// property.
            /// </summary>
            public TypedReadOnlyTableWrapper(Table table) : base(table)
            {
            }

            public override TraxOrganization this[int index]
            {
                get
                {
                    // Each read builds a new TraxOrganization over the live DataRow at that index.
                    return new TraxOrganization(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    // Assigning through the indexer calls NotSupported, keeping the list
                    // read-only.
                    NotSupported();
                }
            }
        }
}
}
