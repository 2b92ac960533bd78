/*
 * Builds and runs a grouped SQL query that lists each account the user owning the stored access
 * token can reach through read permissions, with that user's relationship to the account and a
 * count of incident groups. The constructor registers the output columns, their display labels,
 * their source mappings and their filters, then calls PostConstructor. CustomSelection supplies
 * the relationship and count SELECT expressions, and BuildFromSelectionString supplies the FROM,
 * the joins and the GROUP BY. Both read SelectedColumns to decide whether the Reference table
 * takes part, so they stay consistent. Fill with a field name reuses the same FROM text to fetch
 * distinct values of one column for search boxes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
    public class AccountIncidentViewList : IViewBaseClass, Elledor.DataAccess.Interface.IViewList
    {
        /// <summary>
        /// Builds a new read-only wrapper over the current DataTable on each access, and rows are
        /// created on demand from it.
        /// </summary>
        public IList<AccountIncidentViewListRow> Rows
        {
            get
            {
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        /// <summary>
        /// Returns a fresh row object over DataTable.Rows[index]; any index outside 0 to Count-1,
        /// including a negative one, throws ArgumentOutOfRangeException.
        /// </summary>
        public AccountIncidentViewListRow this[int index]
        {
            get
            {
                if (0 <= index && index < DataTable.Rows.Count)
                    return new AccountIncidentViewListRow(this, DataTable.Rows[index]);
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        ///Creates and initializes all needed objects for an instance of the AccountIncidentViewList
        /// </summary>
		public AccountIncidentViewList(string accessToken, bool allowCreate) : this(accessToken)
        {
            // Assigned after the chained constructor has finished, including its PostConstructor
            // call, so PostConstructor runs before AllowCreate takes this value.
            AllowCreate = allowCreate;
        }

        /// <summary>
        ///Creates and initializes all needed objects for an instance of the AccountIncidentViewList
        /// </summary>
		public AccountIncidentViewList(string accessToken) : base("Incident", "AccountIncidentViewList", null, "AccountIncidentViewListRow")
        {
			#region default column names
			// PK is the identity column; it carries the account ID that is mapped below from alias
			// a.
			IdentityColumn = AccountIncidentViewListRow.C_PK;
			#endregion

            AccessToken = accessToken;
            // Keys are the column name constants and values are the display labels for each output
            // column.
            TableFields = new Dictionary<string, string>();
            TableFields.Add(AccountIncidentViewListRow.C_PK, "Primary Key");
			TableFields.Add(AccountIncidentViewListRow.C_AccountName, "Account Name");
			TableFields.Add(AccountIncidentViewListRow.C_AccountRelationshipCode, "Account Relationship Code");
			TableFields.Add(AccountIncidentViewListRow.C_AccountRelationship, "Account Relationship");
			TableFields.Add(AccountIncidentViewListRow.C_IncidentCount, "Incident Count");

			// Only the account name and incident count go into DefaultColumns; PK and the two
			// relationship columns are not in it.
			DefaultColumns.Add(AccountIncidentViewListRow.C_AccountName);
            DefaultColumns.Add(AccountIncidentViewListRow.C_IncidentCount); 

			#region SelectFieldNames
            // Each mapping ties an output column to a source alias and a source column: alias a is
            // the Account join and UserPermissions is the grouped permission subquery, both built
            // in BuildFromSelectionString.
            TableFieldNamesAdd("a", Elledor.DataAccess.Model.Incident.AccountTable.AccountIDCol, AccountIncidentViewListRow.C_PK);
            TableFieldNamesAdd("a", Elledor.DataAccess.Model.Incident.AccountTable.NameCol, AccountIncidentViewListRow.C_AccountName);
            TableFieldNamesAdd("UserPermissions", Elledor.DataAccess.Model.Incident.UserPermissionsTable.AccountRelationshipCol, AccountIncidentViewListRow.C_AccountRelationshipCode);
            // The relationship description and incident count have no source alias, so their
            // SELECT text comes from CustomSelection, and Fill by field returns an empty list for
            // them.
            TableFieldNamesAdd(null, Elledor.DataAccess.Model.Incident.ReferenceTable.DescriptionCol, AccountIncidentViewListRow.C_AccountRelationship);
            TableFieldNamesAdd(null, new Column(AccountIncidentViewListRow.C_IncidentCount, "Int32",  "@" + AccountIncidentViewListRow.C_IncidentCount, true, 0), AccountIncidentViewListRow.C_IncidentCount);
			#endregion

			// Numeric filters take "0" as their default value and the like/in text filters take an
			// empty string.
			AddFilterNumber(AccountIncidentViewListRow.C_PK, "0");
			AddFilterLikeIn(AccountIncidentViewListRow.C_AccountName, "");
			AddFilterNumber(AccountIncidentViewListRow.C_AccountRelationshipCode, "0");
			AddFilterLikeIn(AccountIncidentViewListRow.C_AccountRelationship, "");
			AddFilterNumber(AccountIncidentViewListRow.C_IncidentCount, "0");

			// Called last so that it sees every column, mapping and filter registered above.
			PostConstructor();
        }

        /// <summary>
		///Fills the view with a list of strings found in the passed field
		///Used when querying for SearchBox DisplayMember and ValueMember fields
        /// </summary>
        public List<string> Fill(string field, int userID, string startsWith)
        {
            // UserID is stored before anything else, so it stays set even when the method returns
            // early with an empty list.
            UserID = userID;
            var ret = new List<string>();
            string tableName = null;
            string selcmd = null;
            // A field counts only if it is mapped with a source alias: AccountName resolves to a
            // plus its source column name, while IncidentCount leaves tableName null and returns
            // an empty list without querying.
            if (TableFieldNames.ContainsKey(field))
            {
                if (!string.IsNullOrEmpty(TableFieldNames[field].SourceTable))
                    tableName = string.Format("{0}.{1}", TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name);
            }
			if (string.IsNullOrEmpty(tableName))
                return ret;
            // selcmd is still null at this point, so the selected expression is always the
            // qualified column name.
            if (selcmd == null)
                selcmd = tableName;
            Recycle();
            StringBuilder selc = new StringBuilder();
            // The value is aliased ItemValue, and the list query's whole FROM, join and GROUP BY
            // text is reused, so only values from accounts reachable through the token's
            // permissions can appear.
            selc.Append(string.Format("SELECT Distinct {0} AS ItemValue", selcmd));
            selc.Append(BuildFromSelectionString());
            SelectCommandText = selc.ToString();

            StringBuilder selw = new StringBuilder();
			// The prefix is applied only when it is non-empty and the field's filter lists
			// STARTWITH among its operations; otherwise every distinct value is returned. With
			// startsWith "Ri", @ItemValue carries "Ri%" under the LIKE operator.
			if (!string.IsNullOrEmpty(startsWith))
			{
				if (FilterFields.ContainsKey(field))
                {
                    if (Array.IndexOf(FilterFields[field].Operations, "STARTWITH") >= 0)    //check valid operator
					{
						Parameter param = new Parameter(tableName, Parameter.DataType.String,  startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
                        AddSelectParameter(param);
                        selw.Append(" Where ");
						selw.Append(param.Clause);
                    }
                }
			}
			// Sorted on the same qualified column that is selected.
			selw.Append(string.Format(" ORDER BY {0}", tableName));
			SelectWhereText = selw.ToString();
			Fill();
			// Reads column 0, the ItemValue alias, of each row as a string; an empty result gives
			// an empty list.
			if (DataTable.Rows.Count > 0)
			{
				foreach(DataRow row in DataTable.Rows)
                    ret.Add(DataUtility.ReadString(row[0]));
            }
            return ret;
        }

        /// <summary>
        /// Returns the SELECT fragment for a column from a joined table: tablename.sourceColumn
        /// aliased as the field when the field is selected, otherwise a null literal under the same
        /// alias, so the result keeps the column either way. The tablename form is valid only when
        /// that join exists; for ref, the join is added under the same SelectedColumns test.
        /// </summary>
        string resolvejoinedfield(string field, string tablename)
        {
            if (SelectedColumns != null && SelectedColumns.Contains(field))
                return string.Format(" {2}.{1} as {0}", field, TableFieldNames[field].SourceField.Name, tablename);
            else
                return  string.Format(" null as {0}", field);
        }

        /// <summary>
        /// Supplies SELECT expressions for the two columns that have no source alias, and returns
        /// null for every other field.
        /// </summary>
        protected override string CustomSelection(string field)
        {
            if (field == AccountIncidentViewListRow.C_AccountRelationship)
            {
                return resolvejoinedfield( field, "ref");
            }

            // When the count column is not selected it becomes a constant 0, so the column is
            // still present without a COUNT.
            if (field == AccountIncidentViewListRow.C_IncidentCount)
            {
                // The count is over distinct group incidents after the joins, so an incident is
                // counted once for each account group.
                if (SelectedColumns != null && SelectedColumns.Contains(field))
                    return string.Format(" COUNT(DISTINCT Incident.IncidentID) as {0}", field);
                else
                    return string.Format(" 0 as {0}", field);
            }

			return null;
  		}

        /// <summary>
        /// Builds everything after the SELECT list: a derived table of incident groups, joins
        /// through organizations, the user's permissions, the access token and accounts, and then a
        /// GROUP BY per account and relationship.
        /// </summary>
        protected override string BuildFromSelectionString()
        {
			StringBuilder ret = new StringBuilder();

            ret.Append(" FROM");
            ret.Append(" (");
            // The derived table x maps each incident that is neither external nor obsolete to a
            // GroupID: its own ID when it has no link row, otherwise the link's ParentIncidentID.
            // Incident 12 linked to parent 7 gives GroupID 7 with IsJoined 1, an unlinked incident
            // 9 gives GroupID 9 with IsJoined 0, and DISTINCT drops repeats.
            ret.Append(" Select distinct");
            ret.Append(" CASE");
            ret.Append(" WHEN l.IncidentID is NULL");
            ret.Append(" THEN i.IncidentID");
            ret.Append(" ELSE l.ParentIncidentID");
            ret.Append(" END as GroupID");
            ret.Append(" , CASE");
            ret.Append(" WHEN l.IncidentID is NULL");
            ret.Append(" THEN 0");
            ret.Append(" ELSE 1");
            ret.Append(" END as IsJoined");
            ret.Append(" From Incident i");
            ret.Append(" left outer join Incidentlink l on i.IncidentID = l.IncidentID");

            ret.Append(" where i.IsExternal = 0 and i.IsObsolete = 0");
            ret.Append(" ) x");

            // Joining Incident on GroupID makes the later joins and COUNT(DISTINCT
            // Incident.IncidentID) work on the group's incident rather than on each member.
            ret.Append(" INNER JOIN Incident on GroupID = Incident.IncidentID");
            ret.Append(" INNER JOIN TraxOrganization ON");
            ret.Append(string.Format(" Incident.{0}", Elledor.DataAccess.Model.Incident.Incident.C_ORGTRAXID));
            ret.Append(" =");
            ret.Append(string.Format(" TraxOrganization.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            // The local organization is matched to the Resource database organization r by
            // state/territory, type and identity codes, not by TraxID; permissions are then joined
            // on r's TraxID.
            ret.Append(" INNER JOIN [Resource].[dbo].[TraxOrganization] r");
            ret.Append(string.Format(" ON TraxOrganization.{0} = r.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_STATETERRITORYCODE));
            ret.Append(string.Format(" AND TraxOrganization.{0} = r.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TYPECODE));
            ret.Append(string.Format(" AND TraxOrganization.{0} = r.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_IDENTITYCODE));
            ret.Append(" INNER JOIN");
            // The permission subquery keeps rows with type code 0, ItemRead 1 and a security group
            // above 0, and collapses them to one row per user, organization, relationship and type
            // code. It takes the highest security group and the highest of each flag; the flags
            // are cast to INT because SQL Server's MAX does not accept bit values.
            ret.Append(string.Format(" (select {0}",Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID));
            ret.Append(string.Format(", {0}",Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID));
            ret.Append(string.Format(", {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP));
            ret.Append(string.Format(", MAX({0}) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_SECURITYGROUPID));
            ret.Append(string.Format(", {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE));
            ret.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}",Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD));
            ret.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMUPDATE));
            ret.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMDELETE));
            ret.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMPRINT));	
            ret.Append(" from [Resource].[dbo].UserPermissions ");
			ret.Append(string.Format(" where {0} = {1} and {2} = {3}", Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE, 0, Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD, 1));
			ret.Append(string.Format(" and {0} > 0", Elledor.DataAccess.Model.Incident.UserPermissions.C_SECURITYGROUPID));
            ret.Append(string.Format("  group by  {0}, {1}, {2}, {3}", Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID, Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID, Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP, Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE));
            ret.Append(") UserPermissions");
            ret.Append(" ON");
            ret.Append(string.Format(" UserPermissions.{0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID));
            ret.Append(" =");
            ret.Append(string.Format(" r.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            // Limits permissions to the user whose token equals AccessToken; single quotes are
            // doubled so the value stays one string literal, and a null token becomes an empty
            // string.
            ret.Append(" INNER JOIN [Resource].[dbo].[OAuthAccessToken] oauth");
            ret.Append(" ON");
            ret.Append(string.Format(" UserPermissions.{0}",Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID ));
            ret.Append(" =");
            ret.Append(string.Format(" oauth.{0}", Elledor.DataAccess.Model.Incident.OAuthAccessToken.C_USERID));
            ret.Append(string.Format(" AND oauth.{0} = '{1}'", Elledor.DataAccess.Model.Incident.OAuthAccessToken.C_ACCESSTOKEN, (AccessToken ?? string.Empty).Replace("'", "''")));
            // Accounts are reached through the organizations that the user holds permissions on.
            ret.Append(" INNER JOIN [Resource].[dbo].TraxOrganizationAccount toa ON");
            ret.Append(string.Format(" toa.{0}", Elledor.DataAccess.Model.Incident.TraxOrganizationAccount.C_TRAXID));
            ret.Append(" =");
            ret.Append(string.Format(" UserPermissions.{0}",Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID ));
            ret.Append(" INNER JOIN [Resource].[dbo].Account a ON");
            ret.Append(string.Format(" a.{0}",Elledor.DataAccess.Model.Incident.Account.C_ACCOUNTID ));
            ret.Append(" =");
            ret.Append(string.Format(" toa.{0}",Elledor.DataAccess.Model.Incident.TraxOrganizationAccount.C_ACCOUNTID ));

            // The Reference join, limited to reference category 48, is added only when
            // AccountRelationship is selected. The GROUP BY below repeats this test, so
            // ref.[Description] is grouped exactly when the join and the ref column selection
            // exist.
            if (SelectedColumns != null && SelectedColumns.Contains(AccountIncidentViewListRow.C_AccountRelationship))
            {
                ret.Append(" LEFT JOIN [Resource].[dbo].Reference ref ON");
                ret.Append(string.Format(" UserPermissions.{0}",Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP ));
                ret.Append(" =");
                ret.Append(string.Format(" ref.{0}", Elledor.DataAccess.Model.Incident.Reference.C_CODE));
                ret.Append(" AND");
                ret.Append(string.Format(" ref.{0}",Elledor.DataAccess.Model.Incident.Reference.C_REFERENCECATEGORYID));
                ret.Append(string.Format(" = {0}", 48.ToString()));
            }

            // Gives one row per account, name and user relationship; an account reached under
            // several relationships appears once for each of them.
            ret.Append(" group by");
            ret.Append(" a.AccountID");

            if (SelectedColumns != null && SelectedColumns.Contains(AccountIncidentViewListRow.C_AccountRelationship))
         		ret.Append(", ref.[Description]");

			ret.Append(", a.Name");
			ret.Append(", UserPermissions.AccountRelationship");

			return ret.ToString();
		}

		/// <summary>
		/// The indexer reads DataTable.Rows[index] with no range check of its own, and assignment
		/// is rejected through NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<AccountIncidentViewListRow>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table)
            {
            }

			public override AccountIncidentViewListRow this[int index]
			{
				get
				{
					return new AccountIncidentViewListRow(Table, Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}
	}

}

namespace Elledor.DataAccess.Views.Incident
{
	using System;
	using System.Data;
	using System.Text;
	using Elledor.DataAccess.Model.Incident;

	using Elledor.DataAccess.Common;

    /// <summary>
    /// Gives typed read access to one result row; the constants are the column aliases used in the
    /// generated SELECT and must match them.
    /// </summary>
    public class AccountIncidentViewListRow : Row
	{
        #region Column name constants
		public static readonly string C_PK = "PK";
		public static readonly string C_AccountName = "AccountName";
		public static readonly string C_AccountRelationshipCode = "AccountRelationshipCode";
		public static readonly string C_AccountRelationship = "AccountRelationship";
		public static readonly string C_IncidentCount = "IncidentCount";
		#endregion

		#region normal constructor
        public AccountIncidentViewListRow(Table view, DataRow row) : base(view, row)
        {
		}
        #endregion

		#region columns
		/// <summary>
		/// 0 is the fallback passed to GetField when the value is missing.
		/// </summary>
		public Int32 PK
		{
			get { return GetField<Int32>(C_PK, 0); }
		}

		public string AccountName
		{
			get { return DataUtility.ReadString(_row[C_AccountName],true); }
		}

		public Int32 AccountRelationshipCode
		{
			get { return GetField<Int32>(C_AccountRelationshipCode, 0); }
		}

		public string AccountRelationship
		{
			get { return DataUtility.ReadString(_row[C_AccountRelationship],true); }
		}

		public Int32 IncidentCount
		{
			get { return GetField<Int32>(C_IncidentCount, 0); }
		}
		#endregion

		/// <summary>
		/// Writes every column as name=value pairs separated by pipes.
		/// </summary>
		public override string ToString()
        {
            StringBuilder ret = new StringBuilder();
            ret.Append("AccountIncidentViewListRow Row");
			ret.Append(" | " + C_PK + "=");
			ret.Append(PK);
			ret.Append(" | " + C_AccountName + "=");
			ret.Append(AccountName);
			ret.Append(" | " + C_AccountRelationshipCode + "=");
			ret.Append(AccountRelationshipCode);
			ret.Append(" | " + C_AccountRelationship + "=");
			ret.Append(AccountRelationship);
			ret.Append(" | " + C_IncidentCount + "=");
			ret.Append(IncidentCount);
            return ret.ToString();
        }
    }

}
