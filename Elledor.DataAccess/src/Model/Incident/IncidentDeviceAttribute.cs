/*
 * Wraps one DataRow of the incident device attribute table as a typed object whose properties each
 * read or write one named column through the base Row's GetField and SetField. The column names
 * are kept as static strings, so the properties, ToString and any other caller use the same keys.
 * The constructor hands the Table and DataRow to the base Row, and this class adds no fields of
 * its own. ToString joins every column into one line, and the nested Settings class holds setting
 * names as constants.
 */
using System;
using System.Data; // DataRow
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{ 

	public class IncidentDeviceAttribute : Row
	{
        #region COLUMN NAMES 
        /// <summary>
        /// Each string is the key passed to GetField and SetField, so it must match a column name
        /// in the bound DataRow's table.
        /// </summary>
        public static readonly string C_INCIDENTDEVICEATTRIBUTEID = "IncidentDeviceAttributeID";
        public static readonly string C_INCIDENTDEVICEID = "IncidentDeviceID";
        public static readonly string C_SETTING = "Setting";
        public static readonly string C_VALUE = "Value";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        public static readonly string C_GPSLAT = "GPSLat";
        public static readonly string C_GPSLONG = "GPSLong";
        #endregion

        /// <summary>
        /// Does no work beyond passing both arguments to Row; the DataRow should come from a table
        /// whose columns carry the names above.
        /// </summary>
        public IncidentDeviceAttribute(Table table, DataRow row)
            : base(table, row)
        {
        }

        #region ROW FIELD ACCESSORS 
                
		/// <summary>
		/// Getters pass the column name and a second argument of the property's type,
		/// Int32.MinValue here; setters of value-type columns pass that same value again as their
		/// third argument.
		/// </summary>
		public int IncidentDeviceAttributeID 
		{
            get { return GetField(C_INCIDENTDEVICEATTRIBUTEID,Int32.MinValue); } 					
			set { SetField(C_INCIDENTDEVICEATTRIBUTEID, value, Int32.MinValue); } 			
		} 
                
		public int IncidentDeviceID 
		{
            get { return GetField(C_INCIDENTDEVICEID,Int32.MinValue); } 					
			set { SetField(C_INCIDENTDEVICEID, value, Int32.MinValue); } 			
		} 
                
		public string Setting 
		{
            get { return GetField(C_SETTING,String.Empty); } 					
			// String setters pass the column's MaximumLength from IncidentDeviceAttributeTable, so
			// the limit for Setting, Value and RowStatus comes from the table metadata, not from a
			// fixed value here.
			set { SetField(C_SETTING, value, IncidentDeviceAttributeTable.SettingCol.MaximumLength); } 			
		} 
                
		public string Value 
		{
            get { return GetField(C_VALUE,String.Empty); } 					
			set { SetField(C_VALUE, value, IncidentDeviceAttributeTable.ValueCol.MaximumLength); } 			
		} 
                
		public override Guid RowID 
		{
            get { return GetField(C_ROWID,Guid.Empty); } 					
			// Unlike every other setter in this class, RowID passes no third argument to SetField.
			set { SetField(C_ROWID, value); } 			
		} 
                
		public override DateTime RowCreated 
		{
            get { return GetField(C_ROWCREATED,DateTime.MinValue); } 					
			set { SetField(C_ROWCREATED, value, DateTime.MinValue); } 			
		} 
                
		public override DateTime RowVersion 
		{
            get { return GetField(C_ROWVERSION,DateTime.MinValue); } 					
			set { SetField(C_ROWVERSION, value, DateTime.MinValue); } 			
		} 
                
		public override string RowStatus 
		{
            get { return GetField(C_ROWSTATUS,String.Empty); } 					
			set { SetField(C_ROWSTATUS, value, IncidentDeviceAttributeTable.RowStatusCol.MaximumLength); } 			
		} 
                
		public decimal GPSLat 
		{
            // Latitude and longitude use Decimal.MinValue where the integer columns use
            // Int32.MinValue and the dates use DateTime.MinValue.
            get { return GetField(C_GPSLAT,Decimal.MinValue); } 					
			set { SetField(C_GPSLAT, value, Decimal.MinValue); } 			
		} 
                
		public decimal GPSLong 
		{
            get { return GetField(C_GPSLONG,Decimal.MinValue); } 					
			set { SetField(C_GPSLONG, value, Decimal.MinValue); } 			
		} 
                		
		#endregion

        /// <summary>
        /// Produces one line such as IncidentDeviceAttribute Row | IncidentDeviceAttributeID=7 |
        /// IncidentDeviceID=3 | Setting=GPS | and so on. Each value is read through its property,
        /// so an unset column shows whatever GetField returns for it.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("IncidentDeviceAttribute Row");
            sb.Append(" | " + C_INCIDENTDEVICEATTRIBUTEID + "=");
            sb.Append(IncidentDeviceAttributeID);
				
            sb.Append(" | " + C_INCIDENTDEVICEID + "=");
            sb.Append(IncidentDeviceID);
				
            sb.Append(" | " + C_SETTING + "=");
            sb.Append(Setting);
				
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
				
            sb.Append(" | " + C_GPSLAT + "=");
            sb.Append(GPSLat);
				
            sb.Append(" | " + C_GPSLONG + "=");
            sb.Append(GPSLong);

            return sb.ToString();
        }

        /// <summary>
        /// Constant setting names, read as static fields of this nested class, for example
        /// IncidentDeviceAttribute.Settings.GPS.
        /// </summary>
        public class Settings
        {
            public static readonly string ClientID = "ClientID";
            public static readonly string UserID = "UserID";
            public static readonly string GPS = "GPS";
        }
    }
}
