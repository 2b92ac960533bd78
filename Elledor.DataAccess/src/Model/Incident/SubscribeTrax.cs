/*
 * Gives a typed view over one DataRow of the SubscribeTrax table. Each property reads or writes a
 * column of the wrapped row through the base Row's GetField and SetField, naming the column by the
 * static string constants at the bottom. These constants are also used outside this class, for
 * instance by the foreign relation in SubscribeIncidentTraxVerifyHistoryTable that links to
 * SubscribeTraxID. Changing a constant's value therefore changes the column looked up in both
 * places.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class SubscribeTrax : Row
	{
		#region Runtime methods

		public SubscribeTrax(Table table, DataRow row): base(table, row)
		{
		}
		#endregion
		#region Public properties

		/// <summary>
		/// Each int and DateTime property passes its type's MinValue to both GetField and SetField.
		/// Keep the two arguments equal when changing either one.
		/// </summary>
		public int SubscribeTraxID
		{
			get { return GetField(C_SUBSCRIBETRAXID, Int32.MinValue); }
			set { SetField(C_SUBSCRIBETRAXID, value, Int32.MinValue); }
		}

		public int IncidentDeviceID
		{
			get { return GetField(C_INCIDENTDEVICEID, Int32.MinValue); }
			set { SetField(C_INCIDENTDEVICEID, value, Int32.MinValue); }
		}

		public int TraxID
		{
			get { return GetField(C_TRAXID, Int32.MinValue); }
			set { SetField(C_TRAXID, value, Int32.MinValue); }
		}

		public int TraxLinkID
		{
			get { return GetField(C_TRAXLINKID, Int32.MinValue); }
			set { SetField(C_TRAXLINKID, value, Int32.MinValue); }
		}

		public DateTime SyncDate
		{
			get { return GetField(C_SYNCDATE, DateTime.MinValue); }
			set { SetField(C_SYNCDATE, value, DateTime.MinValue); }
		}

		public override Guid RowID
		{
			get { return GetField(C_ROWID, Guid.Empty); }
			// RowID passes no sentinel to SetField, unlike the other value-typed properties.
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
			// The length limit for RowStatus comes from SubscribeTraxTable.RowStatusCol, so the
			// rule lives with the table's column definition.
			set { SetField(C_ROWSTATUS, value, SubscribeTraxTable.RowStatusCol.MaximumLength); }
		}
		#endregion
		#region ToString

		public override string ToString()
		{
			// Builds one line of Name=value pairs joined by ' | ', in property order, reading each
			// value through its getter.
			StringBuilder buf = new StringBuilder();
			buf.Append("SubscribeTrax Row");
			buf.Append(" | " + C_SUBSCRIBETRAXID + "=");
			buf.Append(SubscribeTraxID);
			buf.Append(" | " + C_INCIDENTDEVICEID + "=");
			buf.Append(IncidentDeviceID);
			buf.Append(" | " + C_TRAXID + "=");
			buf.Append(TraxID);
			buf.Append(" | " + C_TRAXLINKID + "=");
			buf.Append(TraxLinkID);
			buf.Append(" | " + C_SYNCDATE + "=");
			buf.Append(SyncDate);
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

		public static readonly string C_SUBSCRIBETRAXID = "SubscribeTraxID";
		public static readonly string C_INCIDENTDEVICEID = "IncidentDeviceID";
		public static readonly string C_TRAXID = "TraxID";
		public static readonly string C_TRAXLINKID = "TraxLinkID";
		public static readonly string C_SYNCDATE = "SyncDate";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion
	}
}
