/*
 * Defines a read-only responder list view over TraxPerson rows. It maps each view column to a
 * display label, a source table column and a filter kind, then builds its SQL FROM clause on
 * demand. BuildFromSelectionString always joins the person's organization, the current user's
 * read-permitted UserPermissions rows, the organization's accounts and the resource state; it adds
 * the other joins only when SelectedColumns is null or names a column that needs them.
 * CustomSelection and the resolve helpers supply select expressions for columns with no source
 * table, emitting null placeholders for unselected ones so their joins can be left out. Fill
 * reuses the same FROM clause to return the distinct values of one column, and the securitycontext
 * field ties driver license access to the permission type checked in the join.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Data;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;
using BaseClass = Elledor.DataAccess.Model.Incident.TraxPerson;

namespace Elledor.DataAccess.Views.Incident
{
	public class TraxResponderViewList2 : IViewBaseClass
	{
		/// <summary>
		/// Permission type code written into the UserPermissions subquery of
		/// BuildFromSelectionString. It starts as Responder and is switched to Registration by
		/// Fill, CustomSelection or BuildFromSelectionString whenever the driver license column is
		/// involved. No code here sets it back, so later queries from the same instance keep using
		/// Registration.
		/// </summary>
		private int securitycontext = (int) SecurityContext.Responder;

		/// <summary>
		/// Chains to the default constructor first, so all column, filter and type setup is
		/// complete before AllowCreate is set.
		/// </summary>
		public TraxResponderViewList2(bool allowCreate) : this()
		{
			AllowCreate = allowCreate;
		}

		// default constructor
		public TraxResponderViewList2() : 
			base(
			"Incident",
			"TraxResponderViewList2",
			            TraxResponderViewList2Row.C_ORGANIZATIONPK,
			            "TraxResponderViewList2Row",
			            TraxResponderViewList2Row.C_QUALIFICATIONS
			)
		{
			// key
			IdentityColumn = TraxResponderViewList2Row.C_PK;

			// Column names for display (add, edit, delete)
            this.TableFields = new Dictionary<string, string>();
			// Keys are the view column constants and values are the labels shown to users;
			// Dictionary.Add throws on a duplicate key, so each column constant may appear only
			// once in this list.
			TableFields.Add(TraxResponderViewList2Row.C_PK, "PK");
			TableFields.Add(TraxResponderViewList2Row.C_CLASS, "Class");
			TableFields.Add(TraxResponderViewList2Row.C_FIRSTNAME, "First Name");
			TableFields.Add(TraxResponderViewList2Row.C_IDENTITYCODE, "ID");
			TableFields.Add(TraxResponderViewList2Row.C_LASTNAME, "Last Name");
			TableFields.Add(TraxResponderViewList2Row.C_MIDDLENAME, "Middle Name");
			TableFields.Add(TraxResponderViewList2Row.C_NAMESUFFIX, "Suffix");
			TableFields.Add(TraxResponderViewList2Row.C_NAMETITLE, "Title");
			TableFields.Add(TraxResponderViewList2Row.C_FIRSTLASTNAME, "First Last Name");
			TableFields.Add(TraxResponderViewList2Row.C_ORGANIZATIONPK, "Organization PK");
			TableFields.Add(TraxResponderViewList2Row.C_ORGANIZATIONIDENTITYCODE,
				"Organization ID");
			TableFields.Add(TraxResponderViewList2Row.C_ORGANIZATIONNAME, "Organization Name");
			TableFields.Add(TraxResponderViewList2Row.C_ORGANIZATIONSTATETERRITORYCODE,
				"Organization State");
			TableFields.Add(TraxResponderViewList2Row.C_ORGANIZATIONTYPECODE,
				"Organization Type Code");
			TableFields.Add(TraxResponderViewList2Row.C_ORGANIZATIONTYPE, "Organization Type");
			TableFields.Add(TraxResponderViewList2Row.C_CREDENTIALISSUEDATE, "Issue Date");
			TableFields.Add(TraxResponderViewList2Row.C_CREDENTIALEXPIRATIONDATE, "Expire Date");
			TableFields.Add(TraxResponderViewList2Row.C_CREDENTIALCOPIES, "Print Copies");
			TableFields.Add(TraxResponderViewList2Row.C_HIREDATE, "Hire Date");
			TableFields.Add(TraxResponderViewList2Row.C_TERMINATIONDATE, "Termination Date");
			TableFields.Add(TraxResponderViewList2Row.C_RANK, "Rank");
			TableFields.Add(TraxResponderViewList2Row.C_STATUS, "Status");
			TableFields.Add(TraxResponderViewList2Row.C_QUALIFICATIONS, "Qualifications");
			TableFields.Add(TraxResponderViewList2Row.C_RESOURCESTATECODE, "Resource State Code");
			TableFields.Add(TraxResponderViewList2Row.C_RESOURCESTATEDESCRIPTION, "Resource State");
			TableFields.Add(TraxResponderViewList2Row.C_AllowUpdate, "Allow Update");
			TableFields.Add(TraxResponderViewList2Row.C_AllowDelete, "Allow Delete");
			TableFields.Add(TraxResponderViewList2Row.C_AllowPrint, "Allow Print");
			TableFields.Add(TraxResponderViewList2Row.C_ROWID, "RowID");
			TableFields.Add(TraxResponderViewList2Row.C_ROWCREATED, "RowCreated");
			TableFields.Add(TraxResponderViewList2Row.C_ROWVERSION, "RowVersion");
			TableFields.Add(TraxResponderViewList2Row.C_ROWSTATUS, "RowStatus");
			TableFields.Add(TraxResponderViewList2Row.C_UserPK, "User PK");
			TableFields.Add(TraxResponderViewList2Row.C_Username, "Username");
			TableFields.Add(TraxResponderViewList2Row.C_AccountName, "Account Name");
			TableFields.Add(TraxResponderViewList2Row.C_AccountRelationship, "Account Relationship");
			TableFields.Add(TraxResponderViewList2Row.C_DriverLicenseNumber, "Drivers License");

			// default display columns
			this.DefaultColumns.Add(TraxResponderViewList2Row.C_LASTNAME);
			// Only these five columns are shown by default; every other column in TableFields
			// stays available for explicit selection.
			this.DefaultColumns.Add(TraxResponderViewList2Row.C_FIRSTNAME);
			this.DefaultColumns.Add(TraxResponderViewList2Row.C_IDENTITYCODE);
			this.DefaultColumns.Add(TraxResponderViewList2Row.C_RANK);
			this.DefaultColumns.Add(TraxResponderViewList2Row.C_ORGANIZATIONNAME);

			// date filter
			this.FilterDateFields.Add(TraxResponderViewList2Row.C_CREDENTIALEXPIRATIONDATE, "Date");
			// The four credential and employment dates are the only date-filtered fields; each
			// also gets an AddFilterDate entry below and a Date type after PostConstructor.
			this.FilterDateFields.Add(TraxResponderViewList2Row.C_CREDENTIALISSUEDATE, "Date");
			this.FilterDateFields.Add(TraxResponderViewList2Row.C_HIREDATE, "Date");
			this.FilterDateFields.Add(TraxResponderViewList2Row.C_TERMINATIONDATE, "Date");

			// Each call links a view column to its source table and column. A null table name
			// marks a column whose select expression is not a plain Table.Column, and Fill and
			// CustomSelection build those by hand using the join aliases of
			// BuildFromSelectionString.
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.TraxIDCol, TraxResponderViewList2Row.C_PK);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.ClassCol, TraxResponderViewList2Row.C_CLASS);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.FirstNameCol,
				TraxResponderViewList2Row.C_FIRSTNAME);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.IdentityCodeCol,
				TraxResponderViewList2Row.C_IDENTITYCODE);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.LastNameCol,
				TraxResponderViewList2Row.C_LASTNAME);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.MiddleNameCol,
				TraxResponderViewList2Row.C_MIDDLENAME);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.NameSuffixCol,
				TraxResponderViewList2Row.C_NAMESUFFIX);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.NameTitleCol,
				TraxResponderViewList2Row.C_NAMETITLE);
			// First Last Name has no single source column; Fill and CustomSelection build it by
			// joining the first and last name with a space.
			TableFieldNamesAdd(null, TraxPersonTable.FirstNameCol,
				TraxResponderViewList2Row.C_FIRSTLASTNAME);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.OrgTraxIDCol,
				TraxResponderViewList2Row.C_ORGANIZATIONPK);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.RowIDCol, TraxResponderViewList2Row.C_ROWID);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.RowCreatedCol,
				TraxResponderViewList2Row.C_ROWCREATED);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.RowVersionCol,
				TraxResponderViewList2Row.C_ROWVERSION);
			TableFieldNamesAdd("TraxPerson", TraxPersonTable.RowStatusCol,
				TraxResponderViewList2Row.C_ROWSTATUS);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IdentityCodeCol,
				TraxResponderViewList2Row.C_ORGANIZATIONIDENTITYCODE);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol,
				TraxResponderViewList2Row.C_ORGANIZATIONNAME);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.StateTerritoryCodeCol,
				TraxResponderViewList2Row.C_ORGANIZATIONSTATETERRITORYCODE);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TypeCodeCol,
				TraxResponderViewList2Row.C_ORGANIZATIONTYPECODE);
			// Organization type, status, resource state description and account relationship all
			// read the Reference description column, each through a different join alias
			// (Reference, rstatus, rresourcestate, AccountRef) chosen in CustomSelection and Fill.
			TableFieldNamesAdd(null, ReferenceTable.DescriptionCol,
				TraxResponderViewList2Row.C_ORGANIZATIONTYPE);
			// Credential columns use a null table because TraxCredential is joined only when one
			// of them, the status, or the qualification details is needed.
			TableFieldNamesAdd(null, TraxCredentialTable.ExpireDateCol,
				TraxResponderViewList2Row.C_CREDENTIALEXPIRATIONDATE);
			TableFieldNamesAdd(null, TraxCredentialTable.HireDateCol,
				TraxResponderViewList2Row.C_HIREDATE);
			TableFieldNamesAdd(null, TraxCredentialTable.IssueDateCol,
				TraxResponderViewList2Row.C_CREDENTIALISSUEDATE);
			TableFieldNamesAdd(null, TraxCredentialTable.PrintCountCol,
				TraxResponderViewList2Row.C_CREDENTIALCOPIES);
			TableFieldNamesAdd(null, TraxCredentialTable.RankCol, TraxResponderViewList2Row.C_RANK);
			// Qualifications has no case in CustomSelection; only Fill resolves it, to the
			// QualificationDefinition code column, and its joins depend on
			// IncludeQualificationDetails rather than on SelectedColumns.
			TableFieldNamesAdd(null, QualificationDefinitionTable.CodeCol,
				TraxResponderViewList2Row.C_QUALIFICATIONS);
			TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, TraxResponderViewList2Row.C_STATUS);
			TableFieldNamesAdd(null, TraxCredentialTable.TerminationDateCol,
				TraxResponderViewList2Row.C_TERMINATIONDATE);
			// ResourceState is always joined, so its code can use a plain table-qualified name.
			TableFieldNamesAdd("ResourceState", ResourceStateTable.ResourceStateCodeCol,
				TraxResponderViewList2Row.C_RESOURCESTATECODE);
			TableFieldNamesAdd(null, ReferenceTable.DescriptionCol,
				TraxResponderViewList2Row.C_RESOURCESTATEDESCRIPTION);
			TableFieldNamesAdd(null, UserTable.UserIDCol, TraxResponderViewList2Row.C_UserPK);
			TableFieldNamesAdd(null, UserTable.UsernameCol,
				TraxResponderViewList2Row.C_Username);
			TableFieldNamesAdd("Account", AccountTable.NameCol,
				TraxResponderViewList2Row.C_AccountName);
			TableFieldNamesAdd(null, ReferenceTable.DescriptionCol,
				TraxResponderViewList2Row.C_AccountRelationship);
			// The permission flags come from the aliased UserPermissions subquery, where each one
			// is the MAX of the flag cast to int across the user's grouped permission rows.
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemUpdateCol,
				TraxResponderViewList2Row.C_AllowUpdate);
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemDeleteCol,
				TraxResponderViewList2Row.C_AllowDelete);
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemPrintCol,
			                   TraxResponderViewList2Row.C_AllowPrint);
			// The driver license number is an attribute row, matched in the join by the literal
			// setting name DriverLicenseNumber.
			TableFieldNamesAdd(null, TraxAttributeTable.ValueCol,
				TraxResponderViewList2Row.C_DriverLicenseNumber);

			// Filter evaluation data
			AddFilterNumber(TraxResponderViewList2Row.C_PK, "0");
			// Text columns get LIKE/IN filters with an empty default, numeric keys get a number
			// filter defaulting to "0", dates get a date filter with no default, and the
			// permission flags get an equality filter.
			AddFilterLikeIn(TraxResponderViewList2Row.C_CLASS, "");
			AddFilterLikeIn(TraxResponderViewList2Row.C_FIRSTNAME, "");
			AddFilterLikeIn(TraxResponderViewList2Row.C_IDENTITYCODE, "");
			AddFilterLikeIn(TraxResponderViewList2Row.C_LASTNAME, "");
			AddFilterLikeIn(TraxResponderViewList2Row.C_MIDDLENAME, "");
			AddFilterLikeIn(TraxResponderViewList2Row.C_NAMESUFFIX, "");
			AddFilterLikeIn(TraxResponderViewList2Row.C_NAMETITLE, "");
			AddFilterLikeIn(TraxResponderViewList2Row.C_FIRSTLASTNAME, "");
			// The extra true argument is given only to organization PK and organization name, the
			// same two fields for which OverrideFilter builds an include-children clause.
			AddFilterNumber(TraxResponderViewList2Row.C_ORGANIZATIONPK, "0", true);
			AddFilterLikeIn(TraxResponderViewList2Row.C_ORGANIZATIONIDENTITYCODE, "");
			AddFilterLikeIn(TraxResponderViewList2Row.C_ORGANIZATIONNAME, "", true);
			AddFilterLikeIn(TraxResponderViewList2Row.C_ORGANIZATIONSTATETERRITORYCODE, "");
			AddFilterLikeIn(TraxResponderViewList2Row.C_ORGANIZATIONTYPECODE, "");
			AddFilterLikeIn(TraxResponderViewList2Row.C_ORGANIZATIONTYPE, "");
			AddFilterDate(TraxResponderViewList2Row.C_CREDENTIALEXPIRATIONDATE, null);
			AddFilterDate(TraxResponderViewList2Row.C_HIREDATE, null);
			AddFilterDate(TraxResponderViewList2Row.C_CREDENTIALISSUEDATE, null);
			AddFilterNumber(TraxResponderViewList2Row.C_CREDENTIALCOPIES, "0");
			AddFilterLikeIn(TraxResponderViewList2Row.C_RANK, "");
			AddFilterLikeIn(TraxResponderViewList2Row.C_STATUS, "");
			AddFilterDate(TraxResponderViewList2Row.C_TERMINATIONDATE, null);
			AddFilterNumber(TraxResponderViewList2Row.C_RESOURCESTATECODE, "0");
			AddFilterLikeIn(TraxResponderViewList2Row.C_RESOURCESTATEDESCRIPTION, "");
			AddFilterNumber(TraxResponderViewList2Row.C_UserPK, "0");
			AddFilterLikeIn(TraxResponderViewList2Row.C_Username, "");
			AddFilterLikeIn(TraxResponderViewList2Row.C_AccountName, "");
			AddFilterLikeIn(TraxResponderViewList2Row.C_AccountRelationship, "");
			AddFilterEqual(TraxResponderViewList2Row.C_AllowUpdate, null);
			AddFilterEqual(TraxResponderViewList2Row.C_AllowDelete, null);
			AddFilterEqual(TraxResponderViewList2Row.C_AllowPrint, null);
			// Qualifications uses its own inclusive LIKE filter and takes no default value.
			AddFilterLikeInclusive(TraxResponderViewList2Row.C_QUALIFICATIONS);
			AddFilterLikeIn(TraxResponderViewList2Row.C_DriverLicenseNumber, "");

			PostConstructor();

			// These Date types are assigned after PostConstructor returns, so they take effect
			// over anything it sets for these four columns.
			this.TableFieldTypes[TraxResponderViewList2Row.C_CREDENTIALEXPIRATIONDATE] = "Date";
			this.TableFieldTypes[TraxResponderViewList2Row.C_CREDENTIALISSUEDATE] = "Date";
			this.TableFieldTypes[TraxResponderViewList2Row.C_TERMINATIONDATE] = "Date";
			this.TableFieldTypes[TraxResponderViewList2Row.C_HIREDATE] = "Date";

			return;
		}

		// DataRow read, change, and output are done through the tablewrapper
		public IList<TraxResponderViewList2Row> Rows
		{
            // Each read creates a fresh wrapper over this table, and each wrapper index creates a
            // fresh row object, so nothing is cached between reads.
            get { return new TypedReadOnlyTableWrapper(this); }            
		}

        /// <summary>
        /// Typed read-only list adapter. Writes through its indexer go to NotSupported, and reads
        /// do no range check of their own, leaving an out-of-range index to DataTable.Rows.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxResponderViewList2Row>
        {
	        public TypedReadOnlyTableWrapper(Table table) : base(table)
	        {
	        }

	        public override TraxResponderViewList2Row this[int index]
	        {
		        get { return new TraxResponderViewList2Row(Table, Table.DataTable.Rows[index]); }
		        set { NotSupported(); }
	        }         
        }

		// row indexer
		public TraxResponderViewList2Row this[int index]
		{
			get
			{
				// Unlike the Rows wrapper, this indexer checks the range itself. With 3 rows,
				// indexes 0 to 2 succeed, while 3 or -1 throw ArgumentOutOfRangeException.
				if ((0 <= index) && (index < DataTable.Rows.Count))
					return new TraxResponderViewList2Row(this, DataTable.Rows[index]);
				else
					throw new ArgumentOutOfRangeException   ();
			}
		}

		//
		// Fill
		// 		This is a static unfiltered query for Filtering the view
		//
		public List<string> Fill(
			string field,
			int userID,
			string startsWith)
		{
			// UserID is set before any SQL is built because BuildFromSelectionString writes it
			// into the permission subquery, so only organizations this user may read contribute
			// values.
			UserID = userID;
			List<string> results = new List<string>();
			string selection = null;
			string dataItem = null;

			if (this.TableFieldNames.ContainsKey(field))
			{
				dataItem = null;
				// A column registered with a null source table needs a hand-built expression with
				// the right join alias.
				if (string.IsNullOrEmpty(this.TableFieldNames[field].SourceTable))
				{
					switch (field)
					{
						case TraxResponderViewList2Row.C_QUALIFICATIONS:
							// The qualification joins come from IncludeQualificationDetails, set
							// further down, and not from SelectedColumns.
							dataItem = string.Format("QualificationDefinition.{0}", QualificationDefinition.C_CODE);
							break;

						case TraxResponderViewList2Row.C_FIRSTLASTNAME:
							// The expression adds a space between the first and last name columns,
							// so first name A and last name B yield A B.
							dataItem = string.Format("TraxPerson.{0} + ' ' + TraxPerson.{1}", 
								TraxPerson.C_FIRSTNAME, TraxPerson.C_LASTNAME);
							break;

						default:
							// The field is added to SelectedColumns because resolvejoinedfieldname
							// returns null for unselected fields and BuildFromSelectionString
							// joins only for selected ones. If SelectedColumns was null, it now
							// holds just this field, so the optional joins for other columns are
							// dropped; the list also stays changed after this method returns.
							if (SelectedColumns == null) SelectedColumns = new List<string>();
							SelectedColumns.Add(field);

							if (field == TraxResponderViewList2Row.C_RESOURCESTATEDESCRIPTION)
							{
									// These alias strings must match the join aliases written in
									// BuildFromSelectionString, or the generated SQL names a table
									// that is not in the FROM clause.
									dataItem = resolvejoinedfieldname(field, "rresourcestate");
							}
							else if (field == TraxResponderViewList2Row.C_ORGANIZATIONTYPE)
							{
									dataItem = resolvejoinedfieldname(field, "Reference");
							}
							else if (field == TraxResponderViewList2Row.C_STATUS)
							{
									dataItem = resolvejoinedfieldname(field, "rstatus");
							}
							else if (field == TraxResponderViewList2Row.C_AccountRelationship)
							{
								dataItem = resolvejoinedfieldname(field, "AccountRef");
							}
							else if ((field == TraxResponderViewList2Row.C_UserPK) ||
							    (field == TraxResponderViewList2Row.C_Username))
							{
								// User is bracketed because it is a reserved word in SQL Server.
								dataItem = resolvejoinedfieldname(field, "[User]");
							}
							else if ((field == TraxResponderViewList2Row.C_CREDENTIALEXPIRATIONDATE) ||
						        (field == TraxResponderViewList2Row.C_HIREDATE) ||
								(field == TraxResponderViewList2Row.C_CREDENTIALISSUEDATE) ||
								(field == TraxResponderViewList2Row.C_CREDENTIALCOPIES) ||
								(field == TraxResponderViewList2Row.C_RANK) ||
							    (field == TraxResponderViewList2Row.C_TERMINATIONDATE))
							{
								dataItem = resolvejoinedfieldname(field, "TraxCredential");
							}
							else if (field == TraxResponderViewList2Row.C_DriverLicenseNumber)
							{
								// Switching to Registration before the FROM clause is built makes
								// the permission subquery check registration rights for driver
								// license values.
								this.securitycontext = (int) SecurityContext.Registration;
								dataItem = resolvejoinedfieldname(field, "TraxAttribute");
							}
							break;
					}
				}
				else
				{
					// A plain column resolves to Table.Column; for example, the organization name
					// becomes TraxOrganization qualified by its name column.
					dataItem = string.Format("{0}.{1}", this.TableFieldNames[field].SourceTable, 
						this.TableFieldNames[field].SourceField.Name);
				}
			}
			// dataItem stays empty only for a field with no entry in TableFieldNames, and then the
			// empty list is returned without querying.
			if (string.IsNullOrEmpty(dataItem))
			{
				return results;
			}
			if (selection == null)
			{
				selection = dataItem;
			}

			Recycle();

			StringBuilder s = new StringBuilder();
			// DISTINCT collapses the repeated rows the joins can produce (one per permission
			// relationship, account, credential or qualification) into one entry per value.
			s.Append(string.Format("SELECT Distinct {0} AS ItemValue", selection));
			// This flag must be set before BuildFromSelectionString runs, since it decides whether
			// TraxCredential, TraxCredentialQual and QualificationDefinition are joined. It stays
			// set on the instance until the next call here.
			this.IncludeQualificationDetails = (field == TraxResponderViewList2Row.C_QUALIFICATIONS);
			s.Append(BuildFromSelectionString());
			SelectCommandText = s.ToString();

			StringBuilder whereClause = new StringBuilder();
			if (!string.IsNullOrEmpty(startsWith))
			{
				// The prefix search is applied only when the field's filter lists a STARTWITH
				// operation; otherwise startsWith is ignored and every distinct value comes back.
				if (this.FilterFields.ContainsKey(field))
				{
					if (System.Array.IndexOf(this.FilterFields[field].Operations, "STARTWITH") >= 0)
					{
						// The typed text goes in as a parameter with a trailing wildcard, so
						// startsWith Sm becomes LIKE Sm% without the text being spliced into the
						// SQL.
						var param = new Parameter(dataItem, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
						AddSelectParameter(param);
						whereClause.Append(" Where ");
						whereClause.Append(param.Clause);
					}
				}
			}

			// ORDER BY is appended with or without a WHERE clause, so the returned list is always
			// sorted by the value expression.
			whereClause.Append(string.Format(" ORDER BY {0}", dataItem));

			this.SelectWhereText = whereClause.ToString();

			Fill();

			// Only the first column, the ItemValue alias, is read from each row.
			if (this.DataTable.Rows.Count > 0)
			{
				foreach (DataRow row in this.DataTable.Rows)
				{
					results.Add(DataUtility.ReadString(row[0]));
				}
			}

			return results;
		}

		/// <summary>
		/// Builds a full select-list entry. An unselected column becomes " null as &lt;field&gt;",
		/// so the result keeps the column without needing its join, and a selected one becomes "
		/// alias.Column as &lt;field&gt;".
		/// </summary>
		private string resolvejoinedfield(
			string field,
			string tablename)
		{
			string source = resolvejoinedfieldname(field, tablename);
			if (string.IsNullOrEmpty(source))
			{
				return string.Format(" null as {0}", field);
			}
			else
			{
				return string.Format("{1} as {0}", field, source);
			}
		}

		/// <summary>
		/// Returns the qualified column, with a leading space, only for selected columns. A null
		/// SelectedColumns counts as nothing selected here, even though BuildFromSelectionString
		/// treats null as needing every join.
		/// </summary>
		private string resolvejoinedfieldname(
			string field,
			string tablename)
		{
			if ((SelectedColumns != null) && (SelectedColumns.Contains(field)))
			{
				return string.Format(" {0}.{1}", tablename,
					this.TableFieldNames[field].SourceField.Name);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Supplies select expressions for columns registered with no source table, under the same
		/// aliases BuildFromSelectionString joins with. Qualifications is not handled, and any
		/// field not matched returns null.
		/// </summary>
		protected override string CustomSelection(
			string field)
		{
			if (field == TraxResponderViewList2Row.C_FIRSTLASTNAME)
			{
				if ((SelectedColumns != null) && (SelectedColumns.Contains(field)))
				{
					return string.Format(" TraxPerson.{0} + ' ' + TraxPerson.{1} AS {2}",
					                     TraxPerson.C_FIRSTNAME, TraxPerson.C_LASTNAME,
					                     TraxResponderViewList2Row.C_FIRSTLASTNAME);
				}
				else
				{
					return string.Format(" null as {0}", field);
				}
			}
			else if (field == TraxResponderViewList2Row.C_RESOURCESTATEDESCRIPTION)
			{
				return resolvejoinedfield(field, "rresourcestate");
			}
			else if (field == TraxResponderViewList2Row.C_ORGANIZATIONTYPE)
			{
				return resolvejoinedfield(field, "Reference");
			}
			else if (field == TraxResponderViewList2Row.C_STATUS)
			{
				return resolvejoinedfield(field, "rstatus");
			}
			else if (field == TraxResponderViewList2Row.C_AccountRelationship)
			{
				return resolvejoinedfield(field, "AccountRef");
			}
			else if ((field == TraxResponderViewList2Row.C_UserPK) ||
			         (field == TraxResponderViewList2Row.C_Username))
			{
				return resolvejoinedfield(field, "[User]");
			}
			else if ((field == TraxResponderViewList2Row.C_CREDENTIALEXPIRATIONDATE) ||
			         (field == TraxResponderViewList2Row.C_HIREDATE) || 
					 (field == TraxResponderViewList2Row.C_CREDENTIALISSUEDATE) ||
			         (field == TraxResponderViewList2Row.C_CREDENTIALCOPIES) ||
			         (field == TraxResponderViewList2Row.C_RANK) ||
					 (field == TraxResponderViewList2Row.C_TERMINATIONDATE))
			{
				return resolvejoinedfield(field, "TraxCredential");
			}
			else if (field == TraxResponderViewList2Row.C_DriverLicenseNumber)
			{
				// Selecting the driver license column switches the permission check to
				// Registration, just as Fill does.
				this.securitycontext = (int)SecurityContext.Registration;
				return resolvejoinedfield(field, "TraxAttribute");
			}
			return null;
		}

		protected override string BuildFromSelectionString()
		{
			// A null SelectedColumns means every column may be needed, so it also switches to
			// Registration. This must happen before the subquery WHERE text below is formatted.
			if ((this.SelectedColumns == null) ||
				(this.SelectedColumns.Contains(TraxResponderViewList2Row.C_DriverLicenseNumber)))
			{
				this.securitycontext = (int)SecurityContext.Registration;
			}
			var s = new StringBuilder();

			s.Append(" FROM");
			s.Append(" TraxPerson");
			s.Append(" INNER JOIN TraxOrganization ON");
			s.Append(string.Format(" TraxPerson.{0}", TraxPerson.C_ORGTRAXID));
			s.Append(" =");
			s.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));
			// The subquery reduces the user's permission rows to one per organization, account
			// relationship and type, keeping only read-permitted rows for the current security
			// context. The INNER JOIN then drops every person whose organization has no such row.
			s.Append(" INNER JOIN");
			s.Append(string.Format(" (select {0}", UserPermissions.C_USERID));
			s.Append(string.Format(", {0}", UserPermissions.C_ORGTRAXID));
			s.Append(string.Format(", {0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
			s.Append(string.Format(", {0}", UserPermissions.C_TYPECODE));
			// MAX over the cast values takes the group's highest value, so any grouped row set to
			// 1 makes the flag 1.
			s.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMREAD));
			s.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMUPDATE));
			s.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMDELETE));
			s.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMPRINT));
			// select
			s.Append(" from UserPermissions ");
			// where
			s.Append(string.Format(" where {0} = {1} and {2} = {3} and {4} = {5}",
				UserPermissions.C_USERID, UserID,
				UserPermissions.C_TYPECODE, this.securitycontext,
				UserPermissions.C_ITEMREAD, 1));
			// group by
			s.Append(string.Format("  group by  {0}, {1}, {2}, {3}",
				UserPermissions.C_USERID,
				UserPermissions.C_ORGTRAXID,
				UserPermissions.C_ACCOUNTRELATIONSHIP,
				UserPermissions.C_TYPECODE));
			s.Append(") UserPermissions");
			s.Append(" ON");
			s.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));
			s.Append(" =");
			s.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));
			// Organization accounts are inner joined, so a person repeats once per account of the
			// organization and vanishes if it has none.
			s.Append(" INNER JOIN TraxOrganizationAccount ON");
			s.Append(string.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_TRAXID));
			s.Append(" =");
			s.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));
			s.Append(" INNER JOIN Account ON");
			s.Append(string.Format(" Account.{0}", Account.C_ACCOUNTID));
			s.Append(" =");
			s.Append(string.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_ACCOUNTID));
			// Optional joins are added when SelectedColumns is null or names the column that reads
			// them. Those written as INNER JOIN can also remove rows that have no matching
			// reference code.
			if ((null == this.SelectedColumns) || this.SelectedColumns.Contains(TraxResponderViewList2Row.C_AccountRelationship))
			{
				s.Append(" INNER JOIN Reference AccountRef ON");
				s.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
				s.Append(" =");
				s.Append(string.Format(" AccountRef.{0}", Reference.C_CODE));
				s.Append(" AND");
				s.Append(string.Format(" AccountRef.{0}", Reference.C_REFERENCECATEGORYID));
				s.Append(string.Format(" = {0}", ((int)ReferenceCategory.AccountRelationship).ToString()));
			}
			if ((null == this.SelectedColumns) || this.SelectedColumns.Contains(TraxResponderViewList2Row.C_ORGANIZATIONTYPE))
			{
				s.Append(" INNER JOIN Reference ON");
				s.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TYPECODE));
				s.Append(" =");
				s.Append(string.Format(" Reference.{0}", Reference.C_CODE));
				s.Append(" AND");
				s.Append(string.Format(" Reference.{0}", Reference.C_REFERENCECATEGORYID));
				s.Append(string.Format(" = {0}", ((int)ReferenceCategory.OrganizationType).ToString()));
			}
			if (
				(this.IncludeQualificationDetails) ||
				(null == this.SelectedColumns) ||
				((null != this.SelectedColumns) && 
				(
					this.SelectedColumns.Contains(TraxResponderViewList2Row.C_STATUS) ||
					this.SelectedColumns.Contains(TraxResponderViewList2Row.C_CREDENTIALEXPIRATIONDATE) ||
					this.SelectedColumns.Contains(TraxResponderViewList2Row.C_HIREDATE) ||
					this.SelectedColumns.Contains(TraxResponderViewList2Row.C_CREDENTIALISSUEDATE) ||
					this.SelectedColumns.Contains(TraxResponderViewList2Row.C_CREDENTIALCOPIES) ||
					this.SelectedColumns.Contains(TraxResponderViewList2Row.C_RANK) ||
					this.SelectedColumns.Contains(TraxResponderViewList2Row.C_TERMINATIONDATE)
				))
			)
			{
				// TraxCredential is matched on both person and organization. It is also forced by
				// IncludeQualificationDetails and by Status, because the qualification joins and
				// the rstatus join below read TraxCredential columns.
				s.Append(" LEFT JOIN TraxCredential ON");
				s.Append(string.Format(" TraxPerson.{0}", TraxPerson.C_TRAXID));
				s.Append(" =");
				s.Append(string.Format(" TraxCredential.{0}", TraxCredential.C_TRAXID));
				s.Append(" AND");
				s.Append(string.Format(" TraxPerson.{0}", TraxPerson.C_ORGTRAXID));
				s.Append(" =");
				s.Append(string.Format(" TraxCredential.{0}", TraxCredential.C_ORGTRAXID));
			}
			if (
				(null == this.SelectedColumns) ||
				(
					this.SelectedColumns.Contains(TraxResponderViewList2Row.C_UserPK) ||
					this.SelectedColumns.Contains(TraxResponderViewList2Row.C_Username)
				))
			{
				// The User join is a LEFT JOIN, so persons with no user record still appear, with
				// null user columns.
				s.Append(" LEFT JOIN [User] ON");
				s.Append(string.Format(" TraxPerson.{0}", TraxPerson.C_TRAXID));
				s.Append(" =");
				s.Append(string.Format(" [User].{0}", User.C_TRAXID));
			}
			// These joins serve only Fill's Qualifications lookup, and they must follow the
			// TraxCredential join they read from.
			if (this.IncludeQualificationDetails)
			{
				s.Append(" LEFT JOIN TraxCredentialQual ON");
				s.Append(string.Format(" TraxCredential.{0}", TraxCredential.C_TRAXCREDENTIALID));
				s.Append(" =");
				s.Append(string.Format(" TraxCredentialQual.{0}", TraxCredentialQual.C_TRAXCREDENTIALID));
				s.Append(" LEFT JOIN QualificationDefinition ON");
				s.Append(string.Format(" TraxCredentialQual.{0}", TraxCredentialQual.C_QUALIFICATIONDEFINITIONID));
				s.Append(" =");
				s.Append(string.Format(" QualificationDefinition.{0}", QualificationDefinition.C_QUALIFICATIONDEFINITIONID));
			}
			// ResourceState is always inner joined and restricted to resource-type rows, so a
			// person with no such row never appears. It must precede the rresourcestate join,
			// which reads it.
			s.Append(" INNER JOIN ResourceState ON");
			s.Append(string.Format(" TraxPerson.{0}", TraxPerson.C_TRAXID));
			s.Append(" =");
			s.Append(string.Format(" ResourceState.{0}", ResourceState.C_RESOURCEPK));
			s.Append(" AND");
			s.Append(string.Format(" ResourceState.{0}", ResourceState.C_REFERENCETRAXTYPEID));
			s.Append(string.Format(" = {0}", ((int)ReferenceCategory.ResourceType).ToString()));
			// rstatus is a LEFT JOIN on TraxCredential, so persons without a credential or status
			// keep their row with a null status.
			if ((null == this.SelectedColumns) || this.SelectedColumns.Contains(TraxResponderViewList2Row.C_STATUS))
			{
				s.Append(" LEFT JOIN Reference rstatus ON");
				s.Append(string.Format(" TraxCredential.{0}", TraxCredential.C_STATUSCODE));
				s.Append(" =");
				s.Append(string.Format(" rstatus.{0}", Reference.C_CODE));
				s.Append(" AND");
				s.Append(string.Format(" rstatus.{0}", Reference.C_REFERENCECATEGORYID));
				s.Append(string.Format(" = {0}", ((int)ReferenceCategory.CommonStatus).ToString()));
			}
			if ((null == this.SelectedColumns) || this.SelectedColumns.Contains(TraxResponderViewList2Row.C_RESOURCESTATEDESCRIPTION))
			{
				s.Append(" INNER JOIN Reference rresourcestate ON");
				s.Append(string.Format(" ResourceState.{0}", ResourceState.C_RESOURCESTATECODE));
				s.Append(" =");
				s.Append(string.Format(" rresourcestate.{0}", Reference.C_CODE));
				s.Append(" AND");
				s.Append(string.Format(" rresourcestate.{0}", Reference.C_REFERENCECATEGORYID));
				s.Append(string.Format(" = {0}", ((int)ReferenceCategory.ResourceState).ToString()));
			}
			// The attribute join matches only the driver license setting; a person without one
			// keeps the row with a null license column.
			if ((null == this.SelectedColumns) || this.SelectedColumns.Contains(TraxResponderViewList2Row.C_DriverLicenseNumber))
			{
				s.Append(" LEFT JOIN TraxAttribute ON");
				s.Append(string.Format(" TraxAttribute.{0}", TraxAttribute.C_TRAXID));
				s.Append(" =");
				s.Append(string.Format(" TraxPerson.{0}", TraxPerson.C_TRAXID));
				s.Append(" AND");
				s.Append(string.Format(" TraxAttribute.{0} = 'DriverLicenseNumber'", TraxAttribute.C_SETTING));
			}
			return s.ToString();
		}

		// see IViewBaseClass
		protected override string OverrideFilter(
			IFilterData f,
			int parmfiltercount)
		{
			string clause = null;
			// Only include-children filters on organization PK or organization name are rewritten.
			// Both are matched against the responder's organization PK column, with the
			// organization view's PK or Name column passed as the lookup source. A null filter or
			// any other field returns null.
			if (null != f)
			{
				if (f.IncludeChildren)
				{
					if (f.Field == TraxResponderViewList2Row.C_ORGANIZATIONPK)
					{
						clause = BuildOrgChildrenFilterString(
							TraxOrganizationViewList2Row.C_PK, 
							TraxResponderViewList2Row.C_ORGANIZATIONPK,
							f, parmfiltercount);
					}
					else if (f.Field == TraxResponderViewList2Row.C_ORGANIZATIONNAME)
					{
						clause = BuildOrgChildrenFilterString(
							TraxOrganizationViewList2Row.C_Name,
							TraxResponderViewList2Row.C_ORGANIZATIONPK,
							f, parmfiltercount);
					}
				}
			}
			return clause;
		}
	}
}
