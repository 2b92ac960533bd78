using System;
using System.Text;
using System.Xml.Serialization;
using System.Data;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Typed row over one DataRow of TraxCredentialQualMetric. The column-name constants must match
	/// the DataColumn names added by TraxCredentialQualMetricTable.
	/// </summary>
	public class TraxCredentialQualMetric : Row
	{
	    public static readonly string C_TRAXCREDENTIALQUALMETRICID = "TraxCredentialQualMetricID";
	    public static readonly string C_TRAXCREDENTIALQUALID = "TraxCredentialQualID";
	    public static readonly string C_QUALIFICATIONMETRICID = "QualificationMetricID";
	    public static readonly string C_VALUE = "Value";
	    public static readonly string C_ROWID = "RowID";
	    public static readonly string C_ROWCREATED = "RowCreated";
	    public static readonly string C_ROWVERSION = "RowVersion";
	    public static readonly string C_ROWSTATUS = "RowStatus";


		public TraxCredentialQualMetric(Table table, DataRow row) : base(table, row) {}
	
		/// <summary>
		/// Gets and sets the underlying typed TraxCredentialQualMetricID field.
		/// Enclose calls to this property within a check for IsDBNull on the DataTable.
		/// </summary>
		public int TraxCredentialQualMetricID
		{
			// Int32.MinValue is the default passed to GetField and SetField for this integer
			// column.
			get { return GetField<Int32>(C_TRAXCREDENTIALQUALMETRICID, Int32.MinValue); }
			set { SetField<Int32>(C_TRAXCREDENTIALQUALMETRICID, value, Int32.MinValue); }
		}

		/// <summary>
		/// Gets and sets the underlying typed TraxCredentialQualID field.
		/// Enclose calls to this property within a check for IsDBNull on the DataTable.
		/// </summary>
		public int TraxCredentialQualID
		{
			get { return GetField<Int32>(C_TRAXCREDENTIALQUALID, Int32.MinValue); }
			set { SetField<Int32>(C_TRAXCREDENTIALQUALID, value, Int32.MinValue); }
		}

		/// <summary>
		/// Gets and sets the underlying typed QualificationMetricID field.
		/// Enclose calls to this property within a check for IsDBNull on the DataTable.
		/// </summary>
		public int QualificationMetricID
		{
			get { return GetField<Int32>(C_QUALIFICATIONMETRICID, Int32.MinValue); }
			set { SetField<Int32>(C_QUALIFICATIONMETRICID, value, Int32.MinValue); }
		}

		/// <summary>
		/// Gets and sets the underlying typed Value field.
		/// Enclose calls to this property within a check for IsDBNull on the DataTable.
		/// </summary>
		public string Value
		{
			get { return GetField<String>(C_VALUE, ""); }
			// The setter passes ValueCol.MaximumLength, which is 25, to SetField.
			set { SetField(C_VALUE, value, TraxCredentialQualMetricTable.ValueCol.MaximumLength); }
		}

		/// <summary>
		/// Gets and sets the underlying typed RowID field.
		/// Enclose calls to this property within a check for IsDBNull on the DataTable.
		/// </summary>
		public override Guid RowID
		{
			// Guid.Empty is the default passed to GetField when RowID is read.
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
			set { SetField<Guid>(C_ROWID, value); }
		}

		/// <summary>
		/// Gets and sets the underlying typed RowCreated field.
		/// Enclose calls to this property within a check for IsDBNull on the DataTable.
		/// </summary>
		public override DateTime RowCreated
		{
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
			set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); }
		}

		/// <summary>
		/// Gets and sets the underlying typed RowVersion field.
		/// Enclose calls to this property within a check for IsDBNull on the DataTable.
		/// </summary>
		public override DateTime RowVersion
		{
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
			set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
		}

		/// <summary>
		/// Gets and sets the underlying typed RowStatus field.
		/// Enclose calls to this property within a check for IsDBNull on the DataTable.
		/// </summary>
		public override string RowStatus
		{
			get { return GetField<String>(C_ROWSTATUS, ""); }
			// The setter passes the RowStatus maximum length of 1 to SetField.
			set { SetField(C_ROWSTATUS, value, TraxCredentialQualMetricTable.RowStatusCol.MaximumLength); }
		}

		/// <summary>
		/// Produces a one-line dump such as "TraxCredentialQualMetric Row |
		/// TraxCredentialQualMetricID=7 | TraxCredentialQualID=3 | ...", reading every field
		/// through its typed property.
		/// </summary>
		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("TraxCredentialQualMetric Row");
			sb.Append(" | " + C_TRAXCREDENTIALQUALMETRICID + "=");
			sb.Append(TraxCredentialQualMetricID);
			sb.Append(" | " + C_TRAXCREDENTIALQUALID + "=");
			sb.Append(TraxCredentialQualID);
			sb.Append(" | " + C_QUALIFICATIONMETRICID + "=");
			sb.Append(QualificationMetricID);
			sb.Append(" | " + C_VALUE + "=");
			sb.Append(Value);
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
