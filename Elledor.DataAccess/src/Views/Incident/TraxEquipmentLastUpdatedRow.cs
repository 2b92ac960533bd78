using System;
using System.Linq;
using System.Text;
using System.Data;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident {
    /// <summary>
    /// Row in view TraxEquipmentLastUpdated
    /// </summary>
    public class TraxEquipmentLastUpdatedRow: Row {

        /// <summary>
        /// Wraps one DataRow of the view; every property reads through GetField, so a missing or
        /// DBNull column yields the stated default instead of throwing.
        /// </summary>
        public TraxEquipmentLastUpdatedRow(Table view, DataRow row): base(view, row) {
        }

        /// <summary>
        /// PK for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public Int32 PK {
            // int.MinValue marks an absent key, so callers must test for it rather than for zero,
            // which could be a real key.
            get { return GetField<Int32>(C_PK, int.MinValue); }
        }

        /// <summary>
        /// SalIdentity for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public String SalIdentity {
            // An absent identity reads as an empty string, indistinguishable from a stored empty
            // value.
            get { return GetField<String>(C_SalIdentity, string.Empty); }
        }

        /// <summary>
        /// LastUpdate for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public DateTime LastUpdate {
            // DateTime.MinValue stands for no update; comparing it against real timestamps always
            // sorts it first.
            get { return GetField<DateTime>(C_LastUpdate, DateTime.MinValue); }
        }

        /// <summary>
        /// OrganizationPK for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public Int32 OrganizationPK {
            // Shares the int.MinValue convention, so a row with no organization cannot be told
            // apart from an unread column.
            get { return GetField<Int32>(C_OrganizationPK, int.MinValue); }
        }

        /// <summary>
        /// ImagePK for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public Int32 ImagePK {
            get { return GetField<Int32>(C_ImagePK, int.MinValue); }
        }

        /// <summary>
        /// OrgImagePK for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public Int32 OrgImagePK {
            get { return GetField<Int32>(C_OrgImagePK, int.MinValue); }
        }

        /// <summary>
        /// OrgPKRowVersion for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public DateTime OrgPKRowVersion {
            // Each RowVersion column here is read as a DateTime, so the view must expose these as
            // date values; a binary rowversion would not convert.
            get { return GetField<DateTime>(C_OrgPKRowVersion, DateTime.MinValue); }
        }

        /// <summary>
        /// OrgPIIRowVersion for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public DateTime OrgPIIRowVersion {
            get { return GetField<DateTime>(C_OrgPIIRowVersion, DateTime.MinValue); }
        }

        /// <summary>
        /// LocationRowVersion for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public DateTime LocationRowVersion {
            get { return GetField<DateTime>(C_LocationRowVersion, DateTime.MinValue); }
        }

        /// <summary>
        /// BillingRowVersion for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public DateTime BillingRowVersion {
            get { return GetField<DateTime>(C_BillingRowVersion, DateTime.MinValue); }
        }

        /// <summary>
        /// NoteRowVersion for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public DateTime NoteRowVersion {
            get { return GetField<DateTime>(C_NoteRowVersion, DateTime.MinValue); }
        }

        /// <summary>
        /// ImageRowVersion for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public DateTime ImageRowVersion {
            get { return GetField<DateTime>(C_ImageRowVersion, DateTime.MinValue); }
        }

        /// <summary>
        /// OrgImageRowVersion for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public DateTime OrgImageRowVersion {
            get { return GetField<DateTime>(C_OrgImageRowVersion, DateTime.MinValue); }
        }

        /// <summary>
        /// CredentialRowVersion for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public DateTime CredentialRowVersion {
            get { return GetField<DateTime>(C_CredentialRowVersion, DateTime.MinValue); }
        }

        /// <summary>
        /// CredentialQualRowVersion for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public DateTime CredentialQualRowVersion {
            get { return GetField<DateTime>(C_CredentialQualRowVersion, DateTime.MinValue); }
        }

        /// <summary>
        /// CredentialQualMetricRowVersion for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public DateTime CredentialQualMetricRowVersion {
            // Like the other version columns, DateTime.MinValue means the joined record was absent
            // or null.
            get { return GetField<DateTime>(C_CredentialQualMetricRowVersion, DateTime.MinValue); }
        }

        /// <summary>
        /// One or more names identifying the account.
        /// </summary>
        public String AccountName {
            get { return GetField<String>(C_AccountName, string.Empty); }
        }

        /// <summary>
        /// Actual text of the value in the Reference table that the account relationship references, based on the account relationship and the language ID.  Used in aggregated display to display the Account Relationship.
        /// </summary>
        public String AccountRelationship {
            get { return GetField<String>(C_AccountRelationship, string.Empty); }
        }

        /// <summary>
        /// RowID for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public override Guid RowID {
            // Guid.Empty is returned when the RowID column is missing or null.
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
        }

        /// <summary>
        /// RowCreated for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public override DateTime RowCreated {
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
        }

        /// <summary>
        /// RowVersion for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public override DateTime RowVersion {
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
        }

        /// <summary>
        /// RowStatus for Row in view TraxEquipmentLastUpdated
        /// </summary>
        public override String RowStatus {
            get { return GetField<String>(C_ROWSTATUS, string.Empty); }
        }

        //Field names
        public static readonly string C_PK = "PK";
        public static readonly string C_SalIdentity = "SalIdentity";
        public static readonly string C_LastUpdate = "LastUpdate";
        public static readonly string C_OrganizationPK = "OrganizationPK";
        public static readonly string C_OrgPKRowVersion = "OrgPKRowVersion";
        public static readonly string C_OrgPIIRowVersion = "OrgPIIRowVersion";
        public static readonly string C_LocationRowVersion = "LocationRowVersion";
        public static readonly string C_BillingRowVersion = "BillingRowVersion";
        public static readonly string C_NoteRowVersion = "NoteRowVersion";
        public static readonly string C_ImageRowVersion = "ImageRowVersion";
        /// <summary>
        /// ImagePK and OrgImagePK sit out of alphabetical order here; only the string values
        /// matter, not the declaration order.
        /// </summary>
        public static readonly string C_ImagePK = "ImagePK";
        public static readonly string C_OrgImageRowVersion = "OrgImageRowVersion";
        public static readonly string C_OrgImagePK = "OrgImagePK";
        public static readonly string C_CredentialRowVersion = "CredentialRowVersion";
        public static readonly string C_CredentialQualRowVersion = "CredentialQualRowVersion";
        public static readonly string C_CredentialQualMetricRowVersion = "CredentialQualMetricRowVersion";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        public static readonly string C_AccountName = "AccountName";
        public static readonly string C_AccountRelationship = "AccountRelationship";


        /// <summary>
        /// Builds a one-line diagnostic dump of every field, using the same defaults as the
        /// getters, so absent values show as MinValue, empty or Guid.Empty.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("TraxEquipmentLastUpdated Row");
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_PK + "=");
            sb.Append(PK);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_SalIdentity + "=");
            sb.Append(SalIdentity);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_LastUpdate + "=");
            sb.Append(LastUpdate);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_OrganizationPK + "=");
            sb.Append(OrganizationPK);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_OrgPKRowVersion + "=");
            sb.Append(OrgPKRowVersion);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_OrgPIIRowVersion + "=");
            sb.Append(OrgPIIRowVersion);
            // The output order differs from the property order; anything parsing this text must
            // follow this sequence.
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_OrgImagePK + "=");
            sb.Append(OrgImagePK);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_OrgImageRowVersion + "=");
            sb.Append(OrgImageRowVersion);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_LocationRowVersion + "=");
            sb.Append(LocationRowVersion);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_BillingRowVersion + "=");
            sb.Append(BillingRowVersion);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_NoteRowVersion + "=");
            sb.Append(NoteRowVersion);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_ImagePK + "=");
            sb.Append(ImagePK);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_ImageRowVersion + "=");
            sb.Append(ImageRowVersion);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_CredentialRowVersion + "=");
            sb.Append(CredentialRowVersion);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_CredentialQualRowVersion + "=");
            sb.Append(CredentialQualRowVersion);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_CredentialQualMetricRowVersion + "=");
            sb.Append(CredentialQualMetricRowVersion);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_AccountName + "=");
            sb.Append(AccountName);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_AccountRelationship + "=");
            sb.Append(AccountRelationship);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_ROWID + "=");
            sb.Append(RowID);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_ROWCREATED + "=");
            sb.Append(RowCreated);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_ROWVERSION + "=");
            sb.Append(RowVersion);
            sb.Append(" | " + TraxEquipmentLastUpdatedRow.C_ROWSTATUS + "=");
            sb.Append(RowStatus);
            return sb.ToString();
        }
    }
      
}
