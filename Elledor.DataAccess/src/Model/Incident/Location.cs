/*
 * Maps one record of a location table onto typed properties: an address, a latitude and a
 * longitude each split into degree, direction, minute, second and second-fraction parts, a radius
 * with its unit, and two flags. Every property reads and writes through the base Row's GetField
 * and SetField, keyed by the C_ column-name constants, so the underlying DataRow holds the values.
 * String setters pass the column's MaximumLength from LocationTable. Int, short, decimal and
 * DateTime properties pass their type's MinValue to both GetField and SetField. The constructor
 * fills null flag columns before any property is read, and ToString reads every property back into
 * one line.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Declares no instance fields of its own; apart from what the base Row keeps, all per-row
    /// state lives in the DataRow passed to the base constructor.
    /// </summary>
    public class Location : Row
    {
        #region Column names

        /// <summary>
        /// Column names used as DataRow keys by every property and by ToString. Each string must
        /// match a column of the underlying DataTable exactly, because a DataRow lookup by an
        /// unknown name throws ArgumentException rather than returning null.
        /// </summary>
        public static readonly string C_LOCATIONID = "LocationID";
        public static readonly string C_TYPECODE = "TypeCode";
        public static readonly string C_NAME = "Name";
        public static readonly string C_ADDRESSLINE1 = "AddressLine1";
        public static readonly string C_ADDRESSLINE2 = "AddressLine2";
        public static readonly string C_CITY = "City";
        public static readonly string C_STATETERRITORYCODE = "StateTerritoryCode";
        public static readonly string C_POSTALCODE = "PostalCode";
        public static readonly string C_LATITUDEDEGREES = "LatitudeDegrees";
        public static readonly string C_LATITUDEDIRECTION = "LatitudeDirection";
        public static readonly string C_LATITUDEMINUTES = "LatitudeMinutes";
        public static readonly string C_LATITUDESECONDS = "LatitudeSeconds";
        public static readonly string C_LATITUDESECONDFRACTIONS = "LatitudeSecondFractions";
        public static readonly string C_LONGITUDEDEGREES = "LongitudeDegrees";
        public static readonly string C_LONGITUDEDIRECTION = "LongitudeDirection";
        public static readonly string C_LONGITUDEMINUTES = "LongitudeMinutes";
        public static readonly string C_LONGITUDESECONDS = "LongitudeSeconds";
        public static readonly string C_LONGITUDESECONDFRACTIONS = "LongitudeSecondFractions";
        public static readonly string C_RADIUS = "Radius";
        public static readonly string C_RADIUSUNIT = "RadiusUnit";
        public static readonly string C_ORGTRAXID = "OrgTraxID";
        public static readonly string C_ISEXTERNAL = "IsExternal";
        public static readonly string C_ISOBSOLETE = "IsObsolete";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        #endregion

        /// <summary>
        /// Runs after the base Row constructor has taken the table and row. It then normalizes the
        /// two flag columns in place, so later reads of IsExternal and IsObsolete find a bool
        /// instead of DBNull.
        /// </summary>
        public Location(Table table, DataRow row) : base(table, row) 
		{
            // Looks the column up by the literal "IsExternal", which must stay equal to
            // C_ISEXTERNAL. Writing false is an ordinary column assignment, so ADO.NET change
            // tracking may report a row loaded as Unchanged as Modified just from being wrapped.
            if (Convert.IsDBNull(row["IsExternal"]))
            {
                row["IsExternal"] = false;
            }
            
            // Same normalization for IsObsolete. A row whose two flag columns are already non-null
            // is left untouched by both checks.
            if (Convert.IsDBNull(row["IsObsolete"]))
            {
                row["IsObsolete"] = false;
            }
		}

		#region Properties

        /// <summary>
        /// Passes Int32.MinValue to both GetField and SetField, so the getter and setter agree on
        /// one marker value for this key column. Changing it in only one of the two would make them
        /// disagree.
        /// </summary>
        public int LocationID
        {
            get { return GetField<int>(C_LOCATIONID, Int32.MinValue); }
            set { SetField<int>(C_LOCATIONID, value, Int32.MinValue); }
        }        

        /// <summary>
        /// String setters use the three-argument SetField with the length limit read from the
        /// matching LocationTable column. The limit therefore follows that column definition rather
        /// than a literal here, and the getter's second argument is string.Empty.
        /// </summary>
        public string TypeCode
        {
            get { return GetField<string>(C_TYPECODE, string.Empty); }
            set { SetField(C_TYPECODE, value, LocationTable.TypeCodeCol.MaximumLength); }
        }        

        public string Name
        {
            get { return GetField<string>(C_NAME, string.Empty); }
            set { SetField(C_NAME, value, LocationTable.NameCol.MaximumLength); }
        }        

        public string AddressLine1
        {
            get { return GetField<string>(C_ADDRESSLINE1, string.Empty); }
            set { SetField(C_ADDRESSLINE1, value, LocationTable.AddressLine1Col.MaximumLength); }
        }        

        public string AddressLine2
        {
            get { return GetField<string>(C_ADDRESSLINE2, string.Empty); }
            set { SetField(C_ADDRESSLINE2, value, LocationTable.AddressLine2Col.MaximumLength); }
        }        

        public string City
        {
            get { return GetField<string>(C_CITY, string.Empty); }
            set { SetField(C_CITY, value, LocationTable.CityCol.MaximumLength); }
        }        

        public string StateTerritoryCode
        {
            get { return GetField<string>(C_STATETERRITORYCODE, string.Empty); }
            set { SetField(C_STATETERRITORYCODE, value, LocationTable.StateTerritoryCodeCol.MaximumLength); }
        }        

        public string PostalCode
        {
            get { return GetField<string>(C_POSTALCODE, string.Empty); }
            set { SetField(C_POSTALCODE, value, LocationTable.PostalCodeCol.MaximumLength); }
        }        

        /// <summary>
        /// Latitude is stored as five separate short columns rather than one number. Each passes
        /// Int16.MinValue (-32768) to both accessors, and this class never combines the parts into
        /// a decimal-degree value.
        /// </summary>
        public short LatitudeDegrees
        {
            get { return GetField<short>(C_LATITUDEDEGREES, Int16.MinValue); }
            set { SetField<short>(C_LATITUDEDEGREES, value, Int16.MinValue); }
        }        

        /// <summary>
        /// Direction is held as a short, not a char or enum; the class assigns no meaning to
        /// particular values.
        /// </summary>
        public short LatitudeDirection
        {
            get { return GetField<short>(C_LATITUDEDIRECTION, Int16.MinValue); }
            set { SetField<short>(C_LATITUDEDIRECTION, value, Int16.MinValue); }
        }        

        public short LatitudeMinutes
        {
            get { return GetField<short>(C_LATITUDEMINUTES, Int16.MinValue); }
            set { SetField<short>(C_LATITUDEMINUTES, value, Int16.MinValue); }
        }        

        public short LatitudeSeconds
        {
            get { return GetField<short>(C_LATITUDESECONDS, Int16.MinValue); }
            set { SetField<short>(C_LATITUDESECONDS, value, Int16.MinValue); }
        }        

        public short LatitudeSecondFractions
        {
            get { return GetField<short>(C_LATITUDESECONDFRACTIONS, Int16.MinValue); }
            set { SetField<short>(C_LATITUDESECONDFRACTIONS, value, Int16.MinValue); }
        }        

        /// <summary>
        /// Longitude mirrors the latitude layout column for column, with the same Int16.MinValue in
        /// each accessor pair.
        /// </summary>
        public short LongitudeDegrees
        {
            get { return GetField<short>(C_LONGITUDEDEGREES, Int16.MinValue); }
            set { SetField<short>(C_LONGITUDEDEGREES, value, Int16.MinValue); }
        }        

        public short LongitudeDirection
        {
            get { return GetField<short>(C_LONGITUDEDIRECTION, Int16.MinValue); }
            set { SetField<short>(C_LONGITUDEDIRECTION, value, Int16.MinValue); }
        }        

        public short LongitudeMinutes
        {
            get { return GetField<short>(C_LONGITUDEMINUTES, Int16.MinValue); }
            set { SetField<short>(C_LONGITUDEMINUTES, value, Int16.MinValue); }
        }        

        public short LongitudeSeconds
        {
            get { return GetField<short>(C_LONGITUDESECONDS, Int16.MinValue); }
            set { SetField<short>(C_LONGITUDESECONDS, value, Int16.MinValue); }
        }        

        public short LongitudeSecondFractions
        {
            get { return GetField<short>(C_LONGITUDESECONDFRACTIONS, Int16.MinValue); }
            set { SetField<short>(C_LONGITUDESECONDFRACTIONS, value, Int16.MinValue); }
        }        

        /// <summary>
        /// Radius is a decimal with Decimal.MinValue (about -7.9e28) as its marker. RadiusUnit is a
        /// separate string column, so the number alone carries no unit.
        /// </summary>
        public decimal Radius
        {
            get { return GetField<decimal>(C_RADIUS, Decimal.MinValue); }
            set { SetField<decimal>(C_RADIUS, value, Decimal.MinValue); }
        }        

        public string RadiusUnit
        {
            get { return GetField<string>(C_RADIUSUNIT, string.Empty); }
            set { SetField(C_RADIUSUNIT, value, LocationTable.RadiusUnitCol.MaximumLength); }
        }        

        /// <summary>
        /// OrgTraxID is a plain int column with the Int32.MinValue marker; this class does not
        /// resolve it to any other row.
        /// </summary>
        public int OrgTraxID
        {
            get { return GetField<int>(C_ORGTRAXID, Int32.MinValue); }
            set { SetField<int>(C_ORGTRAXID, value, Int32.MinValue); }
        }        

        /// <summary>
        /// Bool columns use the two-argument SetField with no marker. The getter's second argument,
        /// false, matches what the constructor writes into null flags.
        /// </summary>
        public bool IsExternal
        {
            get { return GetField<bool>(C_ISEXTERNAL, false); }
            set { SetField<bool>(C_ISEXTERNAL, value); }
        }        

        public bool IsObsolete
        {
            get { return GetField<bool>(C_ISOBSOLETE, false); }
            set { SetField<bool>(C_ISOBSOLETE, value); }
        }        

        #region Inherited

        /// <summary>
        /// Overrides of the row metadata declared on Row. RowID, like the bools, is set through the
        /// two-argument SetField, while RowCreated and RowVersion pass DateTime.MinValue and
        /// RowStatus takes its limit from LocationTable.RowStatusCol.
        /// </summary>
        public override Guid RowID
        {
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
            set { SetField<Guid>(C_ROWID, value); }
        }        

        public override DateTime RowCreated
        {
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
            set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); }
        }        

        public override DateTime RowVersion
        {
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
            set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
        }        

        public override string RowStatus
        {
            get { return GetField<string>(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, LocationTable.RowStatusCol.MaximumLength); }
        }        

        #endregion
        #endregion
        
        #region Extension methods

        /// <summary>
        /// Builds one diagnostic line by reading each property through its getter in declaration
        /// order, for example "Location Row | LocationID=12 | TypeCode=... | RowStatus=...". Adding
        /// a column means adding a pair of Append calls here too.
        /// </summary>
        public override string ToString()
		{
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("Location Row");
            stringBuilder.Append(" | " + Location.C_LOCATIONID + "=");
            stringBuilder.Append(this.LocationID);
            stringBuilder.Append(" | " + Location.C_TYPECODE + "=");
            stringBuilder.Append(this.TypeCode);
            stringBuilder.Append(" | " + Location.C_NAME + "=");
            stringBuilder.Append(this.Name);
            stringBuilder.Append(" | " + Location.C_ADDRESSLINE1 + "=");
            stringBuilder.Append(this.AddressLine1);
            stringBuilder.Append(" | " + Location.C_ADDRESSLINE2 + "=");
            stringBuilder.Append(this.AddressLine2);
            stringBuilder.Append(" | " + Location.C_CITY + "=");
            stringBuilder.Append(this.City);
            stringBuilder.Append(" | " + Location.C_STATETERRITORYCODE + "=");
            stringBuilder.Append(this.StateTerritoryCode);
            stringBuilder.Append(" | " + Location.C_POSTALCODE + "=");
            stringBuilder.Append(this.PostalCode);
            stringBuilder.Append(" | " + Location.C_LATITUDEDEGREES + "=");
            stringBuilder.Append(this.LatitudeDegrees);
            stringBuilder.Append(" | " + Location.C_LATITUDEDIRECTION + "=");
            stringBuilder.Append(this.LatitudeDirection);
            stringBuilder.Append(" | " + Location.C_LATITUDEMINUTES + "=");
            stringBuilder.Append(this.LatitudeMinutes);
            stringBuilder.Append(" | " + Location.C_LATITUDESECONDS + "=");
            stringBuilder.Append(this.LatitudeSeconds);
            stringBuilder.Append(" | " + Location.C_LATITUDESECONDFRACTIONS + "=");
            stringBuilder.Append(this.LatitudeSecondFractions);
            stringBuilder.Append(" | " + Location.C_LONGITUDEDEGREES + "=");
            stringBuilder.Append(this.LongitudeDegrees);
            stringBuilder.Append(" | " + Location.C_LONGITUDEDIRECTION + "=");
            stringBuilder.Append(this.LongitudeDirection);
            stringBuilder.Append(" | " + Location.C_LONGITUDEMINUTES + "=");
            stringBuilder.Append(this.LongitudeMinutes);
            stringBuilder.Append(" | " + Location.C_LONGITUDESECONDS + "=");
            stringBuilder.Append(this.LongitudeSeconds);
            stringBuilder.Append(" | " + Location.C_LONGITUDESECONDFRACTIONS + "=");
            stringBuilder.Append(this.LongitudeSecondFractions);
            stringBuilder.Append(" | " + Location.C_RADIUS + "=");
            stringBuilder.Append(this.Radius);
            stringBuilder.Append(" | " + Location.C_RADIUSUNIT + "=");
            stringBuilder.Append(this.RadiusUnit);
            stringBuilder.Append(" | " + Location.C_ORGTRAXID + "=");
            stringBuilder.Append(this.OrgTraxID);
            stringBuilder.Append(" | " + Location.C_ISEXTERNAL + "=");
            // StringBuilder.Append(bool) writes True or False with a capital letter.
            stringBuilder.Append(this.IsExternal);
            stringBuilder.Append(" | " + Location.C_ISOBSOLETE + "=");
            stringBuilder.Append(this.IsObsolete);
            stringBuilder.Append(" | " + Location.C_ROWID + "=");
            stringBuilder.Append(this.RowID);
            stringBuilder.Append(" | " + Location.C_ROWCREATED + "=");
            // DateTime values are appended via their default ToString, so the text depends on the
            // current culture.
            stringBuilder.Append(this.RowCreated);
            stringBuilder.Append(" | " + Location.C_ROWVERSION + "=");
            stringBuilder.Append(this.RowVersion);
            stringBuilder.Append(" | " + Location.C_ROWSTATUS + "=");
            stringBuilder.Append(this.RowStatus);

			return stringBuilder.ToString();
		}

        #endregion
    }
}
