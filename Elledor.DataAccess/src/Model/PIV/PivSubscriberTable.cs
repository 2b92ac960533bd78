using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Elledor.DataAccess.Common;


namespace Elledor.DataAccess.Model.PIV
{
     
    /// <summary>
    /// Typed table over the PivSubscriber Db table. Static command texts and column descriptors are
    /// built once per type and shared by every instance.
    /// </summary>
    public class  PivSubscriberTable : Table
    {
        /// <summary>
        /// Fills the table by organization.
        /// </summary>
        /// <param name="orgID">The org ID.</param>
        public void FillByOrg(int orgID)
        {
            // The parameter is registered before SelectWhereText is set so that the clause text
            // and the bound parameter refer to the same name when Fill runs.
            var orgIDParam = new Parameter(OrganizationIDCol, orgID);
            AddSelectParameter(orgIDParam);
            SelectWhereText = " where " + orgIDParam.Clause;
            Fill();
        }

        /// <summary>
        /// Fills the table by relative path and organization.
        /// </summary>
        /// <param name="RelativePath">The relative path.</param>
        /// <param name="orgID">The org ID.</param>

        public void FillByRelativePath(string RelativePath, int orgID)
        {
            // Both parameters must be added before Fill, because the where text built below names
            // both of them.
            var rpParam = new Parameter(RelativePathCol, RelativePath);
            var orgParam = new Parameter(OrganizationIDCol, orgID);

            AddSelectParameter(rpParam);
            AddSelectParameter(orgParam);

            // Filters on the path and the organization together, so the same path under two
            // organizations returns only the row for orgID.
            var sb = new StringBuilder(" WHERE ");
            sb.Append(rpParam.Clause);
            sb.Append(" AND ");
            sb.Append(orgParam.Clause);
            SelectWhereText = sb.ToString();
            Fill();
        }

        public void FillByType(int orgID, int type)
        {
           // Defaults the sort to the Name column, so callers without an order get rows sorted by
           // name.
           FillByType(orgID, type, NameCol.Name);
        }

        /// <summary>
        /// orderBy is appended to the SQL text as it stands and is not bound as a parameter. A null
        /// or empty value leaves the order clause out.
        /// </summary>
        public void FillByType(int orgID, int type, string orderBy)
        {
            var orgIDParam = new Parameter(OrganizationIDCol, orgID);
            var typeParam = new Parameter(TypeCol, type);

            AddSelectParameter(orgIDParam);
            AddSelectParameter(typeParam);

            var clause1 = orgIDParam.Clause;
            var clause2 = typeParam.Clause;
            // The capacity is a sizing hint only. 22 covers the fixed text: " where " is 7, " and
            // " is 5 and " order by " is 10.
            var builder = new StringBuilder(clause1.Length + clause2.Length + (orderBy == null ? 0 : orderBy.Length) + 22);
            builder.Append(" where ");
            builder.Append(clause1);
            builder.Append(" and ");
            builder.Append(clause2);
            // The order clause has to come after the where clause, so it is appended last.
            if (!string.IsNullOrEmpty(orderBy))
            {
                builder.Append(" order by ");
                builder.Append(orderBy);
            }
            SelectWhereText = builder.ToString();
            Fill();
        }


        private static readonly string          _model;
        private static readonly string          _tableName;
        private static readonly string          _identityColumn;
        private static readonly string[]        _primaryKeyColumns;
        private static readonly string          _selectCommandText;
        private static readonly string          _insertCommandText;
        private static readonly string          _updateCommandText;
        private static readonly string          _deleteCommandText;

        /// <summary>
        /// This field maps to the Db column PivSubscriber.PivSubscriberID and the DataSet table column 
        /// PivSubscriber.PivSubscriberID
        /// </summary>
        internal static readonly Column PivSubscriberIDCol;
        /// <summary>
        /// This field maps to the Db column PivSubscriber.Name and the DataSet table column PivSubscriber.Name
        /// </summary>
        internal static readonly Column NameCol;
        /// <summary>
        /// This field maps to the Db column PivSubscriber.Issuer and the DataSet table column PivSubscriber.Issuer
        /// </summary>
        internal static readonly Column IssuerCol;
        /// <summary>
        /// This field maps to the Db column PivSubscriber.IssueDate and the DataSet table column 
        /// PivSubscriber.IssueDate
        /// </summary>
        internal static readonly Column IssueDateCol;
        /// <summary>
        /// This field maps to the Db column PivSubscriber.ExpireDate and the DataSet table column 
        /// PivSubscriber.ExpireDate
        /// </summary>
        internal static readonly Column ExpireDateCol;
        /// <summary>
        /// This field maps to the Db column PivSubscriber.RelativePath and the DataSet table column
        /// PivSubscriber.RelativePath
        /// </summary>
        internal static readonly Column RelativePathCol;
        /// <summary>
        /// This field maps to the Db column PivSubscriber.Signature and the DataSet table column 
        /// PivSubscriber.Signature
        /// </summary>
        internal static readonly Column SignatureCol;
        /// <summary>
        /// This field maps to the Db column PivSubscriber.Type and the DataSet table column PivSubscriber.Type
        /// </summary>
        internal static readonly Column TypeCol;
        /// <summary>
        /// This field maps to the Db column PivSubscriber.OrganizationID and the DataSet table column 
        /// PivSubscriber.OrganizationID
        /// </summary>
        internal static readonly Column OrganizationIDCol;
        /// <summary>
        /// This field maps to the Db column PivSubscriber.RowID and the DataSet table column PivSubscriber.RowID
        /// </summary>
        internal static readonly Column RowIDCol;
        /// <summary>
        /// This field maps to the Db column PivSubscriber.RowCreated and the DataSet table column 
        /// PivSubscriber.RowCreated
        /// </summary>
        internal static readonly Column RowCreatedCol;
        /// <summary>
        /// This field maps to the Db column PivSubscriber.RowVersion and the DataSet table column 
        /// PivSubscriber.RowVersion
        /// </summary>
        internal static readonly Column RowVersionCol;
        /// <summary>
        /// This field maps to the Db column PivSubscriber.RowStatus and the DataSet table column 
        /// PivSubscriber.RowStatus
        /// </summary>
        internal static readonly Column RowStatusCol;

                /// <summary>
        /// Columns by property name
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict;

        /// <summary>
        /// Column descriptors are built before ColumnsDict is filled, since the dictionary stores
        /// these instances. The identity column is left out of the insert text and its parameters
        /// so the database can assign it.
        /// </summary>
        static PivSubscriberTable()
        {
            _model = "PIV";
            _tableName = "PivSubscriber";
            _identityColumn = PivSubscriber.C_PIVSUBSCRIBERID;
            _primaryKeyColumns = new[] { PivSubscriber.C_PIVSUBSCRIBERID };

            PivSubscriberIDCol = new Column(PivSubscriber.C_PIVSUBSCRIBERID, "Int32", "@" + PivSubscriber.C_PIVSUBSCRIBERID, false, 0, false);
            NameCol = new Column(PivSubscriber.C_NAME, "String", "@" + PivSubscriber.C_NAME, true, 255, false);
            IssuerCol = new Column(PivSubscriber.C_ISSUER, "String", "@" + PivSubscriber.C_ISSUER, true, 255, false);
            IssueDateCol = new Column(PivSubscriber.C_ISSUEDATE, "DateTime", "@" + PivSubscriber.C_ISSUEDATE, true, 0, false);
            ExpireDateCol = new Column(PivSubscriber.C_EXPIREDATE, "DateTime", "@" + PivSubscriber.C_EXPIREDATE, true, 0, false);
            // RelativePath and RowStatus are the only columns declared not nullable apart from the
            // key. RowStatus holds at most one character.
            RelativePathCol = new Column(PivSubscriber.C_RELATIVEPATH, "String", "@" + PivSubscriber.C_RELATIVEPATH, false, 255, false);
            SignatureCol = new Column(PivSubscriber.C_SIGNATURE, "String", "@" + PivSubscriber.C_SIGNATURE, true, 2048, false);
            TypeCol = new Column(PivSubscriber.C_TYPE, "Int32", "@" + PivSubscriber.C_TYPE, true, 0, false);
            OrganizationIDCol = new Column(PivSubscriber.C_ORGANIZATIONID, "Int32", "@" + PivSubscriber.C_ORGANIZATIONID, true, 0, false);
            RowIDCol = new Column(PivSubscriber.C_ROWID, "Guid", "@" + PivSubscriber.C_ROWID, true, 0, false);
            RowCreatedCol = new Column(PivSubscriber.C_ROWCREATED, "DateTime", "@" + PivSubscriber.C_ROWCREATED, true, 0, false);
            RowVersionCol = new Column(PivSubscriber.C_ROWVERSION, "DateTime", "@" + PivSubscriber.C_ROWVERSION, true, 0, false);
            RowStatusCol = new Column(PivSubscriber.C_ROWSTATUS, "String", "@" + PivSubscriber.C_ROWSTATUS, false, 1, false);

            ColumnsDict = new Dictionary<string, Column>();

            // The SELECT column order has to match the ColumnIndex enum ordinals and the DataColumn order
            // added in the instance constructor.
            _selectCommandText = "SELECT PivSubscriberID, Name, Issuer, IssueDate, ExpireDate, RelativePath, Signature, Type, OrganizationID, RowID, RowCreated, RowVersion, RowStatus FROM PivSubscriber";
            _insertCommandText = "INSERT INTO PivSubscriber(Name, Issuer, IssueDate, ExpireDate, RelativePath, Signature, Type, OrganizationID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Name, @Issuer, @IssueDate, @ExpireDate, @RelativePath, @Signature, @Type, @OrganizationID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
            // Every non-key column is rewritten from the row, and the row is matched by
            // PivSubscriberID alone.
            _updateCommandText = "UPDATE PivSubscriber SET Name = @Name, Issuer = @Issuer, IssueDate = @IssueDate, ExpireDate = @ExpireDate, RelativePath = @RelativePath, Signature = @Signature, Type = @Type, OrganizationID = @OrganizationID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE PivSubscriberID = @PivSubscriberID";
            _deleteCommandText = "DELETE FROM PivSubscriber WHERE PivSubscriberID = @PivSubscriberID";

            ColumnsDict[PivSubscriber.C_PIVSUBSCRIBERID] = PivSubscriberIDCol;
            ColumnsDict[PivSubscriber.C_NAME] = NameCol;
            ColumnsDict[PivSubscriber.C_ISSUER] = IssuerCol;
            ColumnsDict[PivSubscriber.C_ISSUEDATE] = IssueDateCol;
            ColumnsDict[PivSubscriber.C_EXPIREDATE] = ExpireDateCol;
            ColumnsDict[PivSubscriber.C_RELATIVEPATH] = RelativePathCol;
            ColumnsDict[PivSubscriber.C_SIGNATURE] = SignatureCol;
            ColumnsDict[PivSubscriber.C_TYPE] = TypeCol;
            ColumnsDict[PivSubscriber.C_ORGANIZATIONID] = OrganizationIDCol;
            ColumnsDict[PivSubscriber.C_ROWID] = RowIDCol;
            ColumnsDict[PivSubscriber.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[PivSubscriber.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[PivSubscriber.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Gets a Column by property name.
        /// If the column doesn't exist, null is returned.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static Column GetColumn(string name)
        {
            Column column;
            // TryGetValue leaves column null when the name is unknown, which gives the null return
            // described above.
            ColumnsDict.TryGetValue(name, out column);
            return column;
        }


        /// <summary>
        /// PivSubscriberTable - base for all strongly-typed PivSubscriber tables
        /// </summary>
        public PivSubscriberTable() :
            base(_model, _tableName)
        {
            // Each instance reuses the shared static arrays and the shared dictionary. Changing
            // them affects every table of this type.
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

            _table.Columns.Add(new DataColumn(PivSubscriber.C_PIVSUBSCRIBERID, typeof(int)));
            _table.Columns.Add(new DataColumn(PivSubscriber.C_NAME, typeof (string)));
            _table.Columns.Add(new DataColumn(PivSubscriber.C_ISSUER, typeof (string)));
            // The date columns use DataSetDateTime.Utc, so values are kept in UTC when the
            // DataTable is serialized or merged.
            _table.Columns.Add(new DataColumn(PivSubscriber.C_ISSUEDATE, typeof(DateTime)) {DateTimeMode = DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(PivSubscriber.C_EXPIREDATE, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(PivSubscriber.C_RELATIVEPATH, typeof (string)));
            _table.Columns.Add(new DataColumn(PivSubscriber.C_SIGNATURE, typeof (string)));
            _table.Columns.Add(new DataColumn(PivSubscriber.C_TYPE, typeof (int)));
            _table.Columns.Add(new DataColumn(PivSubscriber.C_ORGANIZATIONID, typeof (int)));
            _table.Columns.Add(new DataColumn(PivSubscriber.C_ROWID, typeof(Guid)));
            _table.Columns.Add(new DataColumn(PivSubscriber.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(PivSubscriber.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(PivSubscriber.C_ROWSTATUS, typeof (string)));
        }

        #region typed accessors

        /// <summary>
        /// Creates a new typed row that is not yet part of the table.
        /// </summary>
        public PivSubscriber NewRow()
        {
            var row = _table.NewRow();
            return new PivSubscriber(this, row);
        }

        /// <summary>
        /// Creates a new typed row and adds it to the table.
        /// </summary>
        public PivSubscriber AddNewRow()
        {
            var typedRow = NewRow();
            Add(typedRow);
            return typedRow;
        }

        /// <summary>
        /// Retrieves one of the rows from the table by index. 
        /// </summary>
        public PivSubscriber this[int idx]
        {
            get
            {
                var row = DataTable.Rows[idx];
                var typedRow = new PivSubscriber(this, row);
                return typedRow;
            }
        }

        /// <summary>
        /// Retrieves the row corresponding to the primary key.
        /// Returns null if the row doesn't exist.
        /// </summary>
        public PivSubscriber SelectByPk(int PivSubscriberID)
        {
            PivSubscriber p = null;
            // The key is quoted in the filter expression. Any result other than exactly one row,
            // including duplicates, returns null.
            var list = DataTable.Select(string.Format("PivSubscriberID = '{0}'", PivSubscriberID));
            if (list != null && list.Length == 1)
                p = new PivSubscriber(this, list[0]);
            return p;
        }


        #region AddInsertParameters, AddUpdateParameters, AddDeleteParameters

        /// <summary>
        /// Parameters are added in the same order as the placeholders in the insert text. The
        /// identity column is left out.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, NameCol);
            AddParameter(command, IssuerCol);
            AddParameter(command, IssueDateCol);
            AddParameter(command, ExpireDateCol);
            AddParameter(command, RelativePathCol);
            AddParameter(command, SignatureCol);
            AddParameter(command, TypeCol);
            AddParameter(command, OrganizationIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }

        /// <summary>
        /// The key parameter goes last, matching its position in the WHERE of the update text.
        /// </summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, NameCol);
            AddParameter(command, IssuerCol);
            AddParameter(command, IssueDateCol);
            AddParameter(command, ExpireDateCol);
            AddParameter(command, RelativePathCol);
            AddParameter(command, SignatureCol);
            AddParameter(command, TypeCol);
            AddParameter(command, OrganizationIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, PivSubscriberIDCol);
        }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, PivSubscriberIDCol);
        }

        #endregion


        /// <summary>
        /// Returns a typed view into the rows in this table.
        /// </summary>
        public IList<PivSubscriber> Rows
        {
            // Each call returns a new read-only wrapper, and indexing wraps the live DataRow, so
            // rows added later are visible.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        #region class TypedReadOnlyTableWrapper

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<PivSubscriber>
        {
            public TypedReadOnlyTableWrapper(Table table) :
                base(table)
            {
            }

            public override PivSubscriber this[int index]
            {
                get
                {
                    return new PivSubscriber(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    // Assigning through the indexer is rejected, which keeps the wrapper
                    // read-only.
                    NotSupported();
                }
            }
        }

        #endregion

        /// <summary>
        /// Retrieves the rows in this table corresponding to the primary key from the Db.
        /// </summary>
        public void FillByPk(int PivSubscriberID)
        {
            var PivSubscriberIDParam = new Parameter(PivSubscriberIDCol, PivSubscriberID);
            AddSelectParameter(PivSubscriberIDParam);
            SelectWhereText = " WHERE " + PivSubscriberIDParam.Clause;

            Fill();
        }
        #endregion

        /// <summary>
        /// Column ordinals of the PivSubscriber table.
        /// </summary>
        public enum ColumnIndex
        {
            /// <summary>
            /// These ordinals must stay in step with the DataColumn order and the SELECT list
            /// above.
            /// </summary>
            PivSubscriberID = 0,
            Name = 1,
            Issuer = 2,
            IssueDate = 3,
            ExpireDate = 4,
            RelativePath = 5,
            Signature = 6,
            Type = 7,
            OrganizationID = 8,
            RowID = 9,
            RowCreated = 10,
            RowVersion = 11,
            RowStatus = 12
        }
    }
}
