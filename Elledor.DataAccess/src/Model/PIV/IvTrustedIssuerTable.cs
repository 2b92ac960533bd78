namespace Elledor.DataAccess.Model.PIV
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Collections;
    using System.Linq;
    using Elledor.DataAccess.Common;

    /// <remarks/>
    public class IvTrustedIssuerTable : Table
    {
        /// <summary>
        /// The name of the model. 
        /// </summary>
        private static readonly string _model = "PIV";
        /// <summary>
        /// The name of the table in the database.
        /// </summary>
        private static readonly string _tableName = "IvTrustedIssuer";
        /// <summary>
        /// The name of the identity column for the table.
        /// </summary>
        private static readonly string _identityColumn = IvTrustedIssuer.C_IVTRUSTEDISSUERID;

        private static readonly string[] _primaryKeyColumns = { IvTrustedIssuer.C_IVTRUSTEDISSUERID };

        /// <summary><para>The column definition for the column containing the IvTrustedIssuerID in the table.</para></summary>
        internal static readonly Column IvTrustedIssuerIDCol = new Column(IvTrustedIssuer.C_IVTRUSTEDISSUERID, "Int32", "@" + IvTrustedIssuer.C_IVTRUSTEDISSUERID, false, 0, false);
        /// <summary>
        /// The column definition for the column containing the OrganizationID for the table.
        /// </summary>
        internal static readonly Column OrganizationIDCol = new Column(IvTrustedIssuer.C_ORGANIZATIONID, "Int32", "@" + IvTrustedIssuer.C_ORGANIZATIONID, false, 0, false);
        /// <summary>
        /// The column definition for the column containing the IvIssuerID for the table.
        /// </summary>
        internal static readonly Column IvIssuerIDCol = new Column(IvTrustedIssuer.C_IVISSUERID, "Int32", "@" + IvTrustedIssuer.C_IVISSUERID, false, 0, false);
        /// <summary><para>The column definition for the column containing the RowID in the table.</para></summary>
        internal static readonly Column RowIDCol = new Column(IvTrustedIssuer.C_ROWID, "Guid", "@" + IvTrustedIssuer.C_ROWID, true, 0, false);
        /// <summary><para>The column definition for the column containing the RowCreated in the table.</para></summary>
        internal static readonly Column RowCreatedCol = new Column(IvTrustedIssuer.C_ROWCREATED, "DateTime", "@" + IvTrustedIssuer.C_ROWCREATED, true, 0, false);
        /// <summary><para>The column definition for the column containing the RowVersion in the table.</para></summary>
        internal static readonly Column RowVersionCol = new Column(IvTrustedIssuer.C_ROWVERSION, "DateTime", "@" + IvTrustedIssuer.C_ROWVERSION, true, 0, false);
        /// <summary><para>The column definition for the column containing the RowStatus in the table.</para></summary>
        internal static readonly Column RowStatusCol = new Column(IvTrustedIssuer.C_ROWSTATUS, "String", "@" + IvTrustedIssuer.C_ROWSTATUS, false, 1, false);

        /// <summary><para>Collection of columns.</para></summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();


        /// <summary><para>The select command of the IvTrustedIssuerTable object.</para></summary>
        private static readonly string _selectCommandText
            = "SELECT IvTrustedIssuerID, OrganizationID, IvIssuerID, RowID, RowCreated, RowVersion, RowStatus"
            + " FROM IvTrustedIssuer";

        /// <summary><para>The insert command of the IvTrustedIssuerTable object.</para></summary>
        private static readonly string _insertCommandText
            = "INSERT INTO IvTrustedIssuer(OrganizationID, IvIssuerID, RowID, RowCreated, RowVersion, RowStatus)"
            + " VALUES (@OrganizationID, @IvIssuerID, @RowID, @RowCreated, @RowVersion, @RowStatus)";

        /// <summary><para>The update command of the IvTrustedIssuer table.</para></summary>
        private static readonly string _updateCommandText
            = "UPDATE IvTrustedIssuer SET OrganizationID = @OrganizationID, IvIssuerID = @IvIssuerID"
            + ", RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus"
            + " WHERE IvTrustedIssuerID = @IvTrustedIssuerID";

        /// <summary><para>The delete command of the IvTrustedIssuer table.</para></summary>
        private static readonly string _deleteCommandText
            = "DELETE FROM IvTrustedIssuer WHERE IvTrustedIssuerID = @IvTrustedIssuerID";

        /// <summary>
        /// Collapses a flag map into the list of issuer IDs to keep. Keys mapped to false are
        /// treated the same as keys that are absent, so they end up removed.
        /// </summary>
        public void ResolveTrustedIssuers(int organizationID, IDictionary<int, bool> trustedIssuers) {
            List<int> ids = new List<int>();
            foreach (var i in trustedIssuers.Keys)
                if (trustedIssuers[i])
                    ids.Add(i);
            // An empty or all-false map leaves an empty list, and the overload below then deletes
            // every link the organization has.
            ResolveTrustedIssuers(organizationID, ids);
        }

        /// <summary>
        /// Makes the stored issuer links for one organization match the given set: it deletes rows
        /// whose issuer is not in the set, adds rows for issuers that have none, and writes only
        /// when something changed.
        /// </summary>
        public void ResolveTrustedIssuers(int organizationID, IEnumerable<int> trustedIssuers) {
            // Clearing first keeps rows from an earlier fill out of the comparison. Otherwise,
            // links of another organization would be judged against this set and deleted.
            Clear();

            Parameter organizationIDParam = new Parameter(OrganizationIDCol, organizationID);
            // The parameter must be registered before the WHERE text that names it is used by
            // Fill.
            AddSelectParameter(organizationIDParam);

            SelectWhereText = " WHERE " + organizationIDParam.Clause;
            Fill();

            bool changes = false;

            List<int> foundIDs = new List<int>();
            // Walks backward so that deleting a row cannot shift the index of a row still to be
            // visited.
            for (int i = DataTable.Rows.Count - 1; i >= 0; i--) {
                // Reads the issuer before Delete is called, because a deleted row's current values
                // can no longer be read.
                int issuerID = DataUtility.ReadInt32(DataTable.Rows[i][IvTrustedIssuer.C_IVISSUERID]);
                // Contains on an IEnumerable may enumerate the set once per stored row, so a
                // deferred sequence is evaluated many times here.
                if (!trustedIssuers.Contains(issuerID)) {
                    changes = true;
                    // Delete only marks the row, and it is removed from the database when Update
                    // runs.
                    DataTable.Rows[i].Delete();
                } else
                    foundIDs.Add(issuerID);
            }

            // A duplicated ID in the input adds two rows, because foundIDs is not updated inside
            // this loop.
            foreach (var issuerID in trustedIssuers)
                if (!foundIDs.Contains(issuerID)) {
                    changes = true;
                    // Sets only the organization and issuer. RowID, RowCreated, RowVersion and
                    // RowStatus are left to the base table or the row type.
                    IvTrustedIssuer row = AddNewRow();
                    row.OrganizationID = organizationID;
                    row.IvIssuerID = issuerID;

                }

            // With no deletions and no additions, Update is skipped and the database is not
            // touched.
            if (changes)
                Update();
        }


        /// <summary>
        /// Fills the shared column map once per type, before the first instance or GetColumn can
        /// read it.
        /// </summary>
        static IvTrustedIssuerTable() {
            ColumnsDict[IvTrustedIssuer.C_IVTRUSTEDISSUERID] = IvTrustedIssuerIDCol;
            ColumnsDict[IvTrustedIssuer.C_ORGANIZATIONID] = OrganizationIDCol;
            ColumnsDict[IvTrustedIssuer.C_IVISSUERID] = IvIssuerIDCol;
            ColumnsDict[IvTrustedIssuer.C_ROWID] = RowIDCol;
            ColumnsDict[IvTrustedIssuer.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[IvTrustedIssuer.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[IvTrustedIssuer.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Returns null for an unknown name instead of throwing.
        /// </summary>
        public static Column GetColumn(string name) {
            ColumnsDict.TryGetValue(name, out Column result);
            return result;
        }


        /// <summary><para>Indexes of the columns.</para></summary>
        public enum ColumnIndex
        {
            ///<summary>The index of the IvTrustedIssuerID column.</summary> 
            IvTrustedIssuerID = 0,
            ///<summary>The index of the OrganizationID column.</summary> 
            OrganizationID = 1,
            ///<summary>The index of the IvIssuerID column.</summary> 
            IvIssuerID = 2,
            ///<summary>The index of the RowID column.</summary> 
            RowID = 3,
            ///<summary>The index of the RowCreated column.</summary> 
            RowCreated = 4,
            ///<summary>The index of the RowVersion column.</summary> 
            RowVersion = 5,
            ///<summary>The index of the RowStatus column.</summary> 
            RowStatus = 6
        }

        /// <summary><para>Initializes a new object based of the IvTrustedIssuerTable object.</para></summary>
        public IvTrustedIssuerTable()
            : base(_model, _tableName) {
            // The identity column is left out of the insert command and its parameters, so the
            // database assigns the ID.
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;
            // The order of these columns must match the ColumnIndex values, for example IvIssuerID
            // at index 2.
            _table.Columns.Add(new DataColumn(IvTrustedIssuer.C_IVTRUSTEDISSUERID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(IvTrustedIssuer.C_ORGANIZATIONID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(IvTrustedIssuer.C_IVISSUERID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(IvTrustedIssuer.C_ROWID, typeof(System.Guid)));
            // The timestamps are marked UTC, so values read or written through this table are
            // treated as UTC.
            _table.Columns.Add(new DataColumn(IvTrustedIssuer.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(IvTrustedIssuer.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(IvTrustedIssuer.C_ROWSTATUS, typeof(string)));
        }

        /// <summary>
        /// <para>Returns a new IvTrustedIssuer object based of a new row.</para>
        /// </summary>
        public new IvTrustedIssuer NewRow() {
            DataRow row = _table.NewRow();
            return new IvTrustedIssuer(this, row);
        }

        /// <summary>
        /// <para>Returns a new IvTrustedIssuer object based of a new row added to the DataRowCollection.</para>
        /// </summary>
        public new IvTrustedIssuer AddNewRow() {
            IvTrustedIssuer typedRow = NewRow();
            Add(typedRow);
            return typedRow;
        }

        /// <summary>
        /// <para>Gets an IvTrustedIssuer object based on the index of a record in the
        /// DataRowCollection.</para>
        /// </summary>
        public new IvTrustedIssuer this[int idx] {
            get {
                DataRow row = DataTable.Rows[idx];
                IvTrustedIssuer typedRow = new IvTrustedIssuer(this, row);
                return typedRow;
            }
        }

        /// <summary>
        /// <para>Selects an IvTrustedIssuer object based based on the IvTrustedIssuerID column.</para>
        /// </summary> 
        public IvTrustedIssuer SelectByPk(Int32 IvTrustedIssuerID) {
            IvTrustedIssuer row = null;
            // Filters only the rows already loaded, with no database query, and the ID is compared
            // as a quoted literal.
            DataRow[] rows = DataTable.Select($"IvTrustedIssuerID = '{IvTrustedIssuerID}'");
            // Returns null both when no row is found and when more than one row matches.
            if (rows != null && rows.Length == 1) {
                row = new IvTrustedIssuer(this, rows[0]);
            }
            return row;
        }
        /// <summary><para>Gets DbCommand object for inserting data.</para></summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn) {
            // Parameters follow the column order of the insert text and leave out the identity
            // column.
            AddParameter(command, OrganizationIDCol);
            AddParameter(command, IvIssuerIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }
        /// <summary><para>Gets DbCommand object for updating data.</para></summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn) {
            AddParameter(command, OrganizationIDCol);
            AddParameter(command, IvIssuerIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            // The key parameter comes last, matching its place in the WHERE clause of the update
            // text.
            AddParameter(command, IvTrustedIssuerIDCol);
        }
        /// <summary><para>Gets DbCommand object for deleting data.</para></summary>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn) {
            AddParameter(command, IvTrustedIssuerIDCol);
        }

        /// <summary>
        /// An IList of 'IvTrustedIssuer' elements which match the underlying data rows.
        /// </summary>
        public new IList<IvTrustedIssuer> Rows {
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        /// <summary>
        /// Fills an IvTrustedIssuerTable object based on a primary key.
        /// </summary> 
        /// <param name="IvTrustedIssuerID">The primary key value to select.</param>
        public void FillByPk(Int32 IvTrustedIssuerID) {
            // Adds a select parameter without calling Clear, so rows and parameters from an
            // earlier fill may still be present.
            Parameter IvTrustedIssuerIDParam = new Parameter(IvTrustedIssuerIDCol, IvTrustedIssuerID);
            AddSelectParameter(IvTrustedIssuerIDParam);
            SelectWhereText = " WHERE " + IvTrustedIssuerIDParam.Clause;
            Fill();
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IvTrustedIssuer>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table) {

            }

            /// <summary>
            /// Builds a new typed wrapper on every read, so two reads of one index give distinct
            /// objects over the same DataRow.
            /// </summary>
            public override IvTrustedIssuer this[int index] {
                get {
                    return new IvTrustedIssuer(Table, Table.DataTable.Rows[index]);
                }
                // The list is read-only, and any attempt to set an item is refused.
                set => NotSupported();
            }
        }
    }
}
