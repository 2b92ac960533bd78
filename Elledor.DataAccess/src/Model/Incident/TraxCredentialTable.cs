/*
 * Maps the TraxCredential table to an in-memory DataTable and to database commands, and wraps each
 * DataRow in a TraxCredential row object. The static constructor builds the column descriptors,
 * the name-to-column dictionary and the SQL text once; every instance copies them into the base
 * Table and adds DataColumns in the same order as the SELECT list. The fill methods register
 * parameters and a WHERE clause on the base class and then call Fill, while SelectByPk and
 * SelectByLk search only rows already loaded. AddTraxCredential and AddTraxCredentialForEquipment
 * look up a row by the TraxID and OrgTraxID pair, reuse it or add a new one, assign fields and
 * call Update.
 */
namespace Elledor.DataAccess.Model.Incident
{
  using System;
  using System.Data;
  using System.Data.Common;
  using System.Collections;
  using System.Collections.Generic;
  using Elledor.DataAccess.Common;

  /// <summary>
  /// Provides data access and helper methods for the TraxCredential Table.
  /// </summary>
  public class TraxCredentialTable : Table
  {
    //--Enumerations used by code to reference column ordinal values for TraxCredential

    public enum ColumnIndex : int
    {
      /// <summary>
      /// Ordinals follow the SELECT column list and the order DataColumns are added in the
      /// constructor, so a reorder must change all three together.
      /// </summary>
      TraxCredentialID = 0,
      CredentialXml = 1,
      IssueDate = 2,
      ExpireDate = 3,
      PrintCount = 4,
      StatusCode = 5,
      Rank = 6,
      HireDate = 7,
      TerminationDate = 8,
      Version = 9,
      TraxID = 10,
      OrgTraxID = 11,
      RowID = 12,
      RowCreated = 13,
      RowVersion = 14,
      RowStatus = 15
    }

    /// <summary>
    /// These static values are set once in the static constructor and shared by every
    /// TraxCredentialTable instance.
    /// </summary>
    private static readonly string _model;
    private static readonly string _tableName;
    private static readonly string _identityColumn;
    private static readonly string[] _primaryKeyColumns;
    /// <summary>
    /// Column descriptors for each field; the TraxCredential setters read MaximumLength from the
    /// string columns' descriptors.
    /// </summary>
    internal static readonly Column TraxCredentialIDCol;
    internal static readonly Column CredentialXmlCol;
    internal static readonly Column IssueDateCol;
    internal static readonly Column ExpireDateCol;
    internal static readonly Column PrintCountCol;
    internal static readonly Column StatusCodeCol;
    internal static readonly Column RankCol;
    internal static readonly Column HireDateCol;
    internal static readonly Column TerminationDateCol;
    internal static readonly Column VersionCol;
    internal static readonly Column TraxIDCol;
    internal static readonly Column OrgTraxIDCol;
    internal static readonly Column RowIDCol;
    internal static readonly Column RowCreatedCol;
    internal static readonly Column RowVersionCol;
    internal static readonly Column RowStatusCol;
    /// <summary>
    /// Keyed by the exact column-name constants, and handed by reference to every instance as its
    /// Columns.
    /// </summary>
    internal static readonly IDictionary<String, Column> ColumnsDict;

    #region Generated Code
    #region Column Properties
    /// <summary>
    /// Runs once before first use of the type; each Column object is created before it is put in
    /// ColumnsDict, so the dictionary never holds nulls.
    /// </summary>
    static TraxCredentialTable()
    {
      _model = "Incident";
      _tableName = "TraxCredential";
      _identityColumn = TraxCredential.C_TRAXCREDENTIALID;
      _primaryKeyColumns = new String[] { TraxCredential.C_TRAXCREDENTIALID };
      // Each descriptor takes the column name, a type name, the SQL parameter name built as "@"
      // plus the column name, a flag, a number and a second flag.
      TraxCredentialIDCol = new Column(TraxCredential.C_TRAXCREDENTIALID, "Int32", "@" + TraxCredential.C_TRAXCREDENTIALID, false, 0, false);
      // The number is 2000 here, 20 for StatusCode, 25 for Rank, 10 for Version, 1 for RowStatus
      // and 0 for every non-string column.
      CredentialXmlCol = new Column(TraxCredential.C_CREDENTIALXML, "String", "@" + TraxCredential.C_CREDENTIALXML, true, 2000, false);
      IssueDateCol = new Column(TraxCredential.C_ISSUEDATE, "DateTime", "@" + TraxCredential.C_ISSUEDATE, true, 0, false);
      ExpireDateCol = new Column(TraxCredential.C_EXPIREDATE, "DateTime", "@" + TraxCredential.C_EXPIREDATE, true, 0, false);
      PrintCountCol = new Column(TraxCredential.C_PRINTCOUNT, "Int32", "@" + TraxCredential.C_PRINTCOUNT, false, 0, false);
      StatusCodeCol = new Column(TraxCredential.C_STATUSCODE, "String", "@" + TraxCredential.C_STATUSCODE, false, 20, false);
      RankCol = new Column(TraxCredential.C_RANK, "String", "@" + TraxCredential.C_RANK, true, 25, false);
      HireDateCol = new Column(TraxCredential.C_HIREDATE, "DateTime", "@" + TraxCredential.C_HIREDATE, true, 0, false);
      TerminationDateCol = new Column(TraxCredential.C_TERMINATIONDATE, "DateTime", "@" + TraxCredential.C_TERMINATIONDATE, true, 0, false);
      VersionCol = new Column(TraxCredential.C_VERSION, "String", "@" + TraxCredential.C_VERSION, false, 10, false);
      TraxIDCol = new Column(TraxCredential.C_TRAXID, "Int32", "@" + TraxCredential.C_TRAXID, false, 0, false);
      OrgTraxIDCol = new Column(TraxCredential.C_ORGTRAXID, "Int32", "@" + TraxCredential.C_ORGTRAXID, false, 0, false);
      RowIDCol = new Column(TraxCredential.C_ROWID, "Guid", "@" + TraxCredential.C_ROWID, true, 0, false);
      RowCreatedCol = new Column(TraxCredential.C_ROWCREATED, "DateTime", "@" + TraxCredential.C_ROWCREATED, true, 0, false);
      RowVersionCol = new Column(TraxCredential.C_ROWVERSION, "DateTime", "@" + TraxCredential.C_ROWVERSION, true, 0, false);
      RowStatusCol = new Column(TraxCredential.C_ROWSTATUS, "String", "@" + TraxCredential.C_ROWSTATUS, false, 1, false);
      ColumnsDict = new Dictionary<String, Column>();
      // Column order here has to agree with the ColumnIndex enum and with the DataColumns added in the
      // constructor.
      _selectCommandText = "SELECT TraxCredentialID, CredentialXml, IssueDate, ExpireDate, PrintCount, StatusCode, Rank, HireDate, TerminationDate, Version, TraxID, OrgTraxID, RowID, RowCreated, RowVersion, RowStatus FROM TraxCredential";
      // TraxCredentialID, the identity column, is left out, and the placeholders appear in the
      // same order that AddInsertParameters binds them.
      _insertCommandText = "INSERT INTO TraxCredential(CredentialXml, IssueDate, ExpireDate, PrintCount, StatusCode, Rank, HireDate, TerminationDate, Version, TraxID, OrgTraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@CredentialXml, @IssueDate, @ExpireDate, @PrintCount, @StatusCode, @Rank, @HireDate, @TerminationDate, @Version, @TraxID, @OrgTraxID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
      // Every column except the key is written, and the row is located by @TraxCredentialID, which
      // AddUpdateParameters binds last.
      _updateCommandText = "UPDATE TraxCredential SET CredentialXml = @CredentialXml, IssueDate = @IssueDate, ExpireDate = @ExpireDate, PrintCount = @PrintCount, StatusCode = @StatusCode, Rank = @Rank, HireDate = @HireDate, TerminationDate = @TerminationDate, Version = @Version, TraxID = @TraxID, OrgTraxID = @OrgTraxID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxCredentialID = @TraxCredentialID";
      // Deletes by the identity key alone, so only TraxCredentialIDCol is bound in
      // AddDeleteParameters.
      _deleteCommandText = "DELETE FROM TraxCredential WHERE TraxCredentialID = @TraxCredentialID";
      // Dictionary keys use the default case-sensitive string comparison, so GetColumn needs the
      // exact spelling of the constants.
      ColumnsDict[TraxCredential.C_TRAXCREDENTIALID] = TraxCredentialIDCol;
      ColumnsDict[TraxCredential.C_CREDENTIALXML] = CredentialXmlCol;
      ColumnsDict[TraxCredential.C_ISSUEDATE] = IssueDateCol;
      ColumnsDict[TraxCredential.C_EXPIREDATE] = ExpireDateCol;
      ColumnsDict[TraxCredential.C_PRINTCOUNT] = PrintCountCol;
      ColumnsDict[TraxCredential.C_STATUSCODE] = StatusCodeCol;
      ColumnsDict[TraxCredential.C_RANK] = RankCol;
      ColumnsDict[TraxCredential.C_HIREDATE] = HireDateCol;
      ColumnsDict[TraxCredential.C_TERMINATIONDATE] = TerminationDateCol;
      ColumnsDict[TraxCredential.C_VERSION] = VersionCol;
      ColumnsDict[TraxCredential.C_TRAXID] = TraxIDCol;
      ColumnsDict[TraxCredential.C_ORGTRAXID] = OrgTraxIDCol;
      ColumnsDict[TraxCredential.C_ROWID] = RowIDCol;
      ColumnsDict[TraxCredential.C_ROWCREATED] = RowCreatedCol;
      ColumnsDict[TraxCredential.C_ROWVERSION] = RowVersionCol;
      ColumnsDict[TraxCredential.C_ROWSTATUS] = RowStatusCol;
    }

    /// <summary>
    /// Gets a column by its name.
    /// </summary>
    public static Column GetColumn(string name)
    {
      // TryGetValue leaves c at null when the name is not a key, so unknown names return null
      // rather than throwing.
      Column c;
      ColumnsDict.TryGetValue(name, out c);
      return c;
    }
    #endregion

    #region SQL Commands
    private static readonly string _selectCommandText;
    private static readonly string _insertCommandText;
    private static readonly string _updateCommandText;
    private static readonly string _deleteCommandText;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    public TraxCredentialTable()
      : base(_model, _tableName)
    {
      // Each instance gets the shared static metadata and SQL text through the base-class
      // properties before any rows exist.
      IdentityColumn = _identityColumn;
      PrimaryKeyColumns = _primaryKeyColumns;
      Columns = ColumnsDict;
      SelectCommandText = _selectCommandText;
      InsertCommandText = _insertCommandText;
      UpdateCommandText = _updateCommandText;
      DeleteCommandText = _deleteCommandText;
      // DataColumns are added in ColumnIndex order so positional access and the SELECT results
      // line up.
      _table.Columns.Add(new DataColumn(TraxCredential.C_TRAXCREDENTIALID, typeof(Int32)));
      _table.Columns.Add(new DataColumn(TraxCredential.C_CREDENTIALXML, typeof(String)));
      // DateTimeMode Utc makes the DataTable hold this column's values as UTC; the same setting is
      // used for every DateTime column.
      _table.Columns.Add(new DataColumn(TraxCredential.C_ISSUEDATE, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
      _table.Columns.Add(new DataColumn(TraxCredential.C_EXPIREDATE, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
      _table.Columns.Add(new DataColumn(TraxCredential.C_PRINTCOUNT, typeof(Int32)));
      _table.Columns.Add(new DataColumn(TraxCredential.C_STATUSCODE, typeof(String)));
      _table.Columns.Add(new DataColumn(TraxCredential.C_RANK, typeof(String)));
      _table.Columns.Add(new DataColumn(TraxCredential.C_HIREDATE, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
      _table.Columns.Add(new DataColumn(TraxCredential.C_TERMINATIONDATE, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
      _table.Columns.Add(new DataColumn(TraxCredential.C_VERSION, typeof(String)));
      _table.Columns.Add(new DataColumn(TraxCredential.C_TRAXID, typeof(Int32)));
      _table.Columns.Add(new DataColumn(TraxCredential.C_ORGTRAXID, typeof(Int32)));
      _table.Columns.Add(new DataColumn(TraxCredential.C_ROWID, typeof(Guid)));
      _table.Columns.Add(new DataColumn(TraxCredential.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
      _table.Columns.Add(new DataColumn(TraxCredential.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
      _table.Columns.Add(new DataColumn(TraxCredential.C_ROWSTATUS, typeof(String)));
    }

    /// <summary>
    /// Creates an empty TraxCredentialRow.
    /// </summary>
    public TraxCredential NewRow()
    {
      // The DataRow is created detached from the table; it only becomes part of the table when
      // passed to Add, as AddNewRow does.
      DataRow r = _table.NewRow();
      return new TraxCredential(this, r);
    }

    /// <summary>
    /// Creates a TraxCredentialRow and adds it to the _table collection.
    /// </summary>
    public TraxCredential AddNewRow()
    {
      // Creates the detached row and attaches it via the base Add, so the caller can set fields on
      // a row the table already tracks.
      TraxCredential r = NewRow();
      Add(r);
      return r;
    }

    /// <summary>
    /// A strongly typed indexer to get data
    /// </summary>
    /// <param name="idx">An index into the DataTable</param>
    /// <returns>A TraxCredentialRow object</returns>
    public TraxCredential this[int idx]
    {
      get
      {
        // Wraps the DataRow in a new TraxCredential on each access; an out-of-range idx throws
        // from the DataRowCollection.
        DataRow r = DataTable.Rows[idx];
        TraxCredential trax = new TraxCredential(this, r);
        return trax;
      }
    }
    #endregion

    #region Accessor Methods

    /// <summary>
    /// Selects a TraxCredentialRow by its primary key.
    /// </summary>
    /// <returns>A TraxCredentialRow object or null if not found</returns>
    public TraxCredential SelectByPk(int TraxCredentialID)
    {
      TraxCredential row = null;
      // Filters only rows already loaded into the DataTable and does not query the database.
      DataRow[] drs = DataTable.Select(string.Format("TraxCredentialID = '{0}'", TraxCredentialID));
      // A row is returned only when exactly one loaded row matches; zero or several matches both
      // yield null.
      if (drs != null && drs.Length == 1)
        row = new TraxCredential(this, drs[0]);
      return row;
    }
    #endregion

    #region Parameter Bindings
    /// <summary>
    /// Adds and binds parameters for the TraxCredentialRow table's insert operation.
    /// </summary>
    /// <param name="command">The DbCommand object to add parameters to</param>
    /// <param name="conn">A DbConnection object</param>
    protected override void AddInsertParameters(DbCommand command, DbConnection conn)
    {
      // Binding order matches the placeholders in the INSERT text, and the identity column is not
      // bound.
      AddParameter(command, CredentialXmlCol);
      AddParameter(command, IssueDateCol);
      AddParameter(command, ExpireDateCol);
      AddParameter(command, PrintCountCol);
      AddParameter(command, StatusCodeCol);
      AddParameter(command, RankCol);
      AddParameter(command, HireDateCol);
      AddParameter(command, TerminationDateCol);
      AddParameter(command, VersionCol);
      AddParameter(command, TraxIDCol);
      AddParameter(command, OrgTraxIDCol);
      AddParameter(command, RowIDCol);
      AddParameter(command, RowCreatedCol);
      AddParameter(command, RowVersionCol);
      AddParameter(command, RowStatusCol);
    }

    /// <summary>
    /// Adds and binds parameters for the TraxCredentialRow table's update operation.
    /// </summary>
    /// <param name="command">The DbCommand object to add parameters to</param>
    /// <param name="conn">A DbConnection object</param>
    protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
    {
      AddParameter(command, CredentialXmlCol);
      AddParameter(command, IssueDateCol);
      AddParameter(command, ExpireDateCol);
      AddParameter(command, PrintCountCol);
      AddParameter(command, StatusCodeCol);
      AddParameter(command, RankCol);
      AddParameter(command, HireDateCol);
      AddParameter(command, TerminationDateCol);
      AddParameter(command, VersionCol);
      AddParameter(command, TraxIDCol);
      AddParameter(command, OrgTraxIDCol);
      AddParameter(command, RowIDCol);
      AddParameter(command, RowCreatedCol);
      AddParameter(command, RowVersionCol);
      AddParameter(command, RowStatusCol);
      // The key is bound last to satisfy the WHERE clause of the UPDATE text.
      AddParameter(command, TraxCredentialIDCol);
    }

    /// <summary>
    /// Adds and binds parameters for the TraxCredentialRow table's delete operation.
    /// </summary>
    /// <param name="command">The DbCommand object to add parameters to</param>
    /// <param name="conn">A DbConnection object</param>
    protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
    {
      AddParameter(command, TraxCredentialIDCol);
    }
    #endregion

    #region Extended Properties and Methods

    #region Nested type: TypedReadOnlyTableWrapper

    /// <summary>
    /// Exposes the loaded rows as an IList of TraxCredential; reads wrap the DataRow at the index
    /// and the setter calls NotSupported.
    /// </summary>
    private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxCredential>
    {
      public TypedReadOnlyTableWrapper(Table table)
        : base(table)
      {
      }

      public override TraxCredential this[int index]
      {
        get { return new TraxCredential(Table, Table.DataTable.Rows[index]); }
        set { NotSupported(); }
      }
    }

    #endregion

    /// <summary>
    /// A strongly typed read-only list of the rows
    /// </summary>
    /// <returns>A list of TraxCredential objects</returns>
    public IList<TraxCredential> Rows
    {
      // A new wrapper is created on each access, so Rows.Count reflects the DataTable's current
      // rows.
      get { return new TypedReadOnlyTableWrapper(this); }
    }

    #region Fill Methods
    /// <summary>
    /// Populates a DataTably based on the PrimaryKey
    /// </summary>
    public void FillByPk(int TraxCredentialID)
    {
      // The parameter is built from the column descriptor, and its Clause supplies the condition
      // placed after WHERE.
      Parameter parm = new Parameter(TraxCredentialIDCol, TraxCredentialID);
      AddSelectParameter(parm);
      SelectWhereText = string.Format(" WHERE {0}", parm.Clause);
      Fill();
    }

    /// <summary>
    /// Populates a DataTable based on a foreign key ByOrganizationID
    /// </summary>
    public void FillByOrganizationID(int orgTraxID)
    {
      // Clears first so the table ends up holding only rows whose OrgTraxID matches the argument.
      Clear();
      Parameter parm = new Parameter(OrgTraxIDCol, orgTraxID);
      AddSelectParameter(parm);
      SelectWhereText = string.Format(" WHERE {0}", parm.Clause);
      Fill();
    }

    /// <returns>A TraxCredential instance if found</returns>
    public TraxCredential FillByTraxID(int traxID)
    {
      Clear();
      // Built from the column name, a data type, the value and an explicit placeholder rather than
      // from TraxIDCol.
      Parameter parm = new Parameter(TraxCredential.C_TRAXID, Parameter.DataType.Int32, traxID, "@TraxID");
      AddSelectParameter(parm);
      SelectWhereText = string.Format(" WHERE {0}", parm.Clause);
      Fill();
      // return the first row if any
      return (DataTable.Rows.Count > 0) ? this[0] : null;
    }

    public void FillByTraxID(int[] traxIDs)
    {
      Clear();
      // Builds an IN-list condition on TraxID from the array.
      string condition = DataUtility.ArrayToSQLInString<int>(TraxCredential.C_TRAXID, traxIDs);
      // When the helper returns null or empty, no query runs and the table stays cleared.
      if (!string.IsNullOrEmpty(condition))
      {
        SelectWhereText = string.Format(" WHERE {0}", condition);
        Fill();
      }
    }

    public TraxCredential SelectByLk(int traxID, int orgTraxID)
    {
      TraxCredential row = null;
      // Filters loaded rows in memory; for traxID 5 and orgTraxID 7 the filter text is "TraxID = 5
      // AND OrgTraxID = 7 ".
      DataRow[] drs = DataTable.Select(string.Format(
        "{0} = {1} AND {2} = {3} ", 
        TraxCredential.C_TRAXID, traxID,
        TraxCredential.C_ORGTRAXID, orgTraxID));
      // Unlike SelectByPk, any number of matches above zero is accepted and the first one is
      // returned.
      if (drs != null && drs.Length > 0)
        row = new TraxCredential(this, drs[0]);
      return row;
    }

    public TraxCredential FillByLk(int traxID, int orgTraxID)
    {
      // Clears, binds both key parts and joins their clauses with AND, then returns the first
      // loaded row or null.
      Clear();
      Parameter parm1 = new Parameter(TraxCredential.C_TRAXID, Parameter.DataType.Int32, traxID, "@TraxID");
      Parameter parm2 = new Parameter(TraxCredential.C_ORGTRAXID, Parameter.DataType.Int32, orgTraxID, "@OrgTraxID");
      AddSelectParameter(parm1);
      AddSelectParameter(parm2);
      SelectWhereText = string.Format(" WHERE {0} AND {1}", parm1.Clause, parm2.Clause);
      Fill();
      // return the first row if any
      return (DataTable.Rows.Count > 0) ? this[0] : null;
    }
    #endregion

    /// <summary>
    /// Clears the table and loads any existing row for the TraxID and OrgTraxID pair, reusing it if
    /// found or adding a new row otherwise. It then assigns every field from the arguments and
    /// calls Update once.
    /// </summary>
    public TraxCredential AddTraxCredential(
      int traxCredentialID, 
      string credentialXml,
      DateTime issueDate, 
      DateTime expireDate, 
      int printCount,
      string statusCode, 
      string rank, 
      DateTime hireDate, 
      DateTime terminationDate,
      string version, 
      int traxID, 
      int orgTraxID)
    {
      // population always replaces the table content
      DataTable.Clear();
      // find out if this version is already recorded
      FillByLk(traxID, orgTraxID);
      TraxCredential cred;
      // Rows reads the table after FillByLk, so the count is the number of rows matching the pair.
      if (Rows.Count > 0)
      {
        cred = this[0];
      }
      else
      {
        // A new row is attached to the table before its fields are set, so Update sees it as a
        // pending addition.
        cred = AddNewRow();
        // add a new Trax id as well
        TraxTable traxTable = new TraxTable();
        // The Trax table shares this table's transaction, so the call below runs inside the same
        // transaction as this table's Update.
        traxTable.Transaction = this.Transaction;
        cred.TraxID = traxTable.GetNewTrax(TraxType.Qualification, null, false).TraxID;
      }
      cred.CredentialXml = credentialXml;
      cred.IssueDate = issueDate;
      cred.ExpireDate = expireDate;
      cred.PrintCount = printCount;
      cred.StatusCode = statusCode;
      cred.Rank = rank;
      cred.HireDate = hireDate;
      cred.TerminationDate = terminationDate;
      cred.Version = version;
      cred.TraxID = traxID;
      cred.OrgTraxID = orgTraxID;
      // Called once after every field is set, so the reused or new row is persisted with all its
      // values in one step.
      Update();
      return cred;
    }

    /// <summary>
    /// Same lookup-or-add flow as AddTraxCredential, but only IssueDate, PrintCount, TraxID and
    /// OrgTraxID are assigned.
    /// </summary>
    public TraxCredential AddTraxCredentialForEquipment(DateTime issueDate, int printCount, int traxID, int orgTraxID)
    {
      // population always replaces the table content
      DataTable.Clear();
      // find out if this version is already recorded
      FillByLk(traxID, orgTraxID);
      TraxCredential cred;
      if (Rows.Count > 0)
      {
        cred = this[0];
      }
      else
      {
        cred = AddNewRow();
        // add a new Trax id as well
        TraxTable traxTable = new TraxTable();
        traxTable.Transaction = this.Transaction;
        cred.TraxID = traxTable.GetNewTrax(TraxType.Qualification, null, false).TraxID;
      }
      // Columns not assigned here keep their loaded values on a reused row and stay unset on a new
      // row.
      cred.IssueDate = issueDate;
      cred.PrintCount = printCount;
      cred.TraxID = traxID;
      cred.OrgTraxID = orgTraxID;
      Update();
      return cred;
    }
    #endregion
    #endregion
  }
}
