/*
 * Builds a permission-filtered, read-only list of users and responders for the Incident data
 * layer, on top of a base view class that handles filtering, parameters and filling. The
 * constructor registers column labels, default columns, the map from each view column to a source
 * table alias and column, and the filters each column accepts. BuildFromSelectionString supplies
 * the FROM, JOIN and WHERE text used by both the base Fill and the distinct-value Fill(field,
 * userID, startsWith). After rows load, ResolvePermissions adds per-row CanInvite, CanDisable and
 * CanEnable flags from Useraccess and UserID. ByTraxPerson and UserID are read while the SQL is
 * built, and Useraccess is dereferenced in ResolvePermissions whenever rows exist, so all three
 * need values before a fill.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System;
    using System.Data;
    using System.Collections;
    using System.Collections.Generic;
    using Elledor.DataAccess.Model.Incident;
    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Interface;

    using System;
    using System.Text;

    /// <summary>
    /// Typed view whose rows come from the base DataTable; every column key it uses comes from
    /// TraxResponderUserViewList2Row constants.
    /// </summary>
    public class TraxResponderUserViewList2 : IViewBaseClass
    {
        /// <summary>
        /// When true, the query is driven from TraxPerson with [User] left-joined, so responders
        /// without a user account still produce rows (with empty user columns); the permissions
        /// join then matches on the responder's organization instead of the user's primary
        /// organization.
        /// </summary>
        public bool ByTraxPerson;
        /// <summary>
        /// Read only by ResolvePermissions: CreateOrgPKs decides CanInvite for rows without a
        /// positive user key, and UpdateOrgPKs decides disable/enable; it is dereferenced for every
        /// row, so it must not be null when the table has rows.
        /// </summary>
        public OrganizationAccess Useraccess;

        /// <summary>
        /// Each read wraps the DataRow in a new row object, so two reads of the same index give
        /// distinct wrappers over the same DataRow.
        /// </summary>
        public TraxResponderUserViewList2Row this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Rows.Count - 1; anything else, including a negative
                // index, raises ArgumentOutOfRangeException below.
                if (0 <= index && index < DataTable.Rows.Count)
                    return new TraxResponderUserViewList2Row(this, DataTable.Rows[index]);

                throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gets a list of rows in this list.
        /// </summary>
        public IList<TraxResponderUserViewList2Row> Rows
        {
            // Returns a new wrapper on every call; it reads DataTable.Rows at index time, so it
            // reflects the rows of the most recent fill rather than a snapshot.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        /// <summary>
        /// Chains to the parameterless constructor so every registration there runs before
        /// AllowCreate is set.
        /// </summary>
        public TraxResponderUserViewList2(bool allowCreate)
            : this()
        {
            AllowCreate = allowCreate;
        }

        /// <summary>
        /// Passes the schema name, view name, user organization key column and row type name to the
        /// base class.
        /// </summary>
        public TraxResponderUserViewList2()
            : base("Incident", "TraxResponderUserViewList2", TraxResponderUserViewList2Row.C_OrganizationPK, "TraxResponderUserViewList2Row")
        {
            // The user key column is the identity; ResolvePermissions treats a key of 0 or less as
            // "no user account" for the row.
            this.IdentityColumn = TraxResponderUserViewList2Row.C_PK;
            // Maps each column key to its display label; this replaces any dictionary the base may
            // have set up.
            this.TableFields = new Dictionary<string, string>();
            TableFields.Add(TraxResponderUserViewList2Row.C_PK, "Primary Key");
            TableFields.Add(TraxResponderUserViewList2Row.C_UserName, "UserName");
            TableFields.Add(TraxResponderUserViewList2Row.C_FullName, "FullName");
            TableFields.Add(TraxResponderUserViewList2Row.C_Inactive, "Disabled");
            TableFields.Add(TraxResponderUserViewList2Row.C_OrganizationPK, "Organization PK");
            TableFields.Add(TraxResponderUserViewList2Row.C_OrganizationName, "Organization");
            TableFields.Add(TraxResponderUserViewList2Row.C_ResponderPK, "Responder PK");
            TableFields.Add(TraxResponderUserViewList2Row.C_ResponderFirstName, "Responder First Name");
            TableFields.Add(TraxResponderUserViewList2Row.C_ResponderLastName, "Responder Last Name");
            TableFields.Add(TraxResponderUserViewList2Row.C_ResponderIdentity, "Responder Identity");
            TableFields.Add(TraxResponderUserViewList2Row.C_ResponderOrganizationPK, "Responder Organization PK");
            TableFields.Add(TraxResponderUserViewList2Row.C_ResponderOrganizationName, "Responder Organization Name");
            TableFields.Add(TraxResponderUserViewList2Row.C_IssuerPK, "Issuer PK");
            TableFields.Add(TraxResponderUserViewList2Row.C_IssuerName, "Issuer Name");
            TableFields.Add(TraxResponderUserViewList2Row.C_InviteToken, "Invite Token");
            TableFields.Add(TraxResponderUserViewList2Row.C_TOKENNOTIFICATION, "Token Notification");
            TableFields.Add(TraxResponderUserViewList2Row.C_AllowUpdate, "Allow Update");
            TableFields.Add(TraxResponderUserViewList2Row.C_AllowDelete, "Allow Delete");
            TableFields.Add(TraxResponderUserViewList2Row.C_AccountName, "Account Name");
            TableFields.Add(TraxResponderUserViewList2Row.C_AccountRelationship, "Account Relationship");
            TableFields.Add(TraxResponderUserViewList2Row.C_RowID, "RowID");
            TableFields.Add(TraxResponderUserViewList2Row.C_RowCreated, "RowCreated");
            TableFields.Add(TraxResponderUserViewList2Row.C_RowVersion, "RowVersion");
            TableFields.Add(TraxResponderUserViewList2Row.C_RowStatus, "RowStatus");
            TableFields.Add(TraxResponderUserViewList2Row.C_TRACKAPP, "Track");//TRACK
            TableFields.Add(TraxResponderUserViewList2Row.C_TAGAPP, "Tag");//Tag
            // Only these four columns are shown by default; the rest remain selectable through
            // TableFields.
            DefaultColumns.Add(TraxResponderUserViewList2Row.C_UserName);
            DefaultColumns.Add(TraxResponderUserViewList2Row.C_FullName);
            DefaultColumns.Add(TraxResponderUserViewList2Row.C_Inactive);
            DefaultColumns.Add(TraxResponderUserViewList2Row.C_OrganizationName);
            // Each call ties a view column to a table alias and column; Fill(field, ...) turns
            // these into "alias.column", so every alias here must match an alias produced by
            // BuildFromSelectionString.
            TableFieldNamesAdd("[User]", Elledor.DataAccess.Model.Incident.UserTable.UserIDCol, TraxResponderUserViewList2Row.C_PK);
            TableFieldNamesAdd("[User]", Elledor.DataAccess.Model.Incident.UserTable.UsernameCol, TraxResponderUserViewList2Row.C_UserName);
            TableFieldNamesAdd("[User]", Elledor.DataAccess.Model.Incident.UserTable.FullNameCol, TraxResponderUserViewList2Row.C_FullName);
            TableFieldNamesAdd("[User]", Elledor.DataAccess.Model.Incident.UserTable.InactiveCol, TraxResponderUserViewList2Row.C_Inactive);
            TableFieldNamesAdd("[User]", Elledor.DataAccess.Model.Incident.UserTable.PrimaryOrgCol, TraxResponderUserViewList2Row.C_OrganizationPK);
            // TraxOrganization is the join on the user's primary organization; the responder's
            // organization uses the same table under the alias rto below.
            TableFieldNamesAdd("TraxOrganization", Elledor.DataAccess.Model.Incident.TraxOrganizationTable.NameCol, TraxResponderUserViewList2Row.C_OrganizationName);
            TableFieldNamesAdd("[User]", Elledor.DataAccess.Model.Incident.UserTable.RowIDCol, TraxResponderUserViewList2Row.C_RowID);
            TableFieldNamesAdd("[User]", Elledor.DataAccess.Model.Incident.UserTable.RowCreatedCol, TraxResponderUserViewList2Row.C_RowCreated);
            TableFieldNamesAdd("[User]", Elledor.DataAccess.Model.Incident.UserTable.RowVersionCol, TraxResponderUserViewList2Row.C_RowVersion);
            TableFieldNamesAdd("[User]", Elledor.DataAccess.Model.Incident.UserTable.RowStatusCol, TraxResponderUserViewList2Row.C_RowStatus);
            // Responder columns come from TraxPerson and are empty for rows whose user has no
            // matching TraxPerson record.
            TableFieldNamesAdd("TraxPerson", Elledor.DataAccess.Model.Incident.TraxPersonTable.TraxIDCol, TraxResponderUserViewList2Row.C_ResponderPK);
            TableFieldNamesAdd("TraxPerson", Elledor.DataAccess.Model.Incident.TraxPersonTable.FirstNameCol, TraxResponderUserViewList2Row.C_ResponderFirstName);
            TableFieldNamesAdd("TraxPerson", Elledor.DataAccess.Model.Incident.TraxPersonTable.LastNameCol, TraxResponderUserViewList2Row.C_ResponderLastName);
            TableFieldNamesAdd("TraxPerson", Elledor.DataAccess.Model.Incident.TraxPersonTable.IdentityCodeCol, TraxResponderUserViewList2Row.C_ResponderIdentity);
            TableFieldNamesAdd("TraxPerson", Elledor.DataAccess.Model.Incident.TraxPersonTable.OrgTraxIDCol, TraxResponderUserViewList2Row.C_ResponderOrganizationPK);
            TableFieldNamesAdd("rto", Elledor.DataAccess.Model.Incident.TraxOrganizationTable.NameCol, TraxResponderUserViewList2Row.C_ResponderOrganizationName);
            TableFieldNamesAdd("Issuer", Elledor.DataAccess.Model.Incident.IssuerTable.IssuerIDCol, TraxResponderUserViewList2Row.C_IssuerPK);
            TableFieldNamesAdd("Issuer", Elledor.DataAccess.Model.Incident.IssuerTable.NameCol, TraxResponderUserViewList2Row.C_IssuerName);
            // IssuerInvite and Issuer are left joins from TraxPerson, so these columns are empty
            // when no invite exists.
            TableFieldNamesAdd("IssuerInvite", Elledor.DataAccess.Model.Incident.IssuerInviteTable.InviteTokenCol, TraxResponderUserViewList2Row.C_InviteToken);
            TableFieldNamesAdd("IssuerInvite", Elledor.DataAccess.Model.Incident.IssuerInviteTable.TokenNotificationCol, TraxResponderUserViewList2Row.C_TOKENNOTIFICATION);
            TableFieldNamesAdd("Account", Elledor.DataAccess.Model.Incident.AccountTable.NameCol, TraxResponderUserViewList2Row.C_AccountName);
            TableFieldNamesAdd("AccountRef", Elledor.DataAccess.Model.Incident.ReferenceTable.DescriptionCol, TraxResponderUserViewList2Row.C_AccountRelationship);
            // UserPermissions here names the grouped derived table in the FROM clause, so
            // AllowUpdate and AllowDelete are its MAX-aggregated values, not raw permission rows.
            TableFieldNamesAdd("UserPermissions", Elledor.DataAccess.Model.Incident.UserPermissionsTable.ItemUpdateCol, TraxResponderUserViewList2Row.C_AllowUpdate);
            TableFieldNamesAdd("UserPermissions", Elledor.DataAccess.Model.Incident.UserPermissionsTable.ItemDeleteCol, TraxResponderUserViewList2Row.C_AllowDelete);
            TableFieldNamesAdd("[User]", Elledor.DataAccess.Model.Incident.UserTable.TrackAppCol, TraxResponderUserViewList2Row.C_TRACKAPP);//TRACK
            TableFieldNamesAdd("[User]", Elledor.DataAccess.Model.Incident.UserTable.TagAppCol, TraxResponderUserViewList2Row.C_TAGAPP);//Tag
            // Registers the filters each column accepts; text columns use like/in style filters,
            // key columns numeric filters, and flag columns equality with no default value.
            AddFilterNumber(TraxResponderUserViewList2Row.C_PK, "1");
            AddFilterLikeIn(TraxResponderUserViewList2Row.C_UserName, "");
            AddFilterLikeIn(TraxResponderUserViewList2Row.C_FullName, "");
            AddFilterEqual(TraxResponderUserViewList2Row.C_Inactive, null);
            // The four organization filters take an extra true argument; these are the same four
            // fields OverrideFilter handles when IncludeChildren is set.
            AddFilterNumber(TraxResponderUserViewList2Row.C_OrganizationPK, "1", true);
            AddFilterLikeIn(TraxResponderUserViewList2Row.C_OrganizationName, "", true);
            AddFilterNumber(TraxResponderUserViewList2Row.C_ResponderPK, "1");
            AddFilterLikeIn(TraxResponderUserViewList2Row.C_ResponderFirstName, "");
            AddFilterLikeIn(TraxResponderUserViewList2Row.C_ResponderLastName, "");
            AddFilterLikeIn(TraxResponderUserViewList2Row.C_ResponderIdentity, "");
            AddFilterNumber(TraxResponderUserViewList2Row.C_ResponderOrganizationPK, "1", true);
            AddFilterLikeIn(TraxResponderUserViewList2Row.C_ResponderOrganizationName, "", true);
            AddFilterNumber(TraxResponderUserViewList2Row.C_IssuerPK, "1");
            AddFilterLikeIn(TraxResponderUserViewList2Row.C_IssuerName, "");
            AddFilterLikeIn(TraxResponderUserViewList2Row.C_InviteToken, "");
            AddFilterLikeIn(TraxResponderUserViewList2Row.C_TOKENNOTIFICATION, "");
            AddFilterLikeIn(TraxResponderUserViewList2Row.C_AccountName, "");
            AddFilterLikeIn(TraxResponderUserViewList2Row.C_AccountRelationship, "");
            AddFilterEqual(TraxResponderUserViewList2Row.C_AllowUpdate, null);
            AddFilterEqual(TraxResponderUserViewList2Row.C_AllowDelete, null);
            AddFilterEqual(TraxResponderUserViewList2Row.C_TRACKAPP, null);//TRACK
            AddFilterEqual(TraxResponderUserViewList2Row.C_TAGAPP, null);//Tag
            // Runs only after every field, mapping and filter has been registered.
            this.PostConstructor();
        }

        /// <summary>
        /// This method contains logic to fill a distinct list of values based on the field.
        /// This is used when building search screens  
        /// </summary>
        public List<string> Fill(string field, int userID, string startsWith)
        {
            // Stored first because BuildFromSelectionString writes UserID straight into the
            // permission subqueries.
            this.UserID = userID;
            List<string> list = new List<string>();
            string columnName = null;
            string sourceField = null;
            // A field yields a column only if it was mapped with TableFieldNamesAdd and has a
            // source table; for example C_ResponderOrganizationName becomes "rto." plus the name
            // column.
            if (TableFieldNames.ContainsKey(field))
            {
                if (!System.String.IsNullOrEmpty(TableFieldNames[field].SourceTable))
                {
                    columnName = string.Format("{0}.{1}",
                        TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name);
                }
            }
            // No column name. Field name not supported by this view.
            if (string.IsNullOrEmpty(columnName)) return list;
            // sourceField is still null at this point, so the selected expression is the same
            // alias.column as the ordering column.
            if (sourceField == null) sourceField = columnName;

            // Build SQL statement.
            Recycle();

            StringBuilder sql = new StringBuilder();
            // Reuses the full FROM/JOIN/WHERE text, so the distinct values obey the same
            // permission joins and organization checks as the normal list.
            sql.Append(string.Format("SELECT Distinct {0} AS ItemValue", sourceField));
            sql.Append(BuildFromSelectionString());
            this.SelectCommandText = sql.ToString();

            StringBuilder whereText = new StringBuilder();
            // The prefix filter applies only when startsWith is non-empty and the field's
            // registered filter operations include STARTWITH; otherwise every distinct value is
            // returned.
            if (!System.String.IsNullOrEmpty(startsWith))
            {
                if (FilterFields.ContainsKey(field))
                {
                    if (System.Array.IndexOf(FilterFields[field].Operations, "STARTWITH") >= 0)
                    {
                        // For startsWith "Sm" this produces a LIKE parameter @ItemValue with value
                        // "Sm%", matching values that begin with Sm.
                        Parameter parameter = new Parameter(
                            columnName, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
                        AddSelectParameter(parameter);
                        // Starts with AND because the FROM text already ends with a WHERE clause,
                        // so the condition extends it.
                        whereText.Append(" AND ");
                        whereText.Append(parameter.Clause);
                    }
                }
            }
            // Ordering by the same expression that is selected keeps the ORDER BY valid alongside
            // DISTINCT.
            whereText.Append(string.Format(" ORDER BY {0}", columnName));
            this.SelectWhereText = whereText.ToString();
            // The base Fill runs using the SelectCommandText and SelectWhereText set above,
            // replacing DataTable contents.
            this.Fill();
            if (DataTable.Rows.Count > 0)
            {
                foreach (System.Data.DataRow row in DataTable.Rows)
                {
                    // Only the first column (ItemValue) is read; each value goes through
                    // DataUtility.ReadString.
                    list.Add(DataUtility.ReadString(row[0]));
                }
            }
            return list;
        }

        /// <summary>
        /// Generate the sql statement to populate this rowset.
        /// </summary>
        protected override string BuildFromSelectionString()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(" FROM");
            // Chooses the driving table: TraxPerson first keeps responders lacking a user row,
            // [User] first keeps users lacking a TraxPerson row; both join on the same TRAXID
            // pair.
            if (ByTraxPerson)
            {
                sql.Append(" TraxPerson");
                sql.Append(" LEFT JOIN [User] ON");
                sql.Append(string.Format(" [User].{0}", Elledor.DataAccess.Model.Incident.User.C_TRAXID));
                sql.Append(" =");
                sql.Append(string.Format(" TraxPerson.{0}", Elledor.DataAccess.Model.Incident.TraxPerson.C_TRAXID));
            }
            else
            {
                sql.Append(" [User]");
                sql.Append(" LEFT JOIN TraxPerson ON");
                sql.Append(string.Format(" [User].{0}", Elledor.DataAccess.Model.Incident.User.C_TRAXID));
                sql.Append(" =");
                sql.Append(string.Format(" TraxPerson.{0}", Elledor.DataAccess.Model.Incident.TraxPerson.C_TRAXID));
            }
            // Joins the user's primary organization, but the EXISTS in the ON clause only lets it
            // match when UserPermissions has a read-enabled row with type code 8 for UserID on
            // that organization.
            sql.Append(" LEFT JOIN TraxOrganization ON");
            sql.Append(string.Format(" [User].{0}", Elledor.DataAccess.Model.Incident.User.C_PRIMARYORG));
            sql.Append(" =");
            sql.Append(string.Format(" TraxOrganization.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            // Because this condition sits in a LEFT JOIN's ON clause it never removes rows; a
            // failed check just leaves the TraxOrganization columns null, which the final WHERE
            // then inspects.
            sql.Append(string.Format(
                " AND EXISTS (select {1} from UserPermissions where {1} = 1 and {2} = {0} and {3} = 8 and {4} = [User].{5})",
                this.UserID,
                Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD,
                Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID,
                Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE,
                Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID,
                Elledor.DataAccess.Model.Incident.User.C_PRIMARYORG));
            
            // rto is the responder's organization, found through TraxPerson's organization id.
            sql.Append(" LEFT JOIN TraxOrganization rto ON");
            sql.Append(string.Format(" rto.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            sql.Append(" =");
            sql.Append(string.Format(" TraxPerson.{0}", Elledor.DataAccess.Model.Incident.TraxPerson.C_ORGTRAXID));
            // Derived table of UserID's read-enabled permissions with type code 1, grouped by
            // user, organization, account relationship and type code; flags are cast to INT so MAX
            // gives 1 if any grouped row grants the right.
            sql.Append(" INNER JOIN" +
            " (select " + Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID + 
            ", " + Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID + 
            ", " + Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP +
            ", " + Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE +
            ", MAX(CAST(" + Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD + " AS INT)) as " + Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD +
            ", MAX(CAST(" + Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMUPDATE + " AS INT)) as " + Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMUPDATE +
            ", MAX(CAST(" + Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMDELETE + " AS INT)) as " + Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMDELETE +
            ", MAX(CAST(" + Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMPRINT + " AS INT)) as " + Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMPRINT +
            " from UserPermissions " +
            " where " + Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID + " = " + UserID +
            " and " + Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE + " = " + 1 +
            " and " + Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD + " = " + 1 +
            "  group by  " + Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID +
            ", " + Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID +
            ", " + Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP +
            ", " + Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE +
            ") UserPermissions");
            // As an inner join, this drops every row whose matched organization has no such
            // permission; several relationships for one organization yield one row each, so a user
            // can appear more than once.
            sql.Append(" ON");
            sql.Append(string.Format(" UserPermissions.{0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID));
            sql.Append(" =");
            // The permission organization is matched against the responder's organization when
            // driven by TraxPerson, otherwise against the user's primary organization.
            if (ByTraxPerson)
            {
                sql.Append(string.Format(" rto.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            }
            else
            {
                sql.Append(string.Format(" [User].{0}", Elledor.DataAccess.Model.Incident.User.C_PRIMARYORG));
            }
            // Inner joins to the organization-account link and Account drop organizations with no
            // account, and an organization linked to two accounts gives two rows per user.
            sql.Append(" INNER JOIN TraxOrganizationAccount ON");
            sql.Append(string.Format(" TraxOrganizationAccount.{0}", Elledor.DataAccess.Model.Incident.TraxOrganizationAccount.C_TRAXID));
            sql.Append(" =");
            sql.Append(string.Format(" UserPermissions.{0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID));
            sql.Append(" INNER JOIN Account ON");
            sql.Append(string.Format(" Account.{0}", Elledor.DataAccess.Model.Incident.Account.C_ACCOUNTID));
            sql.Append(" =");
            sql.Append(string.Format(" TraxOrganizationAccount.{0}", Elledor.DataAccess.Model.Incident.TraxOrganizationAccount.C_ACCOUNTID));
            // Resolves the relationship code to its description, restricted to the UserType
            // reference category so codes from other categories don't match.
            sql.Append(" LEFT JOIN Reference AccountRef ON");
            sql.Append(string.Format(" UserPermissions.{0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP));
            sql.Append(" =");
            sql.Append(string.Format(" AccountRef.{0}", Elledor.DataAccess.Model.Incident.Reference.C_CODE));
            sql.Append(" AND");
            sql.Append(string.Format(" AccountRef.{0}", Elledor.DataAccess.Model.Incident.Reference.C_REFERENCECATEGORYID));
            sql.Append(string.Format(" = {0}", ((int)Elledor.DataAccess.Model.Incident.CodeTable.CATEGORIES.UserType).ToString()));
            // Invites are matched by TraxPerson id and then to their issuer; more than one invite
            // for a person yields more than one row.
            sql.Append(" LEFT JOIN IssuerInvite ON");
            sql.Append(string.Format(" IssuerInvite.{0}", Elledor.DataAccess.Model.Incident.IssuerInvite.C_TRAXID));
            sql.Append(" =");
            sql.Append(string.Format(" TraxPerson.{0}", Elledor.DataAccess.Model.Incident.TraxPerson.C_TRAXID));
            sql.Append(" LEFT JOIN Issuer ON");
            sql.Append(string.Format(" IssuerInvite.{0}", Elledor.DataAccess.Model.Incident.IssuerInvite.C_ISSUERID));
            sql.Append(" =");
            sql.Append(string.Format(" Issuer.{0}", Elledor.DataAccess.Model.Incident.Issuer.C_ISSUERID));
            // Keeps a row only if the user's primary organization passed the EXISTS check or the
            // responder's organization was found.
            sql.Append(string.Format(" WHERE (TraxOrganization.{0} IS NOT NULL OR rto.{0} IS NOT NULL)", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            return sql.ToString();
        }
        /// <summary>
        /// Adds the action flags after the base permission handling has run on the loaded rows.
        /// </summary>
        protected override void ResolvePermissions()
        {
            // take parent functionality
            base.ResolvePermissions();
            // These three columns exist only on the DataTable; they are not registered in
            // TableFields or mapped to source columns.
            this.DataTable.Columns.Add("CanInvite", typeof(bool));
            this.DataTable.Columns.Add("CanDisable", typeof(bool));
            this.DataTable.Columns.Add("CanEnable", typeof(bool));
            if (this.DataTable.Rows.Count > 0)
            {
                // Column ordinals are resolved once so the row loop indexes by position.
                int keyField = this.DataTable.Columns[TraxResponderUserViewList2Row.C_PK].Ordinal;
                int inActiveField = this.DataTable.Columns[TraxResponderUserViewList2Row.C_Inactive].Ordinal;
                int orgKeyField = this.DataTable.Columns[this.OrganizationIdentityColumn].Ordinal;
                int responderOrgkeyField = this.DataTable.Columns[TraxResponderUserViewList2Row.C_ResponderOrganizationPK].Ordinal;
                int tokenField = this.DataTable.Columns[TraxResponderUserViewList2Row.C_InviteToken].Ordinal;
                int trackappField = this.DataTable.Columns[TraxResponderUserViewList2Row.C_TAGAPP].Ordinal;//Tag


                int canInviteField = int.MinValue;
                int canDisableField = int.MinValue;
                int canEnableField = int.MinValue;
                if (this.DataTable.Columns.Contains("CanInvite")) canInviteField = this.DataTable.Columns["CanInvite"].Ordinal;
                if (this.DataTable.Columns.Contains("CanDisable")) canDisableField = this.DataTable.Columns["CanDisable"].Ordinal;
                if (this.DataTable.Columns.Contains("CanEnable")) canEnableField = this.DataTable.Columns["CanEnable"].Ordinal;
                if (canInviteField >= 0 || canDisableField >= 0 || canEnableField >= 0)
                {
                    for (int i = 0; i < this.DataTable.Rows.Count; i++)
                    {
                        // CanInvite: a row with an invite token is false; with no token and a
                        // positive user key it is true; with no token and no user it is true only
                        // if the responder's organization is in CreateOrgPKs, e.g. organization 12
                        // with CreateOrgPKs {5, 12} gives true.
                        if (System.String.IsNullOrEmpty(DataUtility.ReadString(this.DataTable.Rows[i][tokenField])))
                        {
                            if (DataUtility.ReadInt32(this.DataTable.Rows[i][keyField]) <= 0)
                            {
                                // An empty or null CreateOrgPKs makes CanInvite false for every
                                // row without a user.
                                if (Useraccess.CreateOrgPKs != null && Useraccess.CreateOrgPKs.Count > 0)
                                {
                                    if (Useraccess.CreateOrgPKs.Contains(DataUtility.ReadInt32(this.DataTable.Rows[i][responderOrgkeyField])))
                                    {
                                        this.DataTable.Rows[i][canInviteField] = true;
                                    }
                                    else
                                    {
                                        this.DataTable.Rows[i][canInviteField] = false;
                                    }
                                }
                                else
                                {
                                    this.DataTable.Rows[i][canInviteField] = false;
                                }
                            }
                            else
                            {
                                this.DataTable.Rows[i][canInviteField] = true;
                            }
                        }
                        else
                        {
                            this.DataTable.Rows[i][canInviteField] = false;
                        }
                        // Disable and enable are decided only for rows with a positive user key;
                        // rows without a user get false for both.
                        if (DataUtility.ReadInt32(this.DataTable.Rows[i][keyField]) > 0)
                        {
                            if (Useraccess.UpdateOrgPKs != null && Useraccess.UpdateOrgPKs.Count > 0)
                            {
                                //Can not disable or enable itsef here responder organization is in the orgnization(organization currently under/requestor's orgnization) primaryOrgTraxId role tree
                                if (UserID != DataUtility.ReadInt32(this.DataTable.Rows[i][keyField]) &&
                                    Useraccess.UpdateOrgPKs.Contains(DataUtility.ReadInt32(this.DataTable.Rows[i][orgKeyField])))
                                {
                                    // An inactive user can only be enabled and an active one only
                                    // disabled, so at most one of the two flags is true per row.
                                    if (DataUtility.Readbool(this.DataTable.Rows[i][inActiveField]))
                                    {
                                        this.DataTable.Rows[i][canDisableField] = false;
                                        this.DataTable.Rows[i][canEnableField] = true;
                                    }
                                    else
                                    {
                                        this.DataTable.Rows[i][canDisableField] = true;
                                        this.DataTable.Rows[i][canEnableField] = false;
                                    }
                                }
                                else
                                {
                                    this.DataTable.Rows[i][canDisableField] = false;
                                    this.DataTable.Rows[i][canEnableField] = false;
                                }
                            }
                            else
                            {
                                this.DataTable.Rows[i][canDisableField] = false;
                                this.DataTable.Rows[i][canEnableField] = false;
                            }
                        }
                        else
                        {
                            this.DataTable.Rows[i][canDisableField] = false;
                            this.DataTable.Rows[i][canEnableField] = false;
                        }
                    }
                    // Marks the flag writes as accepted so the rows return to Unchanged state.
                    this.DataTable.AcceptChanges();
                }
            }
        }
        /// <summary>
        /// Overridden to be able to handle include children for the organization fields
        /// </summary>
        protected override string OverrideFilter(IFilterData f, int parmfiltercount)
        {
            // Returns null for a null filter, for filters without IncludeChildren, and for any
            // field other than the four organization fields.
            string filterString = null;
            if (f != null)
            {
                if(f.IncludeChildren)
                {
                    // Key filters match by organization PK and name filters by organization name;
                    // user organization fields are applied to C_OrganizationPK and responder
                    // fields to C_ResponderOrganizationPK.
                    if (f.Field == TraxResponderUserViewList2Row.C_OrganizationPK)
                    {
                        filterString = this.BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_PK, TraxResponderUserViewList2Row.C_OrganizationPK, f, parmfiltercount);
                    }
                    else if (f.Field == TraxResponderUserViewList2Row.C_OrganizationName)
                    {
                        filterString = this.BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_Name, TraxResponderUserViewList2Row.C_OrganizationPK, f, parmfiltercount);
                    }
                    else if (f.Field == TraxResponderUserViewList2Row.C_ResponderOrganizationPK)
                    {
                        filterString = this.BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_PK, TraxResponderUserViewList2Row.C_ResponderOrganizationPK, f, parmfiltercount);
                    }
                    else if (f.Field == TraxResponderUserViewList2Row.C_ResponderOrganizationName)
                    {
                        filterString = this.BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_Name, TraxResponderUserViewList2Row.C_ResponderOrganizationPK, f, parmfiltercount);
                    }
                }
            }
            return filterString;
        }

        #region Nested type: TypedReadOnlyTableWrapper

        /// <summary>
        /// Typed list handed out by Rows; it wraps each DataRow in a new row object on access.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxResponderUserViewList2Row>
        {
            public TypedReadOnlyTableWrapper(Elledor.DataAccess.Common.Table table)
                : base(table)
            {
            }

            public override TraxResponderUserViewList2Row this[int index]
            {
                // Has no bounds check of its own, so an out-of-range index is rejected by
                // DataRowCollection instead of by the explicit check in the outer indexer.
                get { return new TraxResponderUserViewList2Row(this.Table, this.Table.DataTable.Rows[index]); }
                // Assigning through the list is rejected; rows can only be read.
                set { NotSupported(); }
            }
        }

        #endregion
    }
}
