/*
 * Gives typed access to one data row of team records. Each column has a name constant and a
 * property that reads through GetField with a default value and writes through SetField with
 * either a default or the column's maximum length. The parent organization and the parent Trax
 * record are loaded on first read through new table objects that share this row's table
 * transaction, and they are then cached. Qualifications are queried again on every read. IsNew and
 * IsUpdated are plain flags that this class never sets itself.
 */
namespace Elledor.DataAccess.Model.Incident
{
  using System;
  using System.Data;
  using System.Text;

  using Elledor.DataAccess.Common;
  using System.Collections.Generic;

  public class TraxTeam : Row
  {
    public const int DEFAULT_LEVEL = 8;
    public const int DEFAULT_NIMSTYPE = 7;
    /// <summary>
    /// Column names shared by the properties and ToString; each must match a column of the
    /// underlying DataRow.
    /// </summary>
    public static readonly string C_TRAXID  =  "TraxID";
    public static readonly string C_IDENTITYCODE  =  "IdentityCode";
    public static readonly string C_NAME  =  "Name";
    public static readonly string C_NIMSTYPE  =  "NIMSType";
    public static readonly string C_DESIGNATION  =  "Designation";
    public static readonly string C_SUBKIND  =  "SubKind";
    public static readonly string C_LEVEL  =  "Level";
    public static readonly string C_ORGTRAXID  =  "OrgTraxID";
    public static readonly string C_ISACTIVE  =  "IsActive";
    public static readonly string C_ROWID  =  "RowID";
    public static readonly string C_ROWCREATED  =  "RowCreated";
    public static readonly string C_ROWVERSION  =  "RowVersion";
    public static readonly string C_ROWSTATUS  =  "RowStatus";

    /// <summary>
    /// Cached parent objects, where null means not yet loaded.
    /// </summary>
    TraxOrganization organization = null;
    Trax trax = null;
    bool isNew;
    bool isUpdated;

    #region Constructors

    public TraxTeam(Table table, DataRow row)
      : base(table, row)
    {
      // Writes false into the DataRow itself when the stored value is DBNull, so every later read
      // of IsActive sees a real boolean.
      if (Convert.IsDBNull(row["IsActive"]))
        row["IsActive"] = false;
    }
    #endregion Constructors

    /// <summary>
    /// Set only by callers; nothing in this class reads or changes it.
    /// </summary>
    public bool IsNew
    {
      get { return isNew; }
      set { isNew = value; }
    }
    public bool IsUpdated
    {
      get { return isUpdated; }
      set { isUpdated = value; }
    }

    /// <summary>
    /// Get the qualifications of this team.
    /// </summary>
    public List<TraxQualification> TraxQualifications
    {
      // Builds a fresh qualification table on the same transaction each time, so every read runs a
      // new lookup by TraxID and returns a new list. Nothing is cached, unlike the two parent
      // properties below.
      get
      {
       return
          new TraxQualificationTable { Transaction = Table.Transaction }.
          GetResourceQualifications(TraxID);
      }
    }

    /// <summary>
    /// Parent relationship: Get the parented TraxOrganization.
    /// </summary>
    public TraxOrganization TraxOrganization
    {
      get
      {
        // Loads by OrgTraxID only once. Changing OrgTraxID afterwards does not clear the cache, so
        // the old organization keeps being returned until the setter replaces it.
        if (organization == null)
          organization =
            new TraxOrganizationTable { Transaction = Table.Transaction }.
            FillByPk(OrgTraxID, false);
        return organization;
      }
      set { organization = value; }
    }
    /// <summary>
    /// Parent relationship: Get the parented Trax.
    /// </summary>
    public Trax Trax
    {
      get
      {
        // Keyed by TraxID and cached the same way. There is no setter, so the first loaded value
        // stays for the life of this object.
        if (trax == null)
          trax =
            new TraxTable { Transaction = Table.Transaction }.
            FillByPk(TraxID, false);
        return trax;
      }
    }

    #region Fields
    public int TraxID
    {
      get
      {
        // Int32.MinValue is passed both here and in the setter for every int column. If this value
        // changes, change it on both sides so reads and writes agree.
        return this.GetField<int>(
                   C_TRAXID, 
                   Int32.MinValue);
      } 
      set
      {
        this.SetField<int>(
                       C_TRAXID, 
                       value, 
                       Int32.MinValue);
      }
    }

    public string IdentityCode
    {
      get
      {
        return this.GetField<string>(
                   C_IDENTITYCODE, 
                   String.Empty);
      } 
      set
      {
        // String setters pass the column's maximum length from TraxTeamTable in place of a default
        // value, so the limit follows the table definition.
        this.SetField(
                       C_IDENTITYCODE, 
                       value, 
                       TraxTeamTable.IdentityCodeCol.MaximumLength);
      }
    }

    public string Name
    {
      get
      {
        return this.GetField<string>(
                   C_NAME, 
                   String.Empty);
      } 
      set
      {
        this.SetField(
                       C_NAME, 
                       value, 
                       TraxTeamTable.NameCol.MaximumLength);
      }
    }

    public int NIMSType
    {
      get
      {
        return this.GetField<int>(
                   C_NIMSTYPE, 
                   Int32.MinValue);
      } 
      set
      {
        this.SetField<int>(
                       C_NIMSTYPE, 
                       value, 
                       Int32.MinValue);
      }
    }

    public string Designation
    {
      get
      {
        return this.GetField<string>(
                   C_DESIGNATION, 
                   String.Empty);
      } 
      set
      {
        this.SetField(
                       C_DESIGNATION, 
                       value, 
                       TraxTeamTable.DesignationCol.MaximumLength);
      }
    }

    public string SubKind
    {
      get
      {
        return this.GetField<string>(
                   C_SUBKIND, 
                   String.Empty);
      } 
      set
      {
        this.SetField(
                       C_SUBKIND, 
                       value, 
                       TraxTeamTable.SubKindCol.MaximumLength);
      }
    }

    public int Level
    {
      get
      {
        // Level and NIMSType use the same Int32.MinValue convention as the other int columns, not
        // DEFAULT_LEVEL or DEFAULT_NIMSTYPE.
        return this.GetField<int>(
                   C_LEVEL, 
                   Int32.MinValue);
      } 
      set
      {
        this.SetField<int>(
                       C_LEVEL, 
                       value, 
                       Int32.MinValue);
      }
    }

    public int OrgTraxID
    {
      get
      {
        // Foreign key used by the TraxOrganization property to load the parent.
        return this.GetField<int>(
                   C_ORGTRAXID, 
                   Int32.MinValue);
      } 
      set
      {
        this.SetField<int>(
                       C_ORGTRAXID, 
                       value, 
                       Int32.MinValue);
      }
    }

    public bool IsActive
    {
      get
      {
        return this.GetField<bool>(
                   C_ISACTIVE, 
                   false);
      } 
      set
      {
        // Unlike the int and DateTime setters, no default value is passed here; RowID's setter
        // does the same.
        this.SetField<bool>(
                       C_ISACTIVE, 
                       value);
      }
    }

    /// <summary>
    /// RowID, RowCreated, RowVersion and RowStatus override members of the Row base class and map
    /// them onto this table's own columns.
    /// </summary>
    public override Guid RowID
    {
      get
      {
        return this.GetField<Guid>(
                   C_ROWID, 
                   Guid.Empty);
      } 
      set
      {
        this.SetField<Guid>(
                       C_ROWID, 
                       value);
      }
    }

    public override DateTime RowCreated
    {
      get
      {
        return this.GetField<DateTime>(
                   C_ROWCREATED, 
                   DateTime.MinValue);
      } 
      set
      {
        // DateTime.MinValue is passed on both the read and the write side, as with the int
        // columns.
        this.SetField<DateTime>(
                       C_ROWCREATED, 
                       value, 
                       DateTime.MinValue);
      }
    }

    public override DateTime RowVersion
    {
      get
      {
        return this.GetField<DateTime>(
                   C_ROWVERSION, 
                   DateTime.MinValue);
      } 
      set
      {
        this.SetField<DateTime>(
                       C_ROWVERSION, 
                       value, 
                       DateTime.MinValue);
      }
    }

    public override string RowStatus
    {
      get
      {
        return this.GetField<string>(
                   C_ROWSTATUS, 
                   String.Empty);
      } 
      set
      {
        this.SetField(
                       C_ROWSTATUS, 
                       value, 
                       TraxTeamTable.RowStatusCol.MaximumLength);
      }
    }
    #endregion Fields

    public override string ToString()
    {
      // Builds one line of " | "-separated name=value pairs in column order, for example "TraxTeam
      // Row | TraxID=5 | IdentityCode=…". Each value comes through its getter, so absent values
      // print as the getter's default.
      StringBuilder sb = new StringBuilder();
      sb.Append("TraxTeam Row");
      sb.Append( " | " + C_TRAXID + "=");
      sb.Append(TraxID);
      sb.Append( " | " + C_IDENTITYCODE + "=");
      sb.Append(IdentityCode);
      sb.Append( " | " + C_NAME + "=");
      sb.Append(Name);
      sb.Append( " | " + C_NIMSTYPE + "=");
      sb.Append(NIMSType);
      sb.Append( " | " + C_DESIGNATION + "=");
      sb.Append(Designation);
      sb.Append( " | " + C_SUBKIND + "=");
      sb.Append(SubKind);
      sb.Append( " | " + C_LEVEL + "=");
      sb.Append(Level);
      sb.Append( " | " + C_ORGTRAXID + "=");
      sb.Append(OrgTraxID);
      sb.Append( " | " + C_ISACTIVE + "=");
      sb.Append(IsActive);
      sb.Append( " | " + C_ROWID + "=");
      sb.Append(RowID);
      sb.Append( " | " + C_ROWCREATED + "=");
      sb.Append(RowCreated);
      sb.Append( " | " + C_ROWVERSION + "=");
      sb.Append(RowVersion);
      sb.Append( " | " + C_ROWSTATUS + "=");
      sb.Append(RowStatus);
      return sb.ToString();
    }
  }
}
