using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Represents strong-type row for the <see cref="IncidentAssignmentAttributeTable"> table.
	/// </summary>
	public class IncidentAssignmentAttribute
		: Elledor.DataAccess.Common.Row
	{
        #region Incident Assignment settings
        /// <summary>
        /// Incident assignment attribute settings (for setting column)
        /// </summary>
        public class Settings
        {
            #region Member variables
            /// <summary>
            /// GPS setting
            /// </summary>
            public static readonly string GPS = "GPS";
            #endregion
        }
        #endregion

		#region Member Variables

		/// <summary>
		/// The column name for the <see cref="IncidentAssignmentAttributeID"/> value property.
		/// </summary>
		public static readonly string C_INCIDENTASSIGNMENTATTRIBUTEID = "IncidentAssignmentAttributeID";

		/// <summary>
		/// The column name for the <see cref="IncidentAssignmentID"/> value property.
		/// </summary>
		public static readonly string C_INCIDENTASSIGNMENTID = "IncidentAssignmentID";

		/// <summary>
		/// The column name for the <see cref="IncidentDeviceID"/> value property.
		/// </summary>
		public static readonly string C_INCIDENTDEVICEID = "IncidentDeviceID";

		/// <summary>
		/// The column name for the <see cref="Setting"/> value property.
		/// </summary>
		public static readonly string C_SETTING = "Setting";

		/// <summary>
		/// The column name for the <see cref="Value"/> value property.
		/// </summary>
		public static readonly string C_VALUE = "Value";

		/// <summary>
		/// The column name for the <see cref="ActivityDate"/> value property.
		/// </summary>
		public static readonly string C_ACTIVITYDATE = "ActivityDate";

		/// <summary>
		/// The column name for the <see cref="GPSLat"/> value property.
		/// </summary>
		public static readonly string C_GPSLAT = "GPSLat";

		/// <summary>
		/// The column name for the <see cref="GPSLong"/> value property.
		/// </summary>
		public static readonly string C_GPSLONG = "GPSLong";

		/// <summary>
		/// The column name for the <see cref="RowID"/> value property.
		/// </summary>
		public static readonly string C_ROWID = "RowID";

		/// <summary>
		/// The column name for the <see cref="RowCreated"/> value property.
		/// </summary>
		public static readonly string C_ROWCREATED = "RowCreated";

		/// <summary>
		/// The column name for the <see cref="RowVersion"/> value property.
		/// </summary>
		public static readonly string C_ROWVERSION = "RowVersion";

		/// <summary>
		/// The column name for the <see cref="RowStatus"/> value property.
		/// </summary>
		public static readonly string C_ROWSTATUS = "RowStatus";

		#endregion
		#region Construction

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <param name="table">The strong-typed data table the row represents.</param>
		/// <param name="row">The untyped data row containing the base data.</param>
        public IncidentAssignmentAttribute(Elledor.DataAccess.Common.Table table, DataRow row)
            : base(table, row)
		{
		}

		#endregion
		#region Properties

		/// <summary>
		/// Gets or sets the <see cref="IncidentAssignmentAttributeID"/> property for the row.
		/// </summary>
		/// <value>The <see cref="IncidentAssignmentAttributeID"/> property for the row.</value>
		public Int32 IncidentAssignmentAttributeID
		{
			// Int32.MinValue marks "no value" for all three id columns of this row.
			get { return GetField<Int32>( C_INCIDENTASSIGNMENTATTRIBUTEID, Int32.MinValue ); }
			set { SetField<Int32>( C_INCIDENTASSIGNMENTATTRIBUTEID, value, Int32.MinValue ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="IncidentAssignmentID"/> property for the row.
		/// </summary>
		/// <value>The <see cref="IncidentAssignmentID"/> property for the row.</value>
		public Int32 IncidentAssignmentID
		{
			get { return GetField<Int32>( C_INCIDENTASSIGNMENTID, Int32.MinValue ); }
			set { SetField<Int32>( C_INCIDENTASSIGNMENTID, value, Int32.MinValue ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="IncidentDeviceID"/> property for the row.
		/// </summary>
		/// <value>The <see cref="IncidentDeviceID"/> property for the row.</value>
		public Int32 IncidentDeviceID
		{
			get { return GetField<Int32>( C_INCIDENTDEVICEID, Int32.MinValue ); }
			set { SetField<Int32>( C_INCIDENTDEVICEID, value, Int32.MinValue ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Setting"/> property for the row. Maximum length is 50.
		/// </summary>
		/// <value>The <see cref="Setting"/> property for the row.</value>
		public string Setting
		{
			get { return GetField<string>( C_SETTING, String.Empty ); }
			// The length limit of 50 comes from SettingCol. Known setting names are held in the
			// nested Settings class.
			set { SetField( C_SETTING, value, IncidentAssignmentAttributeTable.SettingCol.MaximumLength ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Value"/> property for the row. Maximum length is 250.
		/// </summary>
		/// <value>The <see cref="Value"/> property for the row.</value>
		public string Value
		{
			get { return GetField<string>( C_VALUE, String.Empty ); }
			// Free-text value of up to 250 characters, as given by ValueCol. Its meaning depends
			// on Setting.
			set { SetField( C_VALUE, value, IncidentAssignmentAttributeTable.ValueCol.MaximumLength ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="ActivityDate"/> property for the row.
		/// </summary>
		/// <value>The <see cref="ActivityDate"/> property for the row.</value>
		public DateTime ActivityDate
		{
			// DateTime.MinValue marks an empty activity date.
			get { return GetField<DateTime>( C_ACTIVITYDATE, DateTime.MinValue ); }
			set { SetField<DateTime>( C_ACTIVITYDATE, value, DateTime.MinValue ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="GPSLat"/> property for the row.
		/// </summary>
		/// <value>The <see cref="GPSLat"/> property for the row.</value>
		public Decimal GPSLat
		{
			// Decimal.MinValue marks "no position". Check for it before treating the value as a
			// coordinate, because a real latitude of 0 is valid.
			get { return GetField<Decimal>( C_GPSLAT, Decimal.MinValue ); }
			set { SetField<Decimal>( C_GPSLAT, value, Decimal.MinValue ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="GPSLong"/> property for the row.
		/// </summary>
		/// <value>The <see cref="GPSLong"/> property for the row.</value>
		public Decimal GPSLong
		{
			// Uses the same Decimal.MinValue "no position" marker as GPSLat.
			get { return GetField<Decimal>( C_GPSLONG, Decimal.MinValue ); }
			set { SetField<Decimal>( C_GPSLONG, value, Decimal.MinValue ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="RowID"/> property for the row.
		/// </summary>
		/// <value>The <see cref="RowID"/> property for the row.</value>
		public override Guid RowID
		{
			get { return GetField<Guid>( C_ROWID, Guid.Empty ); }
			// Guid.Empty is written as a real value and not treated as empty.
			set { SetField<Guid>( C_ROWID, value ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="RowCreated"/> property for the row.
		/// </summary>
		/// <value>The <see cref="RowCreated"/> property for the row.</value>
		public override DateTime RowCreated
		{
			get { return GetField<DateTime>( C_ROWCREATED, DateTime.MinValue ); }
			set { SetField<DateTime>( C_ROWCREATED, value, DateTime.MinValue ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="RowVersion"/> property for the row.
		/// </summary>
		/// <value>The <see cref="RowVersion"/> property for the row.</value>
		public override DateTime RowVersion
		{
			get { return GetField<DateTime>( C_ROWVERSION, DateTime.MinValue ); }
			set { SetField<DateTime>( C_ROWVERSION, value, DateTime.MinValue ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="RowStatus"/> property for the row. Maximum length is 1.
		/// </summary>
		/// <value>The <see cref="RowStatus"/> property for the row.</value>
		public override string RowStatus
		{
			get { return GetField<string>( C_ROWSTATUS, String.Empty ); }
			// Limited to one character by RowStatusCol.
			set { SetField( C_ROWSTATUS, value, IncidentAssignmentAttributeTable.RowStatusCol.MaximumLength ); }
		}

		#endregion

		#region Methods
		/// <summary>
		/// Override of the ToString() method to display column constant with value.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Diagnostic dump of the row. Sentinel values such as Int32.MinValue and
			// Decimal.MinValue appear as they are.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append( "IncidentAssignmentAttribute Row" );
			sb.Append( " | " + C_INCIDENTASSIGNMENTATTRIBUTEID + "=" ); sb.Append( this.IncidentAssignmentAttributeID );
			sb.Append( " | " + C_INCIDENTASSIGNMENTID + "=" ); sb.Append( this.IncidentAssignmentID );
			sb.Append( " | " + C_INCIDENTDEVICEID + "=" ); sb.Append( this.IncidentDeviceID );
			sb.Append( " | " + C_SETTING + "=" ); sb.Append( this.Setting );
			sb.Append( " | " + C_VALUE + "=" ); sb.Append( this.Value );
			sb.Append( " | " + C_ACTIVITYDATE + "=" ); sb.Append( this.ActivityDate );
			sb.Append( " | " + C_GPSLAT + "=" ); sb.Append( this.GPSLat );
			sb.Append( " | " + C_GPSLONG + "=" ); sb.Append( this.GPSLong );
			sb.Append( " | " + C_ROWID + "=" ); sb.Append( this.RowID );
			sb.Append( " | " + C_ROWCREATED + "=" ); sb.Append( this.RowCreated );
			sb.Append( " | " + C_ROWVERSION + "=" ); sb.Append( this.RowVersion );
			sb.Append( " | " + C_ROWSTATUS + "=" ); sb.Append( this.RowStatus );

			return sb.ToString();
		}

		#endregion
	}
}
