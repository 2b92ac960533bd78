/*
 * Builds a per-user, read-only SQL view of equipment together with the row versions of its
 * organization and related records, so that one date filter can match equipment when the equipment
 * or any related record has changed. The constructor registers column labels, default columns,
 * source-table mappings and filters with the base table. BuildFromSelectionString supplies the
 * FROM clause whose table names and aliases those mappings refer to, and CustomSelection computes
 * the SalIdentity column. OverrideFilter widens a LastUpdate filter into an OR over the
 * row-version columns. The Fill overload sets UserID, then queries distinct values of one column
 * for typeahead lists, while Rows and the indexer expose results as TraxEquipmentLastUpdatedRow
 * objects over the base DataTable.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;

    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Interface;

    /// <summary>
    /// A read-only view of equipment with the latest update time of the equipment and its related records.
    /// </summary>
    public class TraxEquipmentLastUpdated : IViewBaseClass, IViewList
    {
        /// <summary>
        /// Gets a typed collection of rows.
        /// </summary>
        public IList<TraxEquipmentLastUpdatedRow> Rows { get { return new TypedReadOnlyTableWrapper(this); } }

        /// <summary>
        /// Gets the row at the specified index.
        /// </summary>
        public TraxEquipmentLastUpdatedRow this[int index]
        {
            // The index is checked against DataTable.Rows.Count, so a bad index raises
            // ArgumentOutOfRangeException. A valid index wraps that DataRow in a new row object on
            // each call, so reading index 0 twice gives two objects over the same DataRow.
            get {
                if ((0 <= index) && (index < DataTable.Rows.Count))
                    return new TraxEquipmentLastUpdatedRow(this, DataTable.Rows[index]);

                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Initializes a new instance of the TraxEquipmentLastUpdated class with empty data.
        /// </summary>
        public TraxEquipmentLastUpdated(bool allowCreate) : this()
        {
            // Chaining to this() means the whole parameterless constructor, PostConstructor
            // included, has already run by the time AllowCreate is assigned.
            AllowCreate = allowCreate;
        }

        /// <summary>
        /// Initializes a new instance of the TraxEquipmentLastUpdated class with empty data.
        /// </summary>
        public TraxEquipmentLastUpdated()
            : base("Incident", "TraxEquipmentLastUpdated", TraxEquipmentLastUpdatedRow.C_OrganizationPK, "TraxEquipmentLastUpdatedRow")
        {
            // Sets the identity column.
            IdentityColumn = TraxEquipmentLastUpdatedRow.C_PK;

            // The specific table fields provided the programmer code but the table columns will
            //   vary pending dropdowns and checkboxes
            TableFields = new Dictionary<string, string>();
            // TableFields maps each view column name to its display label, including the
            // RowVersion columns that OverrideFilter combines.
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_PK, "PK");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_SalIdentity, "Logical Key");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_OrganizationPK, "Organization PK");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_LastUpdate, "Last Update");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_OrgPKRowVersion, "OrgPK RowVersion");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_OrgPIIRowVersion, "OrgPII RowVersion");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_LocationRowVersion, "Location RowVersion");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_BillingRowVersion, "Billing RowVersion");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_NoteRowVersion, "Note RowVersion");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_ImagePK, "Image PK");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_ImageRowVersion, "Image RowVersion");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_OrgImagePK, "OrgImage PK");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_OrgImageRowVersion, "OrgImage RowVersion");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_CredentialRowVersion, "Credential RowVersion");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_CredentialQualRowVersion, "CredentialQual RowVersion");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_CredentialQualMetricRowVersion, "CredentialQualMetric RowVersion");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_AccountName, "Account Name");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_AccountRelationship, "Account Relationship");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_ROWID, "RowID");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_ROWCREATED, "RowCreated");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_ROWVERSION, "RowVersion");
            TableFields.Add(TraxEquipmentLastUpdatedRow.C_ROWSTATUS, "RowStatus");
            // Only PK, OrganizationPK and LastUpdate are registered as default columns.
            DefaultColumns.Add(TraxEquipmentLastUpdatedRow.C_PK);
            DefaultColumns.Add(TraxEquipmentLastUpdatedRow.C_OrganizationPK);
            DefaultColumns.Add(TraxEquipmentLastUpdatedRow.C_LastUpdate);

            // Only LastUpdate is entered as a DateTime filter field here, although the other
            // RowVersion columns also get date filters below.
            FilterDateFields.Add(TraxEquipmentLastUpdatedRow.C_LastUpdate, "DateTime");

            // Set table and field names.
            TableFieldNamesAdd("TraxEquipment", Elledor.DataAccess.Model.Incident.TraxEquipmentTable.TraxIDCol, TraxEquipmentLastUpdatedRow.C_PK);
            // SalIdentity has no source table. Its Column is built here as a String of length 256,
            // with a parameter name made by prefixing @ to the column name. Its SQL comes from
            // CustomSelection, and Fill returns an empty list for it because SourceTable is empty.
            TableFieldNamesAdd(null, new Column(TraxEquipmentLastUpdatedRow.C_SalIdentity, "String", "@" + TraxEquipmentLastUpdatedRow.C_SalIdentity, false, 256), TraxEquipmentLastUpdatedRow.C_SalIdentity);
            // LastUpdate and ROWVERSION both read TraxEquipment's RowVersion column, so on its own
            // LastUpdate is the equipment row's own version; OverrideFilter folds in the related
            // tables.
            TableFieldNamesAdd("TraxEquipment", Elledor.DataAccess.Model.Incident.TraxEquipmentTable.RowVersionCol, TraxEquipmentLastUpdatedRow.C_LastUpdate);
            TableFieldNamesAdd("TraxEquipment", Elledor.DataAccess.Model.Incident.TraxEquipmentTable.OrgTraxIDCol, TraxEquipmentLastUpdatedRow.C_OrganizationPK);
            TableFieldNamesAdd("TraxEquipment", Elledor.DataAccess.Model.Incident.TraxEquipmentTable.RowIDCol, TraxEquipmentLastUpdatedRow.C_ROWID);
            TableFieldNamesAdd("TraxEquipment", Elledor.DataAccess.Model.Incident.TraxEquipmentTable.RowCreatedCol, TraxEquipmentLastUpdatedRow.C_ROWCREATED);
            TableFieldNamesAdd("TraxEquipment", Elledor.DataAccess.Model.Incident.TraxEquipmentTable.RowVersionCol, TraxEquipmentLastUpdatedRow.C_ROWVERSION);
            TableFieldNamesAdd("TraxEquipment", Elledor.DataAccess.Model.Incident.TraxEquipmentTable.RowStatusCol, TraxEquipmentLastUpdatedRow.C_ROWSTATUS);
            // The first argument must match a table name or alias in the FROM clause of
            // BuildFromSelectionString, because Fill formats it as "table.column". Renaming an
            // alias there needs the same change here.
            TableFieldNamesAdd("TraxOrganization", Elledor.DataAccess.Model.Incident.TraxOrganizationTable.RowVersionCol, TraxEquipmentLastUpdatedRow.C_OrgPKRowVersion);
            TableFieldNamesAdd("TraxPII", Elledor.DataAccess.Model.Incident.TraxPIITable.RowVersionCol, TraxEquipmentLastUpdatedRow.C_OrgPIIRowVersion);
            TableFieldNamesAdd("TraxLocation", Elledor.DataAccess.Model.Incident.TraxLocationTable.RowVersionCol, TraxEquipmentLastUpdatedRow.C_LocationRowVersion);
            TableFieldNamesAdd("TraxBilling", Elledor.DataAccess.Model.Incident.TraxBillingTable.RowVersionCol, TraxEquipmentLastUpdatedRow.C_BillingRowVersion);
            TableFieldNamesAdd("TraxNote", Elledor.DataAccess.Model.Incident.TraxNoteTable.RowVersionCol, TraxEquipmentLastUpdatedRow.C_NoteRowVersion);
            // ImagePK and ImageRowVersion come from the TraxImage join on the equipment's TraxID.
            TableFieldNamesAdd("TraxImage", Elledor.DataAccess.Model.Incident.TraxImageTable.TraxImageIDCol, TraxEquipmentLastUpdatedRow.C_ImagePK);
            TableFieldNamesAdd("TraxImage", Elledor.DataAccess.Model.Incident.TraxImageTable.RowVersionCol, TraxEquipmentLastUpdatedRow.C_ImageRowVersion);
            // "TraxImageo" is the alias of the second TraxImage join, which matches on the
            // organization's TraxID. These two columns therefore describe the organization's image
            // rather than the equipment's, though both use TraxImageTable's columns.
            TableFieldNamesAdd("TraxImageo", Elledor.DataAccess.Model.Incident.TraxImageTable.TraxImageIDCol, TraxEquipmentLastUpdatedRow.C_OrgImagePK);
            TableFieldNamesAdd("TraxImageo", Elledor.DataAccess.Model.Incident.TraxImageTable.RowVersionCol, TraxEquipmentLastUpdatedRow.C_OrgImageRowVersion);
            TableFieldNamesAdd("TraxCredential", Elledor.DataAccess.Model.Incident.TraxCredentialTable.RowVersionCol, TraxEquipmentLastUpdatedRow.C_CredentialRowVersion);
            TableFieldNamesAdd("TraxCredentialQual", Elledor.DataAccess.Model.Incident.TraxCredentialQualTable.RowVersionCol, TraxEquipmentLastUpdatedRow.C_CredentialQualRowVersion);
            TableFieldNamesAdd("TraxCredentialQualMetric", Elledor.DataAccess.Model.Incident.TraxCredentialQualMetricTable.RowVersionCol, TraxEquipmentLastUpdatedRow.C_CredentialQualMetricRowVersion);
            // AccountRef is the Reference table joined on the permission row's account
            // relationship code, so AccountRelationship holds that reference's description.
            TableFieldNamesAdd("Account", Elledor.DataAccess.Model.Incident.AccountTable.NameCol, TraxEquipmentLastUpdatedRow.C_AccountName);
            TableFieldNamesAdd("AccountRef", Elledor.DataAccess.Model.Incident.ReferenceTable.DescriptionCol, TraxEquipmentLastUpdatedRow.C_AccountRelationship);

            // Besides the LastUpdate filter, each RowVersion column also gets its own date filter
            // registered here.
            AddFilterNumber(TraxEquipmentLastUpdatedRow.C_PK, "0");
            AddFilterLikeIn(TraxEquipmentLastUpdatedRow.C_SalIdentity, (string)null);
            AddFilterDate(TraxEquipmentLastUpdatedRow.C_LastUpdate, null);
            AddFilterDate(TraxEquipmentLastUpdatedRow.C_BillingRowVersion, null);
            AddFilterDate(TraxEquipmentLastUpdatedRow.C_CredentialQualMetricRowVersion, null);
            AddFilterDate(TraxEquipmentLastUpdatedRow.C_CredentialQualRowVersion, null);
            AddFilterDate(TraxEquipmentLastUpdatedRow.C_CredentialRowVersion, null);
            AddFilterDate(TraxEquipmentLastUpdatedRow.C_ImageRowVersion, null);
            AddFilterDate(TraxEquipmentLastUpdatedRow.C_LocationRowVersion, null);
            AddFilterDate(TraxEquipmentLastUpdatedRow.C_NoteRowVersion, null);
            AddFilterDate(TraxEquipmentLastUpdatedRow.C_OrgImageRowVersion, null);
            AddFilterDate(TraxEquipmentLastUpdatedRow.C_OrgPIIRowVersion, null);
            AddFilterDate(TraxEquipmentLastUpdatedRow.C_OrgPKRowVersion, null);
            AddFilterLikeIn(TraxEquipmentLastUpdatedRow.C_AccountName, "");
            AddFilterLikeIn(TraxEquipmentLastUpdatedRow.C_AccountRelationship, "");

            // PostConstructor runs last, after all labels, mappings and filters are registered.
            PostConstructor();
        }


        /// <summary>
        /// Fill for typeahead controls. Pass in the field and optional text to search for.
        /// This is just a wrapper for the TextBoxEditor, which will not give us a DataRow to work with.
        /// We will call generic fill and then return a list of the found items.
        /// </summary>
        /// <param name="field">The field to fill.</param>
        /// <param name="userID">The security related ID.</param>
        public List<string> Fill(string field, int userID, string startsWith)
        {
            // UserID must be set before BuildFromSelectionString runs, because that method writes
            // the current UserID into the permission subquery. The list starts empty and stays
            // empty when no value column can be found.
            UserID = userID;
            List<string> list = new List<string>();
            string valueField = null;
            string filterField = null;

            // For a field with a source table, the value column becomes
            // "SourceTable.SourceField.Name"; for example, AccountName maps to "Account." followed
            // by the name of AccountTable.NameCol. An unknown field, or one without a source table
            // such as SalIdentity, leaves valueField null.
            if (TableFieldNames.ContainsKey(field))
            {
                if (string.IsNullOrEmpty(TableFieldNames[field].SourceTable))
                {
                    // We don't know the table so don't bother." A Custom Field
                }
                else
                    valueField = string.Format("{0}.{1}", TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name);
            }

            // Returns the empty list without running any query.
            if (string.IsNullOrEmpty(valueField))
                return list;

            // filterField is still null at this point, so it always takes valueField, and the
            // SELECT and the ORDER BY use the same column.
            if (filterField == null)
            {
                filterField = valueField;
            }
            Recycle();

            StringBuilder sql = new StringBuilder();
            // DISTINCT removes values that the joins in the FROM clause may repeat. The column is
            // aliased ItemValue, and the shared FROM clause limits the values to equipment this
            // UserID may read.
            sql.Append(string.Format("SELECT Distinct {0} AS ItemValue", filterField));
            sql.Append(BuildFromSelectionString());
            SelectCommandText = sql.ToString();

            StringBuilder sqlWhere = new StringBuilder();
            // The prefix filter is added only when startsWith is non-empty and the field's
            // registered filter lists STARTWITH; otherwise every distinct value is returned. For
            // example, startsWith "Ab" becomes the LIKE value "Ab%" under the parameter name
            // @ItemValue.
            if (!string.IsNullOrEmpty(startsWith))
            {
                if (FilterFields.ContainsKey(field))
                {
                    if (Array.IndexOf(FilterFields[field].Operations, "STARTWITH") >= 0)
                    {
                        Parameter p = new Parameter(valueField, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
                        AddSelectParameter(p);
                        sqlWhere.Append(" Where ");
                        sqlWhere.Append(p.Clause);
                    }
                }
            }
            // ORDER BY is appended whether or not a WHERE clause was written, so results come back
            // sorted by the value column.
            sqlWhere.Append(string.Format(" ORDER BY {0}", valueField));
            SelectWhereText = sqlWhere.ToString();
            // The base Fill is called only after both SelectCommandText and SelectWhereText have
            // been set for this query.
            Fill();

            if (DataTable.Rows.Count > 0)
            {
                // Each row holds the single ItemValue column, which is read at index 0 as a
                // string.
                foreach (DataRow row in DataTable.Rows)
                    list.Add(DataUtility.ReadString(row[0]));
            }
            return list;
        }

        /// <summary>
        /// For SalIdentity, joins the literals '0' and '6', tprc.Code, the organization's
        /// state/territory, type and identity codes, and the equipment's identity code with CHAR(9)
        /// tab characters, aliased to the field name. It depends on the tprc and TraxOrganization
        /// aliases from BuildFromSelectionString. Returns null for any other field.
        /// </summary>
        protected override string CustomSelection(string field)
        {
            if (field == TraxEquipmentLastUpdatedRow.C_SalIdentity)
                return
                    string.Format(
                        " '0' + CHAR(9) + '6' + CHAR(9) + tprc.Code + CHAR(9) + TraxOrganization.{1} + CHAR(9) + TraxOrganization.{2} + CHAR(9) + TraxOrganization.{3} + CHAR(9) + Traxequipment.{4} AS {0}",
                        field, Elledor.DataAccess.Model.Incident.TraxOrganization.C_STATETERRITORYCODE,
                        Elledor.DataAccess.Model.Incident.TraxOrganization.C_TYPECODE, Elledor.DataAccess.Model.Incident.TraxOrganization.C_IDENTITYCODE,
                        Elledor.DataAccess.Model.Incident.TraxEquipment.C_IDENTITYCODE);
            else return null;
        }

        /// <summary>
        /// Builds the FROM clause used both by the base query and by Fill. It begins with " FROM"
        /// so it can follow a SELECT list directly.
        /// </summary>
        protected override string BuildFromSelectionString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" FROM");
            sb.Append(" TraxEquipment");
            // Each equipment row is joined to its owning organization through its OrgTraxID.
            sb.Append(" INNER JOIN TraxOrganization ON");
            sb.Append(string.Format(" TraxEquipment.{0}", Elledor.DataAccess.Model.Incident.TraxEquipment.C_ORGTRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxOrganization.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            // The subquery keeps only UserPermissions rows for the current UserID with type code 2
            // and item read 1, grouped by user, organization, account relationship and type code.
            // MAX(CAST(... AS INT)) collapses each flag across a group's rows to one value, which
            // is set if any row sets it. Because this is an inner join, equipment of an
            // organization without such a row is left out.
            sb.Append(" INNER JOIN");
            sb.Append(string.Format(" (select {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID));
            sb.Append(string.Format(", {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID));
            sb.Append(string.Format(", {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP));
            sb.Append(string.Format(", {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE));
            sb.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD));
            sb.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMUPDATE));
            sb.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMDELETE));
            sb.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMPRINT));
            sb.Append(" from UserPermissions ");
            sb.Append(string.Format(" where {0} = {1} and {2} = {3} and {4} = {5}", Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID, UserID, Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE, 2, Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD, 1));
            sb.Append(string.Format("  group by  {0}, {1}, {2}, {3}", Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID, Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID, Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP, Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE));
            sb.Append(") UserPermissions");
            sb.Append(" ON");
            sb.Append(string.Format(" UserPermissions.{0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxOrganization.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            // Accounts are reached through the permission row's OrgTraxID, which equals the
            // organization's TraxID by the join above. Both joins are inner, so an organization
            // with no account link drops out, and one with several accounts repeats its equipment
            // once per account.
            sb.Append(" INNER JOIN TraxOrganizationAccount ON");
            sb.Append(string.Format(" TraxOrganizationAccount.{0}", Elledor.DataAccess.Model.Incident.TraxOrganizationAccount.C_TRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" UserPermissions.{0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID));
            sb.Append(" INNER JOIN Account ON");
            sb.Append(string.Format(" Account.{0}", Elledor.DataAccess.Model.Incident.Account.C_ACCOUNTID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxOrganizationAccount.{0}", Elledor.DataAccess.Model.Incident.TraxOrganizationAccount.C_ACCOUNTID));
            // A LEFT JOIN keeps the row when the relationship code has no Reference entry in the
            // AccountRelationshipStatus category; AccountRelationship is then NULL. The enum is
            // cast to long so that its number, not its name, is written into the SQL.
            sb.Append(" LEFT JOIN Reference AccountRef ON");
            sb.Append(string.Format(" UserPermissions.{0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP));
            sb.Append(" =");
            sb.Append(string.Format(" AccountRef.{0}", Elledor.DataAccess.Model.Incident.Reference.C_CODE));
            sb.Append(" AND");
            sb.Append(string.Format(" AccountRef.{0}", Elledor.DataAccess.Model.Incident.Reference.C_REFERENCECATEGORYID));
            sb.Append(string.Format(" = {0}", (long)Elledor.DataAccess.Model.Incident.ReferenceTable.DictionaryType.AccountRelationshipStatus));
            // The remaining LEFT JOINs add related records' row versions without removing
            // equipment that lacks them; those columns are then NULL. A related table with several
            // matching rows yields one output row per match. PII and the TraxImageo alias join on
            // the organization, while the others join on the equipment's TraxID.
            sb.Append(" LEFT JOIN TraxPII ON");
            sb.Append(string.Format(" TraxOrganization.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxPII.{0}", Elledor.DataAccess.Model.Incident.TraxPII.C_TRAXID));
            sb.Append(" LEFT JOIN TraxLocation ON");
            sb.Append(string.Format(" TraxEquipment.{0}", Elledor.DataAccess.Model.Incident.TraxEquipment.C_TRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxLocation.{0}", Elledor.DataAccess.Model.Incident.TraxLocation.C_TRAXID));
            sb.Append(" LEFT JOIN TraxBilling ON");
            sb.Append(string.Format(" TraxEquipment.{0}", Elledor.DataAccess.Model.Incident.TraxEquipment.C_TRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxBilling.{0}", Elledor.DataAccess.Model.Incident.TraxBilling.C_TRAXID));
            sb.Append(" LEFT JOIN TraxNote ON");
            sb.Append(string.Format(" TraxEquipment.{0}", Elledor.DataAccess.Model.Incident.TraxEquipment.C_TRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxNote.{0}", Elledor.DataAccess.Model.Incident.TraxNote.C_TRAXID));
            sb.Append(" LEFT JOIN TraxImage ON");
            sb.Append(string.Format(" TraxEquipment.{0}", Elledor.DataAccess.Model.Incident.TraxEquipment.C_TRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxImage.{0}", Elledor.DataAccess.Model.Incident.TraxImage.C_TRAXID));
            sb.Append(" LEFT JOIN TraxImage TraxImageo ON");
            sb.Append(string.Format(" TraxOrganization.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxImageo.{0}", Elledor.DataAccess.Model.Incident.TraxImage.C_TRAXID));
            // Credentials must match both the equipment's TraxID and its OrgTraxID. The
            // qualification and metric joins below chain from the credential, so they are NULL
            // whenever no credential matched.
            sb.Append(" LEFT JOIN TraxCredential ON");
            sb.Append(string.Format(" TraxEquipment.{0}", Elledor.DataAccess.Model.Incident.TraxEquipment.C_TRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxCredential.{0}", Elledor.DataAccess.Model.Incident.TraxCredential.C_TRAXID));
            sb.Append(" AND");
            sb.Append(string.Format(" TraxEquipment.{0}", Elledor.DataAccess.Model.Incident.TraxEquipment.C_ORGTRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxCredential.{0}", Elledor.DataAccess.Model.Incident.TraxCredential.C_ORGTRAXID));
            sb.Append(" LEFT JOIN TraxCredentialQual ON");
            sb.Append(string.Format(" TraxCredential.{0}", Elledor.DataAccess.Model.Incident.TraxCredential.C_TRAXCREDENTIALID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxCredentialQual.{0}", Elledor.DataAccess.Model.Incident.TraxCredentialQual.C_TRAXCREDENTIALID));
            sb.Append(" LEFT JOIN TraxCredentialQualMetric ON");
            sb.Append(string.Format(" TraxCredentialQual.{0}", Elledor.DataAccess.Model.Incident.TraxCredentialQual.C_TRAXCREDENTIALQUALID));
            sb.Append(" =");
            sb.Append(string.Format(" TraxCredentialQualMetric.{0}", Elledor.DataAccess.Model.Incident.TraxCredentialQualMetric.C_TRAXCREDENTIALQUALID));
            // These inner joins look up the organization's StateTerritoryCode in Reference
            // category 2 and then that entry's parent, whose Code (alias tprc) CustomSelection
            // places in SalIdentity. Equipment whose code has no such reference, or whose
            // reference has no parent, is excluded.
            sb.Append(" inner join Reference tpr on TraxOrganization.StateTerritoryCode = tpr.Code and tpr.ReferenceCategoryID = 2");
            sb.Append(" inner join Reference tprc on tpr.ParentReferenceID = tprc.ReferenceID");
            return sb.ToString(); ;
        }

        /// <summary>
        /// We need to override the filter to build a filter like:
        ///  where (lastUpdate >='m/d/yyyyTH:m a.m. c' AND lastUpdate <='m/d/yyyyTH:m p.m. c') OR(rowimageVersion >='m/d/yyyyTH:m a.m. c' AND rowimageVersion <='m/d/yyyyTH:m p.m. c')
        /// It would be nice to one day expand the Table class to support multiple AND groups but that is a bridge too far for today.
        /// </summary>
        /// <param name="f">The filter</param>
        /// <param name="parmfiltercount">The number of filters</param>
        /// <returns>An overridden filter is the filter is being customized.</returns>
        protected override string OverrideFilter(IFilterData f, int parmfiltercount)
        {
            // Returns null unless the filter is on LastUpdate, in which case it returns one
            // parenthesized OR group.
            string parmfilter = null;
            string filter = null;

            if (f != null)
            {
                // Only LastUpdate is widened; filters on the individual RowVersion columns, and a
                // null filter, return null here.
                if (f.Field == TraxEquipmentLastUpdatedRow.C_LastUpdate)
                {
                    // Any operation other than EQ, GT, GTE, LT or LTE is replaced with GTE, and
                    // the change is made on the caller's filter object itself.
                    if (Array.IndexOf(new string[] { "EQ", "GT", "GTE", "LT", "LTE" }, f.Operation) < 0) f.Operation = "GTE";
                    filter = string.Empty;
                    // For each of the 11 columns, f.Field is reassigned and a parameter is built
                    // with the same operation, value and parmfiltercount, then added. Afterwards f
                    // keeps the last column in the list as its Field. For example, LastUpdate GTE
                    // a date gives "(c1 or c2 or ... or c11)", which matches when the equipment's
                    // or any related record's RowVersion meets the condition.
                    foreach (string fieldName in new string[] { TraxEquipmentLastUpdatedRow.C_LastUpdate
                                                              , TraxEquipmentLastUpdatedRow.C_OrgPKRowVersion
                                                              , TraxEquipmentLastUpdatedRow.C_OrgPIIRowVersion
                                                              , TraxEquipmentLastUpdatedRow.C_LocationRowVersion
                                                              , TraxEquipmentLastUpdatedRow.C_BillingRowVersion
                                                              , TraxEquipmentLastUpdatedRow.C_NoteRowVersion
                                                              , TraxEquipmentLastUpdatedRow.C_ImageRowVersion
                                                              , TraxEquipmentLastUpdatedRow.C_OrgImageRowVersion
                                                              , TraxEquipmentLastUpdatedRow.C_CredentialRowVersion
                                                              , TraxEquipmentLastUpdatedRow.C_CredentialQualRowVersion
                                                              , TraxEquipmentLastUpdatedRow.C_CredentialQualMetricRowVersion })
                    {
                        f.Field = fieldName;
                        Parameter p = BuildParameter(f, parmfiltercount);
                        AddSelectParameter(p);
                        // LastUpdate comes first in the list, so " or " is placed before every
                        // clause except the first, and the group never starts with it.
                        if (!fieldName.Equals(TraxEquipmentLastUpdatedRow.C_LastUpdate)) filter += " or ";
                        filter += p.Clause;
                    }
                    // The parentheses keep the OR group together when it is combined with other
                    // filter clauses.
                    parmfilter = "(" + filter + ")";
                }
            }
            return parmfilter;
        }
        #region inner classes
        /// <summary>
        /// This is the typed list returned by Rows, which creates a new wrapper over this view on
        /// each access.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxEquipmentLastUpdatedRow>
        {
            /// <summary>
            /// The view itself is passed in as the Table, so the wrapper reads that view's
            /// DataTable.
            /// </summary>
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            /// <summary>
            /// Gets the row at the specified index.
            /// </summary>
            public override TraxEquipmentLastUpdatedRow this[int index]
            {
                // The index goes straight to Table.DataTable.Rows, so range errors come from that
                // collection rather than the ArgumentOutOfRangeException of the view's own
                // indexer. Each read builds a new row object.
                get { return new TraxEquipmentLastUpdatedRow(Table, Table.DataTable.Rows[index]); }
                // Writes are routed to NotSupported, so rows cannot be replaced through this list.
                set { NotSupported(); }
            }
        }
        #endregion
    }
}
