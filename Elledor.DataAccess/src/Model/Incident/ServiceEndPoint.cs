/*
 * Wraps one DataRow as a typed Row that holds an issuer ID, an endpoint type string and a URL
 * string next to the row-tracking columns. Each property maps to the column named by its C_
 * constant, through the base GetField and SetField. The constructor only hands the table and row
 * to the base Row. ServiceEndPointType, ServiceURL and RowStatus are written with the maximum
 * lengths defined on ServiceEndPointTable. The int columns pass Int32.MinValue on both read and
 * write.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class ServiceEndPoint : Row
	{
		//---------------------------------------------
		// Constructor.
		//---------------------------------------------
		public ServiceEndPoint(Elledor.DataAccess.Common.Table table, DataRow row)
			: base(table, row )
		{
		}

		//---------------------------------------------
		// ColumnNames
		//---------------------------------------------
		public static readonly string C_SERVICEENDPOINTID = "ServiceEndPointID";
		/// <summary>
		/// The properties and ToString look up the row's cells by these names, so each one must
		/// equal a DataTable column name.
		/// </summary>
		public static readonly string C_ISSUERID = "IssuerID";
		public static readonly string C_SERVICEENDPOINTTYPE = "ServiceEndPointType";
		public static readonly string C_SERVICEURL = "ServiceURL";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		//---------------------------------------------
		// ColumnValue (Properties)
		//---------------------------------------------                
		public int ServiceEndPointID
		{
			get { return GetField<int>(C_SERVICEENDPOINTID, Int32.MinValue);}
			set { SetField<int>(C_SERVICEENDPOINTID, value, Int32.MinValue);}
		}
		public int IssuerID
		{
			// IssuerID is a plain int column, passing Int32.MinValue to both GetField and
			// SetField.
			get { return GetField<int>(C_ISSUERID, Int32.MinValue);}
			set { SetField<int>(C_ISSUERID, value, Int32.MinValue);}
		}
		public string ServiceEndPointType
		{
			get { return GetField<string>(C_SERVICEENDPOINTTYPE, string.Empty);}
			// The type and URL setters both take their limits from ServiceEndPointTable's column
			// definitions, so the accepted lengths follow that table's schema.
			set { SetField(C_SERVICEENDPOINTTYPE, value, ServiceEndPointTable.ServiceEndPointTypeCol.MaximumLength);}
		}
		public string ServiceURL
		{
			// The URL is kept as a string. Nothing here parses it or checks it as a URI.
			get { return GetField<string>(C_SERVICEURL, string.Empty);}
			set { SetField(C_SERVICEURL, value, ServiceEndPointTable.ServiceURLCol.MaximumLength);}
		}
		public override Guid RowID {
			get { return GetField<Guid>(C_ROWID, Guid.Empty);}
			set { SetField<Guid>(C_ROWID, value);}
		}
		public override DateTime RowCreated {
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue);}
			set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue);}
		}
		public override DateTime RowVersion {
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue);}
			set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue);}
		}
		public override string RowStatus {
			get { return GetField<string>(C_ROWSTATUS, string.Empty);}
			set { SetField(C_ROWSTATUS, value, ServiceEndPointTable.RowStatusCol.MaximumLength);}
		}

		//----------------------------------------------
		//	ToString
		//----------------------------------------------
		public override string ToString()
		{
			// Builds a line such as 'ServiceEndPoint Row | ServiceEndPointID=1 | IssuerID=… |
			// ServiceEndPointType=… | ServiceURL=…', followed by RowID, RowCreated, RowVersion and
			// RowStatus. The dates are formatted with the current culture.
			var sb = new StringBuilder();
			sb.Append("ServiceEndPoint Row");
			sb.Append(" | " + C_SERVICEENDPOINTID+ "=");
			sb.Append(ServiceEndPointID);
			sb.Append(" | " + C_ISSUERID+ "=");
			sb.Append(IssuerID);
			sb.Append(" | " + C_SERVICEENDPOINTTYPE+ "=");
			sb.Append(ServiceEndPointType);
			sb.Append(" | " + C_SERVICEURL+ "=");
			sb.Append(ServiceURL);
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
