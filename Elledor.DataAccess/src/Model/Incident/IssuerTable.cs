/*
 * Maps the Issuer table into an in-memory DataTable and wraps its rows as typed Issuer objects.
 * The constructor gives the base Table the static column metadata and SQL texts, and the parameter
 * overrides supply values in the order the INSERT, UPDATE and DELETE texts expect. Lookups by
 * owner flag, name or a list of IDs clear the table with Recycle, set SelectWhereText and call
 * Fill. They then either return the first row or leave the rows loaded. DemoOrg builds on the
 * owner lookup.
 */
using System;
using System.Collections.Generic;
using Elledor.DataAccess.Common;
using System.Data;
using System.Data.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Represents a(n) dbo.Issuer records.
    /// </summary>
    public class IssuerTable : Table
    {
        private static readonly String _model = "Incident";
        private static readonly String _tableName = "Issuer";
        /// <summary>
        /// IssuerID is the identity column, so the INSERT text and AddInsertParameters leave it
        /// out.
        /// </summary>
        private static readonly String _identityColumn = Issuer.C_ISSUERID;
        private static readonly String[] _primaryKeyColumns = { Issuer.C_ISSUERID };

        internal static readonly Column IssuerIDCol = new Column(Issuer.C_ISSUERID //column name
            , "Int32" //data type
            , "@" + Issuer.C_ISSUERID //parameter name
            , false //allow null
            , 0 //size
            , false); //is custom type
        /// <summary>
        /// OwningIssuer is a non-null Boolean. FillByOwner queries it with the value 1.
        /// </summary>
        internal static readonly Column OwningIssuerCol = new Column(Issuer.C_OWNINGISSUER //column name
            , "Boolean" //data type
            , "@" + Issuer.C_OWNINGISSUER //parameter name
            , false //allow null
            , 0 //size
            , false); //is custom type
        /// <summary>
        /// Name values are limited to 50 characters.
        /// </summary>
        internal static readonly Column NameCol = new Column(Issuer.C_NAME //column name
            , "String" //data type
            , "@" + Issuer.C_NAME //parameter name
            , false //allow null
            , 50 //size
            , false); //is custom type
        /// <summary>
        /// DemoOrgTraxID is the only nullable column in this table.
        /// </summary>
        internal static readonly Column DemoOrgTraxIDCol = new Column(Issuer.C_DEMOORGTRAXID //column name
            , "Int32" //data type
            , "@" + Issuer.C_DEMOORGTRAXID //parameter name
            , true //allow null
            , 0 //size
            , false); //is custom type
        internal static readonly Column RowIDCol = new Column(Issuer.C_ROWID //column name
            , "Guid" //data type
            , "@" + Issuer.C_ROWID //parameter name
            , false //allow null
            , 0 //size
            , false); //is custom type
        internal static readonly Column RowCreatedCol = new Column(Issuer.C_ROWCREATED //column name
            , "DateTime" //data type
            , "@" + Issuer.C_ROWCREATED //parameter name
            , false //allow null
            , 0 //size
            , false); //is custom type
        internal static readonly Column RowVersionCol = new Column(Issuer.C_ROWVERSION //column name
            , "DateTime" //data type
            , "@" + Issuer.C_ROWVERSION //parameter name
            , false //allow null
            , 0 //size
            , false); //is custom type
        internal static readonly Column RowStatusCol = new Column(Issuer.C_ROWSTATUS //column name
            , "String" //data type
            , "@" + Issuer.C_ROWSTATUS //parameter name
            , false //allow null
            , 1 //size
            , false); //is custom type

        /// <summary>
        /// Maps each column name to its Column and is filled by the static constructor. The static
        /// field initializers run first, so every Column it references already exists.
        /// </summary>
        internal static readonly IDictionary<String, Column> ColumnsDict = new Dictionary<String, Column>();

        static IssuerTable()
        {
            ColumnsDict[Issuer.C_ISSUERID] = IssuerIDCol;
            ColumnsDict[Issuer.C_OWNINGISSUER] = OwningIssuerCol;
            ColumnsDict[Issuer.C_NAME] = NameCol;
            ColumnsDict[Issuer.C_DEMOORGTRAXID] = DemoOrgTraxIDCol;
            ColumnsDict[Issuer.C_ROWID] = RowIDCol;
            ColumnsDict[Issuer.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[Issuer.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[Issuer.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Member order follows the SELECT list and the order in which the constructor adds the
        /// DataColumns.
        /// </summary>
        public enum IssuerCol { IssuerID, OwningIssuer, Name, DemoOrgTraxID, RowID, RowCreated, RowVersion, RowStatus };

        /// <summary>
        /// Returns the Column for one of the eight column names, or null for any other name,
        /// because TryGetValue leaves the out value at its default.
        /// </summary>
        public static Column GetColumn(String name)
        {
            Column column;

            ColumnsDict.TryGetValue(name, out column);

            return column;
        }

        private static readonly String _selectCommandText = "SELECT IssuerID, OwningIssuer, Name, DemoOrgTraxID, RowID, RowCreated, RowVersion, RowStatus FROM Issuer";
        
        private static readonly String _insertCommandText = "INSERT INTO Issuer" +
              "(OwningIssuer, Name, DemoOrgTraxID, RowID, RowCreated, RowVersion, RowStatus)" +
              " VALUES (@OwningIssuer, @Name, @DemoOrgTraxID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        /// <summary>
        /// UPDATE sets every non-identity column and finds the row by IssuerID.
        /// </summary>
        private static readonly String _updateCommandText = "UPDATE Issuer" +
              " SET OwningIssuer = @OwningIssuer, Name = @Name, DemoOrgTraxID = @DemoOrgTraxID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IssuerID = @IssuerID";
        private static readonly String _deleteCommandText = "DELETE FROM Issuer WHERE IssuerID = @IssuerID";

        public int DemoOrg()
        {
            // Returns the owning issuer's DemoOrgTraxID, or Int32.MinValue when no row has
            // OwningIssuer set. The owner lookup's rows stay loaded in the table afterwards.
            Issuer you = FillByOwner();
            return (you == null) ? Int32.MinValue : you.DemoOrgTraxID;
        }

        public Issuer FillByOwner()
        {
            Recycle();//forget everything.  fresh table now.
            // The value 1 for the Boolean column selects issuers flagged as owner. If several
            // match, only the first loaded row is returned.
            Parameter param = new Parameter(OwningIssuerCol, 1);
            AddSelectParameter(param);
            this.SelectWhereText = " WHERE " + param.Clause;
            Fill();
            return (DataTable.Rows.Count > 0) ? this[0] : null;
        }

        public Issuer FillByName(String name)
        {
            Recycle();//forget everything.  fresh table now.
            // When several issuers share the name, the first loaded row is returned; when none do,
            // the result is null.
            Parameter param = new Parameter(NameCol, name);
            AddSelectParameter(param);
            this.SelectWhereText = " WHERE " + param.Clause;
            Fill();
            return (DataTable.Rows.Count > 0) ? this[0] : null;
        }

        public void FillByPk(int[] issuerIDs)
        {
            Recycle();
            // A null or empty clause from the helper means no query runs, and the table stays as
            // Recycle left it.
            String clause = DataUtility.ArrayToSQLInString(Issuer.C_ISSUERID, issuerIDs);
            if (!String.IsNullOrEmpty(clause))
            {
                this.SelectWhereText = String.Format(" WHERE {0}", clause);
                Fill();
            }
        }
        /// <summary>
        /// Hands the static metadata and command texts to the base Table, then defines the
        /// in-memory columns in SELECT order.
        /// </summary>
        public IssuerTable() : base(_model, _tableName)
        {
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;

            this.Columns = ColumnsDict;
            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;
            this.DeleteCommandText = _deleteCommandText;

            _table.Columns.Add(new DataColumn(Issuer.C_ISSUERID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(Issuer.C_OWNINGISSUER, typeof(System.Boolean)));
            _table.Columns.Add(new DataColumn(Issuer.C_NAME, typeof(System.String)));
            _table.Columns.Add(new DataColumn(Issuer.C_DEMOORGTRAXID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(Issuer.C_ROWID, typeof(System.Guid)));
            // The Utc DateTimeMode keeps the row timestamps as UTC values.
            _table.Columns.Add(new DataColumn(Issuer.C_ROWCREATED, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(Issuer.C_ROWVERSION, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(Issuer.C_ROWSTATUS, typeof(System.String)));
        }

        /// <summary>
        /// Creates a new Issuer object for a new row in this table.
        /// The row, however, is not actually added to this table (yet).
        /// </summary>
        public Issuer NewRow()
        {
            DataRow row = _table.NewRow();
            Issuer obj = new Issuer(this, row);
            return obj;
        }

        /// <summary>
        /// Creates a row and registers it with the table through the base Add.
        /// </summary>
        public Issuer AddNewRow()
        {
            Issuer row = this.NewRow();
            this.Add(row);
            return row;
        }

        /// <summary>
        /// Each access builds a new wrapper over the same DataRow. An index outside the loaded rows
        /// throws from the DataRowCollection.
        /// </summary>
        public Issuer this[int idx]
        {
            get
            {
                DataRow row = DataTable.Rows[idx];
                Issuer obj = new Issuer(this, row);
                return obj;
            }
        }

        public Issuer SelectByPk(int IssuerID)
        {
            Issuer row = null;
            // Searches only the loaded rows, with the numeric key quoted in the filter expression.
            // A row is returned only when exactly one matches.
            DataRow[] rows = DataTable.Select(String.Format("IssuerID = '{0}'", IssuerID));
            if (rows != null && rows.Length == 1)
                row = new Issuer(this, rows[0]);
            return row;
        }
        #region for generating parameters

        /// <summary>
        /// Parameters follow the placeholder order of the INSERT text, and the identity column is
        /// not among them.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            this.AddParameter(command, OwningIssuerCol);
            this.AddParameter(command, NameCol);
            this.AddParameter(command, DemoOrgTraxIDCol);
            this.AddParameter(command, RowIDCol);
            this.AddParameter(command, RowCreatedCol);
            this.AddParameter(command, RowVersionCol);
            this.AddParameter(command, RowStatusCol);
        }

        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            this.AddParameter(command, OwningIssuerCol);
            this.AddParameter(command, NameCol);
            this.AddParameter(command, DemoOrgTraxIDCol);
            this.AddParameter(command, RowIDCol);
            this.AddParameter(command, RowCreatedCol);
            this.AddParameter(command, RowVersionCol);
            this.AddParameter(command, RowStatusCol);
            // IssuerIDCol comes last, matching its use in the WHERE clause of the UPDATE text.
            this.AddParameter(command, IssuerIDCol);
        }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            this.AddParameter(command, IssuerIDCol);
        }
        #endregion

        #region IMTable<Issuer> Members
        
        // The following properties and methods are strongly typed.

        /// <summary>
        /// Represents the rows in the table.
        /// </summary>
        public IList<Issuer> Rows
        {
            // Each access returns a new read-only view over the current DataTable rows. Assigning
            // through its indexer calls NotSupported.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<Issuer>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }
            public override Issuer this[int index]
            {
                get { return new Issuer(this.Table, this.Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }

        /// <summary>
        /// Builds a one-parameter WHERE on the identity column and loads the matches. Unlike the
        /// owner, name and ID-list lookups, it does not call Recycle first.
        /// </summary>
        public void FillByPk(int IssuerID)
        {
            Parameter param = new Parameter(IssuerIDCol, IssuerID);
            AddSelectParameter(param);
            this.SelectWhereText = " WHERE " + param.Clause;
            Fill();
        }

        #endregion

    }
}
