/*
 * Provides a read-only, filterable list of reference codes. It merges Reference and
 * ExternalReference rows into one derived table aliased Ref, then left-joins organization,
 * account, per-user permission and category data. The constructor registers display labels,
 * default columns, the alias and field behind each view column, and the filter kind for each
 * filterable column; the base class uses these to build queries. Fill(field, userID, startsWith)
 * stores the user id first, because BuildFromSelectionString writes it into the permission
 * subquery, and then returns the distinct values of one column. OverrideFilter changes how
 * organization filters are combined, ORing a match with a null-organization test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;
using System.Text;
using System.Linq;

namespace Elledor.DataAccess.Views.Incident
{
	public class ReferenceViewList2 : IViewBaseClass
	{
  		/// <summary>
  		/// Builds a new wrapper on each read, and that wrapper makes row objects only when they are
  		/// indexed, so no rows are copied up front.
  		/// </summary>
  		public IList<ReferenceViewList2Row> Rows
  		{
    		get
    		{
      			return new TypedReadOnlyTableWrapper(this);
    		}
  		}


		/// <summary>
		/// List adapter over the view's DataTable whose setter is routed to NotSupported, so
		/// callers can read rows but not replace them.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : Elledor.DataAccess.Common.ReadOnlyTableWrapper<ReferenceViewList2Row>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{}

			/// <summary>
			/// Does no range check of its own, so an out-of-range index fails inside the
			/// DataTable's row collection.
			/// </summary>
			public override ReferenceViewList2Row this[int index]
			{
				get
				{
					return new ReferenceViewList2Row(this.Table, this.Table.DataTable.Rows[index]);
				}

				set
				{
					ReadOnlyTableWrapper<ReferenceViewList2Row>.NotSupported();
				}

			}

		}



    	/// <summary>
    	/// Checks the range before indexing: with 3 loaded rows, indexes 0 to 2 return rows, and 3
    	/// or -1 throw ArgumentOutOfRangeException.
    	/// </summary>
    	public ReferenceViewList2Row this[int index]
    	{
      		get
      		{
				if (0 <= index && index < this.DataTable.Rows.Count)
					return new ReferenceViewList2Row(this, this.DataTable.Rows[index]);
				else
					throw new ArgumentOutOfRangeException();
      		}
    	}

		/// <summary>
		/// Chains to the parameterless constructor, so every registration and PostConstructor have
		/// already run when AllowCreate is set.
		/// </summary>
		public ReferenceViewList2(bool allowCreate) : this()
		{
			this.AllowCreate = allowCreate;
		}

   		/// <summary>
   		/// The identity column is taken from Reference, not from the column constants this view
   		/// declares.
   		/// </summary>
   		public ReferenceViewList2() : base("Incident", "ReferenceViewList2", string.Empty, "ReferenceViewList2Row")
   		{
   			this.IdentityColumn = Reference.C_REFERENCEID;
			// Maps each view column name to the label shown for it.
			this.TableFields = new Dictionary<string, string>();
			this.TableFields = new Dictionary<string, string>();
			this.TableFields.Add(ReferenceViewList2Row.C_REFERENCECATEGORYID, "Category PK");
			this.TableFields.Add(ReferenceViewList2Row.C_REFERENCECATEGORY, "Category");
			this.TableFields.Add(ReferenceViewList2Row.C_LENGTH, "Length");
			this.TableFields.Add(ReferenceViewList2Row.C_DATATYPECODE, "Data Type");
			this.TableFields.Add(ReferenceViewList2Row.C_CODE, "Code");
			this.TableFields.Add(ReferenceViewList2Row.C_DESCRIPTION, "Description");
			this.TableFields.Add(ReferenceViewList2Row.C_ORGANIZATIONPK, "Organization PK");
			this.TableFields.Add(ReferenceViewList2Row.C_ORGANIZATIONNAME, "Organization");
			this.TableFields.Add(ReferenceViewList2Row.C_AllowRead, "Allow Read");
			this.TableFields.Add(ReferenceViewList2Row.C_AllowUpdate, "Allow Update");
			this.TableFields.Add(ReferenceViewList2Row.C_AllowDelete, "Allow Delete");
			this.TableFields.Add(ReferenceViewList2Row.C_AccountName, "Account Name");
			this.TableFields.Add(ReferenceViewList2Row.C_AccountRelationship, "Account Relationship");

			// Only these four of the thirteen labelled columns are in the default column set.
			this.DefaultColumns.Add(ReferenceViewList2Row.C_REFERENCECATEGORY);
			this.DefaultColumns.Add(ReferenceViewList2Row.C_CODE);
			this.DefaultColumns.Add(ReferenceViewList2Row.C_DESCRIPTION);
			this.DefaultColumns.Add(ReferenceViewList2Row.C_ORGANIZATIONNAME);

			// (To DataSet) , (DataSet from ViewList Dictionary)
			TableFieldNamesAdd("ReferenceCategory", ReferenceCategoryTable.ReferenceCategoryIDCol, ReferenceViewList2Row.C_REFERENCECATEGORYID);
			// The first argument of each mapping is a table alias that must match one used in
			// BuildFromSelectionString, because Fill builds "alias.field" from it, for example Ref
			// plus the Code field for C_CODE.
			TableFieldNamesAdd("ReferenceCategory", ReferenceCategoryTable.DescriptionCol, ReferenceViewList2Row.C_REFERENCECATEGORY);
			TableFieldNamesAdd("ReferenceCategory", ReferenceCategoryTable.LengthCol, ReferenceViewList2Row.C_LENGTH );
			TableFieldNamesAdd("ReferenceCategory", ReferenceCategoryTable.DataTypeCodeCol, ReferenceViewList2Row.C_DATATYPECODE);
			// Copy Into the Ref Select clause
			TableFieldNamesAdd("Ref", ReferenceTable.CodeCol, ReferenceViewList2Row.C_CODE);
			TableFieldNamesAdd("Ref", ReferenceTable.DescriptionCol, ReferenceViewList2Row.C_DESCRIPTION);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TraxIDCol, ReferenceViewList2Row.C_ORGANIZATIONPK);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, ReferenceViewList2Row.C_ORGANIZATIONNAME);
			TableFieldNamesAdd("Account", AccountTable.NameCol, ReferenceViewList2Row.C_AccountName);
			// AccountRef is the second join to Reference, so AccountRelationship reads that
			// alias's description and not Ref's.
			TableFieldNamesAdd("AccountRef", ReferenceTable.DescriptionCol, ReferenceViewList2Row.C_AccountRelationship);
			// Copy into the UserPermissions Select clause
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemReadCol, ReferenceViewList2Row.C_AllowRead);
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemUpdateCol, ReferenceViewList2Row.C_AllowUpdate);
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemDeleteCol, ReferenceViewList2Row.C_AllowDelete);

			// Key and length columns get numeric filters, and the text columns get LIKE/IN
			// filters; the three Allow permission columns are mapped but get no filter.
			this.AddFilterNumber(ReferenceViewList2Row.C_REFERENCECATEGORYID, "0");
			this.AddFilterLikeIn(ReferenceViewList2Row.C_REFERENCECATEGORY, "");
			this.AddFilterNumber(ReferenceViewList2Row.C_LENGTH, "0");
			this.AddFilterLikeIn(ReferenceViewList2Row.C_DATATYPECODE, "");
			this.AddFilterLikeIn(ReferenceViewList2Row.C_CODE, "");
			this.AddFilterLikeIn(ReferenceViewList2Row.C_DESCRIPTION, "");
			this.AddFilterNumber(ReferenceViewList2Row.C_ORGANIZATIONPK, "0");
			this.AddFilterLikeIn(ReferenceViewList2Row.C_ORGANIZATIONNAME, "");
			this.AddFilterLikeIn(ReferenceViewList2Row.C_AccountName, "");
			this.AddFilterLikeIn(ReferenceViewList2Row.C_AccountRelationship, "");

            // Runs last, after every column, mapping and filter has been registered.
            PostConstructor();
    	}

  		/// <summary>
  		/// Returns the sorted distinct values of one view column, read as strings, optionally
  		/// limited to values that start with a prefix.
  		/// </summary>
  		public List<string> Fill(string field, int userID, string startsWith)
  		{
			// Must be set before BuildFromSelectionString runs below, because the permission
			// subquery embeds this id as a literal.
			this.UserID = userID;	

  			List<string> results = new List<string>();
  			string selectField = null;
  			string sortField = null;

        	// A field with no mapping, or whose mapping has no source table, leaves selectField
        	// null.
        	if (this.TableFieldNames.ContainsKey(field))
        	{
                if (string.IsNullOrEmpty(this.TableFieldNames[field].SourceTable))
                {
                }

                else
                {
                    selectField = string.Format("{0}.{1}", this.TableFieldNames[field].SourceTable
                        , this.TableFieldNames[field].SourceField.Name);
                }
			}

    		// No usable source column means no query is run, and the caller gets an empty list.
    		if (string.IsNullOrEmpty(selectField))
    			return results;

    		// SortField will equal SelectField unless it is reset
    		if (sortField == null)
    			sortField = selectField;

    		// Called before the new select text and parameters are assigned, so these settings
    		// come after it.
    		this.Recycle();

    		StringBuilder sql = new StringBuilder();
    		// Selects only one column, aliased ItemValue, and DISTINCT removes repeated values.
    		sql.Append(String.Format("SELECT Distinct {0} AS ItemValue", sortField));

			sql.Append(this.BuildFromSelectionString());

    		this.SelectCommandText = sql.ToString();

    		StringBuilder whereClause = new StringBuilder();
    		// The prefix is applied only when the column's registered operations include
    		// STARTWITH. For example, "AB" becomes a LIKE parameter "AB%" named @ItemValue;
    		// without that operation every distinct value is returned.
    		if (!string.IsNullOrEmpty(startsWith))
    		{
				if (this.FilterFields.ContainsKey(field))
				{
                    if (Array.IndexOf(this.FilterFields[field].Operations, "STARTWITH") >= 0 )
					{
                        Parameter p = new Parameter(selectField
                            , Parameter.DataType.String
                            , startsWith+"%"
                            , "@ItemValue"
                            , Parameter.Operator.LIKE);
                        this.AddSelectParameter(p);
                        whereClause.Append(" Where ");
                        whereClause.Append(p.Clause);
					}

				}
			}


    		// ORDER BY is added in every case, so the where text is never empty even when there is
    		// no WHERE.
    		whereClause.Append(String.Format(" ORDER BY {0}", selectField));

    		this.SelectWhereText = whereClause.ToString();

    		// Runs the composed query through the base Fill and loads DataTable.
    		this.Fill();

     		if (DataTable.Rows.Count > 0)
     		{
       			foreach (DataRow rw  in DataTable.Rows)
       			{
       				// Reads column 0, which is the single ItemValue column.
       				results.Add(DataUtility.ReadString(rw[0]));
       			}
      		}

      		return results;
		}

		/// <summary>
		/// Builds the FROM clause with the Ref union and its chain of left joins; every alias used
		/// in the constructor's column mappings is defined here.
		/// </summary>
		protected override string BuildFromSelectionString()
		{
   			StringBuilder fromClause = new StringBuilder();
            fromClause.Append(" FROM ("); // created a SQL UNION | http://msdn.microsoft.com/en-us/library/17hk9eeh.aspx
            // Reference has no organization column, so NULL stands in to keep both UNION branches
            // at four columns.
            fromClause.Append(String.Format(" (SELECT [{0}], {1}, {2}, NULL AS {3} FROM Reference)"
                , Reference.C_DESCRIPTION
                , Reference.C_CODE
                , Reference.C_REFERENCECATEGORYID
                , ExternalReference.C_ORGTRAXID
                )); 
            // A plain UNION also drops rows that are identical in all four columns.
            fromClause.Append(" UNION");
            fromClause.Append(String.Format(" (SELECT [{0}], {1}, {2}, {3} FROM ExternalReference)"
                , ExternalReference.C_DESCRIPTION
                , ExternalReference.C_CODE
                , ExternalReference.C_REFERENCECATEGORYID
                , ExternalReference.C_ORGTRAXID
                ));
            fromClause.Append(") as Ref");

    		// Left joins keep every Ref row even when it has no organization, account or
    		// permission match.
    		fromClause.Append(" LEFT JOIN TraxOrganization ON");
    		fromClause.Append(String.Format(" Ref.{0}", ExternalReference.C_ORGTRAXID));
    		fromClause.Append(" =");
    		fromClause.Append(String.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));

            fromClause.Append(" LEFT JOIN TraxOrganizationAccount ON");
            fromClause.Append(String.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));
            fromClause.Append(" =");
            fromClause.Append(String.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_TRAXID));

            fromClause.Append(" LEFT JOIN Account ON");
            fromClause.Append(String.Format(" Account.{0}", Account.C_ACCOUNTID));
            fromClause.Append(" =");
            fromClause.Append(String.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_ACCOUNTID));

            // Reduces the user's permission rows to one row for each organization, relationship
            // and type code.
            fromClause.Append(" LEFT JOIN");
            fromClause.Append(String.Format(" (select {0}", UserPermissions.C_USERID));
            fromClause.Append(String.Format(", {0}", UserPermissions.C_ORGTRAXID));
            fromClause.Append(String.Format(", {0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
            fromClause.Append(String.Format(", {0}", UserPermissions.C_TYPECODE));
            // Casting to INT lets MAX combine flags: rows with update flags 0 and 1 produce 1.
            fromClause.Append(String.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMREAD));
            fromClause.Append(String.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMUPDATE));
            fromClause.Append(String.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMDELETE));
            fromClause.Append(String.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMPRINT));
            fromClause.Append(" from UserPermissions ");
            // UserID is an int, so it is written as a plain number.
            fromClause.Append(String.Format(" where {0} = {1}", UserPermissions.C_USERID, this.UserID));
            fromClause.Append(String.Format(" and {0} = {1}", UserPermissions.C_TYPECODE, 9));
            fromClause.Append(String.Format(" and {0} = {1}", UserPermissions.C_ITEMREAD, 1));
            fromClause.Append(String.Format("  group by  {0}, {1}, {2}, {3}", UserPermissions.C_USERID, UserPermissions.C_ORGTRAXID, UserPermissions.C_ACCOUNTRELATIONSHIP, UserPermissions.C_TYPECODE));
            fromClause.Append(") UserPermissions");

            fromClause.Append(" ON");
            fromClause.Append(String.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));
            fromClause.Append(" =");
            fromClause.Append(String.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));

            // Joins a second copy of Reference to turn the relationship code into a description,
            // limited to category 48.
            fromClause.Append(" LEFT JOIN Reference AccountRef ON");
            fromClause.Append(String.Format(" UserPermissions.{0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
            fromClause.Append(" =");
            fromClause.Append(String.Format(" AccountRef.{0}", Reference.C_CODE));
            fromClause.Append(" AND");
            fromClause.Append(String.Format(" AccountRef.{0}", Reference.C_REFERENCECATEGORYID));
            fromClause.Append(String.Format(" = {0}", 48.ToString() ));

			fromClause.Append(" LEFT JOIN ReferenceCategory ON");
			fromClause.Append(String.Format(" Ref.{0}", Reference.C_REFERENCECATEGORYID));
			fromClause.Append(" =");
			fromClause.Append(String.Format(" ReferenceCategory.{0}", ReferenceCategory.C_REFERENCECATEGORYID));
			// Because this condition sits in the ON of a left join, rows that fail it are still
			// returned, but with null category columns.
			fromClause.Append(String.Format(" AND (TraxOrganization.{0} IS NULL or UserPermissions.{1} = 1)", TraxOrganization.C_TRAXID, UserPermissions.C_ITEMREAD));

            return fromClause.ToString();
 		}

        /// <summary>
        /// Returns null for every field except the two organization filter fields. For those, it
        /// returns one clause that ORs the requested match with a null test on OrganizationName.
        /// </summary>
        protected override string OverrideFilter(IFilterData f, int parmfiltercount)
        {
            string clause = null;
            string orguClause = null;

            // non standard behavior:
            // looking for an TraxOrganization and an AccountList ... I am changing this 
            // currently results in an AND now we want an OR.
            if (f != null && (f.Field == TraxAssignmentViewList2Row.C_OrganizationPK
                || f.Field == TraxAssignmentViewList2Row.C_OrganizationName))
            {
                // Scalar operations become a single bound parameter clause.
                if (Array.IndexOf(new string[] { "LIKE", "STARTWITH", "EQ", "GT", "GTE", "LIKE", "LT", "LTE", "NEQ" }, f.Operation) >= 0)
                {
                    Parameter p = BuildParameter(f, parmfiltercount);
                    AddSelectParameter(p);
                    orguClause = p.Clause;
                }
                else if (f.Selections != null && f.Selections.Length > 0)
                {
                    // Selection lists are accepted only when the column registers IN, and the
                    // EXCLUDE flag is passed on to the IN-string builder; any other registered
                    // operation throws ArgumentException.
                    if (Array.IndexOf(this.FilterFields[f.Field].Operations, "IN") >= 0)
                    {
                        string test = DataUtility.ArrayToSQLInString<string>(string.Format("{0}.{1}", ViewTableName, TableFieldNames[f.Field].Name)
                            , f.Selections, f.Operation == "EXCLUDE");
                        if (!string.IsNullOrEmpty(test))
                        {
                            orguClause = test;
                        }
                    }
                    else if (Array.IndexOf(this.FilterFields[f.Field].Operations, "INCLUSIVE") >= 0)
                    {
                        throw new ArgumentException(string.Format("IViewBaseClass:{0} Fill: Filter Column {1} operation {2} is not handled."
                            , this.ViewTableName, f.Field.ToString(), f.Operation));
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("IViewBaseClass:{0} Fill: Filter Column {1} operation {2} is not handled."
                            , this.ViewTableName, f.Field.ToString(), f.Operation));
                    }
                }

                // A filter that produced no clause returns null. Otherwise, for example, LIKE
                // "North%" becomes "(<like clause> OR <OrganizationName null clause>)".
                if (!string.IsNullOrEmpty(orguClause))
                {
                    IFilterData fld = new FilterDataObject();
                    fld.Field = ReferenceViewList2Row.C_ORGANIZATIONNAME; // TraxOrg is in the form
                    fld.Value = null;   // if value is null then its searching for Nulls (i.e. no account assigned)
                    fld.Operation = "EQ";
                    Parameter p = BuildParameter(fld, parmfiltercount);
                    AddSelectParameter(p);
                    clause = "(";
                    clause += orguClause;
                    clause += " OR ";
                    clause += p.Clause;
                    clause += ")";
                }
            }

            return clause;
        }

 
  	}
}
