/*
 * Exposes one row of the incident OAuth client token view as typed, read-only properties over a
 * DataRow held by the Row base class. Every property reads its value through the inherited
 * GetField, passing a column name and a fallback; nothing here caches or converts data. Column
 * names are static readonly strings, mostly borrowed from the Model.Incident OAuthClientToken,
 * OAuthClientType, Issuer and User classes, which keeps this row in step with those definitions.
 * Three names are built by prefixing a shared OAuthClientType name. ToString joins name=value
 * pairs for debugging and hides the two credential columns.
 */
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// Class to hold a row of data accessed from the view incident.OAuthClientTokenView.
    /// </summary>
    public class OAuthClientTokenViewRow : Row
    {

        /// <summary>
        /// Initializes a new instance of the OAuthClientTokenViewRow class.
        /// </summary>
        /// <param name="view">OAuthClientTokenView table this row came from.</param>
        /// <param name="row">DataRow that contains the data for this row.</param>

        public OAuthClientTokenViewRow(Table view, DataRow row)
            : base(view, row)
        {
        }

        #region Named Columns

        #region OAuthClientTokenID

        /// <summary>
        /// The fallback given to GetField for every integer column in this class is int.MinValue,
        /// not 0, so code testing for that fallback must compare against int.MinValue.
        /// </summary>
        public int OAuthClientTokenID
        {
            get
            {
                return GetField<int>(C_OAUTHCLIENTTOKENID, int.MinValue);
            }
        }
        /// <summary>
        /// The column name is taken from the model class for the underlying table rather than
        /// written out, so a rename there carries through to this row's lookup and to ToString.
        /// </summary>
        public static readonly string C_OAUTHCLIENTTOKENID = Model.Incident.OAuthClientToken.C_OAUTHCLIENTTOKENID;

        #endregion

        #region OAuthClientTypeID

        public int OAuthClientTypeID
        {
            get
            {
                return GetField<int>(C_OAUTHCLIENTTYPEID, int.MinValue);
            }
        }
        public static readonly string C_OAUTHCLIENTTYPEID = Model.Incident.OAuthClientToken.C_OAUTHCLIENTTYPEID;

        #endregion

        #region ClientType

        /// <summary>
        /// String columns pass string.Empty as their GetField fallback, not null.
        /// </summary>
        public string ClientType
        {
            get
            {
                return GetField<string>(C_CLIENTTYPE, string.Empty);
            }
        }
        /// <summary>
        /// ClientType and the lifetime and usage settings below take their names from the
        /// OAuthClientType model, not OAuthClientToken, so one view row carries columns from both.
        /// </summary>
        public static readonly string C_CLIENTTYPE = Model.Incident.OAuthClientType.C_CLIENTTYPE;

        #endregion

        #region RefreshTokenExpiresSeconds

        /// <summary>
        /// The property names speak of seconds and use counts, but the class applies no unit
        /// conversion and returns exactly what GetField yields.
        /// </summary>
        public int RefreshTokenExpiresSeconds
        {
            get
            {
                return GetField<int>(C_REFRESHTOKENEXPIRESSECONDS, int.MinValue);
            }
        }
        public static readonly string C_REFRESHTOKENEXPIRESSECONDS = Model.Incident.OAuthClientType.C_REFRESHTOKENEXPIRESSECONDS;

        #endregion

        #region RefreshTokenMaxUse

        public int RefreshTokenMaxUse
        {
            get
            {
                return GetField<int>(C_REFRESHTOKENMAXUSE, int.MinValue);
            }
        }
        public static readonly string C_REFRESHTOKENMAXUSE = Model.Incident.OAuthClientType.C_REFRESHTOKENMAXUSE;

        #endregion

        #region AccessTokenExpiresSeconds

        public int AccessTokenExpiresSeconds
        {
            get
            {
                return GetField<int>(C_ACCESSTOKENEXPIRESSECONDS, int.MinValue);
            }
        }
        public static readonly string C_ACCESSTOKENEXPIRESSECONDS = Model.Incident.OAuthClientType.C_ACCESSTOKENEXPIRESSECONDS;

        #endregion

        #region AccessTokenMaxUse

        public int AccessTokenMaxUse
        {
            get
            {
                return GetField<int>(C_ACCESSTOKENMAXUSE, int.MinValue);
            }
        }
        public static readonly string C_ACCESSTOKENMAXUSE = Model.Incident.OAuthClientType.C_ACCESSTOKENMAXUSE;

        #endregion

        #region AccessKeepAliveSeconds

        public int AccessKeepAliveSeconds
        {
            get
            {
                return GetField<int>(C_ACCESSKEEPALIVESECONDS, int.MinValue);
            }
        }
        public static readonly string C_ACCESSKEEPALIVESECONDS = Model.Incident.OAuthClientType.C_ACCESSKEEPALIVESECONDS;

        #endregion

        #region ClientToken

        public string ClientToken
        {
            get
            {
                return GetField<string>(C_CLIENTTOKEN, string.Empty);
            }
        }
        public static readonly string C_CLIENTTOKEN = Model.Incident.OAuthClientToken.C_CLIENTTOKEN;

        #endregion

        #region ClientSecretToken

        /// <summary>
        /// The full value is readable through this property; only ToString masks it.
        /// </summary>
        public string ClientSecretToken
        {
            get
            {
                return GetField<string>(C_CLIENTSECRETTOKEN, string.Empty);
            }
        }
        public static readonly string C_CLIENTSECRETTOKEN = Model.Incident.OAuthClientToken.C_CLIENTSECRETTOKEN;

        #endregion

        #region IssuerID

        /// <summary>
        /// IssuerID comes from the OAuthClientToken model, while OwningIssuer and Name below come
        /// from the Issuer model.
        /// </summary>
        public int IssuerID
        {
            get
            {
                return GetField<int>(C_ISSUERID, int.MinValue);
            }
        }
        public static readonly string C_ISSUERID = Model.Incident.OAuthClientToken.C_ISSUERID;

        #endregion

        #region OwningIssuer

        /// <summary>
        /// Boolean columns pass false as their GetField fallback.
        /// </summary>
        public bool OwningIssuer
        {
            get
            {
                return GetField<bool>(C_OWNINGISSUER, false);
            }
        }

        public static readonly string C_OWNINGISSUER = Model.Incident.Issuer.C_OWNINGISSUER;

        #endregion

        #region Name

        /// <summary>
        /// Name is the Issuer model's column; the user's name is FullName, taken from the User
        /// model.
        /// </summary>
        public string Name
        {
            get
            {
                return GetField<string>(C_NAME, string.Empty);
            }
        }

        public static readonly string C_NAME = Model.Incident.Issuer.C_NAME;

        #endregion

        #region UserID

        public int UserID
        {
            get
            {
                return GetField<int>(C_USERID, int.MinValue);
            }
        }
        public static readonly string C_USERID = Model.Incident.OAuthClientToken.C_USERID;

        #endregion

        #region PrimaryOrg

        /// <summary>
        /// UserID comes from the OAuthClientToken model, but PrimaryOrg, Username, Password,
        /// Inactive and FullName take their names from the User model.
        /// </summary>
        public int PrimaryOrg
        {
            get
            {
                return GetField<int>(C_PRIMARYORG, int.MinValue);
            }
        }
        public static readonly string C_PRIMARYORG = Model.Incident.User.C_PRIMARYORG;

        #endregion

        #region Username

        public string Username
        {
            get
            {
                return GetField<string>(C_USERNAME, string.Empty);
            }
        }
        public static readonly string C_USERNAME = Model.Incident.User.C_USERNAME;

        #endregion

        #region Password

        public string Password
        {
            get
            {
                return GetField<string>(C_PASSWORD, string.Empty);
            }
        }
        public static readonly string C_PASSWORD = Model.Incident.User.C_PASSWORD;

        #endregion

        #region Inactive

        public bool Inactive
        {
            get
            {
                return GetField<bool>(C_INACTIVE, false);
            }
        }

        public static readonly string C_INACTIVE = Model.Incident.User.C_INACTIVE;

        #endregion

        #region FullName

        public string FullName
        {
            get
            {
                return GetField<string>(C_FULLNAME, string.Empty);
            }
        }

        public static readonly string C_FULLNAME = Model.Incident.User.C_FULLNAME;

        #endregion
        
        #region UserRequiresLogin

        public bool UserRequiresLogin
        {
            get
            {
                return GetField<bool>(C_USERREQUIRESLOGIN, false);
            }
        }

        /// <summary>
        /// Both login flags derive from OAuthClientType's C_REQUIRESLOGIN, and the "User" and
        /// "Issuer" prefixes give them two distinct column names so both fit in one row; if the
        /// base name were X, this field would hold "UserX".
        /// </summary>
        public static readonly string C_USERREQUIRESLOGIN = "User"+Model.Incident.OAuthClientType.C_REQUIRESLOGIN;

        #endregion

        #region IssuerRequiresLogin

        public bool IssuerRequiresLogin
        {
            get
            {
                return GetField<bool>(C_ISSUERREQUIRESLOGIN, false);
            }
        }

        /// <summary>
        /// The prefixed name must equal the view's column name exactly, since GetField looks the
        /// value up by this string.
        /// </summary>
        public static readonly string C_ISSUERREQUIRESLOGIN = "Issuer" + Model.Incident.OAuthClientType.C_REQUIRESLOGIN;

        #endregion
        
        #region IssuerScope

        public string IssuerScope
        {
            get
            {
                return GetField<string>(C_ISSUERSCOPE, string.Empty);
            }
        }

        /// <summary>
        /// IssuerScope follows the same scheme, prefixing "Issuer" to OAuthClientType's C_SCOPE.
        /// </summary>
        public static readonly string C_ISSUERSCOPE = "Issuer" + Model.Incident.OAuthClientType.C_SCOPE;

        #endregion

        #endregion

        #region ToString

        /// <summary>
        /// Method to dump a text description of this row for debugging purpose.
        /// </summary>
        public override string ToString()
        {
            // Builds a single line: the heading, then " | name=value" for each listed column, for
            // example "OAuthClientTokenView Row | <id column>=42 | ...".
            StringBuilder rtn = new StringBuilder();

            rtn.Append("OAuthClientTokenView Row");
            rtn.Append(" | "); rtn.Append(C_OAUTHCLIENTTOKENID);
            // If GetField yields the int.MinValue fallback, it prints as -2147483648.
            rtn.Append("="); rtn.Append(this.OAuthClientTokenID);
            rtn.Append(" | "); rtn.Append(C_OAUTHCLIENTTYPEID);
            rtn.Append("="); rtn.Append(this.OAuthClientTypeID);
            rtn.Append(" | "); rtn.Append(C_CLIENTTYPE);
            rtn.Append("="); rtn.Append(this.ClientType);
            rtn.Append(" | "); rtn.Append(C_REFRESHTOKENEXPIRESSECONDS);
            rtn.Append("="); rtn.Append(this.RefreshTokenExpiresSeconds);
            rtn.Append(" | "); rtn.Append(C_REFRESHTOKENMAXUSE);
            rtn.Append("="); rtn.Append(this.RefreshTokenMaxUse);
            rtn.Append(" | "); rtn.Append(C_ACCESSTOKENEXPIRESSECONDS);
            rtn.Append("="); rtn.Append(this.AccessTokenExpiresSeconds);
            rtn.Append(" | "); rtn.Append(C_ACCESSTOKENMAXUSE);
            rtn.Append("="); rtn.Append(this.AccessTokenMaxUse);
            rtn.Append(" | "); rtn.Append(C_ACCESSKEEPALIVESECONDS);
            rtn.Append("="); rtn.Append(this.AccessKeepAliveSeconds);
            rtn.Append(" | "); rtn.Append(C_CLIENTTOKEN);
            rtn.Append("="); rtn.Append(this.ClientToken);
            rtn.Append(" | "); rtn.Append(C_CLIENTSECRETTOKEN);
            // A fixed mask is appended instead of reading ClientSecretToken, so the secret never
            // reaches debug output through this method, and the mask appears even when the column
            // is empty.
            rtn.Append("="); rtn.Append("****");
            rtn.Append(" | "); rtn.Append(C_ISSUERID);
            rtn.Append("="); rtn.Append(this.IssuerID);
            rtn.Append(" | "); rtn.Append(C_OWNINGISSUER);
            // Booleans are appended as True or False.
            rtn.Append("="); rtn.Append(this.OwningIssuer);
            rtn.Append(" | "); rtn.Append(C_NAME);
            rtn.Append("="); rtn.Append(this.Name);
            rtn.Append(" | "); rtn.Append(C_USERID);
            rtn.Append("="); rtn.Append(this.UserID);
            rtn.Append(" | "); rtn.Append(C_PRIMARYORG);
            rtn.Append("="); rtn.Append(this.PrimaryOrg);
            rtn.Append(" | "); rtn.Append(C_USERNAME);
            rtn.Append("="); rtn.Append(this.Username);
            rtn.Append(" | "); rtn.Append(C_PASSWORD);
            // Password is masked the same way as the client secret.
            rtn.Append("="); rtn.Append("****");
            rtn.Append(" | "); rtn.Append(C_INACTIVE);
            rtn.Append("="); rtn.Append(this.Inactive);
            rtn.Append(" | "); rtn.Append(C_FULLNAME);
            rtn.Append("="); rtn.Append(this.FullName);
            rtn.Append(" | "); rtn.Append(C_ISSUERREQUIRESLOGIN);
            rtn.Append("="); rtn.Append(this.IssuerRequiresLogin);
            rtn.Append(" | "); rtn.Append(C_ISSUERSCOPE);
            rtn.Append("="); rtn.Append(this.IssuerScope);

            // No trailing separator appears, because each pair is prefixed with " | " rather than
            // followed by it.
            return rtn.ToString();
        }

        #endregion
    }
}
