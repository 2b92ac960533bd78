/*
 * Maps the ServiceEndPoint table to an in-memory DataTable and back, giving each issuer a set of
 * URLs keyed by endpoint type. The Fill methods set a WHERE clause from bound parameters and load
 * rows. The Select methods then filter only the rows already loaded and wrap each one in a
 * ServiceEndPoint. ResolveEndPoints ties these together: it loads an issuer's rows, then adds,
 * edits or deletes one row per endpoint type to match the given URLs, and writes back with Update
 * only when something changed. Static column descriptors and SQL text are shared by all instances
 * and handed to each one in the constructor.
 */
#pragma warning disable 0619, 0612, 0168, 0219, 0193, 0108

using System;
using System.Data.Common;
using System.Data;
using System.Collections.Generic;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Typed table whose rows are ServiceEndPoint wrappers over the shared DataTable. The command
    /// texts, parameter lists and DataColumns below must all name the same columns.
    /// </summary>
    public class ServiceEndPointTable : Table
    {
        /// <summary>
        /// Type names stored in the ServiceEndPointType column. ResolveEndPoints builds its
        /// dictionary from these five values, so a type listed here is reconciled only if it is
        /// also added there.
        /// </summary>
        public class ServiceEndPointTypes
        {
            public const string ResourceMgr = "ResourceMgr";
            public const string Authenticate = "Authenticate";
            public const string OAuth2 = "OAuth2";
            public const string XMPP = "XMPP";
            public const string intertrax = "intertrax";
        }
        /// <summary>
        /// Loads the rows of one issuer into this table. The issuer ID goes in as a bound parameter
        /// whose Clause becomes the WHERE text.
        /// </summary>
        public void FillByIssuer(int issuerID)
        {
            Recycle();
            var param = new Parameter(IssuerIDCol, issuerID);
            AddSelectParameter(param);
            this.SelectWhereText = " WHERE " + param.Clause;
            this.Fill();
        }

        /// <summary>
        /// Loads the rows that match both issuer and type, and returns the first as a
        /// ServiceEndPoint, or null when none match. If several match, only row 0 is returned, and
        /// the rest stay loaded in the table.
        /// </summary>
        public ServiceEndPoint FillByIssuerEndPoint(int issuerID, string serviceEndPointType)
        {
            Recycle();
            var param = new Parameter(IssuerIDCol, issuerID);
            AddSelectParameter(param);
            var param2 = new Parameter(ServiceEndPointTypeCol, serviceEndPointType);
            AddSelectParameter(param2);
            this.SelectWhereText = " WHERE " + param.Clause + " AND " + param2.Clause;
            this.Fill();
            return DataTable.Rows.Count > 0 ? this[0] : null;
        }

        /// <summary>
        /// Builds one clause with DataUtility from the issuer column name and the given IDs. When
        /// the helper returns null or empty, Fill is not called at all.
        /// </summary>
        public void FillByIssuers(int[] issuerIDs)
        {
            Recycle();
            string issuers = DataUtility.ArrayToSQLInString<int>(ServiceEndPoint.C_ISSUERID, issuerIDs);
            if (!string.IsNullOrEmpty(issuers))
            {
                this.SelectWhereText = string.Format(" WHERE {0}", issuers);
                this.Fill();
            }
        }

        public ServiceEndPoint[] SelectByIssuer(int issuerID)
        {
            // Stays null, not an empty array, when no row matches, so callers must check for null
            // before using the result.
            ServiceEndPoint[] APs = null;
            // Filters only rows already in the DataTable, not the database, so a Fill must come
            // first. The int is formatted straight into the filter expression, so issuer 7 gives
            // "<issuer column> = 7".
            DataRow[] rows = DataTable.Select(string.Format("{0} = {1}", ServiceEndPoint.C_ISSUERID, issuerID));
            if (rows != null && rows.Length > 0)
            {
                APs = new ServiceEndPoint[rows.Length];
                for (int idx = 0; idx < rows.Length; idx++)
                {
                    APs[idx] = new ServiceEndPoint(this, rows[idx]);
                }
            }
            return APs;
        }

        public ServiceEndPoint[] SelectByEndPointType(string serviceEndPointType)
        {
            ServiceEndPoint[] APs = null;
            // The type string goes through DataUtility.SqlString before it joins the filter
            // expression, because DataTable.Select expects string literals to be quoted.
            DataRow[] rows = DataTable.Select(string.Format("{0} = {1}", ServiceEndPoint.C_SERVICEENDPOINTTYPE, DataUtility.SqlString(serviceEndPointType)));
            if (rows != null && rows.Length > 0)
            {
                APs = new ServiceEndPoint[rows.Length];
                for (int idx = 0; idx < rows.Length; idx++)
                {
                    APs[idx] = new ServiceEndPoint(this, rows[idx]);
                }
            }
            return APs;
        }

        /// <summary>
        /// Combines the issuer and type filters of the two methods above. ResolveEndPoints relies
        /// on it to find the current rows for one issuer and type, and gets null when there are
        /// none.
        /// </summary>
        public ServiceEndPoint[] SelectByIssuerEndPointType(int IssuerID, string serviceEndPointType)
        {
            ServiceEndPoint[] APs = null;
            DataRow[] rows = DataTable.Select(string.Format("{0} = {1} AND {2} = {3}", ServiceEndPoint.C_SERVICEENDPOINTTYPE, DataUtility.SqlString(serviceEndPointType), ServiceEndPoint.C_ISSUERID, IssuerID));
            if (rows != null && rows.Length > 0)
            {
                APs = new ServiceEndPoint[rows.Length];
                for (int idx = 0; idx < rows.Length; idx++)
                {
                    APs[idx] = new ServiceEndPoint(this, rows[idx]);
                }
            }
            return APs;
        }

        /// <summary>
        /// Creates a fresh table, assigns the caller's transaction to it before loading that
        /// issuer's rows, then reconciles them through the other overload.
        /// </summary>
        public static bool ResolveEndPoints(DbTransaction trans, int issuerID, string ResourceMgrSvcEndpoint, string AuthorizationHandler, string OAuth2Handler, string XMPPEndpoint, string intertraxendpoint)
        {
            ServiceEndPointTable serviceEndPointTable = new ServiceEndPointTable();
            serviceEndPointTable.Transaction = trans;
            serviceEndPointTable.FillByIssuer(issuerID);
            return ResolveEndPoints(serviceEndPointTable, issuerID, ResourceMgrSvcEndpoint, AuthorizationHandler, OAuth2Handler, XMPPEndpoint, intertraxendpoint);
        }

        /// <summary>
        /// Reconciles an issuer's loaded rows with the five given URLs, and returns true if it
        /// added, changed or deleted any row. The table must already hold that issuer's rows,
        /// because every lookup is in memory. A stored row that was not loaded would be added again
        /// as new.
        /// </summary>
        public static bool ResolveEndPoints(ServiceEndPointTable serviceEndPointTable, int issuerID, string ResourceMgrSvcEndpoint, string AuthorizationHandler, string OAuth2Handler, string XMPPEndpoint, string intertraxendpoint)
        {            
            bool updated = false;

            // Authenticate and OAuth2 keep their URLs only while a ResourceMgr URL is given. For
            // example, with ResourceMgrSvcEndpoint empty and AuthorizationHandler set, the
            // Authenticate entry becomes empty, and any stored Authenticate row is deleted.
            Dictionary<string, string> endpoints = new Dictionary<string, string>();
            endpoints.Add(ServiceEndPointTable.ServiceEndPointTypes.ResourceMgr, ResourceMgrSvcEndpoint);
            endpoints.Add(ServiceEndPointTable.ServiceEndPointTypes.Authenticate, string.IsNullOrEmpty(ResourceMgrSvcEndpoint) ? string.Empty : AuthorizationHandler);
            endpoints.Add(ServiceEndPointTable.ServiceEndPointTypes.OAuth2, string.IsNullOrEmpty(ResourceMgrSvcEndpoint) ? string.Empty : OAuth2Handler);
            endpoints.Add(ServiceEndPointTable.ServiceEndPointTypes.XMPP, XMPPEndpoint);
            endpoints.Add(ServiceEndPointTable.ServiceEndPointTypes.intertrax, intertraxendpoint);

            ServiceEndPoint row;
            ServiceEndPoint[] rows;

            foreach (string endpoint in endpoints.Keys)
            {
                row = null;
                rows = serviceEndPointTable.SelectByIssuerEndPointType(issuerID, endpoint);
                // A null or empty URL means the type should not exist: every matching row is
                // marked deleted, and the loop moves on to the next type.
                if (string.IsNullOrEmpty(endpoints[endpoint]))
                {
                    if (rows != null && rows.Length > 0)
                    {
                        // The raw DataRows are selected again because Delete is a DataRow method,
                        // while rows holds ServiceEndPoint wrappers. Select skips deleted rows by
                        // default, so a later lookup no longer sees them.
                        DataRow[] dataRows = serviceEndPointTable.DataTable.Select(string.Format("{0} = {1} AND {2} = {3}", ServiceEndPoint.C_SERVICEENDPOINTTYPE, DataUtility.SqlString(endpoint), ServiceEndPoint.C_ISSUERID, issuerID));
                        for (int idx = dataRows.Length - 1; idx >= 0; idx--)
                        {
                            updated = true;
                            dataRows[idx].Delete();
                        }
                    }
                    continue;
                }
                // With no row yet, a new one is added with issuer and type set. It counts as a
                // change even before its URL is filled in below.
                if (rows == null || rows.Length <= 0)
                {
                    updated = true;
                    row = serviceEndPointTable.AddNewRow();
                    row.IssuerID = issuerID;
                    row.ServiceEndPointType = endpoint;
                }
                else
                {
                    // If one issuer has several rows of the same type, only the first is kept in
                    // step; the others are left as they are.
                    row = rows[0];
                }
                if (row != null)
                {
                    // The URL is written only when it differs. Calling this twice with the same
                    // values therefore leaves updated false on the second call and skips the
                    // database write.
                    if (row.ServiceURL != endpoints[endpoint])
                    {
                        updated = true;
                        row.ServiceURL = endpoints[endpoint];
                    }
                }
            }

            // Update runs once, after all five types are handled, so the adds, edits and deletes
            // go out together.
            if (updated)
            {
                serviceEndPointTable.Update();
            }

            return updated;
        }
        #region Column Declarations & Connection Properties
        /// <summary>
        /// Model and table names passed to the base Table constructor.
        /// </summary>
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "ServiceEndPoint";
        /// <summary>
        /// ServiceEndPointID is both the identity and the only key. Inserts leave it out, and
        /// updates and deletes target it.
        /// </summary>
        private static readonly string _identityColumn = ServiceEndPoint.C_SERVICEENDPOINTID;
        private static readonly string[] _primaryKeyColumns = new string[] { ServiceEndPoint.C_SERVICEENDPOINTID };

        /// <summary>
        /// Column descriptors shared by all instances. Each pairs a column name with a type name
        /// and a parameter name formed from "@" plus the column name, which matches the
        /// placeholders in the SQL below.
        /// </summary>
        internal static readonly Column ServiceEndPointIDCol = new Column(ServiceEndPoint.C_SERVICEENDPOINTID, "Int32", "@" + ServiceEndPoint.C_SERVICEENDPOINTID, false, 0, false);
        internal static readonly Column IssuerIDCol = new Column(ServiceEndPoint.C_ISSUERID, "Int32", "@" + ServiceEndPoint.C_ISSUERID, false, 0, false);
        internal static readonly Column ServiceEndPointTypeCol = new Column(ServiceEndPoint.C_SERVICEENDPOINTTYPE, "String", "@" + ServiceEndPoint.C_SERVICEENDPOINTTYPE, false, 25, false);
        internal static readonly Column ServiceURLCol = new Column(ServiceEndPoint.C_SERVICEURL, "String", "@" + ServiceEndPoint.C_SERVICEURL, false, 256, false);
        internal static readonly Column RowIDCol = new Column(ServiceEndPoint.C_ROWID, "Guid", "@" + ServiceEndPoint.C_ROWID, false, 0, false);
        internal static readonly Column RowCreatedCol = new Column(ServiceEndPoint.C_ROWCREATED, "DateTime", "@" + ServiceEndPoint.C_ROWCREATED, false, 0, false);
        internal static readonly Column RowVersionCol = new Column(ServiceEndPoint.C_ROWVERSION, "DateTime", "@" + ServiceEndPoint.C_ROWVERSION, false, 0, false);
        internal static readonly Column RowStatusCol = new Column(ServiceEndPoint.C_ROWSTATUS, "String", "@" + ServiceEndPoint.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// Name-to-Column map. The static constructor fills it once, and the instance constructor
        /// assigns it to each table's Columns.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
        #endregion

        #region SQL
        /// <summary>
        /// Lists all eight columns. The Fill methods supply the filter part separately through
        /// SelectWhereText.
        /// </summary>
        private static readonly string _selectCommandText = @"SELECT ServiceEndPointID, IssuerID, ServiceEndPointType, ServiceURL, RowID, RowCreated, RowVersion, RowStatus FROM ServiceEndPoint";
        /// <summary>
        /// Omits ServiceEndPointID because it is the identity column. Its @ names must match the
        /// parameters that AddInsertParameters binds.
        /// </summary>
        private static readonly string _insertCommandText = "INSERT INTO ServiceEndPoint(IssuerID, ServiceEndPointType, ServiceURL, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IssuerID, @ServiceEndPointType, @ServiceURL, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        private static readonly string _updateCommandText = "UPDATE ServiceEndPoint SET IssuerID = @IssuerID, ServiceEndPointType = @ServiceEndPointType, ServiceURL = @ServiceURL, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE ServiceEndPointID = @ServiceEndPointID";

        private static readonly string _deleteCommandText = "DELETE FROM ServiceEndPoint WHERE ServiceEndPointID = @ServiceEndPointID";
        #endregion

        #region Static Constructor
        /// <summary>
        /// Runs before any static member is used or any instance is built, so GetColumn and the
        /// constructor always see a filled ColumnsDict.
        /// </summary>
        static ServiceEndPointTable()
        {
            ColumnsDict[ServiceEndPoint.C_SERVICEENDPOINTID] = ServiceEndPointIDCol;
            ColumnsDict[ServiceEndPoint.C_ISSUERID] = IssuerIDCol;
            ColumnsDict[ServiceEndPoint.C_SERVICEENDPOINTTYPE] = ServiceEndPointTypeCol;
            ColumnsDict[ServiceEndPoint.C_SERVICEURL] = ServiceURLCol;
            ColumnsDict[ServiceEndPoint.C_ROWID] = RowIDCol;
            ColumnsDict[ServiceEndPoint.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[ServiceEndPoint.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[ServiceEndPoint.C_ROWSTATUS] = RowStatusCol;
        }
        #endregion

        #region Static GetColumn Method
        /// <summary>
        /// Returns null for an unknown name, because TryGetValue leaves col at its default on a
        /// miss.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column col;
            ColumnsDict.TryGetValue(name, out col);
            return col;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Hands the shared SQL and column map to the base table, then defines matching
        /// DataColumns, so the in-memory table has the same eight columns that the SELECT returns.
        /// </summary>
        public ServiceEndPointTable() : base(_model, _tableName)
        {
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;

            this.DeleteCommandText = _deleteCommandText;


            this._table.Columns.Add(new DataColumn(ServiceEndPoint.C_SERVICEENDPOINTID, typeof(int)));
            this._table.Columns.Add(new DataColumn(ServiceEndPoint.C_ISSUERID, typeof(int)));
            this._table.Columns.Add(new DataColumn(ServiceEndPoint.C_SERVICEENDPOINTTYPE, typeof(string)));
            this._table.Columns.Add(new DataColumn(ServiceEndPoint.C_SERVICEURL, typeof(string)));
            this._table.Columns.Add(new DataColumn(ServiceEndPoint.C_ROWID, typeof(Guid)));
            // RowCreated and RowVersion are held as UTC DateTimes.
            this._table.Columns.Add(new DataColumn(ServiceEndPoint.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            this._table.Columns.Add(new DataColumn(ServiceEndPoint.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            this._table.Columns.Add(new DataColumn(ServiceEndPoint.C_ROWSTATUS, typeof(string)));
        }
        #endregion

        /// <summary>
        /// Names for the eight columns, in the same order as the SELECT list.
        /// </summary>
        public enum Properties
        {
            ServiceEndPointID,
            IssuerID,
            ServiceEndPointType,
            ServiceURL,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus,
        }

        #region New Row Methods
        /// <summary>
        /// Makes a row with the table's schema but does not add it to the table; AddNewRow does
        /// both.
        /// </summary>
        public ServiceEndPoint NewRow()
        {
            DataRow dRow = _table.NewRow();
            return new ServiceEndPoint(this, dRow);
        }

        /// <summary>
        /// ResolveEndPoints uses this for each type that has no stored row.
        /// </summary>
        public ServiceEndPoint AddNewRow()
        {
            ServiceEndPoint row = NewRow();
            Add(row);
            return row;
        }
        #endregion

        #region this[int idx]
        /// <summary>
        /// Wraps the idx-th DataRow in a new ServiceEndPoint on every call. An out-of-range idx
        /// throws from the DataRowCollection indexer.
        /// </summary>
        public ServiceEndPoint this[int idx]
        {
            get
            {
                DataRow dRow = this.DataTable.Rows[idx];
                ServiceEndPoint row = new ServiceEndPoint(this, dRow);
                return row;
            }
        }
        #endregion

        #region Select By Primary Key(s)

        /// <summary>
        /// Searches only loaded rows, and returns null unless exactly one row matches.
        /// </summary>
        public ServiceEndPoint SelectByPk(int ServiceEndPointID)
        {
            ServiceEndPoint row = null;

            DataRow[] rows = this.DataTable.Select(string.Format("ServiceEndPointID = '{0}'", ServiceEndPointID));
            if (rows != null && rows.Length == 1)
                row = new ServiceEndPoint(this, rows[0]);

            return row;
        }
        #endregion

        #region AddParameters Methods
        /// <summary>
        /// Binds every column except the identity, in the same order as the INSERT column list.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IssuerIDCol);
            AddParameter(command, ServiceEndPointTypeCol);
            AddParameter(command, ServiceURLCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }

        /// <summary>
        /// Binds the same seven columns as the insert, plus ServiceEndPointID, which the UPDATE
        /// uses in its WHERE clause.
        /// </summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IssuerIDCol);
            AddParameter(command, ServiceEndPointTypeCol);
            AddParameter(command, ServiceURLCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, ServiceEndPointIDCol);
        }

        /// <summary>
        /// Only the key is needed to find the row to delete.
        /// </summary>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, ServiceEndPointIDCol);

        }
        #endregion

        /// <summary>
        /// Returns a new read-only wrapper on each call. Each index access builds a fresh
        /// ServiceEndPoint from the current DataTable row.
        /// </summary>
        public IList<ServiceEndPoint> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        #region Typed ReadOnlyTableWrapper
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<ServiceEndPoint>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override ServiceEndPoint this[int index]
            {
                get { return new ServiceEndPoint(this.Table, this.Table.DataTable.Rows[index]); }
                // Rows cannot be replaced through this list.
                set { NotSupported(); }
            }
        }
        #endregion

        /// <summary>
        /// Loads the single row with this key, passed in as a bound parameter.
        /// </summary>
        public void FillByPk(int ServiceEndPointID)
        {
            Parameter serviceEndPointIDParam = new Parameter(ServiceEndPointIDCol, ServiceEndPointID);
            AddSelectParameter(serviceEndPointIDParam);
            this.SelectWhereText = " WHERE " + serviceEndPointIDParam.Clause;
            this.Fill();
        }

    }
}
#pragma warning restore 0219
