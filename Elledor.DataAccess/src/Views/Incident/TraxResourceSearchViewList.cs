/*
 * Runs a free-text search for people through the usp_query_ResponderSearch stored procedure and
 * exposes each result row as a typed object. The constructor keeps the search text and registers a
 * display label, a source table and column, and a filter for each of the thirteen result columns,
 * and then calls PostConstructor. Each Fill clears the view with Recycle and calls the procedure
 * with that text and the caller's user ID. The class also overrides CustomFilter, CustomSelection,
 * OverrideFilter and BuildFromSelectionString, and TraxResourceSearchViewRow reads the result
 * columns by name constants.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxResourceSearchViewList : IViewBaseClass, IViewList
    {
        string _txtsearch;

        /// <summary>
        /// Runs the one-argument constructor first, including PostConstructor, and only then sets
        /// AllowCreate.
        /// </summary>
        public TraxResourceSearchViewList(string txtSearch, bool allowCreate):this(txtSearch)
        {
            AllowCreate = allowCreate;
        }

        /// <summary>
        /// The base class receives the area name, this view's name, the organization-PK column name
        /// and the row type name.
        /// </summary>
        public TraxResourceSearchViewList(string txtSearch) 
            : base( "Incident", "TraxResourceSearchViewList", TraxResourceSearchViewRow.C_ORGANIZATIONPK, "TraxResourceSearchViewRow" )
        {

            IdentityColumn = TraxResourceSearchViewRow.C_PK;
            _txtsearch = txtSearch;

            // Maps each result column name to its display label; OrgRank and AllowRead use their
            // column names as labels, and Dictionary.Add throws on a repeated name.
            TableFields = new Dictionary<string, string>();
            TableFields.Add(TraxResourceSearchViewRow.C_PK, "PK");
            TableFields.Add(TraxResourceSearchViewRow.C_SCORE, "Score");
            TableFields.Add(TraxResourceSearchViewRow.C_FIRSTNAME, "First Name");
            TableFields.Add(TraxResourceSearchViewRow.C_IDENTITYCODE, "ID");
            TableFields.Add(TraxResourceSearchViewRow.C_LASTNAME, "Last Name");
            TableFields.Add(TraxResourceSearchViewRow.C_ORGANIZATIONPK, "Organization PK");
            TableFields.Add(TraxResourceSearchViewRow.C_ORGRANK, "OrgRank");
            TableFields.Add(TraxResourceSearchViewRow.C_ORGANIZATIONNAME, "Organization Name");
            TableFields.Add(TraxResourceSearchViewRow.C_ORGANIZATIONIDENTITYCODE, "Organization Identity Code");
            TableFields.Add(TraxResourceSearchViewRow.C_ORGANIZATIONTYPECODE, "Organization Type Code");
            TableFields.Add(TraxResourceSearchViewRow.C_ORGANIZATIONSTATECODE, "Organization State Code");
            TableFields.Add(TraxResourceSearchViewRow.C_STATUS, "Status");
            TableFields.Add(TraxResourceSearchViewRow.C_ALLOWREAD, "AllowRead");

            // Five columns are defaults: first name, last name, ID, OrgRank and organization name.
            DefaultColumns.Add(TraxResourceSearchViewRow.C_FIRSTNAME);
            DefaultColumns.Add(TraxResourceSearchViewRow.C_LASTNAME);
            DefaultColumns.Add(TraxResourceSearchViewRow.C_IDENTITYCODE);
            DefaultColumns.Add(TraxResourceSearchViewRow.C_ORGRANK);
            DefaultColumns.Add(TraxResourceSearchViewRow.C_ORGANIZATIONNAME);

            // Ties each result column to a source table and column; Score and AllowRead get null
            // for both, and Status is drawn from the description column of a table referred to as
            // "rstatus".
            TableFieldNamesAdd("TraxPerson", TraxPersonTable.TraxIDCol, TraxResourceSearchViewRow.C_PK );
            TableFieldNamesAdd(null, null, TraxResourceSearchViewRow.C_SCORE);
            TableFieldNamesAdd("TraxPerson", TraxPersonTable.FirstNameCol, TraxResourceSearchViewRow.C_FIRSTNAME);
            TableFieldNamesAdd("TraxPerson", TraxPersonTable.IdentityCodeCol, TraxResourceSearchViewRow.C_IDENTITYCODE);
            TableFieldNamesAdd("TraxPerson", TraxPersonTable.LastNameCol, TraxResourceSearchViewRow.C_LASTNAME);
            TableFieldNamesAdd("TraxPerson", TraxPersonTable.OrgRankCol, TraxResourceSearchViewRow.C_ORGRANK);
            TableFieldNamesAdd("TraxPerson", TraxPersonTable.OrgTraxIDCol, TraxResourceSearchViewRow.C_ORGANIZATIONPK);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, TraxResourceSearchViewRow.C_ORGANIZATIONNAME);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IdentityCodeCol, TraxResourceSearchViewRow.C_ORGANIZATIONIDENTITYCODE);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TypeCodeCol, TraxResourceSearchViewRow.C_ORGANIZATIONTYPECODE);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.StateTerritoryCodeCol, TraxResourceSearchViewRow.C_ORGANIZATIONSTATECODE);
            TableFieldNamesAdd("rstatus", ReferenceTable.DescriptionCol, TraxResourceSearchViewRow.C_STATUS);
            TableFieldNamesAdd(null, null, TraxResourceSearchViewRow.C_ALLOWREAD);

            // PK and OrganizationPK are registered with "0", and Score with null.
            AddFilterNumber( TraxResourceSearchViewRow.C_PK , "0" );
            AddFilterNumber( TraxResourceSearchViewRow.C_SCORE, null ); 
            // OrganizationPK here, like OrganizationName below, carries a trailing true; these are
            // the two fields that OverrideFilter treats specially.
            AddFilterNumber( TraxResourceSearchViewRow.C_ORGANIZATIONPK, "0",true );
            AddFilterLikeIn( TraxResourceSearchViewRow.C_FIRSTNAME , "" );
            AddFilterLikeIn( TraxResourceSearchViewRow.C_IDENTITYCODE , "" );
            AddFilterLikeIn( TraxResourceSearchViewRow.C_LASTNAME , "" );
            AddFilterLikeIn( TraxResourceSearchViewRow.C_ORGRANK , "" );
            AddFilterLikeIn( TraxResourceSearchViewRow.C_ORGANIZATIONNAME , "",true );
            AddFilterLikeIn( TraxResourceSearchViewRow.C_ORGANIZATIONIDENTITYCODE , "" );
            AddFilterLikeIn( TraxResourceSearchViewRow.C_ORGANIZATIONTYPECODE , "" );
            AddFilterLikeIn( TraxResourceSearchViewRow.C_ORGANIZATIONSTATECODE , "" );
            AddFilterLikeIn( TraxResourceSearchViewRow.C_STATUS , "" );
            // AllowRead is the only field registered through AddFilterEqual.
            AddFilterEqual(TraxResourceSearchViewRow.C_ALLOWREAD, null);
            // Called last, once all thirteen labels, mappings and filters are in place.
            PostConstructor();
            
        }


        /// <summary>
        /// Ignores filters, sort and columns; the procedure receives only the stored search text
        /// and the user ID.
        /// </summary>
        public override void Fill( IFilterData[] filters, ISort[] sort, int UserID, IEnumerable<string> columns = null)
        {
            // Remove the old rows and reset the downstream views.
            Recycle( );
            // SqlParameter names must match the parameters declared by usp_query_ResponderSearch.
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@String", _txtsearch), new SqlParameter("@UserID", UserID) };
            FillByStoredProcedure("usp_query_ResponderSearch", parameters);
        }

        /// <summary>
        /// Repeats the procedure call and returns the first column of every row as a string; field
        /// and startsWith are not read.
        /// </summary>
        public List<string> Fill(string field, int UserID, string startsWith)
        {
            List<string> list = new List<string>();
            // Remove the old rows and reset the downstream views.
            Recycle();

            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@String", _txtsearch), new SqlParameter("@UserID", UserID) };
            FillByStoredProcedure("usp_query_ResponderSearch", parameters);

            // With no rows the result is an empty list, never null.
            if (DataTable.Rows.Count > 0)
            {
                foreach (DataRow row in DataTable.Rows)
                {
                    // Column 0 is whatever the procedure returns first, converted with
                    // DataUtility.ReadString.
                    list.Add(DataUtility.ReadString(row[0]));
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the same text whatever filters are passed: with C_PK equal to "PK", the format
        /// yields " TraxResourceSearchViewRow.PK IS NULL", with a leading space, qualified by the
        /// same row type name given to the base constructor.
        /// </summary>
        protected override string CustomFilter(IFilterData[] filters)
        {

            string rv = string.Format(@" TraxResourceSearchViewRow.{0} IS NULL", TraxResourceSearchViewRow.C_PK);

            return (rv);
        }

        /// <summary>
        /// Returns null for any field.
        /// </summary>
        protected override string CustomSelection(string field)
        {
            string rv = null;
            return (rv);
        }

        /// <summary>
        /// Produces a filter only for a non-null filter that has IncludeChildren set and targets
        /// OrganizationPK or OrganizationName; otherwise it returns null. In both cases this view's
        /// OrganizationPK is the column matched. The organization list's PK column is used for a PK
        /// filter, and its Name column for a name filter.
        /// </summary>
        protected override string OverrideFilter(IFilterData f, int parmfiltercount)
        {
            string filter = null;
            if (f != null)
            {
                if (f.IncludeChildren)
                {
                    if (f.Field == TraxResourceSearchViewRow.C_ORGANIZATIONPK)
                        filter = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_PK, TraxResourceSearchViewRow.C_ORGANIZATIONPK, f, parmfiltercount);
                    else if (f.Field == TraxResourceSearchViewRow.C_ORGANIZATIONNAME)
                        filter = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_Name, TraxResourceSearchViewRow.C_ORGANIZATIONPK, f, parmfiltercount);
                }
            }
            return (filter);
        }

        /// <summary>
        /// Returns null.
        /// </summary>
        protected override string BuildFromSelectionString()
        {
            string rv=null;
            return (rv);
        }

        /// <summary>
        /// Each access builds a new typed read-only wrapper over this view.
        /// </summary>
        public IList<TraxResourceSearchViewRow> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        public TraxResourceSearchViewRow this[int index]
        {
            // Range is checked here: for 4 rows, index 4 or -1 throws ArgumentOutOfRangeException,
            // and 0 to 3 each return a new row object.
            get { if (0 <= index && index < DataTable.Rows.Count) return new TraxResourceSearchViewRow(this, DataTable.Rows[index]); else throw new System.ArgumentOutOfRangeException(); }
        }
        
        /// <summary>
        /// Typed, read-only IList over the view's DataTable rows.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxResourceSearchViewRow>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table){}
            public override TraxResourceSearchViewRow this[int index]
            {
                // No range check here; an out-of-range index is left for DataTable.Rows to reject.
                get { return new TraxResourceSearchViewRow(Table, Table.DataTable.Rows[index]); }
                // Writes are refused through NotSupported.
                set { NotSupported(); }
            }
        }
    }

    /// <summary>
    /// Typed reader over one search result row, reading each column by the name constants below.
    /// </summary>
    public class TraxResourceSearchViewRow : Row
    {
        public  TraxResourceSearchViewRow(Table view, DataRow row) : base(view, row) { }

        /// <summary>
        /// Property getters look these names up in the filled table, so each must equal a result
        /// column name.
        /// </summary>
        public static readonly string C_PK = "PK";
        public static readonly string C_ORGANIZATIONPK = "OrganizationPK";
        public static readonly string C_SCORE = "Score";
        public static readonly string C_FIRSTNAME = "FirstName";
        public static readonly string C_IDENTITYCODE = "IdentityCode";
        public static readonly string C_LASTNAME = "LastName";
        public static readonly string C_ORGRANK = "OrgRank";
        public static readonly string C_ORGANIZATIONNAME = "OrganizationName";
        public static readonly string C_ORGANIZATIONIDENTITYCODE = "OrganizationIdentityCode";
        public static readonly string C_ORGANIZATIONTYPECODE = "OrganizationTypeCode";
        public static readonly string C_ORGANIZATIONSTATECODE = "OrganizationStateCode";
        public static readonly string C_STATUS = "Status";
        public static readonly string C_ALLOWREAD = "AllowRead";

        /// <summary>
        /// Integer columns other than AllowRead pass int.MinValue to GetField, and string columns
        /// pass string.Empty.
        /// </summary>
        public int PK  
        { 
            get{return(this.GetField<int>( C_PK, int.MinValue ));} 
        }

        public int OrganizationPK
        {
            get { return (this.GetField<int>(C_ORGANIZATIONPK, int.MinValue)); }            
        }

        public int Score
        {
            get { return (this.GetField<int>(C_SCORE, int.MinValue)); }            
        }
        public string FirstName  
        { 
            get{return(this.GetField<string>( C_FIRSTNAME, string.Empty ));} 
        }
        public string IdentityCode  
        { 
            get{return(this.GetField<string>( C_IDENTITYCODE, string.Empty ));} 
        }
        public string LastName  
        { 
            get{return(this.GetField<string>( C_LASTNAME, string.Empty ));} 
        }
        public string OrgRank  
        { 
            get{return(this.GetField<string>( C_ORGRANK, string.Empty ));} 
        }
        public string OrganizationName  
        { 
            get{return(this.GetField<string>( C_ORGANIZATIONNAME, string.Empty ));} 
        }
        public string OrganizationIdentityCode  
        { 
            get{return(this.GetField<string>( C_ORGANIZATIONIDENTITYCODE, string.Empty ));} 
        }

        public string OrganizationTypeCode
        {
            get { return (this.GetField<string>(C_ORGANIZATIONTYPECODE, string.Empty)); }
        }

        public string OrganizationStateCode
        {
            get { return (this.GetField<string>(C_ORGANIZATIONSTATECODE, string.Empty)); }
        }
        public string Status  
        { 
            get{return(this.GetField<string>( C_STATUS, string.Empty ));} 
        }

        /// <summary>
        /// Read as an int with 0 as the default, unlike the other integer columns, and returned as
        /// the raw number rather than a bool.
        /// </summary>
        public int AllowRead
        {
            get { return (this.GetField<int>(C_ALLOWREAD, 0)); }
        }

        /// <summary>
        /// Starts with OrganizationPK before PK and leaves out the organization identity, type and
        /// state codes, e.g. "TraxResourceSearchViewRow Row | OrganizationPK=3 | PK=12 | Score=...
        /// | ... | Status=... | AllowRead=1".
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.Append("TraxResourceSearchViewRow Row");
            s.Append(" | " + C_ORGANIZATIONPK + "=");
            s.Append(OrganizationPK);
            s.Append(" | "+C_PK+"=");
            s.Append(PK);
            s.Append(" | " + C_SCORE + "=");
            s.Append(Score);
            s.Append(" | " + C_FIRSTNAME + "=");
            s.Append(FirstName);
            s.Append(" | "+C_IDENTITYCODE+"=");
            s.Append(IdentityCode);
            s.Append(" | "+C_LASTNAME+"=");
            s.Append(LastName);
            s.Append(" | "+C_ORGRANK+"=");
            s.Append(OrgRank);
            s.Append(" | "+C_ORGANIZATIONNAME+"=");
            s.Append(OrganizationName);
            s.Append(" | " + C_STATUS + "=");
            s.Append(Status);
            s.Append(" | " + C_ALLOWREAD + "=");
            s.Append(AllowRead);
            
            return( s.ToString() );
        }
    }
}
