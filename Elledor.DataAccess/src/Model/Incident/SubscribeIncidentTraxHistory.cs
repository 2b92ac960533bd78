/*
 * Wraps one DataRow as a typed Row that pairs a SubscribeTraxID with an IncidentTraxHistoryID and
 * records a SyncDate. Each property reads or writes its column by the name in a C_ constant,
 * through the base GetField and SetField. The constructor adds nothing to the base Row, so nulls
 * stay as loaded. Int columns pass Int32.MinValue and DateTime columns pass DateTime.MinValue on
 * both get and set. Only RowStatus takes a length limit, from SubscribeIncidentTraxHistoryTable.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class SubscribeIncidentTraxHistory : Row
	{
		//---------------------------------------------
		// Constructor.
		//---------------------------------------------
		public SubscribeIncidentTraxHistory(Elledor.DataAccess.Common.Table table, DataRow row)
			: base(table, row )
		{
		}

		//---------------------------------------------
		// ColumnNames
		//---------------------------------------------
		public static readonly string C_SUBSCRIBEINCIDENTTRAXHISTORYID = "SubscribeIncidentTraxHistoryID";
		/// <summary>
		/// These names key every property and ToString lookup, so each must match a DataTable
		/// column exactly.
		/// </summary>
		public static readonly string C_SUBSCRIBETRAXID = "SubscribeTraxID";
		public static readonly string C_INCIDENTTRAXHISTORYID = "IncidentTraxHistoryID";
		public static readonly string C_SYNCDATE = "SyncDate";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		//---------------------------------------------
		// ColumnValue (Properties)
		//---------------------------------------------                
		public int SubscribeIncidentTraxHistoryID
		{
			// The key column passes Int32.MinValue to both GetField and SetField, as the two
			// linked ID columns below do.
			get { return GetField<int>(C_SUBSCRIBEINCIDENTTRAXHISTORYID, Int32.MinValue);}
			set { SetField<int>(C_SUBSCRIBEINCIDENTTRAXHISTORYID, value, Int32.MinValue);}
		}
		public int SubscribeTraxID
		{
			get { return GetField<int>(C_SUBSCRIBETRAXID, Int32.MinValue);}
			set { SetField<int>(C_SUBSCRIBETRAXID, value, Int32.MinValue);}
		}
		public int IncidentTraxHistoryID
		{
			get { return GetField<int>(C_INCIDENTTRAXHISTORYID, Int32.MinValue);}
			set { SetField<int>(C_INCIDENTTRAXHISTORYID, value, Int32.MinValue);}
		}
		public DateTime SyncDate
		{
			// SyncDate passes DateTime.MinValue to both GetField and SetField, the same value used
			// for RowCreated and RowVersion.
			get { return GetField<DateTime>(C_SYNCDATE, DateTime.MinValue);}
			set { SetField<DateTime>(C_SYNCDATE, value, DateTime.MinValue);}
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
			// RowStatus is the only column in this class whose setter carries a length, taken from
			// SubscribeIncidentTraxHistoryTable.RowStatusCol.
			set { SetField(C_ROWSTATUS, value, SubscribeIncidentTraxHistoryTable.RowStatusCol.MaximumLength);}
		}

		//----------------------------------------------
		//	ToString
		//----------------------------------------------
		public override string ToString()
		{
			// Gives a line such as 'SubscribeIncidentTraxHistory Row |
			// SubscribeIncidentTraxHistoryID=3 | SubscribeTraxID=… | IncidentTraxHistoryID=… |
			// SyncDate=…', then the row-tracking columns. SyncDate and the other DateTime values
			// use the current culture's date format.
			var sb = new StringBuilder();
			sb.Append("SubscribeIncidentTraxHistory Row");
			sb.Append(" | " + C_SUBSCRIBEINCIDENTTRAXHISTORYID+ "=");
			sb.Append(SubscribeIncidentTraxHistoryID);
			sb.Append(" | " + C_SUBSCRIBETRAXID+ "=");
			sb.Append(SubscribeTraxID);
			sb.Append(" | " + C_INCIDENTTRAXHISTORYID+ "=");
			sb.Append(IncidentTraxHistoryID);
			sb.Append(" | " + C_SYNCDATE+ "=");
			sb.Append(SyncDate);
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
