/*
 * Wraps one DataRow of the QualificationCertification table as typed properties, reading and
 * writing each field through the base Row's GetField and SetField by column name. The C_ constants
 * are the single source of those names. The matching table class reuses them for its DataColumns,
 * its "@" parameter names and its column lookup, so they must equal the SQL column names. String
 * setters take their length limit from the table's static Column definitions, so the row and table
 * classes depend on each other.
 */
using System;
using System.Text;

namespace Elledor.DataAccess.Model.Datacard
{
	public class QualificationCertification : Elledor.DataAccess.Common.Row
	{
		public static readonly string C_QUALIFICATIONCERTIFICATIONID = "QualificationCertificationID";
		public static readonly string C_QUALIFICATIONSTANDARDID = "QualificationStandardID";
		public static readonly string C_CERTIFICATION = "Certification";
		public static readonly string C_LEVELS = "Levels";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";

		/// <summary>
		/// This class keeps no values of its own. Every property read and write passes through the
		/// base class to the DataRow given here.
		/// </summary>
		public QualificationCertification(Elledor.DataAccess.Common.Table table, System.Data.DataRow row) : base(table, row)
		{
		}

		public int QualificationCertificationID
		{
			get
			{
				// int.MinValue is passed as the default argument for each int column, and the
				// setter hands SetField the same value.
				return GetField<int>(C_QUALIFICATIONCERTIFICATIONID, int.MinValue);
			}
			set
			{
				SetField(C_QUALIFICATIONCERTIFICATIONID, value, int.MinValue);
			}
		}
		public int QualificationStandardID
		{
			get
			{
				return GetField<int>(C_QUALIFICATIONSTANDARDID, int.MinValue);
			}
			set
			{
				SetField(C_QUALIFICATIONSTANDARDID, value, int.MinValue);
			}
		}
		public string Certification
		{
			get
			{
				return GetField<string>(C_CERTIFICATION, string.Empty);
			}
			set
			{
				// The limit comes from CertificationCol, declared with length 255, rather than a
				// literal, so changing the column definition changes what this setter accepts.
				this.SetField(C_CERTIFICATION, value, QualificationCertificationTable.CertificationCol.MaximumLength);
			}
		}
		public int Levels
		{
			get
			{
				return GetField<int>(C_LEVELS, int.MinValue);
			}
			set
			{
				SetField(C_LEVELS, value, int.MinValue);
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
				// Unlike the int, string and DateTime setters, no third argument is passed for the
				// Guid column.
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
				// RowStatusCol is declared with length 1.
				this.SetField(C_ROWSTATUS, value, QualificationCertificationTable.RowStatusCol.MaximumLength);
			}
		}

		public override string ToString()
		{
			// Produces one line such as "QualificationCertification Row |
			// QualificationCertificationID=5 | QualificationStandardID=2 | ..." with fields in
			// column order. It reads through the properties, so the same defaults apply as for any
			// other read.
			StringBuilder sb = new StringBuilder();
			sb.Append("QualificationCertification Row");
			sb.Append(" | " + C_QUALIFICATIONCERTIFICATIONID + "=");
			sb.Append(QualificationCertificationID);
			sb.Append(" | " + C_QUALIFICATIONSTANDARDID + "=");
			sb.Append(QualificationStandardID);
			sb.Append(" | " + C_CERTIFICATION + "=");
			sb.Append(Certification);
			sb.Append(" | " + C_LEVELS + "=");
			sb.Append(Levels);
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
