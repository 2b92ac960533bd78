/*
 * Wraps one DataRow of the QualificationStandard table as typed properties. Each property reads
 * via GetField with a type-specific default and writes via SetField. String setters take their
 * maximum length from QualificationStandardTable's static Column fields, so that class must
 * declare CodeCol, TitleCol and RowStatusCol. The C_ constants give the column names shared with
 * that table class.
 */
using System;
using System.Text;

namespace Elledor.DataAccess.Model.Datacard
{
	public class QualificationStandard : Elledor.DataAccess.Common.Row
	{
		public static readonly string C_QUALIFICATIONSTANDARDID = "QualificationStandardID";
		public static readonly string C_STANDARDSORGANIZATIONID = "StandardsOrganizationID";
		public static readonly string C_CODE = "Code";
		public static readonly string C_TITLE = "Title";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";

		/// <summary>
		/// No state is kept here; all values live in the DataRow passed to the base class.
		/// </summary>
		public QualificationStandard(Elledor.DataAccess.Common.Table table, System.Data.DataRow row) : base(table, row)
		{
		}

		public int QualificationStandardID
		{
			get
			{
				return GetField<int>(C_QUALIFICATIONSTANDARDID, int.MinValue);
			}
			set
			{
				// The same int.MinValue given as the read default is passed to SetField.
				SetField(C_QUALIFICATIONSTANDARDID, value, int.MinValue);
			}
		}
		public int StandardsOrganizationID
		{
			get
			{
				return GetField<int>(C_STANDARDSORGANIZATIONID, int.MinValue);
			}
			set
			{
				SetField(C_STANDARDSORGANIZATIONID, value, int.MinValue);
			}
		}
		public string Code
		{
			get
			{
				return GetField<string>(C_CODE, string.Empty);
			}
			set
			{
				// The Code and Title limits are read from the table's Column definitions on each
				// set, not stored on the row.
				this.SetField(C_CODE, value, QualificationStandardTable.CodeCol.MaximumLength);
			}
		}
		public string Title
		{
			get
			{
				return GetField<string>(C_TITLE, string.Empty);
			}
			set
			{
				this.SetField(C_TITLE, value, QualificationStandardTable.TitleCol.MaximumLength);
			}
		}
		public override System.Guid RowID
		{
			get
			{
				return GetField<System.Guid>(C_ROWID, System.Guid.Empty);
			}
			set
			{
				// The Guid setter passes no third argument, unlike the int and DateTime setters.
				SetField(C_ROWID, value);
			}
		}
		public override DateTime RowCreated
		{
			get
			{
				return GetField<System.DateTime>(C_ROWCREATED, DateTime.MinValue);
			}
			set
			{
				SetField(C_ROWCREATED, value, DateTime.MinValue);
			}
		}
		public override DateTime RowVersion
		{
			get
			{
				return GetField<System.DateTime>(C_ROWVERSION, DateTime.MinValue);
			}
			set
			{
				SetField(C_ROWVERSION, value, DateTime.MinValue);
			}
		}
		public override string RowStatus
		{
			get
			{
				return GetField<string>(C_ROWSTATUS, string.Empty);
			}
			set
			{
				this.SetField(C_ROWSTATUS, value, QualificationStandardTable.RowStatusCol.MaximumLength);
			}
		}

		public override string ToString()
		{
			// Lists every field in column order after "QualificationStandard Row", for example
			// "... | StandardsOrganizationID=3 | Code=ABC | ...". Values are read through the
			// properties.
			StringBuilder sb = new StringBuilder();
			sb.Append("QualificationStandard Row");
			sb.Append(" | " + C_QUALIFICATIONSTANDARDID + "=");
			sb.Append(QualificationStandardID);
			sb.Append(" | " + C_STANDARDSORGANIZATIONID + "=");
			sb.Append(StandardsOrganizationID);
			sb.Append(" | " + C_CODE + "=");
			sb.Append(Code);
			sb.Append(" | " + C_TITLE + "=");
			sb.Append(Title);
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
