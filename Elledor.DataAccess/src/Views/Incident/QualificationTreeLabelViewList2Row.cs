using System;
using System.Linq;
using System.Text;
using System.Data;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident {
    /// <summary>
    /// Row in view QualificationTreeLabelViewList2
    /// </summary>
    public class QualificationTreeLabelViewList2Row: Row {

        public QualificationTreeLabelViewList2Row(Table view, DataRow row): base(view, row) {
        }

        /// <summary>
        /// PK for Row in view QualificationTreeLabelViewList2
        /// </summary>
        public Int32 PK {
            // int.MinValue is returned when PK is missing, never zero.
            get { return GetField<Int32>(C_PK, int.MinValue); }
        }

        /// <summary>
        /// TypeCode for Row in view QualificationTreeLabelViewList2
        /// </summary>
        public Int32 TypeCode {
            get { return GetField<Int32>(C_TYPECODE, int.MinValue); }
        }

        /// <summary>
        /// Actual text of the value in the Reference table that the TypeCode references, based on the TypeCode and the language ID.  Used in aggregated display to display the Tree Label Type.
        /// </summary>
        public String TreeLabelType {
            get { return GetField<String>(C_TreeLabelType, string.Empty); }
        }

        /// <summary>
        /// Description of what the label represents.  Displayed in lieu of the image when no image is defined.
        /// </summary>
        public String Description {
            get { return GetField<String>(C_DESCRIPTION, string.Empty); }
        }

        /// <summary>
        /// Flags whether the user has administrative locked the label.  When a label is locked, it may not be edited by users unless they have the Allow Locked Class Edit bit and the Allow Locked Qualification Tree Editing bit set in their Protocol.
        /// </summary>
        public bool Locked {
            // A missing or null Locked value reads as false, so such rows are treated as unlocked.
            get { return GetField<Boolean>(C_LOCKED, false); }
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
        /// RowID for Row in view QualificationTreeLabelViewList2
        /// </summary>
        public override Guid RowID {
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
        }

        /// <summary>
        /// RowCreated for Row in view QualificationTreeLabelViewList2
        /// </summary>
        public override DateTime RowCreated {
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
        }

        /// <summary>
        /// RowVersion for Row in view QualificationTreeLabelViewList2
        /// </summary>
        public override DateTime RowVersion {
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
        }

        /// <summary>
        /// RowStatus for Row in view QualificationTreeLabelViewList2
        /// </summary>
        public override String RowStatus {
            get { return GetField<String>(C_ROWSTATUS, string.Empty); }
        }

        /// <summary>
        /// Identifies whether the user is allowed to update the item.
        /// </summary>
        public bool AllowUpdate {
            // The permission columns come from MAX(CAST(... AS INT)), so they are read as Int32
            // and only exactly 1 means allowed; a missing value means denied.
            get { return (GetField<Int32>(C_AllowUpdate, 0) == 1); }
        }

        /// <summary>
        /// Identifies whether the user is allowed to delete the item.
        /// </summary>
        public bool AllowDelete {
            get { return (GetField<Int32>(C_AllowDelete, 0) == 1); }
        }

        //Field names
        public static readonly string C_PK = "PK";
        public static readonly string C_TYPECODE = "TypeCode";
        public static readonly string C_TreeLabelType = "TreeLabelType";
        public static readonly string C_DESCRIPTION = "Description";
        public static readonly string C_LOCKED = "Locked";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWSTATUS = "RowStatus";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_AccountName = "AccountName";
        public static readonly string C_AccountRelationship = "AccountRelationship";
        public static readonly string C_AllowUpdate = "AllowUpdate";
        public static readonly string C_AllowDelete = "AllowDelete";


        /// <summary>
        /// Omits TypeCode, Locked, AllowUpdate and AllowDelete, so the dump does not show the
        /// permission state.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("QualificationTreeLabelViewList2Row Row");
            sb.Append(" | " + QualificationTreeLabelViewList2Row.C_PK + "=");
            sb.Append(PK);
            sb.Append(" | " + QualificationTreeLabelViewList2Row.C_TreeLabelType + "=");
            sb.Append(TreeLabelType);
            sb.Append(" | " + QualificationTreeLabelViewList2Row.C_DESCRIPTION + "=");
            sb.Append(Description);
            sb.Append(" | " + QualificationTreeLabelViewList2Row.C_AccountName + "=");
            sb.Append(AccountName);
            sb.Append(" | " + QualificationTreeLabelViewList2Row.C_AccountRelationship + "=");
            sb.Append(AccountRelationship);
            sb.Append(" | " + QualificationTreeLabelViewList2Row.C_ROWCREATED + "=");
            sb.Append(RowCreated);
            sb.Append(" | " + QualificationTreeLabelViewList2Row.C_ROWID + "=");
            sb.Append(RowID);
            sb.Append(" | " + QualificationTreeLabelViewList2Row.C_ROWSTATUS + "=");
            sb.Append(RowStatus);
            sb.Append(" | " + QualificationTreeLabelViewList2Row.C_ROWVERSION + "=");
            sb.Append(RowVersion);
            return sb.ToString();
        }
    }
      
}
