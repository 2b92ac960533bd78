/*
 * Wraps one DataRow of the SubscribeIncidentTraxMedicalHistory table as typed properties. The
 * public name constants are the DataRow column keys, and every property reads and writes through
 * the base GetField and SetField with those keys. ToString builds a one-line dump by reading each
 * property in column order.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Constructed over an existing table and DataRow; the wrapper reads and writes that DataRow
	/// through the base class.
	/// </summary>
	public class SubscribeIncidentTraxMedicalHistory : Row
	{
		// @formatter:off
		public static readonly string C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID ="SubscribeIncidentTraxMedicalHistoryID";
		public static readonly string C_SUBSCRIBETRAXID ="SubscribeTraxID";
		public static readonly string C_INCIDENTTRAXMEDICALHISTORYID ="IncidentTraxMedicalHistoryID";
		public static readonly string C_SYNCDATE ="SyncDate";
		public static readonly string C_ROWID ="RowID";
		public static readonly string C_ROWCREATED ="RowCreated";
		public static readonly string C_ROWVERSION ="RowVersion";
		public static readonly string C_ROWSTATUS ="RowStatus";
		// @formatter:on

		public SubscribeIncidentTraxMedicalHistory(Table table, DataRow row) : base(table, row)
		{
		}


		/// <summary>
		/// Get/set field SubscribeIncidentTraxMedicalHistoryID.
		/// </summary>
		public int SubscribeIncidentTraxMedicalHistoryID
		{
			// Reads and writes both pass int.MinValue as the extra argument to the base GetField
			// and SetField, so both sides of this field use one value.
			get { return GetField<int>(C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID, int.MinValue); }
			set { SetField(C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID, value, int.MinValue); }
		}

		/// <summary>
		/// Get/set field SubscribeTraxID.
		/// </summary>
		public int SubscribeTraxID
		{
			get { return GetField<int>(C_SUBSCRIBETRAXID, int.MinValue); }
			set { SetField(C_SUBSCRIBETRAXID, value, int.MinValue); }
		}

		/// <summary>
		/// Get/set field IncidentTraxMedicalHistoryID.
		/// </summary>
		public int IncidentTraxMedicalHistoryID
		{
			get { return GetField<int>(C_INCIDENTTRAXMEDICALHISTORYID, int.MinValue); }
			set { SetField(C_INCIDENTTRAXMEDICALHISTORYID, value, int.MinValue); }
		}

		/// <summary>
		/// Get/set field SyncDate.
		/// </summary>
		public System.DateTime SyncDate
		{
			// DateTime fields follow the same pattern, passing DateTime.MinValue on both read and
			// write.
			get { return GetField<System.DateTime>(C_SYNCDATE, DateTime.MinValue); }
			set { SetField(C_SYNCDATE, value, DateTime.MinValue); }
		}

		/// <summary>
		/// Get/set field RowID.
		/// </summary>
		public override System.Guid RowID
		{
			get { return GetField<System.Guid>(C_ROWID, System.Guid.Empty); }
			// Unlike the other setters, this one passes no extra value to SetField.
			set { SetField(C_ROWID, value); }
		}

		/// <summary>
		/// Get/set field RowCreated.
		/// </summary>
		public override System.DateTime RowCreated
		{
			get { return GetField<System.DateTime>(C_ROWCREATED, DateTime.MinValue); }
			set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
		}

		/// <summary>
		/// Get/set field RowVersion.
		/// </summary>
		public override System.DateTime RowVersion
		{
			get { return GetField<System.DateTime>(C_ROWVERSION, DateTime.MinValue); }
			set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
		}

		/// <summary>
		/// Get/set field RowStatus.
		/// </summary>
		public override System.String RowStatus
		{
			get { return GetField<System.String>(C_ROWSTATUS, String.Empty); }
			// The setter passes the MaximumLength of
			// SubscribeIncidentTraxMedicalHistoryTable.RowStatusCol rather than a default value,
			// while the getter uses String.Empty.
			set { SetField(C_ROWSTATUS, value, SubscribeIncidentTraxMedicalHistoryTable.RowStatusCol.MaximumLength); }
		}

		/// <summary>
		/// Self-dump this instance as string complete with current column values.
		/// </summary>
		public override string ToString()
		{
			// Values come from the property getters, so output reads like
			// "SubscribeIncidentTraxMedicalHistory Row | SubscribeIncidentTraxMedicalHistoryID=5 |
			// SubscribeTraxID=7 | ..." with each getter's result printed as is.
			StringBuilder sb = new StringBuilder();
			sb.Append("SubscribeIncidentTraxMedicalHistory Row");
			sb.Append(" | " + SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID + "=");
			sb.Append(this.SubscribeIncidentTraxMedicalHistoryID);
			sb.Append(" | " + SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBETRAXID + "=");
			sb.Append(this.SubscribeTraxID);
			sb.Append(" | " + SubscribeIncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID + "=");
			sb.Append(this.IncidentTraxMedicalHistoryID);
			sb.Append(" | " + SubscribeIncidentTraxMedicalHistory.C_SYNCDATE + "=");
			sb.Append(this.SyncDate);
			sb.Append(" | " + SubscribeIncidentTraxMedicalHistory.C_ROWID + "=");
			sb.Append(this.RowID);
			sb.Append(" | " + SubscribeIncidentTraxMedicalHistory.C_ROWCREATED + "=");
			sb.Append(this.RowCreated);
			sb.Append(" | " + SubscribeIncidentTraxMedicalHistory.C_ROWVERSION + "=");
			sb.Append(this.RowVersion);
			sb.Append(" | " + SubscribeIncidentTraxMedicalHistory.C_ROWSTATUS + "=");
			sb.Append(this.RowStatus);
			return sb.ToString();
		}
	}
}
