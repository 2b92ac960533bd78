/*
 * Maps the TraxLocation database table. Static Column descriptors record each column's name, type,
 * parameter name, nullability and length, and a static constructor registers them in a name-keyed
 * dictionary that every instance shares. Each instance gives the base Table its model and table
 * names, key columns, that dictionary and fixed SELECT, INSERT, UPDATE and DELETE texts, then
 * builds an in-memory DataTable schema. Rows come back as TraxLocation wrappers through NewRow, an
 * indexer and a read-only list; SelectByPk searches loaded rows, while FillByPk loads by key. The
 * Add*Parameters overrides bind Column descriptors to commands in the order their placeholders
 * appear in the SQL texts.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Represents the TraxLocation table and contains column definitions, etc.
    /// </summary>
    public class TraxLocationTable : Table
    {
        /// <summary>
        /// These four values are set once in the static constructor rather than by initializers;
        /// the instance constructor passes _model and _tableName to the base and copies the other
        /// two into IdentityColumn and PrimaryKeyColumns.
        /// </summary>
        private static readonly string _model;
        private static readonly string _tableName;
        private static readonly string _identityColumn;
        /// <summary>
        /// Holds TraxID alone, the same column the UPDATE and DELETE WHERE clauses and SelectByPk
        /// filter on.
        /// </summary>
        private static readonly string[] _primaryKeyColumns;

        // Column Definitions
        internal static readonly Column TraxIDCol = new Column(
            TraxLocation.C_TRAXID,      // name
            "Int32",                    // dataType
            "@" + TraxLocation.C_TRAXID,  // paramName
            false,                      // nullable
            0,                          // maxLength
            false                       // isIdentity
        );
        
        /// <summary>
        /// Every column follows the TraxIDCol pattern: name and parameter name come from the
        /// TraxLocation constants, and the parameter name is the column name prefixed by @, which
        /// has to match the placeholders in the command texts below.
        /// </summary>
        internal static readonly Column NIMSTypeCol = new Column(
            TraxLocation.C_NIMSTYPE,    // name
            "Int32",                    // dataType
            "@" + TraxLocation.C_NIMSTYPE,  // paramName
            true,                       // nullable
            0,                          // maxLength
            false                       // isIdentity
        );
        
        /// <summary>
        /// Latitude and Longitude map to Decimal and, like the other non-string columns, carry a
        /// maxLength of 0; only the String columns carry a positive length.
        /// </summary>
        internal static readonly Column LatitudeCol = new Column(
            TraxLocation.C_LATITUDE,    // name
            "Decimal",                  // dataType
            "@" + TraxLocation.C_LATITUDE,  // paramName
            true,                       // nullable
            0,                          // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column LongitudeCol = new Column(
            TraxLocation.C_LONGITUDE,   // name
            "Decimal",                  // dataType
            "@" + TraxLocation.C_LONGITUDE,  // paramName
            true,                       // nullable
            0,                          // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column StatusCodeCol = new Column(
            TraxLocation.C_STATUSCODE,  // name
            "Int32",                    // dataType
            "@" + TraxLocation.C_STATUSCODE,  // paramName
            true,                       // nullable
            0,                          // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column DeployableCol = new Column(
            TraxLocation.C_DEPLOYABLE,  // name
            "Boolean",                  // dataType
            "@" + TraxLocation.C_DEPLOYABLE,  // paramName
            true,                       // nullable
            0,                          // maxLength
            false                       // isIdentity
        );
        
        /// <summary>
        /// Address1 allows 150 characters while Address2 and City allow 30; in the row classes
        /// shown, string setters pass the matching table column's MaximumLength to SetField, so
        /// these numbers are where a length limit is defined.
        /// </summary>
        internal static readonly Column Address1Col = new Column(
            TraxLocation.C_ADDRESS1,    // name
            "String",                   // dataType
            "@" + TraxLocation.C_ADDRESS1,  // paramName
            true,                       // nullable
            150,                        // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column Address2Col = new Column(
            TraxLocation.C_ADDRESS2,    // name
            "String",                   // dataType
            "@" + TraxLocation.C_ADDRESS2,  // paramName
            true,                       // nullable
            30,                         // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column CityCol = new Column(
            TraxLocation.C_CITY,        // name
            "String",                   // dataType
            "@" + TraxLocation.C_CITY,  // paramName
            true,                       // nullable
            30,                         // maxLength
            false                       // isIdentity
        );
        
        /// <summary>
        /// StateCode and CountryCode are two-character values, and PostalCode allows 10.
        /// </summary>
        internal static readonly Column StateCodeCol = new Column(
            TraxLocation.C_STATECODE,   // name
            "String",                   // dataType
            "@" + TraxLocation.C_STATECODE,  // paramName
            true,                       // nullable
            2,                          // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column CountryCodeCol = new Column(
            TraxLocation.C_COUNTRYCODE, // name
            "String",                   // dataType
            "@" + TraxLocation.C_COUNTRYCODE,  // paramName
            true,                       // nullable
            2,                          // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column PostalCodeCol = new Column(
            TraxLocation.C_POSTALCODE,  // name
            "String",                   // dataType
            "@" + TraxLocation.C_POSTALCODE,  // paramName
            true,                       // nullable
            10,                         // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column Contact1NameFirstCol = new Column(
            TraxLocation.C_CONTACT1NAMEFIRST,  // name
            "String",                   // dataType
            "@" + TraxLocation.C_CONTACT1NAMEFIRST,  // paramName
            true,                       // nullable
            25,                         // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column Contact1NameLastCol = new Column(
            TraxLocation.C_CONTACT1NAMELAST,  // name
            "String",                   // dataType
            "@" + TraxLocation.C_CONTACT1NAMELAST,  // paramName
            true,                       // nullable
            25,                         // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column Contact1PhoneCol = new Column(
            TraxLocation.C_CONTACT1PHONE,  // name
            "String",                   // dataType
            "@" + TraxLocation.C_CONTACT1PHONE,  // paramName
            true,                       // nullable
            20,                         // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column Contact2NameFirstCol = new Column(
            TraxLocation.C_CONTACT2NAMEFIRST,  // name
            "String",                   // dataType
            "@" + TraxLocation.C_CONTACT2NAMEFIRST,  // paramName
            true,                       // nullable
            25,                         // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column Contact2NameLastCol = new Column(
            TraxLocation.C_CONTACT2NAMELAST,  // name
            "String",                   // dataType
            "@" + TraxLocation.C_CONTACT2NAMELAST,  // paramName
            true,                       // nullable
            25,                         // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column Contact2PhoneCol = new Column(
            TraxLocation.C_CONTACT2PHONE,  // name
            "String",                   // dataType
            "@" + TraxLocation.C_CONTACT2PHONE,  // paramName
            true,                       // nullable
            20,                         // maxLength
            false                       // isIdentity
        );
        
        /// <summary>
        /// RowID, RowCreated, RowVersion and RowStatus are declared non-nullable, as is TraxID;
        /// every other column allows nulls.
        /// </summary>
        internal static readonly Column RowIDCol = new Column(
            TraxLocation.C_ROWID,       // name
            "Guid",                     // dataType
            "@" + TraxLocation.C_ROWID,  // paramName
            false,                      // nullable
            0,                          // maxLength
            false                       // isIdentity
        );
        
        /// <summary>
        /// RowCreated and RowVersion are DateTime columns whose DataTable counterparts the instance
        /// constructor puts in UTC mode.
        /// </summary>
        internal static readonly Column RowCreatedCol = new Column(
            TraxLocation.C_ROWCREATED,  // name
            "DateTime",                 // dataType
            "@" + TraxLocation.C_ROWCREATED,  // paramName
            false,                      // nullable
            0,                          // maxLength
            false                       // isIdentity
        );
        
        internal static readonly Column RowVersionCol = new Column(
            TraxLocation.C_ROWVERSION,  // name
            "DateTime",                 // dataType
            "@" + TraxLocation.C_ROWVERSION,  // paramName
            false,                      // nullable
            0,                          // maxLength
            false                       // isIdentity
        );
        
        /// <summary>
        /// RowStatus is a single-character string and cannot be null.
        /// </summary>
        internal static readonly Column RowStatusCol = new Column(
            TraxLocation.C_ROWSTATUS,   // name
            "String",                   // dataType
            "@" + TraxLocation.C_ROWSTATUS,  // paramName
            false,                      // nullable
            1,                          // maxLength
            false                       // isIdentity
        );
        
        /// <summary>
        /// Keyed by the same name constants used for each Column's name; the Dictionary's default
        /// comparer makes lookups ordinal and case-sensitive. It is filled in the static
        /// constructor and handed to every instance through Columns.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict =
            new Dictionary<string, Column>();
        
        /// <summary>
        /// Static field initializers, including every Column above and the command texts below, run
        /// in textual order before this body, so the Col fields already exist when they go into
        /// ColumnsDict. The dictionary ends up with 22 entries, one per column, matching the 22
        /// ColumnIndex values.
        /// </summary>
        static TraxLocationTable()
        {
            _model = "Incident";
            _tableName = "TraxLocation";
            _identityColumn = "";
            _primaryKeyColumns = new string[]
                { TraxLocation.C_TRAXID };
            
            // Define Columns Dictionary
            ColumnsDict[TraxLocation.C_TRAXID] = TraxIDCol;
            // Indexer assignment rather than Add means a repeated key would replace the earlier
            // entry instead of throwing.
            ColumnsDict[TraxLocation.C_NIMSTYPE] = NIMSTypeCol;
            ColumnsDict[TraxLocation.C_LATITUDE] = LatitudeCol;
            ColumnsDict[TraxLocation.C_LONGITUDE] = LongitudeCol;
            ColumnsDict[TraxLocation.C_STATUSCODE] = StatusCodeCol;
            ColumnsDict[TraxLocation.C_DEPLOYABLE] = DeployableCol;
            ColumnsDict[TraxLocation.C_ADDRESS1] = Address1Col;
            ColumnsDict[TraxLocation.C_ADDRESS2] = Address2Col;
            ColumnsDict[TraxLocation.C_CITY] = CityCol;
            ColumnsDict[TraxLocation.C_STATECODE] = StateCodeCol;
            ColumnsDict[TraxLocation.C_COUNTRYCODE] = CountryCodeCol;
            ColumnsDict[TraxLocation.C_POSTALCODE] = PostalCodeCol;
            ColumnsDict[TraxLocation.C_CONTACT1NAMEFIRST] = Contact1NameFirstCol;
            ColumnsDict[TraxLocation.C_CONTACT1NAMELAST] = Contact1NameLastCol;
            ColumnsDict[TraxLocation.C_CONTACT1PHONE] = Contact1PhoneCol;
            ColumnsDict[TraxLocation.C_CONTACT2NAMEFIRST] = Contact2NameFirstCol;
            ColumnsDict[TraxLocation.C_CONTACT2NAMELAST] = Contact2NameLastCol;
            ColumnsDict[TraxLocation.C_CONTACT2PHONE] = Contact2PhoneCol;
            ColumnsDict[TraxLocation.C_ROWID] = RowIDCol;
            ColumnsDict[TraxLocation.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[TraxLocation.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[TraxLocation.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Looks a column up by name with TryGetValue, so an unknown name returns the default that
        /// TryGetValue leaves in column instead of throwing; a null name still throws
        /// ArgumentNullException from the dictionary.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column column;
            ColumnsDict.TryGetValue(name, out column);
            return column;
        }

        // Enumerations
        public enum ColumnIndex
        {
            /// <summary>
            /// Each value is the column's ordinal in the DataTable schema built by the instance
            /// constructor and in the SELECT list; a new column has to take the same position in
            /// both, and also be added to the INSERT and UPDATE texts and their parameter lists.
            /// </summary>
            TraxID = 0,
            NIMSType = 1,
            Latitude = 2,
            Longitude = 3,
            StatusCode = 4,
            Deployable = 5,
            Address1 = 6,
            Address2 = 7,
            City = 8,
            StateCode = 9,
            CountryCode = 10,
            PostalCode = 11,
            Contact1NameFirst = 12,
            Contact1NameLast = 13,
            Contact1Phone = 14,
            Contact2NameFirst = 15,
            Contact2NameLast = 16,
            Contact2Phone = 17,
            RowID = 18,
            RowCreated = 19,
            RowVersion = 20,
            RowStatus = 21
        }

        /// <summary>
        /// The columns are listed in the same order as the ColumnIndex values and the DataTable schema built
        /// in the constructor.
        /// </summary>
        private static readonly string _selectCommandText =
            "SELECT" +
            " TraxID" +
            ", NIMSType" +
            ", Latitude" +
            ", Longitude" +
            ", StatusCode" +
            ", Deployable" +
            ", Address1" +
            ", Address2" +
            ", City" +
            ", StateCode" +
            ", CountryCode" +
            ", PostalCode" +
            ", Contact1NameFirst" +
            ", Contact1NameLast" +
            ", Contact1Phone" +
            ", Contact2NameFirst" +
            ", Contact2NameLast" +
            ", Contact2Phone" +
            ", RowID" +
            ", RowCreated" +
            ", RowVersion" +
            ", RowStatus" +
            " FROM TraxLocation";

        /// <summary>
        /// The column list and the VALUES placeholders pair up one-to-one in the same order, and
        /// AddInsertParameters binds the descriptors in that order too.
        /// </summary>
        private static readonly string _insertCommandText =
            "INSERT INTO " +
                "TraxLocation(" + 
                  "TraxID" +
                ", NIMSType" +
                ", Latitude" +
                ", Longitude" +
                ", StatusCode" +
                ", Deployable" +
                ", Address1" +
                ", Address2" +
                ", City" +
                ", StateCode" +
                ", CountryCode" +
                ", PostalCode" +
                ", Contact1NameFirst" +
                ", Contact1NameLast" +
                ", Contact1Phone" +
                ", Contact2NameFirst" +
                ", Contact2NameLast" +
                ", Contact2Phone" +
                ", RowID" +
                ", RowCreated" +
                ", RowVersion" +
                ", RowStatus) " +
            "VALUES (" + 
                  "@TraxID" +
                ", @NIMSType" +
                ", @Latitude" +
                ", @Longitude" +
                ", @StatusCode" +
                ", @Deployable" +
                ", @Address1" +
                ", @Address2" +
                ", @City" +
                ", @StateCode" +
                ", @CountryCode" +
                ", @PostalCode" +
                ", @Contact1NameFirst" +
                ", @Contact1NameLast" +
                ", @Contact1Phone" +
                ", @Contact2NameFirst" +
                ", @Contact2NameLast" +
                ", @Contact2Phone" +
                ", @RowID" +
                ", @RowCreated" +
                ", @RowVersion" +
                ", @RowStatus)";

        /// <summary>
        /// Sets every column except TraxID, including RowID and RowCreated, and finds the row by
        /// TraxID alone, so TraxID's placeholder appears only in the WHERE clause at the end.
        /// </summary>
        private static readonly string _updateCommandText =
            "UPDATE TraxLocation SET" + 
                " NIMSType = @NIMSType" +
                ", Latitude = @Latitude" +
                ", Longitude = @Longitude" +
                ", StatusCode = @StatusCode" +
                ", Deployable = @Deployable" +
                ", Address1 = @Address1" +
                ", Address2 = @Address2" +
                ", City = @City" +
                ", StateCode = @StateCode" +
                ", CountryCode = @CountryCode" +
                ", PostalCode = @PostalCode" +
                ", Contact1NameFirst = @Contact1NameFirst" +
                ", Contact1NameLast = @Contact1NameLast" +
                ", Contact1Phone = @Contact1Phone" +
                ", Contact2NameFirst = @Contact2NameFirst" +
                ", Contact2NameLast = @Contact2NameLast" +
                ", Contact2Phone = @Contact2Phone" +
                ", RowID = @RowID" +
                ", RowCreated = @RowCreated" +
                ", RowVersion = @RowVersion" +
                ", RowStatus = @RowStatus"+
                " WHERE TraxID = @TraxID";

        /// <summary>
        /// Deletes by primary key only.
        /// </summary>
        private static readonly string _deleteCommandText =
            "DELETE FROM TraxLocation WHERE TraxID = @TraxID";

        /// <summary>
        /// Runs the base constructor with the model and table names, then attaches the shared
        /// static metadata and command texts before defining the columns of _table, the inherited
        /// DataTable that NewRow draws rows from.
        /// </summary>
        public TraxLocationTable()
            : base(_model, _tableName)
        {
            // Set special properties
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;

            // Setup locally managed objects
            this.Columns = ColumnsDict;
            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;
            this.DeleteCommandText = _deleteCommandText;

            // Define schema for disconnected dataset
            _table.Columns.Add(new DataColumn(TraxLocation.C_TRAXID, typeof(System.Int32)));
            // The DataTable columns are added in the same order as the ColumnIndex enum, so index 1 is
            // NIMSType, and so on.
            _table.Columns.Add(new DataColumn(TraxLocation.C_NIMSTYPE, typeof(System.Int32)));
            // Each DataColumn's .NET type matches the dataType string of its Column descriptor,
            // for example Decimal for Latitude and Boolean for Deployable.
            _table.Columns.Add(new DataColumn(TraxLocation.C_LATITUDE, typeof(System.Decimal)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_LONGITUDE, typeof(System.Decimal)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_STATUSCODE, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_DEPLOYABLE, typeof(System.Boolean)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_ADDRESS1, typeof(System.String)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_ADDRESS2, typeof(System.String)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_CITY, typeof(System.String)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_STATECODE, typeof(System.String)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_COUNTRYCODE, typeof(System.String)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_POSTALCODE, typeof(System.String)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_CONTACT1NAMEFIRST, typeof(System.String)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_CONTACT1NAMELAST, typeof(System.String)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_CONTACT1PHONE, typeof(System.String)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_CONTACT2NAMEFIRST, typeof(System.String)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_CONTACT2NAMELAST, typeof(System.String)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_CONTACT2PHONE, typeof(System.String)));
            _table.Columns.Add(new DataColumn(TraxLocation.C_ROWID, typeof(System.Guid)));
            // DataSetDateTime.Utc makes RowCreated hold its DateTime values as UTC; RowVersion
            // gets the same setting on the next line.
            _table.Columns.Add(new DataColumn(TraxLocation.C_ROWCREATED, typeof(System.DateTime)){DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(TraxLocation.C_ROWVERSION, typeof(System.DateTime)){DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(TraxLocation.C_ROWSTATUS, typeof(System.String)));
        }

        // Gets a new Row with the schema of this table
        public TraxLocation NewRow()
        {
            // _table.NewRow returns a detached DataRow with this schema; it is not part of the
            // table until it is added.
            DataRow row = _table.NewRow();
            return new TraxLocation(this, row);
        }

        public TraxLocation AddNewRow()
        {
            // Creates a row through NewRow and passes it to the base Add, returning the same
            // wrapper so the caller can fill in its fields afterwards.
            TraxLocation row = NewRow();
            Add(row);
            return row;
        }

        // You C# folk need this to make a typed ReadOnly table.
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxLocation>
        {
            /// <summary>
            /// Gives the base wrapper the table; every read wraps the current DataTable row as a
            /// TraxLocation.
            /// </summary>
            public TypedReadOnlyTableWrapper(Table table) : base(table)
            {
            }

            /// <summary>
            /// Each read creates a new TraxLocation around the DataRow at that index, and writes go
            /// to NotSupported, which keeps the list read-only.
            /// </summary>
            public override TraxLocation this[int index]
            {
                get
                {
                    return new TraxLocation(Table, Table.DataTable.Rows[index]);
                }
                // Not supported in ReadOnly
                set
                {
                    NotSupported();
                }
            }
        }
        //  This is needed for the typed ReadOnly table.
        public TraxLocation this[int idx]
        {
            get
            {
                // DataTable.Rows[idx] throws IndexOutOfRangeException outside 0..Count-1; each
                // call builds a fresh TraxLocation, so two reads of one index give different
                // wrapper objects over the same DataRow.
                DataRow dataRow = DataTable.Rows[idx];
                TraxLocation row = new TraxLocation(this, dataRow);
                return row;
            }
        }

        // For VB.NET you'll need this to make it behave like a VB.NET Collection
        public IList<TraxLocation> Rows
        {
            // Builds a new wrapper on each access; it reads the DataTable when indexed, so it sees
            // rows added after it was obtained rather than a snapshot.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        /// <summary>
        /// Searches only rows already loaded into DataTable, with no database call. For TraxID 42
        /// the filter is TraxID = '42'. Select with only a filter skips deleted rows, and a wrapper
        /// is returned only when exactly one row matches, otherwise null.
        /// </summary>
        public TraxLocation SelectByPk(Int32 TraxID)
        {
            TraxLocation row = null;
            DataRow[] rows = DataTable.Select(
                string.Format("TraxID = '{0}'"
                ,TraxID));
            if (rows != null && rows.Length == 1) row = new TraxLocation(this, rows[0]);
            return row;
        }
        
        public void FillByPk(Int32 TraxID)
        {
            // The key parameter is registered for the select command and the WHERE text is set
            // from its Clause before Fill() runs, so both are in place when the fill happens.
            Parameter param = new Parameter(TraxIDCol, TraxID);
            AddSelectParameter(param);
            SelectWhereText = " WHERE " + param.Clause;
            Fill();
        }

        
        /// <summary>
        /// Binds all 22 columns in the same order as the INSERT column list and its VALUES
        /// placeholders.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, TraxIDCol);
            AddParameter(command, NIMSTypeCol);
            AddParameter(command, LatitudeCol);
            AddParameter(command, LongitudeCol);
            AddParameter(command, StatusCodeCol);
            AddParameter(command, DeployableCol);
            AddParameter(command, Address1Col);
            AddParameter(command, Address2Col);
            AddParameter(command, CityCol);
            AddParameter(command, StateCodeCol);
            AddParameter(command, CountryCodeCol);
            AddParameter(command, PostalCodeCol);
            AddParameter(command, Contact1NameFirstCol);
            AddParameter(command, Contact1NameLastCol);
            AddParameter(command, Contact1PhoneCol);
            AddParameter(command, Contact2NameFirstCol);
            AddParameter(command, Contact2NameLastCol);
            AddParameter(command, Contact2PhoneCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }

        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, NIMSTypeCol);
            AddParameter(command, LatitudeCol);
            AddParameter(command, LongitudeCol);
            AddParameter(command, StatusCodeCol);
            AddParameter(command, DeployableCol);
            AddParameter(command, Address1Col);
            AddParameter(command, Address2Col);
            AddParameter(command, CityCol);
            AddParameter(command, StateCodeCol);
            AddParameter(command, CountryCodeCol);
            AddParameter(command, PostalCodeCol);
            AddParameter(command, Contact1NameFirstCol);
            AddParameter(command, Contact1NameLastCol);
            AddParameter(command, Contact1PhoneCol);
            AddParameter(command, Contact2NameFirstCol);
            AddParameter(command, Contact2NameLastCol);
            AddParameter(command, Contact2PhoneCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, TraxIDCol);
        }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, TraxIDCol);
        }

    }
}
