using System;
using System.Text;
using Elledor.DataAccess.Common;


namespace Elledor.DataAccess.Model.Datacard
{
     
    /// <summary>
    /// FieldMap - a strongly-typed version of System.Data.DataRow
    /// </summary>
    public class FieldMap : Row
    {
        /// <summary>
        /// Typed wrapper over one FieldMap DataRow. Every value is read from and written to the
        /// underlying row.
        /// </summary>
        public FieldMap(Table table, System.Data.DataRow row) :
            base(table, row)
        {
        }

        #region fields
        /// <summary>
        /// This field maps to the column FieldMap.FieldMapID
        /// </summary>
        public static readonly string C_FIELDMAPID = "FieldMapID";
        /// <summary>
        /// This field maps to the column FieldMap.KeyField
        /// </summary>
        public static readonly string C_KEYFIELD = "KeyField";
        /// <summary>
        /// This field maps to the column FieldMap.ValueField
        /// </summary>
        public static readonly string C_VALUEFIELD = "ValueField";
        /// <summary>
        /// This field maps to the column FieldMap.Ordinal
        /// </summary>
        public static readonly string C_ORDINAL = "Ordinal";
        /// <summary>
        /// This field maps to the column FieldMap.RowID
        /// </summary>
        public static readonly string C_ROWID = "RowID";
        /// <summary>
        /// This field maps to the column FieldMap.RowCreated
        /// </summary>
        public static readonly string C_ROWCREATED = "RowCreated";
        /// <summary>
        /// This field maps to the column FieldMap.RowVersion
        /// </summary>
        public static readonly string C_ROWVERSION = "RowVersion";
        /// <summary>
        /// This field maps to the column FieldMap.RowStatus
        /// </summary>
        public static readonly string C_ROWSTATUS = "RowStatus";
        #endregion


        public int FieldMapID
        {
            // A missing or null value reads back as int.MinValue, which also acts as the sentinel
            // passed to SetField.
            get { return GetField(C_FIELDMAPID, int.MinValue); }
            set { SetField(C_FIELDMAPID, value, int.MinValue); }
        }

        public string KeyField
        {
            get { return GetField(C_KEYFIELD, string.Empty); }
            // The maximum length comes from the FieldMapTable column descriptor, so changing the
            // schema length there changes this limit.
            set { SetField(C_KEYFIELD, value, FieldMapTable.KeyFieldCol.MaximumLength); }
        }

        public string ValueField
        {
            get { return GetField(C_VALUEFIELD, string.Empty); }
            set { SetField(C_VALUEFIELD, value, FieldMapTable.ValueFieldCol.MaximumLength); }
        }

        public int Ordinal
        {
            // Ordinal reads back as int.MinValue when no value is set.
            get { return GetField(C_ORDINAL, int.MinValue); }
            set { SetField(C_ORDINAL, value, int.MinValue); }
        }

    #region system managed data

        public override Guid RowID
        {
            get { return GetField(C_ROWID, Guid.Empty); }
            // RowID is set without a sentinel or a length limit, unlike the other system columns.
            set { SetField(C_ROWID, value); }
        }

        public override DateTime RowCreated
        {
            get { return GetField(C_ROWCREATED, DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }

        public override DateTime RowVersion
        {
            get { return GetField(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }

        public override string RowStatus
        {
            get { return GetField(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, FieldMapTable.RowStatusCol.MaximumLength); }
        }
        #endregion


        /// <summary>
        /// Builds a single-line dump of every column. Unset values print as their defaults, for
        /// example int.MinValue or DateTime.MinValue.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("FieldMap Row");
            sb.Append(" | " + C_FIELDMAPID + "=");
            sb.Append(FieldMapID);
            sb.Append(" | " + C_KEYFIELD + "=");
            sb.Append(KeyField);
            sb.Append(" | " + C_VALUEFIELD + "=");
            sb.Append(ValueField);
            sb.Append(" | " + C_ORDINAL + "=");
            sb.Append(Ordinal);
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
