/*
 * Wraps one DataRow of an incident credential table in typed properties. Each getter reads a named
 * column through the base Row's GetField with a fallback value, and each setter writes through
 * SetField. Int and DateTime properties pass the same fallback (int.MinValue or DateTime.MinValue)
 * to both calls. String properties read with string.Empty and write with the MaximumLength of the
 * matching column descriptor on IncidentCredentialTable. The C_ constants are the column names
 * that every accessor and ToString index by, so they must match the DataTable's column names.
 */
using System;
using System.Data;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class IncidentCredential : Row
    {
        /// <summary>
        /// Nothing is written to the row here, unlike IncidentLink and IncidentTimer. Every column
        /// of a new row stays as the table's NewRow left it until a setter runs.
        /// </summary>
        public IncidentCredential(Table table, DataRow row)
            : base(table, row)
        {
        }

        public int IncidentCredentialID
        {
            // int.MinValue is the fallback passed to GetField, so code that tests for an unset key
            // should compare against int.MinValue, not 0.
            get { return GetField<int>(C_INCIDENTCREDENTIALID, int.MinValue); }
            set { SetField(C_INCIDENTCREDENTIALID, value, int.MinValue); }
        }

        public string IdentityCode
        {
            get { return GetField<string>(C_IDENTITYCODE, string.Empty); }
            // String setters pass the column's MaximumLength from IncidentCredentialTable where
            // numeric setters pass their sentinel. The length limit therefore lives in the table
            // descriptor, not in this class.
            set { SetField(C_IDENTITYCODE, value, IncidentCredentialTable.IdentityCodeCol.MaximumLength); }
        }

        public DateTime IssueDate
        {
            get { return GetField<DateTime>(C_ISSUEDATE, DateTime.MinValue); }
            // IssueDate and ExpireDate both fall back to DateTime.MinValue, so an unset ExpireDate
            // sorts before every real date. For example, ExpireDate < DateTime.UtcNow is true for
            // a row whose ExpireDate was never set.
            set { SetField(C_ISSUEDATE, value, DateTime.MinValue); }
        }

        public DateTime ExpireDate
        {
            get { return GetField<DateTime>(C_EXPIREDATE, DateTime.MinValue); }
            set { SetField(C_EXPIREDATE, value, DateTime.MinValue); }
        }

        public string AccessRole
        {
            get { return GetField<string>(C_ACCESSROLE, string.Empty); }
            set { SetField(C_ACCESSROLE, value, IncidentCredentialTable.AccessRoleCol.MaximumLength); }
        }

        public string AccessLevel
        {
            get { return GetField<string>(C_ACCESSLEVEL, string.Empty); }
            set { SetField(C_ACCESSLEVEL, value, IncidentCredentialTable.AccessLevelCol.MaximumLength); }
        }

        public string SourceCode
        {
            get { return GetField<string>(C_SOURCECODE, string.Empty); }
            set { SetField(C_SOURCECODE, value, IncidentCredentialTable.SourceCodeCol.MaximumLength); }
        }

        public int PrintCount
        {
            // An unset PrintCount reads as int.MinValue, not 0, so check for it before doing
            // arithmetic. Adding 1 to the fallback gives -2147483647, not 1.
            get { return GetField<int>(C_PRINTCOUNT, int.MinValue); }
            set { SetField(C_PRINTCOUNT, value, int.MinValue); }
        }

        public int IncidentTraxID
        {
            get { return GetField<int>(C_INCIDENTTRAXID, int.MinValue); }
            set { SetField(C_INCIDENTTRAXID, value, int.MinValue); }
        }

        public int IncidentDeviceID
        {
            get { return GetField<int>(C_INCIDENTDEVICEID, int.MinValue); }
            set { SetField(C_INCIDENTDEVICEID, value, int.MinValue); }
        }


        public override Guid RowID
        {
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
            // RowID's setter uses the two-argument SetField, while the int and DateTime setters
            // add their fallback as a third argument.
            set { SetField(C_ROWID, value); }
        }

        public override DateTime RowCreated
        {
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }

        public override DateTime RowVersion
        {
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }

        public override string RowStatus
        {
            get { return GetField<string>(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, IncidentCredentialTable.RowStatusCol.MaximumLength); }
        }


        /// <summary>
        /// These names are the DataTable column names that the accessors and ToString index by.
        /// Renaming one requires the same change in the table's column setup and SQL text.
        /// </summary>
        public static readonly string C_INCIDENTCREDENTIALID = "IncidentCredentialID";
        public static readonly string C_IDENTITYCODE = "IdentityCode";
        public static readonly string C_ISSUEDATE = "IssueDate";
        public static readonly string C_EXPIREDATE = "ExpireDate";
        public static readonly string C_ACCESSROLE = "AccessRole";
        public static readonly string C_ACCESSLEVEL = "AccessLevel";
        public static readonly string C_SOURCECODE = "SourceCode";
        public static readonly string C_PRINTCOUNT = "PrintCount";
        public static readonly string C_INCIDENTTRAXID = "IncidentTraxID";
        public static readonly string C_INCIDENTDEVICEID = "IncidentDeviceID";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";


        /// <summary>
        /// Every value is read through its getter, so unset columns print as their GetField
        /// fallback. For example, an unset key prints as "IncidentCredentialID=-2147483648", and
        /// DateTime values use the current culture's default format.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("IncidentCredential Row");

            sb.Append(" | " + C_INCIDENTCREDENTIALID + "=");
            sb.Append(IncidentCredentialID);

            sb.Append(" | " + C_IDENTITYCODE + "=");
            sb.Append(IdentityCode);

            sb.Append(" | " + C_ISSUEDATE + "=");
            sb.Append(IssueDate);

            sb.Append(" | " + C_EXPIREDATE + "=");
            sb.Append(ExpireDate);

            sb.Append(" | " + C_ACCESSROLE + "=");
            sb.Append(AccessRole);

            sb.Append(" | " + C_ACCESSLEVEL + "=");
            sb.Append(AccessLevel);

            sb.Append(" | " + C_SOURCECODE + "=");
            sb.Append(SourceCode);

            sb.Append(" | " + C_PRINTCOUNT + "=");
            sb.Append(PrintCount);

            sb.Append(" | " + C_INCIDENTTRAXID + "=");
            sb.Append(IncidentTraxID);

            sb.Append(" | " + C_INCIDENTDEVICEID + "=");
            sb.Append(IncidentDeviceID);

            sb.Append(" | " + C_ROWID + "=");
            sb.Append(RowID);

            sb.Append(" | " + C_ROWCREATED + "=");
            sb.Append(RowCreated);

            sb.Append(" | " + C_ROWVERSION + "=");
            sb.Append(RowVersion);

            sb.Append(" | " + C_ROWSTATUS + "=");
            sb.Append(RowStatus);

            return sb.ToString();
        }
    }
}
