/*
 * Presents one DataRow of an incident list result as a read-only typed object. Each property reads
 * one column, named by the matching public constant, either through the base GetField with a
 * fallback argument or through DataUtility.ReadString on the base row field. A row combines the
 * incident with its owning organisation, its location and that location's organisation,
 * coordinates split into parts, the account and its relationship, permission flags, base row
 * metadata and a set of integer totals. No property has a setter, so nothing here writes to the
 * underlying row. ToString joins a subset of these values into one pipe-separated line.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// Every value is read from the DataRow on each property access, so a change made to that row
    /// elsewhere shows up on the next read.
    /// </summary>
    public class IncidentViewList2Row : Elledor.DataAccess.Common.Row
    {

		#region /// Public constants
		/// <summary>
		/// These strings must match the result column names exactly; a renamed column makes the
		/// indexer or GetField lookup for it fail. ToString also prints them as labels.
		/// </summary>
		public static readonly string C_PK						= "PK";
		public static readonly string C_TYPEID					= "TypeID";
		public static readonly string C_TYPE					= "IncidentType";
		public static readonly string C_NAME					= "Name";
		public static readonly string C_RUNNUMBER				= "RunNumber";
		public static readonly string C_ISTRAINING				= "IsTraining";
		public static readonly string C_INPROGRESS				= "InProgress";
		public static readonly string C_ISEXTERNAL				= "IsExternal";
		public static readonly string C_STARTDATE				= "StartDate";
		public static readonly string C_ENDDATE					= "EndDate";
		public static readonly string C_LOCATIONID				= "LocationID";
		public static readonly string C_EXTERNALINCIDENTID		= "ExternalIncidentID";
		public static readonly string C_APPLICATIONCODE			= "ApplicationCode";
		public static readonly string C_ISOBSOLETE				= "IsObsolete";
		/// <summary>
		/// Columns of the incident's own organisation, kept apart from the Location-prefixed
		/// organisation columns further down, which describe the organisation tied to the location.
		/// </summary>
		public static readonly string C_OrganizationPK			= "OrganizationPK";
		public static readonly string C_OrganizationName		= "OrganizationName";
		public static readonly string C_OrganizationIdentityCode = "OrganizationIdentityCode";
		public static readonly string C_OrganizationStateTerritoryCode = "OrganizationStateTerritoryCode";
		public static readonly string C_OrganizationStateTerritoryName = "OrganizationStateTerritoryName";
		public static readonly string C_OrganizationTypeCode	= "OrganizationTypeCode";
		public static readonly string C_OrganizationType		= "OrganizationType";
		public static readonly string C_OrganizationCountryCode	= "OrganizationCountryCode";
		public static readonly string C_OrganizationCountryName = "OrganizationCountryName";
		/// <summary>
		/// The C_L_ constants map to Location-prefixed column names. C_L_RADIUS and C_L_RADIUSUNIT
		/// are the exception and map to Radius and RadiusUnit without the prefix.
		/// </summary>
		public static readonly string C_L_TYPECODE				= "LocationTypeCode";
		public static readonly string C_L_TYPE					= "LocationType";
		public static readonly string C_L_NAME					= "LocationName";
		public static readonly string C_L_ADDRESSLINE1			= "LocationAddressLine1";
		public static readonly string C_L_ADDRESSLINE2			= "LocationAddressLine2";
		public static readonly string C_L_CITY					= "LocationCity";
		public static readonly string C_L_STATETERRITORYCODE	= "LocationStateTerritoryCode";
		public static readonly string C_L_STATETERRITORY		= "LocationStateTerritoryName";
		public static readonly string C_L_CountryCode			= "LocationCountryCode";
		public static readonly string C_L_CountryName			= "LocationCountryName";
		public static readonly string C_L_POSTALCODE			= "LocationPostalCode";
		/// <summary>
		/// The coordinate is held as separate parts (direction, degrees, minutes, seconds and
		/// second fractions) for each axis, and nothing in this class combines them into a single
		/// decimal value.
		/// </summary>
		public static readonly string C_LATITUDEDEGREES			= "LatitudeDegrees";
		public static readonly string C_LATITUDEDIRECTION		= "LatitudeDirection";
		public static readonly string C_LATITUDEMINUTES			= "LatitudeMinutes";
		public static readonly string C_LATITUDESECONDS			= "LatitudeSeconds";
		public static readonly string C_LATITUDESECONDFRACTIONS = "LatitudeSecondFractions";
		public static readonly string C_LONGITUDEDEGREES		= "LongitudeDegrees";
		public static readonly string C_LONGITUDEDIRECTION		= "LongitudeDirection";
		public static readonly string C_LONGITUDEMINUTES		= "LongitudeMinutes";
		public static readonly string C_LONGITUDESECONDS		= "LongitudeSeconds";
		public static readonly string C_LONGITUDESECONDFRACTIONS= "LongitudeSecondFractions";
		public static readonly string C_L_RADIUS				= "Radius";
		public static readonly string C_L_RADIUSUNIT			= "RadiusUnit";
		/// <summary>
		/// The name C_L_ORGTRAXID maps to the column LocationOrganizationPK, which the
		/// LocationOrganizationPK property reads.
		/// </summary>
		public static readonly string C_L_ORGTRAXID				= "LocationOrganizationPK";
		public static readonly string C_L_ISEXTERNAL			= "LocationIsExternal";
		public static readonly string C_L_ISOBSOLETE			= "LocationIsObsolete";
		public static readonly string C_L_OrganizationName		= "LocationOrganizationName";
		public static readonly string C_L_OrganizationIdentityCode = "LocationOrganizationIdentityCode";
		public static readonly string C_L_OrganizationStateTerritoryCode = "LocationOrganizationStateTerritoryCode";
		public static readonly string C_L_OrganizationStateTerritoryName = "LocationOrganizationStateTerritoryName";
		public static readonly string C_L_OrganizationTypeCode	= "LocationOrganizationTypeCode";
		public static readonly string C_L_OrganizationType		= "LocationOrganizationType";
		public static readonly string C_L_OrganizationCountryCode= "LocationOrganizationCountryCode";
		public static readonly string C_L_OrganizationCountryName = "LocationOrganizationCountryName";
		public static readonly string C_AccountPK				= "AccountPK";
		public static readonly string C_AccountName				= "AccountName";
		public static readonly string C_AccountRelationshipCode = "AccountRelationshipCode";
		public static readonly string C_AccountRelationship		= "AccountRelationship";
		/// <summary>
		/// These three columns, and IsJoined, are read as integers and turned into booleans by the
		/// properties below, not read as bit columns.
		/// </summary>
		public static readonly string C_AllowUpdate				= "AllowUpdate";
		public static readonly string C_AllowDelete				= "AllowDelete";
		public static readonly string C_AllowPrint				= "AllowPrint";
		/// <summary>
		/// Backing columns for the RowID, RowCreated, RowVersion and RowStatus overrides of the
		/// base Row members.
		/// </summary>
		public static readonly string C_ROWID					= "RowID";
		public static readonly string C_ROWCREATED				= "RowCreated";
		public static readonly string C_ROWVERSION				= "RowVersion";
		public static readonly string C_ROWSTATUS				= "RowStatus";
		public static readonly string C_IsJoined				= "IsJoined";
		/// <summary>
		/// Total through Resources are plain integer columns, each read with 0 as its fallback.
		/// </summary>
		public static readonly string C_Total					= "Total";
		public static readonly string C_Responder				= "Responder";
		public static readonly string C_Card					= "Card";
		public static readonly string C_Patient					= "Patient";
		public static readonly string C_Equipment				= "Equipment";
		public static readonly string C_Company					= "Company";
		public static readonly string C_Resources				= "Resources";	
		#endregion

		/// <summary>
		/// The view and row go straight to the base class, which holds the DataRow in the _row
		/// field that the string properties below index into.
		/// </summary>
		public IncidentViewList2Row(Elledor.DataAccess.Common.Table view, DataRow row) : base(view, row) {}

		#region /// Public Properties
		/// <summary>
		/// Key columns are read as int with 0 passed as the fallback, so callers that test for "no
		/// value" need to compare against 0.
		/// </summary>
		public int PK
		{
			get { return GetField<int>(C_PK, 0); }			
		}

		public int TypeID
		{
			get { return GetField<int>(C_TYPEID, 0); }
		}

		/// <summary>
		/// String columns go through DataUtility.ReadString with true as its second argument, not
		/// through GetField, and the same pattern repeats for every string property here.
		/// </summary>
		public string IncidentType
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_TYPE], true); }
		}

		/// <summary>
		/// Reads the same IncidentType column as the property above, so both return the same value
		/// for any row.
		/// </summary>
		public string IncidentTypey
		{
            get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_TYPE], true); }
		}

		public string Name
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_NAME], true); }
		}

		public string RunNumber
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_RUNNUMBER], true); }
		}

		public bool IsTraining
		{
			get { return GetField<bool>(C_ISTRAINING, false); }
		}

		public bool InProgress
		{
			get { return GetField<bool>(C_INPROGRESS, false); }
		}

		public bool IsExternal
		{
			get { return GetField<bool>(C_ISEXTERNAL, false); }
		}

		/// <summary>
		/// Dates are read with DateTime.MinValue passed as the fallback, so a comparison with
		/// MinValue separates unset dates from real ones.
		/// </summary>
		public DateTime StartDate
		{
			get { return GetField<DateTime>(C_STARTDATE, DateTime.MinValue); }
		}

		public DateTime EndDate
		{
			get { return GetField<DateTime>(C_ENDDATE, DateTime.MinValue); }
		}

		/// <summary>
		/// The location key is a plain int. The location columns below belong to the same result
		/// row, so no second lookup is needed to read them.
		/// </summary>
		public int LocationID
		{
			get { return GetField<int>(C_LOCATIONID, 0); }
		}

		public int ExternalIncidentID
		{
			get { return GetField<int>(C_EXTERNALINCIDENTID, 0); }
		}

		public string ApplicationCode
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_APPLICATIONCODE], true); }
		}

		public bool IsObsolete
		{
			get { return GetField<bool>(C_ISOBSOLETE, false); }
		}

		public int OrganizationPK
		{
			get { return GetField<int>(C_OrganizationPK, 0); }
		}

		public string OrganizationName
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_OrganizationName], true); }
		}

		public string OrganizationStateTerritoryCode
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_OrganizationStateTerritoryCode], true); }
		}

		public string OrganizationIdentityCode
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_OrganizationIdentityCode], true); }
		}

		public string OrganizationStateTerritoryName
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_OrganizationStateTerritoryName], true); }
		}

		public string OrganizationTypeCode
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_OrganizationTypeCode], true); }
		}

		public string OrganizationType
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_OrganizationType], true); }
		}

		public string OrganizationCountryCode
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_OrganizationCountryCode], true); }
		}

		public string OrganizationCountryName
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_OrganizationCountryName], true); }
		}

		public string LocationTypeCode
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_TYPECODE], true); }
		}

		public string LocationType
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_TYPE], true); }
		}

		public string LocationName
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_NAME], true); }
		}

		public string LocationAddressLine1
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_ADDRESSLINE1], true); }
		}

		public string LocationAddressLine2
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_ADDRESSLINE2], true); }
		}

		public string LocationCity
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_CITY], true); }
		}

		public string LocationStateTerritoryCode
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_STATETERRITORYCODE], true); }
		}

		public string LocationStateTerritoryName
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_STATETERRITORY], true); }
		}

		public string LocationCountryCode
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_CountryCode], true); }
		}

		public string LocationCountryName
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_CountryName], true); }
		}

		public string LocationPostalCode
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_POSTALCODE], true); }
		}

		/// <summary>
		/// Coordinate parts are read as short with (short)0 as the fallback. For example, a row
		/// with degrees 45, minutes 30 and seconds 15 returns each of those three numbers from its
		/// own property.
		/// </summary>
		public short LatitudeDegrees
		{
			get { return GetField<short>(C_LATITUDEDEGREES, (short)0); }
		}

		/// <summary>
		/// The direction is numeric (short), not a letter, and nothing in this class translates it.
		/// </summary>
		public short LatitudeDirection
		{
			get { return GetField<short>(C_LATITUDEDIRECTION, (short)0); ; }
		}

		public short LatitudeMinutes
		{
			get { return GetField<short>(C_LATITUDEMINUTES, (short)0); ; }
		}

		public short LatitudeSeconds
		{
			get { return GetField<short>(C_LATITUDESECONDS, (short)0); ; }
		}

		public short LatitudeSecondFractions
		{
			get { return GetField<short>(C_LATITUDESECONDFRACTIONS, (short)0); ; }
		}

		public short LongitudeDegrees
		{
			get { return GetField<short>(C_LONGITUDEDEGREES, (short)0); ; }
		}

		public short LongitudeDirection
		{
			get { return GetField<short>(C_LONGITUDEDIRECTION, (short)0); ; }
		}

		public short LongitudeMinutes
		{
			get { return GetField<short>(C_LONGITUDEMINUTES, (short)0); ; }
		}

		public short LongitudeSeconds
		{
			get { return GetField<short>(C_LONGITUDESECONDS, (short)0); ; }
		}

		public short LongitudeSecondFractions
		{
			get { return GetField<short>(C_LONGITUDESECONDFRACTIONS, (short)0); ; }
		}

		/// <summary>
		/// Radius is a double with 0.0 as the fallback, and its unit is a separate string in
		/// RadiusUnit.
		/// </summary>
		public double Radius
		{
			get { return GetField<double>(C_L_RADIUS, 0.0); }
		}

		public string RadiusUnit
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_RADIUSUNIT], true); }
		}

		/// <summary>
		/// Reads the column named by C_L_ORGTRAXID, which is LocationOrganizationPK.
		/// </summary>
		public int LocationOrganizationPK
		{
			get { return GetField<int>(C_L_ORGTRAXID, 0); }
		}

		public bool LocationIsExternal
		{
			get { return GetField<bool>(C_L_ISEXTERNAL, false); }
		}

		public bool LocationIsObsolete
		{
			get { return GetField<bool>(C_L_ISOBSOLETE, false); }
		}

		public string LocationOrganizationName
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_OrganizationName], true); }
		}

		public string LocationOrganizationIdentityCode
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_OrganizationIdentityCode], true); }
		}

		public string LocationOrganizationStateTerritoryCode
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_OrganizationStateTerritoryCode], true); }
		}

		public string LocationOrganizationStateTerritoryName
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_OrganizationStateTerritoryName], true); }
		}

		public string LocationOrganizationTypeCode
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_OrganizationTypeCode], true); }
		}

		public string LocationOrganizationType
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_OrganizationType], true); }
		}

		public string LocationOrganizationCountryCode
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_OrganizationCountryCode], true); }
		}

		public string LocationOrganizationCountryName
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_L_OrganizationCountryName], true); }
		}

		/// <summary>
		/// Only a stored integer of exactly 1 gives true. A value of 0, 2 or -1, or the fallback 0,
		/// gives false.
		/// </summary>
		public bool AllowUpdate
		{
			get { return (GetField<int>(C_AllowUpdate, 0) == 1); }
		}

		public bool AllowDelete
		{
			get { return (GetField<int>(C_AllowDelete, 0) == 1); }
		}

		public bool AllowPrint
		{
			get { return (GetField<int>(C_AllowPrint, 0) == 1); }
		}

		public int AccountPK
		{
			get { return GetField<int>(C_AccountPK, 0); }
		}

		public string AccountName
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_AccountName], true); }
		}

		/// <summary>
		/// Unlike the other code columns here, which are read as strings, this one is read as an
		/// int, while AccountRelationship gives its text.
		/// </summary>
		public int AccountRelationshipCode
		{
			get { return GetField<int>(C_AccountRelationshipCode, 0); }
		}

		public string AccountRelationship
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_AccountRelationship], true); }
		}

		/// <summary>
		/// Overrides the base RowID using this view's RowID column, with Guid.Empty passed as the
		/// fallback.
		/// </summary>
		public override Guid RowID
		{
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
		}

		public override DateTime RowCreated
		{
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
		}

		public override DateTime RowVersion
		{
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
		}

		/// <summary>
		/// RowStatus is read as a string through ReadString, like the other text columns.
		/// </summary>
		public override string RowStatus
		{
			get { return Elledor.DataAccess.Common.DataUtility.ReadString(_row[C_ROWSTATUS], true); }
		}

		/// <summary>
		/// Total and the counts that follow are integer columns of the result row, and nothing in
		/// this class derives or checks them.
		/// </summary>
		public int Total
		{
			get { return GetField<int>(C_Total, 0); }
		}

		public int Responder
		{
			get { return GetField<int>(C_Responder, 0); }
		}

		public int Card
		{
			get { return GetField<int>(C_Card, 0); }
		}

		public int Patient
		{
			get { return GetField<int>(C_Patient, 0); }
		}

		public int Equipment
		{
			get { return GetField<int>(C_Equipment, 0); }
		}

		public int Company
		{
			get { return GetField<int>(C_Company, 0); }
		}

		public int Resources
		{
			get { return GetField<int>(C_Resources, 0); }
		}

		/// <summary>
		/// Like the Allow flags, true only when the integer column equals 1.
		/// </summary>
		public bool IsJoined
		{
			get { return (GetField<int>(C_IsJoined, 0) == 1); }
		}

		#endregion

		/// <summary>
		/// Includes the key, the incident organisation fields, the account, the three Allow flags
		/// and the row metadata. Location, coordinate, date and count columns are left out. Each
		/// part is written as " | Column=value".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();

			// The fixed prefix comes first, so output looks like "IncidentViewList2Row Row | PK=12
			// | OrganizationPK=3 ...".
			builder.Append("IncidentViewList2Row Row");
			builder.Append(" | " + C_PK + "=");
			builder.Append(this.PK);
			builder.Append(" | " + C_OrganizationPK + "=");
			builder.Append(this.OrganizationPK);
			builder.Append(" | " + C_OrganizationName + "=");
			builder.Append(this.OrganizationName);
			builder.Append(" | " + C_OrganizationIdentityCode + "=");
			builder.Append(this.OrganizationIdentityCode);
			builder.Append(" | " + C_OrganizationStateTerritoryName + "=");
			builder.Append(this.OrganizationStateTerritoryName);
			builder.Append(" | " + C_OrganizationTypeCode + "=");
			builder.Append(this.OrganizationTypeCode);
			builder.Append(" | " + C_OrganizationType + "=");
			builder.Append(this.OrganizationType);
			builder.Append(" | " + C_AccountName + "=");
			builder.Append(this.AccountName);
			builder.Append(" | " + C_AccountRelationship + "=");
			builder.Append(this.AccountRelationship);
			builder.Append(" | " + C_AllowUpdate + "=");
			builder.Append(this.AllowUpdate);
			builder.Append(" | " + C_AllowDelete + "=");
			builder.Append(this.AllowDelete);
			builder.Append(" | " + C_AllowPrint + "=");
			builder.Append(this.AllowPrint);
			// Guid and DateTime values go through the StringBuilder.Append overload for their
			// type, so they are formatted by their own ToString under the current culture.
			builder.Append(" | " + C_ROWID + "=");
			builder.Append(this.RowID);
			builder.Append(" | " + C_ROWCREATED + "=");
			builder.Append(this.RowCreated);
			builder.Append(" | " + C_ROWVERSION + "=");
			builder.Append(this.RowVersion);
			builder.Append(" | " + C_ROWSTATUS + "=");
			builder.Append(this.RowStatus);

			return builder.ToString();
		}

    }
}
