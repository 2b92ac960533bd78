/*
 * Wraps one DataRow of the IncidentTraxAttribute table as typed properties, reading and writing
 * fields by the column name constants through the Row base's GetField and SetField. Value-type
 * properties pass their type's MinValue to both GetField and SetField. String setters pass the
 * maximum length of the matching Column in IncidentTraxAttributeTable, and RowID passes Guid.Empty
 * only when reading. ToString lists every field, and the nested Settings class holds a Setting
 * name.
 */
namespace Elledor.DataAccess.Model.Incident
{
	using System;
	using System.Text;
	using System.Data;
	using System.Data.Common;
	
	using Elledor.DataAccess.Common;
	
	/// <summary>
	/// IncidentTraxAttribute
	/// Represents a single row of the
	/// IncidentTraxAttributeTable and may be used independently.
	/// </summary>
	public class IncidentTraxAttribute : Row
	{
		#region Column Name Constants
		/// <summary>
		/// Column names used as DataRow field keys; each one must equal a column name of the
		/// underlying DataTable. As static readonly fields rather than const, they are read at run
		/// time.
		/// </summary>
		public static readonly string C_INCIDENTTRAXATTRIBUTEID = "IncidentTraxAttributeID";
		public static readonly string C_INCIDENTTRAXID = "IncidentTraxID";
		public static readonly string C_SETTING = "Setting";
		public static readonly string C_VALUE = "Value";
		public static readonly string C_ACTIVITYDATE = "ActivityDate";
		public static readonly string C_GPSLAT = "GPSLat";
		public static readonly string C_GPSLONG = "GPSLong";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion

		#region Constructors
		/// <summary>
		/// Hands the table and DataRow to the Row base; this class declares no instance fields, so
		/// its properties read and write that DataRow.
		/// </summary>
		public IncidentTraxAttribute(Table table, System.Data.DataRow row)
			: base(table, row)
		{ }
		#endregion

        #region Public Properties
		/// <summary>
		/// IncidentTraxAttributeID - type: Int32
		/// </summary>
		public System.Int32 IncidentTraxAttributeID
		{
			get 
			{ 
				// Int32.MinValue is passed here on read and again in the setter on write, so both
				// directions use the same value.
				return GetField<System.Int32>(C_INCIDENTTRAXATTRIBUTEID, System.Int32.MinValue);
			}
			set
			{
                SetField<System.Int32>(C_INCIDENTTRAXATTRIBUTEID, value, System.Int32.MinValue);
			}
		}

		/// <summary>
		/// IncidentTraxID - type: Int32
		/// </summary>
		public System.Int32 IncidentTraxID
		{
			get 
			{ 
				return GetField<System.Int32>(C_INCIDENTTRAXID, System.Int32.MinValue);
			}
			set
			{
                SetField<System.Int32>(C_INCIDENTTRAXID, value, System.Int32.MinValue);
			}
		}

		/// <summary>
		/// Setting - type: String
		/// </summary>
		public System.String Setting
		{
			get 
			{ 
				return GetField<System.String>(C_SETTING, System.String.Empty);
			}
			set
			{
				// The Setting column's maximum length from IncidentTraxAttributeTable is passed to
				// SetField along with the value.
				SetField(C_SETTING, value, IncidentTraxAttributeTable.SettingCol.MaximumLength);
			}
		}

		/// <summary>
		/// Value - type: String
		/// </summary>
		public System.String Value
		{
			get 
			{ 
				return GetField<System.String>(C_VALUE, System.String.Empty);
			}
			set
			{
				SetField(C_VALUE, value, IncidentTraxAttributeTable.ValueCol.MaximumLength);
			}
		}

		/// <summary>
		/// ActivityDate - type: DateTime
		/// </summary>
		public System.DateTime ActivityDate
		{
			get 
			{ 
				return GetField<System.DateTime>(C_ACTIVITYDATE, System.DateTime.MinValue);
			}
			set
			{
                SetField<System.DateTime>(C_ACTIVITYDATE, value, System.DateTime.MinValue);
			}
		}

		/// <summary>
		/// GPSLat - type: Decimal
		/// </summary>
		public System.Decimal GPSLat
		{
			get 
			{ 
				return GetField<System.Decimal>(C_GPSLAT, System.Decimal.MinValue);
			}
			set
			{
                SetField<System.Decimal>(C_GPSLAT, value, System.Decimal.MinValue);
			}
		}

		/// <summary>
		/// GPSLong - type: Decimal
		/// </summary>
		public System.Decimal GPSLong
		{
			get 
			{ 
				return GetField<System.Decimal>(C_GPSLONG, System.Decimal.MinValue);
			}
			set
			{
                SetField<System.Decimal>(C_GPSLONG, value, System.Decimal.MinValue);
			}
		}

		/// <summary>
		/// RowID - type: Guid
		/// </summary>
		public override System.Guid RowID
		{
			get 
			{ 
				return GetField<System.Guid>(C_ROWID, System.Guid.Empty);
			}
			set
			{
				// Unlike the other value-type setters, no MinValue-style argument is passed here;
				// Guid.Empty appears only on the read side.
				SetField<System.Guid>(C_ROWID, value);
			}
		}

		/// <summary>
		/// RowCreated - type: DateTime
		/// </summary>
		public override System.DateTime RowCreated
		{
			get 
			{ 
				return GetField<System.DateTime>(C_ROWCREATED, System.DateTime.MinValue);
			}
			set
			{
                SetField<System.DateTime>(C_ROWCREATED, value, System.DateTime.MinValue);
			}
		}

		/// <summary>
		/// RowVersion - type: DateTime
		/// </summary>
		public override System.DateTime RowVersion
		{
			get 
			{ 
				return GetField<System.DateTime>(C_ROWVERSION, System.DateTime.MinValue);
			}
			set
			{
                SetField<System.DateTime>(C_ROWVERSION, value, System.DateTime.MinValue);
			}
		}

		/// <summary>
		/// RowStatus - type: String
		/// </summary>
		public override System.String RowStatus
		{
			get 
			{ 
				return GetField<System.String>(C_ROWSTATUS, System.String.Empty);
			}
			set
			{
				SetField(C_ROWSTATUS, value, IncidentTraxAttributeTable.RowStatusCol.MaximumLength);
			}
		}

		#endregion

        #region Public Functions
		public override string ToString()
		{
			StringBuilder buff = new StringBuilder();
			// Output looks like "IncidentTraxAttribute Row | IncidentTraxAttributeID=7 |
			// IncidentTraxID=3 | Setting=GPS | ...". Each value is formatted by
			// StringBuilder.Append, so DateTime and Decimal text follows the current culture.
			buff.Append("IncidentTraxAttribute Row");
			buff.Append(" | " + C_INCIDENTTRAXATTRIBUTEID + "=");
			buff.Append(this.IncidentTraxAttributeID);
			buff.Append(" | " + C_INCIDENTTRAXID + "=");
			buff.Append(this.IncidentTraxID);
			buff.Append(" | " + C_SETTING + "=");
			buff.Append(this.Setting);
			buff.Append(" | " + C_VALUE + "=");
			buff.Append(this.Value);
			buff.Append(" | " + C_ACTIVITYDATE + "=");
			buff.Append(this.ActivityDate);
			buff.Append(" | " + C_GPSLAT + "=");
			buff.Append(this.GPSLat);
			buff.Append(" | " + C_GPSLONG + "=");
			buff.Append(this.GPSLong);
			buff.Append(" | " + C_ROWID + "=");
			buff.Append(this.RowID);
			buff.Append(" | " + C_ROWCREATED + "=");
			buff.Append(this.RowCreated);
			buff.Append(" | " + C_ROWVERSION + "=");
			buff.Append(this.RowVersion);
			buff.Append(" | " + C_ROWSTATUS + "=");
			buff.Append(this.RowStatus);
			return buff.ToString();
		}
		#endregion

        public class Settings
        {
            #region Setting Constants

            /// <summary>
            /// Exposed as IncidentTraxAttribute.Settings.GPS. As a static readonly field it is read
            /// at run time, so callers compiled against it pick up a changed value without being
            /// rebuilt.
            /// </summary>
            public static readonly string GPS = "GPS";
		    #endregion
        }
	}
}
