/*
 * Wraps one row of an incident user-detail view as typed, read-only properties. Each property
 * reads a named column through GetField with a fixed default: int.MinValue for integer IDs, an
 * empty string for text and false for the Inactive flag. Each column name is held in a public
 * static string constant that both the property getter and ToString use, so the constant must
 * match the column name in the underlying DataTable. A row is built from its owning Table and a
 * DataRow, the same two arguments IncidentPermissionsView passes when it wraps its own rows.
 * ToString flattens every column into one diagnostic line.
 */
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// A <see cref="Row"/> object.
    /// </summary>
    public class IncidentUserDetailViewRow : Row
    {
        #region Constructors ---------------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        public IncidentUserDetailViewRow() : base() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        public IncidentUserDetailViewRow(Table view, DataRow row) : base(view, row) { }

        #endregion




        #region View Columns ---------------------------------------------------

        /// <summary>
        /// Column-name constants are public so callers can name a column without repeating the
        /// literal. The getter and the ToString label below both read the same constant, so
        /// changing its value changes the column looked up and the label printed together.
        /// </summary>
        public static readonly string C_UserID = "UserID";

        /// <summary>
        /// Like every property in this class, UserID has only a getter, so values are read through
        /// this class and never written back.
        /// </summary>
        public int UserID
        {
            // The default is int.MinValue rather than 0, so an ID of 0 read from the view is not
            // confused with the default. A caller detecting a missing ID has to compare against
            // int.MinValue, not 0.
            get { return GetField<int>(C_UserID, int.MinValue); }
        }

        public static readonly string C_FullName = "FullName";

        public string FullName
        {
            // FullName is read as its own column. The class never assembles it from FirstName,
            // MiddleName, LastName and NameSuffix, so whatever the view supplies for each is
            // returned independently.
            get { return GetField<string>(C_FullName, string.Empty); }
        }

        public static readonly string C_Inactive = "Inactive";

        public bool Inactive
        {
            // A missing Inactive value reads as false, so such a user appears active to any caller
            // testing this flag.
            get { return GetField<bool>(C_Inactive, false); }
        }

        /// <summary>
        /// Three separate time-zone columns follow: Timezone, UserTimeZone and IntegrationTimezone.
        /// Each getter reads only its own column, with no fallback from one to another when a value
        /// is empty.
        /// </summary>
        public static readonly string C_Timezone = "Timezone";

        public string Timezone
        {
            get { return GetField<string>(C_Timezone, string.Empty); }
        }

        public static readonly string C_UserTimeZone = "UserTimeZone";

        public string UserTimeZone
        {
            get { return GetField<string>(C_UserTimeZone, string.Empty); }
        }

        public static readonly string C_IntegrationTimezone = "IntegrationTimezone";

        public string IntegrationTimezone
        {
            get { return GetField<string>(C_IntegrationTimezone, string.Empty); }
        }

        public static readonly string C_Username = "Username";

        /// <summary>
        /// Text columns default to an empty string, so through this property an absent Username and
        /// one stored as an empty string look the same.
        /// </summary>
        public string Username
        {
            get { return GetField<string>(C_Username, string.Empty); }
        }

        public static readonly string C_ResponderTraxID = "ResponderTraxID";

        /// <summary>
        /// ResponderTraxID follows the integer rule and yields int.MinValue when no value is read.
        /// </summary>
        public int ResponderTraxID
        {
            get { return GetField<int>(C_ResponderTraxID, int.MinValue); }
        }

        public static readonly string C_IdentityCode = "IdentityCode";

        public string IdentityCode
        {
            get { return GetField<string>(C_IdentityCode, string.Empty); }
        }

        public static readonly string C_FirstName = "FirstName";

        public string FirstName
        {
            get { return GetField<string>(C_FirstName, string.Empty); }
        }

        public static readonly string C_LastName = "LastName";

        public string LastName
        {
            get { return GetField<string>(C_LastName, string.Empty); }
        }

        public static readonly string C_MiddleName = "MiddleName";

        public string MiddleName
        {
            get { return GetField<string>(C_MiddleName, string.Empty); }
        }

        public static readonly string C_NameSuffix = "NameSuffix";

        public string NameSuffix
        {
            get { return GetField<string>(C_NameSuffix, string.Empty); }
        }

        /// <summary>
        /// The PrimaryOrg group has the same shape as the ResponderOrg and AccountOrg groups below:
        /// an integer TraxID plus text name, state, type code and identity code, and a linked
        /// incident org. Only this group also carries a country, an integration org and a Piv org.
        /// </summary>
        public static readonly string C_PrimaryOrgTraxID = "PrimaryOrgTraxID";

        public int PrimaryOrgTraxID
        {
            get { return GetField<int>(C_PrimaryOrgTraxID, int.MinValue); }
        }

        public static readonly string C_PrimaryOrgName = "PrimaryOrgName";

        public string PrimaryOrgName
        {
            get { return GetField<string>(C_PrimaryOrgName, string.Empty); }
        }

        public static readonly string C_PrimaryOrgState = "PrimaryOrgState";

        public string PrimaryOrgState
        {
            get { return GetField<string>(C_PrimaryOrgState, string.Empty); }
        }

        public static readonly string C_PrimaryOrgCountry = "PrimaryOrgCountry";

        public string PrimaryOrgCountry
        {
            get { return GetField<string>(C_PrimaryOrgCountry, string.Empty); }
        }

        public static readonly string C_PrimaryOrgTypeCode = "PrimaryOrgTypeCode";

        /// <summary>
        /// Org type codes here are strings, whereas IncidentPermissionsView compares an int
        /// TypeCode. Passing one of these to its filter methods therefore needs a conversion first.
        /// </summary>
        public string PrimaryOrgTypeCode
        {
            get { return GetField<string>(C_PrimaryOrgTypeCode, string.Empty); }
        }

        public static readonly string C_PrimaryOrgIdentityCode = "PrimaryOrgIdentityCode";

        public string PrimaryOrgIdentityCode
        {
            get { return GetField<string>(C_PrimaryOrgIdentityCode, string.Empty); }
        }

        public static readonly string C_PrimaryOrgIncidentTraxID = "PrimaryOrgIncidentTraxID";

        /// <summary>
        /// The incident org ID and its name are separate columns, and the name is not looked up
        /// from the ID. One can be filled while the other holds its default.
        /// </summary>
        public int PrimaryOrgIncidentTraxID
        {
            get { return GetField<int>(C_PrimaryOrgIncidentTraxID, int.MinValue); }
        }

        public static readonly string C_PrimaryOrgIncidentName = "PrimaryOrgIncidentName";

        public string PrimaryOrgIncidentName
        {
            get { return GetField<string>(C_PrimaryOrgIncidentName, string.Empty); }
        }

        public static readonly string C_PrimaryOrgIntegrationTraxID = "PrimaryOrgIntegrationTraxID";

        public int PrimaryOrgIntegrationTraxID
        {
            get { return GetField<int>(C_PrimaryOrgIntegrationTraxID, int.MinValue); }
        }

        public static readonly string C_PrimaryOrgIntegrationName = "PrimaryOrgIntegrationName";

        public string PrimaryOrgIntegrationName
        {
            get { return GetField<string>(C_PrimaryOrgIntegrationName, string.Empty); }
        }

        public static readonly string C_PrimaryOrgPivTraxID = "PrimaryOrgPivTraxID";

        public int PrimaryOrgPivTraxID
        {
            get { return GetField<int>(C_PrimaryOrgPivTraxID, int.MinValue); }
        }

        public static readonly string C_PrimaryOrgPivName = "PrimaryOrgPivName";

        public string PrimaryOrgPivName
        {
            get { return GetField<string>(C_PrimaryOrgPivName, string.Empty); }
        }

        public static readonly string C_ResponderOrgTraxID = "ResponderOrgTraxID";

        public int ResponderOrgTraxID
        {
            get { return GetField<int>(C_ResponderOrgTraxID, int.MinValue); }
        }

        public static readonly string C_ResponderOrgName = "ResponderOrgName";

        public string ResponderOrgName
        {
            get { return GetField<string>(C_ResponderOrgName, string.Empty); }
        }

        public static readonly string C_ResponderOrgState = "ResponderOrgState";

        public string ResponderOrgState
        {
            get { return GetField<string>(C_ResponderOrgState, string.Empty); }
        }

        public static readonly string C_ResponderOrgTypeCode = "ResponderOrgTypeCode";

        public string ResponderOrgTypeCode
        {
            get { return GetField<string>(C_ResponderOrgTypeCode, string.Empty); }
        }

        public static readonly string C_ResponderOrgIdentityCode = "ResponderOrgIdentityCode";

        public string ResponderOrgIdentityCode
        {
            get { return GetField<string>(C_ResponderOrgIdentityCode, string.Empty); }
        }

        public static readonly string C_ResponderOrgIncidentTraxID = "ResponderOrgIncidentTraxID";

        public int ResponderOrgIncidentTraxID
        {
            get { return GetField<int>(C_ResponderOrgIncidentTraxID, int.MinValue); }
        }

        public static readonly string C_ResponderOrgIncidentName = "ResponderOrgIncidentName";

        public string ResponderOrgIncidentName
        {
            get { return GetField<string>(C_ResponderOrgIncidentName, string.Empty); }
        }

        /// <summary>
        /// The Account group names the account itself with AccountID and AccountName before listing
        /// the columns of the account's org.
        /// </summary>
        public static readonly string C_AccountID = "AccountID";

        public int AccountID
        {
            get { return GetField<int>(C_AccountID, int.MinValue); }
        }

        public static readonly string C_AccountName = "AccountName";

        public string AccountName
        {
            get { return GetField<string>(C_AccountName, string.Empty); }
        }

        public static readonly string C_AccountOrgTraxID = "AccountOrgTraxID";

        public int AccountOrgTraxID
        {
            get { return GetField<int>(C_AccountOrgTraxID, int.MinValue); }
        }

        public static readonly string C_AccountOrgName = "AccountOrgName";

        public string AccountOrgName
        {
            get { return GetField<string>(C_AccountOrgName, string.Empty); }
        }

        public static readonly string C_AccountOrgState = "AccountOrgState";

        public string AccountOrgState
        {
            get { return GetField<string>(C_AccountOrgState, string.Empty); }
        }

        public static readonly string C_AccountOrgTypeCode = "AccountOrgTypeCode";

        public string AccountOrgTypeCode
        {
            get { return GetField<string>(C_AccountOrgTypeCode, string.Empty); }
        }

        public static readonly string C_AccountOrgIdentityCode = "AccountOrgIdentityCode";

        public string AccountOrgIdentityCode
        {
            get { return GetField<string>(C_AccountOrgIdentityCode, string.Empty); }
        }

        public static readonly string C_AccountOrgITraxID = "AccountOrgITraxID";

        /// <summary>
        /// AccountOrgITraxID and AccountOrgIName pair an integer ID with a text name, in the same
        /// way as the incident pairs of the other groups.
        /// </summary>
        public int AccountOrgITraxID
        {
            get { return GetField<int>(C_AccountOrgITraxID, int.MinValue); }
        }

        public static readonly string C_AccountOrgIName = "AccountOrgIName";

        public string AccountOrgIName
        {
            get { return GetField<string>(C_AccountOrgIName, string.Empty); }
        }

        /// <summary>
        /// AccessToken and ClientToken return the raw column text. Only ToString masks them; any
        /// other caller reading these properties sees the full value.
        /// </summary>
        public static readonly string C_ACCESSTOKEN = "AccessToken";

        public string AccessToken
        {
            get { return GetField<string>(C_ACCESSTOKEN, string.Empty); }
        }

        public static readonly string C_CLIENTTOKEN = "ClientToken";

        public string ClientToken
        {
            get { return GetField<string>(C_CLIENTTOKEN, string.Empty); }
        }

        #endregion

        /// <summary>
        /// This builds one pipe-separated line listing every column in declaration order, each as
        /// name=value, with token values masked. Defaults appear as they are read, so a missing ID prints as -2147483648.
        /// </summary>
        public override string ToString()
        {
            // Columns are appended in the same order they are declared. A column added to the
            // class appears in this line only if a matching Append is added here too.
            StringBuilder sb = new StringBuilder();

            // The fixed prefix leads, and every later segment starts with " | ", so there is no
            // separator at either end. For UserID 42, an empty FullName and Inactive false, the
            // line begins "IncidentUserDetailViewRow Row | UserID=42 | FullName= |
            // Inactive=False".
            sb.Append("IncidentUserDetailViewRow Row");
            sb.Append(" | " + C_UserID + "="); sb.Append(UserID);
            sb.Append(" | " + C_FullName + "="); sb.Append(FullName);
            // Appending a bool writes its ToString form, so this segment reads Inactive=True or
            // Inactive=False.
            sb.Append(" | " + C_Inactive + "="); sb.Append(Inactive);
            // A text column holding its empty-string default leaves nothing after the equals sign,
            // for example "Timezone=".
            sb.Append(" | " + C_Timezone + "="); sb.Append(Timezone);
            sb.Append(" | " + C_UserTimeZone + "="); sb.Append(UserTimeZone);
            sb.Append(" | " + C_IntegrationTimezone + "="); sb.Append(IntegrationTimezone);
            sb.Append(" | " + C_Username + "="); sb.Append(Username);
            sb.Append(" | " + C_ResponderTraxID + "="); sb.Append(ResponderTraxID);
            sb.Append(" | " + C_IdentityCode + "="); sb.Append(IdentityCode);
            sb.Append(" | " + C_FirstName + "="); sb.Append(FirstName);
            sb.Append(" | " + C_LastName + "="); sb.Append(LastName);
            sb.Append(" | " + C_MiddleName + "="); sb.Append(MiddleName);
            sb.Append(" | " + C_NameSuffix + "="); sb.Append(NameSuffix);
            sb.Append(" | " + C_PrimaryOrgTraxID + "="); sb.Append(PrimaryOrgTraxID);
            sb.Append(" | " + C_PrimaryOrgName + "="); sb.Append(PrimaryOrgName);
            sb.Append(" | " + C_PrimaryOrgState + "="); sb.Append(PrimaryOrgState);
            sb.Append(" | " + C_PrimaryOrgCountry + "="); sb.Append(PrimaryOrgCountry);
            sb.Append(" | " + C_PrimaryOrgTypeCode + "="); sb.Append(PrimaryOrgTypeCode);
            sb.Append(" | " + C_PrimaryOrgIdentityCode + "="); sb.Append(PrimaryOrgIdentityCode);
            sb.Append(" | " + C_PrimaryOrgIncidentTraxID + "="); sb.Append(PrimaryOrgIncidentTraxID);
            sb.Append(" | " + C_PrimaryOrgIncidentName + "="); sb.Append(PrimaryOrgIncidentName);
            sb.Append(" | " + C_PrimaryOrgIntegrationTraxID + "="); sb.Append(PrimaryOrgIntegrationTraxID);
            sb.Append(" | " + C_PrimaryOrgIntegrationName + "="); sb.Append(PrimaryOrgIntegrationName);
            sb.Append(" | " + C_PrimaryOrgPivTraxID + "="); sb.Append(PrimaryOrgPivTraxID);
            sb.Append(" | " + C_PrimaryOrgPivName + "="); sb.Append(PrimaryOrgPivName);
            sb.Append(" | " + C_ResponderOrgTraxID + "="); sb.Append(ResponderOrgTraxID);
            sb.Append(" | " + C_ResponderOrgName + "="); sb.Append(ResponderOrgName);
            sb.Append(" | " + C_ResponderOrgState + "="); sb.Append(ResponderOrgState);
            sb.Append(" | " + C_ResponderOrgTypeCode + "="); sb.Append(ResponderOrgTypeCode);
            sb.Append(" | " + C_ResponderOrgIdentityCode + "="); sb.Append(ResponderOrgIdentityCode);
            sb.Append(" | " + C_ResponderOrgIncidentTraxID + "="); sb.Append(ResponderOrgIncidentTraxID);
            sb.Append(" | " + C_ResponderOrgIncidentName + "="); sb.Append(ResponderOrgIncidentName);
            sb.Append(" | " + C_AccountID + "="); sb.Append(AccountID);
            sb.Append(" | " + C_AccountName + "="); sb.Append(AccountName);
            sb.Append(" | " + C_AccountOrgTraxID + "="); sb.Append(AccountOrgTraxID);
            sb.Append(" | " + C_AccountOrgName + "="); sb.Append(AccountOrgName);
            sb.Append(" | " + C_AccountOrgState + "="); sb.Append(AccountOrgState);
            sb.Append(" | " + C_AccountOrgTypeCode + "="); sb.Append(AccountOrgTypeCode);
            sb.Append(" | " + C_AccountOrgIdentityCode + "="); sb.Append(AccountOrgIdentityCode);
            sb.Append(" | " + C_AccountOrgITraxID + "="); sb.Append(AccountOrgITraxID);
            // Every column before the tokens is appended unmasked, including the identity codes
            // and names.
            sb.Append(" | " + C_AccountOrgIName + "="); sb.Append(AccountOrgIName);
            // The token values are masked; only whether each one is set is shown.
            sb.Append(" | " + C_ACCESSTOKEN + "="); sb.Append(string.IsNullOrEmpty(AccessToken) ? string.Empty : "***");
            sb.Append(" | " + C_CLIENTTOKEN + "="); sb.Append(string.IsNullOrEmpty(ClientToken) ? string.Empty : "***");

            // The finished line is returned with no trailing separator or newline.
            return sb.ToString();
        }

    }
}
