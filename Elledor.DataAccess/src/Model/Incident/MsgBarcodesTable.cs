/*
 * Keeps the MsgBarcodes table of the Incident model as an in-memory DataTable, and supplies the
 * SQL text and parameter lists for reading and writing it through the shared Table base class. The
 * static constructor builds the Column descriptors, the four command strings and the
 * name-to-column dictionary once. Each instance constructor copies these into base properties and
 * adds DataColumns in the same order as the SELECT list. FillByIdentity and FillByPk set a select
 * parameter and WHERE text, then call Fill. Loaded rows come back as MsgBarcodes wrappers through
 * the indexer, Rows and SelectByPk.
 */
using System.Data;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class MsgBarcodesTable : Elledor.DataAccess.Common.Table
    {
        /// <summary>
        /// Runs after the static constructor, so every static it hands to the base properties is
        /// already set.
        /// </summary>
        public MsgBarcodesTable() : base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;
            // add the columns
            _table.Columns.Add(new DataColumn(MsgBarcodes.C_MSGBARCODESID, typeof (int)));
            _table.Columns.Add(new DataColumn(MsgBarcodes.C_ITEMIDENTITY, typeof (string)));
            _table.Columns.Add(new DataColumn(MsgBarcodes.C_BARCODE, typeof (string)));
            _table.Columns.Add(new DataColumn(MsgBarcodes.C_HASHCODE, typeof (int)));
            _table.Columns.Add(new DataColumn(MsgBarcodes.C_ROWID, typeof (System.Guid)));
            // With DataSetDateTime.Utc the column keeps UTC values, so a local DateTime assigned
            // to RowCreated or RowVersion is converted rather than stored as given.
            _table.Columns.Add(new DataColumn(MsgBarcodes.C_ROWCREATED, typeof (System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MsgBarcodes.C_ROWVERSION, typeof (System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(MsgBarcodes.C_ROWSTATUS, typeof (string)));
        }
        /// <summary>
        /// Values run from 0 to 7 in the order the DataColumns are added above and the SELECT list
        /// names them. For example, ColumnIndex.Barcode is 2 and names the third column. Adding a
        /// column means changing all three in step.
        /// </summary>
        public enum ColumnIndex
        {
            MsgBarcodesID,
            ItemIdentity,
            Barcode,
            HashCode,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus,
        }
        private static readonly string _model;
        private static readonly string _tableName;
        private static readonly string _identityColumn;
        private static readonly string[] _primaryKeyColumns;

        #region Fields

        /// <summary>
        /// One descriptor per database column, shared by every instance; the parameter lists and
        /// FillBy methods pass these rather than raw names.
        /// </summary>
        internal static readonly Column MsgBarcodesIDCol;
        internal static readonly Column ItemIdentityCol;
        internal static readonly Column BarcodeCol;
        internal static readonly Column HashCodeCol;
        internal static readonly Column RowIDCol;
        internal static readonly Column RowCreatedCol;
        internal static readonly Column RowVersionCol;
        internal static readonly Column RowStatusCol;
        #endregion

        /// <summary>
        /// Maps each column-name constant to its descriptor using the default comparer, so lookups
        /// through GetColumn are case-sensitive.
        /// </summary>
        internal static readonly System.Collections.Generic.IDictionary<string, Column> ColumnsDict;

        /// <summary>
        /// Loads the rows whose ItemIdentity matches identity. Clear runs before the parameter and
        /// WHERE text are added, and Fill runs last so that it sees both.
        /// </summary>
        public void FillByIdentity( string identity )
        {
            Clear();
            // Add parameters for the WHERE clause
            var param0 = new Parameter( ItemIdentityCol, identity );
            AddSelectParameter( param0 );
            // The identity value travels in the Parameter object; only its Clause text goes into
            // the WHERE string.
            SelectWhereText = " WHERE " + param0.Clause ;

            Fill();
        }

        #region SQL Code
        private static readonly string _selectCommandText;
        private static readonly string _insertCommandText;
        private static readonly string _updateCommandText;
        private static readonly string _deleteCommandText;
        #endregion

        #region TypedTableBase

        #region Constructors

        #region Static Constructor
        /// <summary>
        /// Runs once, before the first instance is built or a static member is used, and fills
        /// every readonly static that the instance constructor and the overrides read.
        /// </summary>
        static MsgBarcodesTable()
        {
            #region Variable Initialization
            _model = "Incident";
            _tableName = "MsgBarcodes";
            _identityColumn = MsgBarcodes.C_MSGBARCODESID;
            _primaryKeyColumns = new[] { MsgBarcodes.C_MSGBARCODESID };
            // Arguments are the column name, a type name, the "@"-prefixed placeholder used in the
            // command text, a flag, a number and a second flag. The number is 256 for
            // ItemIdentity, 2048 for Barcode, 1 for RowStatus and 0 for the non-string columns.
            MsgBarcodesIDCol = new Column(MsgBarcodes.C_MSGBARCODESID, "Int32", 
                        "@" + MsgBarcodes.C_MSGBARCODESID, false, 0, false);
            ItemIdentityCol = new Column(MsgBarcodes.C_ITEMIDENTITY, "String", 
                        "@" + MsgBarcodes.C_ITEMIDENTITY, false, 256, false);
            BarcodeCol = new Column(MsgBarcodes.C_BARCODE, "String", 
                        "@" + MsgBarcodes.C_BARCODE, false, 2048, false);
            HashCodeCol = new Column(MsgBarcodes.C_HASHCODE, "Int32", 
                        "@" + MsgBarcodes.C_HASHCODE, false, 0, false);
            RowIDCol = new Column(MsgBarcodes.C_ROWID, "Guid", 
                        "@" + MsgBarcodes.C_ROWID, false, 0, false);
            RowCreatedCol = new Column(MsgBarcodes.C_ROWCREATED, "DateTime", 
                        "@" + MsgBarcodes.C_ROWCREATED, false, 0, false);
            RowVersionCol = new Column(MsgBarcodes.C_ROWVERSION, "DateTime", 
                        "@" + MsgBarcodes.C_ROWVERSION, false, 0, false);
            RowStatusCol = new Column(MsgBarcodes.C_ROWSTATUS, "String", 
                        "@" + MsgBarcodes.C_ROWSTATUS, false, 1, false);
            ColumnsDict = new System.Collections.Generic.Dictionary<string, Column>();
            #endregion
            #region Commands
            _selectCommandText = "SELECT MsgBarcodesID, ItemIdentity, Barcode, HashCode, RowID, RowCreated, RowVersion, RowStatus FROM MsgBarcodes";
            // MsgBarcodesID, the identity column, is left out of the column list, and
            // AddInsertParameters adds no parameter for it either.
            _insertCommandText = "INSERT INTO MsgBarcodes(ItemIdentity, Barcode, HashCode, RowID, RowCreated, RowVersion, RowStatus) VALUES (@ItemIdentity, @Barcode, @HashCode, @RowID, @RowCreated, @RowVersion, @RowStatus)";
            // Every non-key column is rewritten from the row, and the key only picks which row to
            // update; AddUpdateParameters follows this placeholder order.
            _updateCommandText = "UPDATE MsgBarcodes SET ItemIdentity = @ItemIdentity, Barcode = @Barcode, HashCode = @HashCode, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE MsgBarcodesID = @MsgBarcodesID";
            _deleteCommandText = "DELETE FROM MsgBarcodes WHERE MsgBarcodesID = @MsgBarcodesID";
            #endregion
            #region ColumnsDict
            ColumnsDict[MsgBarcodes.C_MSGBARCODESID] = MsgBarcodesIDCol;
            ColumnsDict[MsgBarcodes.C_ITEMIDENTITY] = ItemIdentityCol;
            ColumnsDict[MsgBarcodes.C_BARCODE] = BarcodeCol;
            ColumnsDict[MsgBarcodes.C_HASHCODE] = HashCodeCol;
            ColumnsDict[MsgBarcodes.C_ROWID] = RowIDCol;
            ColumnsDict[MsgBarcodes.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[MsgBarcodes.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[MsgBarcodes.C_ROWSTATUS] = RowStatusCol;
            #endregion
        }
        #endregion

        public static Column GetColumn( string name )
        {
            Column column;
            // TryGetValue leaves column null for an unknown name, so the method returns null
            // instead of throwing; a null name does throw ArgumentNullException.
            ColumnsDict.TryGetValue( name, out column );
            return column;
        }
        #endregion

//creates a new typed row     
        public MsgBarcodes NewRow()
        {
            // DataTable.NewRow only builds a detached row with this schema; the row is not in the
            // table until it is passed to Add, as AddNewRow does.
            var row = _table.NewRow();
            return new MsgBarcodes( this, row );
        }

        public MsgBarcodes AddNewRow()
        {
            var result = NewRow();
            Add( result );
            return result;
        }

        public MsgBarcodes this[int idx]
        {
            get
            {
                // Builds a new wrapper on every access, so two reads of the same index give
                // distinct MsgBarcodes objects over one DataRow.
                var row = DataTable.Rows[ idx ];
                var result = new MsgBarcodes( this, row );
                return result;
            }
        }

        public MsgBarcodes SelectByPk( int MsgBarcodesID )
        {
            MsgBarcodes result = null;
            // DataTable.Select filters only rows already loaded, not the database. For
            // MsgBarcodesID 42, the filter is "MsgBarcodesID = '42'".
            var rows = DataTable.Select( string.Format( "MsgBarcodesID = '{0}'", MsgBarcodesID ) );
            // Zero matches and more than one match both leave result null, so a null return does
            // not tell the two cases apart.
            if (rows != null && rows.Length == 1 )
                result = new MsgBarcodes( this, rows[0] );
            return result;
        }

        /// <summary>
        /// Adds every column except MsgBarcodesID, in the order of the INSERT placeholders.
        /// </summary>
        protected override void AddInsertParameters( System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn )
        {
            #region Code for AddInsertParameters
            AddParameter(command, ItemIdentityCol);
            AddParameter(command, BarcodeCol);
            AddParameter(command, HashCodeCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            #endregion
        }

        protected override void AddUpdateParameters( System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn )
        {
            #region Code for AddUpdateParameters
            AddParameter(command, ItemIdentityCol);
            AddParameter(command, BarcodeCol);
            AddParameter(command, HashCodeCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            // The key parameter comes last, after the SET values, matching its place at the end of
            // the UPDATE text.
            AddParameter(command, MsgBarcodesIDCol);
            #endregion
        }

        protected override void AddDeleteParameters( System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn )
        {
            #region Code for AddDeleteParameters
            // Only the key is needed, since DELETE matches on MsgBarcodesID alone.
            AddParameter(command, MsgBarcodesIDCol);
            #endregion
        }

        public System.Collections.Generic.IList<MsgBarcodes> Rows
        {
            // Returns a fresh wrapper on each call. The wrapper reads rows through the table when
            // indexed rather than holding a snapshot.
            get { return new TypedReadOnlyTableWrapper( this ); }
        }
        //subtype of ReadOnlyTableWrapper where T = MsgBarcodes    
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<MsgBarcodes>
        {
            public TypedReadOnlyTableWrapper( Table table ) : base( table ) { }
            
            public override MsgBarcodes this[ int index ]
            {
                get { return new MsgBarcodes( Table, Table.DataTable.Rows[ index ] ); }
                // The setter only calls NotSupported, so rows cannot be replaced through this
                // list.
                set { NotSupported(); }
            }
        }
        /// <summary>
        /// Loads the row whose MsgBarcodesID equals the argument. The value is carried by the
        /// Parameter, and Fill runs once the WHERE text is set.
        /// </summary>
        public void FillByPk(int MsgBarcodesID)
        {
            // Add parameters for the WHERE clause
            var param0 = new Parameter(MsgBarcodesIDCol, MsgBarcodesID);
            AddSelectParameter(param0);
            SelectWhereText = " WHERE " + param0.Clause;
            
            Fill();
        }

#endregion
    }
}
