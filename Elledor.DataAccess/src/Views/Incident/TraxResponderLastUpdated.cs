/*
 * Reads TraxPerson rows joined to their organization, limited to organizations where a given user
 * holds a Person read permission, along with the row-version stamps of the organization, PII,
 * note, image and credential rows linked to each person. The constructor registers display labels,
 * source-column mappings and filters with the base class. BuildFromSelectionString and
 * CustomSelection supply the FROM clause and the computed SalIdentity column, and OverrideFilter
 * turns a LastUpdate filter into an OR across every stamp column. Fill reuses the same FROM clause
 * to list the distinct values of one column. UserID must be set before the FROM clause is built,
 * because the permission subquery embeds it.
 */
namespace Elledor.DataAccess.Views.Incident
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Linq;
	using System.Text;
	using Elledor.DataAccess;
	using Elledor.DataAccess.Common;
	using Elledor.DataAccess.Interface;
	using Elledor.DataAccess.Model.Incident;

	/// <summary>
	/// View over responder change stamps; row access goes through Rows or the indexer, and both
	/// wrap DataTable rows in TraxResponderLastUpdatedRow objects.
	/// </summary>
	public class TraxResponderLastUpdated : IViewBaseClass, IViewList, IViewBase, ITable
	{
		public IList<TraxResponderLastUpdatedRow> Rows
		{
			// Each call builds a new read-only wrapper over this view's current DataTable, so it
			// reflects whatever the last fill loaded.
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		public TraxResponderLastUpdatedRow this[int index]
		{
			get
			{
				// Accepts 0 through Rows.Count - 1; for example, with 3 loaded rows, index 3
				// throws ArgumentOutOfRangeException instead of reaching the DataTable.
				if (0 <= index && index < DataTable.Rows.Count)
					return new TraxResponderLastUpdatedRow(this, DataTable.Rows[index]);
				else
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Registration order matters only in that PostConstructor runs last, after every label,
		/// mapping and filter below has been added.
		/// </summary>
		public TraxResponderLastUpdated()
			: base("Incident", "TraxResponderLastUpdated", TraxResponderLastUpdatedRow.C_OrganizationPK, "TraxResponderLastUpdatedRow")
		{
			this.IdentityColumn = TraxResponderLastUpdatedRow.C_PK;
			// Maps each view column name to the label shown for it; every column constant of the
			// row class appears here once.
			this.TableFields = new Dictionary<string, string>();
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_PK, "PK");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_SalIdentity, "Logical Key");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_OrganizationPK, "Organization PK");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_LastUpdate, "Last Update");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_OrgPKRowVersion, "OrgPK RowVersion");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_OrgPIIRowVersion, "OrgPII RowVersion");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_PIIRowVersion, "PII RowVersion");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_NoteRowVersion, "Note RowVersion");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_ImagePK, "Image PK");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_ImageRowVersion, "Image RowVersion");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_OrgImagePK, "OrgImage PK");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_OrgImageRowVersion, "OrgImage RowVersion");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_CredentialRowVersion, "Credential RowVersion");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_CredentialQualRowVersion, "CredentialQual RowVersion");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_CredentialQualMetricRowVersion, "CredentialQualMetric RowVersion");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_AccountName, "Account Name");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_AccountRelationship, "Account Relationship");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_ROWID, "RowID");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_ROWCREATED, "RowCreated");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_ROWVERSION, "RowVersion");
			this.TableFields.Add(TraxResponderLastUpdatedRow.C_ROWSTATUS, "RowStatus");
			// PK, OrganizationPK and LastUpdate form the default column set.
			this.DefaultColumns.Add(TraxResponderLastUpdatedRow.C_PK);
			this.DefaultColumns.Add(TraxResponderLastUpdatedRow.C_OrganizationPK);
			this.DefaultColumns.Add(TraxResponderLastUpdatedRow.C_LastUpdate);

			this.FilterDateFields.Add(TraxResponderLastUpdatedRow.C_LastUpdate, "DateTime");

			// Each call ties a view column to a source alias and column; the alias text must match
			// an alias used in BuildFromSelectionString, or the generated SQL names a table that
			// is not in the query.
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.TraxIDCol, TraxResponderLastUpdatedRow.C_PK);
			// SalIdentity has no source table, because CustomSelection builds it as an expression;
			// Fill therefore returns an empty list for this field.
			TableFieldNamesAdd(null, new Column(TraxResponderLastUpdatedRow.C_SalIdentity, "String", "@" + TraxResponderLastUpdatedRow.C_SalIdentity, false, 256), TraxResponderLastUpdatedRow.C_SalIdentity);
			// LastUpdate and ROWVERSION both read the TraxPerson row version, so LastUpdate is the
			// person row's own stamp.
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.RowVersionCol, TraxResponderLastUpdatedRow.C_LastUpdate);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.OrgTraxIDCol, TraxResponderLastUpdatedRow.C_OrganizationPK);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.RowIDCol, TraxResponderLastUpdatedRow.C_ROWID);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.RowCreatedCol, TraxResponderLastUpdatedRow.C_ROWCREATED);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.RowVersionCol, TraxResponderLastUpdatedRow.C_ROWVERSION);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.RowStatusCol, TraxResponderLastUpdatedRow.C_ROWSTATUS);
			
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.RowVersionCol, TraxResponderLastUpdatedRow.C_OrgPKRowVersion);
			// TraxPII is the organization's PII row, joined on the organization TraxID.
			TableFieldNamesAdd("TraxPII", TraxPIITable.RowVersionCol, TraxResponderLastUpdatedRow.C_OrgPIIRowVersion);
			// TraxPIIp is a second alias of TraxPII, joined on the person's TraxID.
			TableFieldNamesAdd("TraxPIIp", TraxPIITable.RowVersionCol, TraxResponderLastUpdatedRow.C_PIIRowVersion);
			TableFieldNamesAdd("TraxNote", TraxNoteTable.RowVersionCol, TraxResponderLastUpdatedRow.C_NoteRowVersion);
			TableFieldNamesAdd("TraxImage", TraxImageTable.TraxImageIDCol, TraxResponderLastUpdatedRow.C_ImagePK);
			TableFieldNamesAdd("TraxImage", TraxImageTable.RowVersionCol, TraxResponderLastUpdatedRow.C_ImageRowVersion);
			// TraxImageo is the organization's image, a second alias of TraxImage; plain TraxImage
			// is the person's image.
			TableFieldNamesAdd("TraxImageo", TraxImageTable.TraxImageIDCol, TraxResponderLastUpdatedRow.C_OrgImagePK);
			TableFieldNamesAdd("TraxImageo", TraxImageTable.RowVersionCol, TraxResponderLastUpdatedRow.C_OrgImageRowVersion);
			TableFieldNamesAdd("TraxCredential", TraxCredentialTable.RowVersionCol, TraxResponderLastUpdatedRow.C_CredentialRowVersion);
			TableFieldNamesAdd("TraxCredentialQual", TraxCredentialQualTable.RowVersionCol, TraxResponderLastUpdatedRow.C_CredentialQualRowVersion);
			TableFieldNamesAdd("TraxCredentialQualMetric", TraxCredentialQualMetricTable.RowVersionCol, TraxResponderLastUpdatedRow.C_CredentialQualMetricRowVersion);

			TableFieldNamesAdd("Account", AccountTable.NameCol, TraxResponderLastUpdatedRow.C_AccountName);
			// AccountRef is the Reference alias that turns the permission's account relationship
			// code into its description.
			TableFieldNamesAdd("AccountRef", ReferenceTable.DescriptionCol, TraxResponderLastUpdatedRow.C_AccountRelationship);
			
			// Every stamp column gets a date filter; a filter on LastUpdate is rewritten in
			// OverrideFilter to cover all of them together.
			this.AddFilterNumber(TraxResponderLastUpdatedRow.C_PK, "0");
			this.AddFilterLikeIn(TraxResponderLastUpdatedRow.C_SalIdentity);
			this.AddFilterDate(TraxResponderLastUpdatedRow.C_LastUpdate);
			this.AddFilterDate(TraxResponderLastUpdatedRow.C_OrgPKRowVersion);
			this.AddFilterDate(TraxResponderLastUpdatedRow.C_OrgPIIRowVersion);
			this.AddFilterDate(TraxResponderLastUpdatedRow.C_PIIRowVersion);
			this.AddFilterDate(TraxResponderLastUpdatedRow.C_NoteRowVersion);
			this.AddFilterDate(TraxResponderLastUpdatedRow.C_ImageRowVersion);
			this.AddFilterDate(TraxResponderLastUpdatedRow.C_OrgImageRowVersion);
			this.AddFilterDate(TraxResponderLastUpdatedRow.C_CredentialRowVersion);
			this.AddFilterDate(TraxResponderLastUpdatedRow.C_CredentialQualRowVersion);
			this.AddFilterDate(TraxResponderLastUpdatedRow.C_CredentialQualMetricRowVersion);
			this.AddFilterLikeIn(TraxResponderLastUpdatedRow.C_AccountName, "");
			this.AddFilterLikeIn(TraxResponderLastUpdatedRow.C_AccountRelationship, "");
			PostConstructor();
		}

		/// <summary>
		/// Returns the sorted distinct values of one mapped column for the rows visible to userID,
		/// optionally narrowed to values beginning with startsWith; it replaces the view's select
		/// and where text and refills its DataTable.
		/// </summary>
		public List<string> Fill(string field, int userID,  string startsWith)
		{
			// Set before BuildFromSelectionString runs, since the permission subquery writes this
			// value into its WHERE clause.
			UserID = userID;

			List<string> result = new List<string>();
			string strColumnName = null;
			string strColumnSortName = null;

			// An unmapped field, or one with no source table such as SalIdentity, leaves
			// strColumnName null and ends in an empty list.
			if (TableFieldNames.ContainsKey(field))
            {
				if (string.IsNullOrEmpty(TableFieldNames[field].SourceTable))
				{ 
				}
				else
                {
					// Produces alias-qualified names, for example TraxImageo with its image id
					// column becomes "TraxImageo.<column>", matching the alias in the FROM clause.
					strColumnName =  string.Format("{0}.{1}", TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name);
                }
            }

			if (string.IsNullOrEmpty(strColumnName))
				return result;

			// Nothing above assigns a separate sort name, so selection and ORDER BY always use the
			// same column.
			if (strColumnSortName == null)
				strColumnSortName = strColumnName;

			Recycle();

			StringBuilder strBuilder = new StringBuilder();
			// Builds "SELECT Distinct <alias>.<column> AS ItemValue" followed by the full FROM
			// clause; DISTINCT collapses the duplicates the left joins produce.
			strBuilder.Append(string.Format("SELECT Distinct {0} AS ItemValue", strColumnSortName));
			strBuilder.Append(BuildFromSelectionString());
			base.SelectCommandText = strBuilder.ToString();

			StringBuilder strFilterWhereBuilder = new StringBuilder();

			if (!string.IsNullOrEmpty(startsWith))
			{
				// The prefix is applied only when the field's registered filter lists a STARTWITH
				// operation; otherwise startsWith is ignored and all values are returned.
				if (FilterFields.ContainsKey(field))
				{
					if (Array.IndexOf(FilterFields[field].Operations, "STARTWITH") >= 0)
					{
						// The value is bound as a parameter, with "%" appended, so that "Sm"
						// matches every value starting with "Sm".
						Parameter p = new Parameter(strColumnName, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
						AddSelectParameter(p);
						strFilterWhereBuilder.Append(" Where ");
						strFilterWhereBuilder.Append(p.Clause);
					}
				}
			}

			// ORDER BY is appended whether or not a WHERE clause was added, so the where text
			// never starts empty.
			strFilterWhereBuilder.Append(string.Format(" ORDER BY {0}", strColumnName));

			base.SelectWhereText = strFilterWhereBuilder.ToString();

			base.Fill();

			if (base.DataTable.Rows.Count > 0)
			{
				foreach (DataRow row in base.DataTable.Rows)
				{
					// Column 0 is ItemValue, the only selected column.
					result.Add(DataUtility.ReadString(row[0]));
				}
			}

			return result;
		}

		/// <summary>
		/// Supplies a SQL expression for columns with no plain source; only SalIdentity has one,
		/// and null is returned for every other field.
		/// </summary>
		protected override string CustomSelection(string field)
		{
			if (field == TraxResponderLastUpdatedRow.C_SalIdentity)
				return string.Format(" '0' + CHAR(9) + '4' + CHAR(9) + tprc.Code + CHAR(9) + TraxOrganization.{1} + CHAR(9) + TraxOrganization.{2} + CHAR(9) + TraxOrganization.{3} + CHAR(9) + TraxPerson.{4} AS {0}", field, TraxOrganization.C_STATETERRITORYCODE, TraxOrganization.C_TYPECODE, TraxOrganization.C_IDENTITYCODE, TraxPerson.C_IDENTITYCODE);
			return null;
		}

		/// <summary>
		/// Builds the shared FROM clause; the tpr and tprc aliases used by CustomSelection and the
		/// TraxPIIp, TraxImageo and AccountRef aliases used by the mappings are all defined here.
		/// </summary>
		protected override string BuildFromSelectionString()
		{
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.Append(" FROM");
			strBuilder.Append(" TraxPerson");
			strBuilder.Append(" INNER JOIN TraxOrganization ON");
			strBuilder.Append(string.Format(" TraxPerson.{0}", TraxPerson.C_ORGTRAXID));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));
			strBuilder.Append(" INNER JOIN");
			// The permission subquery keeps only this user's Person-type rows with ItemRead = 1
			// and groups them, so each organization, relationship and type combination appears
			// once, with its bit flags cast to INT so MAX can combine them.
			strBuilder.Append(string.Format(" (select {0}", UserPermissions.C_USERID));
			strBuilder.Append(string.Format(", {0}", UserPermissions.C_ORGTRAXID));
			strBuilder.Append(string.Format(", {0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
			strBuilder.Append(string.Format(", {0}", UserPermissions.C_TYPECODE));
			strBuilder.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMREAD));
			strBuilder.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMUPDATE));
			strBuilder.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMDELETE));
			strBuilder.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMPRINT));
			strBuilder.Append(" from UserPermissions ");
			strBuilder.Append(string.Format(" where {0} = {1} and {2} = {3} and {4} = {5}", UserPermissions.C_USERID, UserID, UserPermissions.C_TYPECODE, ((int)Reference.RefTraxTypeCode.Person).ToString(), UserPermissions.C_ITEMREAD, 1));
			strBuilder.Append(string.Format("  group by  {0}, {1}, {2}, {3}", UserPermissions.C_USERID, UserPermissions.C_ORGTRAXID, UserPermissions.C_ACCOUNTRELATIONSHIP, UserPermissions.C_TYPECODE));
			strBuilder.Append(") UserPermissions");
			strBuilder.Append(" ON");
			strBuilder.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));
			// Inner joins to the organization's account and Account mean an organization without
			// an account link yields no rows.
			strBuilder.Append(" INNER JOIN TraxOrganizationAccount ON");
			strBuilder.Append(string.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_TRAXID));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));
			strBuilder.Append(" INNER JOIN Account ON");
			strBuilder.Append(string.Format(" Account.{0}", Account.C_ACCOUNTID));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_ACCOUNTID));
			
			// A left join, so a relationship code with no AccountTrax reference still keeps the
			// row, with a null AccountRelationship.
			strBuilder.Append(" LEFT JOIN Reference AccountRef ON");
			strBuilder.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" AccountRef.{0}", Reference.C_CODE));
			strBuilder.Append(" AND");
			strBuilder.Append(string.Format(" AccountRef.{0}", Reference.C_REFERENCECATEGORYID));
			strBuilder.Append(string.Format(" = {0}", ((int)Reference.RefCategoryID.AccountTrax).ToString()));

			// The remaining left joins keep persons with no PII, notes, images or credentials; a
			// person with several matches in any of them appears once for each combination.
			strBuilder.Append(" LEFT JOIN TraxPII ON");
			strBuilder.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" TraxPII.{0}", TraxPII.C_TRAXID));

			strBuilder.Append(" LEFT JOIN TraxPII TraxPIIp ON");
			strBuilder.Append(string.Format(" TraxPerson.{0}", TraxPerson.C_TRAXID));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" TraxPIIp.{0}", TraxPII.C_TRAXID));

			strBuilder.Append(" LEFT JOIN TraxNote ON");
			strBuilder.Append(string.Format(" TraxPerson.{0}", TraxPerson.C_TRAXID));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" TraxNote.{0}", TraxNote.C_TRAXID));

			strBuilder.Append(" LEFT JOIN TraxImage ON");
			strBuilder.Append(string.Format(" TraxPerson.{0}", TraxPerson.C_TRAXID));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" TraxImage.{0}", TraxImage.C_TRAXID));

			strBuilder.Append(" LEFT JOIN TraxImage TraxImageo ON");
			strBuilder.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" TraxImageo.{0}", TraxImage.C_TRAXID));

			// Credentials are matched on both the person and the organization, so only credentials
			// recorded under the person's current organization count.
			strBuilder.Append(" LEFT JOIN TraxCredential ON");
			strBuilder.Append(string.Format(" TraxPerson.{0}", TraxPerson.C_TRAXID));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" TraxCredential.{0}", TraxCredential.C_TRAXID));
			strBuilder.Append(" AND");
			strBuilder.Append(string.Format(" TraxPerson.{0}", TraxPerson.C_ORGTRAXID));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" TraxCredential.{0}", TraxCredential.C_ORGTRAXID));

			strBuilder.Append(" LEFT JOIN TraxCredentialQual ON");
			strBuilder.Append(string.Format(" TraxCredential.{0}", TraxCredential.C_TRAXCREDENTIALID));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" TraxCredentialQual.{0}", TraxCredentialQual.C_TRAXCREDENTIALID));
	
			strBuilder.Append(" LEFT JOIN TraxCredentialQualMetric ON");
			strBuilder.Append(string.Format(" TraxCredentialQual.{0}", TraxCredentialQual.C_TRAXCREDENTIALQUALID));
			strBuilder.Append(" =");
			strBuilder.Append(string.Format(" TraxCredentialQualMetric.{0}", TraxCredentialQualMetric.C_TRAXCREDENTIALQUALID));

			// These inner joins drop any organization whose state territory code has no Reference
			// row in category 2 or whose reference has no parent row.
			strBuilder.Append(" inner join Reference tpr on TraxOrganization.StateTerritoryCode = tpr.Code and tpr.ReferenceCategoryID = 2");
			strBuilder.Append(" inner join Reference tprc on tpr.ParentReferenceID = tprc.ReferenceID");
			return strBuilder.ToString();
		}

		/// <summary>
		/// For a LastUpdate filter, returns one parenthesised OR clause across all ten stamp
		/// columns, registering a parameter for each; for a null f or any other field it returns
		/// null.
		/// </summary>
		protected override string OverrideFilter(IFilterData f, int parmfiltercount)
		{
			string filter = null;
			string filters = null;
			if (f != null)
			{
				if (f.Field == TraxResponderLastUpdatedRow.C_LastUpdate)
				{
					// An operation outside EQ, GT, GTE, LT and LTE falls back to GTE, so a
					// LIKE-style operation on LastUpdate becomes "changed on or after".
					if (Array.IndexOf(new string[]{"EQ", "GT", "GTE", "LT", "LTE"}, f.Operation) < 0)
						f.Operation = "GTE";
					string[] cols;
					filters = string.Empty;
					// LastUpdate must stay first in this array: the loop below omits the " or "
					// separator only for that column.
					cols = new string[]{TraxResponderLastUpdatedRow.C_LastUpdate
											, TraxResponderLastUpdatedRow.C_OrgPKRowVersion
											, TraxResponderLastUpdatedRow.C_OrgPIIRowVersion
											, TraxResponderLastUpdatedRow.C_PIIRowVersion
											, TraxResponderLastUpdatedRow.C_NoteRowVersion
											, TraxResponderLastUpdatedRow.C_ImageRowVersion
											, TraxResponderLastUpdatedRow.C_OrgImageRowVersion
											, TraxResponderLastUpdatedRow.C_CredentialRowVersion
											, TraxResponderLastUpdatedRow.C_CredentialQualRowVersion
											, TraxResponderLastUpdatedRow.C_CredentialQualMetricRowVersion
										};
					foreach (string col in cols)
					{
						// The same filter object is reused, with only its field changed; on return
						// f holds the last column and any rewritten operation.
						f.Field = col;
						Parameter p = base.BuildParameter(f, parmfiltercount);
						AddSelectParameter(p);
						if (!col.Equals(TraxResponderLastUpdatedRow.C_LastUpdate))
							filters += " or ";
						filters += p.Clause;
					}
					// For GT with a given date, the result is "(LastUpdate clause or
					// OrgPKRowVersion clause or ... or CredentialQualMetricRowVersion clause)",
					// matching a row when any linked stamp passes.
					filter = "(" + filters + ")";
				}
			}
			return filter;
		}

		/// <summary>
		/// Read-only list adapter returned by Rows; setting an element calls NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxResponderLastUpdatedRow>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{}
			public override TraxResponderLastUpdatedRow this[int index]
			{
				// Unlike the view's indexer there is no range check here, so a bad index fails
				// inside the DataTable's row collection.
				get { return new TraxResponderLastUpdatedRow(this.Table, this.Table.DataTable.Rows[index]); }
				set { ReadOnlyTableWrapper<TraxResponderLastUpdatedRow>.NotSupported(); }
			}
		}
	}

	/// <summary>
	/// Typed accessor over one DataRow of the view; each property reads its column through GetField
	/// with the fallback given as the second argument.
	/// </summary>
	public class TraxResponderLastUpdatedRow : Row
	{
		public TraxResponderLastUpdatedRow(Table view, DataRow row)
			: base(view, row)
		{}
		/// <summary>
		/// These names must match the column aliases the view's SELECT produces, since GetField,
		/// TableFields and the filters all look columns up by them.
		/// </summary>
		public static readonly string C_PK = "PK";
		public static readonly string C_SalIdentity = "SalIdentity";
		public static readonly string C_OrganizationPK = "OrganizationPK";
		public static readonly string C_LastUpdate = "LastUpdate";

		public static readonly string C_OrgPKRowVersion = "OrgPKRowVersion";
		public static readonly string C_OrgPIIRowVersion = "OrgPIIRowVersion";
		public static readonly string C_PIIRowVersion = "PIIRowVersion";
		public static readonly string C_NoteRowVersion = "NoteRowVersion";
		public static readonly string C_ImageRowVersion = "ImageRowVersion";
		public static readonly string C_ImagePK = "ImagePK";
		public static readonly string C_OrgImageRowVersion = "OrgImageRowVersion";
		public static readonly string C_OrgImagePK = "OrgImagePK";
		public static readonly string C_CredentialRowVersion = "CredentialRowVersion";
		public static readonly string C_CredentialQualRowVersion = "CredentialQualRowVersion";
		public static readonly string C_CredentialQualMetricRowVersion = "CredentialQualMetricRowVersion";

		public static readonly string C_AccountName = "AccountName";
		public static readonly string C_AccountRelationship = "AccountRelationship";
				
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		
		public int PK
		{
			// int.MinValue is the fallback for every integer key, including ImagePK and
			// OrgImagePK, which come from left joins.
			get { return this.GetField<int>(C_PK, int.MinValue); }
		}

		public string SalIdentity
		{
			get { return this.GetField<string>(C_SalIdentity, string.Empty); }
		}

		public DateTime LastUpdate
		{
			// LastUpdate is the person row's own version; the other RowVersion properties belong
			// to the joined rows and use DateTime.MinValue as their fallback.
			get { return this.GetField<DateTime>(C_LastUpdate, DateTime.MinValue); }
		}
		
		public int OrganizationPK
		{
			get { return this.GetField<int>(C_OrganizationPK, int.MinValue); }
		}

		public int ImagePK
		{
			get { return this.GetField<int>(C_ImagePK, int.MinValue); }
		}

		public int OrgImagePK
		{
			get { return this.GetField<int>(C_OrgImagePK, int.MinValue); }
		}

		public DateTime OrgPKRowVersion
		{
			get { return this.GetField<DateTime>(C_OrgPKRowVersion, DateTime.MinValue); }
		}

		public DateTime OrgPIIRowVersion
		{
			get { return this.GetField<DateTime>(C_OrgPIIRowVersion, DateTime.MinValue); }
		}

		public DateTime PIIRowVersion
		{
			get { return this.GetField<DateTime>(C_PIIRowVersion, DateTime.MinValue); }
		}

		public DateTime NoteRowVersion
		{
			get { return this.GetField<DateTime>(C_NoteRowVersion, DateTime.MinValue); }
		}

		public DateTime ImageRowVersion
		{
			get { return this.GetField<DateTime>(C_ImageRowVersion, DateTime.MinValue); }
		}

		public DateTime OrgImageRowVersion
		{
			get { return this.GetField<DateTime>(C_OrgImageRowVersion, DateTime.MinValue); }
		}

		public DateTime CredentialRowVersion
		{
			get { return this.GetField<DateTime>(C_CredentialRowVersion, DateTime.MinValue); }
		}

		public DateTime CredentialQualRowVersion
		{
			get { return this.GetField<DateTime>(C_CredentialQualRowVersion, DateTime.MinValue); }
		}

		public DateTime CredentialQualMetricRowVersion
		{
			get { return this.GetField<DateTime>(C_CredentialQualMetricRowVersion, DateTime.MinValue); }
		}

		public string AccountName
		{
			get { return this.GetField<string>(C_AccountName, string.Empty); }
		}

		public string AccountRelationship
		{
			get { return this.GetField<string>(C_AccountRelationship, string.Empty); }
		}

		public override Guid RowID
		{
			get { return this.GetField<Guid>(C_ROWID, Guid.Empty); }
		}

		public override DateTime RowCreated
		{
			get { return this.GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
		}

		public override DateTime RowVersion
		{
			get { return this.GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
		}

		public override string RowStatus
		{
			get { return this.GetField<string>(C_ROWSTATUS, string.Empty); }
		}

		/// <summary>
		/// Writes every column as " | Name=value" after a fixed label, in the order below, with
		/// fallbacks printed as-is.
		/// </summary>
		public override string ToString()
		{
			StringBuilder b = new StringBuilder();
			b.Append("TraxResponderLastUpdated Row");
			b.Append(" | " + C_PK + "=");
			b.Append(PK);
			b.Append(" | " + C_SalIdentity + "=");
			b.Append(SalIdentity);
			b.Append(" | " + C_LastUpdate + "=");
			b.Append(LastUpdate);
			b.Append(" | " + C_OrganizationPK + "=");
			b.Append(OrganizationPK);
			b.Append(" | " + C_OrgPKRowVersion + "=");
			b.Append(OrgPKRowVersion);
			b.Append(" | " + C_OrgPIIRowVersion + "=");
			b.Append(OrgPIIRowVersion);
			b.Append(" | " + C_PIIRowVersion + "=");
			b.Append(PIIRowVersion);
			b.Append(" | " + C_NoteRowVersion + "=");
			b.Append(NoteRowVersion);
			b.Append(" | " + C_ImagePK + "=");
			b.Append(ImagePK);
			b.Append(" | " + C_ImageRowVersion + "=");
			b.Append(ImageRowVersion);
			b.Append(" | " + C_OrgImagePK + "=");
			b.Append(OrgImagePK);
			b.Append(" | " + C_OrgImageRowVersion + "=");
			b.Append(OrgImageRowVersion);
			b.Append(" | " + C_CredentialRowVersion + "=");
			b.Append(CredentialRowVersion);
			b.Append(" | " + C_CredentialQualRowVersion + "=");
			b.Append(CredentialQualRowVersion);
			b.Append(" | " + C_CredentialQualMetricRowVersion + "=");
			b.Append(CredentialQualMetricRowVersion);
			b.Append(" | " + C_AccountName + "=");
			b.Append(AccountName);
			b.Append(" | " + C_AccountRelationship + "=");
			b.Append(AccountRelationship);

			b.Append(" | " + C_ROWID + "=");
			b.Append(RowID);
			b.Append(" | " + C_ROWCREATED + "=");
			b.Append(RowCreated);
			b.Append(" | " + C_ROWVERSION + "=");
			b.Append(RowVersion);
			b.Append(" | " + C_ROWSTATUS + "=");
			b.Append(RowStatus);
			return b.ToString();
		}
	}
}
