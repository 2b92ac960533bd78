/*
 * Maps the LicenseKey database table onto an in-memory DataTable and gives typed access to its
 * rows. Static Column descriptors are collected by name in one shared dictionary. They supply the
 * parameter names and types that the fixed SELECT, INSERT, UPDATE and DELETE texts use as '@'
 * placeholders, and the Add*Parameters overrides attach one parameter per placeholder. Each FillBy
 * method registers its select parameters, builds a WHERE text from their clauses, stores it in
 * SelectWhereText and only then calls Fill. Loaded rows come back as LicenseKey objects that wrap
 * DataRows, through the indexer, the read-only Rows view, or SelectByPk, which searches only rows
 * already loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.License
{
  /// <summary>
  /// Derives from Table. The constructor passes the model and table names to the base class and
  /// then sets the key columns, the column dictionary, the four command texts and the DataTable
  /// schema on the inherited members. The fill methods depend on inherited AddSelectParameter,
  /// SelectWhereText and Fill.
  /// </summary>
  public class LicenseKeyTable : Table
  {
    /// <summary>
    /// The members are listed in the same order as the SELECT column list and as the DataColumns
    /// added in the constructor, so each member's ordinal equals that column's position. For
    /// example, AppName is 1 and is the second selected column and the second DataColumn. A column
    /// added elsewhere must be added here at the same position to keep that match.
    /// </summary>
    public enum dg {
      LicenseKeyID,
      AppName,
      ActivationDays,
      Version,
      Reason,
      Method,
      Licensor,
      Licensee,
      LicenseUser,
      Email,
      ApplicationKey,
      State,
      Hostname,
      CpuID,
      CreateDate,
      ExpireDate,
      MaintenanceExpireDate,
      Term,
      ExpireMsg,
      IDecodeKey,
      AllowICS,
      AllowEMS,
      AllowCompany,
      AllowPIV,
      AllowImage,
      AllowMap,
      LicenseXml,
      CreateUser,
      CreateHostname,
      InvoiceNumber,
      InvoiceDate,
      IsObsolete,
      RowID,
      RowCreated,
      RowVersion,
      RowStatus,
      IvIssuerSerialNum,
      IvIssuer,
      SerialNumber,
      AllowEMSTransport,
      AllowSmartCard,
      AllowBarcode,
      AllowWebOptions,
      };
    
    /// <summary>
    /// Passed to the base constructor together with the table name.
    /// </summary>
    static readonly string _model = "License";
    /// <summary>
    /// The SQL texts below spell the table name literally rather than reading this field, so
    /// renaming the table means changing those strings as well.
    /// </summary>
    static readonly string _tableName = "LicenseKey";
    /// <summary>
    /// The identity column is left out of the INSERT column list and its parameters, so the
    /// database supplies its value. It is used only in the WHERE clauses of UPDATE and DELETE.
    /// </summary>
    static readonly string _identityColumn = LicenseKey.C_LICENSEKEYID;
    /// <summary>
    /// The single-column key that SelectByPk and FillByPk look up. This one array instance is
    /// assigned to every LicenseKeyTable created.
    /// </summary>
    static readonly string[] _primaryKeyColumns = { LicenseKey.C_LICENSEKEYID };

    /// <summary>
    /// Each Column pairs a column name with a type name and the '@' parameter name that the command
    /// texts use. For strings, the fifth argument carries a length such as 50 or 200, and other
    /// types pass 0. The parameter name must stay "@" plus the column name, or the placeholders in
    /// the SQL texts will no longer bind.
    /// </summary>
    internal static readonly Column LicenseKeyIDCol = new Column(LicenseKey.C_LICENSEKEYID, "Int32", "@" + LicenseKey.C_LICENSEKEYID, false, 0, false);
    internal static readonly Column AppNameCol = new Column(LicenseKey.C_APPNAME, "String", "@" + LicenseKey.C_APPNAME, true, 50, false);
    internal static readonly Column ActivationDaysCol = new Column(LicenseKey.C_ACTIVATIONDAYS, "Int32", "@" + LicenseKey.C_ACTIVATIONDAYS, true, 0, false);
    internal static readonly Column VersionCol = new Column(LicenseKey.C_VERSION, "String", "@" + LicenseKey.C_VERSION, true, 50, false);
    internal static readonly Column ReasonCol = new Column(LicenseKey.C_REASON, "String", "@" + LicenseKey.C_REASON, true, 50, false);
    internal static readonly Column MethodCol = new Column(LicenseKey.C_METHOD, "String", "@" + LicenseKey.C_METHOD, true, 50, false);
    internal static readonly Column LicensorCol = new Column(LicenseKey.C_LICENSOR, "String", "@" + LicenseKey.C_LICENSOR, true, 50, false);
    internal static readonly Column LicenseeCol = new Column(LicenseKey.C_LICENSEE, "String", "@" + LicenseKey.C_LICENSEE, true, 50, false);
    internal static readonly Column LicenseUserCol = new Column(LicenseKey.C_LICENSEUSER, "String", "@" + LicenseKey.C_LICENSEUSER, true, 50, false);
    internal static readonly Column EmailCol = new Column(LicenseKey.C_EMAIL, "String", "@" + LicenseKey.C_EMAIL, true, 100, false);
    internal static readonly Column ApplicationKeyCol = new Column(LicenseKey.C_APPLICATIONKEY, "Guid", "@" + LicenseKey.C_APPLICATIONKEY, true, 0, false);
    internal static readonly Column StateCol = new Column(LicenseKey.C_STATE, "String", "@" + LicenseKey.C_STATE, true, 50, false);
    internal static readonly Column HostnameCol = new Column(LicenseKey.C_HOSTNAME, "String", "@" + LicenseKey.C_HOSTNAME, true, 50, false);
    internal static readonly Column CpuIDCol = new Column(LicenseKey.C_CPUID, "String", "@" + LicenseKey.C_CPUID, true, 50, false);
    internal static readonly Column CreateDateCol = new Column(LicenseKey.C_CREATEDATE, "DateTime", "@" + LicenseKey.C_CREATEDATE, true, 0, false);
    internal static readonly Column ExpireDateCol = new Column(LicenseKey.C_EXPIREDATE, "DateTime", "@" + LicenseKey.C_EXPIREDATE, true, 0, false);
    internal static readonly Column MaintenanceExpireDateCol = new Column(LicenseKey.C_MAINTENANCEEXPIREDATE, "DateTime", "@" + LicenseKey.C_MAINTENANCEEXPIREDATE, true, 0, false);
    internal static readonly Column TermCol = new Column(LicenseKey.C_TERM, "Int32", "@" + LicenseKey.C_TERM, true, 0, false);
    internal static readonly Column ExpireMsgCol = new Column(LicenseKey.C_EXPIREMSG, "String", "@" + LicenseKey.C_EXPIREMSG, true, 200, false);
    internal static readonly Column IDecodeKeyCol = new Column(LicenseKey.C_IDECODEKEY, "String", "@" + LicenseKey.C_IDECODEKEY, true, 50, false);
    internal static readonly Column AllowICSCol = new Column(LicenseKey.C_ALLOWICS, "Boolean", "@" + LicenseKey.C_ALLOWICS, true, 0, false);
    internal static readonly Column AllowEMSCol = new Column(LicenseKey.C_ALLOWEMS, "Boolean", "@" + LicenseKey.C_ALLOWEMS, true, 0, false);
    internal static readonly Column AllowCompanyCol = new Column(LicenseKey.C_ALLOWCOMPANY, "Boolean", "@" + LicenseKey.C_ALLOWCOMPANY, true, 0, false);
    internal static readonly Column AllowPIVCol = new Column(LicenseKey.C_ALLOWPIV, "Boolean", "@" + LicenseKey.C_ALLOWPIV, true, 0, false);
    internal static readonly Column AllowImageCol = new Column(LicenseKey.C_ALLOWIMAGE, "Boolean", "@" + LicenseKey.C_ALLOWIMAGE, true, 0, false);
    internal static readonly Column AllowMapCol = new Column(LicenseKey.C_ALLOWMAP, "Boolean", "@" + LicenseKey.C_ALLOWMAP, true, 0, false);
    /// <summary>
    /// LicenseXml is the only column given -1 in the size slot, where every other string column
    /// carries a positive length.
    /// </summary>
    internal static readonly Column LicenseXmlCol = new Column(LicenseKey.C_LICENSEXML, "String", "@" + LicenseKey.C_LICENSEXML, true, -1, false);
    internal static readonly Column CreateUserCol = new Column(LicenseKey.C_CREATEUSER, "String", "@" + LicenseKey.C_CREATEUSER, true, 50, false);
    internal static readonly Column CreateHostnameCol = new Column(LicenseKey.C_CREATEHOSTNAME, "String", "@" + LicenseKey.C_CREATEHOSTNAME, true, 50, false);
    internal static readonly Column InvoiceNumberCol = new Column(LicenseKey.C_INVOICENUMBER, "String", "@" + LicenseKey.C_INVOICENUMBER, true, 50, false);
    internal static readonly Column InvoiceDateCol = new Column(LicenseKey.C_INVOICEDATE, "DateTime", "@" + LicenseKey.C_INVOICEDATE, true, 0, false);
    internal static readonly Column IsObsoleteCol = new Column(LicenseKey.C_ISOBSOLETE, "Boolean", "@" + LicenseKey.C_ISOBSOLETE, true, 0, false);
    internal static readonly Column RowIDCol = new Column(LicenseKey.C_ROWID, "Guid", "@" + LicenseKey.C_ROWID, true, 0, false);
    /// <summary>
    /// RowCreated, RowVersion, RowStatus and LicenseKeyID are the only columns whose fourth
    /// argument is false.
    /// </summary>
    internal static readonly Column RowCreatedCol = new Column(LicenseKey.C_ROWCREATED, "DateTime", "@" + LicenseKey.C_ROWCREATED, false, 0, false);
    internal static readonly Column RowVersionCol = new Column(LicenseKey.C_ROWVERSION, "DateTime", "@" + LicenseKey.C_ROWVERSION, false, 0, false);
    internal static readonly Column RowStatusCol = new Column(LicenseKey.C_ROWSTATUS, "String", "@" + LicenseKey.C_ROWSTATUS, false, 1, false);
    internal static readonly Column IvIssuerSerialNumCol = new Column(LicenseKey.C_IVISSUERSERIALNUM, "String", "@" + LicenseKey.C_IVISSUERSERIALNUM, true, 50, false);
    internal static readonly Column IvIssuerCol = new Column(LicenseKey.C_IVISSUER, "String", "@" + LicenseKey.C_IVISSUER, true, 200, false);
    /// <summary>
    /// SerialNumber carries a length of 8, the value FillBySerialNumber filters on.
    /// </summary>
    internal static readonly Column SerialNumberCol = new Column(LicenseKey.C_SERIALNUMBER, "String", "@" + LicenseKey.C_SERIALNUMBER, true, 8, false);
    internal static readonly Column AllowEMSTransportCol = new Column(LicenseKey.C_ALLOWEMSTRANSPORT, "Boolean", "@" + LicenseKey.C_ALLOWEMSTRANSPORT, true, 0, false);
    internal static readonly Column AllowSmartCardCol = new Column(LicenseKey.C_ALLOWSMARTCARD, "Boolean", "@" + LicenseKey.C_ALLOWSMARTCARD, true, 0, false);
    internal static readonly Column AllowBarcodeCol = new Column(LicenseKey.C_ALLOWBARCODE, "Boolean", "@" + LicenseKey.C_ALLOWBARCODE, true, 0, false);
    internal static readonly Column AllowWebOptionsCol = new Column(LicenseKey.C_ALLOWWEBOPTIONS, "Boolean", "@" + LicenseKey.C_ALLOWWEBOPTIONS, true, 0, false);

    /// <summary>
    /// Filled in the static constructor and keyed by the exact column-name constants. It uses the
    /// default case-sensitive string comparison. It is assigned to every instance's Columns
    /// property, so all tables share this one dictionary object.
    /// </summary>
    internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

    /// <summary>
    /// The column order here must match the DataColumn order added in the constructor and the
    /// ordinals of the enum above. There is no WHERE clause: the fill methods put their filter into
    /// SelectWhereText, and every such text starts with a space because this string ends at the
    /// table name without one.
    /// </summary>
    static readonly string _selectCommandText = "SELECT " + LicenseKey.C_LICENSEKEYID + ", " 
               + LicenseKey.C_APPNAME + ", " 
               + LicenseKey.C_ACTIVATIONDAYS + ", " 
               + LicenseKey.C_VERSION + ", " 
               + LicenseKey.C_REASON + ", " 
               + LicenseKey.C_METHOD + ", " 
               + LicenseKey.C_LICENSOR + ", " 
               + LicenseKey.C_LICENSEE + ", " 
               + LicenseKey.C_LICENSEUSER + ", " 
               + LicenseKey.C_EMAIL + ", " 
               + LicenseKey.C_APPLICATIONKEY + ", " 
               + LicenseKey.C_STATE + ", " 
               + LicenseKey.C_HOSTNAME + ", " 
               + LicenseKey.C_CPUID + ", " 
               + LicenseKey.C_CREATEDATE + ", " 
               + LicenseKey.C_EXPIREDATE + ", " 
               + LicenseKey.C_MAINTENANCEEXPIREDATE + ", " 
               + LicenseKey.C_TERM + ", " 
               + LicenseKey.C_EXPIREMSG + ", " 
               + LicenseKey.C_IDECODEKEY + ", " 
               + LicenseKey.C_ALLOWICS + ", " 
               + LicenseKey.C_ALLOWEMS + ", " 
               + LicenseKey.C_ALLOWCOMPANY + ", " 
               + LicenseKey.C_ALLOWPIV + ", " 
               + LicenseKey.C_ALLOWIMAGE + ", " 
               + LicenseKey.C_ALLOWMAP + ", " 
               + LicenseKey.C_LICENSEXML + ", " 
               + LicenseKey.C_CREATEUSER + ", " 
               + LicenseKey.C_CREATEHOSTNAME + ", " 
               + LicenseKey.C_INVOICENUMBER + ", " 
               + LicenseKey.C_INVOICEDATE + ", " 
               + LicenseKey.C_ISOBSOLETE + ", " 
               + LicenseKey.C_ROWID + ", " 
               + LicenseKey.C_ROWCREATED + ", " 
               + LicenseKey.C_ROWVERSION + ", " 
               + LicenseKey.C_ROWSTATUS + ", " 
               + LicenseKey.C_IVISSUERSERIALNUM + ", " 
               + LicenseKey.C_IVISSUER + ", " 
               + LicenseKey.C_SERIALNUMBER + ", " 
               + LicenseKey.C_ALLOWEMSTRANSPORT + ", " 
               + LicenseKey.C_ALLOWSMARTCARD + ", " 
               + LicenseKey.C_ALLOWBARCODE + ", " 
               + LicenseKey.C_ALLOWWEBOPTIONS + " " 
               + "FROM LicenseKey";
    /// <summary>
    /// Lists every column except the identity, and the VALUES list follows the same order.
    /// AddInsertParameters adds parameters in that same order, so a column added here needs a
    /// matching placeholder and a matching AddParameter call.
    /// </summary>
    static readonly string _insertCommandText = "INSERT INTO LicenseKey(" 
               + LicenseKey.C_APPNAME + ", " 
               + LicenseKey.C_ACTIVATIONDAYS + ", " 
               + LicenseKey.C_VERSION + ", " 
               + LicenseKey.C_REASON + ", " 
               + LicenseKey.C_METHOD + ", " 
               + LicenseKey.C_LICENSOR + ", " 
               + LicenseKey.C_LICENSEE + ", " 
               + LicenseKey.C_LICENSEUSER + ", " 
               + LicenseKey.C_EMAIL + ", " 
               + LicenseKey.C_APPLICATIONKEY + ", " 
               + LicenseKey.C_STATE + ", " 
               + LicenseKey.C_HOSTNAME + ", " 
               + LicenseKey.C_CPUID + ", " 
               + LicenseKey.C_CREATEDATE + ", " 
               + LicenseKey.C_EXPIREDATE + ", " 
               + LicenseKey.C_MAINTENANCEEXPIREDATE + ", " 
               + LicenseKey.C_TERM + ", " 
               + LicenseKey.C_EXPIREMSG + ", " 
               + LicenseKey.C_IDECODEKEY + ", " 
               + LicenseKey.C_ALLOWICS + ", " 
               + LicenseKey.C_ALLOWEMS + ", " 
               + LicenseKey.C_ALLOWCOMPANY + ", " 
               + LicenseKey.C_ALLOWPIV + ", " 
               + LicenseKey.C_ALLOWIMAGE + ", " 
               + LicenseKey.C_ALLOWMAP + ", " 
               + LicenseKey.C_LICENSEXML + ", " 
               + LicenseKey.C_CREATEUSER + ", " 
               + LicenseKey.C_CREATEHOSTNAME + ", " 
               + LicenseKey.C_INVOICENUMBER + ", " 
               + LicenseKey.C_INVOICEDATE + ", " 
               + LicenseKey.C_ISOBSOLETE + ", " 
               + LicenseKey.C_ROWID + ", " 
               + LicenseKey.C_ROWCREATED + ", " 
               + LicenseKey.C_ROWVERSION + ", " 
               + LicenseKey.C_ROWSTATUS + ", " 
               + LicenseKey.C_IVISSUERSERIALNUM + ", " 
               + LicenseKey.C_IVISSUER + ", " 
               + LicenseKey.C_SERIALNUMBER + ", " 
               + LicenseKey.C_ALLOWEMSTRANSPORT + ", " 
               + LicenseKey.C_ALLOWSMARTCARD + ", " 
               + LicenseKey.C_ALLOWBARCODE + ", " 
               + LicenseKey.C_ALLOWWEBOPTIONS + ") " 
               + "VALUES (" 
               + "@" + LicenseKey.C_APPNAME + ", " 
               + "@" + LicenseKey.C_ACTIVATIONDAYS + ", " 
               + "@" + LicenseKey.C_VERSION + ", " 
               + "@" + LicenseKey.C_REASON + ", " 
               + "@" + LicenseKey.C_METHOD + ", " 
               + "@" + LicenseKey.C_LICENSOR + ", " 
               + "@" + LicenseKey.C_LICENSEE + ", " 
               + "@" + LicenseKey.C_LICENSEUSER + ", " 
               + "@" + LicenseKey.C_EMAIL + ", " 
               + "@" + LicenseKey.C_APPLICATIONKEY + ", " 
               + "@" + LicenseKey.C_STATE + ", " 
               + "@" + LicenseKey.C_HOSTNAME + ", " 
               + "@" + LicenseKey.C_CPUID + ", " 
               + "@" + LicenseKey.C_CREATEDATE + ", " 
               + "@" + LicenseKey.C_EXPIREDATE + ", " 
               + "@" + LicenseKey.C_MAINTENANCEEXPIREDATE + ", " 
               + "@" + LicenseKey.C_TERM + ", " 
               + "@" + LicenseKey.C_EXPIREMSG + ", " 
               + "@" + LicenseKey.C_IDECODEKEY + ", " 
               + "@" + LicenseKey.C_ALLOWICS + ", " 
               + "@" + LicenseKey.C_ALLOWEMS + ", " 
               + "@" + LicenseKey.C_ALLOWCOMPANY + ", " 
               + "@" + LicenseKey.C_ALLOWPIV + ", " 
               + "@" + LicenseKey.C_ALLOWIMAGE + ", " 
               + "@" + LicenseKey.C_ALLOWMAP + ", " 
               + "@" + LicenseKey.C_LICENSEXML + ", " 
               + "@" + LicenseKey.C_CREATEUSER + ", " 
               + "@" + LicenseKey.C_CREATEHOSTNAME + ", " 
               + "@" + LicenseKey.C_INVOICENUMBER + ", " 
               + "@" + LicenseKey.C_INVOICEDATE + ", " 
               + "@" + LicenseKey.C_ISOBSOLETE + ", " 
               + "@" + LicenseKey.C_ROWID + ", " 
               + "@" + LicenseKey.C_ROWCREATED + ", " 
               + "@" + LicenseKey.C_ROWVERSION + ", " 
               + "@" + LicenseKey.C_ROWSTATUS + ", " 
               + "@" + LicenseKey.C_IVISSUERSERIALNUM + ", " 
               + "@" + LicenseKey.C_IVISSUER + ", " 
               + "@" + LicenseKey.C_SERIALNUMBER + ", " 
               + "@" + LicenseKey.C_ALLOWEMSTRANSPORT + ", " 
               + "@" + LicenseKey.C_ALLOWSMARTCARD + ", " 
               + "@" + LicenseKey.C_ALLOWBARCODE + ", " 
               + "@" + LicenseKey.C_ALLOWWEBOPTIONS + ")";
    /// <summary>
    /// Overwrites every non-key column, including RowID, RowCreated, RowVersion and RowStatus, and
    /// matches the row only by LicenseKeyID. AddUpdateParameters therefore adds the key parameter
    /// after all the SET parameters.
    /// </summary>
    static readonly string _updateCommandText = "UPDATE LicenseKey SET " 
               + LicenseKey.C_APPNAME + " = @" + LicenseKey.C_APPNAME + ", " 
               + LicenseKey.C_ACTIVATIONDAYS + " = @" + LicenseKey.C_ACTIVATIONDAYS + ", " 
               + LicenseKey.C_VERSION + " = @" + LicenseKey.C_VERSION + ", " 
               + LicenseKey.C_REASON + " = @" + LicenseKey.C_REASON + ", " 
               + LicenseKey.C_METHOD + " = @" + LicenseKey.C_METHOD + ", " 
               + LicenseKey.C_LICENSOR + " = @" + LicenseKey.C_LICENSOR + ", " 
               + LicenseKey.C_LICENSEE + " = @" + LicenseKey.C_LICENSEE + ", " 
               + LicenseKey.C_LICENSEUSER + " = @" + LicenseKey.C_LICENSEUSER + ", " 
               + LicenseKey.C_EMAIL + " = @" + LicenseKey.C_EMAIL + ", " 
               + LicenseKey.C_APPLICATIONKEY + " = @" + LicenseKey.C_APPLICATIONKEY + ", " 
               + LicenseKey.C_STATE + " = @" + LicenseKey.C_STATE + ", " 
               + LicenseKey.C_HOSTNAME + " = @" + LicenseKey.C_HOSTNAME + ", " 
               + LicenseKey.C_CPUID + " = @" + LicenseKey.C_CPUID + ", " 
               + LicenseKey.C_CREATEDATE + " = @" + LicenseKey.C_CREATEDATE + ", " 
               + LicenseKey.C_EXPIREDATE + " = @" + LicenseKey.C_EXPIREDATE + ", " 
               + LicenseKey.C_MAINTENANCEEXPIREDATE + " = @" + LicenseKey.C_MAINTENANCEEXPIREDATE + ", " 
               + LicenseKey.C_TERM + " = @" + LicenseKey.C_TERM + ", " 
               + LicenseKey.C_EXPIREMSG + " = @" + LicenseKey.C_EXPIREMSG + ", " 
               + LicenseKey.C_IDECODEKEY + " = @" + LicenseKey.C_IDECODEKEY + ", " 
               + LicenseKey.C_ALLOWICS + " = @" + LicenseKey.C_ALLOWICS + ", " 
               + LicenseKey.C_ALLOWEMS + " = @" + LicenseKey.C_ALLOWEMS + ", " 
               + LicenseKey.C_ALLOWCOMPANY + " = @" + LicenseKey.C_ALLOWCOMPANY + ", " 
               + LicenseKey.C_ALLOWPIV + " = @" + LicenseKey.C_ALLOWPIV + ", " 
               + LicenseKey.C_ALLOWIMAGE + " = @" + LicenseKey.C_ALLOWIMAGE + ", " 
               + LicenseKey.C_ALLOWMAP + " = @" + LicenseKey.C_ALLOWMAP + ", " 
               + LicenseKey.C_LICENSEXML + " = @" + LicenseKey.C_LICENSEXML + ", " 
               + LicenseKey.C_CREATEUSER + " = @" + LicenseKey.C_CREATEUSER + ", " 
               + LicenseKey.C_CREATEHOSTNAME + " = @" + LicenseKey.C_CREATEHOSTNAME + ", " 
               + LicenseKey.C_INVOICENUMBER + " = @" + LicenseKey.C_INVOICENUMBER + ", " 
               + LicenseKey.C_INVOICEDATE + " = @" + LicenseKey.C_INVOICEDATE + ", " 
               + LicenseKey.C_ISOBSOLETE + " = @" + LicenseKey.C_ISOBSOLETE + ", " 
               + LicenseKey.C_ROWID + " = @" + LicenseKey.C_ROWID + ", " 
               + LicenseKey.C_ROWCREATED + " = @" + LicenseKey.C_ROWCREATED + ", " 
               + LicenseKey.C_ROWVERSION + " = @" + LicenseKey.C_ROWVERSION + ", " 
               + LicenseKey.C_ROWSTATUS + " = @" + LicenseKey.C_ROWSTATUS + ", " 
               + LicenseKey.C_IVISSUERSERIALNUM + " = @" + LicenseKey.C_IVISSUERSERIALNUM + ", " 
               + LicenseKey.C_IVISSUER + " = @" + LicenseKey.C_IVISSUER + ", " 
               + LicenseKey.C_SERIALNUMBER + " = @" + LicenseKey.C_SERIALNUMBER + ", " 
               + LicenseKey.C_ALLOWEMSTRANSPORT + " = @" + LicenseKey.C_ALLOWEMSTRANSPORT + ", " 
               + LicenseKey.C_ALLOWSMARTCARD + " = @" + LicenseKey.C_ALLOWSMARTCARD + ", " 
               + LicenseKey.C_ALLOWBARCODE + " = @" + LicenseKey.C_ALLOWBARCODE + ", " 
               + LicenseKey.C_ALLOWWEBOPTIONS + " = @" + LicenseKey.C_ALLOWWEBOPTIONS + " " 
               + "WHERE " + LicenseKey.C_LICENSEKEYID + " = @" + LicenseKey.C_LICENSEKEYID + "";
    /// <summary>
    /// The column and parameter names are written literally here, so they have to stay equal to
    /// LicenseKey.C_LICENSEKEYID and to LicenseKeyIDCol's parameter name for AddDeleteParameters to
    /// bind.
    /// </summary>
    static readonly string _deleteCommandText = "DELETE FROM LicenseKey WHERE LicenseKeyID = @LicenseKeyID";
    /// <summary>
    /// Despite the argument's name, the value is compared with the ApplicationKey column, not
    /// RowID. This is the only fill method here that calls Clear() with no argument before loading.
    /// </summary>
    public void FillByAppKey(Guid RowID)
    {
      Clear();

      // The two-argument Parameter uses the column's own '@' name. Its Clause then supplies the
      // comparison text appended after WHERE.
      Parameter findParam = new Parameter(ApplicationKeyCol, RowID);
      this.AddSelectParameter(findParam);

      StringBuilder whereTxt = new StringBuilder(" WHERE ");
      whereTxt.Append(findParam.Clause);

      SelectWhereText = whereTxt.ToString();
      this.Fill();
    }

    /// <summary>
    /// Callers get a compiler warning. The query matches Hostname and AppName together and keeps
    /// only rows whose IsObsolete flag equals false.
    /// </summary>
    [Obsolete] 
    public void FillByHostAndAppName(string Hostname, string Appname)
    {
      Parameter hostParam = new Parameter(HostnameCol, Hostname);
      Parameter appParam = new Parameter(AppNameCol, Appname);
      // Every parameter is registered before the WHERE text is built, so each placeholder in the
      // text has a value when Fill runs.
      Parameter findParam = new Parameter(IsObsoleteCol, false);
      this.AddSelectParameter(hostParam);
      this.AddSelectParameter(appParam);
      this.AddSelectParameter(findParam);

      StringBuilder whereTxt = new StringBuilder(" WHERE ");
      whereTxt.Append(hostParam.Clause);
      whereTxt.Append(" AND ");
      whereTxt.Append(appParam.Clause);
      whereTxt.Append(" AND ");
      whereTxt.Append(findParam.Clause);

      SelectWhereText = whereTxt.ToString();
      this.Fill();
    }

    /// <summary>
    /// Loads every row whose Licensee equals the argument. It does not clear the table first.
    /// </summary>
    public void FillByLicensee(string Licensee)
    {
      Parameter findParam = new Parameter(LicenseeCol, Licensee);
      this.AddSelectParameter(findParam);

      StringBuilder whereTxt = new StringBuilder(" WHERE ");
      whereTxt.Append(findParam.Clause);

      SelectWhereText = whereTxt.ToString();
      this.Fill();
    }

    /// <summary>
    /// Loads rows whose CreateDate lies within StartDate..EndDate, both ends inclusive. The AppName
    /// and invoice filters are added only when asked for. AppName must not be null, because Equals
    /// is called on it directly.
    /// </summary>
    public void FillByPeriod(DateTime StartDate, DateTime EndDate, string AppName, string Invoice)
    {
      // Both bounds filter the same column, so they are given distinct parameter names,
      // @CreateDate and @CreateDate2. With one shared name the two values could not be told apart
      // in the command.
      Parameter startParam = new Parameter(CreateDateCol, StartDate, "@CreateDate", Parameter.Operator.GTE);
      Parameter endParam = new Parameter(CreateDateCol, EndDate, "@CreateDate2", Parameter.Operator.LTE);
      Parameter appParam = new Parameter(AppNameCol, AppName);
      Parameter invoiceParam = new Parameter(InvoiceNumberCol, Invoice);
      
      this.AddSelectParameter(startParam);
      this.AddSelectParameter(endParam);

      // The comparison is exact and case-sensitive. "All" turns off the application filter, while
      // "all" would be matched against AppName as a literal value.
      if (AppName.Equals("All") == false)
      {
        this.AddSelectParameter(appParam);
      }
      // A null or empty invoice drops the invoice condition and leaves the date range and the
      // optional AppName.
      if (!String.IsNullOrEmpty(Invoice))
      {
        this.AddSelectParameter(invoiceParam);
      }

      StringBuilder whereTxt = new StringBuilder(" WHERE ");
      whereTxt.Append(startParam.Clause);
      whereTxt.Append(" AND ");
      whereTxt.Append(endParam.Clause);

      // The same two conditions that decided which parameters were added decide which clauses are
      // appended, so parameters and placeholders always agree. For example, (d1, d2, "All", "")
      // gives " WHERE " + start clause + " AND " + end clause and nothing more.
      if (AppName.Equals("All") == false)
      {
        whereTxt.Append(" AND ");
        whereTxt.Append(appParam.Clause);
      }
      if (!String.IsNullOrEmpty(Invoice))
      {
        whereTxt.Append(" AND ");
        whereTxt.Append(invoiceParam.Clause);
      }

      SelectWhereText = whereTxt.ToString();
      this.Fill();
    }

    /// <summary>
    /// Loads all rows for one application name by equality. Any rows already in the table are not
    /// cleared first.
    /// </summary>
    public void FillByAppName(string AppName)
    {
      Parameter findParam = new Parameter(AppNameCol, AppName);
      this.AddSelectParameter(findParam);

      StringBuilder whereTxt = new StringBuilder(" WHERE ");
      whereTxt.Append(findParam.Clause);

      SelectWhereText = whereTxt.ToString();
      this.Fill();
    }

    /// <summary>
    /// Filters on InvoiceNumber equality in the same way as FillByAppName.
    /// </summary>
    public void FillByInvoice(string Invoice)
    {
      Parameter findParam = new Parameter(InvoiceNumberCol, Invoice);
      AddSelectParameter(findParam);

      StringBuilder whereTxt = new StringBuilder(" WHERE ");
      whereTxt.Append(findParam.Clause);

      SelectWhereText = whereTxt.ToString();
      this.Fill();
    }

    /// <summary>
    /// Returns how many rows this call added to the table rather than the total row count. The
    /// argument is handed to the Clear(bool) overload, so the caller chooses between starting fresh
    /// and adding to what is already loaded.
    /// </summary>
    public int FillBySerialNumber(string serialNumber, bool clearTable)
    {
      Clear(clearTable);

      Parameter parameter = new Parameter(SerialNumberCol, serialNumber);
      this.AddSelectParameter(parameter);

      // Builds the same " where <clause>" shape as the other methods through the AppendClause
      // extension. The keyword is in lower case and the builder starts with a capacity of 32.
      SelectWhereText = new StringBuilder(" where ", 32).AppendClause(parameter).ToString();
      // Taken after Clear and before Fill. For example, 3 rows present and 5 after the fill
      // returns 2.
      var rowCount = DataTable.Rows.Count;
      this.Fill();
      return this.DataTable.Rows.Count - rowCount;
    }

    /// <summary>
    /// Static field initializers run before this body, so every Column field already exists when it
    /// is put into the dictionary. Keys use the same constants as the SQL texts, so GetColumn takes
    /// the plain column name.
    /// </summary>
    static LicenseKeyTable()
    {
      ColumnsDict[LicenseKey.C_LICENSEKEYID] = LicenseKeyIDCol;
      ColumnsDict[LicenseKey.C_APPNAME] = AppNameCol;
      ColumnsDict[LicenseKey.C_ACTIVATIONDAYS] = ActivationDaysCol;
      ColumnsDict[LicenseKey.C_VERSION] = VersionCol;
      ColumnsDict[LicenseKey.C_REASON] = ReasonCol;
      ColumnsDict[LicenseKey.C_METHOD] = MethodCol;
      ColumnsDict[LicenseKey.C_LICENSOR] = LicensorCol;
      ColumnsDict[LicenseKey.C_LICENSEE] = LicenseeCol;
      ColumnsDict[LicenseKey.C_LICENSEUSER] = LicenseUserCol;
      ColumnsDict[LicenseKey.C_EMAIL] = EmailCol;
      ColumnsDict[LicenseKey.C_APPLICATIONKEY] = ApplicationKeyCol;
      ColumnsDict[LicenseKey.C_STATE] = StateCol;
      ColumnsDict[LicenseKey.C_HOSTNAME] = HostnameCol;
      ColumnsDict[LicenseKey.C_CPUID] = CpuIDCol;
      ColumnsDict[LicenseKey.C_CREATEDATE] = CreateDateCol;
      ColumnsDict[LicenseKey.C_EXPIREDATE] = ExpireDateCol;
      ColumnsDict[LicenseKey.C_MAINTENANCEEXPIREDATE] = MaintenanceExpireDateCol;
      ColumnsDict[LicenseKey.C_TERM] = TermCol;
      ColumnsDict[LicenseKey.C_EXPIREMSG] = ExpireMsgCol;
      ColumnsDict[LicenseKey.C_IDECODEKEY] = IDecodeKeyCol;
      ColumnsDict[LicenseKey.C_ALLOWICS] = AllowICSCol;
      ColumnsDict[LicenseKey.C_ALLOWEMS] = AllowEMSCol;
      ColumnsDict[LicenseKey.C_ALLOWCOMPANY] = AllowCompanyCol;
      ColumnsDict[LicenseKey.C_ALLOWPIV] = AllowPIVCol;
      ColumnsDict[LicenseKey.C_ALLOWIMAGE] = AllowImageCol;
      ColumnsDict[LicenseKey.C_ALLOWMAP] = AllowMapCol;
      ColumnsDict[LicenseKey.C_LICENSEXML] = LicenseXmlCol;
      ColumnsDict[LicenseKey.C_CREATEUSER] = CreateUserCol;
      ColumnsDict[LicenseKey.C_CREATEHOSTNAME] = CreateHostnameCol;
      ColumnsDict[LicenseKey.C_INVOICENUMBER] = InvoiceNumberCol;
      ColumnsDict[LicenseKey.C_INVOICEDATE] = InvoiceDateCol;
      ColumnsDict[LicenseKey.C_ISOBSOLETE] = IsObsoleteCol;
      ColumnsDict[LicenseKey.C_ROWID] = RowIDCol;
      ColumnsDict[LicenseKey.C_ROWCREATED] = RowCreatedCol;
      ColumnsDict[LicenseKey.C_ROWVERSION] = RowVersionCol;
      ColumnsDict[LicenseKey.C_ROWSTATUS] = RowStatusCol;
      ColumnsDict[LicenseKey.C_IVISSUERSERIALNUM] = IvIssuerSerialNumCol;
      ColumnsDict[LicenseKey.C_IVISSUER] = IvIssuerCol;
      ColumnsDict[LicenseKey.C_SERIALNUMBER] = SerialNumberCol;
      ColumnsDict[LicenseKey.C_ALLOWEMSTRANSPORT] = AllowEMSTransportCol;
      ColumnsDict[LicenseKey.C_ALLOWSMARTCARD] = AllowSmartCardCol;
      ColumnsDict[LicenseKey.C_ALLOWBARCODE] = AllowBarcodeCol;
      ColumnsDict[LicenseKey.C_ALLOWWEBOPTIONS] = AllowWebOptionsCol;
    }

    /// <summary>
    /// TryGetValue leaves col null when the name is missing, so an unknown or differently cased
    /// name returns null instead of throwing.
    /// </summary>
    public static Column GetColumn(string name)
    {
      Column col = null;
      ColumnsDict.TryGetValue(name, out col);
      return col;
    }

    /// <summary>
    /// The command texts set here are the static strings above, shared by all instances. The
    /// Columns property receives the shared dictionary.
    /// </summary>
    public LicenseKeyTable():
      base(_model, _tableName)
    {
      this.IdentityColumn = _identityColumn;
      this.PrimaryKeyColumns = _primaryKeyColumns;
      this.Columns = ColumnsDict;
      this.SelectCommandText = _selectCommandText;
      this.InsertCommandText = _insertCommandText;
      this.UpdateCommandText = _updateCommandText;
      this.DeleteCommandText = _deleteCommandText;

      // Columns are added in SELECT order, with CLR types matching the type names given to each
      // Column: Int32, String, Guid, DateTime or Boolean.
      _table.Columns.Add(new DataColumn(LicenseKey.C_LICENSEKEYID, Type.GetType("System.Int32")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_APPNAME, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_ACTIVATIONDAYS, Type.GetType("System.Int32")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_VERSION, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_REASON, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_METHOD, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_LICENSOR, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_LICENSEE, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_LICENSEUSER, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_EMAIL, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_APPLICATIONKEY, Type.GetType("System.Guid")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_STATE, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_HOSTNAME, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_CPUID, Type.GetType("System.String")));
      // Every DateTime column uses DataSetDateTime.Utc, so the DataTable holds its dates as UTC
      // values.
      _table.Columns.Add(new DataColumn(LicenseKey.C_CREATEDATE, Type.GetType("System.DateTime")) { DateTimeMode = DataSetDateTime.Utc } );
      _table.Columns.Add(new DataColumn(LicenseKey.C_EXPIREDATE, Type.GetType("System.DateTime")) { DateTimeMode = DataSetDateTime.Utc } );
      _table.Columns.Add(new DataColumn(LicenseKey.C_MAINTENANCEEXPIREDATE, Type.GetType("System.DateTime")) { DateTimeMode = DataSetDateTime.Utc } );
      _table.Columns.Add(new DataColumn(LicenseKey.C_TERM, Type.GetType("System.Int32")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_EXPIREMSG, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_IDECODEKEY, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_ALLOWICS, Type.GetType("System.Boolean")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_ALLOWEMS, Type.GetType("System.Boolean")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_ALLOWCOMPANY, Type.GetType("System.Boolean")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_ALLOWPIV, Type.GetType("System.Boolean")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_ALLOWIMAGE, Type.GetType("System.Boolean")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_ALLOWMAP, Type.GetType("System.Boolean")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_LICENSEXML, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_CREATEUSER, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_CREATEHOSTNAME, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_INVOICENUMBER, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_INVOICEDATE, Type.GetType("System.DateTime")) { DateTimeMode = DataSetDateTime.Utc } );
      _table.Columns.Add(new DataColumn(LicenseKey.C_ISOBSOLETE, Type.GetType("System.Boolean")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_ROWID, Type.GetType("System.Guid")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_ROWCREATED, Type.GetType("System.DateTime")) { DateTimeMode = DataSetDateTime.Utc } );
      _table.Columns.Add(new DataColumn(LicenseKey.C_ROWVERSION, Type.GetType("System.DateTime")) { DateTimeMode = DataSetDateTime.Utc } );
      _table.Columns.Add(new DataColumn(LicenseKey.C_ROWSTATUS, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_IVISSUERSERIALNUM, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_IVISSUER, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_SERIALNUMBER, Type.GetType("System.String")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_ALLOWEMSTRANSPORT, Type.GetType("System.Boolean")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_ALLOWSMARTCARD, Type.GetType("System.Boolean")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_ALLOWBARCODE, Type.GetType("System.Boolean")));
      _table.Columns.Add(new DataColumn(LicenseKey.C_ALLOWWEBOPTIONS, Type.GetType("System.Boolean")));
    }

    /// <summary>
    /// DataTable.NewRow creates a row with this table's schema but does not insert it. The returned
    /// LicenseKey is detached until it is passed to Add, as AddNewRow does.
    /// </summary>
    public LicenseKey NewRow()
    {
      DataRow row = _table.NewRow();
      LicenseKey dataRow = new LicenseKey(this, row);
      return dataRow;
    }

    /// <summary>
    /// Creates the wrapped row and adds it to the table in one step, so its fields can be set
    /// afterwards on a row that is already in the table.
    /// </summary>
    public LicenseKey AddNewRow()
    {
      LicenseKey row = this.NewRow();
      this.Add(row);
      return row;
    }

    /// <summary>
    /// Each access builds a new LicenseKey around the stored DataRow. Two reads of the same index
    /// give different wrapper objects that share one row, and an index outside Rows makes DataTable
    /// throw.
    /// </summary>
    public LicenseKey this[int idx]
    {
      get
      {
        DataRow row = this.DataTable.Rows[idx];
        LicenseKey dataRow = new LicenseKey(this, row);
        return dataRow;
      }
    }

    /// <summary>
    /// Searches only rows already loaded into the DataTable, with no database query; FillByPk is
    /// the database counterpart. It returns null unless exactly one row matches. For 42, the filter
    /// expression is "LicenseKeyID = '42'".
    /// </summary>
    public LicenseKey SelectByPk(Int32 LicenseKeyID)
    {
      LicenseKey dataRow = null;
      DataRow[] rows = this.DataTable.Select(string.Format("LicenseKeyID = '{0}'", LicenseKeyID));
      if (rows != null && rows.Length == 1)
        dataRow = new LicenseKey(this, rows[0]);
      return dataRow;
    }

    #region IHasAdapter Members
    /// <summary>
    /// Adds one parameter per INSERT placeholder in the same order as the VALUES list, leaving out
    /// the identity column.
    /// </summary>
    protected override void AddInsertParameters(DbCommand command, DbConnection conn)
    {
      AddParameter(command, AppNameCol);
      AddParameter(command, ActivationDaysCol);
      AddParameter(command, VersionCol);
      AddParameter(command, ReasonCol);
      AddParameter(command, MethodCol);
      AddParameter(command, LicensorCol);
      AddParameter(command, LicenseeCol);
      AddParameter(command, LicenseUserCol);
      AddParameter(command, EmailCol);
      AddParameter(command, ApplicationKeyCol);
      AddParameter(command, StateCol);
      AddParameter(command, HostnameCol);
      AddParameter(command, CpuIDCol);
      AddParameter(command, CreateDateCol);
      AddParameter(command, ExpireDateCol);
      AddParameter(command, MaintenanceExpireDateCol);
      AddParameter(command, TermCol);
      AddParameter(command, ExpireMsgCol);
      AddParameter(command, IDecodeKeyCol);
      AddParameter(command, AllowICSCol);
      AddParameter(command, AllowEMSCol);
      AddParameter(command, AllowCompanyCol);
      AddParameter(command, AllowPIVCol);
      AddParameter(command, AllowImageCol);
      AddParameter(command, AllowMapCol);
      AddParameter(command, LicenseXmlCol);
      AddParameter(command, CreateUserCol);
      AddParameter(command, CreateHostnameCol);
      AddParameter(command, InvoiceNumberCol);
      AddParameter(command, InvoiceDateCol);
      AddParameter(command, IsObsoleteCol);
      AddParameter(command, RowIDCol);
      AddParameter(command, RowCreatedCol);
      AddParameter(command, RowVersionCol);
      AddParameter(command, RowStatusCol);
      AddParameter(command, IvIssuerSerialNumCol);
      AddParameter(command, IvIssuerCol);
      AddParameter(command, SerialNumberCol);
      AddParameter(command, AllowEMSTransportCol);
      AddParameter(command, AllowSmartCardCol);
      AddParameter(command, AllowBarcodeCol);
      AddParameter(command, AllowWebOptionsCol);
    }

    /// <summary>
    /// The SET parameters come first in text order, and LicenseKeyIDCol is added last for the WHERE
    /// clause.
    /// </summary>
    protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
    {
      AddParameter(command, AppNameCol);
      AddParameter(command, ActivationDaysCol);
      AddParameter(command, VersionCol);
      AddParameter(command, ReasonCol);
      AddParameter(command, MethodCol);
      AddParameter(command, LicensorCol);
      AddParameter(command, LicenseeCol);
      AddParameter(command, LicenseUserCol);
      AddParameter(command, EmailCol);
      AddParameter(command, ApplicationKeyCol);
      AddParameter(command, StateCol);
      AddParameter(command, HostnameCol);
      AddParameter(command, CpuIDCol);
      AddParameter(command, CreateDateCol);
      AddParameter(command, ExpireDateCol);
      AddParameter(command, MaintenanceExpireDateCol);
      AddParameter(command, TermCol);
      AddParameter(command, ExpireMsgCol);
      AddParameter(command, IDecodeKeyCol);
      AddParameter(command, AllowICSCol);
      AddParameter(command, AllowEMSCol);
      AddParameter(command, AllowCompanyCol);
      AddParameter(command, AllowPIVCol);
      AddParameter(command, AllowImageCol);
      AddParameter(command, AllowMapCol);
      AddParameter(command, LicenseXmlCol);
      AddParameter(command, CreateUserCol);
      AddParameter(command, CreateHostnameCol);
      AddParameter(command, InvoiceNumberCol);
      AddParameter(command, InvoiceDateCol);
      AddParameter(command, IsObsoleteCol);
      AddParameter(command, RowIDCol);
      AddParameter(command, RowCreatedCol);
      AddParameter(command, RowVersionCol);
      AddParameter(command, RowStatusCol);
      AddParameter(command, IvIssuerSerialNumCol);
      AddParameter(command, IvIssuerCol);
      AddParameter(command, SerialNumberCol);
      AddParameter(command, AllowEMSTransportCol);
      AddParameter(command, AllowSmartCardCol);
      AddParameter(command, AllowBarcodeCol);
      AddParameter(command, AllowWebOptionsCol);
      AddParameter(command, LicenseKeyIDCol);
    }

    protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
    {
      AddParameter(command, LicenseKeyIDCol);
    }
    #endregion
    
    #region ReadOnlyWrappers
    /// <summary>
    /// Gets a wrapped version of the table for read-only access.
    /// </summary>
    public IList<LicenseKey> Rows
    {
      // A new wrapper is created on every get. It reads the table's current rows rather than a
      // copy taken at that moment.
      get { return new TypedReadOnlyTableWrapper(this); }
    }

    /// <summary>
    /// Provides a typed wrapper around an instance of a Table.
    /// </summary>
    private sealed class TypedReadOnlyTableWrapper: ReadOnlyTableWrapper<Elledor.DataAccess.Model.License.LicenseKey>
    {
      /// <summary>
      /// Keeps the table it was given. Each indexer read goes back to that table's DataTable.
      /// </summary>
      public TypedReadOnlyTableWrapper(Table table) : base(table) {}

      public override LicenseKey this[int index]
      {
        get
        {
          // Like the table's own indexer, this builds a fresh LicenseKey around the DataRow at
          // that position on every access.
          return new LicenseKey(this.Table, this.Table.DataTable.Rows[index]);
        }
        // Assigning through the read-only view calls NotSupported instead of changing the table.
        set { NotSupported(); }
      }

    }
    #endregion
    /// <summary>
    /// Loads the row with the given key from the database by equality on LicenseKeyID. Like most
    /// fill methods here, it does not clear rows already loaded.
    /// </summary>
    public void FillByPk(Int32 LicenseKeyID)
    {
      Parameter findParam = new Parameter(LicenseKeyIDCol, LicenseKeyID);
      this.AddSelectParameter(findParam);
      this.SelectWhereText = " WHERE " + findParam.Clause;

      this.Fill();
    }
  }
}
