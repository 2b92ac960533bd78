/*
 * Wraps one DataRow of the OAuthClientType table, whose columns are named for refresh and access
 * token lifetimes in seconds, maximum use counts, keep-alive seconds, scope and a login flag. The
 * constructor replaces a DBNull RequiresLogin with true before any property can be read. Each
 * property then passes its C_ column name to the Row base GetField or SetField, and string lengths
 * come from OAuthClientTypeTable. ToString prints every column, none of them masked.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Model.Incident
{
  /// <summary>
  /// Row handler for OAuthClientType table.
  /// </summary>
  public class OAuthClientType : Row
  {
    #region Constructor(s)
    /// <summary>
    /// Runs after the Row base constructor, so the row is already in place when the default below
    /// is written into it.
    /// </summary>
    public OAuthClientType(Table table, System.Data.DataRow row) : base(table, row) 
    {
      // Writes true directly into the DataRow when the column holds DBNull, so a row with no value
      // reads back as true rather than reaching GetField with its false default. The DataRow
      // indexer throws ArgumentException if the row has no RequiresLogin column, so every row
      // passed in must have that column. For an attached, unchanged row, this assignment changes
      // its RowState to Modified.
      if (Convert.IsDBNull(row["RequiresLogin"])) row["RequiresLogin"] = true;
    }
    #endregion
    #region Public Properties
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
    public static readonly string C_CLIENTTYPE = "ClientType";
    public string ClientType
    {
      get
      {
        return GetField<String>(C_CLIENTTYPE, String.Empty);
      }
      set
      {
        SetField(C_CLIENTTYPE, value, OAuthClientTypeTable.ClientTypeCol.MaximumLength);
      }
    }
    public static readonly string C_REFRESHTOKENEXPIRESSECONDS = "RefreshTokenExpiresSeconds";
    /// <summary>
    /// The lifetime columns hold whole seconds as plain integers; this class does no conversion to
    /// TimeSpan or DateTime.
    /// </summary>
    public int RefreshTokenExpiresSeconds
    {
      get
      {
        return GetField<Int32>(C_REFRESHTOKENEXPIRESSECONDS, Int32.MinValue);
      }
      set
      {
        SetField<Int32>(C_REFRESHTOKENEXPIRESSECONDS, value, Int32.MinValue);
      }
    }
    public static readonly string C_REFRESHTOKENMAXUSE = "RefreshTokenMaxUse";
    /// <summary>
    /// The max-use columns are integers with Int32.MinValue as their default, like every other int
    /// column here.
    /// </summary>
    public int RefreshTokenMaxUse
    {
      get
      {
        return GetField<Int32>(C_REFRESHTOKENMAXUSE, Int32.MinValue);
      }
      set
      {
        SetField<Int32>(C_REFRESHTOKENMAXUSE, value, Int32.MinValue);
      }
    }
    public static readonly string C_ACCESSTOKENEXPIRESSECONDS = "AccessTokenExpiresSeconds";
    public int AccessTokenExpiresSeconds
    {
      get
      {
        return GetField<Int32>(C_ACCESSTOKENEXPIRESSECONDS, Int32.MinValue);
      }
      set
      {
        SetField<Int32>(C_ACCESSTOKENEXPIRESSECONDS, value, Int32.MinValue);
      }
    }
    public static readonly string C_ACCESSTOKENMAXUSE = "AccessTokenMaxUse";
    public int AccessTokenMaxUse
    {
      get
      {
        return GetField<Int32>(C_ACCESSTOKENMAXUSE, Int32.MinValue);
      }
      set
      {
        SetField<Int32>(C_ACCESSTOKENMAXUSE, value, Int32.MinValue);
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
    public static readonly string C_SCOPE = "Scope";
    public string Scope
    {
      get
      {
        return GetField<String>(C_SCOPE, String.Empty);
      }
      set
      {
        // Scope takes its maximum length from OAuthClientTypeTable.ScopeCol.
        SetField(C_SCOPE, value, OAuthClientTypeTable.ScopeCol.MaximumLength);
      }
    }
    public static readonly string C_REQUIRESLOGIN = "RequiresLogin";
    public bool RequiresLogin
    {
      get
      {
        // The getter's false default differs from the true the constructor writes. For a row built
        // through this constructor, DBNull has already been replaced, so the stored value is what
        // is read.
        return GetField<Boolean>(C_REQUIRESLOGIN, false);
      }
      set
      {
        // The Boolean setter passes no default argument, as RowID's setter does.
        SetField<Boolean>(C_REQUIRESLOGIN, value);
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
        SetField(C_ROWSTATUS, value, OAuthClientTypeTable.RowStatusCol.MaximumLength);
      }
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// Booleans append as "True" or "False", for example "OAuthClientType Row | OAuthClientTypeID=2
    /// | ClientType=web | ... | RequiresLogin=True | RowID=...".
    /// </summary>
    public override string ToString()
    {
      StringBuilder returnValue = new StringBuilder();
      returnValue.Append("OAuthClientType Row");
      returnValue.Append(" | " + C_OAUTHCLIENTTYPEID + "=");
      returnValue.Append(OAuthClientTypeID);
      returnValue.Append(" | " + C_CLIENTTYPE + "=");
      returnValue.Append(ClientType);
      returnValue.Append(" | " + C_REFRESHTOKENEXPIRESSECONDS + "=");
      returnValue.Append(RefreshTokenExpiresSeconds);
      returnValue.Append(" | " + C_REFRESHTOKENMAXUSE + "=");
      returnValue.Append(RefreshTokenMaxUse);
      returnValue.Append(" | " + C_ACCESSTOKENEXPIRESSECONDS + "=");
      returnValue.Append(AccessTokenExpiresSeconds);
      returnValue.Append(" | " + C_ACCESSTOKENMAXUSE + "=");
      returnValue.Append(AccessTokenMaxUse);
      returnValue.Append(" | " + C_ACCESSKEEPALIVESECONDS + "=");
      returnValue.Append(AccessKeepAliveSeconds);
      returnValue.Append(" | " + C_SCOPE + "=");
      returnValue.Append(Scope);
      returnValue.Append(" | " + C_REQUIRESLOGIN + "=");
      returnValue.Append(RequiresLogin);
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
