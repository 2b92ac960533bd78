/*
 * Wraps the OAuthClientType database table in a typed, DataTable-backed object on top of the Table
 * base class. Column descriptors, the column map and the four SQL texts are static, so every
 * instance shares them. The constructor hands these to the base class and builds the in-memory
 * schema. The fill methods add a WHERE parameter and call the base Fill. The indexer, Rows and
 * SelectByPk then wrap the loaded DataRows as OAuthClientType objects. The insert, update and
 * delete overrides supply parameter values for the stored SQL texts, and only the insert and
 * update texts mention every non-identity column.
 */
using Elledor.DataAccess.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Elledor.DataAccess.Model.Incident
{
  public class OAuthClientTypeTable : Table
  {
    static readonly string _model = "Incident";
    static readonly string _tableName = "OAuthClientType";
    /// <summary>
    /// The identity column is also the only primary-key column. It is left out of the INSERT text
    /// and parameters and appears only in the WHERE clause of UPDATE and DELETE.
    /// </summary>
    static readonly string _identityColumn = OAuthClientType.C_OAUTHCLIENTTYPEID;
    static readonly string[] _primaryKeyColumns = {OAuthClientType.C_OAUTHCLIENTTYPEID};


    /// <summary>
    /// Each descriptor pairs a column name with a type name, an @-prefixed parameter name and a
    /// length. Only the string columns pass a nonzero length: 50 for ClientType, 256 for Scope and
    /// 1 for RowStatus.
    /// </summary>
    static internal readonly Column OAuthClientTypeIDCol = new Column(OAuthClientType.C_OAUTHCLIENTTYPEID, "Int32", "@" +OAuthClientType.C_OAUTHCLIENTTYPEID, false, 0, false);
    static internal readonly Column ClientTypeCol = new Column(OAuthClientType.C_CLIENTTYPE, "String", "@" +OAuthClientType.C_CLIENTTYPE, false, 50, false);
    static internal readonly Column RefreshTokenExpiresSecondsCol = new Column(OAuthClientType.C_REFRESHTOKENEXPIRESSECONDS, "Int32", "@" +OAuthClientType.C_REFRESHTOKENEXPIRESSECONDS, true, 0, false);
    static internal readonly Column RefreshTokenMaxUseCol = new Column(OAuthClientType.C_REFRESHTOKENMAXUSE, "Int32", "@" +OAuthClientType.C_REFRESHTOKENMAXUSE, true, 0, false);
    static internal readonly Column AccessTokenExpiresSecondsCol = new Column(OAuthClientType.C_ACCESSTOKENEXPIRESSECONDS, "Int32", "@" +OAuthClientType.C_ACCESSTOKENEXPIRESSECONDS, true, 0, false);
    static internal readonly Column AccessTokenMaxUseCol = new Column(OAuthClientType.C_ACCESSTOKENMAXUSE, "Int32", "@" +OAuthClientType.C_ACCESSTOKENMAXUSE, true, 0, false);
    static internal readonly Column AccessKeepAliveSecondsCol = new Column(OAuthClientType.C_ACCESSKEEPALIVESECONDS, "Int32", "@" +OAuthClientType.C_ACCESSKEEPALIVESECONDS, true, 0, false);
    static internal readonly Column ScopeCol = new Column(OAuthClientType.C_SCOPE, "String", "@" +OAuthClientType.C_SCOPE, true, 256, false);
    static internal readonly Column RequiresLoginCol = new Column(OAuthClientType.C_REQUIRESLOGIN, "Boolean", "@" +OAuthClientType.C_REQUIRESLOGIN, false, 0, false);
    static internal readonly Column RowIDCol = new Column(OAuthClientType.C_ROWID, "Guid", "@" +OAuthClientType.C_ROWID, false, 0, false);
    static internal readonly Column RowCreatedCol = new Column(OAuthClientType.C_ROWCREATED, "DateTime", "@" +OAuthClientType.C_ROWCREATED, false, 0, false);
    static internal readonly Column RowVersionCol = new Column(OAuthClientType.C_ROWVERSION, "DateTime", "@" +OAuthClientType.C_ROWVERSION, false, 0, false);
    static internal readonly Column RowStatusCol = new Column(OAuthClientType.C_ROWSTATUS, "String", "@" +OAuthClientType.C_ROWSTATUS, false, 1, false);
    /// <summary>
    /// The static constructor fills this map. It backs GetColumn and is assigned to every instance
    /// as Columns, so a change to it reaches all instances.
    /// </summary>
    static internal readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string,Column>();



    /// <summary>
    /// Positions match the order of the DataColumns added in the constructor and of the SELECT
    /// list, so ColumnIndex.Scope (7) addresses the Scope column. Keep all three in step when
    /// adding a column.
    /// </summary>
    public enum ColumnIndex : int
    {
      OAuthClientTypeID = 0,
      ClientType = 1,
      RefreshTokenExpiresSeconds = 2,
      RefreshTokenMaxUse = 3,
      AccessTokenExpiresSeconds = 4,
      AccessTokenMaxUse = 5,
      AccessKeepAliveSeconds = 6,
      Scope = 7,
      RequiresLogin = 8,
      RowID = 9,
      RowCreated = 10,
      RowVersion = 11,
      RowStatus = 12,

    }





    #region ReadTable Functions
    /// <summary>
    /// Resets the table with Recycle, filters on ClientType and loads the matching rows. It returns
    /// a wrapper for the first loaded row, or null when nothing matches, so with duplicate client
    /// types only row 0 comes back.
    /// </summary>
    public OAuthClientType FillByClientType(string clienttype)
    {
      this.Recycle();
      Parameter param;
      param = new Parameter(ClientTypeCol, clienttype);
      this.AddSelectParameter(param);
      this.SelectWhereText = " WHERE " + param.Clause;
      this.Fill();
      return (this.DataTable.Rows.Count>0)?this[0]:null;
    }
    #endregion

    /// <summary>
    /// Static field initializers run before this body, so every column descriptor already exists
    /// when it is put into the dictionary.
    /// </summary>
    static  OAuthClientTypeTable()
    {
      ColumnsDict[OAuthClientType.C_OAUTHCLIENTTYPEID] = OAuthClientTypeIDCol;
      ColumnsDict[OAuthClientType.C_CLIENTTYPE] = ClientTypeCol;
      ColumnsDict[OAuthClientType.C_REFRESHTOKENEXPIRESSECONDS] = RefreshTokenExpiresSecondsCol;
      ColumnsDict[OAuthClientType.C_REFRESHTOKENMAXUSE] = RefreshTokenMaxUseCol;
      ColumnsDict[OAuthClientType.C_ACCESSTOKENEXPIRESSECONDS] = AccessTokenExpiresSecondsCol;
      ColumnsDict[OAuthClientType.C_ACCESSTOKENMAXUSE] = AccessTokenMaxUseCol;
      ColumnsDict[OAuthClientType.C_ACCESSKEEPALIVESECONDS] = AccessKeepAliveSecondsCol;
      ColumnsDict[OAuthClientType.C_SCOPE] = ScopeCol;
      ColumnsDict[OAuthClientType.C_REQUIRESLOGIN] = RequiresLoginCol;
      ColumnsDict[OAuthClientType.C_ROWID] = RowIDCol;
      ColumnsDict[OAuthClientType.C_ROWCREATED] = RowCreatedCol;
      ColumnsDict[OAuthClientType.C_ROWVERSION] = RowVersionCol;
      ColumnsDict[OAuthClientType.C_ROWSTATUS] = RowStatusCol;
    }

    /// <summary>
    /// Looks up a descriptor by exact, case-sensitive column name. TryGetValue leaves col null, so
    /// an unknown name returns null rather than throwing.
    /// </summary>
    public static Column GetColumn(string name)
    {
      Column col;
      ColumnsDict.TryGetValue(name, out col);
      return col;
    }

    static readonly string _selectCommandText = "SELECT OAuthClientTypeID, ClientType, RefreshTokenExpiresSeconds, RefreshTokenMaxUse, AccessTokenExpiresSeconds, AccessTokenMaxUse, AccessKeepAliveSeconds, Scope, RequiresLogin, RowID, RowCreated, RowVersion, RowStatus FROM OAuthClientType";
    static readonly string _insertCommandText = "INSERT INTO OAuthClientType(ClientType, RefreshTokenExpiresSeconds, RefreshTokenMaxUse, AccessTokenExpiresSeconds, AccessTokenMaxUse, AccessKeepAliveSeconds, Scope, RequiresLogin, RowID, RowCreated, RowVersion, RowStatus) VALUES (@ClientType, @RefreshTokenExpiresSeconds, @RefreshTokenMaxUse, @AccessTokenExpiresSeconds, @AccessTokenMaxUse, @AccessKeepAliveSeconds, @Scope, @RequiresLogin, @RowID, @RowCreated, @RowVersion, @RowStatus)";
    static readonly string _updateCommandText = "UPDATE OAuthClientType SET ClientType = @ClientType, RefreshTokenExpiresSeconds = @RefreshTokenExpiresSeconds, RefreshTokenMaxUse = @RefreshTokenMaxUse, AccessTokenExpiresSeconds = @AccessTokenExpiresSeconds, AccessTokenMaxUse = @AccessTokenMaxUse, AccessKeepAliveSeconds = @AccessKeepAliveSeconds, Scope = @Scope, RequiresLogin = @RequiresLogin, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE OAuthClientTypeID = @OAuthClientTypeID";
    static readonly string _deleteCommandText =  "DELETE FROM OAuthClientType WHERE OAuthClientTypeID = @OAuthClientTypeID";

    /// <summary>
    /// Passes the model and table names to the base, assigns the shared key, column and SQL
    /// settings, then builds the in-memory schema one column at a time in ColumnIndex order.
    /// </summary>
    public OAuthClientTypeTable() : base(_model, _tableName)
    {
      IdentityColumn = _identityColumn;
      PrimaryKeyColumns = _primaryKeyColumns;
      Columns = ColumnsDict;

      SelectCommandText = _selectCommandText;
      InsertCommandText = _insertCommandText;
      UpdateCommandText = _updateCommandText;
      DeleteCommandText = _deleteCommandText;
      _table.Columns.Add(new DataColumn(OAuthClientType.C_OAUTHCLIENTTYPEID, typeof(System.Int32)));
      _table.Columns.Add(new DataColumn(OAuthClientType.C_CLIENTTYPE, typeof(System.String)));
      _table.Columns.Add(new DataColumn(OAuthClientType.C_REFRESHTOKENEXPIRESSECONDS, typeof(System.Int32)));
      _table.Columns.Add(new DataColumn(OAuthClientType.C_REFRESHTOKENMAXUSE, typeof(System.Int32)));
      _table.Columns.Add(new DataColumn(OAuthClientType.C_ACCESSTOKENEXPIRESSECONDS, typeof(System.Int32)));
      _table.Columns.Add(new DataColumn(OAuthClientType.C_ACCESSTOKENMAXUSE, typeof(System.Int32)));
      _table.Columns.Add(new DataColumn(OAuthClientType.C_ACCESSKEEPALIVESECONDS, typeof(System.Int32)));
      _table.Columns.Add(new DataColumn(OAuthClientType.C_SCOPE, typeof(System.String)));
      _table.Columns.Add(new DataColumn(OAuthClientType.C_REQUIRESLOGIN, typeof(System.Boolean)));
      _table.Columns.Add(new DataColumn(OAuthClientType.C_ROWID, typeof(Guid)));
      // With DataSetDateTime.Utc the DataColumn holds its DateTime values as UTC, and the same
      // applies to RowVersion below.
      _table.Columns.Add(new DataColumn(OAuthClientType.C_ROWCREATED, typeof(DateTime))
        {DateTimeMode = DataSetDateTime.Utc});
      _table.Columns.Add(new DataColumn(OAuthClientType.C_ROWVERSION, typeof(DateTime))
        {DateTimeMode = DataSetDateTime.Utc});
      _table.Columns.Add(new DataColumn(OAuthClientType.C_ROWSTATUS, typeof(System.String)));
    }

    /// <summary>
    /// Creates a detached DataRow with this table's schema and wraps it. The row is not part of the
    /// table until it is passed to Add, as AddNewRow does.
    /// </summary>
    public OAuthClientType NewRow()
    {
      DataRow dataRow = _table.NewRow();
      OAuthClientType row = new OAuthClientType(this, dataRow);
      return row;
    }

    public OAuthClientType AddNewRow()
    {
      OAuthClientType newRowWrapper = this.NewRow();
      this.Add(newRowWrapper);
      return newRowWrapper;
    }

    /// <summary>
    /// Reads only rows already loaded into DataTable and builds a new wrapper on every access. An
    /// index outside the loaded rows throws from the DataRowCollection.
    /// </summary>
    public OAuthClientType this[int idx]
    {
      get
      {
        DataRow dataRow = DataTable.Rows[idx];
        OAuthClientType row = new OAuthClientType(this, dataRow);
        return row;
      }
    }

    /// <summary>
    /// Searches only rows already in memory through DataTable.Select, without querying the
    /// database. It returns null when no row or more than one row matches, for example before any
    /// Fill.
    /// </summary>
    public OAuthClientType SelectByPk(int OAuthClientTypeID)
    {
      OAuthClientType returnValue = null;
      DataRow[] rows =
        DataTable.Select(string.Format("OAuthClientTypeID = '{0}'", OAuthClientTypeID));
      if (rows != null && rows.Length == 1)
        returnValue = new OAuthClientType(this, rows[0]);
      return returnValue;
    }

    /// <summary>
    /// Supplies the twelve INSERT parameters in the same order as the INSERT column list, leaving
    /// out the identity column.
    /// </summary>
    protected override void AddInsertParameters(DbCommand command, DbConnection conn)
    {
      AddParameter(command, ClientTypeCol);
      AddParameter(command, RefreshTokenExpiresSecondsCol);
      AddParameter(command, RefreshTokenMaxUseCol);
      AddParameter(command, AccessTokenExpiresSecondsCol);
      AddParameter(command, AccessTokenMaxUseCol);
      AddParameter(command, AccessKeepAliveSecondsCol);
      AddParameter(command, ScopeCol);
      AddParameter(command, RequiresLoginCol);
      AddParameter(command, RowIDCol);
      AddParameter(command, RowCreatedCol);
      AddParameter(command, RowVersionCol);
      AddParameter(command, RowStatusCol);
    }

    /// <summary>
    /// Uses the same twelve parameters as insert, plus OAuthClientTypeID last, which feeds the
    /// WHERE clause of the UPDATE text.
    /// </summary>
    protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
    {
      AddParameter(command, ClientTypeCol);
      AddParameter(command, RefreshTokenExpiresSecondsCol);
      AddParameter(command, RefreshTokenMaxUseCol);
      AddParameter(command, AccessTokenExpiresSecondsCol);
      AddParameter(command, AccessTokenMaxUseCol);
      AddParameter(command, AccessKeepAliveSecondsCol);
      AddParameter(command, ScopeCol);
      AddParameter(command, RequiresLoginCol);
      AddParameter(command, RowIDCol);
      AddParameter(command, RowCreatedCol);
      AddParameter(command, RowVersionCol);
      AddParameter(command, RowStatusCol);
      AddParameter(command, OAuthClientTypeIDCol);
    }

    protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
    {
      AddParameter(command, OAuthClientTypeIDCol);
    }
    
    /// <summary>
    /// Returns a fresh read-only wrapper on each call. Its indexer builds OAuthClientType objects
    /// from the current DataTable rows.
    /// </summary>
    public IList<OAuthClientType> Rows
    {
      get { return new TypedReadOnlyTableWrapper(this); }
    }

    private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<OAuthClientType>
    {

      public TypedReadOnlyTableWrapper(Table table)
          : base(table)
      {
      }

      public override OAuthClientType this[int index]
      {
          get { return new OAuthClientType(Table, Table.DataTable.Rows[index]); }
          // Rows is read-only, so assigning through the indexer calls NotSupported.
          set { NotSupported(); }
      }
    }

    /// <summary>
    /// Loads the row with the given identity into DataTable without returning it. Read it
    /// afterwards through the indexer, Rows or SelectByPk.
    /// </summary>
    public void FillByPk(int OAuthClientTypeID)
    {
      Parameter param;

      param = new Parameter(OAuthClientTypeIDCol, OAuthClientTypeID);

      AddSelectParameter(param);
      SelectWhereText = " WHERE " + param.Clause;
      Fill();
    }
  }
}
