/*
 * Wraps one DataRow of the OAuthClientTypeScope table. It has the same lifetime, use-count,
 * keep-alive, scope and login columns as OAuthClientType, plus its own ID and an OAuthClientTypeID
 * column. As in OAuthClientType, the constructor replaces a DBNull RequiresLogin with true. Every
 * property then passes its C_ column name to Row GetField or SetField, and string lengths come
 * from OAuthClientTypeScopeTable. ToString prints every column unmasked.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Model.Incident
{
  /// <summary>
  /// Row handler for OAuthClientTypeScope table.
  /// </summary>
  public class OAuthClientTypeScope : Row
  {
    #region Constructor(s)
    /// <summary>
    /// The base constructor runs first, and the default below then writes into the same DataRow
    /// that the accessors use.
    /// </summary>
    public OAuthClientTypeScope(Table table, System.Data.DataRow row) : base(table, row) 
    {
      // A DBNull RequiresLogin becomes true here, so a new scope row is treated as requiring login
      // until it is set otherwise. A row without that column makes the DataRow indexer throw
      // ArgumentException, and an attached, unchanged row becomes Modified by this write.
      if (Convert.IsDBNull(row["RequiresLogin"])) row["RequiresLogin"] = true;
    }
    #endregion
    #region Public Properties
    public static readonly string C_OAUTHCLIENTTYPESCOPEID = "OAuthClientTypeScopeID";
    public int OAuthClientTypeScopeID
    {
      get
      {
        return GetField<Int32>(C_OAUTHCLIENTTYPESCOPEID, Int32.MinValue);
      }
      set
      {
        SetField<Int32>(C_OAUTHCLIENTTYPESCOPEID, value, Int32.MinValue);
      }
    }
    public static readonly string C_OAUTHCLIENTTYPEID = "OAuthClientTypeID";
    /// <summary>
    /// OAuthClientTypeID is a plain integer column here; this class neither loads nor checks the
    /// OAuthClientType row it names.
    /// </summary>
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
    public static readonly string C_REFRESHTOKENEXPIRESSECONDS = "RefreshTokenExpiresSeconds";
    /// <summary>
    /// These integer columns share their names with OAuthClientType's columns, but each class reads
    /// only its own row, and nothing here combines the two.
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
        // The maximum length comes from OAuthClientTypeScopeTable, not OAuthClientTypeTable, so
        // the two Scope columns carry their own separate limits.
        SetField(C_SCOPE, value, OAuthClientTypeScopeTable.ScopeCol.MaximumLength);
      }
    }
    public static readonly string C_REQUIRESLOGIN = "RequiresLogin";
    public bool RequiresLogin
    {
      get
      {
        // false is only the default argument; a row built through this constructor already holds
        // true wherever the value was DBNull.
        return GetField<Boolean>(C_REQUIRESLOGIN, false);
      }
      set
      {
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
        // RowID's setter passes no default argument, as in the other row classes.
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
        SetField(C_ROWSTATUS, value, OAuthClientTypeScopeTable.RowStatusCol.MaximumLength);
      }
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// For example "OAuthClientTypeScope Row | OAuthClientTypeScopeID=4 | OAuthClientTypeID=2 |
    /// RefreshTokenExpiresSeconds=86400 | ... | RequiresLogin=True | ...", with columns in
    /// declaration order and DateTime values in current-culture format.
    /// </summary>
    public override string ToString()
    {
      StringBuilder returnValue = new StringBuilder();
      returnValue.Append("OAuthClientTypeScope Row");
      returnValue.Append(" | " + C_OAUTHCLIENTTYPESCOPEID + "=");
      returnValue.Append(OAuthClientTypeScopeID);
      returnValue.Append(" | " + C_OAUTHCLIENTTYPEID + "=");
      returnValue.Append(OAuthClientTypeID);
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
