/*
 * Wraps one DataRow of the OAuthClientToken table as typed properties for the client token, the
 * secret, the type, issuer and user IDs, the name, and the Row bookkeeping columns. Every property
 * passes its C_ column name to the Row base GetField or SetField. Integers use Int32.MinValue as
 * the default, and strings use String.Empty on read and the column MaximumLength from
 * OAuthClientTokenTable on write. ToString lists every column and replaces the client secret with
 * a fixed mask.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Model.Incident
{
  /// <summary>
  /// Row handler for OAuthClientToken table.
  /// </summary>
  public class OAuthClientToken : Row
	{
    #region Constructor(s)
    /// <summary>
    /// Only forwards to Row; unlike the OAuthClientType constructor, it fills in no column
    /// defaults.
    /// </summary>
    public OAuthClientToken(Table table, System.Data.DataRow row) : base (table, row) {}
    #endregion
    #region Public Properties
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
    /// <summary>
    /// OAuthClientTypeID has the same column name as the key in OAuthClientType and
    /// OAuthClientTypeScope; nothing in this class looks up the matching row.
    /// </summary>
    public static readonly string C_OAUTHCLIENTTYPEID = "OAuthClientTypeID";
    public int OAuthClientTypeID
    {
      get
      {
        return GetField<Int32>(C_OAUTHCLIENTTYPEID, Int32.MinValue);
      }
      set
      {
        SetField<Int32>(C_OAUTHCLIENTTYPEID, value, Int32.MinValue);
      }
    }
    public static readonly string C_CLIENTTOKEN = "ClientToken";
    public string ClientToken
    {
      get
      {
        return GetField<String>(C_CLIENTTOKEN, String.Empty);
      }
      set
      {
        // The length limit comes from OAuthClientTokenTable.ClientTokenCol, so a change to that
        // column definition changes the limit this setter passes on.
        SetField(C_CLIENTTOKEN, value, OAuthClientTokenTable.ClientTokenCol.MaximumLength);
      }
    }
    public static readonly string C_CLIENTSECRETTOKEN = "ClientSecretToken";
    public string ClientSecretToken
    {
      get
      {
        return GetField<String>(C_CLIENTSECRETTOKEN, String.Empty);
      }
      set
      {
        // The ClientSecretToken property stores and returns the secret as it is; masking happens
        // only inside ToString.
        SetField(C_CLIENTSECRETTOKEN, value, OAuthClientTokenTable.ClientSecretTokenCol.MaximumLength);
      }
    }
    public static readonly string C_ISSUERID = "IssuerID";
    public int IssuerID
    {
      get
      {
        return GetField<Int32>(C_ISSUERID, Int32.MinValue);
      }
      set
      {
        // IssuerID and UserID are integer columns with the same Int32.MinValue default as the ID
        // columns.
        SetField<Int32>(C_ISSUERID, value, Int32.MinValue);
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
    public static readonly string C_NAME = "Name";
    public string Name
    {
      get
      {
        return GetField<String>(C_NAME, String.Empty);
      }
      set
      {
        SetField(C_NAME, value, OAuthClientTokenTable.NameCol.MaximumLength);
      }
    }
    public static readonly string C_ROWID = "RowID";
    public override Guid RowID
    {
      get
      {
        return GetField<Guid>(C_ROWID, Guid.Empty);
      }
      set
      {
        // RowID is set without a default argument, unlike the DateTime and integer setters.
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
        SetField(C_ROWSTATUS, value, OAuthClientTokenTable.RowStatusCol.MaximumLength);
      }
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// Produces, for example, "OAuthClientToken Row | OAuthClientTokenID=12 | OAuthClientTypeID=2 |
    /// ClientToken=abc | ClientSecretToken=******** | IssuerID=1 | ...", with columns in
    /// declaration order.
    /// </summary>
    public override string ToString()
    {
      StringBuilder returnValue = new StringBuilder();
      returnValue.Append("OAuthClientToken Row");
      returnValue.Append(" | " + C_OAUTHCLIENTTOKENID + "=");
      returnValue.Append(OAuthClientTokenID);
      returnValue.Append(" | " + C_OAUTHCLIENTTYPEID + "=");
      returnValue.Append(OAuthClientTypeID);
      returnValue.Append(" | " + C_CLIENTTOKEN + "=");
      returnValue.Append(ClientToken);
      returnValue.Append(" | " + C_CLIENTSECRETTOKEN + "=");
      // The client secret is masked, so a log that receives this string does not receive it.
      returnValue.Append("********");
      returnValue.Append(" | " + C_ISSUERID + "=");
      returnValue.Append(IssuerID);
      returnValue.Append(" | " + C_USERID + "=");
      returnValue.Append(UserID);
      returnValue.Append(" | " + C_NAME + "=");
      returnValue.Append(Name);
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
