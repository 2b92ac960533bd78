/*
 * Defines a list view over qualification definitions, joined with their defining organization, the
 * current user's permissions, the owning account and reference descriptions. The constructor
 * registers its settings in a fixed order: the identity column, display captions, default columns,
 * a mapping from each view column to a source alias and field, and the filters. It then calls
 * PostConstructor. BuildFromSelectionString supplies the FROM clause whose aliases those mappings
 * name, and it writes UserID into the SQL, so UserID must be set before any query is built. The
 * Fill(field, userID, startsWith) overload sets UserID for autocomplete lookups.
 * ResolvePermissions clears update and delete rights on locked rows, and rows are read as typed
 * row objects through the indexer or Rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Common.Base.Session;

namespace Elledor.DataAccess.Views.Incident
{
	/// <summary>
	/// Class <c>QualificationDefinitionViewList2</c> mediates access to the
	/// QualificationDefinitionViewList2 defined in the underlying database.
	/// </summary>
	public class QualificationDefinitionViewList2 : IViewBaseClass
	{
		/// <summary>
		/// Exposes the Rows of the QualificationDefinitionViewList2.  A Row is represented
		/// by QualificationDefinitionViewList2Row objects.  This Rows property allows the
		/// class to be exposed by the IViewList interface.</summary>
		/// <returns>
		/// IList of QualificationDefinitionViewList2Row
		/// </returns>
		public IList<QualificationDefinitionViewList2Row> Rows
		{
			// Each get builds a new wrapper around this list. The wrapper reads
			// Table.DataTable.Rows at the moment of each index access and creates a fresh row
			// object, and its setter refuses writes.
			get{return new TypedReadOnlyTableWrapper(this);}
		}

		/// <summary>
		/// Readonly indexer returns a QualificationDefinitionViewList2Row object based on the specified index.
		/// </summary>
		/// <param name="index">
		/// Row index
		/// </param>
		/// <returns>
		/// QualificationDefinitionViewList2Row based on the specified index.
		/// </returns>
		public QualificationDefinitionViewList2Row this[int index]
		{
			get
			{
				// Valid indexes run from 0 to Rows.Count minus 1. With three rows, index 2 returns
				// the last row, and index 3 or -1 throws. Every call wraps the DataRow in a new
				// row object, so two reads of one index give distinct objects over the same data.
				if ( index >= 0 && index < DataTable.Rows.Count )
					return new QualificationDefinitionViewList2Row(this, DataTable.Rows[index]);
				else
					throw new ArgumentOutOfRangeException();
			}
		}
		/// <summary>
		/// Constructor
		/// </summary>
        /// <param name="allowCreate"></param>
        public QualificationDefinitionViewList2(bool allowCreate) : this()
		{
			// The chained parameterless constructor has already registered every column and filter
			// and called PostConstructor before AllowCreate is set here.
			this.AllowCreate = allowCreate;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public QualificationDefinitionViewList2() : base(
			"Incident", 
			"QualificationDefinitionViewList2",
			QualificationDefinitionViewList2Row.C_OrganizationPK,
			"QualificationDefinitionViewList2Row")
		{
			
			// PK is the column that identifies a row, and it is also the first column given a
			// caption, a source mapping and a filter below.
			IdentityColumn = QualificationDefinitionViewList2Row.C_PK;

			// Maps each view column constant to its caption. All eighteen columns captioned here
			// also receive a source mapping through TableFieldNamesAdd further down.
			TableFields.Add(QualificationDefinitionViewList2Row.C_PK, "PK");
			TableFields.Add(QualificationDefinitionViewList2Row.C_ResourceKind, "Kind");
			TableFields.Add(QualificationDefinitionViewList2Row.C_ResourceType, "NIMS Type");
			TableFields.Add(QualificationDefinitionViewList2Row.C_OrganizationPK, "Defining Organization PK");
			TableFields.Add(QualificationDefinitionViewList2Row.C_CODE, "Code");
			TableFields.Add(QualificationDefinitionViewList2Row.C_DESCRIPTION, "Description");
			TableFields.Add(QualificationDefinitionViewList2Row.C_LOCKED, "Locked");
			TableFields.Add(QualificationDefinitionViewList2Row.C_OrganizationIdentityCode, "Organization ID");
			TableFields.Add(QualificationDefinitionViewList2Row.C_OrganizationName, "Organization");
			TableFields.Add(QualificationDefinitionViewList2Row.C_OrganizationStateTerritoryName, "Organization State");
			TableFields.Add(QualificationDefinitionViewList2Row.C_AllowUpdate, "Allow Update");
			TableFields.Add(QualificationDefinitionViewList2Row.C_AllowDelete, "Allow Delete");
			TableFields.Add(QualificationDefinitionViewList2Row.C_AccountName, "Account Name");
			TableFields.Add(QualificationDefinitionViewList2Row.C_AccountRelationship, "Account Relationship");
			
			// The four row bookkeeping columns are mapped below to fields of the
			// QualificationDefinition table.
			TableFields.Add(QualificationDefinitionViewList2Row.C_ROWID, "Row ID");
			TableFields.Add(QualificationDefinitionViewList2Row.C_ROWCREATED, "Row Created");
			TableFields.Add(QualificationDefinitionViewList2Row.C_ROWVERSION, "Row Version");
			TableFields.Add(QualificationDefinitionViewList2Row.C_ROWSTATUS, "Row Status");

			// Five columns form the default set, in this order: description, code, kind, type and
			// organization name.
			DefaultColumns.Add (QualificationDefinitionViewList2Row.C_DESCRIPTION);
			DefaultColumns.Add (QualificationDefinitionViewList2Row.C_CODE);
			DefaultColumns.Add (QualificationDefinitionViewList2Row.C_ResourceKind);
			DefaultColumns.Add (QualificationDefinitionViewList2Row.C_ResourceType);
			DefaultColumns.Add (QualificationDefinitionViewList2Row.C_OrganizationName);

			// Each entry ties a view column to a source alias and a field. The alias strings must
			// match the aliases in BuildFromSelectionString, because Fill(field, userID,
			// startsWith) turns an entry into the SQL expression alias.field. For example, the
			// code column becomes QualificationDefinition followed by the name of CodeCol.
			TableFieldNamesAdd("QualificationDefinition", QualificationDefinitionTable.QualificationDefinitionIDCol, QualificationDefinitionViewList2Row.C_PK);
			TableFieldNamesAdd("QualificationDefinition", QualificationDefinitionTable.DefiningOrganizationIDCol, QualificationDefinitionViewList2Row.C_OrganizationPK);
			TableFieldNamesAdd("QualificationDefinition", QualificationDefinitionTable.CodeCol, QualificationDefinitionViewList2Row.C_CODE);
			TableFieldNamesAdd("QualificationDefinition", QualificationDefinitionTable.DescriptionCol, QualificationDefinitionViewList2Row.C_DESCRIPTION);
			TableFieldNamesAdd("QualificationDefinition", QualificationDefinitionTable.LockedCol, QualificationDefinitionViewList2Row.C_LOCKED);
			TableFieldNamesAdd("QualificationDefinition", QualificationDefinitionTable.RowIDCol, QualificationDefinitionViewList2Row.C_ROWID);
			TableFieldNamesAdd("QualificationDefinition", QualificationDefinitionTable.RowCreatedCol, QualificationDefinitionViewList2Row.C_ROWCREATED);
			TableFieldNamesAdd("QualificationDefinition", QualificationDefinitionTable.RowVersionCol, QualificationDefinitionViewList2Row.C_ROWVERSION);
			TableFieldNamesAdd("QualificationDefinition", QualificationDefinitionTable.RowStatusCol, QualificationDefinitionViewList2Row.C_ROWSTATUS);
			// Resource kind and resource type both read Reference.Description, but through the
			// separate aliases Reference and reftype. Each alias is joined on its own reference
			// category, so the two columns get different descriptions.
			TableFieldNamesAdd("Reference", ReferenceTable.DescriptionCol, QualificationDefinitionViewList2Row.C_ResourceKind);
			TableFieldNamesAdd("reftype", ReferenceTable.DescriptionCol, QualificationDefinitionViewList2Row.C_ResourceType);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IdentityCodeCol, QualificationDefinitionViewList2Row.C_OrganizationIdentityCode);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, QualificationDefinitionViewList2Row.C_OrganizationName);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.StateTerritoryCodeCol, QualificationDefinitionViewList2Row.C_OrganizationStateTerritoryName);
			// The TraxOrganization and UserPermissions aliases name derived tables built in
			// BuildFromSelectionString, not the base tables. There, UserPermissions holds the
			// maximum of each permission flag per organization.
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemUpdateCol, QualificationDefinitionViewList2Row.C_AllowUpdate);
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemDeleteCol, QualificationDefinitionViewList2Row.C_AllowDelete);
			TableFieldNamesAdd("Account", AccountTable.NameCol, QualificationDefinitionViewList2Row.C_AccountName);
            // AccountRef is a third join of Reference, limited to the account relationship
            // category.
            TableFieldNamesAdd("AccountRef", ReferenceTable.DescriptionCol, QualificationDefinitionViewList2Row.C_AccountRelationship);

			// A filter is registered for every captioned column except the four row bookkeeping
			// columns, fourteen in all.
			AddFilterNumber(QualificationDefinitionViewList2Row.C_PK, "0");
			// Organization key and organization name are the two filters registered with the extra
			// true argument. They are also the only fields that OverrideFilter turns into
			// organization children filters.
			AddFilterNumber(QualificationDefinitionViewList2Row.C_OrganizationPK, "0", true);
			AddFilterLikeIn(QualificationDefinitionViewList2Row.C_CODE, "");
			AddFilterLikeIn(QualificationDefinitionViewList2Row.C_DESCRIPTION, "");
			// Locked and the two permission columns get equality filters starting at null, instead
			// of the text or number forms used for the other columns.
			AddFilterEqual(QualificationDefinitionViewList2Row.C_LOCKED, null);
			AddFilterLikeIn(QualificationDefinitionViewList2Row.C_ResourceKind, "");
			AddFilterLikeIn(QualificationDefinitionViewList2Row.C_ResourceType, "");
			AddFilterLikeIn(QualificationDefinitionViewList2Row.C_OrganizationIdentityCode, "");
			AddFilterLikeIn(QualificationDefinitionViewList2Row.C_OrganizationName, "", true);
			AddFilterLikeIn(QualificationDefinitionViewList2Row.C_OrganizationStateTerritoryName, "");
			AddFilterLikeIn(QualificationDefinitionViewList2Row.C_AccountName, "");
			AddFilterLikeIn(QualificationDefinitionViewList2Row.C_AccountRelationship, "");
			AddFilterEqual(QualificationDefinitionViewList2Row.C_AllowUpdate, null);
			AddFilterEqual(QualificationDefinitionViewList2Row.C_AllowDelete, null);
			
			// Runs last so it sees every registration made above.
			PostConstructor();
		}

		#region List Autocomplete
		/// <summary>
		/// Queries field for all distinct values
		/// </summary>
        /// <param name="field"></param>
        /// <param name="userID"></param>
        /// <param name="startsWith"></param>
        /// <returns>
		/// List containing values;
		/// </returns>
		public List<string> Fill(string field, int userID, string startsWith)
		{
			// UserID has to be set first because BuildFromSelectionString writes it into the FROM
			// clause of the query built below.
			this.UserID = userID;
			List<string> list = new List<string>();
			string source = null;
			string table = null;

			// If the field has no source mapping, or its source table is empty, source stays null
			// and the method returns an empty list without querying. For a mapped field, source
			// becomes SourceTable.SourceFieldName, for instance TraxOrganization followed by its
			// name column.
			if(this.TableFieldNames.ContainsKey(field))
			{
				if (!String.IsNullOrEmpty(TableFieldNames[field].SourceTable))
				{
					source = String.Format("{0}.{1}", TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name );
				}
			}
			
			if (String.IsNullOrEmpty(source))
				return list;
			
			// table is still null here, so the selected expression always equals source.
			if (table == null)
				table = source;

			// Called before the select and where texts are replaced for this lookup query.
			Recycle();
			
			StringBuilder sb = new StringBuilder();
			// DISTINCT with the alias ItemValue returns each value once; for example, ten
			// definitions sharing two codes yield two items.
			sb.Append ( String.Format("SELECT Distinct {0} AS ItemValue", table));
			sb.Append (BuildFromSelectionString());
			this.SelectCommandText = sb.ToString();		

			StringBuilder swhere = new StringBuilder();
			// A prefix condition is added only when startsWith is non-empty, the field has a
			// registered filter, and that filter lists STARTWITH among its operations. Otherwise
			// every distinct value is returned. The prefix goes in as a LIKE parameter with %
			// appended, so AB becomes AB% and matches ABC but not XAB.
			if (!String.IsNullOrEmpty(startsWith) )
			{
				if (this.FilterFields.ContainsKey(field) )
				{
					if (Array.IndexOf(FilterFields[field].Operations, "STARTWITH") >= 0)
					{
						Parameter p = new Parameter(source,
							Parameter.DataType.String, 
							startsWith+"%", 
							"@ItemValue", 
							Parameter.Operator.LIKE );
						this.AddSelectParameter(p);		
						swhere.Append(" Where ");
						swhere.Append(p.Clause);
					}
				}	
			}
			// ORDER BY is appended in every case, so results come back sorted by the source
			// expression. The where text holds nothing beyond this optional prefix condition and
			// the ordering.
			swhere.Append( String.Format(" ORDER BY {0}", source));
			this.SelectWhereText = swhere.ToString();
			
			// Runs the query built above. Each value sits in column 0 of its result row and is
			// read as a string, and no rows gives an empty list.
			this.Fill();
			
			if (this.DataTable.Rows.Count > 0)
			{
				foreach(DataRow row in this.DataTable.Rows)
				{
					list.Add(DataUtility.ReadString(row[0]));
				}
			}
			return list;
		}

		
		/// <summary>
		/// Builds the FROM clause, in which the current UserID limits both the visible
		/// organizations and the permission rows. Its aliases must stay in step with the
		/// TableFieldNamesAdd entries.
		/// </summary>
		protected override string BuildFromSelectionString()
		{	
			StringBuilder sb = new StringBuilder();
			sb.Append(" FROM");
			sb.Append(" QualificationDefinition");
			sb.Append(" INNER JOIN");
			// The derived table aliased TraxOrganization is the union of three sets. The first
			// holds organizations that share an account with the user's primary organization, the
			// second holds all top-level organizations, and the third is the branch below. UNION
			// drops organizations that appear in more than one set.
			sb.Append(" (select TraxOrganization.* from [User]");
			sb.Append(" inner join TraxOrganizationAccount on TraxOrganizationAccount.TraxID = [User].PrimaryOrg");
			sb.Append(" inner join Account on TraxOrganizationAccount.AccountID = Account.AccountID"); 
			sb.Append(" inner join TraxOrganizationAccount accountorgs on accountorgs.AccountID = Account.AccountID");
			sb.Append(" inner join TraxOrganization on accountorgs.TraxID = TraxOrganization.TraxID");
			sb.Append(string.Format(" where UserID = {0}", UserID));

			//include top level organizations
			sb.Append(" union");
			sb.Append(" select TraxOrganization.* from TraxOrganization");
			sb.Append(" where TraxOrganization.ParentOrgTraxID is null");

			//include collaborating organizations
			sb.Append(" union");
			sb.Append(" select distinct TraxOrganization.* from TraxOrganization");
			// This join tests only columns of u. If the user holds at least one matching
			// permission for the qualification definition type, every TraxOrganization row enters
			// this branch; if none matches, the branch adds nothing.
			sb.Append(string.Format(" inner join UserPermissions u on u.UserID = {0} and u.TypeCode = {1} and (u.ItemCreate = 1 or u.ItemDelete = 1  or u.ItemUpdate = 1 or (u.ItemRead = 1 and u.SecurityGroupID > 0))", UserID, (int)TypeCode.QualificationDefinition));
			
			sb.Append(") TraxOrganization");
			sb.Append(" ON");
			// A qualification definition is kept only if its defining organization is in the union
			// above.
			sb.Append(String.Format(" QualificationDefinition.{0}", QualificationDefinition.C_DEFININGORGANIZATIONID));
			sb.Append(" =");
			sb.Append(String.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));							
			
			sb.Append(" INNER JOIN");
			// Groups the user's read-enabled permission rows for this type by organization,
			// account relationship and type code. It takes MAX of each flag cast to INT, so a flag
			// is 1 when any grouped row grants it; rows with ItemUpdate 0 and 1 for one
			// organization give 1. RowID, PermissionOrgId and SecurityGroupID are fixed at 0.
			sb.Append("(select UserID");
			sb.Append(", OrgTraxID");
			sb.Append(", 0 as RowID");
			sb.Append(", AccountRelationship");
			sb.Append(", 0 as PermissionOrgId");
			sb.Append(", 0 as SecurityGroupID");
			sb.Append(", TypeCode");
			sb.Append(", MAX(CAST(ItemCreate AS INT)) as ItemCreate");
			sb.Append(", MAX(CAST(ItemRead AS INT)) as ItemRead");
			sb.Append(", MAX(CAST(ItemUpdate AS INT)) as ItemUpdate");
			sb.Append(", MAX(CAST(ItemDelete AS INT)) as ItemDelete");
			sb.Append(", MAX(CAST(ItemPrint AS INT)) as ItemPrint");
			sb.Append(" from UserPermissions u");
			sb.Append(string.Format(" where {0} = {1} and {2} = {3} and {4} = {5}", UserPermissions.C_USERID, UserID, UserPermissions.C_TYPECODE, (int)TypeCode.QualificationDefinition, UserPermissions.C_ITEMREAD, 1));
			sb.Append("  group by  UserID, OrgTraxID, AccountRelationship, TypeCode");
			sb.Append(") UserPermissions");
			sb.Append(" ON");
			// As an inner join, this drops definitions whose organization has no read permission
			// row for the user.
			sb.Append(String.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));
			sb.Append(" =");
			sb.Append(String.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));

            // Links the permission organization to its accounts to supply AccountName. An
            // organization with no account link drops out of the result.
            sb.Append(" INNER JOIN TraxOrganizationAccount ON");
            sb.Append(String.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_TRAXID));
            sb.Append(" =");
            sb.Append(String.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));
            sb.Append(" INNER JOIN Account ON");
            sb.Append(String.Format(" Account.{0}", Account.C_ACCOUNTID));
            sb.Append(" =");
            sb.Append(String.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_ACCOUNTID));
            // The left join keeps rows whose relationship code has no reference entry, leaving the
            // relationship text null. The category test sits in ON so that a code matches only
            // within the account relationship category.
            sb.Append(" LEFT JOIN Reference AccountRef ON");
            sb.Append(String.Format(" UserPermissions.{0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
            sb.Append(" =");
            sb.Append(String.Format(" AccountRef.{0}", Reference.C_CODE));
            sb.Append(" AND");
            sb.Append(String.Format(" AccountRef.{0}", Reference.C_REFERENCECATEGORYID));
            sb.Append(String.Format(" = {0}", ((int)ReferenceType.Incident_Account_Relationship).ToString()));
			
			
            // Same pattern for resource kind and, under the alias reftype, for resource type, each
            // limited to its own reference category.
            sb.Append(" LEFT JOIN Reference ON");
            sb.Append(String.Format(" QualificationDefinition.{0}", QualificationDefinition.C_RESOURCEKIND));
            sb.Append(" =");
            sb.Append(String.Format(" Reference.{0}", Reference.C_CODE));
            sb.Append(" AND");
            sb.Append(String.Format(" Reference.{0}", Reference.C_REFERENCECATEGORYID));
            sb.Append(String.Format(" = {0}", ((int)ReferenceType.ResourceKind).ToString()));
            sb.Append(" LEFT JOIN Reference reftype ON");
            sb.Append(String.Format(" QualificationDefinition.{0}", QualificationDefinition.C_RESOURCETYPE));
            sb.Append(" =");
            sb.Append(String.Format(" reftype.{0}", Reference.C_CODE));
            sb.Append(" AND");
            sb.Append(String.Format(" reftype.{0}", Reference.C_REFERENCECATEGORYID));
            sb.Append(String.Format(" = {0}", ((int)ReferenceType.ResourceType).ToString()));

			return sb.ToString();
		}

		#endregion List Autocomplete

		protected override void ResolvePermissions()
		{
			// Base resolution runs first. Locked rows then have their update and delete flags
			// forced to 0.
			base.ResolvePermissions ();
			if(this.DataTable.Rows.Count > 0)
			{
				bool hasItemsThatCantBeUpdated = false;
                if (this.DataTable != null && this.DataTable.Rows != null && this.DataTable.Rows.Count > 0 && this.DataTable.Columns != null &&
                    this.DataTable.Columns.Contains(QualificationDefinitionViewList2Row.C_LOCKED))
                {
                    int indexOfLocked = this.DataTable.Columns[QualificationDefinitionViewList2Row.C_LOCKED].Ordinal;
                    // int.MinValue marks a permission column that is absent. The row loop runs
                    // only when at least one of the two columns exists, and nothing changes when
                    // there is no Locked column.
                    int indexOfAllowUpdate = int.MinValue;
                    int indexOfAllowDelete = int.MinValue;

                    if (this.DataTable.Columns.Contains(QualificationDefinitionViewList2Row.C_AllowUpdate))
                    {
                        indexOfAllowUpdate = this.DataTable.Columns[QualificationDefinitionViewList2Row.C_AllowUpdate].Ordinal;
                    }

                    if (this.DataTable.Columns.Contains(QualificationDefinitionViewList2Row.C_AllowDelete))
                    {
                        indexOfAllowDelete = this.DataTable.Columns[QualificationDefinitionViewList2Row.C_AllowDelete].Ordinal;
                    }

                    if (indexOfAllowUpdate >= 0 || indexOfAllowDelete >= 0)
                    {
                        for (int i = 0; i < this.DataTable.Rows.Count; i++)
                        {
                            // For a row with Locked true and AllowUpdate 1, AllowUpdate is written
                            // as 0, and AllowDelete is handled the same way. Unlocked rows keep
                            // the values from the query.
                            bool locked = DataUtility.Readbool(this.DataTable.Rows[i][indexOfLocked]);

                            if (locked)
                            {
                                if (indexOfAllowUpdate >= 0)
                                {
                                    hasItemsThatCantBeUpdated = true;
                                    this.DataTable.Rows[i][indexOfAllowUpdate] = 0;
                                }
                                if (indexOfAllowDelete  >= 0)
                                {
                                    hasItemsThatCantBeUpdated = true;
                                    this.DataTable.Rows[i][indexOfAllowDelete] = 0;
                                }
                            }
                        }
                    }

                    if (hasItemsThatCantBeUpdated)
                    {
                        // AcceptChanges commits the overwritten flags so those rows no longer
                        // carry a modified state. It is skipped when nothing was written.
                        this.DataTable.AcceptChanges();
                    }
                }
			}
		}


		//override if there are children tables to filter
		protected override string OverrideFilter(IFilterData f, int parmfiltercount)
		{
			/* if there is a special filter requirement, build the filter string and return it here

				in this case, we want to return rows when the user selects not only records at that level
				but all child records, so we look at the optional IncludeChildren filter field

				build the filter to use TRAX ids rather than org short names
				because there may be child TRAX for same orgs
			 */

			string filterString = null;

			// Returns null unless a filter is given with IncludeChildren set on the organization
			// key or organization name field. Both cases filter this view's OrganizationPK column;
			// they differ only in the organization view column matched against the filter value,
			// PK for the key and Name for the name.
			if (f != null)
			{
				if (f.IncludeChildren)
				{
					if (f.Field == QualificationDefinitionViewList2Row.C_OrganizationPK)
					{
						filterString = this.BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_PK, QualificationDefinitionViewList2Row.C_OrganizationPK, f, parmfiltercount);
					}
					else if (f.Field == QualificationDefinitionViewList2Row.C_OrganizationName)
					{
						filterString = this.BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_Name, QualificationDefinitionViewList2Row.C_OrganizationPK, f, parmfiltercount);
					}

				}
			}

			return filterString;
		}

		/// <summary>
		/// Typed adapter behind Rows. Its indexer wraps the DataRow at the given index in a new row
		/// object and does no bounds check of its own, and its setter calls NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<QualificationDefinitionViewList2Row>
		{
			public TypedReadOnlyTableWrapper(Elledor.DataAccess.Common.Table table)
				:base(table)
			{}

			public override QualificationDefinitionViewList2Row this[int index]
			{
				get { return new QualificationDefinitionViewList2Row(this.Table, this.Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
	}
}
