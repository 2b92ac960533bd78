/*
 * Wraps one DataRow of the Qualification table as typed properties for its ID, code, description,
 * category, kind, type and source code, plus the Row bookkeeping columns. Each string property
 * reads with String.Empty as the default and writes with its column's MaximumLength from
 * QualificationTable. The ID, the DateTime columns and RowID use the same defaults as the other
 * row classes. ToString writes out every column in declaration order.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Model.Incident
{
  /// <summary>
  /// Row handler for Qualification table.
  /// </summary>
  public class Qualification : Row
	{
    #region Constructor(s)
    /// <summary>
    /// Forwards to Row and fills in no column defaults, unlike OAuthClientType.
    /// </summary>
    public Qualification(Table table, System.Data.DataRow row) : base (table, row) {}
    #endregion
    #region Public Properties
    /// <summary>
    /// The C_ constants are the column names used by the accessors and as the labels in ToString.
    /// </summary>
    public static readonly string C_QUALIFICATIONID = "QualificationID";
    public int QualificationID
    {
      get
      {
        // The ID reads and writes with Int32.MinValue as its default.
        return GetField<Int32>(C_QUALIFICATIONID, Int32.MinValue);
      }
      set
      {
        SetField<Int32>(C_QUALIFICATIONID, value, Int32.MinValue);
      }
    }
    public static readonly string C_CODE = "Code";
    public string Code
    {
      get
      {
        return GetField<String>(C_CODE, String.Empty);
      }
      set
      {
        // Code, Description, Category, Kind, Type and SourceCode each take their limit from their
        // own QualificationTable column, so the limits can differ from field to field.
        SetField(C_CODE, value, QualificationTable.CodeCol.MaximumLength);
      }
    }
    public static readonly string C_DESCRIPTION = "Description";
    public string Description
    {
      get
      {
        return GetField<String>(C_DESCRIPTION, String.Empty);
      }
      set
      {
        SetField(C_DESCRIPTION, value, QualificationTable.DescriptionCol.MaximumLength);
      }
    }
    public static readonly string C_CATEGORY = "Category";
    public string Category
    {
      get
      {
        return GetField<String>(C_CATEGORY, String.Empty);
      }
      set
      {
        SetField(C_CATEGORY, value, QualificationTable.CategoryCol.MaximumLength);
      }
    }
    public static readonly string C_KIND = "Kind";
    public string Kind
    {
      get
      {
        return GetField<String>(C_KIND, String.Empty);
      }
      set
      {
        SetField(C_KIND, value, QualificationTable.KindCol.MaximumLength);
      }
    }
    public static readonly string C_TYPE = "Type";
    public string Type
    {
      get
      {
        return GetField<String>(C_TYPE, String.Empty);
      }
      set
      {
        SetField(C_TYPE, value, QualificationTable.TypeCol.MaximumLength);
      }
    }
    public static readonly string C_SOURCECODE = "SourceCode";
    public string SourceCode
    {
      get
      {
        return GetField<String>(C_SOURCECODE, String.Empty);
      }
      set
      {
        SetField(C_SOURCECODE, value, QualificationTable.SourceCodeCol.MaximumLength);
      }
    }
    public static readonly string C_ROWID = "RowID";
    /// <summary>
    /// RowID overrides Row's member and, unlike the other setters, passes no default to SetField.
    /// </summary>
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
        // RowStatus takes its length from QualificationTable.RowStatusCol, not from a shared
        // constant.
        SetField(C_ROWSTATUS, value, QualificationTable.RowStatusCol.MaximumLength);
      }
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// Produces, for example, "Qualification Row | QualificationID=9 | Code=AB | Description=... |
    /// Category=... | Kind=... | Type=... | SourceCode=... | RowID=...", with empty strings printed
    /// as nothing after the equals sign.
    /// </summary>
    public override string ToString()
    {
      StringBuilder returnValue = new StringBuilder();
      returnValue.Append("Qualification Row");
      returnValue.Append(" | " + C_QUALIFICATIONID + "=");
      returnValue.Append(QualificationID);
      returnValue.Append(" | " + C_CODE + "=");
      returnValue.Append(Code);
      returnValue.Append(" | " + C_DESCRIPTION + "=");
      returnValue.Append(Description);
      returnValue.Append(" | " + C_CATEGORY + "=");
      returnValue.Append(Category);
      returnValue.Append(" | " + C_KIND + "=");
      returnValue.Append(Kind);
      returnValue.Append(" | " + C_TYPE + "=");
      returnValue.Append(Type);
      returnValue.Append(" | " + C_SOURCECODE + "=");
      returnValue.Append(SourceCode);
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
