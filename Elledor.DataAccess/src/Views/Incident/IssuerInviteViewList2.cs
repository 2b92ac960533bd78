/*
 * Builds a read-only, filterable list of issuer invites, each joined with its issuer, responder,
 * organization, the responder's user account and primary organization, account and the current
 * user's permissions. The constructor records labels, default columns, filters and a map from each
 * view column to a table or join alias and model column. BuildFromSelectionString writes the FROM
 * clause those aliases name. It embeds UserID, so only organizations the user may read are
 * returned. Fill(field, userID, startsWith) sets that user, then loads the distinct values of one
 * column for lookups. Rows and the indexer wrap the loaded DataTable rows as
 * IssuerInviteViewList2Row objects.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Model = Elledor.DataAccess.Model;

namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// Row accessors create new IssuerInviteViewList2Row objects over the current DataTable on
    /// every call and keep nothing between calls, so they always show what the most recent Fill
    /// loaded.
    /// </summary>
    public class IssuerInviteViewList2 : IViewBaseClass, Elledor.DataAccess.Interface.IViewList, Elledor.DataAccess.Interface.IViewBase, Elledor.DataAccess.Interface.ITable
    {

        /// <summary>
        /// Presents the table's DataRows as a typed IList without copying them: each read wraps the
        /// underlying DataRow at that position.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IssuerInviteViewList2Row>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override IssuerInviteViewList2Row this[int index]
            {
                // No range check here, unlike the class indexer: a bad index surfaces as the
                // DataRowCollection's own exception rather than ArgumentOutOfRangeException.
                get { return new IssuerInviteViewList2Row(Table, Table.DataTable.Rows[index]); }
                // Assignment goes to NotSupported instead of replacing a row, so the list cannot
                // be used to change the table.
                set { NotSupported(); }
            }
        }

        public IList<IssuerInviteViewList2Row> Rows
        {
            // A new wrapper is built on each access; it reads through to DataTable, so rows loaded
            // by a later Fill appear in it as well.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        public IssuerInviteViewList2Row this[int index]
        {
            get
            {
                // Accepts 0 through Count - 1; for example, with 3 loaded rows, index 3 or -1
                // throws ArgumentOutOfRangeException.
                if ((0 <= index) && (index < DataTable.Rows.Count))
                    return new IssuerInviteViewList2Row(this, DataTable.Rows[index]);
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so all column, filter and mapping setup
        /// is done before AllowCreate is assigned.
        /// </summary>
        public IssuerInviteViewList2(bool allowCreate) : this() 
        {
            AllowCreate = allowCreate;
        }

        public IssuerInviteViewList2() : base("Incident", "IssuerInviteViewList2", IssuerInviteViewList2Row.C_OrganizationPK, "IssuerInviteViewList2Row")
        {
            // The invite's PK column is the identity column for this view.
            this.IdentityColumn = IssuerInviteViewList2Row.C_PK;

            // Keys are the row's column constants and values are display labels; a column missing
            // from this list has no label, so new view columns need an entry here.
            this.TableFields.Add(IssuerInviteViewList2Row.C_PK,"PK");
            this.TableFields.Add(IssuerInviteViewList2Row.C_InviteToken,"Invite Token");
            this.TableFields.Add(IssuerInviteViewList2Row.C_TOKENNOTIFICATION,"Token Notification");
            this.TableFields.Add(IssuerInviteViewList2Row.C_Expires,"Expires");
            this.TableFields.Add(IssuerInviteViewList2Row.C_IssuerName,"Issuer Name");
            this.TableFields.Add(IssuerInviteViewList2Row.C_ResponderPK,"Responder PK");
            this.TableFields.Add(IssuerInviteViewList2Row.C_ResponderIdentity,"Responder Identity");
            this.TableFields.Add(IssuerInviteViewList2Row.C_LastName,"Last Name");
            this.TableFields.Add(IssuerInviteViewList2Row.C_FirstName,"First Name");
            this.TableFields.Add(IssuerInviteViewList2Row.C_OrganizationPK,"Organization PK");
            this.TableFields.Add(IssuerInviteViewList2Row.C_OrganizationIdentityCode,"Organization IdentityCode");
            this.TableFields.Add(IssuerInviteViewList2Row.C_OrganizationName,"Organization");
            this.TableFields.Add(IssuerInviteViewList2Row.C_OrganizationStateTerritory,"Organization StateTerritory");
            this.TableFields.Add(IssuerInviteViewList2Row.C_OrganizationTypeCode,"Organization Type Code");
            this.TableFields.Add(IssuerInviteViewList2Row.C_OrganizationType,"Organization Type");
            this.TableFields.Add(IssuerInviteViewList2Row.C_UserPK,"User PK");
            this.TableFields.Add(IssuerInviteViewList2Row.C_UserName,"Username");
            this.TableFields.Add(IssuerInviteViewList2Row.C_FullName,"Full Name");
            this.TableFields.Add(IssuerInviteViewList2Row.C_UserPrimaryOrganizationPK,"User Primary Organization PK");
            this.TableFields.Add(IssuerInviteViewList2Row.C_UserPrimaryOrganizationIdentityCode,"User Primary Organization IdentityCode");
            this.TableFields.Add(IssuerInviteViewList2Row.C_UserPrimaryOrganizationName,"User Organization");
            this.TableFields.Add(IssuerInviteViewList2Row.C_UserPrimaryOrganizationStateTerritory,"User Primary Organization State Territory");
            this.TableFields.Add(IssuerInviteViewList2Row.C_UserPrimaryOrganizationTypeCode,"User Primary Organization Type Code");
            this.TableFields.Add(IssuerInviteViewList2Row.C_UserPrimaryOrganizationType,"User Primary Organization Type");
            this.TableFields.Add(IssuerInviteViewList2Row.C_AllowUpdate.ToString(),"Allow Update");
            this.TableFields.Add(IssuerInviteViewList2Row.C_AllowDelete.ToString(),"Allow Delete");
            this.TableFields.Add(IssuerInviteViewList2Row.C_AccountName,"Account Name");
            this.TableFields.Add(IssuerInviteViewList2Row.C_AccountRelationship,"Account Relationship");
            this.TableFields.Add(IssuerInviteViewList2Row.C_RowID,"Row ID");
            this.TableFields.Add(IssuerInviteViewList2Row.C_RowCreated,"Row Created");
            this.TableFields.Add(IssuerInviteViewList2Row.C_RowVersion,"Modified");
            this.TableFields.Add(IssuerInviteViewList2Row.C_RowStatus,"Row Status");

            // These seven columns, in this order, form the default column set.
            this.DefaultColumns.Add(IssuerInviteViewList2Row.C_FullName);
            this.DefaultColumns.Add(IssuerInviteViewList2Row.C_UserName);
            this.DefaultColumns.Add(IssuerInviteViewList2Row.C_UserPrimaryOrganizationName);
            this.DefaultColumns.Add(IssuerInviteViewList2Row.C_OrganizationName);
            this.DefaultColumns.Add(IssuerInviteViewList2Row.C_InviteToken);
            this.DefaultColumns.Add(IssuerInviteViewList2Row.C_TOKENNOTIFICATION);
            this.DefaultColumns.Add(IssuerInviteViewList2Row.C_AccountName);

            // Expires is the only column registered as a date filter field, matching the
            // AddFilterDate call below.
            this.FilterDateFields.Add(IssuerInviteViewList2Row.C_Expires, "DateTime");

			// The first argument must match a table name or alias written by
			// BuildFromSelectionString (IssuerInvite, TraxPerson, tou, tostate, AccountRef and
			// others), because Fill prefixes the mapped column with it; renaming an alias there
			// means changing it here too.
			TableFieldNamesAdd("IssuerInvite",Model.Incident.IssuerInviteTable.IssuerInviteIDCol,IssuerInviteViewList2Row.C_PK);
			TableFieldNamesAdd("IssuerInvite",Model.Incident.IssuerInviteTable.InviteTokenCol,IssuerInviteViewList2Row.C_InviteToken);
			TableFieldNamesAdd("IssuerInvite",Model.Incident.IssuerInviteTable.TokenNotificationCol,IssuerInviteViewList2Row.C_TOKENNOTIFICATION);
			TableFieldNamesAdd("IssuerInvite",Model.Incident.IssuerInviteTable.ExpiresCol,IssuerInviteViewList2Row.C_Expires);
			TableFieldNamesAdd("Issuer",Model.Incident.IssuerTable.NameCol,IssuerInviteViewList2Row.C_IssuerName);
			TableFieldNamesAdd("TraxPerson",Model.Incident.TraxPersonTable.TraxIDCol,IssuerInviteViewList2Row.C_ResponderPK);
			TableFieldNamesAdd("TraxPerson",Model.Incident.TraxPersonTable.IdentityCodeCol,IssuerInviteViewList2Row.C_ResponderIdentity);
			TableFieldNamesAdd("TraxPerson",Model.Incident.TraxPersonTable.LastNameCol,IssuerInviteViewList2Row.C_LastName);
			TableFieldNamesAdd("TraxPerson",Model.Incident.TraxPersonTable.FirstNameCol,IssuerInviteViewList2Row.C_FirstName);
			TableFieldNamesAdd("TraxOrganization",Model.Incident.TraxOrganizationTable.TraxIDCol,IssuerInviteViewList2Row.C_OrganizationPK);
			TableFieldNamesAdd("TraxOrganization",Model.Incident.TraxOrganizationTable.IdentityCodeCol,IssuerInviteViewList2Row.C_OrganizationIdentityCode);
			TableFieldNamesAdd("TraxOrganization",Model.Incident.TraxOrganizationTable.NameCol,IssuerInviteViewList2Row.C_OrganizationName);
			// State and type descriptions come from Reference joined twice under separate aliases,
			// so the same DescriptionCol maps to different view columns through tostate, totype,
			// toustate and toutype.
			TableFieldNamesAdd("tostate",Model.Incident.ReferenceTable.DescriptionCol,IssuerInviteViewList2Row.C_OrganizationStateTerritory);
			TableFieldNamesAdd("TraxOrganization",Model.Incident.TraxOrganizationTable.TypeCodeCol,IssuerInviteViewList2Row.C_OrganizationTypeCode);
			TableFieldNamesAdd("totype",Model.Incident.ReferenceTable.DescriptionCol,IssuerInviteViewList2Row.C_OrganizationType);
			TableFieldNamesAdd("[User]",Model.Incident.UserTable.UserIDCol,IssuerInviteViewList2Row.C_UserPK);
			TableFieldNamesAdd("[User]",Model.Incident.UserTable.UsernameCol,IssuerInviteViewList2Row.C_UserName);
			TableFieldNamesAdd("[User]",Model.Incident.UserTable.FullNameCol,IssuerInviteViewList2Row.C_FullName);
			TableFieldNamesAdd("tou",Model.Incident.TraxOrganizationTable.TraxIDCol,IssuerInviteViewList2Row.C_UserPrimaryOrganizationPK);
			TableFieldNamesAdd("tou",Model.Incident.TraxOrganizationTable.IdentityCodeCol,IssuerInviteViewList2Row.C_UserPrimaryOrganizationIdentityCode);
			TableFieldNamesAdd("tou",Model.Incident.TraxOrganizationTable.NameCol,IssuerInviteViewList2Row.C_UserPrimaryOrganizationName);
			TableFieldNamesAdd("toustate",Model.Incident.ReferenceTable.DescriptionCol,IssuerInviteViewList2Row.C_UserPrimaryOrganizationStateTerritory);
			TableFieldNamesAdd("tou",Model.Incident.TraxOrganizationTable.TypeCodeCol,IssuerInviteViewList2Row.C_UserPrimaryOrganizationTypeCode);
			TableFieldNamesAdd("toutype",Model.Incident.ReferenceTable.DescriptionCol,IssuerInviteViewList2Row.C_UserPrimaryOrganizationType);
			TableFieldNamesAdd("IssuerInvite",Model.Incident.IssuerInviteTable.RowIDCol,IssuerInviteViewList2Row.C_RowID);
			TableFieldNamesAdd("IssuerInvite",Model.Incident.IssuerInviteTable.RowCreatedCol,IssuerInviteViewList2Row.C_RowCreated);
			TableFieldNamesAdd("IssuerInvite",Model.Incident.IssuerInviteTable.RowVersionCol,IssuerInviteViewList2Row.C_RowVersion);
			TableFieldNamesAdd("IssuerInvite",Model.Incident.IssuerInviteTable.RowStatusCol,IssuerInviteViewList2Row.C_RowStatus);
			TableFieldNamesAdd("Account",Model.Incident.AccountTable.NameCol,IssuerInviteViewList2Row.C_AccountName);
			TableFieldNamesAdd("AccountRef",Model.Incident.ReferenceTable.DescriptionCol,IssuerInviteViewList2Row.C_AccountRelationship);
			// These read the derived UserPermissions table, whose update and delete flags are
			// aggregated with MAX in BuildFromSelectionString.
			TableFieldNamesAdd("UserPermissions",Model.Incident.UserPermissionsTable.ItemUpdateCol,IssuerInviteViewList2Row.C_AllowUpdate);
			TableFieldNamesAdd("UserPermissions",Model.Incident.UserPermissionsTable.ItemDeleteCol,IssuerInviteViewList2Row.C_AllowDelete);

            // Number filters start at "0", text filters at "", the date filter and the two
            // permission equality filters at null.
            this.AddFilterNumber(IssuerInviteViewList2Row.C_PK, "0");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_InviteToken, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_TOKENNOTIFICATION, "");
            this.AddFilterDate(IssuerInviteViewList2Row.C_Expires, null);
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_IssuerName, "");
            this.AddFilterNumber(IssuerInviteViewList2Row.C_ResponderPK, "0");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_ResponderIdentity, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_LastName, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_FirstName, "");
            this.AddFilterNumber(IssuerInviteViewList2Row.C_OrganizationPK, "0");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_OrganizationIdentityCode, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_OrganizationName, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_OrganizationStateTerritory, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_OrganizationTypeCode, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_OrganizationType, "");
            this.AddFilterNumber(IssuerInviteViewList2Row.C_UserPK, "0");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_UserName, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_FullName, "");
            this.AddFilterNumber(IssuerInviteViewList2Row.C_UserPrimaryOrganizationPK, "0");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_UserPrimaryOrganizationIdentityCode, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_UserPrimaryOrganizationName, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_UserPrimaryOrganizationStateTerritory, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_UserPrimaryOrganizationTypeCode, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_UserPrimaryOrganizationType, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_AccountName, "");
            this.AddFilterLikeIn(IssuerInviteViewList2Row.C_AccountRelationship, "");
            // The permission columns are registered by ToString() above but passed here as they
            // are.
            this.AddFilterEqual(IssuerInviteViewList2Row.C_AllowUpdate, null);
            this.AddFilterEqual(IssuerInviteViewList2Row.C_AllowDelete, null);

            // Runs after all fields, mappings and filters are registered.
            PostConstructor();

            // Assigned after PostConstructor, so this "Date" type is the value left for Expires
            // once construction finishes.
            this.TableFieldTypes[IssuerInviteViewList2Row.C_Expires] = "Date";
        }

        /// <summary>
        /// Returns the distinct values of one view column, sorted, optionally limited to values
        /// beginning with startsWith. For example, with the organization name column and "Ab", it
        /// queries TraxOrganization's name column with LIKE 'Ab%' and returns each matching name
        /// once.
        /// </summary>
        public List<string> Fill(string field, int userID, string startsWith)
        {
            // Must be set before the query text is built, because BuildFromSelectionString writes
            // UserID into the permissions subquery.
            UserID = userID;
            List<string> result = new List<string>();
            string columnName = null;
            string aliasName = null;

            // Only fields mapped with TableFieldNamesAdd and given a source table produce a column
            // name; others leave columnName null.
            if (TableFieldNames.ContainsKey(field))
            {
                if (String.IsNullOrEmpty(TableFieldNames[field].SourceTable))
                {
                }
                else
                {
                    columnName = String.Format("{0}.{1}", TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name);
                }
            }

            // An unknown or unmapped field returns an empty list and runs no query.
            if (String.IsNullOrEmpty(columnName))
            {
                return result;
            }

            // The selected expression is the same as the ORDER BY expression, which SELECT
            // DISTINCT requires; selecting a different alias would make that ORDER BY invalid.
            if (aliasName == null)
            {
                aliasName = columnName;
            }

            // Recycle is called before the new command text and parameters are assigned.
            this.Recycle();
            StringBuilder queryBuilder = new StringBuilder();
            // DISTINCT is needed because the joins repeat an invite once for each account
            // relationship and linked account, which would otherwise repeat lookup values.
            queryBuilder.Append(String.Format("SELECT Distinct {0} AS ItemValue", aliasName));
            queryBuilder.Append(this.BuildFromSelectionString());
            this.SelectCommandText = queryBuilder.ToString();

            StringBuilder commandTestBuilder = new StringBuilder();
            // A null or empty startsWith adds no WHERE clause, so every distinct value is
            // returned.
            if (String.IsNullOrEmpty(startsWith) == false)
            {
                if (FilterFields.ContainsKey(field))
                {
                    // The prefix is applied only if the field's filter allows STARTWITH; otherwise
                    // startsWith is ignored and the full list is returned.
                    if (Array.IndexOf(FilterFields[field].Operations, "STARTWITH") >= 0)
                    {
                        // The prefix is sent as a LIKE parameter rather than written into the SQL;
                        // "Ab" becomes the value "Ab%" bound to @ItemValue.
                        Parameter parameter = new Parameter(columnName,
                                                        Parameter.DataType.String,
                                                        startsWith + "%",
                                                        "@ItemValue",
                                                        Parameter.Operator.LIKE);

                        this.AddSelectParameter(parameter);
                        commandTestBuilder.Append(" Where ");
                        commandTestBuilder.Append(parameter.Clause);
                    }
                }
            }

            // Sorting always applies, with or without the WHERE clause, and is added after it.
            commandTestBuilder.Append(String.Format(" ORDER BY {0}", columnName));
            this.SelectWhereText = commandTestBuilder.ToString();
            this.Fill();

            // Each value is read from the first column, ItemValue, through DataUtility.ReadString.
            if (this.DataTable.Rows.Count > 0)
            {
                foreach (DataRow row in DataTable.Rows)
                {
                    result.Add(DataUtility.ReadString(row[0]));
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the FROM clause shared by the list query and Fill. Inner joins drop invites with
        /// no issuer, no readable organization or no account; left joins keep invites whose person,
        /// user or reference lookups are missing and leave those columns null. The result starts
        /// with a space so it can follow a SELECT list directly.
        /// </summary>
        protected override string BuildFromSelectionString()
        {
            StringBuilder from = new StringBuilder();

            from.Append(" FROM");
            from.Append(" IssuerInvite");
            // Inner join: an invite whose issuer row is missing does not appear.
            from.Append(" INNER JOIN Issuer ON");
            from.Append(String.Format(" Issuer.{0}", Model.Incident.Issuer.C_ISSUERID));
            from.Append(" =");
            from.Append(String.Format(" IssuerInvite.{0}", Model.Incident.IssuerInvite.C_ISSUERID));
            // Left join, so invites with a null or unmatched TRAXID stay in the join with null
            // person columns.
            from.Append(" LEFT JOIN TraxPerson ON");
            from.Append(String.Format(" TraxPerson.{0}", Model.Incident.TraxPerson.C_TRAXID));
            from.Append(" =");
            from.Append(String.Format(" IssuerInvite.{0}", Model.Incident.IssuerInvite.C_TRAXID));
            // The organization depends on the invite: with a null IssuerInvite TRAXID the subquery
            // returns the issuer's DEMOORGTRAXID; otherwise it returns the responder's ORGTRAXID.
            // If a TRAXID is set but no person matches, no organization matches, and the inner
            // permissions join below drops the invite.
            from.Append(" LEFT JOIN TraxOrganization ON");
            from.Append(String.Format(" TraxOrganization.{0}", Model.Incident.TraxOrganization.C_TRAXID));
            from.Append(" =");
            from.AppendFormat(" " +
                    "(select traxo.{0} " +
                    "from TraxOrganization traxo " +
                    "where (traxo.{0} = Issuer.{1} and IssuerInvite.{2} is null) " +
                    "or (traxo.{0} = TraxPerson.{3}))",
                Model.Incident.TraxOrganization.C_TRAXID,
                Model.Incident.Issuer.C_DEMOORGTRAXID,
                Model.Incident.IssuerInvite.C_TRAXID,
                Model.Incident.TraxPerson.C_ORGTRAXID);

            // Derived table of the organizations this user may read: only rows for UserID with
            // TypeCode 1 and ItemRead 1, one row per organization, relationship and type code.
            from.Append(" INNER JOIN");
            from.Append(String.Format(" (select {0}", Model.Incident.UserPermissions.C_USERID));
            from.Append(String.Format(", {0}", Model.Incident.UserPermissions.C_ORGTRAXID));
            from.Append(String.Format(", {0}", Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP));
            from.Append(String.Format(", {0}", Model.Incident.UserPermissions.C_TYPECODE));
            // SQL Server cannot apply MAX to bit columns, so each flag is cast to INT; MAX then
            // yields 1 if any of the grouped rows grants that right.
            from.Append(String.Format(", MAX(CAST({0} AS INT)) as {0}", Model.Incident.UserPermissions.C_ITEMREAD));
            from.Append(String.Format(", MAX(CAST({0} AS INT)) as {0}", Model.Incident.UserPermissions.C_ITEMUPDATE));
            from.Append(String.Format(", MAX(CAST({0} AS INT)) as {0}", Model.Incident.UserPermissions.C_ITEMDELETE));
            from.Append(String.Format(", MAX(CAST({0} AS INT)) as {0}", Model.Incident.UserPermissions.C_ITEMPRINT));
            from.Append(" from UserPermissions ");
            // UserID is written into the SQL text here, so Fill and any other caller must set it
            // before this method runs.
            from.Append(String.Format(" where {0} = {1}", Model.Incident.UserPermissions.C_USERID, UserID));
            from.Append(String.Format(" and {0} = {1}", Model.Incident.UserPermissions.C_TYPECODE, 1));
            from.Append(String.Format(" and {0} = {1}", Model.Incident.UserPermissions.C_ITEMREAD, 1));
            // Grouping also by account relationship means one organization can yield several
            // permission rows, so an invite can appear once for each relationship.
            from.Append(String.Format("  group by  {0}, {1}, {2}, {3}", Model.Incident.UserPermissions.C_USERID, Model.Incident.UserPermissions.C_ORGTRAXID, Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP, Model.Incident.UserPermissions.C_TYPECODE));
            from.Append(") UserPermissions");
            from.Append(" ON");
            from.Append(String.Format(" UserPermissions.{0}", Model.Incident.UserPermissions.C_ORGTRAXID));
            from.Append(" =");
            from.Append(String.Format(" TraxOrganization.{0}", Model.Incident.TraxOrganization.C_TRAXID));
            // Each account linked to the organization adds a row, and an organization with no
            // linked account removes the invite from the result.
            from.Append(" INNER JOIN TraxOrganizationAccount ON");
            from.Append(String.Format(" TraxOrganizationAccount.{0}", Model.Incident.TraxOrganizationAccount.C_TRAXID));
            from.Append(" =");
            from.Append(String.Format(" UserPermissions.{0}", Model.Incident.UserPermissions.C_ORGTRAXID));
            from.Append(" INNER JOIN Account ON");
            from.Append(String.Format(" Account.{0}", Model.Incident.Account.C_ACCOUNTID));
            from.Append(" =");
            from.Append(String.Format(" TraxOrganizationAccount.{0}", Model.Incident.TraxOrganizationAccount.C_ACCOUNTID));
            // Reference rows are matched on code plus a fixed category ID, so the same code in
            // another category is not picked up; AccountRef supplies the relationship description.
            from.Append(" LEFT JOIN Reference AccountRef ON");
            from.Append(String.Format(" UserPermissions.{0}", Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP));
            from.Append(" =");
            from.Append(String.Format(" AccountRef.{0}", Model.Incident.Reference.C_CODE));
            from.Append(" AND");
            from.Append(String.Format(" AccountRef.{0}", Model.Incident.Reference.C_REFERENCECATEGORYID));
            from.Append(String.Format(" = {0}", 48));
            // The user is the one whose TRAXID matches the responder's person, so invites without
            // a responder have null user columns.
            from.Append(" LEFT JOIN [User] ON");
            from.Append(String.Format(" [User].{0}", Model.Incident.User.C_TRAXID));
            from.Append(" =");
            from.Append(String.Format(" TraxPerson.{0}", Model.Incident.TraxPerson.C_TRAXID));
            // totype and toutype use one category ID and tostate and toustate another, so type and
            // state codes resolve against different Reference categories.
            from.Append(" LEFT JOIN Reference totype ON");
            from.Append(String.Format(" TraxOrganization.{0}", Model.Incident.TraxOrganization.C_TYPECODE));
            from.Append(" =");
            from.Append(String.Format(" totype.{0}", Model.Incident.Reference.C_CODE));
            from.Append(" AND");
            from.Append(String.Format(" totype.{0}", Model.Incident.Reference.C_REFERENCECATEGORYID));
            from.Append(String.Format(" = {0}", 3));
            from.Append(" LEFT JOIN Reference tostate ON");
            from.Append(String.Format(" TraxOrganization.{0}", Model.Incident.TraxOrganization.C_STATETERRITORYCODE));
            from.Append(" =");
            from.Append(String.Format(" tostate.{0}", Model.Incident.Reference.C_CODE));
            from.Append(" AND");
            from.Append(String.Format(" tostate.{0}", Model.Incident.Reference.C_REFERENCECATEGORYID));
            from.Append(String.Format(" = {0}", 2));
            // tou is a second TraxOrganization instance for the user's primary organization, kept
            // apart from the invite's organization so both can be shown in one row.
            from.Append(" LEFT JOIN TraxOrganization tou ON");
            from.Append(String.Format(" tou.{0}", Model.Incident.User.C_TRAXID));
            from.Append(" =");
            from.Append(String.Format(" [User].{0}", Model.Incident.User.C_PRIMARYORG));
            from.Append(" LEFT JOIN Reference toutype ON");
            from.Append(String.Format(" tou.{0}", Model.Incident.TraxOrganization.C_TYPECODE));
            from.Append(" =");
            from.Append(String.Format(" toutype.{0}", Model.Incident.Reference.C_CODE));
            from.Append(" AND");
            from.Append(String.Format(" toutype.{0}", Model.Incident.Reference.C_REFERENCECATEGORYID));
            from.Append(String.Format(" = {0}", 3));
            from.Append(" LEFT JOIN Reference toustate ON");
            from.Append(String.Format(" tou.{0}", Model.Incident.TraxOrganization.C_STATETERRITORYCODE));
            from.Append(" =");
            from.Append(String.Format(" toustate.{0}", Model.Incident.Reference.C_CODE));
            from.Append(" AND");
            from.Append(String.Format(" toustate.{0}", Model.Incident.Reference.C_REFERENCECATEGORYID));
            from.Append(String.Format(" = {0}", 2));

            // The text starts with " FROM", so callers append it straight after their SELECT list,
            // as Fill does.
            return from.ToString();
        }

    }
}
