/*
 * Lists users together with their primary organization, the account and relationship reachable
 * through the requesting user's account permissions, and any linked responder and that responder's
 * organization. The constructor registers display labels, default columns, mappings from view
 * columns to aliased source columns, and filters. BuildFromSelectionString writes the FROM clause
 * using the aliases those mappings name. It reads UserID and WebUsersOnly each time it runs, so
 * both must be set before a query is built. Fill(field, userID, startsWith) reuses that FROM
 * clause to return the distinct values of a single column for lookup lists. Rows and the indexer
 * expose the loaded DataTable rows as UserViewList2Row objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Views.Incident.DataSet;

namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// This view provides a flattened, denormalized view of the user records.  Note that despite the fact
    /// that users are contained within an organization and are fundamentally Organization Resources, this
    /// view drives directly from the user table to permit selection of users on a System- global basis.
    /// </summary>
    public class UserViewList2 : IViewBaseClass, IViewList
    {
        #region Constructors 
        /// <summary>
        /// uses the original constructor to build the query and sets the AllowCreate flag
        /// </summary>
        /// <param name="allowCreate"></param>
        public UserViewList2 ( bool allowCreate ) : this ( )
        {
            // Runs after the chained parameterless constructor, including its PostConstructor
            // call, has finished.
            AllowCreate = allowCreate;
        }

        #region Filter/Sort/Select 
        /// <summary>
        /// Registration happens in a fixed order: labels, default columns, source mappings, then
        /// filters. PostConstructor is called only after all of them are in place.
        /// </summary>
        public UserViewList2()
            : base("Incident", "UserViewList2", UserViewList2Row.C_OrganizationPK, "UserViewList2Row")
        {
            // PK is the identity column, and it is mapped below to the user table's ID column.
            IdentityColumn = UserViewList2Row.C_PK;
            // Keys are view column names and values are display labels; because Dictionary.Add
            // throws ArgumentException on a repeated key, each column can be registered only once.
            TableFields = new Dictionary<string, string>();
            TableFields.Add( UserViewList2Row.C_PK, "Primary Key" ); 
			TableFields.Add( UserViewList2Row.C_UserName, "UserName" ); 
			TableFields.Add( UserViewList2Row.C_FullName, "FullName" ); 
			TableFields.Add( UserViewList2Row.C_Inactive, "Disabled" );
			TableFields.Add( UserViewList2Row.C_OrganizationPK, "Organization PK" ); 
			TableFields.Add( UserViewList2Row.C_OrganizationName, "Organization" ); 
			TableFields.Add( UserViewList2Row.C_AllowUpdate, "Allow Update" ); 
			TableFields.Add( UserViewList2Row.C_AllowDelete, "Allow Delete" ); 
			TableFields.Add( UserViewList2Row.C_RowID, "RowID" ); 
			TableFields.Add( UserViewList2Row.C_RowCreated, "RowCreated" ); 
			TableFields.Add( UserViewList2Row.C_RowVersion, "RowVersion" ); 
			TableFields.Add( UserViewList2Row.C_RowStatus, "RowStatus" ); 
			TableFields.Add( UserViewList2Row.C_ResponderPK, "Responder PK" );
			TableFields.Add( UserViewList2Row.C_ResponderFirstName, "Responder First Name" );
			TableFields.Add( UserViewList2Row.C_ResponderLastName, "Responder Last Name" );
			TableFields.Add( UserViewList2Row.C_ResponderIdentity, "Responder Identity" );
			TableFields.Add( UserViewList2Row.C_ResponderOrganizationPK, "Responder Organization PK" );
			TableFields.Add( UserViewList2Row.C_ResponderOrganizationName, "Responder Organization Name" );
			TableFields.Add( UserViewList2Row.C_AccountName, "Account Name" ); 
			TableFields.Add( UserViewList2Row.C_AccountRelationship, "Account Relationship" ); 
			TableFields.Add( UserViewList2Row.C_TAGAPP, "Tag Application" ); 
			TableFields.Add( UserViewList2Row.C_TRACKAPP, "Track Application" ); 
			
			// Five columns are marked as defaults; every other registered column is still
			// available by name.
			DefaultColumns.Add( UserViewList2Row.C_UserName );
			DefaultColumns.Add( UserViewList2Row.C_FullName );
			DefaultColumns.Add( UserViewList2Row.C_Inactive );
			DefaultColumns.Add( UserViewList2Row.C_OrganizationName );
			DefaultColumns.Add( UserViewList2Row.C_AccountName );
			// Each call maps a view column to a table alias plus a source column. The aliases must
			// match the ones BuildFromSelectionString writes: "rto" is the responder's
			// organization, "AccountRef" is the joined Reference row, and "UserPermissions" is the
			// grouped subquery. Fill builds "alias.column" from these mappings.
			TableFieldNamesAdd( "[User]", UserTable.UserIDCol, UserViewList2Row.C_PK );
			TableFieldNamesAdd( "[User]", UserTable.UsernameCol, UserViewList2Row.C_UserName );
			TableFieldNamesAdd( "[User]", UserTable.FullNameCol, UserViewList2Row.C_FullName );
			TableFieldNamesAdd( "[User]", UserTable.InactiveCol, UserViewList2Row.C_Inactive );
			TableFieldNamesAdd( "[User]", UserTable.PrimaryOrgCol, UserViewList2Row.C_OrganizationPK );
			TableFieldNamesAdd( "TraxOrganization", TraxOrganizationTable.NameCol, UserViewList2Row.C_OrganizationName );
			TableFieldNamesAdd( "[User]", UserTable.RowIDCol, UserViewList2Row.C_RowID );
			TableFieldNamesAdd( "[User]", UserTable.RowCreatedCol, UserViewList2Row.C_RowCreated );
			TableFieldNamesAdd( "[User]", UserTable.RowVersionCol, UserViewList2Row.C_RowVersion );
			TableFieldNamesAdd( "[User]", UserTable.RowStatusCol, UserViewList2Row.C_RowStatus );
			TableFieldNamesAdd( "TraxPerson", TraxPersonTable.TraxIDCol, UserViewList2Row.C_ResponderPK );
			TableFieldNamesAdd( "TraxPerson", TraxPersonTable.FirstNameCol, UserViewList2Row.C_ResponderFirstName );
			TableFieldNamesAdd( "TraxPerson", TraxPersonTable.LastNameCol, UserViewList2Row.C_ResponderLastName );
			TableFieldNamesAdd( "TraxPerson", TraxPersonTable.IdentityCodeCol, UserViewList2Row.C_ResponderIdentity );
			TableFieldNamesAdd( "TraxPerson", TraxPersonTable.OrgTraxIDCol, UserViewList2Row.C_ResponderOrganizationPK );
			TableFieldNamesAdd( "rto", TraxOrganizationTable.NameCol, UserViewList2Row.C_ResponderOrganizationName );
			TableFieldNamesAdd( "Account", AccountTable.NameCol, UserViewList2Row.C_AccountName );
			TableFieldNamesAdd( "AccountRef", ReferenceTable.DescriptionCol, UserViewList2Row.C_AccountRelationship );
			// These two point at the MAX columns of the grouped permission subquery, which is why
			// the row classes read them as ints.
			TableFieldNamesAdd( "UserPermissions", UserPermissionsTable.ItemUpdateCol, UserViewList2Row.C_AllowUpdate );
			TableFieldNamesAdd( "UserPermissions", UserPermissionsTable.ItemDeleteCol, UserViewList2Row.C_AllowDelete );
			TableFieldNamesAdd( "[User]", UserTable.TagAppCol, UserViewList2Row.C_TAGAPP );
			TableFieldNamesAdd( "[User]", UserTable.TrackAppCol, UserViewList2Row.C_TRACKAPP );
            
			// The trailing true argument appears only on the four organization filters, which are
			// exactly the fields OverrideFilter handles when children are included.
			AddFilterNumber( UserViewList2Row.C_PK, "0" );
			AddFilterLikeIn( UserViewList2Row.C_UserName, "" );
			AddFilterLikeIn( UserViewList2Row.C_FullName, "" );
			AddFilterEqual( UserViewList2Row.C_Inactive, null );
			AddFilterNumber( UserViewList2Row.C_OrganizationPK, "0", true );
			AddFilterLikeIn( UserViewList2Row.C_OrganizationName, "", true );
			AddFilterNumber( UserViewList2Row.C_ResponderPK, "0" );
			AddFilterLikeIn( UserViewList2Row.C_ResponderFirstName, "" );
			AddFilterLikeIn( UserViewList2Row.C_ResponderLastName, "" );
			AddFilterLikeIn( UserViewList2Row.C_ResponderIdentity, "" );
			AddFilterNumber( UserViewList2Row.C_ResponderOrganizationPK, "0", true );
			AddFilterLikeIn( UserViewList2Row.C_ResponderOrganizationName, "", true );
			AddFilterLikeIn( UserViewList2Row.C_AccountName, "" );
			AddFilterLikeIn( UserViewList2Row.C_AccountRelationship, "" );
			AddFilterEqual( UserViewList2Row.C_AllowDelete, null );
			AddFilterEqual( UserViewList2Row.C_AllowUpdate, null );
			AddFilterEqual( UserViewList2Row.C_TAGAPP, null );
			AddFilterEqual( UserViewList2Row.C_TRACKAPP, null );
            PostConstructor();
        }
        #endregion
        #endregion
    
        /// <summary>
        /// Read by BuildFromSelectionString on every call. When it is true, a password IS NOT NULL
        /// test is added to the user/organization join, so users with no password value drop out.
        /// </summary>
        public bool WebUsersOnly;
        
        #region Typed Rows
        /************************************************************************/
        /* This is the accessor routine that should be used to get the record 
        /* OBJECTS you will want to use. It wraps the records currently loaded 
        /* into this view as typed rows.
        /*
        /************************************************************************/	
        public IList<UserViewList2Row> Rows
        {
            get
            {
                // A new wrapper is created on each access. It reads DataTable rows only when it is
                // indexed, so it reflects whatever the last Fill loaded.
                return new TypedReadOnlyTableWrapper( this );
            }
        }

        /************************************************************************/
        /* Access to the above is through an array-style interface:
        /*
        /* Supports T view = new SomeViewList();
        /* T row = view[ 0 ];
        
        /************************************************************************/	
        public UserViewList2Row this[ int index ]
        {
            get
            {
                // Both bounds are checked: with 3 rows loaded, an index of -1 or 3 throws
                // ArgumentOutOfRangeException. Each call wraps the same DataRow in a new row
                // object.
                if ( 0 <= index && index < DataTable.Rows.Count ) 
                    return new UserViewList2Row( this, DataTable.Rows[ index ] ); 
                else 
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion

        #region Typed Rows
        /// <summary>
        /// Read-only list adapter returned by Rows; it creates a row object for each index as it is
        /// read.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper< UserViewList2Row >
        {
            public TypedReadOnlyTableWrapper( Table table )
                : base ( table ) 
            {
            }
        
            public override UserViewList2Row this[ int index ]
            {
                get
                {
                    // This indexer does no bounds check of its own, so a bad index fails inside
                    // DataTable.Rows.
                    return new UserViewList2Row( Table, Table.DataTable.Rows[ index ] );
                }
                set
                {
                    // Writing through the list is rejected; rows can only be read.
                    NotSupported();
                }
            }
        }
        #endregion

        #region Add New Table functions
        /// <summary>
        /// Returns the distinct values of one view column, sorted, for the permission scope of
        /// userID, optionally narrowed to values starting with startsWith. This method replaces the
        /// view's command text and reloads its DataTable.
        /// </summary>
        public List<string> Fill( string field, int userID, string startsWith )
        {
            // This must be set first, because BuildFromSelectionString below writes UserID into
            // the permission subquery.
            UserID = userID;
            List<string> results = new List<string>();
            string sourceFieldName = null;
            string selection = null;
            // Only a field with a mapping and a non-empty source table gives a column expression.
            // For example, C_UserName becomes "[User]." followed by the user table's username
            // column name.
            if ( TableFieldNames.ContainsKey( field ) )
            {
                if ( string.IsNullOrEmpty( TableFieldNames[ field ].SourceTable ) )
                {
                }
                else
                {
                    sourceFieldName = string.Format( "{0}.{1}", TableFieldNames[ field ].SourceTable, TableFieldNames[ field ].SourceField.Name );
                }
            }
            // An unknown or unmapped field returns an empty list without running any query.
            if ( string.IsNullOrEmpty( sourceFieldName ) )
            {
                return results;
            }
            // At this point selection is always null, so the selected expression is the mapped
            // source column itself.
            if ( selection == null )
            {	// create short-hand for the field requested if it is not already defined
                selection = sourceFieldName;
            }
            // Recycle is called before the new command and where texts are assigned.
            Recycle();
            StringBuilder selectBuilder = new StringBuilder();
            // The single result column is named ItemValue and sits at index 0, which is what the
            // read loop below relies on.
            selectBuilder.Append( string.Format( "SELECT Distinct {0} AS ItemValue", selection ) );
            selectBuilder.Append( BuildFromSelectionString() );
            SelectCommandText = selectBuilder.ToString();
            StringBuilder whereBuilder = new StringBuilder();
            // Create starting filter parameter to populate proper list
            if ( !string.IsNullOrEmpty( startsWith ) )
            {
				// The prefix is applied only when the field has a registered filter that lists a
				// "STARTWITH" operation. Otherwise startsWith is ignored and every distinct value
				// is returned.
				if ( FilterFields.ContainsKey( field ) )
				{
					if ( Array.IndexOf( FilterFields[ field ].Operations, "STARTWITH" ) >= 0 )
					{
                		// The value becomes startsWith plus "%", so "jo" matches "john" and
                		// "jones". It is passed as the @ItemValue parameter with a LIKE comparison
                		// instead of being placed in the SQL text.
                		Parameter sqlField = new Parameter( sourceFieldName, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE );
                		this.AddSelectParameter( sqlField );
                		whereBuilder.Append( " Where " );
                		whereBuilder.Append( sqlField.Clause );
					}
				}
			}
            // The sort uses the same expression as the DISTINCT column, which SQL Server requires
            // for SELECT DISTINCT. The final text is either " Where ... ORDER BY ..." or just "
            // ORDER BY ...".
            whereBuilder.Append( string.Format( " ORDER BY {0}", sourceFieldName ) );
            SelectWhereText = whereBuilder.ToString();
            Fill();

            if ( DataTable.Rows.Count > 0 )
            {
                foreach ( DataRow row in DataTable.Rows )
                {
                    // Each value in column 0 is converted with DataUtility.ReadString and added in
                    // query order.
                    results.Add( DataUtility.ReadString( row[ 0 ] ) );
                }
            }
            return results;
        }
        #endregion
		
		#region Merge new Select Fields
		/// <summary>
		/// Builds the shared FROM clause. Users are joined to their primary organization, and that
		/// organization must appear among the organizations for which UserID holds account-type
		/// read permission. Account, relationship, responder and responder-organization data are
		/// then joined onto that.
		/// </summary>
		protected override string BuildFromSelectionString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append( " FROM" );
			builder.Append( " [User]" );
			builder.Append( " INNER JOIN TraxOrganization ON" );
			builder.Append( string.Format( " [User].{0}", User.C_PRIMARYORG ) );
			builder.Append( " =" );
			builder.Append( string.Format( " TraxOrganization.{0}", TraxOrganization.C_TRAXID ) );
			if ( WebUsersOnly )
			{
				// This test is part of the join's ON condition, not a WHERE clause.
				builder.Append( string.Format( " AND [User].{0} IS NOT NULL", User.C_PASSWORD ) );
			}
			builder.Append( " INNER JOIN" );
			// The subquery keeps only UserID's rows with the Account type code and ItemRead equal
			// to 1. It groups them by user, organization, relationship and type code. MAX over the
			// INT cast gives the largest flag value among the rows in each group.
			builder.Append( string.Format( " (select {0}", UserPermissions.C_USERID ) );
			builder.Append( string.Format( ", {0}", UserPermissions.C_ORGTRAXID ) );
			builder.Append( string.Format( ", {0}", UserPermissions.C_ACCOUNTRELATIONSHIP ) );
			builder.Append( string.Format( ", {0}", UserPermissions.C_TYPECODE ) );
			builder.Append( string.Format( ", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMREAD ) );
			builder.Append( string.Format( ", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMUPDATE ) );
			builder.Append( string.Format( ", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMDELETE ) );
			builder.Append( string.Format( ", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMPRINT ) );
			builder.Append( " from UserPermissions " );
			// UserID and the numeric codes are formatted directly into the SQL text, so UserID has
			// to hold the intended user before this method runs.
			builder.Append( string.Format( " where {0} = {1} and {2} = {3} and {4} = {5}", UserPermissions.C_USERID, UserID, UserPermissions.C_TYPECODE, (int)UserPermissions.TypeCode.Account, UserPermissions.C_ITEMREAD, 1 ) );
			builder.Append( string.Format( "  group by  {0}, {1}, {2}, {3}", UserPermissions.C_USERID, UserPermissions.C_ORGTRAXID, UserPermissions.C_ACCOUNTRELATIONSHIP, UserPermissions.C_TYPECODE ) );
			// The alias UserPermissions lets the outer joins and the column mappings refer to the
			// grouped result as if it were the table.
			builder.Append( ") UserPermissions" );
			builder.Append( " ON" );
			builder.Append( string.Format( " UserPermissions.{0}", UserPermissions.C_ORGTRAXID ) );
			builder.Append( " =" );
			builder.Append( string.Format( " TraxOrganization.{0}", TraxOrganization.C_TRAXID ) );
			// These inner joins drop organizations with no account link. Because the groups split
			// by relationship, a user can appear once for each matching permission group and
			// account.
			builder.Append( " INNER JOIN TraxOrganizationAccount ON" );
			builder.Append( string.Format( " TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_TRAXID ) );
			builder.Append( " =" );
			builder.Append( string.Format( " UserPermissions.{0}", UserPermissions.C_ORGTRAXID ) );
			builder.Append( " INNER JOIN Account ON" );
			builder.Append( string.Format( " Account.{0}", Account.C_ACCOUNTID ) );
			builder.Append( " =" );
			builder.Append( string.Format( " TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_ACCOUNTID ) );
			// A left join, so a relationship code with no Reference row in the AccountRelationship
			// category leaves AccountRelationship null but keeps the user.
			builder.Append( " LEFT JOIN Reference AccountRef ON" );
			builder.Append( string.Format( " UserPermissions.{0}", UserPermissions.C_ACCOUNTRELATIONSHIP ) );
			builder.Append( " =" );
			builder.Append( string.Format( " AccountRef.{0}", Reference.C_CODE ) );
			builder.Append( " AND" );
			builder.Append( string.Format( " AccountRef.{0}", Reference.C_REFERENCECATEGORYID ) );
			builder.Append( string.Format( " = {0}", ( ( int )ReferenceCategories.Categories.AccountRelationship ).ToString() ) );
			// TraxPerson and "rto", a second alias of TraxOrganization, are left-joined, so users
			// with no linked responder still appear and their responder columns are null.
			builder.Append( " LEFT JOIN TraxPerson ON" );
			builder.Append( string.Format( " [User].{0}", User.C_TRAXID ) );
			builder.Append( " =" );
			builder.Append( string.Format( " TraxPerson.{0}", TraxPerson.C_TRAXID ) );
			builder.Append( " LEFT JOIN TraxOrganization rto ON" );
			builder.Append( string.Format( " rto.{0}", TraxOrganization.C_TRAXID ) );
			builder.Append( " =" );
			builder.Append( string.Format( " TraxPerson.{0}", TraxPerson.C_ORGTRAXID ) );
			
			return builder.ToString();
		}
		#endregion
		
		#region Optional table join
		/// <summary>
		/// Handles only filters with IncludeChildren set on one of the four organization fields,
		/// and returns null in every other case. The first argument names the organization-list
		/// column to match (PK or Name); the second names the view PK column that gets restricted.
		/// </summary>
		protected override string OverrideFilter( IFilterData f, int parmfiltercount ) 
		{
			string thisfilter = null;
			if ( f != null )
			{
				if ( f.IncludeChildren )
				{
					if ( f.Field == UserViewList2Row.C_OrganizationPK )
					{
						thisfilter = BuildOrgChildrenFilterString( TraxOrganizationViewList2Row.C_PK, UserViewList2Row.C_OrganizationPK, f, parmfiltercount );
					}
					else if ( f.Field == UserViewList2Row.C_OrganizationName )
					{
						// A name filter still restricts by OrganizationPK; the name is matched
						// against the organization list's Name column.
						thisfilter = BuildOrgChildrenFilterString( TraxOrganizationViewList2Row.C_Name, UserViewList2Row.C_OrganizationPK, f, parmfiltercount );
					}
					else if ( f.Field == UserViewList2Row.C_ResponderOrganizationPK )
					{
						thisfilter = BuildOrgChildrenFilterString( TraxOrganizationViewList2Row.C_PK, UserViewList2Row.C_ResponderOrganizationPK, f, parmfiltercount );
					}
					else if ( f.Field == UserViewList2Row.C_ResponderOrganizationName )
					{
						// Same as above, but for the responder's organization instead of the
						// user's primary organization.
						thisfilter = BuildOrgChildrenFilterString( TraxOrganizationViewList2Row.C_Name, UserViewList2Row.C_ResponderOrganizationPK, f, parmfiltercount );
					}
				}
			}
			return thisfilter;
		}
		#endregion
	}
}
