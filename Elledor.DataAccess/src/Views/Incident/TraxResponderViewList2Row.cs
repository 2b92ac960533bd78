/*
 * Wraps one DataRow of a responder listing and exposes each column as a typed read-only property.
 * Every column is named through a public string constant that callers can also use. Numeric, date
 * and flag columns go through GetField with a fallback value. Text columns are read by indexing
 * the underlying DataRow and passing the value to DataUtility.ReadString. ToString walks the
 * columns in a fixed order and joins name=value pairs into one line; nothing here writes to the
 * row.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System;
    using System.Text;
    using System.Data;
    using System.Data.SqlClient;
    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Views;
    using Elledor.DataAccess.Model.Incident;

    /// <summary>DataRow representing a row in the TraxResponderViewList2 table.</summary>
    public class TraxResponderViewList2Row : Row
    {
        #region Public methods

        // Implementation Note: reflect results in ToString() implementation

        /// <summary>
        /// Constructs a Row with given Table and DataRow.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="row"></param>
        public TraxResponderViewList2Row(Table view, DataRow row): base(view, row)
        {
        }

        /// <summary>
        /// The PK property reads this column as an int with 0 passed as the fallback, so a result
        /// of 0 does not by itself show whether a key was present.
        /// </summary>
        public static readonly string C_PK = "PK";

        /// <summary>
        /// Text columns such as this one are read with _row[name], and the DataRow indexer throws
        /// ArgumentException when the table has no column by that name. The select feeding this row
        /// must therefore include every text column.
        /// </summary>
        public static readonly string C_CLASS = "Class";

        public static readonly string C_FIRSTNAME = "FirstName";

        public static readonly string C_IDENTITYCODE = "IdentityCode";

        public static readonly string C_LASTNAME = "LastName";

        /// <summary>
        /// MiddleName, NameSuffix and NameTitle are separate columns, each read on its own through
        /// ReadString.
        /// </summary>
        public static readonly string C_MIDDLENAME = "MiddleName";

        public static readonly string C_NAMESUFFIX = "NameSuffix";

        public static readonly string C_NAMETITLE = "NameTitle";

        public static readonly string C_ORGANIZATIONPK = "OrganizationPK";

        /// <summary>
        /// FirstLastName is read as its own column; it is not derived here from FirstName and
        /// LastName.
        /// </summary>
        public static readonly string C_FIRSTLASTNAME = "FirstLastName";

        /// <summary>
        /// The four Row* constants have no property in this class; ToString reads RowID,
        /// RowCreated, RowVersion and RowStatus from members inherited from Row.
        /// </summary>
        public static readonly string C_ROWID = "RowID";

        public static readonly string C_ROWCREATED = "RowCreated";

        public static readonly string C_ROWVERSION = "RowVersion";

        public static readonly string C_ROWSTATUS = "RowStatus";

        /// <summary>
        /// The organization columns are flat values on this row, and OrganizationPK is the only one
        /// of them read as a number, with 0 as its fallback.
        /// </summary>
        public static readonly string C_ORGANIZATIONIDENTITYCODE = "OrganizationIdentityCode";

        public static readonly string C_ORGANIZATIONNAME = "OrganizationName";

        public static readonly string C_ORGANIZATIONSTATETERRITORYCODE = "OrganizationStateTerritoryCode";

        public static readonly string C_ORGANIZATIONTYPECODE = "OrganizationTypeCode";

        public static readonly string C_ORGANIZATIONTYPE = "OrganizationType";

        /// <summary>
        /// Date columns pass DateTime.MinValue as the fallback, so that value is what a caller sees
        /// when GetField falls back, not a real date.
        /// </summary>
        public static readonly string C_CREDENTIALEXPIRATIONDATE = "CredentialExpirationDate";

        public static readonly string C_HIREDATE = "HireDate";

        public static readonly string C_CREDENTIALISSUEDATE = "CredentialIssueDate";

        /// <summary>
        /// CredentialCopies is read as an int with fallback 0.
        /// </summary>
        public static readonly string C_CREDENTIALCOPIES = "CredentialCopies";

        public static readonly string C_RANK = "Rank";

        public static readonly string C_STATUS = "Status";

        /// <summary>
        /// TerminationDate shares the DateTime.MinValue fallback with HireDate and the credential
        /// dates, so a row with none of them reads the same for all four.
        /// </summary>
        public static readonly string C_TERMINATIONDATE = "TerminationDate";

        /// <summary>
        /// Qualifications comes back as one string; this class does not split it.
        /// </summary>
        public static readonly string C_QUALIFICATIONS = "Qualifications";

        /// <summary>
        /// ResourceStateCode is the only int column that uses Int32.MinValue as its fallback, so 0
        /// stays distinguishable as a state code.
        /// </summary>
        public static readonly string C_RESOURCESTATECODE = "ResourceStateCode";

        public static readonly string C_RESOURCESTATEDESCRIPTION = "ResourceStateDescription";

        /// <summary>
        /// The three Allow flags are stored as integers and become true only for exactly 1. A value
        /// of 1 gives true, 0 or 2 gives false, and the fallback 0 also gives false.
        /// </summary>
        public static readonly string C_AllowUpdate = "AllowUpdate";

        public static readonly string C_AllowDelete = "AllowDelete";

        public static readonly string C_AllowPrint = "AllowPrint";

        public static readonly string C_UserPK = "UserPK";

        /// <summary>
        /// Username, AccountName and AccountRelationship are plain text columns read through
        /// ReadString; nothing here relates them to UserPK, which is read as an int with fallback
        /// 0.
        /// </summary>
        public static readonly string C_Username = "Username";

        public static readonly string C_AccountName = "AccountName";

        public static readonly string C_AccountRelationship = "AccountRelationship";

        /// <summary>
        /// DriverLicenseNumber is last both among the constants and in ToString. A new column added
        /// after it should also be appended before the final return to keep the output in
        /// declaration order.
        /// </summary>
        public static readonly string C_DriverLicenseNumber = "DriverLicenseNumber";

        /// <summary>
        /// PK
        /// </summary>
        public int PK { get { return GetField<int>(C_PK, 0); } }

        /// <summary>
        /// AllowUpdate
        /// </summary>
        public bool AllowUpdate { get { return GetField<int>(C_AllowUpdate, 0) == 1; } }

        /// <summary>
        /// AllowDelete
        /// </summary>
        public bool AllowDelete { get { return GetField<int>(C_AllowDelete, 0) == 1; } }

        /// <summary>
        /// AllowPrint
        /// </summary>
        public bool AllowPrint { get { return GetField<int>(C_AllowPrint, 0) == 1; } }

        /// <summary>
        /// Class
        /// </summary>
        public string Class { get { return DataUtility.ReadString(_row[C_CLASS], true); } }

        /// <summary>
        /// FirstName
        /// </summary>
        public string FirstName { get { return DataUtility.ReadString(_row[C_FIRSTNAME], true); } }

        /// <summary>
        /// IdentityCode
        /// </summary>
        public string IdentityCode { get { return DataUtility.ReadString(_row[C_IDENTITYCODE], true); } }

        /// <summary>
        /// LastName
        /// </summary>
        public string LastName { get { return DataUtility.ReadString(_row[C_LASTNAME], true); } }

        /// <summary>
        /// MiddleName
        /// </summary>
        public string MiddleName { get { return DataUtility.ReadString(_row[C_MIDDLENAME], true); } }

        /// <summary>
        /// NameSuffix
        /// </summary>
        public string NameSuffix { get { return DataUtility.ReadString(_row[C_NAMESUFFIX], true); } }

        /// <summary>
        /// NameTitle
        /// </summary>
        public string NameTitle { get { return DataUtility.ReadString(_row[C_NAMETITLE], true); } }

        /// <summary>
        /// FirstLastName
        /// </summary>
        public string FirstLastName { get { return DataUtility.ReadString(_row[C_FIRSTLASTNAME], true); } }

        /// <summary>
        /// OrganizationPK
        /// </summary>
        public int OrganizationPK { get { return GetField<int>(C_ORGANIZATIONPK, 0); } }

        /// <summary>
        /// OrganizationIdentityCode
        /// </summary>
        public string OrganizationIdentityCode { get { return DataUtility.ReadString(_row[C_ORGANIZATIONIDENTITYCODE], true); } }

        /// <summary>
        /// OrganizationName
        /// </summary>
        public string OrganizationName { get { return DataUtility.ReadString(_row[C_ORGANIZATIONNAME], true); } }

        /// <summary>
        /// OrganizationStateTerritoryCode
        /// </summary>
        public string OrganizationStateTerritoryCode { get { return DataUtility.ReadString(_row[C_ORGANIZATIONSTATETERRITORYCODE], true); } }

        /// <summary>
        /// OrganizationTypeCode
        /// </summary>
        public string OrganizationTypeCode { get { return DataUtility.ReadString(_row[C_ORGANIZATIONTYPECODE], true); } }

        /// <summary>
        /// OrganizationType
        /// </summary>
        public string OrganizationType { get { return DataUtility.ReadString(_row[C_ORGANIZATIONTYPE], true); } }

        /// <summary>
        /// CredentialExpirationDate
        /// </summary>
        public DateTime CredentialExpirationDate { get { return GetField<DateTime>(C_CREDENTIALEXPIRATIONDATE, DateTime.MinValue); } }

        /// <summary>
        /// HireDate
        /// </summary>
        public DateTime HireDate { get { return GetField<DateTime>(C_HIREDATE, DateTime.MinValue); } }

        /// <summary>
        /// CredentialIssueDate
        /// </summary>
        public DateTime CredentialIssueDate { get { return GetField<DateTime>(C_CREDENTIALISSUEDATE, DateTime.MinValue); } }

        /// <summary>
        /// CredentialCopies
        /// </summary>
        public int CredentialCopies { get { return GetField<int>(C_CREDENTIALCOPIES, 0); } }

        /// <summary>
        /// Rank
        /// </summary>
        public string Rank { get { return DataUtility.ReadString(_row[C_RANK], true); } }

        /// <summary>
        /// Status
        /// </summary>
        public string Status { get { return DataUtility.ReadString(_row[C_STATUS], true); } }

        /// <summary>
        /// TerminationDate
        /// </summary>
        public DateTime TerminationDate { get { return GetField<DateTime>(C_TERMINATIONDATE, DateTime.MinValue); } }

        /// <summary>
        /// Qualifications
        /// </summary>
        public string Qualifications { get { return DataUtility.ReadString(_row[C_QUALIFICATIONS], true); } }

        /// <summary>
        /// ResourceStateCode
        /// </summary>
        public int ResourceStateCode { get { return GetField<int>(C_RESOURCESTATECODE, Int32.MinValue); } }

        /// <summary>
        /// ResourceStateDescription
        /// </summary>
        public string ResourceStateDescription { get { return DataUtility.ReadString(_row[C_RESOURCESTATEDESCRIPTION], true); } }

        /// <summary>
        /// UserPK
        /// </summary>
        public int UserPK { get { return GetField<int>(C_UserPK, 0); } }

        /// <summary>
        /// Username
        /// </summary>
        public string Username { get { return DataUtility.ReadString(_row[C_Username], true); } }

        /// <summary>
        /// AccountName
        /// </summary>
        public string AccountName { get { return DataUtility.ReadString(_row[C_AccountName], true); } }

        /// <summary>
        /// AccountRelationship
        /// </summary>
        public string AccountRelationship { get { return DataUtility.ReadString(_row[C_AccountRelationship], true); } }

        /// <summary>
        /// DriverLicenseNumber
        /// </summary>
        public string DriverLicenseNumber { get { return DataUtility.ReadString(_row[C_DriverLicenseNumber], true); } }

        /// <summary>Provides a string representation of the values of all columns.</summary>
        /// <returns>A string representing the values of all columns in this DataRow</returns>
        public override string ToString()
        {
             // Builds a single-line dump that starts with the class label and continues with " |
             // name=value" for each column in declaration order, e.g. "TraxResponderViewList2Row
             // Row | PK=7 | Class=...".
             StringBuilder s = new StringBuilder();
             s.Append("TraxResponderViewList2Row Row");
             // Each value is read through its property, so ToString fails on an absent text column
             // in the same way the property does.
             s.Append(" | " + C_PK + "=" ); s.Append(PK);
             // Appending a null string adds nothing, so a null text value leaves the output as
             // "Class=" followed directly by the next separator.
             s.Append(" | " + C_CLASS + "=" ); s.Append(Class);
             s.Append(" | " + C_FIRSTNAME + "=" ); s.Append(FirstName);
             s.Append(" | " + C_IDENTITYCODE + "=" ); s.Append(IdentityCode);
             s.Append(" | " + C_LASTNAME + "=" ); s.Append(LastName);
             s.Append(" | " + C_MIDDLENAME + "=" ); s.Append(MiddleName);
             s.Append(" | " + C_NAMESUFFIX + "=" ); s.Append(NameSuffix);
             s.Append(" | " + C_NAMETITLE + "=" ); s.Append(NameTitle);
             s.Append(" | " + C_ORGANIZATIONPK + "=" ); s.Append(OrganizationPK);
             s.Append(" | " + C_ROWID + "=" ); s.Append(RowID);
             s.Append(" | " + C_ROWCREATED + "=" ); s.Append(RowCreated);
             s.Append(" | " + C_ROWVERSION + "=" ); s.Append(RowVersion);
             s.Append(" | " + C_ROWSTATUS + "=" ); s.Append(RowStatus);
             s.Append(" | " + C_ORGANIZATIONIDENTITYCODE + "=" ); s.Append(OrganizationIdentityCode);
             s.Append(" | " + C_ORGANIZATIONNAME + "=" ); s.Append(OrganizationName);
             s.Append(" | " + C_ORGANIZATIONSTATETERRITORYCODE + "=" ); s.Append(OrganizationStateTerritoryCode);
             s.Append(" | " + C_ORGANIZATIONTYPECODE + "=" ); s.Append(OrganizationTypeCode);
             s.Append(" | " + C_ORGANIZATIONTYPE + "=" ); s.Append(OrganizationType);
             // DateTime has no dedicated StringBuilder overload, so dates go through their default
             // string form, which follows the current culture. The MinValue fallback therefore
             // prints as an ordinary-looking date.
             s.Append(" | " + C_CREDENTIALEXPIRATIONDATE + "=" ); s.Append(CredentialExpirationDate);
             s.Append(" | " + C_HIREDATE + "=" ); s.Append(HireDate);
             s.Append(" | " + C_CREDENTIALISSUEDATE + "=" ); s.Append(CredentialIssueDate);
             s.Append(" | " + C_CREDENTIALCOPIES + "=" ); s.Append(CredentialCopies);
             s.Append(" | " + C_RANK + "=" ); s.Append(Rank);
             s.Append(" | " + C_STATUS + "=" ); s.Append(Status);
             s.Append(" | " + C_TERMINATIONDATE + "=" ); s.Append(TerminationDate);
             s.Append(" | " + C_QUALIFICATIONS + "=" ); s.Append(Qualifications);
             // Ints are appended as plain digits, so the Int32.MinValue fallback for
             // ResourceStateCode prints as -2147483648.
             s.Append(" | " + C_RESOURCESTATECODE + "=" ); s.Append(ResourceStateCode);
             s.Append(" | " + C_RESOURCESTATEDESCRIPTION + "=" ); s.Append(ResourceStateDescription);
             s.Append(" | " + C_UserPK + "=" ); s.Append(UserPK);
             s.Append(" | " + C_Username + "=" ); s.Append(Username);
             s.Append(" | " + C_AccountName + "=" ); s.Append(AccountName);
             s.Append(" | " + C_AccountRelationship + "=" ); s.Append(AccountRelationship);
             s.Append(" | " + C_DriverLicenseNumber + "=" ); s.Append(DriverLicenseNumber);

             return s.ToString();
         }
        #endregion
    }
}
