/*
 * Maps the IssuerInvite table into an in-memory DataTable and issues invitation tokens against it.
 * The constructor passes the static Column definitions and SQL command texts to the Table base
 * class, and the Add*Parameters overrides supply values in the order the INSERT, UPDATE and DELETE
 * texts expect. To create invitations, the code generates GUID tokens and checks each one against
 * the database through FillByInviteToken. It then clears the table, adds one row per token and
 * calls Update once. The token and trax lookups share the table's single row set: each calls
 * Recycle, sets SelectWhereText and calls Fill, so each starts from an empty table.
 */
using System;
using System.Collections.Generic;
using Elledor.DataAccess.Common;
using System.Data;
using System.Data.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Represents a(n) dbo.IssuerInvite records.
    /// </summary>
    public class IssuerInviteTable : Table
    {
        private static readonly String _model = "Incident";
        private static readonly String _tableName = "IssuerInvite";
        /// <summary>
        /// IssuerInviteID is the identity column, so the database assigns it. This is why the
        /// INSERT text and AddInsertParameters leave it out.
        /// </summary>
        private static readonly String _identityColumn = IssuerInvite.C_ISSUERINVITEID;
        private static readonly String[] _primaryKeyColumns = { IssuerInvite.C_ISSUERINVITEID };

        /// <summary>
        /// Each Column carries the column name, a type name, a parameter name whose @ prefix
        /// matches the placeholders in the command texts, nullability, a size (0 where the type has
        /// no length) and a custom-type flag.
        /// </summary>
        internal static readonly Column IssuerInviteIDCol = new Column(IssuerInvite.C_ISSUERINVITEID //column name
            , "Int32" //data type
            , "@" + IssuerInvite.C_ISSUERINVITEID //parameter name
            , false //allow null
            , 0 //size
            , false); //is custom type
        internal static readonly Column IssuerIDCol = new Column(IssuerInvite.C_ISSUERID //column name
            , "Int32" //data type
            , "@" + IssuerInvite.C_ISSUERID //parameter name
            , false //allow null
            , 0 //size
            , false); //is custom type
        /// <summary>
        /// Size 36 fits a Guid in its default ToString form (32 hex digits plus four hyphens),
        /// which is how the tokens below are produced.
        /// </summary>
        internal static readonly Column InviteTokenCol = new Column(IssuerInvite.C_INVITETOKEN //column name
            , "String" //data type
            , "@" + IssuerInvite.C_INVITETOKEN //parameter name
            , false //allow null
            , 36 //size
            , false); //is custom type
        /// <summary>
        /// TokenNotification and TraxID are the only nullable columns here. Invitations made by
        /// count leave TraxID unset, and tokenNotification may be passed as null.
        /// </summary>
        internal static readonly Column TokenNotificationCol = new Column(IssuerInvite.C_TOKENNOTIFICATION //column name
            , "String" //data type
            , "@" + IssuerInvite.C_TOKENNOTIFICATION //parameter name
            , true //allow null
            , 256 //size
            , false); //is custom type
        internal static readonly Column TraxIDCol = new Column(IssuerInvite.C_TRAXID //column name
            , "Int32" //data type
            , "@" + IssuerInvite.C_TRAXID //parameter name
            , true //allow null
            , 0 //size
            , false); //is custom type
        internal static readonly Column ExpiresCol = new Column(IssuerInvite.C_EXPIRES //column name
            , "DateTime" //data type
            , "@" + IssuerInvite.C_EXPIRES //parameter name
            , false //allow null
            , 0 //size
            , false); //is custom type
        internal static readonly Column RowIDCol = new Column(IssuerInvite.C_ROWID //column name
            , "Guid" //data type
            , "@" + IssuerInvite.C_ROWID //parameter name
            , false //allow null
            , 0 //size
            , false); //is custom type
        internal static readonly Column RowCreatedCol = new Column(IssuerInvite.C_ROWCREATED //column name
            , "DateTime" //data type
            , "@" + IssuerInvite.C_ROWCREATED //parameter name
            , false //allow null
            , 0 //size
            , false); //is custom type
        internal static readonly Column RowVersionCol = new Column(IssuerInvite.C_ROWVERSION //column name
            , "DateTime" //data type
            , "@" + IssuerInvite.C_ROWVERSION //parameter name
            , false //allow null
            , 0 //size
            , false); //is custom type
        /// <summary>
        /// RowStatus holds a single character.
        /// </summary>
        internal static readonly Column RowStatusCol = new Column(IssuerInvite.C_ROWSTATUS //column name
            , "String" //data type
            , "@" + IssuerInvite.C_ROWSTATUS //parameter name
            , false //allow null
            , 1 //size
            , false); //is custom type

        /// <summary>
        /// Maps each column name to its Column and is filled by the static constructor. Static
        /// field initializers run before the static constructor body, so every Column it references
        /// already exists.
        /// </summary>
        internal static readonly IDictionary<String, Column> ColumnsDict = new Dictionary<String, Column>();

        static IssuerInviteTable()
        {
            ColumnsDict[IssuerInvite.C_ISSUERINVITEID] = IssuerInviteIDCol;
            ColumnsDict[IssuerInvite.C_ISSUERID] = IssuerIDCol;
            ColumnsDict[IssuerInvite.C_INVITETOKEN] = InviteTokenCol;
            ColumnsDict[IssuerInvite.C_TOKENNOTIFICATION] = TokenNotificationCol;
            ColumnsDict[IssuerInvite.C_TRAXID] = TraxIDCol;
            ColumnsDict[IssuerInvite.C_EXPIRES] = ExpiresCol;
            ColumnsDict[IssuerInvite.C_ROWID] = RowIDCol;
            ColumnsDict[IssuerInvite.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[IssuerInvite.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[IssuerInvite.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Member order follows the SELECT list and the order in which the constructor adds the
        /// DataColumns.
        /// </summary>
        public enum IssuerInviteCol { IssuerInviteID, IssuerID, InviteToken, TokenNotification, TraxID, Expires, RowID, RowCreated, RowVersion, RowStatus };

        /// <summary>
        /// Returns the Column for one of the ten column names, or null for any other name, because
        /// TryGetValue leaves the out value at its default.
        /// </summary>
        public static Column GetColumn(String name)
        {
            Column column;

            ColumnsDict.TryGetValue(name, out column);

            return column;
        }

        private static readonly String _selectCommandText = "SELECT IssuerInviteID, IssuerID, InviteToken, TokenNotification, TraxID, Expires, RowID, RowCreated, RowVersion, RowStatus FROM IssuerInvite";
        
        /// <summary>
        /// UPDATE sets every non-identity column and finds the row by IssuerInviteID.
        /// </summary>
        private static readonly String _insertCommandText = "INSERT INTO IssuerInvite" +
              "(IssuerID, InviteToken, TokenNotification, TraxID, Expires, RowID, RowCreated, RowVersion, RowStatus)" +
              " VALUES (@IssuerID, @InviteToken, @TokenNotification, @TraxID, @Expires, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        private static readonly String _updateCommandText = "UPDATE IssuerInvite" +
              " SET IssuerID = @IssuerID, InviteToken = @InviteToken, TokenNotification = @TokenNotification, TraxID = @TraxID, Expires = @Expires, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IssuerInviteID = @IssuerInviteID";
        private static readonly String _deleteCommandText = "DELETE FROM IssuerInvite WHERE IssuerInviteID = @IssuerInviteID";


		/// <summary>
        /// Inserts records for issuer invitation tokens.  
        /// </summary>
        /// <param name="issuerID">The issuer for which the invitations are intended.</param>
        /// <param name="traxIDs">traxIDs indexed to match invitation(s) to the party.</param>
        /// <param name="utcexpires">The expiration time.</param>
        /// <param name="tokenNotification">A token with string value.  This can be null.</param>
        public void IssuerInvitations(int issuerID, int[] traxIDs, DateTime utcexpires, String tokenNotification)
        {
            // Null or empty traxIDs create nothing. Otherwise one token is made per trax ID, so
            // traxIDs[i] lands on the i-th invitation. The generated tokens are not returned.
            if (traxIDs != null && traxIDs.Length > 0)
            {
                IssuerInvitations(issuerID, traxIDs.Length, traxIDs, utcexpires, tokenNotification);
            }
        }

        public List<String> IssuerInvitations(int issuerID, int numberofinvitations,
          DateTime utcexpires, String tokenNotification)
        {
            // No trax IDs are passed, so TraxID stays unset on every row. A count of zero or less
            // gives an empty list and no database write.
            return IssuerInvitations(issuerID, numberofinvitations, null, utcexpires, tokenNotification);
        }

        /// <summary>
        /// Generates all tokens first and writes them afterwards. This order matters because each
        /// uniqueness check through FillByInviteToken refills the table, and the write step clears
        /// it before adding rows.
        /// </summary>
        private List<String> IssuerInvitations(int issuerID, int numberofinvitations, int[] traxIDs,
          DateTime utcexpires, String tokenNotification)
        {
            List<String> invitations = new List<String>();
            Guid guidToken = Guid.NewGuid();
            String invitationToken = null;
            while (numberofinvitations > 0)
            {
                numberofinvitations--;
                do
                {
                    do
                    {
                        // Draws again in the case NewGuid returns Guid.Empty.
                        guidToken = Guid.NewGuid();
                    } while (guidToken == Guid.Empty); //lets not have that.
                    invitationToken = guidToken.ToString();
                } while (!invitations.Contains(invitationToken) && FillByInviteToken(invitationToken) != null);
                invitations.Add(invitationToken);
            }
            // Hands the finished list to the public overload, which clears whatever the checks
            // left in the table.
            IssuerInvitations(issuerID, invitations, traxIDs, utcexpires, tokenNotification);
            return invitations;
        }
        
        public void IssuerInvitations(int issuerID, List<String> invitations, int[] traxIDs, DateTime utcexpires, String tokenNotification)
        {
            // Needed before adding rows: token generation leaves FillByInviteToken results in the
            // table, and this leaves only the new rows when Update runs.
            Recycle();//forget everything.  fresh table now.

            if (invitations != null && invitations.Count > 0)
            {
                for (int idx = 0; idx < invitations.Count; idx++)
                {
                    IssuerInvite i = AddNewRow();
                    i.Expires = utcexpires;
                    i.InviteToken = invitations[idx];
                    i.IssuerID = issuerID;
                    // Trax IDs are matched by index, and when traxIDs is shorter the later
                    // invitations get none. Example: three tokens with traxIDs {7, 9} get TraxID
                    // 7, 9 and unset.
                    if (traxIDs != null && traxIDs.Length > idx)
                    {
                        i.TraxID = traxIDs[idx];
                    }
                    i.TokenNotification = tokenNotification;
                }
                // One Update writes all the added rows. A null or empty list skips it, but the
                // table has still been cleared.
                Update();
            }
        }

        /// <summary>
        /// Selects the row based on issuer invite token.
        /// </summary>
        /// <param name="inviteToken">The invitation token for the issuer to join.</param>
        public IssuerInvite SelectByInviteToken(String inviteToken)
        {
            IssuerInvite row = null;
            // Filters only rows already loaded in memory, using a DataTable filter expression with
            // the token in single quotes. Exactly one match returns a wrapper; zero or several
            // matches return null.
            DataRow[] rows = DataTable.Select(String.Format("{0} = '{1}'", InviteTokenCol.Name, inviteToken));
            if (rows != null && rows.Length == 1)
                row = new IssuerInvite(this, rows[0]);
            return row;
        }

        /// <summary>
        /// Fills the table with the result of a query on dbo.IssuerInvite.InviteToken.
        /// </summary>
        /// <param name="inviteToken">The invitation token for the issuer to join.</param>
        public IssuerInvite FillByInviteToken(String inviteToken)
        {
            Recycle();//forget everything.  fresh table now.
            Parameter param = new Parameter(InviteTokenCol, inviteToken);
            AddSelectParameter(param);
            // Builds the WHERE text from the single parameter added above, then loads the matching
            // rows.
            this.SelectWhereText = " WHERE " + param.Clause;
            Fill();
            IssuerInvite invite = null;
            if (DataTable.Rows.Count > 0)
            {
                // Only the first row is checked and returned. Expires is compared with UtcNow,
                // matching the UTC DateTimeMode the constructor sets on that column. Example: an
                // Expires equal to the current UTC instant counts as expired.
                invite = this[0];
                if(this[0].Expires <= DateTime.UtcNow)
                {//invite expired.
                    // An expired invite is deleted from the database rather than skipped, so this
                    // lookup can write. Recycle then empties the table before null is returned.
                    DataTable.Rows[0].Delete();
                    Update();
                    Recycle();
                    return null;
                }
            }
            return invite;
        }

        public void DeleteByInviteToken(IEnumerable<String> inviteTokens)
        {
            // Int32.MinValue fails the issuerID > 0 test in FillByInviteTokens, so the tokens are
            // matched for every issuer.
            DeleteByInviteToken(Int32.MinValue, inviteTokens);
        }

        public void DeleteByInviteToken(int issuerID, IEnumerable<String> inviteTokens)
        {
            Recycle();
            // Loads the matching rows and then deletes every row in the table, which is why the
            // table is cleared first.
            FillByInviteTokens(issuerID, inviteTokens);
            DeleteRecords();
        }

        public void DeleteByTraxID(int issuerID, IEnumerable<Int32> traxIDs)
        {
            Recycle();
            // A null traxIDs makes FillByTraxIDs match rows whose TraxID is NULL, so this then
            // deletes the invitations that have no trax ID.
            FillByTraxIDs(issuerID, traxIDs);
            DeleteRecords();
        }

        /// <summary>
        /// Expires the rows in this table by deleting them.
        /// </summary>
        public void DeleteRecords()
        {
            if (DataTable.Rows.Count > 0)
            {
                // Walks backwards so that removing a row never shifts an index still to be
                // visited. DataRow.Delete removes rows that were only added locally and marks
                // loaded rows as deleted.
                for (int idx = DataTable.Rows.Count - 1; idx >= 0; idx--)
                {
                    DataTable.Rows[idx].Delete();
                }
                // Update sends the deletions. An empty table makes no call.
                Update();
            }
        }

        public void FillByInviteTokens(int issuerID, IEnumerable<String> inviteTokens)
        {
            Recycle();
            String clause = DataUtility.ItemsToSQLInString(InviteTokenCol.Name, inviteTokens);
            // When the helper yields a null or empty clause, no query runs and the table stays as
            // Recycle left it.
            if (!String.IsNullOrEmpty(clause))
            {
                // The issuer filter applies only for positive IDs. Zero, negative values and
                // Int32.MinValue match all issuers.
                if (issuerID > 0)
                {
                    this.SelectWhereText =
                      String.Format(" WHERE {0} AND {1} = {2}", clause, IssuerInvite.C_ISSUERID, issuerID);
                }
                else
                {
                    this.SelectWhereText = String.Format(" WHERE {0}", clause);
                }
                Fill();
            }
        }

        public void FillByTraxIDs(int issuerID, IEnumerable<Int32> traxIDs)
        {
            Recycle();
            String clause = null;
            if (traxIDs == null)
            {
                // Null traxIDs selects invitations without a trax ID, rather than selecting none.
                clause = String.Format("{0} is NULL", TraxIDCol.Name);
            }
            else
            {
                clause = DataUtility.ItemsToSQLInString(TraxIDCol.Name, traxIDs);
            }
            if (!String.IsNullOrEmpty(clause))
            {
                if (issuerID > 0)
                {
                    this.SelectWhereText =
                      String.Format(" WHERE {0} AND {1} = {2}", clause, IssuerInvite.C_ISSUERID, issuerID);
                }
                else
                {
                    this.SelectWhereText = String.Format(" WHERE {0}", clause);
                }
                Fill();
            }
        }

        /// <summary>
        /// Gives the base Table the static metadata and command texts, then defines the in-memory
        /// columns in SELECT order.
        /// </summary>
        public IssuerInviteTable() : base(_model, _tableName)
        {
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;

            this.Columns = ColumnsDict;
            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;
            this.DeleteCommandText = _deleteCommandText;

            _table.Columns.Add(new DataColumn(IssuerInvite.C_ISSUERINVITEID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(IssuerInvite.C_ISSUERID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(IssuerInvite.C_INVITETOKEN, typeof(System.String)));
            _table.Columns.Add(new DataColumn(IssuerInvite.C_TOKENNOTIFICATION, typeof(System.String)));
            _table.Columns.Add(new DataColumn(IssuerInvite.C_TRAXID, typeof(System.Int32)));
            // The Utc DateTimeMode keeps Expires and the row timestamps as UTC values, which the
            // comparison with DateTime.UtcNow in FillByInviteToken depends on.
            _table.Columns.Add(new DataColumn(IssuerInvite.C_EXPIRES, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(IssuerInvite.C_ROWID, typeof(System.Guid)));
            _table.Columns.Add(new DataColumn(IssuerInvite.C_ROWCREATED, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(IssuerInvite.C_ROWVERSION, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(IssuerInvite.C_ROWSTATUS, typeof(System.String)));
        }

        /// <summary>
        /// Creates a new IssuerInvite object for a new row in this table.
        /// The row, however, is not actually added to this table (yet).
        /// </summary>
        public IssuerInvite NewRow()
        {
            DataRow row = _table.NewRow();
            IssuerInvite obj = new IssuerInvite(this, row);
            return obj;
        }

        /// <summary>
        /// Creates a row and registers it through the base Add. The rows IssuerInvitations creates
        /// this way are written by its single Update call.
        /// </summary>
        public IssuerInvite AddNewRow()
        {
            IssuerInvite row = this.NewRow();
            this.Add(row);
            return row;
        }

        /// <summary>
        /// Each access builds a new wrapper over the same DataRow. An index outside the loaded rows
        /// throws from the DataRowCollection.
        /// </summary>
        public IssuerInvite this[int idx]
        {
            get
            {
                DataRow row = DataTable.Rows[idx];
                IssuerInvite obj = new IssuerInvite(this, row);
                return obj;
            }
        }

        public IssuerInvite SelectByPk(int IssuerInviteID)
        {
            IssuerInvite row = null;
            // Searches only the loaded rows, with the numeric key quoted in the filter expression.
            // A row is returned only when exactly one matches.
            DataRow[] rows = DataTable.Select(String.Format("IssuerInviteID = '{0}'", IssuerInviteID));
            if (rows != null && rows.Length == 1)
                row = new IssuerInvite(this, rows[0]);
            return row;
        }
        #region for generating parameters

        /// <summary>
        /// Parameters follow the placeholder order of the INSERT text, and the identity column is
        /// not among them.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            this.AddParameter(command, IssuerIDCol);
            this.AddParameter(command, InviteTokenCol);
            this.AddParameter(command, TokenNotificationCol);
            this.AddParameter(command, TraxIDCol);
            this.AddParameter(command, ExpiresCol);
            this.AddParameter(command, RowIDCol);
            this.AddParameter(command, RowCreatedCol);
            this.AddParameter(command, RowVersionCol);
            this.AddParameter(command, RowStatusCol);
        }

        /// <summary>
        /// IssuerInviteIDCol comes last, matching its use in the WHERE clause of the UPDATE text.
        /// </summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            this.AddParameter(command, IssuerIDCol);
            this.AddParameter(command, InviteTokenCol);
            this.AddParameter(command, TokenNotificationCol);
            this.AddParameter(command, TraxIDCol);
            this.AddParameter(command, ExpiresCol);
            this.AddParameter(command, RowIDCol);
            this.AddParameter(command, RowCreatedCol);
            this.AddParameter(command, RowVersionCol);
            this.AddParameter(command, RowStatusCol);
            this.AddParameter(command, IssuerInviteIDCol);
        }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            this.AddParameter(command, IssuerInviteIDCol);
        }
        #endregion

        #region IMTable<IssuerInvite> Members
        
        // The following properties and methods are strongly typed.

        /// <summary>
        /// Represents the rows in the table.
        /// </summary>
        public IList<IssuerInvite> Rows
        {
            // Each access returns a new read-only view over the current DataTable rows. Assigning
            // through its indexer calls NotSupported.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IssuerInvite>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }
            public override IssuerInvite this[int index]
            {
                get { return new IssuerInvite(this.Table, this.Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }

        /// <summary>
        /// Builds a one-parameter WHERE on the identity column and loads the matches. Unlike the
        /// token and trax lookups, it does not call Recycle first.
        /// </summary>
        public void FillByPk(int IssuerInviteID)
        {
            Parameter param = new Parameter(IssuerInviteIDCol, IssuerInviteID);
            AddSelectParameter(param);
            this.SelectWhereText = " WHERE " + param.Clause;
            Fill();
        }

        #endregion

    }
}
