namespace Elledor.DataAccess.Model.Incident
{
  using System;
  using System.Data;
  using System.Data.Common;
  using System.Text;
  using Elledor.DataAccess.Common;

  /// <summary>Row for the TraxCredential table</summary>
  public class TraxCredential : Row
  {
    // Column name constants
    public static readonly string C_TRAXCREDENTIALID = "TraxCredentialID";
    /// <summary>
    /// Length limit comes from TraxCredentialTable.CredentialXmlCol (2000), so the column
    /// definition and this setter must stay in step.
    /// </summary>
    public static readonly string C_CREDENTIALXML = "CredentialXml";
    public static readonly string C_ISSUEDATE = "IssueDate";
    public static readonly string C_EXPIREDATE = "ExpireDate";
    public static readonly string C_PRINTCOUNT = "PrintCount";
    public static readonly string C_STATUSCODE = "StatusCode";
    public static readonly string C_RANK = "Rank";
    public static readonly string C_HIREDATE = "HireDate";
    public static readonly string C_TERMINATIONDATE = "TerminationDate";
    public static readonly string C_VERSION = "Version";
    public static readonly string C_TRAXID = "TraxID";
    public static readonly string C_ORGTRAXID = "OrgTraxID";
    public static readonly string C_ROWID = "RowID";
    public static readonly string C_ROWCREATED = "RowCreated";
    public static readonly string C_ROWVERSION = "RowVersion";
    public static readonly string C_ROWSTATUS = "RowStatus";

    #region Public Access Methods
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="table">A TraxCredentialTable instance</param>
    /// <param name="row">A DataRow from the containing table</param>  
    public TraxCredential(Table table, DataRow row) : base(table, row)
    {
    }

    /// <summary>
    /// Property for accessing the TraxCredentialID column
    /// </summary>
    public int TraxCredentialID
    {
      // Int32.MinValue stands for "no value" on every int column here, so a real value of
      // Int32.MinValue cannot be told apart from null.
      get { return GetField<int>(C_TRAXCREDENTIALID, Int32.MinValue); }
      set { SetField(C_TRAXCREDENTIALID, value, Int32.MinValue); }
    }

    /// <summary>
    /// Property for accessing the CredentialXml column
    /// </summary>
    public string CredentialXml
    {
      get { return GetField<string>(C_CREDENTIALXML, string.Empty); }
      set { SetField(C_CREDENTIALXML, value, TraxCredentialTable.CredentialXmlCol.MaximumLength); }
    }

    /// <summary>
    /// Property for accessing the IssueDate column
    /// </summary>
    public DateTime IssueDate
    {
      // DateTime.MinValue is the "no value" marker for all date columns; callers test against it
      // rather than against null.
      get { return GetField<DateTime>(C_ISSUEDATE, DateTime.MinValue); }
      set { SetField(C_ISSUEDATE, value, DateTime.MinValue); }
    }

    /// <summary>
    /// Property for accessing the ExpireDate column
    /// </summary>
    public DateTime ExpireDate
    {
      get { return GetField<DateTime>(C_EXPIREDATE, DateTime.MinValue); }
      set { SetField(C_EXPIREDATE, value, DateTime.MinValue); }
    }

    /// <summary>
    /// Property for accessing the PrintCount column
    /// </summary>
    public int PrintCount
    {
      // PrintCount is declared non-nullable in the table, yet a missing value still reads back as
      // Int32.MinValue.
      get { return GetField<int>(C_PRINTCOUNT, Int32.MinValue); }
      set { SetField(C_PRINTCOUNT, value, Int32.MinValue); }
    }

    /// <summary>
    /// Property for accessing the StatusCode column
    /// </summary>
    public string StatusCode
    {
      get { return GetField<string>(C_STATUSCODE, string.Empty); }
      // StatusCode is capped at 20 characters by StatusCodeCol.
      set { SetField(C_STATUSCODE, value, TraxCredentialTable.StatusCodeCol.MaximumLength); }
    }

    /// <summary>
    /// Property for accessing the Rank column
    /// </summary>
    public string Rank
    {
      get { return GetField<string>(C_RANK, string.Empty); }
      // Rank is capped at 25 characters by RankCol and may be null in the table.
      set { SetField(C_RANK, value, TraxCredentialTable.RankCol.MaximumLength); }
    }

    /// <summary>
    /// Property for accessing the HireDate column
    /// </summary>
    public DateTime HireDate
    {
      get { return GetField<DateTime>(C_HIREDATE, DateTime.MinValue); }
      // HireDate and TerminationDate are nullable; an unset date reads back as DateTime.MinValue.
      set { SetField(C_HIREDATE, value, DateTime.MinValue); }
    }

    /// <summary>
    /// Property for accessing the TerminationDate column
    /// </summary>
    public DateTime TerminationDate
    {
      get { return GetField<DateTime>(C_TERMINATIONDATE, DateTime.MinValue); }
      set { SetField(C_TERMINATIONDATE, value, DateTime.MinValue); }
    }

    /// <summary>
    /// Property for accessing the Version column
    /// </summary>
    public string Version
    {
      get { return GetField<string>(C_VERSION, string.Empty); }
      // Version is capped at 10 characters by VersionCol.
      set { SetField(C_VERSION, value, TraxCredentialTable.VersionCol.MaximumLength); }
    }

    /// <summary>
    /// Property for accessing the TraxID column
    /// </summary>
    public int TraxID
    {
      // TraxID together with OrgTraxID is the lookup key used by SelectByLk and FillByLk.
      get { return GetField<int>(C_TRAXID, Int32.MinValue); }
      set { SetField(C_TRAXID, value, Int32.MinValue); }
    }

    /// <summary>
    /// Property for accessing the OrgTraxID column
    /// </summary>
    public int OrgTraxID
    {
      get { return GetField<int>(C_ORGTRAXID, Int32.MinValue); }
      set { SetField(C_ORGTRAXID, value, Int32.MinValue); }
    }

    /// <summary>
    /// Property for accessing the RowID column
    /// </summary>
    public override Guid RowID
    {
      get { return GetField<Guid>(C_ROWID, Guid.Empty); }
      // RowID has no "no value" marker, unlike the other setters, so Guid.Empty is written as a
      // real value.
      set { SetField(C_ROWID, value); }
    }

    /// <summary>
    /// Property for accessing the RowCreated column
    /// </summary>
    public override DateTime RowCreated
    {
      get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
      set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
    }

    /// <summary>
    /// Property for accessing the RowVersion column
    /// </summary>
    public override DateTime RowVersion
    {
      get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
      set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
    }

    /// <summary>
    /// Property for accessing the RowStatus column
    /// </summary>
    public override string RowStatus
    {
      get { return GetField<string>(C_ROWSTATUS, string.Empty); }
      // RowStatus is a single character, as RowStatusCol sets a length of 1.
      set { SetField(C_ROWSTATUS, value, TraxCredentialTable.RowStatusCol.MaximumLength); }
    }

    /// <summary>
    /// Converts this object to a string representation
    /// </summary>
    /// <returns>String representation of the object</returns>
    public override string ToString()
    {
      // Values are appended as they are, so an unset field shows its marker, for example
      // PrintCount=-2147483648.
      StringBuilder builder = new StringBuilder();
      builder.Append("TraxCredential Row");
      builder.Append(" | " + C_TRAXCREDENTIALID + "=");
      builder.Append(TraxCredentialID);
      builder.Append(" | " + C_CREDENTIALXML + "=");
      builder.Append(CredentialXml);
      builder.Append(" | " + C_ISSUEDATE + "=");
      builder.Append(IssueDate);
      builder.Append(" | " + C_EXPIREDATE + "=");
      builder.Append(ExpireDate);
      builder.Append(" | " + C_PRINTCOUNT + "=");
      builder.Append(PrintCount);
      builder.Append(" | " + C_STATUSCODE + "=");
      builder.Append(StatusCode);
      builder.Append(" | " + C_RANK + "=");
      builder.Append(Rank);
      builder.Append(" | " + C_HIREDATE + "=");
      builder.Append(HireDate);
      builder.Append(" | " + C_TERMINATIONDATE + "=");
      builder.Append(TerminationDate);
      builder.Append(" | " + C_VERSION + "=");
      builder.Append(Version);
      builder.Append(" | " + C_TRAXID + "=");
      builder.Append(TraxID);
      builder.Append(" | " + C_ORGTRAXID + "=");
      builder.Append(OrgTraxID);
      builder.Append(" | " + C_ROWID + "=");
      builder.Append(RowID);
      builder.Append(" | " + C_ROWCREATED + "=");
      builder.Append(RowCreated);
      builder.Append(" | " + C_ROWVERSION + "=");
      builder.Append(RowVersion);
      builder.Append(" | " + C_ROWSTATUS + "=");
      builder.Append(RowStatus);
      return builder.ToString();
    }
    #endregion

  }
}
