/*
 * Wraps one DataRow holding a barcode string, an item identity, an integer HashCode and the
 * standard row metadata, exposing each column as a typed property. All properties read and write
 * through the base Row's GetField and SetField keyed by the C_ constants. String setters pass the
 * MaximumLength of the matching MsgBarcodesTable column, and ToString flattens every property into
 * one pipe-separated line.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class MsgBarcodes : Row
    {
        #region Column names

        /// <summary>
        /// Keys for the DataRow lookups below; each must match a column name of the underlying
        /// table.
        /// </summary>
        public static readonly string C_MSGBARCODESID = "MsgBarcodesID";
        public static readonly string C_ITEMIDENTITY = "ItemIdentity";
        public static readonly string C_BARCODE = "Barcode";
        public static readonly string C_HASHCODE = "HashCode";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        #endregion

        public MsgBarcodes(Table table, DataRow row) : base(table, row) {}

		#region Properties

        /// <summary>
        /// Int32.MinValue is passed to both accessors as the shared marker for this key.
        /// </summary>
        public int MsgBarcodesID
        {
            get { return GetField<int>(C_MSGBARCODESID, Int32.MinValue); }
            set { SetField<int>(C_MSGBARCODESID, value, Int32.MinValue); }
        }        

        public string ItemIdentity
        {
            get { return GetField<string>(C_ITEMIDENTITY, string.Empty); }
            set { SetField(C_ITEMIDENTITY, value, MsgBarcodesTable.ItemIdentityCol.MaximumLength); }
        }        

        /// <summary>
        /// Barcode text is set with MsgBarcodesTable.BarcodeCol.MaximumLength as the limit; no
        /// format check is made here.
        /// </summary>
        public string Barcode
        {
            get { return GetField<string>(C_BARCODE, string.Empty); }
            set { SetField(C_BARCODE, value, MsgBarcodesTable.BarcodeCol.MaximumLength); }
        }        

        /// <summary>
        /// A stored int column, not a computed value. This class does not override GetHashCode, so
        /// this property and object.GetHashCode are unrelated.
        /// </summary>
        public int HashCode
        {
            get { return GetField<int>(C_HASHCODE, Int32.MinValue); }
            set { SetField<int>(C_HASHCODE, value, Int32.MinValue); }
        }        

        #region Inherited

        /// <summary>
        /// RowID is written with the two-argument SetField, with no marker value.
        /// </summary>
        public override Guid RowID
        {
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
            set { SetField<Guid>(C_ROWID, value); }
        }        

        public override DateTime RowCreated
        {
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
            set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); }
        }        

        public override DateTime RowVersion
        {
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
            set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
        }        

        public override string RowStatus
        {
            get { return GetField<string>(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, MsgBarcodesTable.RowStatusCol.MaximumLength); }
        }        

        #endregion
        #endregion
        
        #region Extension methods

        /// <summary>
        /// Produces "MsgBarcodes Row | MsgBarcodesID=... | ItemIdentity=... | ..." by appending one
        /// " | Name=value" segment per property in declaration order.
        /// </summary>
        public override string ToString()
		{
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("MsgBarcodes Row");
            stringBuilder.Append(" | " + MsgBarcodes.C_MSGBARCODESID + "=");
            stringBuilder.Append(this.MsgBarcodesID);
            stringBuilder.Append(" | " + MsgBarcodes.C_ITEMIDENTITY + "=");
            stringBuilder.Append(this.ItemIdentity);
            stringBuilder.Append(" | " + MsgBarcodes.C_BARCODE + "=");
            stringBuilder.Append(this.Barcode);
            stringBuilder.Append(" | " + MsgBarcodes.C_HASHCODE + "=");
            stringBuilder.Append(this.HashCode);
            stringBuilder.Append(" | " + MsgBarcodes.C_ROWID + "=");
            stringBuilder.Append(this.RowID);
            stringBuilder.Append(" | " + MsgBarcodes.C_ROWCREATED + "=");
            stringBuilder.Append(this.RowCreated);
            stringBuilder.Append(" | " + MsgBarcodes.C_ROWVERSION + "=");
            stringBuilder.Append(this.RowVersion);
            stringBuilder.Append(" | " + MsgBarcodes.C_ROWSTATUS + "=");
            stringBuilder.Append(this.RowStatus);

			return stringBuilder.ToString();
		}

        #endregion
    }
}
