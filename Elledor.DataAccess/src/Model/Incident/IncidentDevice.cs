/*
 * Wraps one DataRow of IncidentDeviceTable as a typed row, reading and writing columns through the
 * base Row's GetField and SetField with the C_ constants as column keys. Those constants must
 * match the DataColumn names that IncidentDeviceTable's constructor adds. Instances are created by
 * the table's NewRow, its indexer and its Rows wrapper, which build a new wrapper around the
 * DataRow on each access. Latitude and Longitude are the exception: they are held in this object
 * rather than in the row.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using System.Data.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class IncidentDevice : Elledor.DataAccess.Common.Row
	{
		/// <summary>
		/// These two values are not columns: the table's SELECT, INSERT and UPDATE texts never
		/// mention them, and ToString skips them. Because the table's indexer builds a new
		/// IncidentDevice on each call, a value set through table[0].Latitude is gone the next time
		/// table[0] is read.
		/// </summary>
		private decimal _Latitude = (decimal)-0.0000000000000000000000000001;
		private decimal _Longitude = (decimal)-0.0000000000000000000000000001;

		#region Constructors
		public IncidentDevice(Table table, System.Data.DataRow row)
		: base(table, row)
		{
		}
		#endregion

		#region Public Properties
		public int IncidentDeviceID
		{
			get { return GetField(C_INCIDENTDEVICEID, int.MinValue); }
			set { SetField(C_INCIDENTDEVICEID, value, int.MinValue); }
		}
		public string DeviceUID
		{
			get { return GetField(C_DEVICEUID, string.Empty); }
			// The limit passed here comes from the column definition in IncidentDeviceTable,
			// declared as 100 for DeviceUID and 64 for DeviceName.
			set { SetField(C_DEVICEUID, value, IncidentDeviceTable.DeviceUIDCol.MaximumLength); }
		}
		public string DeviceName
		{
			get { return GetField(C_DEVICENAME, string.Empty); }
			set { SetField(C_DEVICENAME, value, IncidentDeviceTable.DeviceNameCol.MaximumLength); }
		}
		public decimal Latitude
		{
			get { return _Latitude; }
			set { _Latitude = value; }
		}
		public decimal Longitude
		{
			get { return _Longitude; }
			set { _Longitude = value; }
		}
		public int IncidentID
		{
			get { return GetField(C_INCIDENTID, int.MinValue); }
			set { SetField(C_INCIDENTID, value, int.MinValue); }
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
			// RowStatusCol is declared with a maximum length of 1, so this setter passes 1 as its
			// limit.
			set { SetField(C_ROWSTATUS, value, IncidentDeviceTable.RowStatusCol.MaximumLength); }
		}
		#endregion

		#region Column Names
		public static readonly string C_INCIDENTDEVICEID = "IncidentDeviceID";
		public static readonly string C_DEVICEUID = "DeviceUID";
		public static readonly string C_DEVICENAME = "DeviceName";
		public static readonly string C_INCIDENTID = "IncidentID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion

		/// <summary>
		/// Shows the eight columns in declaration order, for example "IncidentDevice Row |
		/// IncidentDeviceID=7 | DeviceUID=abc | ...", with Latitude and Longitude left out.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("IncidentDevice Row");
			sb.Append(" | " + C_INCIDENTDEVICEID + "=");
			sb.Append(IncidentDeviceID);
			sb.Append(" | " + C_DEVICEUID + "=");
			sb.Append(DeviceUID);
			sb.Append(" | " + C_DEVICENAME + "=");
			sb.Append(DeviceName);
			sb.Append(" | " + C_INCIDENTID + "=");
			sb.Append(IncidentID);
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
