using Elledor.DataAccess.Common;
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace Elledor.DataAccess.Model.License
{
    //<summary>
    // Базовый класс для LicenseKey, строки таблицы LicenseKey
    //</summary>
    public class LicenseKey : Row
    {
        //<summary>
        // Конструктор: создает объект строки и ассоциирует его с конкретным объектом таблицы
        //</summary>
        public LicenseKey(Table table, DataRow row)
            : base(table, row)
        {
            // * Заполнение полей значениями по умолчанию
            if (Convert.IsDBNull(row["AllowICS"])) row["AllowICS"] = false;
            // The flags are set on the underlying DataRow before any property is read, so these
            // seven never come back as DBNull. In ADO.NET, writing to an unchanged row also marks
            // it Modified, so simply loading a row with null flags leaves it with pending changes.
            if (Convert.IsDBNull(row["AllowEMS"])) row["AllowEMS"] = false;
            if (Convert.IsDBNull(row["AllowCompany"])) row["AllowCompany"] = false;
            if (Convert.IsDBNull(row["AllowPIV"])) row["AllowPIV"] = false;
            if (Convert.IsDBNull(row["AllowImage"])) row["AllowImage"] = false;
            if (Convert.IsDBNull(row["AllowMap"])) row["AllowMap"] = false;
            // Only these seven flags are filled here. AllowEMSTransport, AllowSmartCard,
            // AllowBarcode and AllowWebOptions keep whatever the database returned, and their
            // getters fall back to false.
            if (Convert.IsDBNull(row["IsObsolete"])) row["IsObsolete"] = false;
        }
        //<summary>
        // Имя поля: LicenseKeyID
        //</summary>
        public static readonly string C_LICENSEKEYID = "LicenseKeyID";
        //<summary>
        // Имя поля: AppName
        //</summary>
        public static readonly string C_APPNAME = "AppName";
        //<summary>
        // Имя поля: ActivationDays
        //</summary>
        public static readonly string C_ACTIVATIONDAYS = "ActivationDays";
        //<summary>
        // Имя поля: Version
        //</summary>
        public static readonly string C_VERSION = "Version";
        //<summary>
        // Имя поля: Reason
        //</summary>
        public static readonly string C_REASON = "Reason";
        //<summary>
        // Имя поля: Method
        //</summary>
        public static readonly string C_METHOD = "Method";
        //<summary>
        // Имя поля: Licensor
        //</summary>
        public static readonly string C_LICENSOR = "Licensor";
        //<summary>
        // Имя поля: Licensee
        //</summary>
        public static readonly string C_LICENSEE = "Licensee";
        //<summary>
        // Имя поля: LicenseUser
        //</summary>
        public static readonly string C_LICENSEUSER = "LicenseUser";
        //<summary>
        // Имя поля: Email
        //</summary>
        public static readonly string C_EMAIL = "Email";
        //<summary>
        // Имя поля: ApplicationKey
        //</summary>
        public static readonly string C_APPLICATIONKEY = "ApplicationKey";
        //<summary>
        // Имя поля: State
        //</summary>
        public static readonly string C_STATE = "State";
        //<summary>
        // Имя поля: Hostname
        //</summary>
        public static readonly string C_HOSTNAME = "Hostname";
        //<summary>
        // Имя поля: CpuID
        //</summary>
        public static readonly string C_CPUID = "CpuID";
        //<summary>
        // Имя поля: CreateDate
        //</summary>
        public static readonly string C_CREATEDATE = "CreateDate";
        //<summary>
        // Имя поля: ExpireDate
        //</summary>
        public static readonly string C_EXPIREDATE = "ExpireDate";
        //<summary>
        // Имя поля: MaintenanceExpireDate
        //</summary>
        public static readonly string C_MAINTENANCEEXPIREDATE = "MaintenanceExpireDate";
        //<summary>
        // Имя поля: Term
        //</summary>
        public static readonly string C_TERM = "Term";
        //<summary>
        // Имя поля: ExpireMsg
        //</summary>
        public static readonly string C_EXPIREMSG = "ExpireMsg";
        //<summary>
        // Имя поля: IDecodeKey
        //</summary>
        public static readonly string C_IDECODEKEY = "IDecodeKey";
        //<summary>
        // Имя поля: AllowICS
        //</summary>
        public static readonly string C_ALLOWICS = "AllowICS";
        //<summary>
        // Имя поля: AllowEMS
        //</summary>
        public static readonly string C_ALLOWEMS = "AllowEMS";
        //<summary>
        // Имя поля: AllowCompany
        //</summary>
        public static readonly string C_ALLOWCOMPANY = "AllowCompany";
        //<summary>
        // Имя поля: AllowPIV
        //</summary>
        public static readonly string C_ALLOWPIV = "AllowPIV";
        //<summary>
        // Имя поля: AllowImage
        //</summary>
        public static readonly string C_ALLOWIMAGE = "AllowImage";
        //<summary>
        // Имя поля: AllowMap
        //</summary>
        public static readonly string C_ALLOWMAP = "AllowMap";
        //<summary>
        // Имя поля: LicenseXml
        //</summary>
        public static readonly string C_LICENSEXML = "LicenseXml";
        //<summary>
        // Имя поля: CreateUser
        //</summary>
        public static readonly string C_CREATEUSER = "CreateUser";
        //<summary>
        // Имя поля: CreateHostname
        //</summary>
        public static readonly string C_CREATEHOSTNAME = "CreateHostname";
        //<summary>
        // Имя поля: InvoiceNumber
        //</summary>
        public static readonly string C_INVOICENUMBER = "InvoiceNumber";
        //<summary>
        // Имя поля: InvoiceDate
        //</summary>
        public static readonly string C_INVOICEDATE = "InvoiceDate";
        //<summary>
        // Имя поля: IsObsolete
        //</summary>
        public static readonly string C_ISOBSOLETE = "IsObsolete";
        //<summary>
        // Имя поля: RowID
        //</summary>
        public static readonly string C_ROWID = "RowID";
        //<summary>
        // Имя поля: RowCreated
        //</summary>
        public static readonly string C_ROWCREATED = "RowCreated";
        //<summary>
        // Имя поля: RowVersion
        //</summary>
        public static readonly string C_ROWVERSION = "RowVersion";
        //<summary>
        // Имя поля: RowStatus
        //</summary>
        public static readonly string C_ROWSTATUS = "RowStatus";
        //<summary>
        // Имя поля: IvIssuerSerialNum
        //</summary>
        public static readonly string C_IVISSUERSERIALNUM = "IvIssuerSerialNum";
        //<summary>
        // Имя поля: IvIssuer
        //</summary>
        public static readonly string C_IVISSUER = "IvIssuer";
        //<summary>
        // Имя поля: SerialNumber
        //</summary>
        public static readonly string C_SERIALNUMBER = "SerialNumber";
        //<summary>
        // Имя поля: AllowEMSTransport
        //</summary>
        public static readonly string C_ALLOWEMSTRANSPORT = "AllowEMSTransport";
        //<summary>
        // Имя поля: AllowSmartCard
        //</summary>
        public static readonly string C_ALLOWSMARTCARD = "AllowSmartCard";
        //<summary>
        // Имя поля: AllowBarcode
        //</summary>
        public static readonly string C_ALLOWBARCODE = "AllowBarcode";
        //<summary>
        // Имя поля: AllowWebOptions
        //</summary>
        public static readonly string C_ALLOWWEBOPTIONS = "AllowWebOptions";

        #region Properties
        //<summary>
        // Поле бд: LicenseKeyID
        //</summary>
        public int LicenseKeyID
        {
            // An unsaved or empty key reads as int.MinValue, not zero.
            get { return GetField(C_LICENSEKEYID, int.MinValue); }
            set { SetField(C_LICENSEKEYID, value, int.MinValue); }
        }
        //<summary>
        // Поле бд: AppName
        //</summary>
        public string AppName
        {
            get { return GetField(C_APPNAME, string.Empty); }
            // Each string setter takes its limit from the matching column on LicenseKeyTable.
            // Resizing a column there changes the limit here with no edit to this file.
            set { SetField(C_APPNAME, value, LicenseKeyTable.AppNameCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: ActivationDays
        //</summary>
        public int ActivationDays
        {
            // An empty ActivationDays reads as int.MinValue. Arithmetic on it without a check
            // would produce a large negative day count or overflow.
            get { return GetField(C_ACTIVATIONDAYS, int.MinValue); }
            set { SetField(C_ACTIVATIONDAYS, value, int.MinValue); }
        }
        //<summary>
        // Поле бд: Version
        //</summary>
        public string Version
        {
            get { return GetField(C_VERSION, string.Empty); }
            set { SetField(C_VERSION, value, LicenseKeyTable.VersionCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: Reason
        //</summary>
        public string Reason
        {
            get { return GetField(C_REASON, string.Empty); }
            set { SetField(C_REASON, value, LicenseKeyTable.ReasonCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: Method
        //</summary>
        public string Method
        {
            get { return GetField(C_METHOD, string.Empty); }
            set { SetField(C_METHOD, value, LicenseKeyTable.MethodCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: Licensor
        //</summary>
        public string Licensor
        {
            get { return GetField(C_LICENSOR, string.Empty); }
            set { SetField(C_LICENSOR, value, LicenseKeyTable.LicensorCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: Licensee
        //</summary>
        public string Licensee
        {
            get { return GetField(C_LICENSEE, string.Empty); }
            set { SetField(C_LICENSEE, value, LicenseKeyTable.LicenseeCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: LicenseUser
        //</summary>
        public string LicenseUser
        {
            get { return GetField(C_LICENSEUSER, string.Empty); }
            set { SetField(C_LICENSEUSER, value, LicenseKeyTable.LicenseUserCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: Email
        //</summary>
        public string Email
        {
            get { return GetField(C_EMAIL, string.Empty); }
            set { SetField(C_EMAIL, value, LicenseKeyTable.EmailCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: ApplicationKey
        //</summary>
        public Guid ApplicationKey
        {
            // An empty ApplicationKey reads as Guid.Empty. That is the same value as an unset key,
            // so the two cases look the same to callers.
            get { return (Guid)GetField(C_APPLICATIONKEY, Guid.Empty); }
            set { SetField(C_APPLICATIONKEY, value); }
        }
        //<summary>
        // Поле бд: State
        //</summary>
        public string State
        {
            get { return GetField(C_STATE, string.Empty); }
            set { SetField(C_STATE, value, LicenseKeyTable.StateCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: Hostname
        //</summary>
        public string Hostname
        {
            get { return GetField(C_HOSTNAME, string.Empty); }
            set { SetField(C_HOSTNAME, value, LicenseKeyTable.HostnameCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: CpuID
        //</summary>
        public string CpuID
        {
            get { return GetField(C_CPUID, string.Empty); }
            set { SetField(C_CPUID, value, LicenseKeyTable.CpuIDCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: CreateDate
        //</summary>
        public DateTime CreateDate
        {
            // All the date fields in this class read an empty column as DateTime.MinValue. A check
            // such as ExpireDate < DateTime.Now is therefore true for a key whose expiry was never
            // set.
            get { return GetField(C_CREATEDATE, DateTime.MinValue); }
            set { SetField(C_CREATEDATE, value, DateTime.MinValue); }
        }
        //<summary>
        // Поле бд: ExpireDate
        //</summary>
        public DateTime ExpireDate
        {
            // ExpireDate and MaintenanceExpireDate are independent columns. Nothing here keeps one
            // at or after the other, or after CreateDate.
            get { return GetField(C_EXPIREDATE, DateTime.MinValue); }
            set { SetField(C_EXPIREDATE, value, DateTime.MinValue); }
        }
        //<summary>
        // Поле бд: MaintenanceExpireDate
        //</summary>
        public DateTime MaintenanceExpireDate
        {
            get { return GetField(C_MAINTENANCEEXPIREDATE, DateTime.MinValue); }
            set { SetField(C_MAINTENANCEEXPIREDATE, value, DateTime.MinValue); }
        }
        //<summary>
        // Поле бд: Term
        //</summary>
        public int Term
        {
            // An empty Term reads as int.MinValue, so zero is a distinct stored value.
            get { return GetField(C_TERM, int.MinValue); }
            set { SetField(C_TERM, value, int.MinValue); }
        }
        //<summary>
        // Поле бд: ExpireMsg
        //</summary>
        public string ExpireMsg
        {
            get { return GetField(C_EXPIREMSG, string.Empty); }
            set { SetField(C_EXPIREMSG, value, LicenseKeyTable.ExpireMsgCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: IDecodeKey
        //</summary>
        public string IDecodeKey
        {
            get { return GetField(C_IDECODEKEY, string.Empty); }
            set { SetField(C_IDECODEKEY, value, LicenseKeyTable.IDecodeKeyCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: AllowICS
        //</summary>
        public bool AllowICS
        {
            // The getter default of false matches the value the constructor writes for DBNull, so
            // a missing flag reads the same before and after construction.
            get { return GetField(C_ALLOWICS, false); }
            set { SetField(C_ALLOWICS, value); }
        }
        //<summary>
        // Поле бд: AllowEMS
        //</summary>
        public bool AllowEMS
        {
            get { return GetField(C_ALLOWEMS, false); }
            set { SetField(C_ALLOWEMS, value); }
        }
        //<summary>
        // Поле бд: AllowCompany
        //</summary>
        public bool AllowCompany
        {
            get { return GetField(C_ALLOWCOMPANY, false); }
            set { SetField(C_ALLOWCOMPANY, value); }
        }
        //<summary>
        // Поле бд: AllowPIV
        //</summary>
        public bool AllowPIV
        {
            get { return GetField(C_ALLOWPIV, false); }
            set { SetField(C_ALLOWPIV, value); }
        }
        //<summary>
        // Поле бд: AllowImage
        //</summary>
        public bool AllowImage
        {
            get { return GetField(C_ALLOWIMAGE, false); }
            set { SetField(C_ALLOWIMAGE, value); }
        }
        //<summary>
        // Поле бд: AllowMap
        //</summary>
        public bool AllowMap
        {
            get { return GetField(C_ALLOWMAP, false); }
            set { SetField(C_ALLOWMAP, value); }
        }
        //<summary>
        // Поле бд: LicenseXml
        //</summary>
        public string LicenseXml
        {
            get { return GetField(C_LICENSEXML, string.Empty); }
            // Unlike the other string setters, no maximum length is passed for LicenseXml, so no
            // column limit is applied to this value here.
            set { SetField(C_LICENSEXML, value); }
        }
        //<summary>
        // Поле бд: CreateUser
        //</summary>
        public string CreateUser
        {
            get { return GetField(C_CREATEUSER, string.Empty); }
            set { SetField(C_CREATEUSER, value, LicenseKeyTable.CreateUserCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: CreateHostname
        //</summary>
        public string CreateHostname
        {
            get { return GetField(C_CREATEHOSTNAME, string.Empty); }
            set { SetField(C_CREATEHOSTNAME, value, LicenseKeyTable.CreateHostnameCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: InvoiceNumber
        //</summary>
        public string InvoiceNumber
        {
            get { return GetField(C_INVOICENUMBER, string.Empty); }
            set { SetField(C_INVOICENUMBER, value, LicenseKeyTable.InvoiceNumberCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: InvoiceDate
        //</summary>
        public DateTime InvoiceDate
        {
            // An empty InvoiceDate reads as DateTime.MinValue, the same as the other dates.
            get { return GetField(C_INVOICEDATE, DateTime.MinValue); }
            set { SetField(C_INVOICEDATE, value, DateTime.MinValue); }
        }
        //<summary>
        // Поле бд: IsObsolete
        //</summary>
        public bool IsObsolete
        {
            // IsObsolete is filled with false in the constructor, so an empty column reads as not
            // obsolete.
            get { return GetField(C_ISOBSOLETE, false); }
            set { SetField(C_ISOBSOLETE, value); }
        }
        //<summary>
        // Поле бд: RowID
        //</summary>
        public override Guid RowID
        {
            get { return (Guid)GetField(C_ROWID, Guid.Empty); }
            set { SetField(C_ROWID, value); }
        }
        //<summary>
        // Поле бд: RowCreated
        //</summary>
        public override DateTime RowCreated
        {
            get { return GetField(C_ROWCREATED, DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }
        //<summary>
        // Поле бд: RowVersion
        //</summary>
        public override DateTime RowVersion
        {
            get { return GetField(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }
        //<summary>
        // Поле бд: RowStatus
        //</summary>
        public override string RowStatus
        {
            get { return GetField(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, LicenseKeyTable.RowStatusCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: IvIssuerSerialNum
        //</summary>
        public string IvIssuerSerialNum
        {
            get { return GetField(C_IVISSUERSERIALNUM, string.Empty); }
            set { SetField(C_IVISSUERSERIALNUM, value, LicenseKeyTable.IvIssuerSerialNumCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: IvIssuer
        //</summary>
        public string IvIssuer
        {
            get { return GetField(C_IVISSUER, string.Empty); }
            set { SetField(C_IVISSUER, value, LicenseKeyTable.IvIssuerCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: SerialNumber
        //</summary>
        public string SerialNumber
        {
            get { return GetField(C_SERIALNUMBER, string.Empty); }
            set { SetField(C_SERIALNUMBER, value, LicenseKeyTable.SerialNumberCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: AllowEMSTransport
        //</summary>
        public bool AllowEMSTransport
        {
            // This flag and the three after it are not filled in the constructor. Only the
            // getter's false default covers an empty column.
            get { return GetField(C_ALLOWEMSTRANSPORT, false); }
            set { SetField(C_ALLOWEMSTRANSPORT, value); }
        }
        //<summary>
        // Поле бд: AllowSmartCard
        //</summary>
        public bool AllowSmartCard
        {
            get { return GetField(C_ALLOWSMARTCARD, false); }
            set { SetField(C_ALLOWSMARTCARD, value); }
        }
        //<summary>
        // Поле бд: AllowBarcode
        //</summary>
        public bool AllowBarcode
        {
            get { return GetField(C_ALLOWBARCODE, false); }
            set { SetField(C_ALLOWBARCODE, value); }
        }
        //<summary>
        // Поле бд: AllowWebOptions
        //</summary>
        public bool AllowWebOptions
        {
            get { return GetField(C_ALLOWWEBOPTIONS, false); }
            set { SetField(C_ALLOWWEBOPTIONS, value); }
        }
        #endregion
        //<summary>
        // Формирует строку сообщения с основной информацией
        //</summary>
        public override string ToString()
        {
            // This builds one line of "Name=value" pairs separated by " | ", in declaration order.
            // Unset numbers print as -2147483648 and unset dates as DateTime.MinValue in the
            // current culture.
            var sb = new StringBuilder();
            sb.Append("LicenseKey Row");
            sb.Append(" | " + C_LICENSEKEYID + "=");
            sb.Append(LicenseKeyID);
            sb.Append(" | " + C_APPNAME + "=");
            sb.Append(AppName);
            sb.Append(" | " + C_ACTIVATIONDAYS + "=");
            sb.Append(ActivationDays);
            sb.Append(" | " + C_VERSION + "=");
            sb.Append(Version);
            sb.Append(" | " + C_REASON + "=");
            sb.Append(Reason);
            sb.Append(" | " + C_METHOD + "=");
            sb.Append(Method);
            sb.Append(" | " + C_LICENSOR + "=");
            sb.Append(Licensor);
            sb.Append(" | " + C_LICENSEE + "=");
            sb.Append(Licensee);
            sb.Append(" | " + C_LICENSEUSER + "=");
            sb.Append(LicenseUser);
            sb.Append(" | " + C_EMAIL + "=");
            sb.Append(Email);
            sb.Append(" | " + C_APPLICATIONKEY + "=");
            sb.Append(ApplicationKey);
            sb.Append(" | " + C_STATE + "=");
            sb.Append(State);
            sb.Append(" | " + C_HOSTNAME + "=");
            sb.Append(Hostname);
            sb.Append(" | " + C_CPUID + "=");
            sb.Append(CpuID);
            sb.Append(" | " + C_CREATEDATE + "=");
            sb.Append(CreateDate);
            sb.Append(" | " + C_EXPIREDATE + "=");
            sb.Append(ExpireDate);
            sb.Append(" | " + C_MAINTENANCEEXPIREDATE + "=");
            sb.Append(MaintenanceExpireDate);
            sb.Append(" | " + C_TERM + "=");
            sb.Append(Term);
            sb.Append(" | " + C_EXPIREMSG + "=");
            sb.Append(ExpireMsg);
            sb.Append(" | " + C_IDECODEKEY + "=");
            sb.Append(IDecodeKey);
            sb.Append(" | " + C_ALLOWICS + "=");
            sb.Append(AllowICS);
            sb.Append(" | " + C_ALLOWEMS + "=");
            sb.Append(AllowEMS);
            sb.Append(" | " + C_ALLOWCOMPANY + "=");
            sb.Append(AllowCompany);
            sb.Append(" | " + C_ALLOWPIV + "=");
            sb.Append(AllowPIV);
            sb.Append(" | " + C_ALLOWIMAGE + "=");
            sb.Append(AllowImage);
            sb.Append(" | " + C_ALLOWMAP + "=");
            sb.Append(AllowMap);
            // The whole LicenseXml text is appended with no shortening, so this string grows with
            // the stored XML.
            sb.Append(" | " + C_LICENSEXML + "=");
            sb.Append(LicenseXml);
            sb.Append(" | " + C_CREATEUSER + "=");
            sb.Append(CreateUser);
            sb.Append(" | " + C_CREATEHOSTNAME + "=");
            sb.Append(CreateHostname);
            sb.Append(" | " + C_INVOICENUMBER + "=");
            sb.Append(InvoiceNumber);
            sb.Append(" | " + C_INVOICEDATE + "=");
            sb.Append(InvoiceDate);
            sb.Append(" | " + C_ISOBSOLETE + "=");
            sb.Append(IsObsolete);
            sb.Append(" | " + C_ROWID + "=");
            sb.Append(RowID);
            sb.Append(" | " + C_ROWCREATED + "=");
            sb.Append(RowCreated);
            sb.Append(" | " + C_ROWVERSION + "=");
            sb.Append(RowVersion);
            sb.Append(" | " + C_ROWSTATUS + "=");
            sb.Append(RowStatus);
            sb.Append(" | " + C_IVISSUERSERIALNUM + "=");
            sb.Append(IvIssuerSerialNum);
            sb.Append(" | " + C_IVISSUER + "=");
            sb.Append(IvIssuer);
            sb.Append(" | " + C_SERIALNUMBER + "=");
            sb.Append(SerialNumber);
            sb.Append(" | " + C_ALLOWEMSTRANSPORT + "=");
            sb.Append(AllowEMSTransport);
            sb.Append(" | " + C_ALLOWSMARTCARD + "=");
            sb.Append(AllowSmartCard);
            sb.Append(" | " + C_ALLOWBARCODE + "=");
            sb.Append(AllowBarcode);
            sb.Append(" | " + C_ALLOWWEBOPTIONS + "=");
            sb.Append(AllowWebOptions);
            return sb.ToString();
        }
    }
}
