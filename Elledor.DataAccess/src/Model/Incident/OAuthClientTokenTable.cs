/*
 * Maps the OAuthClientToken table onto a DataTable-backed Table subclass. Static Column
 * descriptors are registered by name in ColumnsDict by the static constructor. The instance
 * constructor hands the SQL texts and that dictionary to the base and builds matching DataTable
 * columns. Each query method adds select parameters, sets the WHERE text and then calls Fill; the
 * single-row lookups return the first row or null. Each delete helper removes the OAuthAccessToken
 * rows of the matched client tokens before removing the client tokens themselves.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Designed TableDataSet-Class OAuthClientTokenTable
    /// </summary>
    public class OAuthClientTokenTable : global::Elledor.DataAccess.Common.Table
    {
        private static readonly string _model = "Incident";

        private static readonly string _tableName = "OAuthClientToken";

        /// <summary>
        /// The identity column is also the only primary key column, so one ID identifies both the
        /// generated value and the row to update or delete.
        /// </summary>
        private static readonly string _identityColumn = OAuthClientToken.C_OAUTHCLIENTTOKENID;

        private static readonly string[] _primaryKeyColumns = { OAuthClientToken.C_OAUTHCLIENTTOKENID };

        // ======== Initialize Columns ========== 
        internal static readonly Column OAuthClientTokenIDCol = new global::Elledor.DataAccess.Common.Column(OAuthClientToken.C_OAUTHCLIENTTOKENID, "Int32", "@" + OAuthClientToken.C_OAUTHCLIENTTOKENID, false, 0, false);

        /// <summary>
        /// Each descriptor pairs a column name with "@" plus that name as its parameter name. That
        /// parameter name must equal the placeholder used in the command texts below, or the
        /// statement and its parameters would not line up.
        /// </summary>
        internal static readonly Column OAuthClientTypeIDCol = new global::Elledor.DataAccess.Common.Column(OAuthClientToken.C_OAUTHCLIENTTYPEID, "Int32", "@" + OAuthClientToken.C_OAUTHCLIENTTYPEID, false, 0, false);

        internal static readonly Column ClientTokenCol = new global::Elledor.DataAccess.Common.Column(OAuthClientToken.C_CLIENTTOKEN, "String", "@" + OAuthClientToken.C_CLIENTTOKEN, false, 36, false);

        internal static readonly Column ClientSecretTokenCol = new global::Elledor.DataAccess.Common.Column(OAuthClientToken.C_CLIENTSECRETTOKEN, "String", "@" + OAuthClientToken.C_CLIENTSECRETTOKEN, false, 36, false);

        internal static readonly Column IssuerIDCol = new global::Elledor.DataAccess.Common.Column(OAuthClientToken.C_ISSUERID, "Int32", "@" + OAuthClientToken.C_ISSUERID, false, 0, false);

        internal static readonly Column UserIDCol = new global::Elledor.DataAccess.Common.Column(OAuthClientToken.C_USERID, "Int32", "@" + OAuthClientToken.C_USERID, true, 0, false);

        internal static readonly Column NameCol = new global::Elledor.DataAccess.Common.Column(OAuthClientToken.C_NAME, "String", "@" + OAuthClientToken.C_NAME, true, 25, false);

        internal static readonly Column RowIDCol = new global::Elledor.DataAccess.Common.Column(OAuthClientToken.C_ROWID, "Guid", "@" + OAuthClientToken.C_ROWID, false, 0, false);

        internal static readonly Column RowCreatedCol = new global::Elledor.DataAccess.Common.Column(OAuthClientToken.C_ROWCREATED, "DateTime", "@" + OAuthClientToken.C_ROWCREATED, false, 0, false);

        internal static readonly Column RowVersionCol = new global::Elledor.DataAccess.Common.Column(OAuthClientToken.C_ROWVERSION, "DateTime", "@" + OAuthClientToken.C_ROWVERSION, false, 0, false);

        internal static readonly Column RowStatusCol = new global::Elledor.DataAccess.Common.Column(OAuthClientToken.C_ROWSTATUS, "String", "@" + OAuthClientToken.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// Filled in the static constructor. Static field initializers run before that constructor
        /// body, so every Col field is already set when it is added here.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string,Column>();

        // ======== Initialize Dataset ========== 
        public enum ColumnIndex { OAuthClientTokenID, OAuthClientTypeID, ClientToken, ClientSecretToken, IssuerID, UserID, Name, RowID, RowCreated, RowVersion, RowStatus }

        // ======== SelectCommand =========
        private static readonly string _selectCommandText = "SELECT OAuthClientTokenID, OAuthClientTypeID, ClientToken, ClientSecretToken, IssuerID, UserID, Name, RowID, RowCreated, RowVersion, RowStatus FROM OAuthClientToken";

        // ======== InsertCommand =========
        private static readonly String _insertCommandText = "INSERT INTO OAuthClientToken(OAuthClientTypeID, ClientToken, ClientSecretToken, IssuerID, UserID, Name, RowID, RowCreated, RowVersion, RowStatus) VALUES (@OAuthClientTypeID, @ClientToken, @ClientSecretToken, @IssuerID, @UserID, @Name, @RowID, @RowCreated, @RowVersion, @RowStatus)";

        // ======== UpdateCommand =========
        private static readonly String _updateCommandText = "UPDATE OAuthClientToken SET OAuthClientTypeID = @OAuthClientTypeID, ClientToken = @ClientToken, ClientSecretToken = @ClientSecretToken, IssuerID = @IssuerID, UserID = @UserID, Name = @Name, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE OAuthClientTokenID = @OAuthClientTokenID";

        // ======== DeleteCommand =========
        private static readonly String _deleteCommandText = "DELETE FROM OAuthClientToken WHERE OAuthClientTokenID = @OAuthClientTokenID";

        // ======== Custom =========
        public void FillByUserID(int userID)
        {
            // Recycle runs before any parameter is added, so that is the order each Fill method
            // keeps.
            Recycle();

            Parameter userIDParameter = new Parameter(UserIDCol, userID);
            AddSelectParameter(userIDParameter);
            // Assigning, not appending, replaces any WHERE text left by an earlier query on this
            // instance.
            SelectWhereText = " WHERE " + userIDParameter.Clause;

            // The ORDER BY rides on the WHERE text. Rows come back sorted by client type, then
            // name, then creation time.
            SelectWhereText += string.Format(" order by {0}, {1}, {2}", OAuthClientToken.C_OAUTHCLIENTTYPEID, OAuthClientToken.C_NAME, OAuthClientToken.C_ROWCREATED);

            Fill();
        }

        /// <summary>
        /// Looks up a client by its token value alone and returns the first matching row, or null
        /// when none matched.
        /// </summary>
        public OAuthClientToken FillByClientID(string client_id)
        {
            Recycle();

            Parameter clientIDParameter = new Parameter(ClientTokenCol, client_id);
            AddSelectParameter(clientIDParameter);
            SelectWhereText = " WHERE " + clientIDParameter.Clause;

            Fill();

            // If several rows match, only the first is returned. Each call builds a new wrapper
            // over that DataRow.
            return ((DataTable.Rows.Count > 0) ? this[0] : null);
        }

        /// <summary>
        /// Both the client token and the client secret must match (AND), so a correct token with a
        /// wrong secret yields null.
        /// </summary>
        public OAuthClientToken FillByClient(string client_id, string client_secret)
        {
            Recycle();

            Parameter clientIDParameter = new Parameter(ClientTokenCol, client_id);
            AddSelectParameter(clientIDParameter);
            Parameter clientSecretParameter = new Parameter(ClientSecretTokenCol, client_secret);
            AddSelectParameter(clientSecretParameter);
            SelectWhereText = string.Format(" WHERE {0} AND {1}", clientIDParameter.Clause, clientSecretParameter.Clause);

            Fill();

            return ((DataTable.Rows.Count > 0) ? this[0] : null);
        }

        /// <summary>
        /// Returns the first row for one issuer and client type, or null if there is none.
        /// </summary>
        public OAuthClientToken FillByIssuerClientType(int issuerID, int clientTypeID)
        {
            Recycle();

            Parameter issuerParameter = new Parameter(IssuerIDCol, issuerID);
            AddSelectParameter(issuerParameter);
            Parameter clientTypeParameter = new Parameter(OAuthClientTypeIDCol, clientTypeID);
            AddSelectParameter(clientTypeParameter);
            SelectWhereText = string.Format(" WHERE {0} AND {1}", issuerParameter.Clause, clientTypeParameter.Clause);

            Fill();

            return ((DataTable.Rows.Count > 0) ? this[0] : null);
        }

        public void DeleteByUserID(int userid)
        {
            // Access tokens are deleted first because their subquery reads OAuthClientToken.
            // Deleting the client tokens first would leave the subquery empty and the access
            // tokens in place.
            string delete = string.Format("DELETE FROM OAuthAccessToken WHERE OAuthClientTokenID IN (SELECT OAuthClientTokenID FROM OAuthClientToken WHERE UserID = {0})", userid);
            ExecuteNonQuery(delete);

            // Only after the referencing access tokens are gone are the user's client tokens
            // removed.
            delete = string.Format("DELETE FROM OAuthClientToken WHERE UserID = {0}", userid);
            ExecuteNonQuery(delete);
        }

        public void DeleteByUserID(int userid, string[] clientTypes)
        {
            // Builds a filter on the ClientType column of OAuthClientType from the given names.
            // Client tokens are then matched through their OAuthClientTypeID.
            string types = DataUtility.ArrayToSQLInString<string>(Elledor.DataAccess.Model.Incident.OAuthClientTypeTable.ClientTypeCol.Name, clientTypes);
            
            // When the helper yields null or empty text, no statement runs and nothing is deleted
            // for the user.
            if (!string.IsNullOrEmpty(types))
            {
                string delete = string.Format("DELETE FROM OAuthAccessToken WHERE OAuthClientTokenID IN (SELECT OAuthClientTokenID FROM OAuthClientToken where UserID = {0} and OAuthClientTypeID IN (SELECT OAuthClientTypeID from OAuthClientType WHERE {1}))", userid, types);
                ExecuteNonQuery(delete);

                delete = string.Format("DELETE FROM OAuthClientToken where UserID = {0} and OAuthClientTypeID IN (SELECT OAuthClientTypeID from OAuthClientType WHERE {1})", userid, types);
                ExecuteNonQuery(delete);
            }
        }

        /// <summary>
        /// Matches the user's client tokens by the Name column. The logger is optional; each of the
        /// two deletes is logged when one is passed.
        /// </summary>
        public void DeleteByUserClientNames(int userid, string[] names, iErrorLogHandler logging)
        {
            string iclientNames = DataUtility.ArrayToSQLInString<string>(NameCol.Name, names);

            if (!string.IsNullOrEmpty(iclientNames))
            {
                string delete = string.Format("DELETE FROM OAuthAccessToken WHERE OAuthClientTokenID IN (SELECT OAuthClientTokenID FROM OAuthClientToken where UserID = {0} and {1})", userid, iclientNames);
                int deleted = ExecuteNonQuery(delete);
                // The format puts the count before the statement, e.g. "3 record(s) deleted using
                // DELETE FROM OAuthAccessToken ...".
                if (logging != null) logging.LogInformation("DeleteByUserClientNames", string.Format("{1} record(s) deleted using {0}", delete, deleted));

                delete = string.Format("DELETE FROM OAuthClientToken where UserID = {0} and {1}", userid, iclientNames);
                deleted = ExecuteNonQuery(delete);
                if (logging != null) logging.LogInformation("DeleteByUserClientNames", string.Format("{1} record(s) deleted using {0}", delete, deleted));
            }
        }

        public void DeleteByClientIDToken(string[] client_ids)
        { 
            Recycle();
            // The filter is built on the ClientToken column, so client_ids holds client token
            // values, not numeric IDs.
            string clients = DataUtility.ArrayToSQLInString<string>(Elledor.DataAccess.Model.Incident.OAuthClientTokenTable.ClientTokenCol.Name, client_ids);
            // Null or empty filter text skips both deletes.
            if (!string.IsNullOrEmpty(clients))
            {
                string delete = string.Format("DELETE FROM OAuthAccessToken WHERE OAuthClientTokenID IN (SELECT OAuthClientTokenID FROM OAuthClientToken WHERE {0})", clients);
                ExecuteNonQuery(delete);

                delete = "DELETE FROM OAuthClientToken WHERE " + clients;
                ExecuteNonQuery(delete);
            }
        }

        // ======== Initialize ColumnsDict ==== 
        static OAuthClientTokenTable()
        {
            // Keys are the same name constants used by the DataTable columns, so GetColumn and the
            // base can look up a descriptor by a DataTable column name.
            ColumnsDict[OAuthClientToken.C_OAUTHCLIENTTOKENID] = OAuthClientTokenIDCol;

            ColumnsDict[OAuthClientToken.C_OAUTHCLIENTTYPEID] = OAuthClientTypeIDCol;

            ColumnsDict[OAuthClientToken.C_CLIENTTOKEN] = ClientTokenCol;

            ColumnsDict[OAuthClientToken.C_CLIENTSECRETTOKEN] = ClientSecretTokenCol;

            ColumnsDict[OAuthClientToken.C_ISSUERID] = IssuerIDCol;

            ColumnsDict[OAuthClientToken.C_USERID] = UserIDCol;

            ColumnsDict[OAuthClientToken.C_NAME] = NameCol;

            ColumnsDict[OAuthClientToken.C_ROWID] = RowIDCol;

            ColumnsDict[OAuthClientToken.C_ROWCREATED] = RowCreatedCol;

            ColumnsDict[OAuthClientToken.C_ROWVERSION] = RowVersionCol;

            ColumnsDict[OAuthClientToken.C_ROWSTATUS] = RowStatusCol;

        }

        /// <summary>
        /// Gets column-info by column-name
        /// </summary>
        /// <returns>column-info or null</returns>
        public static Column GetColumn(string name)
        {
            Column column;
            // TryGetValue leaves column null for an unknown name, so the method returns null
            // instead of throwing.
            ColumnsDict.TryGetValue(name, out column);
            return column;
        }
        public OAuthClientTokenTable()
            : base(_model, _tableName)
        {
            // The base receives the key and the four command texts here; every instance shares the
            // same static values.
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

            // DataTable columns are added in the same order as the SELECT list and the ColumnIndex
            // enum, so ordinal access lines up with both.
            _table.Columns.Add(new DataColumn(OAuthClientToken.C_OAUTHCLIENTTOKENID, typeof(int)));

            _table.Columns.Add(new DataColumn(OAuthClientToken.C_OAUTHCLIENTTYPEID, typeof(int)));

            _table.Columns.Add(new DataColumn(OAuthClientToken.C_CLIENTTOKEN, typeof(string)));

            _table.Columns.Add(new DataColumn(OAuthClientToken.C_CLIENTSECRETTOKEN, typeof(string)));

            _table.Columns.Add(new DataColumn(OAuthClientToken.C_ISSUERID, typeof(int)));

            _table.Columns.Add(new DataColumn(OAuthClientToken.C_USERID, typeof(int)));

            _table.Columns.Add(new DataColumn(OAuthClientToken.C_NAME, typeof(string)));

            _table.Columns.Add(new DataColumn(OAuthClientToken.C_ROWID, typeof(Guid)));

            _table.Columns.Add(new DataColumn(OAuthClientToken.C_ROWCREATED, typeof(DateTime)));
            // Both timestamp columns use DataSetDateTime.Utc, so values held in them are treated
            // as UTC.
            _table.Columns[OAuthClientToken.C_ROWCREATED].DateTimeMode = DataSetDateTime.Utc;

            _table.Columns.Add(new DataColumn(OAuthClientToken.C_ROWVERSION, typeof(DateTime)));
            _table.Columns[OAuthClientToken.C_ROWVERSION].DateTimeMode = DataSetDateTime.Utc;

            _table.Columns.Add(new DataColumn(OAuthClientToken.C_ROWSTATUS, typeof(string)));

        }

        /// <summary>
        /// Creates new Row and returns it
        /// </summary>
        /// <returns>new Row</returns>
        public OAuthClientToken NewRow()
        {
            // The row is created from the DataTable but not added to it; AddNewRow is the variant
            // that also adds it.
            DataRow row = _table.NewRow();
            return new OAuthClientToken(this, row);
        }

        /// <summary>
        /// Creates AND ADDS new Row to Table
        /// </summary>
        /// <returns>new Row</returns>
        public OAuthClientToken AddNewRow()
        {
            OAuthClientToken row = NewRow();
            // The row is handed to the base Add before it is returned, so the caller fills in a
            // row the table already holds.
            Add(row);
            return row;
        }

        /// <summary>
        /// Each index access wraps the DataRow at that position in a new OAuthClientToken object.
        /// </summary>
        public OAuthClientToken this[int idx] { get { return new OAuthClientToken(this, DataTable.Rows[idx]); } }

        public OAuthClientToken SelectByPk(int OAuthClientTokenID)
        {
            OAuthClientToken result = null;
            // Searches only rows already loaded into the DataTable and sends no query to the
            // database.
            DataRow[] rows = DataTable.Select(string.Format("OAuthClientTokenID = '{0}'", OAuthClientTokenID));
            // Zero matches and more than one match both give null; only a single match is wrapped.
            if (rows != null && rows.Length == 1) result = new OAuthClientToken(this, rows[0]);
            return result;
        }

        /// <summary>
        /// Adds Insert-Parameters to Command
        /// </summary>
        /// <param name="command">Insert-Command</param>
        /// <param name="conn">SqlConnection</param>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            // Parameters follow the placeholder order of the insert text. The key column is left
            // out because the insert text does not name it.
            AddParameter(command, OAuthClientTypeIDCol);

            AddParameter(command, ClientTokenCol);

            AddParameter(command, ClientSecretTokenCol);

            AddParameter(command, IssuerIDCol);

            AddParameter(command, UserIDCol);

            AddParameter(command, NameCol);

            AddParameter(command, RowIDCol);

            AddParameter(command, RowCreatedCol);

            AddParameter(command, RowVersionCol);

            AddParameter(command, RowStatusCol);

        }
        /// <summary>
        /// Adds Update-Parameters to Command
        /// </summary>
        /// <param name="command">Update-Command</param>
        /// <param name="conn">SqlConnection</param>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, OAuthClientTypeIDCol);

            AddParameter(command, ClientTokenCol);

            AddParameter(command, ClientSecretTokenCol);

            AddParameter(command, IssuerIDCol);

            AddParameter(command, UserIDCol);

            AddParameter(command, NameCol);

            AddParameter(command, RowIDCol);

            AddParameter(command, RowCreatedCol);

            AddParameter(command, RowVersionCol);

            AddParameter(command, RowStatusCol);

            // The key parameter goes last. It only feeds the WHERE clause, after the ten SET
            // values.
            AddParameter(command, OAuthClientTokenIDCol);

        }
        /// <summary>
        /// Adds Delete-Parameters to Command
        /// </summary>
        /// <param name="command">Delete-Command</param>
        /// <param name="conn">SqlConnection</param>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            // Delete needs only the key that its WHERE clause compares.
            AddParameter(command, OAuthClientTokenIDCol);
        }

        /// <summary>
        /// Each read builds a new read-only wrapper over this table's rows.
        /// </summary>
        public IList<OAuthClientToken> Rows { get { return new TypedReadOnlyTableWrapper(this); } }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<OAuthClientToken>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }
            /// <summary>
            /// The getter wraps the row at that index on demand. Setting an item calls NotSupported
            /// instead of changing the table.
            /// </summary>
            public override OAuthClientToken this[int index] { get { return new OAuthClientToken(Table, Table.DataTable.Rows[index]); } set { NotSupported(); } }
        }

        public void FillByPk(int OAuthClientTokenID)
        {
            // Same pattern as the other Fill methods: a key parameter, a WHERE text from its
            // clause, then Fill.
            Parameter OAuthClientTokenIDParameter = new Parameter(OAuthClientTokenIDCol, OAuthClientTokenID);
            AddSelectParameter(OAuthClientTokenIDParameter);
            SelectWhereText = " WHERE " + OAuthClientTokenIDParameter.Clause;
            Fill();
        }

    }
}
