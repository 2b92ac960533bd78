using System;
using System.Data;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	#region OAuthAccessTokenViewRow...

	/// <summary>
	/// Provides access to typed rows of the 
	/// OAuthAccessToken view.
	/// </summary>
	public class OAuthAccessTokenViewRow : Row
	{
		#region Constructors...

		/// <summary>
		/// Constructs a wrapper for a OAuthAccessTokenView.
		/// </summary>
		/// <param name="view">A OAuthAccessTokenView.</param>
		/// <param name="row">A DataRow.</param>
		public OAuthAccessTokenViewRow(Table view, DataRow row)
			: base(view, row)
		{
		}

		#endregion

		#region Column Names...

		/// <summary>
		/// Provides access to the name of the 
		/// OAuthAccessTokenID column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_OAUTHACCESSTOKENID = OAuthAccessToken.C_OAUTHACCESSTOKENID;

		/// <summary>
		/// Provides access to the name of the 
		/// OAuthClientTokenID column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_OAUTHCLIENTTOKENID = OAuthAccessToken.C_OAUTHCLIENTTOKENID;

		/// <summary>
		/// Provides access to the name of the 
		/// Scope column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_SCOPE = OAuthAccessToken.C_SCOPE;

		/// <summary>
		/// Provides access to the name of the 
		/// RefreshToken column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_REFRESHTOKEN = OAuthAccessToken.C_REFRESHTOKEN;

		/// <summary>
		/// Provides access to the name of the 
		/// RefreshExpires column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_REFRESHEXPIRES = OAuthAccessToken.C_REFRESHEXPIRES;

		/// <summary>
		/// Provides access to the name of the 
		/// RefreshUseRemaining column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_REFRESHUSEREMAINING = OAuthAccessToken.C_REFRESHUSEREMAINING;

		/// <summary>
		/// Provides access to the name of the 
		/// RefreshLastUsed column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_REFRESHLASTUSED = OAuthAccessToken.C_REFRESHLASTUSED;

		/// <summary>
		/// Provides access to the name of the 
		/// AccessToken column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_ACCESSTOKEN = OAuthAccessToken.C_ACCESSTOKEN;

		/// <summary>
		/// Provides access to the name of the 
		/// AccessExpires column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_ACCESSEXPIRES = OAuthAccessToken.C_ACCESSEXPIRES;

		/// <summary>
		/// Provides access to the name of the 
		/// AccessUseRemaining column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_ACCESSUSEREMAINING = OAuthAccessToken.C_ACCESSUSEREMAINING;

		/// <summary>
		/// Provides access to the name of the 
		/// AccessKeepAliveSeconds column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_ACCESSKEEPALIVESECONDS = OAuthAccessToken.C_ACCESSKEEPALIVESECONDS;

		/// <summary>
		/// Provides access to the name of the 
		/// AccessLastUsed column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_ACCESSLASTUSED = OAuthAccessToken.C_ACCESSLASTUSED;

		/// <summary>
		/// Provides access to the name of the 
		/// UserID column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_USERID = OAuthAccessToken.C_USERID;

		/// <summary>
		/// Provides access to the name of the 
		/// OAuthClientTypeID column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_OAUTHCLIENTTYPEID = OAuthClientToken.C_OAUTHCLIENTTYPEID;

		/// <summary>
		/// Provides access to the name of the 
		/// ClientToken column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_CLIENTTOKEN = OAuthClientToken.C_CLIENTTOKEN;

		/// <summary>
		/// Provides access to the name of the 
		/// ClientSecretToken column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_CLIENTSECRETTOKEN = OAuthClientToken.C_CLIENTSECRETTOKEN;

		/// <summary>
		/// Provides access to the name of the 
		/// IssuerID column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_ISSUERID = OAuthClientToken.C_ISSUERID;

		/// <summary>
		/// Provides access to the name of the 
		/// ClientType column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_CLIENTTYPE = OAuthClientType.C_CLIENTTYPE;

		/// <summary>
		/// Provides access to the name of the 
		/// OwningIssuer column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_OWNINGISSUER = Issuer.C_OWNINGISSUER;

		/// <summary>
		/// Provides access to the name of the 
		/// Name column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_NAME = Issuer.C_NAME;

		/// <summary>
		/// Provides access to the name of the 
		/// PrimaryOrg column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_PRIMARYORG = User.C_PRIMARYORG;

		/// <summary>
		/// Provides access to the name of the 
		/// Username column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_USERNAME = User.C_USERNAME;

		/// <summary>
		/// Provides access to the name of the 
		/// Password column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_PASSWORD = User.C_PASSWORD;

		/// <summary>
		/// Provides access to the name of the 
		/// Inactive column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_INACTIVE = User.C_INACTIVE;

		/// <summary>
		/// Provides access to the name of the 
		/// Fullname column as it exists 
		/// in the database.
		/// </summary>
		public static readonly string C_FULLNAME = User.C_FULLNAME;

		#endregion

		#region Column Properties...

		/// <summary>
		/// Gets the value of the 
		/// OAuthAccessTokenID column as an int.
		/// </summary>
		public int OAuthAccessTokenID
		{
			get
			{
				// int.MinValue stands for a missing or null column here. A zero ID stays a real
				// value, so callers must test for int.MinValue and not for zero.
				return GetField<int>(C_OAUTHACCESSTOKENID, int.MinValue);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// OAuthClientTokenID column as an int.
		/// </summary>
		public int OAuthClientTokenID
		{
			get
			{
				return GetField<int>(C_OAUTHCLIENTTOKENID, int.MinValue);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// Scope column as a string.
		/// </summary>
		public string Scope
		{
			get
			{
				// A null Scope reads as an empty string. KillByClientUser treats an empty scope as
				// matching every scope, so passing this value back widens the delete.
				return GetField<string>(C_SCOPE, string.Empty);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// RefreshToken column as a string.
		/// </summary>
		public string RefreshToken
		{
			get
			{
				return GetField<string>(C_REFRESHTOKEN, string.Empty);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// RefreshExpires column as a DateTime.
		/// </summary>
		public DateTime RefreshExpires
		{
			get
			{
				// DateTime.MinValue is returned when RefreshExpires is null; compared to the
				// current time that value reads as already expired.
				return GetField<DateTime>(C_REFRESHEXPIRES, DateTime.MinValue);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// RefreshUseRemaining column as an int.
		/// </summary>
		public int RefreshUseRemaining
		{
			get
			{
				// A null use count reads as int.MinValue, which is negative, so any check of the
				// form "remaining greater than zero" treats it as used up.
				return GetField<int>(C_REFRESHUSEREMAINING, int.MinValue);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// RefreshLastUsed column as a DateTime.
		/// </summary>
		public DateTime RefreshLastUsed
		{
			get
			{
				return GetField<DateTime>(C_REFRESHLASTUSED, DateTime.MinValue);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// AccessToken column as a string.
		/// </summary>
		public string AccessToken
		{
			get
			{
				return GetField<string>(C_ACCESSTOKEN, string.Empty);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// AccessExpires column as a DateTime.
		/// </summary>
		public DateTime AccessExpires
		{
			get
			{
				return GetField<DateTime>(C_ACCESSEXPIRES, DateTime.MinValue);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// AccessUseRemaining column as an int.
		/// </summary>
		public int AccessUseRemaining
		{
			get
			{
				// Same rule as RefreshUseRemaining: a null value reads as int.MinValue and not as
				// zero.
				return GetField<int>(C_ACCESSUSEREMAINING, int.MinValue);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// AccessKeepAliveSeconds column as an int.
		/// </summary>
		public int AccessKeepAliveSeconds
		{
			get
			{
				// int.MinValue stands for null. Adding it to a time as seconds would move the time
				// far into the past, so callers should test for it first.
				return GetField<int>(C_ACCESSKEEPALIVESECONDS, int.MinValue);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// AccessLastUsed column as a DateTime.
		/// </summary>
		public DateTime AccessLastUsed
		{
			get
			{
				return GetField<DateTime>(C_ACCESSLASTUSED, DateTime.MinValue);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// UserID column as an int.
		/// </summary>
		public int UserID
		{
			get
			{
				return GetField<int>(C_USERID, int.MinValue);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// OAuthClientTypeID column as an int.
		/// </summary>
		public int OAuthClientTypeID
		{
			get
			{
				return GetField<int>(C_OAUTHCLIENTTYPEID, int.MinValue);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// ClientToken column as a string.
		/// </summary>
		public string ClientToken
		{
			get
			{
				return GetField<string>(C_CLIENTTOKEN, string.Empty);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// ClientSecretToken column as a string.
		/// </summary>
		public string ClientSecretToken
		{
			get
			{
				return GetField<string>(C_CLIENTSECRETTOKEN, string.Empty);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// IssuerID column as an int.
		/// </summary>
		public int IssuerID
		{
			get
			{
				return GetField<int>(C_ISSUERID, int.MinValue);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// ClientType column as a string.
		/// </summary>
		public string ClientType
		{
			get
			{
				return GetField<string>(C_CLIENTTYPE, string.Empty);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// OwningIssuer column as a bool.
		/// </summary>
		public bool OwningIssuer
		{
			get
			{
				// A null OwningIssuer reads as false, which is the same result as a stored false.
				return GetField<bool>(C_OWNINGISSUER, false);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// Name column as a string.
		/// </summary>
		public string Name
		{
			get
			{
				return GetField<string>(C_NAME, string.Empty);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// PrimaryOrg column as an int.
		/// </summary>
		public int PrimaryOrg
		{
			get
			{
				// PrimaryOrg comes from the inner-joined User table and uses int.MinValue for null
				// like the other int columns.
				return GetField<int>(C_PRIMARYORG, int.MinValue);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// Username column as a string.
		/// </summary>
		public string Username
		{
			get
			{
				return GetField<string>(C_USERNAME, string.Empty);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// Password column as a string.
		/// </summary>
		public string Password
		{
			get
			{
				return GetField<string>(C_PASSWORD, string.Empty);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// Inactive column as a bool.
		/// </summary>
		public bool Inactive
		{
			get
			{
				// A null Inactive reads as false, so the user is treated as active.
				return GetField<bool>(C_INACTIVE, false);
			}
		}

		/// <summary>
		/// Gets the value of the 
		/// Fullname column as a string.
		/// </summary>
		public string FullName
		{
			get
			{
				return GetField<string>(C_FULLNAME, string.Empty);
			}
		}

		#endregion

		#region Methods...

		public override string ToString()
		{
			// The refresh token, the access token, the client secret and the user's password are
			// masked in the output, so a log or trace that receives this string does not receive
			// those values.
			StringBuilder rowStr = new StringBuilder();
			rowStr.Append("OAuthAccessTokenView Row");
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_OAUTHACCESSTOKENID + "=");
			rowStr.Append(this.OAuthAccessTokenID);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_OAUTHCLIENTTOKENID + "=");
			rowStr.Append(this.OAuthClientTokenID);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_SCOPE + "=");
			rowStr.Append(this.Scope);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_REFRESHTOKEN + "=");
			rowStr.Append("********");
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_REFRESHEXPIRES + "=");
			// DateTime values are appended with the current culture's default format, so the text
			// differs between machines.
			rowStr.Append(this.RefreshExpires);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_REFRESHUSEREMAINING + "=");
			rowStr.Append(this.RefreshUseRemaining);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_REFRESHLASTUSED + "=");
			rowStr.Append(this.RefreshLastUsed);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_ACCESSTOKEN + "=");
			rowStr.Append("********");
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_ACCESSEXPIRES + "=");
			rowStr.Append(this.AccessExpires);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_ACCESSUSEREMAINING + "=");
			rowStr.Append(this.AccessUseRemaining);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_ACCESSKEEPALIVESECONDS + "=");
			rowStr.Append(this.AccessKeepAliveSeconds);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_ACCESSLASTUSED + "=");
			rowStr.Append(this.AccessLastUsed);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_USERID + "=");
			rowStr.Append(this.UserID);

			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_OAUTHCLIENTTYPEID + "=");
			rowStr.Append(this.OAuthClientTypeID);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_CLIENTTOKEN + "=");
			rowStr.Append(this.ClientToken);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_CLIENTSECRETTOKEN + "=");
			rowStr.Append("********");
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_ISSUERID + "=");
			rowStr.Append(this.IssuerID);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_CLIENTTYPE + "=");
			rowStr.Append(this.ClientType);

			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_OWNINGISSUER + "=");
			rowStr.Append(this.OwningIssuer);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_NAME + "=");
			rowStr.Append(this.Name);

			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_PRIMARYORG + "=");
			rowStr.Append(this.PrimaryOrg);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_USERNAME + "=");
			rowStr.Append(this.Username);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_PASSWORD + "=");
			rowStr.Append("********");
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_INACTIVE + "=");
			rowStr.Append(this.Inactive);
			rowStr.Append(" | " + OAuthAccessTokenViewRow.C_FULLNAME + "=");
			rowStr.Append(this.FullName);

			return rowStr.ToString();
		}

		#endregion
	}

	#endregion
}
