namespace Elledor.DataAccess.Model.Incident
{
  using System;
  using System.Data;
  using System.Data.Common;
  using System.Text;
  using Elledor.DataAccess.Common;

  /// <summary>Row for the TraxCredentialQual table</summary>
  public class TraxCredentialQual : Row
  {
    // Column name constants
    public static readonly string C_TRAXCREDENTIALQUALID = "TraxCredentialQualID";
    /// <summary>
    /// Foreign key to TraxCredential.TraxCredentialID; the name is the same in both row classes.
    /// </summary>
    public static readonly string C_TRAXCREDENTIALID = "TraxCredentialID";
    public static readonly string C_QUALIFICATIONDEFINITIONID = "QualificationDefinitionID";
    public static readonly string C_ROWID = "RowID";
    public static readonly string C_ROWCREATED = "RowCreated";
    public static readonly string C_ROWVERSION = "RowVersion";
    public static readonly string C_ROWSTATUS = "RowStatus";

    #region Public Access Methods
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="table">A TraxCredentialQualTable instance</param>
    /// <param name="row">A DataRow from the containing table</param>  
    public TraxCredentialQual(Table table, DataRow row) : base(table, row)
    {
    }

    /// <summary>
    /// Property for accessing the TraxCredentialQualID column
    /// </summary>
    public int TraxCredentialQualID
    {
      // Int32.MinValue stands for "no value", the same rule used in TraxCredential.
      get { return GetField<int>(C_TRAXCREDENTIALQUALID, Int32.MinValue); }
      set { SetField(C_TRAXCREDENTIALQUALID, value, Int32.MinValue); }
    }

    /// <summary>
    /// Property for accessing the TraxCredentialID column
    /// </summary>
    public int TraxCredentialID
    {
      get { return GetField<int>(C_TRAXCREDENTIALID, Int32.MinValue); }
      set { SetField(C_TRAXCREDENTIALID, value, Int32.MinValue); }
    }

    /// <summary>
    /// Property for accessing the QualificationDefinitionID column
    /// </summary>
    public int QualificationDefinitionID
    {
      get { return GetField<int>(C_QUALIFICATIONDEFINITIONID, Int32.MinValue); }
      // An unset QualificationDefinitionID reads back as Int32.MinValue, not 0.
      set { SetField(C_QUALIFICATIONDEFINITIONID, value, Int32.MinValue); }
    }

    /// <summary>
    /// Property for accessing the RowID column
    /// </summary>
    public override Guid RowID
    {
      get { return GetField<Guid>(C_ROWID, Guid.Empty); }
      // No "no value" marker is passed, so Guid.Empty is stored as a real value.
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
      // Truncation limit comes from TraxCredentialQualTable.RowStatusCol.
      set { SetField(C_ROWSTATUS, value, TraxCredentialQualTable.RowStatusCol.MaximumLength); }
    }

    /// <summary>
    /// Converts this object to a string representation
    /// </summary>
    /// <returns>String representation of the object</returns>
    public override string ToString()
    {
      StringBuilder builder = new StringBuilder();
      builder.Append("TraxCredentialQual Row");
      builder.Append(" | " + C_TRAXCREDENTIALQUALID + "=");
      builder.Append(TraxCredentialQualID);
      builder.Append(" | " + C_TRAXCREDENTIALID + "=");
      builder.Append(TraxCredentialID);
      builder.Append(" | " + C_QUALIFICATIONDEFINITIONID + "=");
      builder.Append(QualificationDefinitionID);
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
