using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
  /// <summary>
  /// TraxPII Data Table Class
  /// </summary>
  public class TraxPIITable : Table
  {
    private static readonly string _model = "Incident";
    private static readonly string _tableName = "TraxPII";
    private static readonly string _identityColumn = "";
    private static readonly string[] _primaryKeyColumns = new string[] { TraxPII.C_TRAXID };
    internal static readonly Column TraxIDCol = new Column(TraxPII.C_TRAXID, "Int32", "@" + TraxPII.C_TRAXID, false, 0, false);
    internal static readonly Column EncryptedDataCol = new Column(TraxPII.C_ENCRYPTEDDATA, "String", "@" + TraxPII.C_ENCRYPTEDDATA, true, 4000, true);
    internal static readonly Column RowIDCol = new Column(TraxPII.C_ROWID, "Guid", "@" + TraxPII.C_ROWID, false, 0, false);
    internal static readonly Column RowCreatedCol = new Column(TraxPII.C_ROWCREATED, "DateTime", "@" + TraxPII.C_ROWCREATED, false, 0, true);
    internal static readonly Column RowVersionCol = new Column(TraxPII.C_ROWVERSION, "DateTime", "@" + TraxPII.C_ROWVERSION, false, 0, true);
    internal static readonly Column RowStatusCol = new Column(TraxPII.C_ROWSTATUS, "String", "@" + TraxPII.C_ROWSTATUS, false, 1, false);
    internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
    private static readonly string _selectCommandText = "SELECT TraxID, EncryptedData, RowID, RowCreated, RowVersion, RowStatus FROM TraxPII";
    private static readonly string _insertCommandText = "INSERT INTO TraxPII(TraxID, EncryptedData, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TraxID, @EncryptedData, @RowID, @RowCreated, @RowVersion, @RowStatus)";
    private static readonly string _updateCommandText = "UPDATE TraxPII SET EncryptedData = @EncryptedData, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxID = @TraxID";
    private static readonly string _deleteCommandText = "DELETE FROM TraxPII WHERE TraxID = @TraxID";

    static TraxPIITable()
    {
      ColumnsDict[TraxPII.C_TRAXID] = TraxIDCol;
      ColumnsDict[TraxPII.C_ENCRYPTEDDATA] = EncryptedDataCol;
      ColumnsDict[TraxPII.C_ROWID] = RowIDCol;
      ColumnsDict[TraxPII.C_ROWCREATED] = RowCreatedCol;
      ColumnsDict[TraxPII.C_ROWVERSION] = RowVersionCol;
      ColumnsDict[TraxPII.C_ROWSTATUS] = RowStatusCol;
    }

    /// <summary>
    /// Enumeration of column names for TraxPII table.
    /// </summary>
    public enum ColumnIndex
    {
      /// <summary>TraxID column</summary>
      TraxID = 0,
      /// <summary>EncryptedData column</summary>
      EncryptedData,
      /// <summary>RowID column</summary>
      RowID,
      /// <summary>RowCreated column</summary>
      RowCreated,
      /// <summary>RowVersion column</summary>
      RowVersion,
      /// <summary>RowStatus column</summary>
      RowStatus
    };

    /// <summary>
    /// Fills a TraxPII Data Table using one or more primary keys
    /// </summary>
    /// <param name="TraxIDs">The primary keys of the rows to load.</param>
    public void FillByPk(params int[] TraxIDs)
    {
      Clear();
      string inStr = DataUtility.ArrayToSQLInString<int>(TraxPII.C_TRAXID, TraxIDs);
      if (!String.IsNullOrEmpty(inStr))
      {
        StringBuilder sb = new StringBuilder();
        sb.Append(" WHERE ");
        sb.Append(inStr);
        SelectWhereText = sb.ToString();
        Fill();
      }
    }

    /// <summary>
    /// Fills a TraxPII Data Table using a primary key
    /// </summary>
    /// <param name="traxID">The primary key of the row to load.</param>
    /// <param name="clearTable">Whether the table contents are cleared before filling.</param>
    /// <returns>The loaded row, or <c>null</c> if no row was added.</returns>
    public TraxPII FillByPk(int traxID, bool clearTable)
    {
      Clear(clearTable);
      Parameter tp = new Parameter(TraxIDCol, traxID);
      AddSelectParameter(tp);
      SelectWhereText = " where " + tp.Clause;
      int rowCount = DataTable.Rows.Count;
      Fill();
      if (DataTable.Rows.Count > rowCount)
        return this[rowCount];
      return null;
    }

    /// <summary>
    /// Try and get a TraxPII record based on traxId. If not present create a new one
    /// </summary>
    /// <param name="traxId">Trax ID associated with this TraxPII record</param>
    /// <param name="pii">Traxpii record</param>
    /// <returns>True if new record was created</returns>
    public bool GetTraxPII(int traxId, out TraxPII pii)
    {
      TraxPII p = FillByPk(traxId, false);
      bool newRow = false;
      if (p == null)
      {
        p = AddNewRow();
        p.TraxID = traxId;
        newRow = true;
      }
      pii = p;
      return newRow;
    }

    public TraxPII AddUpdateTraxPII(int traxID, string addressType, string addressLine1, string addressLine2,
      string addressCity, string addressStateCode, string addressPostalCode, string driverLicenseNumber,
      string driverLicenseStateCode, DateTime driverLicenseIssued, DateTime driverLicenseExpires, string gender, 
      string genderCode, string socialSecurityNumber, string mothersMaidenName, DateTime birthday)
    {
      Clear();
      FillByPk(traxID);
      TraxPII p;
      Elledor.Common.Pii.PersonPii pii;
      if (DataTable.Rows.Count > 0)
      {
        p = this[0];
        pii = p.ReadPiiObject() as Elledor.Common.Pii.PersonPii;
        if (pii == null || pii.PiiObjectType != Elledor.Common.Pii.PiiType.Person)
          pii = new Elledor.Common.Pii.PersonPii();
      }
      else
      {
        p = AddNewRow();
        p.TraxID = traxID;
        pii = new Elledor.Common.Pii.PersonPii();
      }

      pii.Address.AddressType = addressType;
      pii.Address.Lines.Clear();
      pii.Address.Lines.Add(addressLine1);
      pii.Address.Lines.Add(addressLine2);
      pii.Address.City = addressCity;
      pii.Address.StateTerritoryCode = addressStateCode;
      pii.Address.PostalCode = addressPostalCode;

      pii.DriverLicense.Number = driverLicenseNumber;
      pii.DriverLicense.StateCode = driverLicenseStateCode;
      pii.DriverLicense.Issued = driverLicenseIssued;
      pii.DriverLicense.Expires = driverLicenseExpires;

      pii.GenderCode = Elledor.Common.Pii.PiiHelper.ParseGenderCode(genderCode);
      pii.Gender = gender;
      pii.BirthDate = birthday;
      pii.SocialSecurityNumber = socialSecurityNumber;
      pii.MothersMaidenName = mothersMaidenName;

      p.WritePiiObject(pii);

      Update();           

      return p;
    }

    public TraxPII AddUpdateTraxPII(int traxId, Elledor.Common.Pii.PiiObject pii)
    {
      Clear();
      FillByPk(traxId);
      TraxPII p;
      if (DataTable.Rows.Count > 0)
      {
        p = this[0];
      }
      else
      {
        p = AddNewRow();
        p.TraxID = traxId;
      }

      p.WritePiiObject(pii);
      Update();

      return p;
    }

    public override void Copy(DataRow row, DataRow copyRow)
    {
      foreach (Column c in Columns.Values)
      {
        if (!c.Sync)
          continue;
        if (c.Name == Row.C_ROWVERSION && IgnoreClientTime) // Keep Version on Server
          continue;
        if (c.Name == Row.C_ROWCREATED && IgnoreClientTime) // Keep Created on Server
          continue;
        if (!copyRow[c.Name].Equals(row[c.Name]))
        {
          if (c.Name != TraxPII.C_ENCRYPTEDDATA)
          {
            copyRow[c.Name] = row[c.Name];
          }
          else if (c.Name == TraxPII.C_ENCRYPTEDDATA)
          {
            if (row[c.Name] == DBNull.Value || ((string)row[c.Name]).Trim().Length < 1)
              continue;
            if (copyRow[c.Name] == DBNull.Value)
            {
              copyRow[c.Name] = row[c.Name];
              continue;
            }

            TraxPII copyDestination = new TraxPII(this, copyRow);
            Elledor.Common.Pii.PiiObject cpi = copyDestination.ReadPiiObject();
            TraxPII copySource = new TraxPII(this, row);
            Elledor.Common.Pii.PiiObject spi = copySource.ReadPiiObject();
            
            if (cpi.PiiObjectType != spi.PiiObjectType)
            {
              copyRow[c.Name] = row[c.Name];
              continue;
            }

            if (cpi is Elledor.Common.Pii.AddressablePiiObject && spi is Elledor.Common.Pii.AddressablePiiObject
              && !((Elledor.Common.Pii.AddressablePiiObject)spi).Address.IsSet)
            {
              Elledor.Common.Pii.IAddress cAddr = ((Elledor.Common.Pii.AddressablePiiObject)cpi).Address;
              Elledor.Common.Pii.IAddress sAddr = ((Elledor.Common.Pii.AddressablePiiObject)spi).Address;
              sAddr.AddressType = cAddr.AddressType;
              sAddr.City = cAddr.City;
              sAddr.CountryCode = cAddr.CountryCode;
              sAddr.PostalCode = cAddr.PostalCode;
              sAddr.StateTerritoryCode = cAddr.StateTerritoryCode;
              sAddr.Lines.Clear();
              foreach (string line in cAddr.Lines) sAddr.Lines.Add(line);
            }
            
            if (cpi.PiiObjectType == Elledor.Common.Pii.PiiType.Organization)
            {
              copyDestination.WritePiiObject(spi);
            }
            else if (cpi.PiiObjectType == Elledor.Common.Pii.PiiType.Person)
            {
              Elledor.Common.Pii.IPersonPii sp = (Elledor.Common.Pii.IPersonPii)spi;
              Elledor.Common.Pii.IPersonPii cp = (Elledor.Common.Pii.IPersonPii)cpi;

              if (sp.BirthDate == DateTime.MinValue)
                sp.BirthDate = cp.BirthDate;
              if (sp.GenderCode == Elledor.Common.Pii.GenderCode.Unknown && cp.GenderCode != sp.GenderCode)
              {
                sp.GenderCode = cp.GenderCode;
                sp.Gender = cp.Gender;
              }

              copyDestination.WritePiiObject(spi);
            }
          }
        }
      }
    }
    /// <summary>
    /// Returns a strongly-typed data column by it's name.
    /// </summary>
    /// <param name="name">The name of the column.</param>
    /// <returns>The requested <c><see cref="Elledor.DataAccess.Common.Column"/></c> or <c>null</c> if no column by
    /// that name exists in the table.</returns>
    public static Column GetColumn(string name)
    {
      Column tmp;
      ColumnsDict.TryGetValue(name, out tmp);
      return tmp;
    }



    /// <summary>
    /// Creates a new table instance, including de table schema.
    /// </summary>
    public TraxPIITable() : base(_model, _tableName)
    {
      IdentityColumn = _identityColumn;
      PrimaryKeyColumns = _primaryKeyColumns;
      Columns = ColumnsDict;
      SelectCommandText = _selectCommandText;
      InsertCommandText = _insertCommandText;
      UpdateCommandText = _updateCommandText;
      DeleteCommandText = _deleteCommandText;

      _table.Columns.Add(new System.Data.DataColumn(TraxPII.C_TRAXID, typeof(int)));
      _table.Columns.Add(new System.Data.DataColumn(TraxPII.C_ENCRYPTEDDATA, typeof(string)));
      _table.Columns.Add(new System.Data.DataColumn(TraxPII.C_ROWID, typeof(Guid)));
      _table.Columns.Add(new System.Data.DataColumn(TraxPII.C_ROWCREATED, typeof(DateTime)){ DateTimeMode = System.Data.DataSetDateTime.Utc });
      _table.Columns.Add(new System.Data.DataColumn(TraxPII.C_ROWVERSION, typeof(DateTime)){ DateTimeMode = System.Data.DataSetDateTime.Utc });
      _table.Columns.Add(new System.Data.DataColumn(TraxPII.C_ROWSTATUS, typeof(string)));
    }

    public TraxPII NewRow()
    {
      DataRow dataRow = _table.NewRow();
      return new TraxPII(this, dataRow);
    }

    public TraxPII AddNewRow()
    {
      TraxPII newRow = NewRow();
      Add(newRow);
      return newRow;
    }

    /// <summary>
    /// Gets a strongly typed data row indexed by position.
    /// </summary>
    public TraxPII this[int idx]
    {
      get
      {
        DataRow dr = DataTable.Rows[idx];
        TraxPII row = new TraxPII(this, dr);
        return row;
      }
    }

    /// <summary>
    /// Finds and returns a strongly typed <c>TraxPII</c> by it's primary key
    /// </summary>
    public TraxPII SelectByPk(int TraxID)
    {
      TraxPII row = null;
      DataRow[] rows = DataTable.Select(String.Format("TraxID = '{0}'", TraxID));
      if (rows != null && rows.Length == 1)
        row = new TraxPII(this, rows[0]);
      return row;
    }

    /// <summary>
    /// Assigns the types and values of the prepared parameters to the <c>DbParameter</c> objects associated with
    /// the specified <c>DbCommand</c>.
    /// </summary>
    /// <param name="command">The <c>DbCommand</c> that will execute the database statement.</param>
    /// <param name="conn">The active <c>DbConnection</c>.</param>
    protected override void AddInsertParameters(System.Data.Common.DbCommand command, DbConnection conn)
    {
      AddParameter(command, TraxIDCol);
      AddParameter(command, EncryptedDataCol);
      AddParameter(command, RowIDCol);
      AddParameter(command, RowCreatedCol);
      AddParameter(command, RowVersionCol);
      AddParameter(command, RowStatusCol);
    }

    /// <summary>
    /// Assigns the types and values of the prepared parameters to the <c>DbParameter</c> objects associated with
    /// the specified <c>DbCommand</c>.
    /// </summary>
    /// <param name="command">The <c>DbCommand</c> that will execute the database statement.</param>
    /// <param name="conn">The active <c>DbConnection</c>.</param>
    protected override void AddUpdateParameters(System.Data.Common.DbCommand command, DbConnection conn)
    {
      AddParameter(command, EncryptedDataCol);
      AddParameter(command, RowIDCol);
      AddParameter(command, RowCreatedCol);
      AddParameter(command, RowVersionCol);
      AddParameter(command, RowStatusCol);
      AddParameter(command, TraxIDCol);
    }

    /// <summary>
    /// Assigns the types and values of the prepared parameters to the <c>DbParameter</c> objects associated with
    /// the specified <c>DbCommand</c>.
    /// </summary>
    /// <param name="command">The <c>DbCommand</c> that will execute the database statement.</param>
    /// <param name="conn">The active <c>DbConnection</c>.</param>
    protected override void AddDeleteParameters(System.Data.Common.DbCommand command, DbConnection conn)
    {
      AddParameter(command, TraxIDCol);
    }

    /// <summary>
    /// Get a Read Only Rows collection of TraxPIIs.
    /// </summary>
    public IList<TraxPII> Rows { get { return new TypedReadOnlyTableWrapper(this); } }
    private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxPII>
    {
      public TypedReadOnlyTableWrapper(Table table) : base(table) { }
      public override TraxPII this[int index]
      {
        get { return new TraxPII(Table, Table.DataTable.Rows[index]); }
        set { ReadOnlyTableWrapper<TraxPII>.NotSupported(); }
      }
    }

    /// <summary>
    /// Fills a TraxPII Data Table using a primary key
    /// </summary>
    /// <param name="TraxID">Unique TraxPII ID</param>
    public void FillByPk(int TraxID)
    {
      Parameter TraxIDParam = new Parameter(TraxIDCol, TraxID);
      AddSelectParameter(TraxIDParam);
      SelectWhereText = " WHERE " + TraxIDParam.Clause;
      Fill();
    }

    /// <summary>
    /// Models the set of relations that govern how one table relates to it's children.
    /// </summary>
    public override Relation[] ForeignRelations
    {
      get
      {
        Relation[] relations = new Relation[]
        {
        };
        return relations;
      }
    }
    /// <summary>
    /// Models the relation that governs how one table relates to it's parent.
    /// </summary>
    public override Relation ParentRelation
    {
      get
      {
        Relation relation = new Relation("PR_TraxPII.TraxID.Trax", new TraxTable(), "Trax", Trax.C_TRAXID, TableName, TraxPII.C_TRAXID, "ToOne",
               "Parent"
        );
        return relation;
      }
    }

    /// <summary>
    /// Models the set of relations that govern how one table relates to it's children.
    /// </summary>
    public override Relation[] ChildRelations
    {
      get
      {
        Relation[] relations = new Relation[]
        {
        };
        return relations;
      }
    }
  }

  /// <summary>
  /// TraxPII Data Row Class
  /// </summary>
  public class TraxPII : Row
  {
    public static readonly string C_TRAXID = "TraxID";
    public static readonly string C_ENCRYPTEDDATA = "EncryptedData";
    public static readonly string C_ROWID = "RowID";
    public static readonly string C_ROWCREATED = "RowCreated";
    public static readonly string C_ROWVERSION = "RowVersion";
    public static readonly string C_ROWSTATUS = "RowStatus";

    public void WritePiiObject(Elledor.Common.Pii.PiiObject obj)
    {
      StringBuilder sb = new StringBuilder();
      using (System.IO.StringWriter stringWriter = new System.IO.StringWriter(sb))
      {
        System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
        settings.Indent = false;
        settings.NewLineOnAttributes = false;
        settings.OmitXmlDeclaration = true;
        using (System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(stringWriter, settings))
        {
          Elledor.Common.Pii.PiiHelper.WritePiiObject(obj, xmlWriter);
        }
        stringWriter.Close();
        EncryptedData = stringWriter.ToString();
      }
    }

    public Elledor.Common.Pii.PiiObject ReadPiiObject()
    {
      Elledor.Common.Pii.PiiObject obj = null;
      if ((EncryptedData).Length > 0)
      {
        using (System.IO.StringReader strReader = new System.IO.StringReader(EncryptedData))
        {
          System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings();
          readerSettings.IgnoreComments = true;
          readerSettings.IgnoreProcessingInstructions = true;
          readerSettings.IgnoreWhitespace = true;
          using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(strReader, readerSettings))
          {
            obj = Elledor.Common.Pii.PiiHelper.ReadPiiObject(xmlReader);
          }
        }
      }
      return obj;
    }

    public void ReadPiiObject(Elledor.Common.Pii.PiiObject piiObj)
    {
      if ((EncryptedData).Length > 0)
      {
        using (System.IO.StringReader strReader = new System.IO.StringReader(EncryptedData))
        {
          System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings();
          readerSettings.IgnoreComments = true;
          readerSettings.IgnoreProcessingInstructions = true;
          readerSettings.IgnoreWhitespace = true;
          using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(strReader, readerSettings))
          {
            piiObj.ReadXml(xmlReader);
          }
        }
      }
    }

    /// <summary>
    /// Creates a new TraxPII Data Row Object
    /// </summary>
    public TraxPII(Table table, DataRow row) : base(table, row) { }

    /// <summary>
    /// This property represents the underlying table column named <c>TraxID</c>.
    /// </summary>
    public Int32 TraxID
    {
      get { return GetField<int>(C_TRAXID, Int32.MinValue); }
      set { SetField(C_TRAXID, value, Int32.MinValue); }
    }
    
    /// <summary>
    /// This property represents the underlying table column named <c>EncryptedData</c>.
    /// </summary>
    public String EncryptedData
    {
      get { return GetField<String>(C_ENCRYPTEDDATA, String.Empty); }
      set { SetField(C_ENCRYPTEDDATA, value, TraxPIITable.EncryptedDataCol.MaximumLength); }
    }
    
    /// <summary>
    /// This property represents the underlying table column named <c>RowID</c>.
    /// </summary>
    public override Guid RowID
    {
      get { return GetField<Guid>(C_ROWID, Guid.Empty); }
      set { SetField(C_ROWID, value); }
    }
    
    /// <summary>
    /// This property represents the underlying table column named <c>RowCreated</c>.
    /// </summary>
    public override DateTime RowCreated
    {
      get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
      set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
    }
    
    /// <summary>
    /// This property represents the underlying table column named <c>RowVersion</c>.
    /// </summary>
    public override DateTime RowVersion
    {
      get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
      set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
    }
    
    /// <summary>
    /// This property represents the underlying table column named <c>RowStatus</c>.
    /// </summary>
    public override String RowStatus
    {
      get { return GetField<String>(C_ROWSTATUS, String.Empty); }
      set { SetField(C_ROWSTATUS, value, TraxPIITable.RowStatusCol.MaximumLength); }
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
      StringBuilder s = new StringBuilder();
      s.Append("TraxPII Row");
      s.Append(" | " + C_TRAXID + "=");
      s.Append(this.TraxID);
      s.Append(" | " + C_ENCRYPTEDDATA + "=");
      s.Append(this.EncryptedData);
      s.Append(" | " + C_ROWID + "=");
      s.Append(this.RowID);
      s.Append(" | " + C_ROWCREATED + "=");
      s.Append(this.RowCreated);
      s.Append(" | " + C_ROWVERSION + "=");
      s.Append(this.RowVersion);
      s.Append(" | " + C_ROWSTATUS + "=");
      s.Append(this.RowStatus);
      return s.ToString();
    }
  }
}
