/*
 * Runs a free-text equipment search through the usp_query_EquipmentSearch stored procedure and
 * exposes each result row as a typed object. The constructor keeps the search text, registers a
 * display label, a source table and column, and a filter for each of the nine result columns, and
 * then calls PostConstructor. Each Fill first empties the view with Recycle and then calls the
 * procedure with the stored text and the caller's user ID. TraxEquipmentSearchViewRow reads one
 * result row by column-name constants, and both the list indexer and the Rows wrapper build a new
 * row object over the underlying DataRow on each access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxEquipmentSearchViewList : IViewBaseClass, IViewList
    {
        string _txtsearch;

        /// <summary>
        /// Chains to the one-argument constructor first, so AllowCreate is assigned only after all
        /// registrations and PostConstructor have already run.
        /// </summary>
        public TraxEquipmentSearchViewList(string txtSearch, bool allowCreate):this(txtSearch)
        {
            AllowCreate = allowCreate;
        }

        /// <summary>
        /// Hands the base class the area name, this view's name, the organization-PK column name
        /// and the row type name.
        /// </summary>
        public TraxEquipmentSearchViewList( string txtSearch) 
            : base( "Incident", "TraxEquipmentSearchViewList", TraxEquipmentSearchViewRow.C_OrganizationPK, "TraxEquipmentSearchViewRow" )
        {
            IdentityColumn = TraxEquipmentSearchViewRow.C_PK;
            _txtsearch = txtSearch;

            // Maps each result column name to its display label; Dictionary.Add throws if the same
            // column name is added twice.
            TableFields = new Dictionary<string, string>();
            TableFields.Add(TraxEquipmentSearchViewRow.C_PK, "PK");
            TableFields.Add(TraxEquipmentSearchViewRow.C_SCORE, "Score");
            TableFields.Add(TraxEquipmentSearchViewRow.C_Description, "Description");
            TableFields.Add(TraxEquipmentSearchViewRow.C_IdentityCode, "ID");
            TableFields.Add(TraxEquipmentSearchViewRow.C_OrganizationPK, "Organization PK");
            TableFields.Add(TraxEquipmentSearchViewRow.C_OrganizationName, "Organization Name");
            TableFields.Add(TraxEquipmentSearchViewRow.C_OrganizationIdentityCode, "Organization Identity Code");
            TableFields.Add(TraxEquipmentSearchViewRow.C_ORGANIZATIONTYPECODE, "Organization Type Code");
            TableFields.Add(TraxEquipmentSearchViewRow.C_ORGANIZATIONSTATECODE, "Organization State Code");

            // Description, ID and organization name are the only columns registered as defaults.
            DefaultColumns.Add(TraxEquipmentSearchViewRow.C_Description);
            DefaultColumns.Add(TraxEquipmentSearchViewRow.C_IdentityCode);
            DefaultColumns.Add(TraxEquipmentSearchViewRow.C_OrganizationName);

            // Ties each result column to a source table and column; Score is the one column given
            // null for both.
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.TraxIDCol, TraxEquipmentSearchViewRow.C_PK );
            TableFieldNamesAdd(null, null, TraxEquipmentSearchViewRow.C_SCORE);
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.DescriptionCol, TraxEquipmentSearchViewRow.C_Description);
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.IdentityCodeCol, TraxEquipmentSearchViewRow.C_IdentityCode);
            TableFieldNamesAdd("TraxEquipment", TraxEquipmentTable.OrgTraxIDCol, TraxEquipmentSearchViewRow.C_OrganizationPK);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, TraxEquipmentSearchViewRow.C_OrganizationName);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IdentityCodeCol, TraxEquipmentSearchViewRow.C_OrganizationIdentityCode);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TypeCodeCol, TraxEquipmentSearchViewRow.C_ORGANIZATIONTYPECODE);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.StateTerritoryCodeCol, TraxEquipmentSearchViewRow.C_ORGANIZATIONSTATECODE);

            // OrganizationPK and OrganizationName are registered with a trailing true, and they
            // are the same two fields that OverrideFilter handles when children are included.
            AddFilterNumber( TraxEquipmentSearchViewRow.C_PK, "0" );
            AddFilterNumber(TraxEquipmentSearchViewRow.C_SCORE, null);
            AddFilterLikeIn( TraxEquipmentSearchViewRow.C_Description, "" );
            AddFilterLikeIn( TraxEquipmentSearchViewRow.C_IdentityCode, "" );
            AddFilterNumber( TraxEquipmentSearchViewRow.C_OrganizationPK, "", true );
            AddFilterLikeIn( TraxEquipmentSearchViewRow.C_OrganizationName, "", true );
            AddFilterLikeIn( TraxEquipmentSearchViewRow.C_OrganizationIdentityCode, "" );
            AddFilterLikeIn( TraxEquipmentSearchViewRow.C_ORGANIZATIONTYPECODE, "" );
            AddFilterLikeIn( TraxEquipmentSearchViewRow.C_ORGANIZATIONSTATECODE, "" );

            // Runs as the last step, after every label, mapping and filter above has been
            // registered.
            PostConstructor();
        }

        /// <summary>
        /// The filters, sort and columns arguments are not passed to the procedure; only the stored
        /// search text and the user ID reach it.
        /// </summary>
        public override void Fill( IFilterData[] filters, ISort[] sort, int UserID, IEnumerable<string> columns = null)
        {
            // Remove the old rows and reset the downstream views.
            Recycle( );

            // With SqlParameter, these names must match the parameters declared by
            // usp_query_EquipmentSearch.
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@String", _txtsearch), new SqlParameter("@UserID", UserID) };
            FillByStoredProcedure("usp_query_EquipmentSearch", parameters);
        }

        /// <summary>
        /// Runs the same procedure call as the other Fill and returns the first column of each row
        /// as a string; field and startsWith are not read, so they do not narrow the list.
        /// </summary>
        public List<string> Fill(string field, int userID, string startsWith)
        {
            List<string> list = new List<string>();

            // Remove the old rows and reset the downstream views.
            Recycle();

            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@String", _txtsearch), new SqlParameter("@UserID", userID) };
            FillByStoredProcedure("usp_query_EquipmentSearch", parameters);

            // When there are zero rows, the method returns an empty list rather than null.
            if(DataTable.Rows.Count > 0)
            {
                foreach (DataRow row in DataTable.Rows)
                {
                    // row[0] is whichever column the procedure returns first, read through
                    // DataUtility.ReadString.
                    list.Add(DataUtility.ReadString(row[0]));
                }
            }

            return list;
        }

        /// <summary>
        /// Returns null for every field.
        /// </summary>
        protected override string CustomSelection(string field)
        {
            string rv = null;
            return (rv);
        }

        /// <summary>
        /// Builds a filter only when f is non-null, IncludeChildren is set, and the field is
        /// OrganizationPK or OrganizationName; every other case returns null. Both cases match
        /// against this view's OrganizationPK column. The PK case keys on the organization list's
        /// PK column, and the Name case on its Name column; for example, an OrganizationName filter
        /// uses TraxOrganizationViewList2Row.C_Name.
        /// </summary>
        protected override string OverrideFilter(IFilterData f, int parmfiltercount)
        {
            string filter = null;
            if (f != null)
            {
                if (f.IncludeChildren)
                {
                    if (f.Field == TraxEquipmentSearchViewRow.C_OrganizationPK)
                        filter = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_PK, TraxEquipmentSearchViewRow.C_OrganizationPK, f, parmfiltercount);
                    else if (f.Field == TraxEquipmentSearchViewRow.C_OrganizationName)
                        filter = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_Name, TraxEquipmentSearchViewRow.C_OrganizationPK, f, parmfiltercount);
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
        /// Creates a new read-only typed wrapper over this view on every access.
        /// </summary>
        public IList<TraxEquipmentSearchViewRow> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        public TraxEquipmentSearchViewRow this[int index]
        {
            // Checks the range itself: with 3 rows, indexes 0 to 2 each return a new row object,
            // while 3 or -1 throws ArgumentOutOfRangeException.
            get { if (0 <= index && index < DataTable.Rows.Count) return new TraxEquipmentSearchViewRow(this, DataTable.Rows[index]); else throw new System.ArgumentOutOfRangeException(); }
        }
        /// <summary>
        /// Presents the view's DataTable as an IList of typed rows that cannot be written through.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxEquipmentSearchViewRow>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }
            public override TraxEquipmentSearchViewRow this[int index]
            {
                // Has no range check of its own, so a bad index is left for DataTable.Rows to
                // reject.
                get { return new TraxEquipmentSearchViewRow(Table, Table.DataTable.Rows[index]); }
                // Assigning an element is refused through NotSupported.
                set { NotSupported(); }
            }
        }
    }

    /// <summary>
    /// Typed reader over one search result row; each property reads its column by one of the name
    /// constants below.
    /// </summary>
    public class TraxEquipmentSearchViewRow : Row
    {
        public  TraxEquipmentSearchViewRow(Table view, DataRow row) : base(view, row) { }

        /// <summary>
        /// Properties look up columns by these names, so each must equal a column name in the
        /// filled table.
        /// </summary>
        public static readonly string C_PK = "PK";
        public static readonly string C_SCORE = "Score";
        public static readonly string C_Description = "Description";
        public static readonly string C_IdentityCode = "IdentityCode";
        public static readonly string C_OrganizationPK = "OrganizationPK";
        public static readonly string C_OrganizationName = "OrganizationName";
        public static readonly string C_OrganizationIdentityCode = "OrganizationIdentityCode";
        public static readonly string C_ORGANIZATIONTYPECODE = "OrganizationTypeCode";
        public static readonly string C_ORGANIZATIONSTATECODE = "OrganizationStateCode";
        

        /// <summary>
        /// Integer fields pass int.MinValue to GetField as the default and string fields pass
        /// string.Empty.
        /// </summary>
        public int PK  
        { 
            get{return(this.GetField<int>( C_PK, int.MinValue ));} 
        }


        public int Score
        {
            get { return (this.GetField<int>(C_SCORE, int.MinValue)); }
        }

        public string Description  
        { 
            get{return(this.GetField<string>( C_Description, string.Empty ));} 
        }
        public string IdentityCode  
        { 
            get{return(this.GetField<string>( C_IdentityCode, string.Empty ));} 
        }
        public int OrganizationPK  
        { 
            get{return(this.GetField<int>( C_OrganizationPK, int.MinValue ));} 
        }
        public string OrganizationName  
        { 
            get{return(this.GetField<string>( C_OrganizationName, string.Empty ));} 
        }
        public string OrganizationIdentityCode  
        { 
            get{return(this.GetField<string>( C_OrganizationIdentityCode, string.Empty ));} 
        }

        public string OrganizationTypeCode
        {
            get { return (this.GetField<string>(C_ORGANIZATIONTYPECODE, string.Empty)); }
        }

        public string OrganizationStateCode
        {
            get { return (this.GetField<string>(C_ORGANIZATIONSTATECODE, string.Empty)); }
        }
        /// <summary>
        /// Includes only PK, Score, Description, IdentityCode, OrganizationPK and OrganizationName
        /// and leaves out the three organization code columns, e.g. "TraxEquipmentSearchViewPaged
        /// Row | PK=7 | Score=40 | Description=... | IdentityCode=... | OrganizationPK=3 |
        /// OrganizationName=...".
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.Append("TraxEquipmentSearchViewPaged Row");  
            s.Append(" | "+C_PK+"=");
            s.Append(PK);
            s.Append(" | " + C_SCORE + "=");
            s.Append(Score);
            s.Append(" | " + C_Description + "=");
            s.Append(Description);
            s.Append(" | "+C_IdentityCode+"=");
            s.Append(IdentityCode);
            s.Append(" | "+C_OrganizationPK+"=");
            s.Append(OrganizationPK);
            s.Append(" | "+C_OrganizationName+"=");
            s.Append(OrganizationName);
            return( s.ToString() );
        }
    }
}
