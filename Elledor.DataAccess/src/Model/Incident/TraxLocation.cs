/*
 * Gives typed access to one DataRow holding a position, two ints, a flag, an address and two
 * contacts, plus the shared RowID, RowCreated, RowVersion and RowStatus columns. The constructor
 * lets Row take the table and row, then writes false into a DBNull Deployable. Every property maps
 * to one column through GetField<T> and SetField, keyed by its C_ constant. Int and decimal
 * properties pass their type's MinValue to both accessors. Each string setter passes the
 * MaximumLength of the matching TraxLocationTable column. ToString prints the twenty-two values in
 * declaration order.
 */
using System.Data;
using System.Data.Common;

using Elledor.DataAccess.Common;


namespace Elledor.DataAccess.Model.Incident
{
    public class TraxLocation : Row
    {
        public TraxLocation(Table table, DataRow row) : base(table, row)
        {
            // This runs after base(table, row), so Row sees the column as loaded. Setting the
            // value on an Unchanged DataRow makes ADO.NET report it as Modified. The literal must
            // match C_DEPLOYABLE, or the indexer will not find the column.
            if (System.Convert.IsDBNull(row["Deployable"])) row["Deployable"] = false;
        }
        
        /// <summary>
        /// These names key every GetField and SetField call and label ToString output, so each must
        /// equal the table's real column name.
        /// </summary>
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_NIMSTYPE = "NIMSType";
        public static readonly string C_LATITUDE = "Latitude";
        public static readonly string C_LONGITUDE = "Longitude";
        public static readonly string C_STATUSCODE = "StatusCode";
        public static readonly string C_DEPLOYABLE = "Deployable";
        public static readonly string C_ADDRESS1 = "Address1";
        public static readonly string C_ADDRESS2 = "Address2";
        public static readonly string C_CITY = "City";
        public static readonly string C_STATECODE = "StateCode";
        public static readonly string C_COUNTRYCODE = "CountryCode";
        public static readonly string C_POSTALCODE = "PostalCode";
        public static readonly string C_CONTACT1NAMEFIRST = "Contact1NameFirst";
        public static readonly string C_CONTACT1NAMELAST = "Contact1NameLast";
        public static readonly string C_CONTACT1PHONE = "Contact1Phone";
        public static readonly string C_CONTACT2NAMEFIRST = "Contact2NameFirst";
        public static readonly string C_CONTACT2NAMELAST = "Contact2NameLast";
        public static readonly string C_CONTACT2PHONE = "Contact2Phone";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        
        public int TraxID
        {
            // TraxLocation has no column of its own named after itself, so TraxID is the only
            // id-named column in this row.
            get { return GetField<int>(C_TRAXID, int.MinValue); }
            set { SetField(C_TRAXID, value, int.MinValue); }
        }
        
        public int NIMSType
        {
            // Like StatusCode below, this is a plain int that passes int.MinValue to both the
            // getter and the setter.
            get { return GetField<int>(C_NIMSTYPE, int.MinValue); }
            set { SetField(C_NIMSTYPE, value, int.MinValue); }
        }
        
        public decimal Latitude
        {
            // Latitude and Longitude are decimal, so they keep exact decimal digits rather than
            // binary floating values. decimal.MinValue, which is -79228162514264337593543950335,
            // is passed to both accessors, just as int.MinValue is for the int columns.
            get { return GetField<decimal>(C_LATITUDE, decimal.MinValue); }
            set { SetField(C_LATITUDE, value, decimal.MinValue); }
        }
        
        public decimal Longitude
        {
            get { return GetField<decimal>(C_LONGITUDE, decimal.MinValue); }
            set { SetField(C_LONGITUDE, value, decimal.MinValue); }
        }
        
        public int StatusCode
        {
            get { return GetField<int>(C_STATUSCODE, int.MinValue); }
            set { SetField(C_STATUSCODE, value, int.MinValue); }
        }
        
        public bool Deployable
        {
            get { return GetField<bool>(C_DEPLOYABLE, false); }
            // The constructor has already turned a DBNull into false. The getter's false fallback
            // and the bare two-argument SetField match how bools are handled in the sibling row
            // classes.
            set { SetField(C_DEPLOYABLE, value); }
        }
        
        public string Address1
        {
            get { return GetField<string>(C_ADDRESS1, string.Empty); }
            // Each address and contact string takes its limit from its own TraxLocationTable
            // column, so the two address lines can have different sizes.
            set { SetField(C_ADDRESS1, value, TraxLocationTable.Address1Col.MaximumLength); }
        }
        
        public string Address2
        {
            get { return GetField<string>(C_ADDRESS2, string.Empty); }
            set { SetField(C_ADDRESS2, value, TraxLocationTable.Address2Col.MaximumLength); }
        }
        
        public string City
        {
            get { return GetField<string>(C_CITY, string.Empty); }
            set { SetField(C_CITY, value, TraxLocationTable.CityCol.MaximumLength); }
        }
        
        public string StateCode
        {
            get { return GetField<string>(C_STATECODE, string.Empty); }
            // StateCode, CountryCode and PostalCode are plain strings, so any formatting or
            // padding in them is stored exactly as set.
            set { SetField(C_STATECODE, value, TraxLocationTable.StateCodeCol.MaximumLength); }
        }
        
        public string CountryCode
        {
            get { return GetField<string>(C_COUNTRYCODE, string.Empty); }
            set { SetField(C_COUNTRYCODE, value, TraxLocationTable.CountryCodeCol.MaximumLength); }
        }
        
        public string PostalCode
        {
            get { return GetField<string>(C_POSTALCODE, string.Empty); }
            set { SetField(C_POSTALCODE, value, TraxLocationTable.PostalCodeCol.MaximumLength); }
        }
        
        public string Contact1NameFirst
        {
            get { return GetField<string>(C_CONTACT1NAMEFIRST, string.Empty); }
            // Contact 1 and contact 2 each have three columns: first name, last name and phone.
            // Phone is a string, so leading zeros, spaces and punctuation are kept as entered.
            set { SetField(C_CONTACT1NAMEFIRST, value, TraxLocationTable.Contact1NameFirstCol.MaximumLength); }
        }
        
        public string Contact1NameLast
        {
            get { return GetField<string>(C_CONTACT1NAMELAST, string.Empty); }
            set { SetField(C_CONTACT1NAMELAST, value, TraxLocationTable.Contact1NameLastCol.MaximumLength); }
        }
        
        public string Contact1Phone
        {
            get { return GetField<string>(C_CONTACT1PHONE, string.Empty); }
            set { SetField(C_CONTACT1PHONE, value, TraxLocationTable.Contact1PhoneCol.MaximumLength); }
        }
        
        public string Contact2NameFirst
        {
            get { return GetField<string>(C_CONTACT2NAMEFIRST, string.Empty); }
            // Contact 2 mirrors contact 1 column for column, each with its own TraxLocationTable
            // length limit.
            set { SetField(C_CONTACT2NAMEFIRST, value, TraxLocationTable.Contact2NameFirstCol.MaximumLength); }
        }
        
        public string Contact2NameLast
        {
            get { return GetField<string>(C_CONTACT2NAMELAST, string.Empty); }
            set { SetField(C_CONTACT2NAMELAST, value, TraxLocationTable.Contact2NameLastCol.MaximumLength); }
        }
        
        public string Contact2Phone
        {
            get { return GetField<string>(C_CONTACT2PHONE, string.Empty); }
            set { SetField(C_CONTACT2PHONE, value, TraxLocationTable.Contact2PhoneCol.MaximumLength); }
        }
        
        public override System.Guid RowID
        {
            get { return GetField<System.Guid>(C_ROWID, System.Guid.Empty); }
            // Unlike the DateTime row columns below, RowID passes no third argument to SetField.
            // Its getter falls back to Guid.Empty.
            set { SetField(C_ROWID, value); }
        }
        
        public override System.DateTime RowCreated
        {
            get { return GetField<System.DateTime>(C_ROWCREATED, System.DateTime.MinValue); }
            // RowCreated and RowVersion both pass DateTime.MinValue to both the getter and the
            // setter.
            set { SetField(C_ROWCREATED, value, System.DateTime.MinValue); }
        }
        
        public override System.DateTime RowVersion
        {
            get { return GetField<System.DateTime>(C_ROWVERSION, System.DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, System.DateTime.MinValue); }
        }
        
        public override string RowStatus
        {
            get { return GetField<string>(C_ROWSTATUS, string.Empty); }
            // RowStatus is bounded by TraxLocationTable.RowStatusCol, the same way the other
            // string columns are bounded here.
            set { SetField(C_ROWSTATUS, value, TraxLocationTable.RowStatusCol.MaximumLength); }
        }
        
        /// <summary>
        /// With TraxID 5 and Latitude 38.5, the output starts "TraxLocation Row | TraxID=5 |
        /// NIMSType=... | Latitude=38.5 | ...". Append formats decimals and DateTimes with the
        /// current culture, so in some cultures it prints 38,5 instead. Bools print as True or
        /// False.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("TraxLocation Row");
            sb.Append(" | " + C_TRAXID + "=");
            sb.Append(this.TraxID);
            sb.Append(" | " + C_NIMSTYPE + "=");
            sb.Append(this.NIMSType);
            sb.Append(" | " + C_LATITUDE + "=");
            sb.Append(this.Latitude);
            sb.Append(" | " + C_LONGITUDE + "=");
            sb.Append(this.Longitude);
            sb.Append(" | " + C_STATUSCODE + "=");
            sb.Append(this.StatusCode);
            sb.Append(" | " + C_DEPLOYABLE + "=");
            sb.Append(this.Deployable);
            sb.Append(" | " + C_ADDRESS1 + "=");
            sb.Append(this.Address1);
            sb.Append(" | " + C_ADDRESS2 + "=");
            sb.Append(this.Address2);
            sb.Append(" | " + C_CITY + "=");
            sb.Append(this.City);
            sb.Append(" | " + C_STATECODE + "=");
            sb.Append(this.StateCode);
            sb.Append(" | " + C_COUNTRYCODE + "=");
            sb.Append(this.CountryCode);
            sb.Append(" | " + C_POSTALCODE + "=");
            sb.Append(this.PostalCode);
            sb.Append(" | " + C_CONTACT1NAMEFIRST + "=");
            sb.Append(this.Contact1NameFirst);
            sb.Append(" | " + C_CONTACT1NAMELAST + "=");
            sb.Append(this.Contact1NameLast);
            sb.Append(" | " + C_CONTACT1PHONE + "=");
            sb.Append(this.Contact1Phone);
            sb.Append(" | " + C_CONTACT2NAMEFIRST + "=");
            sb.Append(this.Contact2NameFirst);
            sb.Append(" | " + C_CONTACT2NAMELAST + "=");
            sb.Append(this.Contact2NameLast);
            sb.Append(" | " + C_CONTACT2PHONE + "=");
            sb.Append(this.Contact2Phone);
            sb.Append(" | " + C_ROWID + "=");
            sb.Append(this.RowID);
            sb.Append(" | " + C_ROWCREATED + "=");
            sb.Append(this.RowCreated);
            sb.Append(" | " + C_ROWVERSION + "=");
            sb.Append(this.RowVersion);
            sb.Append(" | " + C_ROWSTATUS + "=");
            sb.Append(this.RowStatus);
            
            // The result is one line with no trailing separator. It holds every property exactly
            // as its getter returns it, including empty strings for string columns the getter
            // reports as missing.
            return sb.ToString();
        }
    }
}
