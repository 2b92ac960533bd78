/*
 * Exposes TraxTeam records as a filterable, read-only list view whose rows are limited to
 * organizations the current user can read. The constructor registers each view column's caption,
 * its source table alias and column, default visibility and filter kind. BuildFromSelectionString
 * produces the FROM clause that both ordinary selects and Fill use, joining teams to
 * organizations, a per-user permission summary, accounts, reference lookups and credentials. Fill
 * reuses that clause to return the distinct values of one column, optionally narrowed by a prefix.
 * IncludeQualificationDetails is the shared switch that adds the per-qualification joins, and Fill
 * sets it before the FROM clause is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	public class TraxTeamViewList2 : IViewBaseClass, IViewList, IViewListQuals
	{
		/// <summary>
		/// Runs the parameterless constructor first, so all column and filter registration is done
		/// before AllowCreate is applied.
		/// </summary>
		public TraxTeamViewList2( bool allowCreate ) : this()
		{
			AllowCreate = allowCreate;
		}

		#region Public
		/// <summary>
		/// Returns a new read-only wrapper on each call; it holds no copy of the rows, so it
		/// reflects whatever the DataTable holds when it is indexed.
		/// </summary>
		public IList<TraxTeamViewList2Row> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		/// <summary>
		/// Valid indexes run from 0 to Rows.Count - 1, and anything else throws
		/// ArgumentOutOfRangeException. Each access wraps the DataRow in a fresh row object, so two
		/// reads of the same index give distinct instances over the same data.
		/// </summary>
		public TraxTeamViewList2Row this[ int index ]
		{
			get
			{
				if ( 0 <= index && index < DataTable.Rows.Count )
					return new TraxTeamViewList2Row( this, DataTable.Rows[ index ] );
				else
					throw new ArgumentOutOfRangeException();
			}
		}
		#endregion

		#region Constructor Methods
		public TraxTeamViewList2()
			: base( "Incident", "TraxTeamViewList2", TraxTeamViewList2Row.C_OrganizationPK, "TraxTeamViewList2Row", TraxTeamViewList2Row.C_QUALIFICATIONS )
		{
			// The team's own PK column is the identity column, while the base call above is given
			// the organization PK column.
			IdentityColumn = TraxTeamViewList2Row.C_PK;

			// Maps each view column key to the caption used for it; ROWID, ROWCREATED, ROWVERSION
			// and ROWSTATUS get source mappings below but no caption here.
			TableFields = new Dictionary<string, string>();
			TableFields.Add( TraxTeamViewList2Row.C_PK, "PK" );
			TableFields.Add( TraxTeamViewList2Row.C_DESIGNATION, "Designation" );
			TableFields.Add( TraxTeamViewList2Row.C_SUBKIND, "Kind" );
			TableFields.Add( TraxTeamViewList2Row.C_IDENTITYCODE, "ID" );
			TableFields.Add( TraxTeamViewList2Row.C_ISACTIVE, "Is Active" );
			TableFields.Add( TraxTeamViewList2Row.C_LEVELCode, "LevelCode" );
			TableFields.Add( TraxTeamViewList2Row.C_LEVEL, "Level" );
			TableFields.Add( TraxTeamViewList2Row.C_NAME, "Name" );
			TableFields.Add( TraxTeamViewList2Row.C_NIMSTYPECODE, "NIMS Type Code" );
			TableFields.Add( TraxTeamViewList2Row.C_NIMSTYPE, "NIMS Type" );
			TableFields.Add( TraxTeamViewList2Row.C_OrganizationPK, "Organization PK" );
			TableFields.Add( TraxTeamViewList2Row.C_OrganizationIdentityCode, "Organization ID" );
			TableFields.Add( TraxTeamViewList2Row.C_OrganizationName, "Organization Name" );
			TableFields.Add( TraxTeamViewList2Row.C_OrganizationStateTerritory, "Organization State" );
			TableFields.Add( TraxTeamViewList2Row.C_OrganizationStateTerritoryCode, "Organization State Code" );
			TableFields.Add( TraxTeamViewList2Row.C_OrganizationTypeCode, "Organization Type Code" );
			TableFields.Add( TraxTeamViewList2Row.C_OrganizationType, "Organization Type" );
			TableFields.Add( TraxTeamViewList2Row.C_CredentialExpirationDate, "Credential Expiration" );
			TableFields.Add( TraxTeamViewList2Row.C_CredentialIssueDate, "Credential Issue" );
			TableFields.Add( TraxTeamViewList2Row.C_CredentialCopies, "Credential Copies" );
			TableFields.Add( TraxTeamViewList2Row.C_QUALIFICATIONS, "Qualifications" );
			TableFields.Add( TraxTeamViewList2Row.C_ALLOWUPDATE, "Allow Update" );
			TableFields.Add( TraxTeamViewList2Row.C_ALLOWDELETE, "Allow Delete" );
			TableFields.Add( TraxTeamViewList2Row.C_ALLOWPRINT, "Allow Print" );
			TableFields.Add( TraxTeamViewList2Row.C_AccountName, "Account Name" );
			TableFields.Add( TraxTeamViewList2Row.C_AccountRelationship, "Account Relationship" );

			// These eight columns form the default column set, in this order.
			DefaultColumns.Add( TraxTeamViewList2Row.C_NAME );
			DefaultColumns.Add( TraxTeamViewList2Row.C_IDENTITYCODE );
			DefaultColumns.Add( TraxTeamViewList2Row.C_NIMSTYPE );
			DefaultColumns.Add( TraxTeamViewList2Row.C_DESIGNATION );
			DefaultColumns.Add( TraxTeamViewList2Row.C_OrganizationName );
			DefaultColumns.Add( TraxTeamViewList2Row.C_SUBKIND );
			DefaultColumns.Add( TraxTeamViewList2Row.C_ISACTIVE );
			DefaultColumns.Add( TraxTeamViewList2Row.C_LEVEL );
			
			// Only the two credential dates are registered as date fields, matching the
			// AddFilterDate calls and the type overrides after PostConstructor.
			FilterDateFields.Add( TraxTeamViewList2Row.C_CredentialExpirationDate, "Date" );
			FilterDateFields.Add( TraxTeamViewList2Row.C_CredentialIssueDate, "Date" );
			
			// Each mapping names the table alias exactly as it appears in BuildFromSelectionString
			// (reflevel, refnims, refstate, Reference, AccountRef, UserPermissions,
			// TraxCredential). Renaming an alias in one place without the other breaks the column
			// lookup and the Fill select that reads SourceTable.
			TableFieldNamesAdd( "TraxTeam", TraxTeamTable.TraxIDCol, TraxTeamViewList2Row.C_PK );
			TableFieldNamesAdd( "TraxTeam", TraxTeamTable.DesignationCol, TraxTeamViewList2Row.C_DESIGNATION );
			TableFieldNamesAdd( "TraxTeam", TraxTeamTable.SubKindCol, TraxTeamViewList2Row.C_SUBKIND );
			TableFieldNamesAdd( "TraxTeam", TraxTeamTable.IdentityCodeCol, TraxTeamViewList2Row.C_IDENTITYCODE );
			TableFieldNamesAdd( "TraxTeam", TraxTeamTable.IsActiveCol, TraxTeamViewList2Row.C_ISACTIVE );
			TableFieldNamesAdd( "TraxTeam", TraxTeamTable.LevelCol, TraxTeamViewList2Row.C_LEVELCode );
			// Level, NIMS type, state, organization type and account relationship all read the
			// same Reference description column, so they are told apart only by the alias of the
			// join they come from.
			TableFieldNamesAdd( "reflevel", ReferenceTable.DescriptionCol, TraxTeamViewList2Row.C_LEVEL );
			TableFieldNamesAdd( "TraxTeam", TraxTeamTable.NameCol, TraxTeamViewList2Row.C_NAME );
			TableFieldNamesAdd( "TraxTeam", TraxTeamTable.NIMSTypeCol, TraxTeamViewList2Row.C_NIMSTYPECODE );
			TableFieldNamesAdd( "refnims", ReferenceTable.DescriptionCol, TraxTeamViewList2Row.C_NIMSTYPE );
			TableFieldNamesAdd( "TraxTeam", TraxTeamTable.OrgTraxIDCol, TraxTeamViewList2Row.C_OrganizationPK );
			TableFieldNamesAdd( "TraxTeam", TraxTeamTable.RowIDCol, TraxTeamViewList2Row.C_ROWID );
			TableFieldNamesAdd( "TraxTeam", TraxTeamTable.RowCreatedCol, TraxTeamViewList2Row.C_ROWCREATED );
			TableFieldNamesAdd( "TraxTeam", TraxTeamTable.RowVersionCol, TraxTeamViewList2Row.C_ROWVERSION );
			TableFieldNamesAdd( "TraxTeam", TraxTeamTable.RowStatusCol, TraxTeamViewList2Row.C_ROWSTATUS );
			TableFieldNamesAdd( "TraxOrganization", TraxOrganizationTable.IdentityCodeCol, TraxTeamViewList2Row.C_OrganizationIdentityCode );
			TableFieldNamesAdd( "TraxOrganization", TraxOrganizationTable.NameCol, TraxTeamViewList2Row.C_OrganizationName );
			TableFieldNamesAdd( "TraxOrganization", TraxOrganizationTable.StateTerritoryCodeCol, TraxTeamViewList2Row.C_OrganizationStateTerritoryCode );
			TableFieldNamesAdd( "refstate", ReferenceTable.DescriptionCol, TraxTeamViewList2Row.C_OrganizationStateTerritory );
			TableFieldNamesAdd( "TraxOrganization", TraxOrganizationTable.TypeCodeCol, TraxTeamViewList2Row.C_OrganizationTypeCode );
			TableFieldNamesAdd( "Reference", ReferenceTable.DescriptionCol, TraxTeamViewList2Row.C_OrganizationType );
			TableFieldNamesAdd( "TraxCredential", TraxCredentialTable.ExpireDateCol, TraxTeamViewList2Row.C_CredentialExpirationDate );
			TableFieldNamesAdd( "TraxCredential", TraxCredentialTable.IssueDateCol, TraxTeamViewList2Row.C_CredentialIssueDate );
			TableFieldNamesAdd( "TraxCredential", TraxCredentialTable.PrintCountCol, TraxTeamViewList2Row.C_CredentialCopies );
			// The null source table marks Qualifications as having no direct column; Fill detects
			// the empty SourceTable and builds the column name from QualificationDefinition
			// itself.
			TableFieldNamesAdd( null, QualificationDefinitionTable.CodeCol, TraxTeamViewList2Row.C_QUALIFICATIONS );
			TableFieldNamesAdd( "Account", AccountTable.NameCol, TraxTeamViewList2Row.C_AccountName );
			TableFieldNamesAdd( "AccountRef", ReferenceTable.DescriptionCol, TraxTeamViewList2Row.C_AccountRelationship );
			// The three permission flags come from the aggregated UserPermissions subquery, not
			// from the raw table, so each holds the maximum over the grouped permission rows.
			TableFieldNamesAdd( "UserPermissions", UserPermissionsTable.ItemUpdateCol, TraxTeamViewList2Row.C_ALLOWUPDATE );
			TableFieldNamesAdd( "UserPermissions", UserPermissionsTable.ItemDeleteCol, TraxTeamViewList2Row.C_ALLOWDELETE );
			TableFieldNamesAdd( "UserPermissions", UserPermissionsTable.ItemPrintCol, TraxTeamViewList2Row.C_ALLOWPRINT );

			AddFilterNumber( TraxTeamViewList2Row.C_PK, "0" );
			AddFilterLikeIn( TraxTeamViewList2Row.C_DESIGNATION, "" );
			AddFilterLikeIn( TraxTeamViewList2Row.C_SUBKIND, "" );
			AddFilterLikeIn( TraxTeamViewList2Row.C_IDENTITYCODE, "" );
			AddFilterEqual( TraxTeamViewList2Row.C_ISACTIVE, null );
			AddFilterNumber( TraxTeamViewList2Row.C_LEVELCode, "0" );
			AddFilterLikeIn( TraxTeamViewList2Row.C_LEVEL, "" );
			AddFilterLikeIn( TraxTeamViewList2Row.C_NAME, "" );
			AddFilterNumber( TraxTeamViewList2Row.C_NIMSTYPECODE, "0" );
			AddFilterLikeIn( TraxTeamViewList2Row.C_NIMSTYPE, "" );
			// The extra true argument is given only here and for OrganizationName, the two fields
			// that OverrideFilter treats specially when IncludeChildren is set.
			AddFilterNumber( TraxTeamViewList2Row.C_OrganizationPK, "0", true );
			AddFilterLikeIn( TraxTeamViewList2Row.C_OrganizationIdentityCode, "" );
			AddFilterLikeIn( TraxTeamViewList2Row.C_OrganizationName, "", true );
			AddFilterLikeIn( TraxTeamViewList2Row.C_OrganizationStateTerritory, "" );
			AddFilterLikeIn( TraxTeamViewList2Row.C_OrganizationStateTerritoryCode, "" );
			AddFilterLikeIn( TraxTeamViewList2Row.C_OrganizationTypeCode, "" );
			AddFilterLikeIn( TraxTeamViewList2Row.C_OrganizationType, "" );
			AddFilterDate( TraxTeamViewList2Row.C_CredentialExpirationDate, null );
			AddFilterDate( TraxTeamViewList2Row.C_CredentialIssueDate, null );
			AddFilterNumber( TraxTeamViewList2Row.C_CredentialCopies, "0" );
			// Qualifications is the only column registered with AddFilterLikeInclusive.
			AddFilterLikeInclusive( TraxTeamViewList2Row.C_QUALIFICATIONS );
			AddFilterLikeIn( TraxTeamViewList2Row.C_AccountName, "" );
			AddFilterLikeIn( TraxTeamViewList2Row.C_AccountRelationship, "" );
			AddFilterEqual( TraxTeamViewList2Row.C_ALLOWUPDATE, null );
			AddFilterEqual( TraxTeamViewList2Row.C_ALLOWDELETE, null );
			AddFilterEqual( TraxTeamViewList2Row.C_ALLOWPRINT, null );

			// Runs after every registration above, so it sees the complete set of fields and
			// filters.
			PostConstructor();

		    // Assigned after PostConstructor, so these two entries are what remains for the
		    // credential dates regardless of what that call stored for them.
		    TableFieldTypes[TraxTeamViewList2Row.C_CredentialExpirationDate] = "Date";
		    TableFieldTypes[TraxTeamViewList2Row.C_CredentialIssueDate] = "Date";

		}
		#endregion
		#region Overrides
		/// <summary>
		/// Read-only typed view over the owning table's rows: reads wrap the DataRow on demand and
		/// writes call NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxTeamViewList2Row>
		{
			public TypedReadOnlyTableWrapper(Table table)
				: base(table)
			{
			}
			
			public override TraxTeamViewList2Row this[int index]
			{
				get
				{
					// Unlike the outer indexer, there is no range check here, so a bad index fails
					// inside DataTable.Rows, which throws IndexOutOfRangeException.
					return new TraxTeamViewList2Row(Table, Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}
		
		/// <summary>
		/// Provides a Distinct list of values for the specified field.
		/// Role Match.
		/// Select is overridden with an Inner Join to limit view the the login user's Role.
		/// </summary>
		public List<string> Fill( string field, int userID, string startsWith )
		{
			// Stored before the FROM clause is built, because BuildFromSelectionString writes
			// UserID into the permission subquery.
			UserID = userID;

			List<string> list = new List<string>();

			string fieldName = null;
			string fieldAlias = null;
			// A field that is unknown, or has no source table and is not Qualifications, leaves
			// fieldName null and produces an empty list without running a query.
			if ( TableFieldNames.ContainsKey( field ) )
			{
				if ( string.IsNullOrEmpty( TableFieldNames[ field ].SourceTable ) )
				{
					switch ( field )
					{
						case TraxTeamViewList2Row.C_QUALIFICATIONS:
							fieldName = string.Format("QualificationDefinition.{0}", QualificationDefinition.C_CODE);
							break;
					}
				}
				else
				{
					// For example, Name becomes "TraxTeam." followed by the Name column of
					// TraxTeamTable, since it was mapped to the TraxTeam alias in the constructor.
					fieldName = string.Format("{0}.{1}", TableFieldNames[ field ].SourceTable, TableFieldNames[ field ].SourceField.Name);
				}
			}
			if ( string.IsNullOrEmpty(fieldName) )
				return list;

			if (fieldAlias == null)
			{
				fieldAlias = fieldName;
			}

			// Reset the previous query values, if present, before a Select.
			Recycle();

			// result fields
			StringBuilder fillSelectStrBldr = new StringBuilder();
			// Selecting DISTINCT collapses the duplicate values that the joins produce, such as
			// one team appearing once per qualification or per account relationship.
			fillSelectStrBldr.Append(string.Format("SELECT Distinct {0} AS ItemValue", fieldAlias));

			// Must be set before BuildFromSelectionString runs, since the qualification joins are
			// emitted only when this is true. Without them QualificationDefinition would be
			// missing from the FROM clause. It is recomputed on every Fill, so it stays set for
			// later selects only until the next Fill.
			IncludeQualificationDetails = field == TraxTeamViewList2Row.C_QUALIFICATIONS;

			// dynamic FROM
			fillSelectStrBldr.Append(BuildFromSelectionString());

			// set CommandText
			SelectCommandText = fillSelectStrBldr.ToString();

			// where text
			StringBuilder fillSelectWhereStrBldr = new StringBuilder();
			// A prefix is applied only if the field's registered filter lists a STARTWITH
			// operation; otherwise startsWith is ignored and all values are returned. For example,
			// startsWith "Ab" on such a field binds "Ab%" to @ItemValue with LIKE.
			if (!string.IsNullOrEmpty(startsWith))
			{
				if (FilterFields.ContainsKey(field))
				{
					if ( Array.IndexOf( FilterFields[field].Operations, "STARTWITH" ) >= 0 )
					{
						Parameter pByName = new Parameter(fieldName, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
						AddSelectParameter( pByName );
						fillSelectWhereStrBldr.Append(" Where ");
						fillSelectWhereStrBldr.Append(pByName.Clause);
					}
				}
			}

			// ORDER BY is always appended, even when there is no WHERE clause, so values come back
			// sorted by the source column.
			fillSelectWhereStrBldr.Append(string.Format(" ORDER BY {0}", fieldName));
			SelectWhereText = fillSelectWhereStrBldr.ToString();
			Fill();
			if (DataTable.Rows.Count > 0)
			{
				foreach (DataRow dr in DataTable.Rows)
				{
					// Only the first column is read, which is the ItemValue produced by the select
					// built above.
					list.Add( DataUtility.ReadString( dr[0] ) );
				}
			}
			return list;
		}
		
		protected override string BuildFromSelectionString()
	    {
	        StringBuilder builder = new StringBuilder();
	        // TraxTeam is the driving table, and the INNER JOINs below drop any team whose
	        // organization, permission summary, organization account or account row is missing.
	        builder.Append( " FROM" );
	        builder.Append( " TraxTeam" );
	        builder.Append( " INNER JOIN TraxOrganization ON" );
	        builder.Append( string.Format( " TraxTeam.{0}", TraxTeam.C_ORGTRAXID ) );
	        builder.Append( " =" );
	        builder.Append( string.Format( " TraxOrganization.{0}", TraxOrganization.C_TRAXID ) );
	        builder.Append( " INNER JOIN" );
	        // The subquery keeps only this user's TraxOrganization-type permission rows with read
	        // set to 1. It groups them per user, organization, account relationship and type code,
	        // so an organization with two relationships yields two rows and repeats its teams.
	        builder.Append( string.Format( " (select {0}", UserPermissions.C_USERID ) );
	        builder.Append( string.Format( ", {0}", UserPermissions.C_ORGTRAXID ) );
	        builder.Append( string.Format( ", {0}", UserPermissions.C_ACCOUNTRELATIONSHIP ) );
	        builder.Append( string.Format( ", {0}", UserPermissions.C_TYPECODE ) );
	        // The flags are cast to INT so MAX can aggregate them; if any grouped row grants a
	        // right, the result is 1. For example, update values 0 and 1 in one group give 1.
	        builder.Append( string.Format( ", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMREAD ) );
	        builder.Append( string.Format( ", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMUPDATE ) );
	        builder.Append( string.Format( ", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMDELETE ) );
	        builder.Append( string.Format( ", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMPRINT ) );
	
	        builder.Append( " from UserPermissions " );
	        builder.Append( string.Format( " where {0} = {1} and {2} = {3} and {4} = {5}", UserPermissions.C_USERID, UserID, UserPermissions.C_TYPECODE, (int)UserPermissions.Type.TraxOrganization, UserPermissions.C_ITEMREAD, 1 ) );
	        builder.Append( string.Format( "  group by  {0}, {1}, {2}, {3}", UserPermissions.C_USERID, UserPermissions.C_ORGTRAXID, UserPermissions.C_ACCOUNTRELATIONSHIP, UserPermissions.C_TYPECODE ) );
	        // Aliased as UserPermissions so the outer ON clauses and the constructor's
	        // UserPermissions mappings resolve against the aggregated result, not the base table.
	        builder.Append( ") UserPermissions" );
	        builder.Append( " ON" );
	        builder.Append( string.Format( " UserPermissions.{0}", UserPermissions.C_ORGTRAXID ) );
	        builder.Append( " =" );
	        builder.Append( string.Format( " TraxOrganization.{0}", TraxOrganization.C_TRAXID ) );
	        builder.Append( " INNER JOIN TraxOrganizationAccount ON" );
	        builder.Append( string.Format( " TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_TRAXID ) );
	        builder.Append( " =" );
	        builder.Append( string.Format( " UserPermissions.{0}", UserPermissions.C_ORGTRAXID ) );
	        builder.Append( " INNER JOIN Account ON" );
	        builder.Append( string.Format( " Account.{0}", Account.C_ACCOUNTID ) );
	        builder.Append( " =" );
	        builder.Append( string.Format( " TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_ACCOUNTID ) );
	        // Every Reference join is also restricted to one REFERENCECATEGORYID, so a code
	        // matches only within that category. Being LEFT JOINs, an unmatched code keeps the row
	        // and yields a null description.
	        builder.Append( " LEFT JOIN Reference AccountRef ON" );
	        builder.Append( string.Format( " UserPermissions.{0}", UserPermissions.C_ACCOUNTRELATIONSHIP ) );
	        builder.Append( " =" );
	        builder.Append( string.Format( " AccountRef.{0}", Reference.C_CODE ) );
	        builder.Append( " AND" );
	        builder.Append( string.Format( " AccountRef.{0}", Reference.C_REFERENCECATEGORYID ) );
	        builder.Append( string.Format( " = {0}", 48 ) );
	        builder.Append( " LEFT JOIN Reference ON" );
	        builder.Append( string.Format( " TraxOrganization.{0}", TraxOrganization.C_TYPECODE ) );
	        builder.Append( " =" );
	        builder.Append( string.Format( " Reference.{0}", Reference.C_CODE ) );
	        builder.Append( " AND" );
	        builder.Append( string.Format( " Reference.{0}", Reference.C_REFERENCECATEGORYID ) );
	        builder.Append( string.Format( " = {0}", 3 ) );
	        builder.Append( " LEFT JOIN Reference reflevel ON" );
	        builder.Append( string.Format( " TraxTeam.{0}", TraxTeam.C_LEVEL ) );
	        builder.Append( " =" );
	        builder.Append( string.Format( " reflevel.{0}", Reference.C_CODE ) );
	        builder.Append( " AND" );
	        builder.Append( string.Format( " reflevel.{0}", Reference.C_REFERENCECATEGORYID ) );
	        builder.Append( string.Format( " = {0}", 9 ) );
	        builder.Append( " LEFT JOIN Reference refnims ON" );
	        builder.Append( string.Format( " TraxTeam.{0}", TraxTeam.C_NIMSTYPE ) );
	        builder.Append( " =" );
	        builder.Append( string.Format( " refnims.{0}", Reference.C_CODE ) );
	        builder.Append( " AND" );
	        builder.Append( string.Format( " refnims.{0}", Reference.C_REFERENCECATEGORYID ) );
	        builder.Append( string.Format( " = {0}", 36 ) );
	        builder.Append( " LEFT JOIN Reference refstate ON" );
	        builder.Append( string.Format( " TraxOrganization.{0}", TraxOrganization.C_STATETERRITORYCODE ) );
	        builder.Append( " =" );
	        builder.Append( string.Format( " refstate.{0}", Reference.C_CODE ) );
	        builder.Append( " AND" );
	        builder.Append( string.Format( " refstate.{0}", Reference.C_REFERENCECATEGORYID ) );
	        builder.Append( string.Format( " = {0}", 2 ) );
	
	        // Matching on both the team id and the organization id ties a credential to this team
	        // within this organization. Teams with no credential stay in the result, and their
	        // credential columns are null.
	        builder.Append( " LEFT JOIN TraxCredential ON" );
	        builder.Append( string.Format( " TraxTeam.{0}", TraxTeam.C_TRAXID ) );
	        builder.Append( " =" );
	        builder.Append( string.Format( " TraxCredential.{0}", TraxCredential.C_TRAXID ) );
	        builder.Append( " AND" );
	        builder.Append( string.Format( " TraxTeam.{0}", TraxTeam.C_ORGTRAXID ) );
	        builder.Append( " =" );
	        builder.Append( string.Format( " TraxCredential.{0}", TraxCredential.C_ORGTRAXID ) );
	
	        // These two joins yield one row per qualification on a team's credential. They are
	        // added only when IncludeQualificationDetails is true.
	        if ( IncludeQualificationDetails )
	        {
	            // Each qualification on a credential adds a row, so a team with three
	            // qualifications appears three times, and a team with none appears once with null
	            // qualification columns.
	            builder.Append( " LEFT JOIN TraxCredentialQual ON" );
	            builder.Append( string.Format( " TraxCredential.{0}", TraxCredential.C_TRAXCREDENTIALID ) );
	            builder.Append( " =" );
	            builder.Append( string.Format( " TraxCredentialQual.{0}", TraxCredentialQual.C_TRAXCREDENTIALID ) );
	            builder.Append( " LEFT JOIN QualificationDefinition ON" );
	            builder.Append( string.Format( " TraxCredentialQual.{0}", TraxCredentialQual.C_QUALIFICATIONDEFINITIONID ) );
	            builder.Append( " =" );
	            builder.Append( string.Format( " QualificationDefinition.{0}", QualificationDefinition.C_QUALIFICATIONDEFINITIONID ) );
	        }
			
	        return builder.ToString();
	    }
		
		/// <summary>
		/// Checks params for field name to see if special handling is required.
		/// </summary>
		protected override string OverrideFilter( IFilterData f, int parmfiltercount )
		{
			// Returns null unless the filter asks for child organizations and targets
			// OrganizationPK or OrganizationName, the only fields handled here.
			string parmFilter = null;
			if (f != null)
			{
				if ( f.IncludeChildren )
				{
					if ( f.Field == TraxTeamViewList2Row.C_OrganizationPK )
					{
						// Both branches compare against the team's OrganizationPK column and
						// differ only in the organization-view column passed first: the PK here,
						// the name below.
						parmFilter = BuildOrgChildrenFilterString( TraxOrganizationViewList2Row.C_PK, TraxTeamViewList2Row.C_OrganizationPK, f, parmfiltercount );
					}
					else if ( f.Field == TraxTeamViewList2Row.C_OrganizationName )
					{
						parmFilter = BuildOrgChildrenFilterString( TraxOrganizationViewList2Row.C_Name, TraxTeamViewList2Row.C_OrganizationPK, f, parmfiltercount );
					}
				}
			}
			return parmFilter;
		}
		#endregion
	}
}
