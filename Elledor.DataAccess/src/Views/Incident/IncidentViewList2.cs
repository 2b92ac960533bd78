/*
 * Builds a read-only incident list: it registers each output column's display name, its source
 * table and column, and its filter kind, then assembles the SQL FROM/JOIN/GROUP BY text for the
 * query. Joins and aggregate columns are added only when SelectedColumns asks for them, and
 * CustomSelection must decide the select expressions to match those joins.
 * BuildFromSelectionString regroups linked incidents under their parent through a derived table,
 * and restricts rows to organizations the user behind AccessToken may read. Fill reuses the same
 * FROM text to return distinct values of one column for lookup lists. Results are read back
 * through the indexer or Rows, which wrap each DataRow in a new IncidentViewList2Row.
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
	/// <summary>
	/// Strongly typed class representing our view for IncidentViewList2
	/// </summary>
	public class IncidentViewList2 : IViewBaseClass, IViewList
	{
		#region Properties

		/// <summary>
		/// Each read builds a new wrapper over this view rather than a cached list, so the wrapper
		/// always reflects the view's current DataTable.
		/// </summary>
		public IList<IncidentViewList2Row> Rows
		{
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		public IncidentViewList2Row this[int index]
		{
			get
			{
				// Only indexes 0 to Rows.Count - 1 are valid; with 3 rows loaded, index 3 or -1
				// throws ArgumentOutOfRangeException. A new row object is created on every access.
				if (0 <= index && index < DataTable.Rows.Count)
					return new IncidentViewList2Row(this, DataTable.Rows[index]);
				else
					throw new ArgumentOutOfRangeException();
			}
		}

		#endregion Properties

        #region Constructors

        /// <summary>
        /// The chained single-argument constructor runs first, including PostConstructor, so
        /// AllowCreate is assigned only after all column, filter and join registration is finished.
        /// </summary>
        public IncidentViewList2(String accessToken, Boolean allowCreate)
            : this(accessToken)
        {
            this.AllowCreate = allowCreate;
        }

		/// <summary>
		/// The base call passes C_OrganizationPK as the organization key column and C_PK is then
		/// used as the identity column. All registration below must happen before PostConstructor
		/// at the end.
		/// </summary>
		public IncidentViewList2(String accessToken)
			: base("Incident","IncidentViewList2",IncidentViewList2Row.C_OrganizationPK, "IncidentViewList2Row")
		{
            this.IdentityColumn = IncidentViewList2Row.C_PK;
            this.AccessToken = accessToken;		
			// Maps every row column to its display label. Dictionary.Add throws on a repeated key,
			// so each C_ constant listed here must be distinct.
			TableFields = new Dictionary<String,String>();
			TableFields.Add(IncidentViewList2Row.C_PK, "Primary Key");
			TableFields.Add(IncidentViewList2Row.C_TYPEID, "TypeID");
			TableFields.Add(IncidentViewList2Row.C_TYPE, "IncidentType");
			TableFields.Add(IncidentViewList2Row.C_NAME, "Name");
			TableFields.Add(IncidentViewList2Row.C_RUNNUMBER, "RunNumber");
			TableFields.Add(IncidentViewList2Row.C_ISTRAINING, "Is Training");
			TableFields.Add(IncidentViewList2Row.C_INPROGRESS, "In Progress");
			TableFields.Add(IncidentViewList2Row.C_ISEXTERNAL, "Is External");
			TableFields.Add(IncidentViewList2Row.C_STARTDATE, "Start Date");
			TableFields.Add(IncidentViewList2Row.C_ENDDATE, "End Date");
			TableFields.Add(IncidentViewList2Row.C_OrganizationPK, "Organization PK");
			TableFields.Add(IncidentViewList2Row.C_LOCATIONID, "LocationID");
			TableFields.Add(IncidentViewList2Row.C_EXTERNALINCIDENTID, "ExternalIncidentID");
			TableFields.Add(IncidentViewList2Row.C_APPLICATIONCODE, "Application Code");
			TableFields.Add(IncidentViewList2Row.C_ISOBSOLETE, "Is Obsolete");
			TableFields.Add(IncidentViewList2Row.C_OrganizationName, "Organization Name");
			TableFields.Add(IncidentViewList2Row.C_OrganizationIdentityCode, "Organization Identity");
			TableFields.Add(IncidentViewList2Row.C_OrganizationStateTerritoryCode, "Organization State Code");
			TableFields.Add(IncidentViewList2Row.C_OrganizationStateTerritoryName, "Organization State");
			TableFields.Add(IncidentViewList2Row.C_OrganizationTypeCode, "Organization Type Code");
			TableFields.Add(IncidentViewList2Row.C_OrganizationType, "Organization Type");
			TableFields.Add(IncidentViewList2Row.C_OrganizationCountryCode, "Organization Country Code");
			TableFields.Add(IncidentViewList2Row.C_OrganizationCountryName, "Organization Country Name");
			TableFields.Add(IncidentViewList2Row.C_L_TYPECODE, "Location TypeCode");
			TableFields.Add(IncidentViewList2Row.C_L_TYPE, "Location Type");
			TableFields.Add(IncidentViewList2Row.C_L_NAME, "Location Name");
			TableFields.Add(IncidentViewList2Row.C_L_ADDRESSLINE1, "Location AddressLine1");
			TableFields.Add(IncidentViewList2Row.C_L_ADDRESSLINE2, "Location AddressLine2");
			TableFields.Add(IncidentViewList2Row.C_L_CITY, "Location City");
			TableFields.Add(IncidentViewList2Row.C_L_STATETERRITORYCODE, "Location StateTerritoryCode");
			TableFields.Add(IncidentViewList2Row.C_L_STATETERRITORY, "Location StateTerritory Name");
			TableFields.Add(IncidentViewList2Row.C_L_CountryCode, "Location Country Code");
			TableFields.Add(IncidentViewList2Row.C_L_CountryName, "Location Country Name");
			TableFields.Add(IncidentViewList2Row.C_L_POSTALCODE, "Location PostalCode");
			TableFields.Add(IncidentViewList2Row.C_LATITUDEDEGREES, "Latitude Degrees");
			TableFields.Add(IncidentViewList2Row.C_LATITUDEDIRECTION, "Latitude Direction");
			TableFields.Add(IncidentViewList2Row.C_LATITUDEMINUTES, "Latitude Minutes");
			TableFields.Add(IncidentViewList2Row.C_LATITUDESECONDS, "Latitude Seconds");
			TableFields.Add(IncidentViewList2Row.C_LATITUDESECONDFRACTIONS, "Latitude SecondFractions");
			TableFields.Add(IncidentViewList2Row.C_LONGITUDEDEGREES, "Longitude Degrees");
			TableFields.Add(IncidentViewList2Row.C_LONGITUDEDIRECTION, "Longitude Direction");
			TableFields.Add(IncidentViewList2Row.C_LONGITUDEMINUTES, "Longitude Minutes");
			TableFields.Add(IncidentViewList2Row.C_LONGITUDESECONDS, "Longitude Seconds");
			TableFields.Add(IncidentViewList2Row.C_LONGITUDESECONDFRACTIONS, "Longitude SecondFractions");
			TableFields.Add(IncidentViewList2Row.C_L_RADIUS, "Radius");
			TableFields.Add(IncidentViewList2Row.C_L_RADIUSUNIT, "Radius Unit");
			TableFields.Add(IncidentViewList2Row.C_L_ORGTRAXID, "Location OrganizationPK");
			TableFields.Add(IncidentViewList2Row.C_L_ISEXTERNAL, "Location Is External");
			TableFields.Add(IncidentViewList2Row.C_L_ISOBSOLETE, "Location Is Obsolete");
			TableFields.Add(IncidentViewList2Row.C_L_OrganizationName, "Location Organization Name");
			TableFields.Add(IncidentViewList2Row.C_L_OrganizationIdentityCode, "Location Organization Identity Code");
			TableFields.Add(IncidentViewList2Row.C_L_OrganizationStateTerritoryCode, "Location Organization StateTerritory Code");
			TableFields.Add(IncidentViewList2Row.C_L_OrganizationStateTerritoryName, "Location Organization StateTerritory Name");
			TableFields.Add(IncidentViewList2Row.C_L_OrganizationTypeCode, "Location Organization TypeCode");
			TableFields.Add(IncidentViewList2Row.C_L_OrganizationType, "Location Organization Type");
			TableFields.Add(IncidentViewList2Row.C_L_OrganizationCountryCode, "Location Organization Country Code");
			TableFields.Add(IncidentViewList2Row.C_L_OrganizationCountryName, "Location Organization Country Name");
			TableFields.Add(IncidentViewList2Row.C_AllowUpdate, "Allow Update");
			TableFields.Add(IncidentViewList2Row.C_AllowDelete, "Allow Delete");
			TableFields.Add(IncidentViewList2Row.C_AllowPrint, "Allow Print");
			TableFields.Add(IncidentViewList2Row.C_AccountPK, "Account PK");
			TableFields.Add(IncidentViewList2Row.C_AccountName, "Account Name");
			TableFields.Add(IncidentViewList2Row.C_AccountRelationshipCode, "Account Relationship Code");
			TableFields.Add(IncidentViewList2Row.C_AccountRelationship, "Account Relationship");
			TableFields.Add(IncidentViewList2Row.C_ROWID, "RowID");
			TableFields.Add(IncidentViewList2Row.C_ROWCREATED, "RowCreated");
			TableFields.Add(IncidentViewList2Row.C_ROWVERSION, "RowVersion");
			TableFields.Add(IncidentViewList2Row.C_ROWSTATUS, "RowStatus");
			TableFields.Add(IncidentViewList2Row.C_IsJoined, "Joined");
			TableFields.Add(IncidentViewList2Row.C_Total, "Total");
			TableFields.Add(IncidentViewList2Row.C_Responder, "Responder");
			TableFields.Add(IncidentViewList2Row.C_Card, "Card");
			TableFields.Add(IncidentViewList2Row.C_Patient, "Patient");
			TableFields.Add(IncidentViewList2Row.C_Equipment, "Equipment");
			TableFields.Add(IncidentViewList2Row.C_Company, "Company");
			TableFields.Add(IncidentViewList2Row.C_Resources, "Resources");
			
			// These eight columns are the default selection, in this order.
			DefaultColumns.Add(IncidentViewList2Row.C_OrganizationName);
			DefaultColumns.Add(IncidentViewList2Row.C_NAME);
			DefaultColumns.Add(IncidentViewList2Row.C_RUNNUMBER);
			DefaultColumns.Add(IncidentViewList2Row.C_INPROGRESS);
			DefaultColumns.Add(IncidentViewList2Row.C_STARTDATE);
			DefaultColumns.Add(IncidentViewList2Row.C_ENDDATE);
			DefaultColumns.Add(IncidentViewList2Row.C_L_NAME);
			DefaultColumns.Add(IncidentViewList2Row.C_AccountName);
		
			// Only the start and end dates are registered as date fields, both with the type name
			// "DateTime"; AddFilterDate below covers the same two columns.
			FilterDateFields.Add(IncidentViewList2Row.C_STARTDATE, "DateTime");
			FilterDateFields.Add(IncidentViewList2Row.C_ENDDATE, "DateTime");
			
			// Each entry links a row column to a source table alias and a model column. Fill only
			// uses entries whose alias is not null or empty, and resolvejoinedfield reads
			// SourceField.Name from these entries to build its select text.
			TableFieldNamesAdd("Incident", IncidentTable.IncidentIDCol, IncidentViewList2Row.C_PK);
			TableFieldNamesAdd("Incident", IncidentTable.TypeIDCol, IncidentViewList2Row.C_TYPEID);
			// A null alias here means Fill returns an empty list for this column; its value is
			// selected by CustomSelection through the rit alias instead.
			TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, IncidentViewList2Row.C_TYPE);
			TableFieldNamesAdd("Incident", IncidentTable.NameCol, IncidentViewList2Row.C_NAME);
			TableFieldNamesAdd("Incident", IncidentTable.RunNumberCol, IncidentViewList2Row.C_RUNNUMBER);
			TableFieldNamesAdd("Incident", IncidentTable.IsTrainingCol, IncidentViewList2Row.C_ISTRAINING);
			TableFieldNamesAdd("Incident", IncidentTable.InProgressCol, IncidentViewList2Row.C_INPROGRESS);
			TableFieldNamesAdd("Incident", IncidentTable.IsExternalCol, IncidentViewList2Row.C_ISEXTERNAL);
			TableFieldNamesAdd("Incident", IncidentTable.StartDateCol, IncidentViewList2Row.C_STARTDATE);
			TableFieldNamesAdd("Incident", IncidentTable.EndDateCol, IncidentViewList2Row.C_ENDDATE);
			// Columns with the "Incident" alias resolve against the Incident table that
			// BuildFromSelectionString joins on GroupID, so Fill on C_NAME selects
			// Incident.<NameCol name>.
			TableFieldNamesAdd("Incident", IncidentTable.OrgTraxIDCol, IncidentViewList2Row.C_OrganizationPK);
			TableFieldNamesAdd("Incident", IncidentTable.LocationIDCol, IncidentViewList2Row.C_LOCATIONID);
			TableFieldNamesAdd("Incident", IncidentTable.ExternalIncidentIDCol, IncidentViewList2Row.C_EXTERNALINCIDENTID);
			TableFieldNamesAdd("Incident", IncidentTable.ApplicationCodeCol, IncidentViewList2Row.C_APPLICATIONCODE);
			TableFieldNamesAdd("Incident", IncidentTable.IsObsoleteCol, IncidentViewList2Row.C_ISOBSOLETE);
			// The "TraxOrganization", "ros" and "rosc" aliases are joined on every query, so the
			// organization columns work in Fill without any extra join condition.
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, IncidentViewList2Row.C_OrganizationName);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IdentityCodeCol, IncidentViewList2Row.C_OrganizationIdentityCode);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.StateTerritoryCodeCol, IncidentViewList2Row.C_OrganizationStateTerritoryCode);
			TableFieldNamesAdd("ros", ReferenceTable.DescriptionCol, IncidentViewList2Row.C_OrganizationStateTerritoryName);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TypeCodeCol, IncidentViewList2Row.C_OrganizationTypeCode);
			TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, IncidentViewList2Row.C_OrganizationType);
            TableFieldNamesAdd("rosc", ReferenceTable.CodeCol, IncidentViewList2Row.C_OrganizationCountryCode);
            TableFieldNamesAdd("rosc", ReferenceTable.DescriptionCol, IncidentViewList2Row.C_OrganizationCountryName);
			// All location and location-organization columns use a null alias, because their joins
			// to l, ol, rls, rlsc, rols, rolsc and rolt exist only when such a column is selected.
			// Fill therefore returns an empty list for them.
			TableFieldNamesAdd(null, LocationTable.TypeCodeCol, IncidentViewList2Row.C_L_TYPECODE);
			TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, IncidentViewList2Row.C_L_TYPE);
			TableFieldNamesAdd(null, LocationTable.NameCol, IncidentViewList2Row.C_L_NAME);
			TableFieldNamesAdd(null, LocationTable.AddressLine1Col, IncidentViewList2Row.C_L_ADDRESSLINE1);
			TableFieldNamesAdd(null, LocationTable.AddressLine2Col, IncidentViewList2Row.C_L_ADDRESSLINE2);
			TableFieldNamesAdd(null, LocationTable.CityCol, IncidentViewList2Row.C_L_CITY);
			TableFieldNamesAdd(null, LocationTable.StateTerritoryCodeCol, IncidentViewList2Row.C_L_STATETERRITORYCODE);
			TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, IncidentViewList2Row.C_L_STATETERRITORY);
			TableFieldNamesAdd(null, ReferenceTable.CodeCol, IncidentViewList2Row.C_L_CountryCode);
			TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, IncidentViewList2Row.C_L_CountryName);
			TableFieldNamesAdd(null, LocationTable.PostalCodeCol, IncidentViewList2Row.C_L_POSTALCODE);
			TableFieldNamesAdd(null, LocationTable.LatitudeDegreesCol, IncidentViewList2Row.C_LATITUDEDEGREES);
			TableFieldNamesAdd(null, LocationTable.LatitudeDirectionCol, IncidentViewList2Row.C_LATITUDEDIRECTION);
			TableFieldNamesAdd(null, LocationTable.LatitudeMinutesCol, IncidentViewList2Row.C_LATITUDEMINUTES);
			TableFieldNamesAdd(null, LocationTable.LatitudeSecondsCol, IncidentViewList2Row.C_LATITUDESECONDS);
			TableFieldNamesAdd(null, LocationTable.LatitudeSecondFractionsCol, IncidentViewList2Row.C_LATITUDESECONDFRACTIONS);
			TableFieldNamesAdd(null, LocationTable.LongitudeDegreesCol, IncidentViewList2Row.C_LONGITUDEDEGREES);
			TableFieldNamesAdd(null, LocationTable.LongitudeDirectionCol, IncidentViewList2Row.C_LONGITUDEDIRECTION);
			TableFieldNamesAdd(null, LocationTable.LongitudeMinutesCol, IncidentViewList2Row.C_LONGITUDEMINUTES);
			TableFieldNamesAdd(null, LocationTable.LongitudeSecondsCol, IncidentViewList2Row.C_LONGITUDESECONDS);
			TableFieldNamesAdd(null, LocationTable.LongitudeSecondFractionsCol, IncidentViewList2Row.C_LONGITUDESECONDFRACTIONS);
			TableFieldNamesAdd(null, LocationTable.RadiusCol, IncidentViewList2Row.C_L_RADIUS);
			TableFieldNamesAdd(null, LocationTable.RadiusUnitCol, IncidentViewList2Row.C_L_RADIUSUNIT);
			TableFieldNamesAdd(null, LocationTable.OrgTraxIDCol, IncidentViewList2Row.C_L_ORGTRAXID);
			TableFieldNamesAdd(null, LocationTable.IsExternalCol, IncidentViewList2Row.C_L_ISEXTERNAL);
			TableFieldNamesAdd(null, LocationTable.IsObsoleteCol, IncidentViewList2Row.C_L_ISOBSOLETE);
			TableFieldNamesAdd(null, TraxOrganizationTable.NameCol, IncidentViewList2Row.C_L_OrganizationName);
			TableFieldNamesAdd(null, TraxOrganizationTable.IdentityCodeCol, IncidentViewList2Row.C_L_OrganizationIdentityCode);
			TableFieldNamesAdd(null, TraxOrganizationTable.StateTerritoryCodeCol, IncidentViewList2Row.C_L_OrganizationStateTerritoryCode);
			TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, IncidentViewList2Row.C_L_OrganizationStateTerritoryName);
			TableFieldNamesAdd(null, TraxOrganizationTable.TypeCodeCol, IncidentViewList2Row.C_L_OrganizationTypeCode);
			TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, IncidentViewList2Row.C_L_OrganizationType);
			TableFieldNamesAdd(null, ReferenceTable.CodeCol, IncidentViewList2Row.C_L_OrganizationCountryCode);
			TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, IncidentViewList2Row.C_L_OrganizationCountryName);
			// The row bookkeeping columns come from the Incident table and appear by these names
			// in the GROUP BY clause.
			TableFieldNamesAdd("Incident", IncidentTable.RowIDCol, IncidentViewList2Row.C_ROWID);
			TableFieldNamesAdd("Incident", IncidentTable.RowCreatedCol, IncidentViewList2Row.C_ROWCREATED);
			TableFieldNamesAdd("Incident", IncidentTable.RowVersionCol, IncidentViewList2Row.C_ROWVERSION);
			TableFieldNamesAdd("Incident", IncidentTable.RowStatusCol, IncidentViewList2Row.C_ROWSTATUS);
			// The alias "a" is the Account table joined through TraxOrganizationAccount, and
			// "UserPermissions" is the aggregated derived table of that name built in
			// BuildFromSelectionString.
			TableFieldNamesAdd("a", AccountTable.AccountIDCol, IncidentViewList2Row.C_AccountPK);
			TableFieldNamesAdd("a", AccountTable.NameCol, IncidentViewList2Row.C_AccountName);
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.AccountRelationshipCol, IncidentViewList2Row.C_AccountRelationshipCode);
			TableFieldNamesAdd(null, ReferenceTable.DescriptionCol, IncidentViewList2Row.C_AccountRelationship);
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemUpdateCol, IncidentViewList2Row.C_AllowUpdate);
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemDeleteCol, IncidentViewList2Row.C_AllowDelete);
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemPrintCol, IncidentViewList2Row.C_AllowPrint);
			// IsJoined is declared as a new Boolean column with the alias x, which is the derived
			// table that computes IsJoined in BuildFromSelectionString.
			TableFieldNamesAdd("x", new Column(IncidentViewList2Row.C_IsJoined, "Boolean", "@" + IncidentViewList2Row.C_IsJoined, false, 0), IncidentViewList2Row.C_IsJoined); 
			// These count columns have no table alias and no model column. Their values come only
			// from the COUNT expressions in CustomSelection, or from a 0 placeholder when they are
			// not selected.
			TableFieldNamesAdd(null, new Column(IncidentViewList2Row.C_Total, "Int32", "@" + IncidentViewList2Row.C_Total, true, 0), IncidentViewList2Row.C_Total); 
			TableFieldNamesAdd(null, new Column(IncidentViewList2Row.C_Responder, "Int32", "@" + IncidentViewList2Row.C_Responder, true, 0), IncidentViewList2Row.C_Responder); 
			TableFieldNamesAdd(null, new Column(IncidentViewList2Row.C_Card, "Int32", "@" + IncidentViewList2Row.C_Card, true, 0), IncidentViewList2Row.C_Card);
			TableFieldNamesAdd(null, new Column(IncidentViewList2Row.C_Patient, "Int32", "@" + IncidentViewList2Row.C_Patient, true, 0), IncidentViewList2Row.C_Patient);
			TableFieldNamesAdd(null, new Column(IncidentViewList2Row.C_Equipment, "Int32", "@" + IncidentViewList2Row.C_Equipment, true, 0), IncidentViewList2Row.C_Equipment);
			TableFieldNamesAdd(null, new Column(IncidentViewList2Row.C_Company, "Int32", "@" + IncidentViewList2Row.C_Company, true, 0), IncidentViewList2Row.C_Company);
			TableFieldNamesAdd(null, new Column(IncidentViewList2Row.C_Resources, "Int32", "@" + IncidentViewList2Row.C_Resources, true, 0), IncidentViewList2Row.C_Resources);
			// Each column is given one filter kind. Numeric columns get AddFilterNumber with "0",
			// text columns get AddFilterLikeIn with an empty string, and flags get AddFilterEqual.
			// Fill later checks the registered Operations for STARTWITH before it applies a
			// prefix.
			AddFilterNumber(IncidentViewList2Row.C_PK, "0");
			AddFilterNumber(IncidentViewList2Row.C_TYPEID, "0");
			AddFilterLikeIn(IncidentViewList2Row.C_TYPE, "");
			AddFilterLikeIn(IncidentViewList2Row.C_NAME, "");
			AddFilterLikeIn(IncidentViewList2Row.C_RUNNUMBER, "");
			AddFilterEqual(IncidentViewList2Row.C_ISTRAINING);
			AddFilterEqual(IncidentViewList2Row.C_INPROGRESS);
			AddFilterEqual(IncidentViewList2Row.C_ISEXTERNAL);
			// The two date columns are the only ones registered with AddFilterDate, matching
			// FilterDateFields above.
			AddFilterDate(IncidentViewList2Row.C_STARTDATE);
			AddFilterDate(IncidentViewList2Row.C_ENDDATE);
			AddFilterNumber(IncidentViewList2Row.C_LOCATIONID, "0");
			AddFilterNumber(IncidentViewList2Row.C_EXTERNALINCIDENTID, "0");
			AddFilterLikeIn(IncidentViewList2Row.C_APPLICATIONCODE, "");
			AddFilterEqual(IncidentViewList2Row.C_ISOBSOLETE);
			AddFilterNumber(IncidentViewList2Row.C_OrganizationPK, "0");
			AddFilterLikeIn(IncidentViewList2Row.C_OrganizationName, "");
			AddFilterLikeIn(IncidentViewList2Row.C_OrganizationIdentityCode, "");
			AddFilterLikeIn(IncidentViewList2Row.C_OrganizationStateTerritoryCode, "");
			AddFilterLikeIn(IncidentViewList2Row.C_OrganizationStateTerritoryName, "");
			AddFilterLikeIn(IncidentViewList2Row.C_OrganizationTypeCode, "");
			AddFilterLikeIn(IncidentViewList2Row.C_OrganizationType, "");
			AddFilterLikeIn(IncidentViewList2Row.C_OrganizationCountryCode, "");
			AddFilterLikeIn(IncidentViewList2Row.C_OrganizationCountryName, "");
			AddFilterLikeIn(IncidentViewList2Row.C_L_TYPECODE, "");
			AddFilterLikeIn(IncidentViewList2Row.C_L_TYPE, "");
			AddFilterLikeIn(IncidentViewList2Row.C_L_NAME, "");
			AddFilterLikeIn(IncidentViewList2Row.C_L_ADDRESSLINE1, "");
			AddFilterLikeIn(IncidentViewList2Row.C_L_ADDRESSLINE2, "");
			AddFilterLikeIn(IncidentViewList2Row.C_L_CITY, "");
			AddFilterLikeIn(IncidentViewList2Row.C_L_STATETERRITORYCODE, "");
			AddFilterLikeIn(IncidentViewList2Row.C_L_STATETERRITORY, "");
			AddFilterLikeIn(IncidentViewList2Row.C_L_CountryCode, "");
			AddFilterLikeIn(IncidentViewList2Row.C_L_CountryName, "");
			AddFilterLikeIn(IncidentViewList2Row.C_L_POSTALCODE, "");
			AddFilterEqual(IncidentViewList2Row.C_L_ISEXTERNAL);
			AddFilterEqual(IncidentViewList2Row.C_L_ISOBSOLETE);
			// The account relationship code uses a number filter, while its description uses a
			// like filter.
			AddFilterNumber(IncidentViewList2Row.C_AccountPK, "0");
			AddFilterLikeIn(IncidentViewList2Row.C_AccountName, "");
			AddFilterNumber(IncidentViewList2Row.C_AccountRelationshipCode, "0");
			AddFilterLikeIn(IncidentViewList2Row.C_AccountRelationship, "");
			AddFilterEqual(IncidentViewList2Row.C_AllowUpdate);
			AddFilterEqual(IncidentViewList2Row.C_AllowDelete);
			AddFilterEqual(IncidentViewList2Row.C_AllowPrint);
			// IsJoined is filtered as an equality flag, like the permission columns above it.
			AddFilterEqual(IncidentViewList2Row.C_IsJoined);
			// The count columns are filtered as numbers, the same as the key columns.
			AddFilterNumber(IncidentViewList2Row.C_Total, "0");
			AddFilterNumber(IncidentViewList2Row.C_Responder, "0");  
			AddFilterNumber(IncidentViewList2Row.C_Card, "0");
			AddFilterNumber(IncidentViewList2Row.C_Patient, "0");
			AddFilterNumber(IncidentViewList2Row.C_Equipment, "0");
			AddFilterNumber(IncidentViewList2Row.C_Company, "0");
			AddFilterNumber(IncidentViewList2Row.C_Resources, "0");

			// PostConstructor runs last, so it sees every field, default column, date field,
			// source mapping and filter registered above.
			PostConstructor();
		}

		#endregion Constructors

		/// <summary>
		/// Returns the distinct values of one column, sorted, for the user whose ID is given. It is
		/// optionally narrowed to values starting with startsWith. The method replaces this view's
		/// SelectCommandText, SelectWhereText and loaded rows as a side effect.
		/// </summary>
		public List<String> Fill(string field, int userID, String startsWith)
		{
			// UserID is stored before any early return, so it changes even when no query runs.
			UserID = userID;
			
			List<String> list = new List<string>();
			
			string sourcetable = null;
			string sourcefield = null;
			// A column that is not in TableFieldNames, or has a null or empty source table, leaves
			// sourcefield null.
			if(TableFieldNames.ContainsKey(field))
			{
				if (!String.IsNullOrEmpty(TableFieldNames[field].SourceTable))
				{
					sourcetable = TableFieldNames[field].SourceTable;
					// For example, C_OrganizationName becomes "TraxOrganization.<NameCol name>",
					// which is qualified with its alias so it names one column unambiguously
					// across the many joins.
					sourcefield = string.Format("{0}.{1}", sourcetable, TableFieldNames[field].SourceField.Name);
				}				
			}
			// Returns an empty list without calling Recycle or touching the query text when the
			// column cannot be resolved, as happens for C_TYPE or any location column.
			if(String.IsNullOrEmpty(sourcefield)){return list;}
		
			// Recycle runs before the command and where text are replaced and before the fill
			// below.
			Recycle();
			
			StringBuilder selBuilder = new StringBuilder();
			// The selected value is aliased ItemValue, which matches the parameter name used for
			// the prefix filter below. The value is read back by position 0, not by name.
			selBuilder.Append(String.Format("SELECT Distinct {0} AS ItemValue", sourcefield));
			// Reuses the full FROM, JOIN and GROUP BY text, so the values are limited by the same
			// organization permissions and access token as the main list. The current
			// SelectedColumns decides which optional joins are included.
			selBuilder.Append(BuildFromSelectionString());
			SelectCommandText = selBuilder.ToString();
			
			StringBuilder whereBuilder = new StringBuilder();
			// A null or empty startsWith skips filtering. The prefix is also ignored for columns
			// whose registered filter lacks the STARTWITH operation.
			if (!String.IsNullOrEmpty(startsWith))
			{
				// only build backend sql for correct filter type
				if (FilterFields.ContainsKey(field))
				{
					// is this a STARTWITH filter?
					if (Array.IndexOf(FilterFields[field].Operations, Parameter.Operator.STARTWITH.ToString()) >= 0)
					{
						// The prefix is turned into a LIKE pattern, so "Sta" becomes "Sta%" bound
						// to @ItemValue. Any % or _ already in startsWith keeps its LIKE meaning.
						Parameter param = new Parameter(sourcefield, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
						// The parameter is registered with the command, and its Clause text is
						// appended after " Where ".
						AddSelectParameter(param);
						whereBuilder.Append(" Where ");
						whereBuilder.Append(param.Clause);
					}
				}
			}
			// The ORDER BY is always appended, with or without a where clause.
			whereBuilder.Append(String.Format(" ORDER BY {0}", sourcefield));

			SelectWhereText = whereBuilder.ToString();
			
			// Runs the query built above, so DataTable afterwards holds the distinct values and no
			// longer holds list rows.
			Fill();
			
			if (DataTable.Rows.Count > 0)
			{
				foreach(DataRow row in DataTable.Rows)
				{
					// Every value is read through DataUtility.ReadString from the first column, in
					// the query's sort order.
					list.Add(DataUtility.ReadString(row[0]));
				}
			}
			return list;
		}

        /// <summary>
        /// Builds the select text for a column taken from an optionally joined table. If the column
        /// is selected, C_TYPE gives " rit.&lt;DescriptionCol name&gt; as &lt;C_TYPE&gt;".
        /// Otherwise it gives " null as &lt;C_TYPE&gt;", so the column still exists without naming
        /// an alias whose join BuildFromSelectionString left out.
        /// </summary>
        private string resolvejoinedfield(string field, string tablename)
        {
            // When SelectedColumns is null, every column routed here becomes a null placeholder;
            // BuildFromSelectionString then also adds none of the conditional joins. A selected
            // column must be a key in TableFieldNames, which holds for every column passed in by
            // CustomSelection.
            if (SelectedColumns != null && SelectedColumns.Contains(field))
                return string.Format(" {2}.{1} as {0}", field, TableFieldNames[field].SourceField.Name, tablename);
            else
                return string.Format(" null as {0}", field);
        }

		/// <summary> Overrides the base class to provide additional column processing.
		/// </summary>
		protected override String CustomSelection(String field)
		{
            // Each branch pairs a column with the alias that BuildFromSelectionString joins under
            // the same condition. Changing an alias here requires the same change in the join and
            // in the GROUP BY list, or the query names an unknown table. Columns not listed fall
            // through to null at the end.
            if (field == IncidentViewList2Row.C_TYPE)
                return resolvejoinedfield(field, "rit");
            else if (field == IncidentViewList2Row.C_OrganizationType)
                return resolvejoinedfield(field, "rot");
            else if (field == IncidentViewList2Row.C_L_TYPE)
                return resolvejoinedfield(field, "rlt");
			else if (field == IncidentViewList2Row.C_L_STATETERRITORY
					|| field == IncidentViewList2Row.C_L_CountryCode
					|| field == IncidentViewList2Row.C_L_CountryName)
			{
				// The state name reads from rls, while the location country code and name read
				// from rlsc, the parent row of rls.
				if (field == IncidentViewList2Row.C_L_STATETERRITORY)
					return resolvejoinedfield(field, "rls");
				else
					return resolvejoinedfield(field, "rlsc");
			}
			else if (field == IncidentViewList2Row.C_L_OrganizationStateTerritoryName
					|| field == IncidentViewList2Row.C_L_OrganizationCountryCode
					|| field == IncidentViewList2Row.C_L_OrganizationCountryName)
			{
				// For the location's organization, the same split applies: the state name reads
				// from rols, while the country code and name read from rolsc.
				if (field == IncidentViewList2Row.C_L_OrganizationStateTerritoryName)
					return resolvejoinedfield(field, "rols");
				else
					return resolvejoinedfield(field, "rolsc");
			}
			else if (field == IncidentViewList2Row.C_L_OrganizationType)
                return resolvejoinedfield(field, "rolt");
			else if (field == IncidentViewList2Row.C_AccountRelationship)
				return resolvejoinedfield(field, "AccountRef");
			else if (field == IncidentViewList2Row.C_L_OrganizationName
					|| field == IncidentViewList2Row.C_L_OrganizationIdentityCode
					|| field == IncidentViewList2Row.C_L_OrganizationStateTerritoryCode
					|| field == IncidentViewList2Row.C_L_OrganizationTypeCode)
				return resolvejoinedfield(field, "ol");
			else if (field == IncidentViewList2Row.C_L_TYPECODE
					|| field == IncidentViewList2Row.C_L_NAME
					|| field == IncidentViewList2Row.C_L_ADDRESSLINE1
					|| field == IncidentViewList2Row.C_L_ADDRESSLINE2
					|| field == IncidentViewList2Row.C_L_CITY
					|| field == IncidentViewList2Row.C_L_STATETERRITORYCODE
					|| field == IncidentViewList2Row.C_L_POSTALCODE
					|| field == IncidentViewList2Row.C_LATITUDEDEGREES
					|| field == IncidentViewList2Row.C_LATITUDEDIRECTION
					|| field == IncidentViewList2Row.C_LATITUDEMINUTES
					|| field == IncidentViewList2Row.C_LATITUDESECONDS
					|| field == IncidentViewList2Row.C_LATITUDESECONDFRACTIONS
					|| field == IncidentViewList2Row.C_LONGITUDEDEGREES
					|| field == IncidentViewList2Row.C_LONGITUDEDIRECTION
					|| field == IncidentViewList2Row.C_LONGITUDEMINUTES
					|| field == IncidentViewList2Row.C_LONGITUDESECONDS
					|| field == IncidentViewList2Row.C_LONGITUDESECONDFRACTIONS
					|| field == IncidentViewList2Row.C_L_RADIUS
					|| field == IncidentViewList2Row.C_L_RADIUSUNIT
					|| field == IncidentViewList2Row.C_L_ORGTRAXID
					|| field == IncidentViewList2Row.C_L_ISEXTERNAL
					|| field == IncidentViewList2Row.C_L_ISOBSOLETE)
				return resolvejoinedfield(field, "l");
            else if (field == IncidentViewList2Row.C_Total)
            {
                // COUNT ignores nulls, so an incident whose left-joined trax rows are all missing
                // gets Total 0. This expression depends on the derived table x exposing
                // ReferenceTraxTypeID, which BuildFromSelectionString adds only when a count
                // column is selected; unselected count columns become a constant 0 instead.
                if (SelectedColumns != null && SelectedColumns.Contains(field))
	                return string.Format(" COUNT(referencetraxtypeid) as Total");
                else
					return string.Format(" 0 as {0}", field);
            }
            else if (field == IncidentViewList2Row.C_Responder)
            {                
                // Counts only trax rows of type 4. For an incident whose trax types are 4, 4, 5
                // and 10, Responder is 2 and Total is 4.
                if (SelectedColumns != null && SelectedColumns.Contains(field))
	                return " COUNT(case when referencetraxtypeid = 4 then 4 else null end) as Responder";
                else 
					return string.Format(" 0 as {0}", field);
            }
            else if (field == IncidentViewList2Row.C_Card)
            {
                // Counts trax rows of type 14; the same example gives Card 0.
                if (SelectedColumns != null && SelectedColumns.Contains(field))
                    return " COUNT(case when referencetraxtypeid = 14 then 14 else null end) as Card"; 
                else
                    return string.Format(" 0 as {0}", field);
            } 
            else if (field == IncidentViewList2Row.C_Patient)
            {
                // Counts trax rows of type 5; the example gives Patient 1.
                if (SelectedColumns != null && SelectedColumns.Contains(field))
                    return " COUNT(case when referencetraxtypeid = 5 then 5 else null end) as Patient"; 
                else
                    return string.Format(" 0 as {0}", field);
            } 
            else if (field == IncidentViewList2Row.C_Equipment)
            {
                // Counts trax rows of type 6; the example gives Equipment 0.
                if (SelectedColumns != null && SelectedColumns.Contains(field))
                    return " COUNT(case when referencetraxtypeid = 6 then 6 else null end) as Equipment"; 
                else
                    return string.Format(" 0 as {0}", field);
            } 
            else if (field == IncidentViewList2Row.C_Company)
            {
                // Counts trax rows of type 10; the example gives Company 1.
                if (SelectedColumns != null && SelectedColumns.Contains(field))
                    return " COUNT(case when referencetraxtypeid = 10 then 10 else null end) as Company"; 
                else
                    return string.Format(" 0 as {0}", field);
            } 
            else if (field == IncidentViewList2Row.C_Resources)
            {
                // Counts types 4, 14, 6 and 10 together but not 5. For types 4, 4, 5 and 10,
                // Resources is 3, while Total is 4.
                if (SelectedColumns != null && SelectedColumns.Contains(field))
                    return " COUNT(case when referencetraxtypeid in (4, 14, 6, 10) then 1 else null end) as Resources"; 
                else
                    return string.Format(" 0 as {0}", field);
            }
            else return null;
		}

		/// <summary>
		/// Returns the text from " FROM" through the GROUP BY list, for both the main list and
		/// Fill. It builds a derived table x that maps each incident to its group and then joins
		/// the grouped incident, its organization, the user's aggregated permissions, the access
		/// token, accounts and the optional reference tables. It ends with a GROUP BY over every
		/// non-aggregate column, so the COUNT columns aggregate per group.
		/// </summary>
		protected override String BuildFromSelectionString()
		{
			StringBuilder buffer = new StringBuilder();

			buffer.Append(" FROM");
			buffer.Append(" (");
			// DISTINCT collapses repeated (GroupID, trax, type, IsJoined) combinations, so a trax
			// row reached more than once for the same group is counted once.
			buffer.Append(" Select distinct");
			buffer.Append(" CASE");
			// In this inner query, l is Incidentlink. A linked incident takes its ParentIncidentID
			// as GroupID and an unlinked one keeps its own ID. For example, incident 12 linked to
			// parent 7 gets GroupID 7 and IsJoined 1, while unlinked 7 gets GroupID 7 and IsJoined
			// 0.
			buffer.Append(" WHEN l.IncidentID is NULL");
			buffer.Append(" THEN i.IncidentID");
			buffer.Append(" ELSE l.ParentIncidentID");
			buffer.Append(" END as GroupID,");
			// The trax ID and type columns are added only when a count column is selected, and the
			// trax joins below use the same condition. The COUNT text in CustomSelection refers to
			// ReferenceTraxTypeID, so the two conditions must stay in step.
			if (SelectedColumns != null && (SelectedColumns.Contains(IncidentViewList2Row.C_Total)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_Responder)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_Card)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_Patient)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_Equipment)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_Company)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_Resources)))
			{
				buffer.Append(" t.TraxID,");
				buffer.Append(" ReferenceTraxTypeID,");
			}
			// IsJoined is 1 exactly when the incident has an Incidentlink row, and 0 otherwise.
			buffer.Append(" CASE");
			buffer.Append(" WHEN l.IncidentID is NULL");
			buffer.Append(" THEN 0");
			buffer.Append(" ELSE 1");
			buffer.Append(" END as IsJoined");
			buffer.Append(" From Incident i");
			// A left join keeps incidents that have no link row; those fall into the ELSE 0 and
			// own-ID branches above.
			buffer.Append(" left outer join Incidentlink l on i.IncidentID = l.IncidentID");
			if (SelectedColumns != null && (SelectedColumns.Contains(IncidentViewList2Row.C_Total)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_Responder)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_Card)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_Patient)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_Equipment)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_Company)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_Resources)))
			{
				// The trax rows are attached to the inner incident i, not to its group. As a
				// result, trax of linked child incidents roll up under the parent's GroupID.
				buffer.Append(" left outer join incidenttrax it on i.incidentid = it.incidentid");
				buffer.Append(" left join trax t on it.traxid = t.traxid");
			}
			// External and obsolete incidents are removed here, before grouping, so they add
			// neither rows nor trax counts to any group.
			buffer.Append(" where i.IsExternal = 0 and i.IsObsolete = 0");
			buffer.Append(" ) x");
			// The outer Incident row is the group's incident, so a linked child appears only
			// through its parent's columns.
			buffer.Append(" INNER JOIN Incident on GroupID = Incident.IncidentID");
			// Connects the incident's organization to the organization row in the Resource
			// database by matching state, type and identity codes. The TraxID of that row (r) is
			// what the permissions are keyed on.
			buffer.Append(" INNER JOIN TraxOrganization ON");
			buffer.Append(string.Format(" Incident.{0}", Model.Incident.Incident.C_ORGTRAXID));
			buffer.Append(" =");
			buffer.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));
			buffer.Append(" INNER JOIN [Resource].[dbo].[TraxOrganization] r");
			buffer.Append(string.Format(" ON TraxOrganization.{0} = r.{0}", TraxOrganization.C_STATETERRITORYCODE));
			buffer.Append(string.Format(" AND TraxOrganization.{0} = r.{0}", TraxOrganization.C_TYPECODE));
			buffer.Append(string.Format(" AND TraxOrganization.{0} = r.{0}", TraxOrganization.C_IDENTITYCODE));

			// Derived table of read permissions per user, organization, account relationship and
			// type code. It keeps only type code 14, ItemRead = 1 and a SecurityGroupID above 0.
			buffer.Append(" INNER JOIN");
			buffer.Append(string.Format(" (select {0}", UserPermissions.C_USERID));
			buffer.Append(string.Format(", {0}", UserPermissions.C_ORGTRAXID));
			buffer.Append(string.Format(", {0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
			buffer.Append(string.Format(", MAX({0}) as {0}", UserPermissions.C_SECURITYGROUPID));
			buffer.Append(string.Format(", {0}", UserPermissions.C_TYPECODE));
			// The flags are cast to INT before MAX because of the aggregate. Across several
			// security groups, any group that grants a flag yields 1; a user whose two groups have
			// ItemUpdate 0 and 1 ends up with ItemUpdate 1.
			buffer.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMREAD));
			buffer.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMUPDATE));
			buffer.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMDELETE));
			buffer.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMPRINT));
			buffer.Append(string.Format(" from [Resource].[dbo].UserPermissions "));
			buffer.Append(string.Format(" where {0} = {1}", UserPermissions.C_TYPECODE, 14));
			buffer.Append(string.Format(" and {0} = {1}", UserPermissions.C_ITEMREAD, 1));
			buffer.Append(string.Format(" and {0} > 0", UserPermissions.C_SECURITYGROUPID));
			// The rows are grouped by user, organization, relationship and type code, so one user
			// with two relationships to the same organization produces two permission rows and so
			// two result rows.
			buffer.Append(string.Format("  group by  {0}, {1}, {2}, {3}",
				UserPermissions.C_USERID,
				UserPermissions.C_ORGTRAXID,
				UserPermissions.C_ACCOUNTRELATIONSHIP,
				UserPermissions.C_TYPECODE));
			buffer.Append(") UserPermissions");
			buffer.Append(" ON");
			buffer.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));
			buffer.Append(" =");
			buffer.Append(string.Format(" r.{0}", TraxOrganization.C_TRAXID));
			// Keeps only the permission rows of the user who owns AccessToken. A token that
			// matches no row empties the whole result.
			buffer.Append(" INNER JOIN [Resource].[dbo].[OAuthAccessToken] oauth");
			buffer.Append(" ON");
			buffer.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_USERID));
			buffer.Append(" =");
			buffer.Append(string.Format(" oauth.{0}", OAuthAccessToken.C_USERID));
			// A null AccessToken is written as an empty string literal. Each single quote is
			// doubled so the token stays one literal; for example a'b becomes 'a''b'.
			buffer.Append(string.Format(" AND oauth.{0} = '{1}'", OAuthAccessToken.C_ACCESSTOKEN, (AccessToken ?? String.Empty).Replace("'", "''")));
			// Every account linked to the organization joins here. Because a.Name and a.AccountID
			// are in the GROUP BY, an organization with two accounts lists each incident twice.
			buffer.Append(" INNER JOIN [Resource].[dbo].TraxOrganizationAccount toa ON");
			buffer.Append(string.Format(" toa.{0}", TraxOrganizationAccount.C_TRAXID));
			buffer.Append(" =");
			buffer.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));
			buffer.Append(" INNER JOIN [Resource].[dbo].Account a ON");
			buffer.Append(string.Format(" a.{0}", Account.C_ACCOUNTID));
			buffer.Append(" =");
			buffer.Append(string.Format(" toa.{0}", TraxOrganizationAccount.C_ACCOUNTID));

			// only join account relationship reference when the field is selected
			if (SelectedColumns != null && SelectedColumns.Contains(IncidentViewList2Row.C_AccountRelationship))
			{
				buffer.Append(" LEFT JOIN [Resource].[dbo].Reference AccountRef ON");
				buffer.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
				buffer.Append(" =");
				buffer.Append(string.Format(" AccountRef.{0}", Reference.C_CODE));
				buffer.Append(" AND");
				buffer.Append(string.Format(" AccountRef.{0}", Reference.C_REFERENCECATEGORYID));
				// Reference category 48 is matched against the relationship code. The join is a
				// LEFT JOIN, so a missing reference row gives a null description instead of
				// dropping the incident.
				buffer.Append(string.Format(" = {0}", 48.ToString()));
			}

			// ONLY NEEDED IF FIELD SELECTED
			if (SelectedColumns != null && SelectedColumns.Contains(IncidentViewList2Row.C_TYPE))
			{
				// The alias rit must match the alias CustomSelection uses for C_TYPE, and the
				// conditional rit.[Description] group-by entry.
				buffer.Append(" LEFT JOIN Reference rit ON");
				buffer.Append(string.Format(" Incident.{0}", Model.Incident.Incident.C_TYPEID));
				buffer.Append(" =");
				buffer.Append(string.Format(" rit.{0}", Reference.C_CODE));
				buffer.Append(" AND");
				buffer.Append(string.Format(" rit.{0}", Reference.C_REFERENCECATEGORYID));
				buffer.Append(string.Format(" = {0}", 7.ToString()));
			}

			// ONLY NEEDED if any L_ columns
			if (SelectedColumns != null && (SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationStateTerritoryName)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_TYPE)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_STATETERRITORY)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_CountryCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_CountryName)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationType)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationName)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationIdentityCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationStateTerritoryCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationTypeCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationCountryCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationCountryName)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_TYPECODE)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_NAME)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_ADDRESSLINE1)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_ADDRESSLINE2)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_CITY)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_STATETERRITORYCODE)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_POSTALCODE)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LATITUDEDEGREES)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LATITUDEDIRECTION)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LATITUDEMINUTES)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LATITUDESECONDS)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LATITUDESECONDFRACTIONS)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LONGITUDEDEGREES)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LONGITUDEDIRECTION)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LONGITUDEMINUTES)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LONGITUDESECONDS)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LONGITUDESECONDFRACTIONS)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_RADIUS)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_RADIUSUNIT)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_ORGTRAXID)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_ISEXTERNAL)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_ISOBSOLETE)))
			{
				// In the outer query, l is the Location table, a different table from the
				// Incidentlink alias l inside x. This condition must list the same columns as the
				// one that adds the l.* entries to the GROUP BY.
				buffer.Append(" LEFT JOIN Location l ON");
				buffer.Append(string.Format(" Incident.{0}", Model.Incident.Incident.C_LOCATIONID));
				buffer.Append(" =");
				buffer.Append(string.Format(" l.{0}", Location.C_LOCATIONID));
			}

			// ALWAYS
			buffer.Append(" LEFT JOIN Reference ros ON");
			// The organization state is looked up in reference category 2. The ros and rosc joins
			// are added unconditionally, because their description and code columns are always in
			// the GROUP BY and are mapped for Fill.
			buffer.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_STATETERRITORYCODE));
			buffer.Append(" =");
			buffer.Append(string.Format(" ros.{0}", Reference.C_CODE));
			buffer.Append(" AND");
			buffer.Append(string.Format(" ros.{0}", Reference.C_REFERENCECATEGORYID));
			buffer.Append(string.Format(" = {0}", 2.ToString()));
			// rosc is the parent reference row of the state row, and supplies the organization's
			// country code and description.
			buffer.Append(" LEFT JOIN Reference rosc ON");
			buffer.Append(string.Format(" ros.{0}", Reference.C_PARENTREFERENCEID));
			buffer.Append(" =");
			buffer.Append(string.Format(" rosc.{0}", Reference.C_REFERENCEID));
			
			// ONLY IF FIELD SELECTED
			if (SelectedColumns != null && SelectedColumns.Contains(IncidentViewList2Row.C_OrganizationType))
			{
				// The organization type description comes from reference category 3 and is joined
				// only when C_OrganizationType is selected, matching the rot entry in
				// CustomSelection and the GROUP BY.
				buffer.Append(" LEFT JOIN Reference rot ON");
				buffer.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TYPECODE));
				buffer.Append(" =");
				buffer.Append(string.Format(" rot.{0}", Reference.C_CODE));
				buffer.Append(" AND");
				buffer.Append(string.Format(" rot.{0}", Reference.C_REFERENCECATEGORYID));
				buffer.Append(string.Format(" = {0}", 3.ToString()));
			}

			// ONLY NEEDED IF FIELD SELECTED
			if (SelectedColumns != null && (SelectedColumns.Contains(IncidentViewList2Row.C_L_STATETERRITORY)
					|| SelectedColumns.Contains(IncidentViewList2Row.C_L_CountryCode)
					|| SelectedColumns.Contains(IncidentViewList2Row.C_L_CountryName)))
			{
				// The location's state uses category 2, like the organization's, with rlsc as its
				// parent row for the country. These joins refer to l, and each column in this
				// condition is also in the Location join condition above, so l is present whenever
				// they are added.
				buffer.Append(" LEFT JOIN Reference rls ON");
				buffer.Append(string.Format(" l.{0}", Location.C_STATETERRITORYCODE));
				buffer.Append(" =");
				buffer.Append(string.Format(" rls.{0}", Reference.C_CODE));
				buffer.Append(" AND");
				buffer.Append(string.Format(" rls.{0}", Reference.C_REFERENCECATEGORYID));
				buffer.Append(string.Format(" = {0}", 2.ToString()));
				buffer.Append(" LEFT JOIN Reference rlsc ON");
				buffer.Append(string.Format(" rls.{0}", Reference.C_PARENTREFERENCEID));
				buffer.Append(" =");
				buffer.Append(string.Format(" rlsc.{0}", Reference.C_REFERENCEID));
			}

			// ONLY NEEDED IF FIELD SELECTED
			if (SelectedColumns != null && SelectedColumns.Contains(IncidentViewList2Row.C_L_TYPE))
			{
				// The location type description comes from reference category 18.
				buffer.Append(" LEFT JOIN Reference rlt ON");
				buffer.Append(string.Format(" l.{0}", Location.C_TYPECODE));
				buffer.Append(" =");
				buffer.Append(string.Format(" rlt.{0}", Reference.C_CODE));
				buffer.Append(" AND");
				buffer.Append(string.Format(" rlt.{0}", Reference.C_REFERENCECATEGORYID));
				buffer.Append(string.Format(" = {0}", 18.ToString()));
			}

			// ONLY NEEDED IF a location organization field is selected
			if (SelectedColumns != null && (SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationStateTerritoryName)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationType)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationName)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationIdentityCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationStateTerritoryCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationTypeCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationCountryCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationCountryName)))
			{
				// ol is the organization that owns the location. The rols, rolsc and rolt joins
				// below all depend on it, and each of their conditions is covered by this one.
				buffer.Append(" LEFT JOIN TraxOrganization ol ON");
				buffer.Append(string.Format(" l.{0}", Location.C_ORGTRAXID));
				buffer.Append(" =");
				buffer.Append(string.Format(" ol.{0}", TraxOrganization.C_TRAXID));
			}

			// ONLY NEEDED IF a l_organization state or country is selected
			if (SelectedColumns != null && (SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationStateTerritoryName)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationCountryCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationCountryName)))
			{
				// Same state and parent-country pattern as rls and rlsc, applied to the location's
				// organization.
				buffer.Append(" LEFT JOIN Reference rols ON");
				buffer.Append(string.Format(" ol.{0}", TraxOrganization.C_STATETERRITORYCODE));
				buffer.Append(" =");
				buffer.Append(string.Format(" rols.{0}", Reference.C_CODE));
				buffer.Append(" AND");
				buffer.Append(string.Format(" rols.{0}", Reference.C_REFERENCECATEGORYID));
				buffer.Append(string.Format(" = {0}", 2.ToString()));
				buffer.Append(" LEFT JOIN Reference rolsc ON");
				buffer.Append(string.Format(" rols.{0}", Reference.C_PARENTREFERENCEID));
				buffer.Append(" =");
				buffer.Append(string.Format(" rolsc.{0}", Reference.C_REFERENCEID));
			}

			// ONLY NEEDED IF a l_ColumnOrganizationType is selected
			if (SelectedColumns != null && SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationType))
			{
				// The location organization's type uses reference category 3, like rot.
				buffer.Append(" LEFT JOIN Reference rolt ON");
				buffer.Append(string.Format(" ol.{0}", TraxOrganization.C_TYPECODE));
				buffer.Append(" =");
				buffer.Append(string.Format(" rolt.{0}", Reference.C_CODE));
				buffer.Append(" AND");
				buffer.Append(string.Format(" rolt.{0}", Reference.C_REFERENCECATEGORYID));
				buffer.Append(string.Format(" = {0}", 3.ToString()));
			}

			// Every non-aggregate select expression must appear in this list, or SQL Server
			// rejects the query once COUNT columns are present. The bracketed names must equal the
			// column names that TableFieldNames gives for the matching aliases.
			buffer.Append(" group by");
			buffer.Append(" Incident.IncidentID,");
			buffer.Append(" Incident.TypeID,");
            // This entry is added under the same condition as the rit join, because naming rit
            // without that join fails.
            if (SelectedColumns != null && SelectedColumns.Contains(IncidentViewList2Row.C_TYPE)) buffer.Append(" rit.[Description],");
			buffer.Append(" Incident.Name,");
			buffer.Append(" Incident.RunNumber,");
			buffer.Append(" Incident.IsTraining,");
			buffer.Append(" Incident.InProgress,");
			buffer.Append(" Incident.IsExternal,");
			buffer.Append(" Incident.StartDate,");
			buffer.Append(" Incident.EndDate,");
			buffer.Append(" Incident.OrgTraxID,");
			buffer.Append(" Incident.LocationID,");
			buffer.Append(" Incident.ExternalIncidentID,");
			buffer.Append(" Incident.ApplicationCode,");
			buffer.Append(" Incident.IsObsolete,");
			buffer.Append(" TraxOrganization.Name,");
			buffer.Append(" TraxOrganization.IdentityCode,");
			buffer.Append(" TraxOrganization.StateTerritoryCode,");
			buffer.Append(" ros.[Description],");
			buffer.Append(" rosc.[Code],");
			buffer.Append(" rosc.[Description],");
			buffer.Append(" TraxOrganization.TypeCode,");
			// Added under the same condition as the rot join.
			if (SelectedColumns != null && SelectedColumns.Contains(IncidentViewList2Row.C_OrganizationType)) buffer.Append(" rot.[Description],");
			// This condition mirrors the one that adds the Location join, so the l.* entries
			// appear exactly when l exists.
			if (SelectedColumns != null && (SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationStateTerritoryName)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationType)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationName)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationIdentityCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationStateTerritoryCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationTypeCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_TYPE)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_TYPECODE)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_NAME)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_ADDRESSLINE1)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_ADDRESSLINE2)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_CITY)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_STATETERRITORY)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_STATETERRITORYCODE)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_CountryCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_CountryName)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_POSTALCODE)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LATITUDEDEGREES)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LATITUDEDIRECTION)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LATITUDEMINUTES)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LATITUDESECONDS)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LATITUDESECONDFRACTIONS)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LONGITUDEDEGREES)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LONGITUDEDIRECTION)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LONGITUDEMINUTES)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LONGITUDESECONDS)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_LONGITUDESECONDFRACTIONS)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_RADIUS)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_RADIUSUNIT)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_ORGTRAXID)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_ISEXTERNAL)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_ISOBSOLETE)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationCountryCode)
				|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationCountryName)))
			{
				// All plain Location columns are grouped whenever any location column is selected,
				// because CustomSelection may name any of them.
				buffer.Append(" l.TypeCode,");
				if (SelectedColumns != null && SelectedColumns.Contains(IncidentViewList2Row.C_L_TYPE)) buffer.Append(" rlt.[Description],");
				buffer.Append(" l.Name,");
				buffer.Append(" l.AddressLine1,");
				buffer.Append(" l.AddressLine2,");
				buffer.Append(" l.City,");
				buffer.Append(" l.StateTerritoryCode,");
				// The rls and rlsc entries use the same three-column condition as their joins.
				if (SelectedColumns != null && (SelectedColumns.Contains(IncidentViewList2Row.C_L_STATETERRITORY)
					|| SelectedColumns.Contains(IncidentViewList2Row.C_L_CountryCode)
					|| SelectedColumns.Contains(IncidentViewList2Row.C_L_CountryName)))
				{
					buffer.Append(" rls.[Description],");
					buffer.Append(" rlsc.[Code],");
					buffer.Append(" rlsc.[Description],");
				}
				buffer.Append(" l.PostalCode,");
				buffer.Append(" l.LatitudeDegrees, l.LatitudeDirection, l.LatitudeMinutes, l.LatitudeSeconds, l.LatitudeSecondFractions,");
				buffer.Append(" l.LongitudeDegrees, l.LongitudeDirection, l.LongitudeMinutes, l.LongitudeSeconds, l.LongitudeSecondFractions,");
				buffer.Append(" l.Radius, l.RadiusUnit,");
				buffer.Append(" l.OrgTraxID,");
				buffer.Append(" l.IsExternal,");
				buffer.Append(" l.IsObsolete,");
				// The ol entries and the nested rols, rolsc and rolt entries repeat the conditions
				// of those joins exactly.
				if (SelectedColumns != null && (SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationStateTerritoryName)
					|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationType)
					|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationName)
					|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationIdentityCode)
					|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationStateTerritoryCode)
					|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationTypeCode)
					|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationCountryCode)
					|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationCountryName)))
				{
					buffer.Append(" ol.Name,");
					buffer.Append(" ol.IdentityCode,");
					buffer.Append(" ol.StateTerritoryCode,");
					if (SelectedColumns != null && (SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationStateTerritoryName)
						|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationCountryCode)
						|| SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationCountryName)))
					{
						buffer.Append(" rols.[Description],");
						buffer.Append(" rolsc.[Code],");
						buffer.Append(" rolsc.[Description],");
					}
					buffer.Append(" ol.TypeCode,");
					if (SelectedColumns != null && SelectedColumns.Contains(IncidentViewList2Row.C_L_OrganizationType)) buffer.Append(" rolt.[Description],");
				}
			}
			// The account, relationship and permission flag columns are always grouped, because
			// the joins that provide them are unconditional, except for AccountRef.
			buffer.Append(" a.Name,");
			buffer.Append(" a.AccountID,");
			if (SelectedColumns != null && SelectedColumns.Contains(IncidentViewList2Row.C_AccountRelationship)) buffer.Append(" AccountRef.[Description],");
			buffer.Append(" UserPermissions.AccountRelationship,");
			buffer.Append(" UserPermissions.ItemUpdate,");
			buffer.Append(" UserPermissions.ItemDelete,");
			buffer.Append(" UserPermissions.ItemPrint,");
			buffer.Append(" Incident.RowID,");
			buffer.Append(" Incident.RowCreated,");
			buffer.Append(" Incident.[RowVersion],");
			buffer.Append(" Incident.RowStatus,");
			// IsJoined comes from the derived table x, so parent rows with IsJoined 0 and 1 stay
			// in separate groups.
			buffer.Append(" x.IsJoined");

			return buffer.ToString();
		}

		/// <summary>
		/// Presents the view's rows as a read-only IList; assigning through the indexer calls
		/// NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentViewList2Row>
		{
			public TypedReadOnlyTableWrapper(Table table)
				: base(table)
			{
			}

			/// <summary>
			/// Unlike the view's own indexer, this one does no bounds check of its own, so an
			/// invalid index surfaces whatever Rows[index] throws. Each access builds a new row
			/// object over Table, which is the view given to the constructor.
			/// </summary>
			public override IncidentViewList2Row this[int index]
			{
				get { return new IncidentViewList2Row(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
	} // class IncidentViewList2 
} // namespace Elledor.DataAccess.Views.Incident 
