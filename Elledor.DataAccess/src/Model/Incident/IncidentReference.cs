/*
 * Wraps one DataRow of an incident reference table. Each row is an entry with a category ID, a
 * code, a description and a sort position, tied to an incident by IncidentID. Getters read each
 * column through the base Row's GetField with a fallback value, and setters write through
 * SetField, taking string limits from IncidentReferenceTable's column descriptors. ToString lists
 * the columns in declaration order for diagnostics.
 */
using System;
using System.Data;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class IncidentReference : Row
    {
        public IncidentReference(Table table, DataRow row)
            : base(table, row)
        {
        }

        public int IncidentReferenceID
        {
            get { return GetField<int>(C_INCIDENTREFERENCEID, int.MinValue); }
            set { SetField(C_INCIDENTREFERENCEID, value, int.MinValue); }
        }

        public int ReferenceCategoryID
        {
            get { return GetField<int>(C_REFERENCECATEGORYID, int.MinValue); }
            set { SetField(C_REFERENCECATEGORYID, value, int.MinValue); }
        }

        public string Code
        {
            get { return GetField<string>(C_CODE, string.Empty); }
            // Code and Description each take their limit from their own column descriptor on
            // IncidentReferenceTable, so a limit changed there applies here without editing this
            // class.
            set { SetField(C_CODE, value, IncidentReferenceTable.CodeCol.MaximumLength); }
        }

        public string Description
        {
            get { return GetField<string>(C_DESCRIPTION, string.Empty); }
            set { SetField(C_DESCRIPTION, value, IncidentReferenceTable.DescriptionCol.MaximumLength); }
        }

        public int SortOrder
        {
            // SortOrder also falls back to int.MinValue. If entries are ordered by this property,
            // an unset one sorts ahead of every set one, since -2147483648 is below any stored
            // position such as 0 or 1.
            get { return GetField<int>(C_SORTORDER, int.MinValue); }
            set { SetField(C_SORTORDER, value, int.MinValue); }
        }

        public int IncidentID
        {
            get { return GetField<int>(C_INCIDENTID, int.MinValue); }
            // IncidentID shares the int.MinValue fallback, so an unset value can be told apart
            // from a stored 0.
            set { SetField(C_INCIDENTID, value, int.MinValue); }
        }


        public override Guid RowID
        {
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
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
            set { SetField(C_ROWSTATUS, value, IncidentReferenceTable.RowStatusCol.MaximumLength); }
        }


        /// <summary>
        /// These strings are the DataTable column names the accessors index by. Renaming one means
        /// changing the matching table class's column setup and SQL text the same way.
        /// </summary>
        public static readonly string C_INCIDENTREFERENCEID = "IncidentReferenceID";
        public static readonly string C_REFERENCECATEGORYID = "ReferenceCategoryID";
        public static readonly string C_CODE = "Code";
        public static readonly string C_DESCRIPTION = "Description";
        public static readonly string C_SORTORDER = "SortOrder";
        public static readonly string C_INCIDENTID = "IncidentID";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";


        /// <summary>
        /// Values are read through the getters, so DBNull columns print as the fallback passed to
        /// GetField. An unset SortOrder prints as -2147483648, and an unset Code prints as nothing.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("IncidentReference Row");

            sb.Append(" | " + C_INCIDENTREFERENCEID + "=");
            sb.Append(IncidentReferenceID);

            sb.Append(" | " + C_REFERENCECATEGORYID + "=");
            sb.Append(ReferenceCategoryID);

            sb.Append(" | " + C_CODE + "=");
            sb.Append(Code);

            sb.Append(" | " + C_DESCRIPTION + "=");
            sb.Append(Description);

            sb.Append(" | " + C_SORTORDER + "=");
            sb.Append(SortOrder);

            sb.Append(" | " + C_INCIDENTID + "=");
            sb.Append(IncidentID);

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
