/*
 * Builds a read-only list of accounts. Each account is joined to its organization, to the current
 * user's grouped permissions, to lookup descriptions and to per-account counts of users with each
 * app flag. The default constructor registers display labels, default grid columns, a mapping from
 * each view column to a table alias and source column, and filters, then calls PostConstructor.
 * BuildFromSelectionString supplies the FROM clause with all joins, and it embeds UserID, so
 * UserID must be set before a query is built. Fill(field, userID, startsWith) reuses that FROM
 * clause to return the sorted distinct values of one column. OverrideFilter rewrites three
 * organization filters when children are to be included.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;

namespace Elledor.DataAccess.Views.Incident
{
	public class AccountView : IViewBaseClass, IViewList
	{
		#region Constructors

		/// <summary>
		/// Chains to the default constructor, so all label, alias and filter setup runs first; only
		/// then is the create flag recorded.
		/// </summary>
		public AccountView(bool allowCreate) : this() 
		{
	        AllowCreate = allowCreate;
        }

		#endregion Constructors

		#region Protected Constructors

		public AccountView()
			: base("Incident", "AccountView", AccountViewRow.C_ORGTRAXID, "AccountViewRow") {
			//  primary key - must be unique across all views
			//identity column - db is providing the value
			IdentityColumn = AccountViewRow.C_ACCOUNTID; 
			//  Create database Field/Column names
			//  these are used to build the View
			TableFields.Add(AccountViewRow.C_ACCOUNTID, "Account PK");
			TableFields.Add(AccountViewRow.C_AccountName, "Account Name");
			TableFields.Add(AccountViewRow.C_ISLIVEACCOUNT, "Salamander Live Account");
			TableFields.Add(AccountViewRow.C_ORGTRAXID, "Org PK");
			TableFields.Add(AccountViewRow.C_STATETERRITORYCODE, "Organization State Code");
			TableFields.Add(AccountViewRow.C_STATETERRITORY, "Organization State");
			TableFields.Add(AccountViewRow.C_TYPECODE, "Organization Type Code");
			TableFields.Add(AccountViewRow.C_ORGANIZATIONTYPE, "Organization Type");
			TableFields.Add(AccountViewRow.C_IDENTITYCODE, "Organization Identity");
			TableFields.Add(AccountViewRow.C_ORGNAME, "Organization Name");
			TableFields.Add(AccountViewRow.C_PARENTORGTRAXID, "Parent Org PK");
			TableFields.Add(AccountViewRow.C_AccountRelationship, "Account Relationship");
            // These four labels contain a newline between the app name and the second word.
            TableFields.Add(AccountViewRow.C_TAGAPP, "TAG\nAllowed");
            TableFields.Add(AccountViewRow.C_TRACKAPP, "TRACK\nAllowed");
            TableFields.Add(AccountViewRow.C_TAGALLOCATED, "TAG\nAllocated");
            TableFields.Add(AccountViewRow.C_TRACKALLOCATED, "TRACK\nAllocated");
			TableFields.Add(AccountViewRow.C_AllowUpdate, "Allow Update");
			TableFields.Add(AccountViewRow.C_AllowDelete, "Allow Delete");
            TableFields.Add(AccountViewRow.C_ROWID, "Row ID");
			TableFields.Add(AccountViewRow.C_ROWCREATED, "Row Created");
			TableFields.Add(AccountViewRow.C_ROWVERSION, "Modified");
			TableFields.Add(AccountViewRow.C_ROWSTATUS, "Row Status");
			//list of Fields that should be dispayed in a grid display
			DefaultColumns.Add(AccountViewRow.C_AccountName);
			// Only six of the labelled columns are default grid columns; IDs, permission flags and
			// row metadata are not among them.
			DefaultColumns.Add(AccountViewRow.C_ORGNAME);
			DefaultColumns.Add(AccountViewRow.C_TAGAPP);
			DefaultColumns.Add(AccountViewRow.C_TAGALLOCATED);
			DefaultColumns.Add(AccountViewRow.C_TRACKAPP);
			DefaultColumns.Add(AccountViewRow.C_TRACKALLOCATED);

			// Each view column is tied to a table alias and a source column. Fill(field, …) joins
			// the stored source table and field name into "alias.column", so each alias must be
			// one used in BuildFromSelectionString: Account, TraxOrganization, rstatename,
			// Reference, AccountRef, UserPermissions, toa1 or toa2.
			TableFieldNamesAdd("Account", Model.Incident.AccountTable.AccountIDCol, AccountViewRow.C_ACCOUNTID);
			TableFieldNamesAdd("Account", Model.Incident.AccountTable.NameCol, AccountViewRow.C_AccountName);
			TableFieldNamesAdd("Account", Model.Incident.AccountTable.IsLiveAccountCol, AccountViewRow.C_ISLIVEACCOUNT);
			TableFieldNamesAdd("TraxOrganization", Model.Incident.TraxOrganizationTable.TraxIDCol, AccountViewRow.C_ORGTRAXID);
			TableFieldNamesAdd("TraxOrganization", Model.Incident.TraxOrganizationTable.StateTerritoryCodeCol, AccountViewRow.C_STATETERRITORYCODE);
			// The three description columns come from the same Reference table under different
			// aliases, each joined on a different code and category. The alias is the only thing
			// that tells them apart.
			TableFieldNamesAdd("rstatename", Model.Incident.ReferenceTable.DescriptionCol, AccountViewRow.C_STATETERRITORY);
			TableFieldNamesAdd("TraxOrganization", Model.Incident.TraxOrganizationTable.TypeCodeCol, AccountViewRow.C_TYPECODE);
			TableFieldNamesAdd("Reference", Model.Incident.ReferenceTable.DescriptionCol, AccountViewRow.C_ORGANIZATIONTYPE);
			TableFieldNamesAdd("TraxOrganization", Model.Incident.TraxOrganizationTable.IdentityCodeCol, AccountViewRow.C_IDENTITYCODE);
			TableFieldNamesAdd("TraxOrganization", Model.Incident.TraxOrganizationTable.NameCol, AccountViewRow.C_ORGNAME);
			TableFieldNamesAdd("TraxOrganization", Model.Incident.TraxOrganizationTable.ParentOrgTraxIDCol, AccountViewRow.C_PARENTORGTRAXID);
			TableFieldNamesAdd("AccountRef", Model.Incident.ReferenceTable.DescriptionCol, AccountViewRow.C_AccountRelationship);
			TableFieldNamesAdd("Account", Model.Incident.AccountTable.TagAppCol, AccountViewRow.C_TAGAPP);
			TableFieldNamesAdd("Account", Model.Incident.AccountTable.TrackAppCol, AccountViewRow.C_TRACKAPP);
			// The allocation counts exist only in the toa1 and toa2 subqueries, so there is no
			// model column for them. A Column is built here from the view column name, the Int32
			// type and an @-prefixed parameter name.
			TableFieldNamesAdd("toa1", new Column(AccountViewRow.C_TAGALLOCATED, "Int32", "@" + AccountViewRow.C_TAGALLOCATED, true, 0), AccountViewRow.C_TAGALLOCATED);
			TableFieldNamesAdd("toa2", new Column(AccountViewRow.C_TRACKALLOCATED, "Int32", "@" + AccountViewRow.C_TRACKALLOCATED, true, 0), AccountViewRow.C_TRACKALLOCATED);			
			// UserPermissions is the alias of the grouped subquery, whose flags are MAX of integer
			// casts, so these columns hold 0 or 1 as ints.
			TableFieldNamesAdd("UserPermissions", Model.Incident.UserPermissionsTable.ItemUpdateCol, AccountViewRow.C_AllowUpdate);
			TableFieldNamesAdd("UserPermissions", Model.Incident.UserPermissionsTable.ItemDeleteCol, AccountViewRow.C_AllowDelete);
			TableFieldNamesAdd("Account", Model.Incident.AccountTable.RowIDCol, AccountViewRow.C_ROWID);
			TableFieldNamesAdd("Account", Model.Incident.AccountTable.RowCreatedCol, AccountViewRow.C_ROWCREATED);
			TableFieldNamesAdd("Account", Model.Incident.AccountTable.RowVersionCol, AccountViewRow.C_ROWVERSION);
			TableFieldNamesAdd("Account", Model.Incident.AccountTable.RowStatusCol, AccountViewRow.C_ROWSTATUS);


			//Filters
			AddFilterNumber(AccountViewRow.C_ACCOUNTID, "0");
			AddFilterLikeIn(AccountViewRow.C_AccountName, "");
			AddFilterEqual(AccountViewRow.C_ISLIVEACCOUNT, "");
			AddFilterLikeIn(AccountViewRow.C_IDENTITYCODE, "");
			// OrgName, OrgTraxID and ParentOrgTraxID get an extra true argument. They are also the
			// three fields that OverrideFilter handles.
			AddFilterLikeIn(AccountViewRow.C_ORGNAME, "", true);
			AddFilterNumber(AccountViewRow.C_ORGTRAXID, "0", true);
			AddFilterNumber(AccountViewRow.C_PARENTORGTRAXID, "0", true);
			AddFilterLikeIn(AccountViewRow.C_STATETERRITORYCODE, "");
			AddFilterLikeIn(AccountViewRow.C_STATETERRITORY, "");
			AddFilterLikeIn(AccountViewRow.C_TYPECODE, "");
			AddFilterLikeIn(AccountViewRow.C_ORGANIZATIONTYPE, "");
			AddFilterLikeIn(AccountViewRow.C_AccountRelationship, "");
			AddFilterNumber(AccountViewRow.C_TAGAPP, "0");
			AddFilterNumber(AccountViewRow.C_TRACKAPP, "0");
			AddFilterNumber(AccountViewRow.C_TAGALLOCATED, "0");
			AddFilterNumber(AccountViewRow.C_TRACKALLOCATED, "0");
			AddFilterEqual(AccountViewRow.C_AllowDelete, null);
			AddFilterEqual(AccountViewRow.C_AllowUpdate, null);
			// Runs after every label, alias and filter has been registered, so it sees the
			// complete setup.
			PostConstructor();
		}

		#endregion  Protected Constructors

		#region Public Properties

		/// <summary>
		/// Each read creates a new wrapper over the current DataTable. Each indexed read through
		/// that wrapper creates a new AccountViewRow around the DataRow.
		/// </summary>
		public IList<AccountViewRow> Rows
		{
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		/// <summary>
		/// Hides the base indexer to return a typed row. An index outside 0 to Count-1 throws
		/// ArgumentOutOfRangeException: with 5 rows, index 5 or -1 throws.
		/// </summary>
		public new AccountViewRow this[int index]
		{
			get
			{
				if (0 <= index && index < DataTable.Rows.Count)
					return new AccountViewRow(this, DataTable.Rows[index]);
				else
					throw new System.ArgumentOutOfRangeException();
			}
		}

		#endregion Public Properties

		#region Public Methods

		//fill a List (names) with a list
		public List<string> Fill(string field, int userID, string startsWith) {
			// UserID is set first because BuildFromSelectionString writes it into the permissions
			// subquery. That limits the values to accounts the user can read.
			UserID = userID;
			//build the return List<string>
			List<string> list = new List<string>();
			//set thre source table
			string index_field_name = null;
			//determine the db field from the passed field
			string like = null;
			// If the field is unknown or has no source table, index_field_name stays null and an
			// empty list is returned before any query runs. For example, "AccountName" resolves to
			// "Account." followed by the AccountTable name column.
			if (TableFieldNames.ContainsKey(field)) {
				if (string.IsNullOrEmpty(TableFieldNames[field].SourceTable)) {
					index_field_name = null;
				}
				else {
					index_field_name = string.Format("{0}.{1}", TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name);
				}
			}

			if (string.IsNullOrEmpty(index_field_name)) {
				//the table and column needed for this was empty.
				//this method is NOT available for the calling field.
				return list;
			}
			// like is still null at this point, so it takes the qualified column name, which both
			// the SELECT and the ORDER BY then use.
			if (like == null) like = index_field_name;
			//release the ADO data
			Recycle();
			//Build the SQL Command
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Format("SELECT Distinct {0} AS ItemValue", like));
			// Reuses the full joined FROM clause of the main view, so the values come only from
			// rows that pass its inner joins.
			sb.Append(BuildFromSelectionString());

			SelectCommandText = sb.ToString();
			//build the where clause using the start of the passed value
			//
			//STARTSWITH  LIKE  + '%'
			//
			StringBuilder wc = new StringBuilder();
			// A prefix filter is added only when startsWith is non-empty and the field's
			// registered filter operations contain "STARTWITH"; otherwise all distinct values are
			// returned. For example, startsWith "Ab" adds a LIKE parameter with the value "Ab%".
			if (!string.IsNullOrEmpty(startsWith)) {
				//override the FilterTermFilters Field meta that would normally be used
				if (FilterFields.ContainsKey(field)) {
					if (Array.IndexOf(FilterFields[field].Operations, "STARTWITH") >= 0) {
						Parameter p = new Parameter(index_field_name, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
						AddSelectParameter(p);
						wc.Append(" Where ");
						wc.Append(p.Clause);
					}
				}
			}
			if (like != null)
				wc.Append(string.Format(" ORDER BY {0}", like));
			else
				wc.Append(string.Format(" ORDER BY {0}", index_field_name));
			// Both SelectCommandText and SelectWhereText are set before the parameterless Fill
			// runs the query.
			SelectWhereText = wc.ToString();
			Fill();
			//Create the list using the datatable
			if (DataTable.Rows.Count > 0) {
				foreach (DataRow r in DataTable.Rows) {
					// Only the first column, aliased ItemValue, is read from each result row.
					list.Add(DataUtility.ReadString(r[0]));
				}
			}
			//return the created string List
			return list;
		}

		#endregion Public Methods

		#region Protected Methods

		/// <summary>
		/// Starts from Account. The inner joins keep only accounts whose organization has a grouped
		/// UserPermissions row for UserID with the fixed type code and ItemRead = 1. The LEFT JOINs
		/// add lookup descriptions and allocation counts, which stay NULL when nothing matches.
		/// </summary>
		protected override string BuildFromSelectionString() {
			StringBuilder sb = new StringBuilder();
			sb.Append(" FROM");
			sb.Append(" Account");
			sb.Append(" INNER JOIN TraxOrganization ON");
			sb.Append(string.Format(" TraxOrganization.{0}", Model.Incident.TraxOrganization.C_TRAXID));
			sb.Append(" =");
			sb.Append(string.Format(" Account.{0}", Model.Incident.Account.C_ORGTRAXID));
			sb.Append(" INNER JOIN");
			sb.Append(string.Format(" (select {0}", Model.Incident.UserPermissions.C_USERID));
			sb.Append(string.Format(", {0}", Model.Incident.UserPermissions.C_ORGTRAXID));
			sb.Append(string.Format(", {0}", Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP));
			sb.Append(string.Format(", {0}", Model.Incident.UserPermissions.C_TYPECODE));
			// Casting each flag to INT lets MAX merge several permission rows for one
			// organization, so any row granting a flag gives 1. For example, ItemUpdate values 0
			// and 1 yield 1.
			sb.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Model.Incident.UserPermissions.C_ITEMREAD));
			sb.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Model.Incident.UserPermissions.C_ITEMUPDATE));
			sb.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Model.Incident.UserPermissions.C_ITEMDELETE));
			sb.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Model.Incident.UserPermissions.C_ITEMPRINT));
			sb.Append(" from UserPermissions ");
			// UserID is read when this string is built, so it must already hold the intended user.
			sb.Append(string.Format(" where {0} = {1} and {2} = {3} and {4} = {5}", Model.Incident.UserPermissions.C_USERID, UserID, Model.Incident.UserPermissions.C_TYPECODE, 13, Model.Incident.UserPermissions.C_ITEMREAD, 1));
			// Grouping also by relationship and type code gives one subquery row per distinct
			// relationship for an organization, and each of these rows joins to the account.
			sb.Append(string.Format("  group by  {0}, {1}, {2}, {3}", Model.Incident.UserPermissions.C_USERID, Model.Incident.UserPermissions.C_ORGTRAXID, Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP, Model.Incident.UserPermissions.C_TYPECODE));
			sb.Append(") UserPermissions");
			sb.Append(" ON");
			sb.Append(string.Format(" UserPermissions.{0}", Model.Incident.UserPermissions.C_ORGTRAXID));
			sb.Append(" =");
			sb.Append(string.Format(" TraxOrganization.{0}", Model.Incident.TraxOrganization.C_TRAXID));
			// Each Reference join is restricted to its own category, so that a code maps to a
			// single description within that join.
			sb.Append(" LEFT JOIN Reference AccountRef ON");
			sb.Append(string.Format(" UserPermissions.{0}", Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP));
			sb.Append(" =");
			sb.Append(string.Format(" AccountRef.{0}", Model.Incident.Reference.C_CODE));
			sb.Append(" AND");
			sb.Append(string.Format(" AccountRef.{0}", Model.Incident.Reference.C_REFERENCECATEGORYID));
			sb.Append(string.Format(" = {0}", (48).ToString()));
            sb.Append(" LEFT JOIN Reference ON");
			sb.Append(string.Format(" TraxOrganization.{0}", Model.Incident.TraxOrganization.C_TYPECODE));
			sb.Append(" =");
			sb.Append(string.Format(" Reference.{0}", Model.Incident.Reference.C_CODE));
			sb.Append(" AND");
			sb.Append(string.Format(" Reference.{0}", Model.Incident.Reference.C_REFERENCECATEGORYID));
			sb.Append(string.Format(" = {0}", (3).ToString()));
			sb.Append(" LEFT JOIN Reference rstatename ON");
			sb.Append(string.Format(" TraxOrganization.{0}", Model.Incident.TraxOrganization.C_STATETERRITORYCODE));
			sb.Append(" =");
			sb.Append(string.Format(" rstatename.{0}", Model.Incident.Reference.C_CODE));
			sb.Append(" AND");
			sb.Append(string.Format(" rstatename.{0}", Model.Incident.Reference.C_REFERENCECATEGORYID));
			sb.Append(string.Format(" = {0}", (2).ToString()));
			// Counts, for each account, the users whose primary organization is linked to the
			// account through TraxOrganizationAccount and whose TagApp is 1. An account with no
			// such users gets NULL here, and the row getter passes 0 as its default.
			sb.Append(" LEFT JOIN (select toa.AccountID, Count(u.TagApp) as TagAllocated from TraxOrganizationAccount toa");
			sb.Append(" inner join [User] u on u.PrimaryOrg = toa.TraxID");
			sb.Append(" where u.TagApp = 1");
			sb.Append(" group by toa.AccountID) toa1 on toa1.AccountID = Account.AccountID");
			// Same as the toa1 subquery, but for TrackApp.
			sb.Append(" LEFT JOIN (select toa.AccountID, count(u.TrackApp) as TrackAllocated from TraxOrganizationAccount toa");
			sb.Append(" inner join [User] u on u.PrimaryOrg = toa.TraxID");
			sb.Append(" where u.TrackApp = 1");
			sb.Append(" group by toa.AccountID) toa2 on toa2.AccountID = Account.AccountID");
			return sb.ToString();
		}

		#endregion Protected Methods

		#region Private Methods

		/// <summary>
		/// Returns special filter SQL only for the three organization fields when IncludeChildren
		/// is set, and null otherwise. OrgTraxID and OrgName both constrain OrgTraxID, matched
		/// through the organization list's PK and Name columns respectively. ParentOrgTraxID is
		/// matched through the parent PK.
		/// </summary>
		protected override string OverrideFilter(IFilterData f, int parmfiltercount) {
			//search result
			string sr = null;
			if (f != null) {
				if (f.IncludeChildren) {
					if (f.Field == AccountViewRow.C_ORGTRAXID) {
						sr = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_PK, AccountViewRow.C_ORGTRAXID, f, parmfiltercount);
					}
					else if (f.Field == AccountViewRow.C_ORGNAME) {
						sr = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_Name, AccountViewRow.C_ORGTRAXID, f, parmfiltercount);
					}
					else if (f.Field == AccountViewRow.C_PARENTORGTRAXID) {
						sr = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_ParentOrganizationPK, AccountViewRow.C_PARENTORGTRAXID, f, parmfiltercount);
					}
				}
			}
			//if nothing is returned above return null
			return sr;
		}

		/// <summary>
		/// Typed list over the view's rows; the base wrapper is given the whole table.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<AccountViewRow>
		{
			#region Constructors
			public TypedReadOnlyTableWrapper(Table table)
				: base(table) {

			}

			#endregion Constructors

			#region Public Properties
			public override AccountViewRow this[int index] {
				// There is no range check here, so a bad index throws from the DataRowCollection
				// itself. The setter refuses writes through NotSupported.
				get { return new AccountViewRow(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}

			#endregion Public Properties
		}

		#endregion Private Methods
	}
}
