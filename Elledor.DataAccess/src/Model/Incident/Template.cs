/*
 * Gives a typed view over one DataRow of the Template table. It reads and writes the columns
 * through the base Row's GetField and SetField, naming them by the string constants defined below.
 * Wrapping a row also fills a missing IsProtected with false, so every wrapped row reads that flag
 * as a real boolean.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class Template : Row
	{
		#region Runtime methods

		public Template(Table table, DataRow row): base(table, row)
		{
			// This writes into the DataRow itself whenever a wrapper is created, even one made
			// only to read. A DBNull there becomes false, and a row already in a table with state
			// Unchanged turns Modified. The literal must stay equal to C_ISPROTECTED.
			if(Convert.IsDBNull(row["IsProtected"])) row["IsProtected"] = false;
		}
		#endregion
		#region Public properties

		public int TemplateID
		{
			get { return GetField(C_TEMPLATEID, Int32.MinValue); }
			set { SetField(C_TEMPLATEID, value, Int32.MinValue); }
		}

		public string Name
		{
			get { return GetField(C_NAME, string.Empty); }
			// The string setters take each column's MaximumLength from TemplateTable, so the limit
			// is kept in one place with the column definition.
			set { SetField(C_NAME, value, TemplateTable.NameCol.MaximumLength); }
		}

		public bool IsProtected
		{
			get { return GetField(C_ISPROTECTED, false); }
			set { SetField(C_ISPROTECTED, value); }
		}

		public string TypeCode
		{
			get { return GetField(C_TYPECODE, string.Empty); }
			set { SetField(C_TYPECODE, value, TemplateTable.TypeCodeCol.MaximumLength); }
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
			set { SetField(C_ROWSTATUS, value, TemplateTable.RowStatusCol.MaximumLength); }
		}
		#endregion
		#region ToString

		public override string ToString()
		{
			StringBuilder buf = new StringBuilder();
			buf.Append("Template Row");
			buf.Append(" | " + C_TEMPLATEID + "=");
			buf.Append(TemplateID);
			buf.Append(" | " + C_NAME + "=");
			buf.Append(Name);
			buf.Append(" | " + C_ISPROTECTED + "=");
			buf.Append(IsProtected);
			buf.Append(" | " + C_TYPECODE + "=");
			buf.Append(TypeCode);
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

		public static readonly string C_TEMPLATEID = "TemplateID";
		public static readonly string C_NAME = "Name";
		public static readonly string C_ISPROTECTED = "IsProtected";
		public static readonly string C_TYPECODE = "TypeCode";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion
	}
}
