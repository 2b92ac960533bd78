/*
 * Lists OAuth access tokens, joined to their user, that user's primary-organization account and
 * the client type, as a filterable view. The constructor registers the display fields, the default
 * columns, the map from each view column to its source table and column, and a filter type per
 * column, then calls PostConstructor. Fill(field, userID, startsWith) uses that map to run a
 * SELECT DISTINCT over one source column, with an optional prefix LIKE, and returns the values as
 * strings. CustomSelection computes Seconds, and BuildFromSelectionString supplies the join chain.
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace Elledor.DataAccess.Views.Incident
{
    #region View
    public class OAuthAccessTokenViewList2 : IViewBaseClass
    {
        #region TypedReadOnlyTableWrapper
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<OAuthAccessTokenViewList2Row>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override OAuthAccessTokenViewList2Row this[int index] 
            {
                get { return new OAuthAccessTokenViewList2Row(this.Table, this.Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            } 
        }
        #endregion
        
        #region Rows
        public IList<OAuthAccessTokenViewList2Row> Rows { get { return new TypedReadOnlyTableWrapper(this); } }
        public OAuthAccessTokenViewList2Row this[int index]
        {
            get { if ((0 <= index) && (index < this.DataTable.Rows.Count)) return (new OAuthAccessTokenViewList2Row(this, this.DataTable.Rows[index])); else throw new ArgumentOutOfRangeException(); }
        }
        #endregion

        #region Constructors
        public OAuthAccessTokenViewList2(bool allowCreate)
            : this()
        {
            // The default constructor runs first, so AllowCreate is set after all field and filter
            // registration.
            this.AllowCreate = allowCreate;
        }
        
        public OAuthAccessTokenViewList2()
            : base("Incident", "OAuthAccessTokenViewList2", OAuthAccessTokenViewList2Row.C_PK, "OAuthAccessTokenViewList2Row")
        {
            this.IdentityColumn = OAuthAccessTokenViewList2Row.C_PK;
            // column definitions
            this.TableFields.Add(OAuthAccessTokenViewList2Row.C_PK, "Primary Key");
            this.TableFields.Add(OAuthAccessTokenViewList2Row.C_Username, "Username");
            this.TableFields.Add(OAuthAccessTokenViewList2Row.C_Account, "Account");
            this.TableFields.Add(OAuthAccessTokenViewList2Row.C_Seconds, "Seconds");
            this.TableFields.Add(OAuthAccessTokenViewList2Row.C_ClientType, "Client Type");

            // default view
            this.DefaultColumns.Add(OAuthAccessTokenViewList2Row.C_Username);
            this.DefaultColumns.Add(OAuthAccessTokenViewList2Row.C_Account);
            this.DefaultColumns.Add(OAuthAccessTokenViewList2Row.C_Seconds);
            this.DefaultColumns.Add(OAuthAccessTokenViewList2Row.C_ClientType);

            // table field names
            TableFieldNamesAdd("OAuthAccessToken", OAuthAccessTokenTable.OAuthAccessTokenIDCol, OAuthAccessTokenViewList2Row.C_PK);
            TableFieldNamesAdd("[User]", UserTable.UsernameCol, OAuthAccessTokenViewList2Row.C_Username);
            TableFieldNamesAdd("Account", AccountTable.NameCol, OAuthAccessTokenViewList2Row.C_Account);
            // Seconds has no source table, so Fill returns an empty list for it; its value comes
            // from CustomSelection instead.
            TableFieldNamesAdd(null, AccountTable.AccountIDCol, OAuthAccessTokenViewList2Row.C_Seconds);
            TableFieldNamesAdd("OAuthClientType", OAuthClientTypeTable.ClientTypeCol, OAuthAccessTokenViewList2Row.C_ClientType);

            // filter fields
            this.AddFilterNumber(OAuthAccessTokenViewList2Row.C_PK, "0");
            this.AddFilterLikeIn(OAuthAccessTokenViewList2Row.C_Username, "");
            this.AddFilterLikeIn(OAuthAccessTokenViewList2Row.C_Account, "");
            this.AddFilterNumber(OAuthAccessTokenViewList2Row.C_Seconds, "0");
            this.AddFilterLikeIn(OAuthAccessTokenViewList2Row.C_ClientType, "");
            this.PostConstructor();
        }
        #endregion

        #region DataList
        /// <summary>
        /// Traced example: field "Username" with startsWith "jo" gives tableField
        /// "[User].Username". The command is SELECT Distinct [User].Username AS ItemValue plus the
        /// join chain, with a LIKE 'jo%' clause only if the field's filter allows STARTWITH, then
        /// ORDER BY [User].Username. A field missing from TableFieldNames returns an empty list
        /// without running any query.
        /// </summary>
        public List<string> Fill(string field, int userID, string startsWith)
        {
            this.UserID = userID;
            List<string> items = new List<string>();
            string tableField = null, selectField = null;
            if (TableFieldNames.ContainsKey(field))
            {
                // An empty SourceTable leaves tableField null, which sends the method to the early
                // return below.
                if (string.IsNullOrEmpty(TableFieldNames[field].SourceTable)) { }
                else tableField = string.Format("{0}.{1}", TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name);
            }
            if (string.IsNullOrEmpty(tableField)) return items;
            // selectField is still null at this point, so the selected column is always the mapped
            // source column.
            if (selectField == null) selectField = tableField;

            // construct the select command text
            this.Recycle();
            StringBuilder sbSelect = new StringBuilder();
            sbSelect.Append(string.Format("SELECT Distinct {0} AS ItemValue", selectField));
            sbSelect.Append(this.BuildFromSelectionString());
            this.SelectCommandText = sbSelect.ToString();

            // construct select where text
            StringBuilder sbWhere = new StringBuilder();

            // filter
            if (!string.IsNullOrEmpty(startsWith))
            {
                if (this.FilterFields.ContainsKey(field))
                {
                    // The prefix filter is added only when the field is registered for filtering
                    // and its allowed operations include STARTWITH. Otherwise the text is ignored
                    // and all distinct values are returned.
                    if (Array.IndexOf(this.FilterFields[field].Operations, Operator.STARTWITH) >= 0)
                    {
                        // The prefix is bound as parameter @ItemValue with a trailing %, rather
                        // than written into the SQL text.
                        Parameter p = new Parameter(tableField, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
                        this.AddSelectParameter(p);
                        sbWhere.Append(" Where ");
                        sbWhere.Append(p.Clause);
                    }
                }
            }

            // finish sort by 
            sbWhere.Append(string.Format(" ORDER BY {0}", tableField));
            // ORDER BY is stored in SelectWhereText, so the list is sorted whether or not a WHERE
            // clause was written before it.
            this.SelectWhereText = sbWhere.ToString();

            this.Fill();

            // convert
            if (this.DataTable.Rows.Count > 0)
            {
                foreach (DataRow dr in this.DataTable.Rows)
                {
                    // Column 0 is the ItemValue alias, so each distinct value is converted with
                    // DataUtility.ReadString.
                    items.Add(DataUtility.ReadString(dr[0]));
                }
            }

            return items;
        }
        #endregion
        
        #region CustomSelection
        protected override string CustomSelection(string field)
        {
            // Seconds is the age of the token's last use. For example, AccessLastUsed 90 seconds
            // before the current UTC time yields 90. Every other field returns null.
            if (field == OAuthAccessTokenViewList2Row.C_Seconds)
                return string.Format(" DATEDIFF(SECOND, OAuthAccessToken.AccessLastUsed, GETUTCDATE()) AS {0}", OAuthAccessTokenViewList2Row.C_Seconds);
            return null;
        }
        #endregion

        #region CustomFrom
        /// <summary>
        /// Inner joins keep only tokens that have a non-null AccessToken, an existing user, a
        /// TraxOrganizationAccount row for the user's PrimaryOrg, an Account, a client token and a
        /// client type. A primary org mapped to several accounts produces one row per account.
        /// </summary>
        protected override string BuildFromSelectionString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" FROM");
            sb.Append(" OAuthAccessToken");
            sb.Append(" INNER JOIN [User] ON");
            sb.Append(string.Format(" [User].{0}", User.C_USERID));
            sb.Append(" =");
            sb.Append(string.Format(" OAuthAccessToken.{0}", OAuthAccessToken.C_USERID));
            sb.Append(" and");
            sb.Append(string.Format(" OAuthAccessToken.{0} IS NOT NULL", OAuthAccessToken.C_ACCESSTOKEN));
            sb.Append(" INNER JOIN TraxOrganizationAccount ON");
            sb.Append(string.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_TRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" [User].{0}", User.C_PRIMARYORG));
            sb.Append(" INNER JOIN Account ON");
            sb.Append(string.Format(" Account.{0}", Account.C_ACCOUNTID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_ACCOUNTID));
            sb.Append(" INNER JOIN OAuthClientToken ON");
            sb.Append(string.Format(" OAuthClientToken.{0}", OAuthClientToken.C_OAUTHCLIENTTOKENID));
            sb.Append(" =");
            sb.Append(string.Format(" OAuthAccessToken.{0}", OAuthAccessToken.C_OAUTHCLIENTTOKENID));
            sb.Append(" INNER JOIN OAuthClientType ON");
            sb.Append(string.Format(" OAuthClientType.{0}", OAuthClientType.C_OAUTHCLIENTTYPEID));
            sb.Append(" =");
            sb.Append(string.Format(" OAuthClientToken.{0}", OAuthClientToken.C_OAUTHCLIENTTYPEID));
            return sb.ToString();
        }
        #endregion
    }
    #endregion

    #region ViewRow
    /// <summary>
    /// Typed accessor over one row of the token list, keyed by the C_ column names that the view
    /// registers.
    /// </summary>
    public class OAuthAccessTokenViewList2Row : Row
    {
        #region Constructors
        public OAuthAccessTokenViewList2Row(Table view, DataRow row) : base(view, row) { }
        #endregion

        #region Field Names
        public static readonly string C_PK = "PK";
        public static readonly string C_Username = "Username";
        public static readonly string C_Account = "Account";
        public static readonly string C_Seconds = "Seconds";
        public static readonly string C_ClientType = "ClientType";
        #endregion

        /// <summary>
        /// The int columns pass int.MinValue to GetField as their fallback, and the string columns
        /// pass string.Empty.
        /// </summary>
        public int PK { get { return GetField(C_PK, int.MinValue); } }
        public string Username { get { return GetField(C_Username, string.Empty); } }
        public string Account { get { return GetField(C_Account, string.Empty); } }
        public int Seconds { get { return GetField(C_Seconds, int.MinValue); } }
        public string ClientType { get { return GetField(C_ClientType, string.Empty); } }
        
        #region Public Functions
        /// <summary>
        /// PK is left out of the text, and only the four default columns are shown.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("OAuthAccessTokenViewList2 Row");
            sb.Append(" | " + C_Username + "="); sb.Append(Username);
            sb.Append(" | " + C_Account + "="); sb.Append(Account);
            sb.Append(" | " + C_Seconds + "="); sb.Append(Seconds);
            sb.Append(" | " + C_ClientType + "="); sb.Append(ClientType);
            return sb.ToString();
        }
        #endregion
    }
    #endregion
}
