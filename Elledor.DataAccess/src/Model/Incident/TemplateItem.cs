/*
 * Gives a typed view over one DataRow of the TemplateItem table, using the same GetField and
 * SetField accessors and string-constant column names as the other row classes. TemplateID and
 * ParentTemplateItemID hold int ids of other rows and are read and written like any other int
 * column. As in Template, creating a wrapper replaces a DBNull IsProtected with false in the
 * underlying row.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>Column Definitions: Code will be used to reference the template item within code. Ordinal is the order of the item within the list of items.</summary>
	public class TemplateItem : Row
	{
		#region Runtime methods

		public TemplateItem(Table table, DataRow row): base(table, row)
		{
			// Writing false here changes the DataRow on wrap and marks an attached Unchanged row
			// as Modified. The literal must match C_ISPROTECTED.
			if(Convert.IsDBNull(row["IsProtected"])) row["IsProtected"] = false;
		}
		#endregion
		#region Public properties

		public int TemplateItemID
		{
			get { return GetField(C_TEMPLATEITEMID, Int32.MinValue); }
			set { SetField(C_TEMPLATEITEMID, value, Int32.MinValue); }
		}

		public string Code
		{
			get { return GetField(C_CODE, string.Empty); }
			// Code, Name and TypeCode each take their length limit from the matching
			// TemplateItemTable column.
			set { SetField(C_CODE, value, TemplateItemTable.CodeCol.MaximumLength); }
		}

		public string Name
		{
			get { return GetField(C_NAME, string.Empty); }
			set { SetField(C_NAME, value, TemplateItemTable.NameCol.MaximumLength); }
		}

		public string TypeCode
		{
			get { return GetField(C_TYPECODE, string.Empty); }
			set { SetField(C_TYPECODE, value, TemplateItemTable.TypeCodeCol.MaximumLength); }
		}

		/// <summary>
		/// Ordinal is a 16-bit value, so its sentinel is Int16.MinValue (-32768), not the Int32 one
		/// used by the id properties.
		/// </summary>
		public Int16 Ordinal
		{
			get { return GetField(C_ORDINAL, Int16.MinValue); }
			set { SetField(C_ORDINAL, value, Int16.MinValue); }
		}

		public bool IsProtected
		{
			get { return GetField(C_ISPROTECTED, false); }
			set { SetField(C_ISPROTECTED, value); }
		}

		public int ParentTemplateItemID
		{
			get { return GetField(C_PARENTTEMPLATEITEMID, Int32.MinValue); }
			set { SetField(C_PARENTTEMPLATEITEMID, value, Int32.MinValue); }
		}

		public int TemplateID
		{
			get { return GetField(C_TEMPLATEID, Int32.MinValue); }
			set { SetField(C_TEMPLATEID, value, Int32.MinValue); }
		}

		public override Guid RowID
		{
			get { return GetField(C_ROWID, Guid.Empty); }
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
			set { SetField(C_ROWSTATUS, value, TemplateItemTable.RowStatusCol.MaximumLength); }
		}
		#endregion
		#region ToString

		public override string ToString()
		{
			// Produces a single line such as 'TemplateItem Row | TemplateItemID=5 | Code=A1 | ...'
			// with fields in declaration order. Bools print as True or False, and DateTimes use
			// the current culture's format.
			StringBuilder buf = new StringBuilder();
			buf.Append("TemplateItem Row");
			buf.Append(" | " + C_TEMPLATEITEMID + "=");
			buf.Append(TemplateItemID);
			buf.Append(" | " + C_CODE + "=");
			buf.Append(Code);
			buf.Append(" | " + C_NAME + "=");
			buf.Append(Name);
			buf.Append(" | " + C_TYPECODE + "=");
			buf.Append(TypeCode);
			buf.Append(" | " + C_ORDINAL + "=");
			buf.Append(Ordinal);
			buf.Append(" | " + C_ISPROTECTED + "=");
			buf.Append(IsProtected);
			buf.Append(" | " + C_PARENTTEMPLATEITEMID + "=");
			buf.Append(ParentTemplateItemID);
			buf.Append(" | " + C_TEMPLATEID + "=");
			buf.Append(TemplateID);
			buf.Append(" | " + C_ROWID + "=");
			buf.Append(RowID);
			buf.Append(" | " + C_ROWCREATED + "=");
			buf.Append(RowCreated);
			buf.Append(" | " + C_ROWVERSION + "=");
			buf.Append(RowVersion);
			buf.Append(" | " + C_ROWSTATUS + "=");
			buf.Append(RowStatus);
			return buf.ToString();
		}
		#endregion
		#region Public static constant strings

		/// <summary>
		/// These are the column names passed to GetField and SetField and printed by ToString.
		/// Changing a value changes which DataRow column each property touches.
		/// </summary>
		public static readonly string C_TEMPLATEITEMID = "TemplateItemID";
		public static readonly string C_CODE = "Code";
		public static readonly string C_NAME = "Name";
		public static readonly string C_TYPECODE = "TypeCode";
		public static readonly string C_ORDINAL = "Ordinal";
		public static readonly string C_ISPROTECTED = "IsProtected";
		public static readonly string C_PARENTTEMPLATEITEMID = "ParentTemplateItemID";
		public static readonly string C_TEMPLATEID = "TemplateID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion
	}
}
