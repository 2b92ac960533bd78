/*
 * Wraps one System.Data.DataRow of the OAuthAccessToken table as a typed object, so callers read
 * and write access-token and refresh-token columns through properties instead of column-name
 * strings. The constructor only hands the table and row to the Row base class. Each property then
 * passes its C_ column-name constant to the base GetField or SetField, so Row decides how values
 * are read and stored. ToString builds a pipe-separated dump of every column, with both token
 * values replaced by a fixed mask.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Model.Incident
{
  /// <summary>
  /// Row handler for OAuthAccessToken table.
  /// </summary>
  public class OAuthAccessToken : Row
	{
    #region Constructor(s)
    /// <summary>
    /// Does no work of its own; the table and row go to the Row base constructor, and every
    /// GetField and SetField call below depends on them.
    /// </summary>
    public OAuthAccessToken(Table table, System.Data.DataRow row) : base (table, row) {}
    #endregion
    #region Public Properties
    /// <summary>
    /// Each C_ constant holds the exact column name, and the getter, the setter and the ToString
    /// label all use it, so renaming a database column means changing only this string.
    /// </summary>
    public static readonly string C_OAUTHACCESSTOKENID = "OAuthAccessTokenID";
    /// <summary>
    /// Both the getter and the setter pass Int32.MinValue as the default for this integer column,
    /// the same pairing that every int property in this class uses.
    /// </summary>
    public int OAuthAccessTokenID
    {
      get
      {
        return GetField<Int32>(C_OAUTHACCESSTOKENID, Int32.MinValue);
      }
      set
      {
        SetField<Int32>(C_OAUTHACCESSTOKENID, value, Int32.MinValue);
      }
    }
    /// <summary>
    /// OAuthClientTokenID is only an integer column here; this class neither loads nor checks the
    /// OAuthClientToken row it names.
    /// </summary>
    public static readonly string C_OAUTHCLIENTTOKENID = "OAuthClientTokenID";
    public int OAuthClientTokenID
    {
      get
      {
        return GetField<Int32>(C_OAUTHCLIENTTOKENID, Int32.MinValue);
      }
      set
      {
        SetField<Int32>(C_OAUTHCLIENTTOKENID, value, Int32.MinValue);
      }
    }
    public static readonly string C_SCOPE = "Scope";
    /// <summary>
    /// String setters pass the column's MaximumLength from OAuthAccessTokenTable instead of a
    /// default, so the limit follows the table definition; the getter's default is String.Empty.
    /// </summary>
    public string Scope
    {
      get
      {
        return GetField<String>(C_SCOPE, String.Empty);
      }
      set
      {
        SetField(C_SCOPE, value, OAuthAccessTokenTable.ScopeCol.MaximumLength);
      }
    }
    public static readonly string C_REFRESHTOKEN = "RefreshToken";
    /// <summary>
    /// RefreshToken is read and written like any other string column; only ToString treats it
    /// differently, printing a mask instead of the value.
    /// </summary>
    public string RefreshToken
    {
      get
      {
        return GetField<String>(C_REFRESHTOKEN, String.Empty);
      }
      set
      {
        SetField(C_REFRESHTOKEN, value, OAuthAccessTokenTable.RefreshTokenCol.MaximumLength);
      }
    }
    public static readonly string C_REFRESHEXPIRES = "RefreshExpires";
    /// <summary>
    /// DateTime columns pass DateTime.MinValue as the default on both get and set.
    /// </summary>
    public DateTime RefreshExpires
    {
      get
      {
        return GetField<DateTime>(C_REFRESHEXPIRES, DateTime.MinValue);
      }
      set
      {
        SetField<DateTime>(C_REFRESHEXPIRES, value, DateTime.MinValue);
      }
    }
    public static readonly string C_REFRESHUSEREMAINING = "RefreshUseRemaining";
    /// <summary>
    /// RefreshUseRemaining is a plain integer column; no property in this class counts it down or
    /// compares it with anything.
    /// </summary>
    public int RefreshUseRemaining
    {
      get
      {
        return GetField<Int32>(C_REFRESHUSEREMAINING, Int32.MinValue);
      }
      set
      {
        SetField<Int32>(C_REFRESHUSEREMAINING, value, Int32.MinValue);
      }
    }
    public static readonly string C_REFRESHLASTUSED = "RefreshLastUsed";
    public DateTime RefreshLastUsed
    {
      get
      {
        return GetField<DateTime>(C_REFRESHLASTUSED, DateTime.MinValue);
      }
      set
      {
        SetField<DateTime>(C_REFRESHLASTUSED, value, DateTime.MinValue);
      }
    }
    public static readonly string C_ACCESSTOKEN = "AccessToken";
    public string AccessToken
    {
      get
      {
        return GetField<String>(C_ACCESSTOKEN, String.Empty);
      }
      set
      {
        SetField(C_ACCESSTOKEN, value, OAuthAccessTokenTable.AccessTokenCol.MaximumLength);
      }
    }
    public static readonly string C_ACCESSEXPIRES = "AccessExpires";
    public DateTime AccessExpires
    {
      get
      {
        return GetField<DateTime>(C_ACCESSEXPIRES, DateTime.MinValue);
      }
      set
      {
        SetField<DateTime>(C_ACCESSEXPIRES, value, DateTime.MinValue);
      }
    }
    public static readonly string C_ACCESSUSEREMAINING = "AccessUseRemaining";
    /// <summary>
    /// AccessUseRemaining and AccessKeepAliveSeconds are stored as plain integers; this class does
    /// no counting or time arithmetic with them.
    /// </summary>
    public int AccessUseRemaining
    {
      get
      {
        return GetField<Int32>(C_ACCESSUSEREMAINING, Int32.MinValue);
      }
      set
      {
        SetField<Int32>(C_ACCESSUSEREMAINING, value, Int32.MinValue);
      }
    }
    public static readonly string C_ACCESSKEEPALIVESECONDS = "AccessKeepAliveSeconds";
    public int AccessKeepAliveSeconds
    {
      get
      {
        return GetField<Int32>(C_ACCESSKEEPALIVESECONDS, Int32.MinValue);
      }
      set
      {
        SetField<Int32>(C_ACCESSKEEPALIVESECONDS, value, Int32.MinValue);
      }
    }
    public static readonly string C_ACCESSLASTUSED = "AccessLastUsed";
    public DateTime AccessLastUsed
    {
      get
      {
        return GetField<DateTime>(C_ACCESSLASTUSED, DateTime.MinValue);
      }
      set
      {
        SetField<DateTime>(C_ACCESSLASTUSED, value, DateTime.MinValue);
      }
    }
    public static readonly string C_USERID = "UserID";
    public int UserID
    {
      get
      {
        return GetField<Int32>(C_USERID, Int32.MinValue);
      }
      set
      {
        SetField<Int32>(C_USERID, value, Int32.MinValue);
      }
    }
    public static readonly string C_ROWID = "RowID";
    /// <summary>
    /// RowID, RowCreated, RowVersion and RowStatus override members declared on Row, so code that
    /// holds only the base type still reaches these columns.
    /// </summary>
    public override Guid RowID
    {
      get
      {
        return GetField<Guid>(C_ROWID, Guid.Empty);
      }
      set
      {
        // Unlike the other setters, RowID's SetField call passes no default argument.
        SetField<Guid>(C_ROWID, value);
      }
    }
    public static readonly string C_ROWCREATED = "RowCreated";
    public override DateTime RowCreated
    {
      get
      {
        return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue);
      }
      set
      {
        SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue);
      }
    }
    public static readonly string C_ROWVERSION = "RowVersion";
    public override DateTime RowVersion
    {
      get
      {
        return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue);
      }
      set
      {
        SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue);
      }
    }
    public static readonly string C_ROWSTATUS = "RowStatus";
    public override string RowStatus
    {
      get
      {
        return GetField<String>(C_ROWSTATUS, String.Empty);
      }
      set
      {
        SetField(C_ROWSTATUS, value, OAuthAccessTokenTable.RowStatusCol.MaximumLength);
      }
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// Appends "OAuthAccessToken Row" and then " | Name=value" for each column in declaration
    /// order, for example "OAuthAccessToken Row | OAuthAccessTokenID=7 | OAuthClientTokenID=3 |
    /// Scope=read | RefreshToken=******** | ...". Values go through StringBuilder.Append, so
    /// DateTime values follow the current culture's format.
    /// </summary>
    public override string ToString()
    {
      StringBuilder returnValue = new StringBuilder();
      returnValue.Append("OAuthAccessToken Row");
      returnValue.Append(" | " + C_OAUTHACCESSTOKENID + "=");
      returnValue.Append(OAuthAccessTokenID);
      returnValue.Append(" | " + C_OAUTHCLIENTTOKENID + "=");
      returnValue.Append(OAuthClientTokenID);
      returnValue.Append(" | " + C_SCOPE + "=");
      returnValue.Append(Scope);
      returnValue.Append(" | " + C_REFRESHTOKEN + "=");
      // The literal mask stands in for the refresh token, so the returned string never contains
      // it; the RefreshToken getter is not called by this method.
      returnValue.Append("********");
      returnValue.Append(" | " + C_REFRESHEXPIRES + "=");
      returnValue.Append(RefreshExpires);
      returnValue.Append(" | " + C_REFRESHUSEREMAINING + "=");
      returnValue.Append(RefreshUseRemaining);
      returnValue.Append(" | " + C_REFRESHLASTUSED + "=");
      returnValue.Append(RefreshLastUsed);
      returnValue.Append(" | " + C_ACCESSTOKEN + "=");
      // The access token gets the same mask, and like the refresh token its getter is not called
      // here.
      returnValue.Append("********");
      returnValue.Append(" | " + C_ACCESSEXPIRES + "=");
      returnValue.Append(AccessExpires);
      returnValue.Append(" | " + C_ACCESSUSEREMAINING + "=");
      returnValue.Append(AccessUseRemaining);
      returnValue.Append(" | " + C_ACCESSKEEPALIVESECONDS + "=");
      returnValue.Append(AccessKeepAliveSeconds);
      returnValue.Append(" | " + C_ACCESSLASTUSED + "=");
      returnValue.Append(AccessLastUsed);
      returnValue.Append(" | " + C_USERID + "=");
      returnValue.Append(UserID);
      returnValue.Append(" | " + C_ROWID + "=");
      returnValue.Append(RowID);
      returnValue.Append(" | " + C_ROWCREATED + "=");
      returnValue.Append(RowCreated);
      returnValue.Append(" | " + C_ROWVERSION + "=");
      returnValue.Append(RowVersion);
      returnValue.Append(" | " + C_ROWSTATUS + "=");
      returnValue.Append(RowStatus);
      return returnValue.ToString();
    }
    #endregion
  }
}
