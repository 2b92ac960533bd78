/*
 * Wraps one DataRow of the image table and exposes each column as a typed property. Scalar columns
 * go through the base Row's GetField and SetField, with a fallback value for numbers and dates
 * and, for strings, the MaximumLength from TraxImageTable's column metadata. Image reads and
 * writes the row directly instead. The C_ constants hold the column names shared with the table
 * definition.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class TraxImage : Row
    {
		#region Constructor

		/// <summary>
		/// Column-name constants used by the accessors and ToString; the Image accessor uses its
		/// own literal instead of C_IMAGE.
		/// </summary>
		public static readonly string C_TRAXIMAGEID = "TraxImageID";
		public static readonly string C_IMAGE = "Image";
		public static readonly string C_IMAGEFORMAT = "ImageFormat";
		public static readonly string C_TYPECODE = "TypeCode";
		public static readonly string C_TRAXID = "TraxID";

		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";

		#endregion

		#region Constructor
		public TraxImage(Table table, DataRow row)
            : base(table, row)
        {
        }
        #endregion             

        #region Accessors

		public int TraxImageID
		{
			// int.MinValue is passed as the fallback both when reading and when writing this
			// column.
			get { return GetField<int>(C_TRAXIMAGEID, int.MinValue); }
			set { SetField<int>(C_TRAXIMAGEID, value, int.MinValue); }
		}

		public byte[] Image
		{
			// Bypasses GetField: the "as" cast yields null whenever the stored value is not a byte
			// array, for example DBNull in an empty column.
			get { return _row["Image"] as byte[]; }
			set { _row["Image"] = value; }
		}

		public string ImageFormat
		{
			get { return GetField<string>(C_IMAGEFORMAT, string.Empty); }
			// String setters pass the column's MaximumLength from TraxImageTable in place of a
			// fallback value.
			set { SetField(C_IMAGEFORMAT, value, TraxImageTable.ImageFormatCol.MaximumLength); }
		}

		public string TypeCode
		{
			get { return GetField<string>(C_TYPECODE, string.Empty); }
			set { SetField(C_TYPECODE, value, TraxImageTable.TypeCodeCol.MaximumLength); }
		}

		public int TraxID
		{
			get { return GetField<int>(C_TRAXID, int.MinValue); }
			set { SetField<int>(C_TRAXID, value, int.MinValue); }
		}
        #endregion

        #region RowMetaData Accessors
		public override Guid RowID
		{
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
			// Unlike the other setters, no fallback value is passed here.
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
			set { SetField(C_ROWSTATUS, value, TraxImageTable.RowStatusCol.MaximumLength); }
		}
        #endregion             

        #region Object overrides
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
			sb.Append("TraxImage Row");
			sb.Append(" | " + C_TRAXIMAGEID + "=");
			sb.Append(TraxImageID);
			sb.Append(" | " + C_IMAGE + "=");
			// StringBuilder.Append(object) writes the array's type name rather than its bytes, and
			// appends nothing for a null image.
			sb.Append(Image);
			sb.Append(" | " + C_IMAGEFORMAT + "=");
			sb.Append(ImageFormat);
			sb.Append(" | " + C_TYPECODE + "=");
			sb.Append(TypeCode);
			sb.Append(" | " + C_TRAXID + "=");
			sb.Append(TraxID);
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
        #endregion                    
    }
}
