/*
 * Wraps one DataRow from a result that combines incident-device and incident columns. Each value
 * is read with GetField, using the column-name constants of the IncidentDevice and Incident models
 * and a fallback value such as int.MinValue, an empty string or DateTime.MinValue. RowID is
 * overridden to return the device's row id. The incident's row id comes from a separate column
 * whose name is "Incident" placed before the shared row-id column name, so both ids can sit in one
 * result row.
 */
using System;
using System.Data;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentDeviceIdentityViewRow : Row
    {
        // IncidentDevice
        public int IncidentDeviceID
        {
            get { return GetField<int>(IncidentDevice.C_INCIDENTDEVICEID, int.MinValue); }
        }

        public string DeviceName
        {
            get { return GetField<string>(IncidentDevice.C_DEVICENAME, string.Empty); }
        }

        public string DeviceUID
        {
            get { return GetField<string>(IncidentDevice.C_DEVICEUID, string.Empty); }
        }

        /// <summary>
        /// Overrides the base row id with the IncidentDevice row-id column.
        /// </summary>
        public override Guid RowID
        {
            get { return GetField<Guid>(IncidentDevice.C_ROWID, Guid.Empty); }
        }

        // Incident
        public int IncidentID
        {
            get { return GetField<int>(Model.Incident.Incident.C_INCIDENTID, int.MinValue); }
        }

        public string Name
        {
            get { return GetField<String>(Model.Incident.Incident.C_NAME, String.Empty); }
        }

        public string RunNumber
        {
            get { return GetField<string>(Model.Incident.Incident.C_RUNNUMBER, String.Empty); }
        }

        public string ApplicationCode
        {
            get { return GetField<string>(Model.Incident.Incident.C_APPLICATIONCODE, String.Empty); }
        }

        public DateTime StartDate
        {
            // Dates fall back to DateTime.MinValue, so callers can compare against it to detect a
            // missing value.
            get { return GetField<DateTime>(Model.Incident.Incident.C_STARTDATE, DateTime.MinValue); }
        }

        public DateTime EndDate
        {
            get { return GetField<DateTime>(Model.Incident.Incident.C_ENDDATE, DateTime.MinValue); }
        }

        public bool InProgress
        {
            get { return GetField<bool>(Model.Incident.Incident.C_INPROGRESS, false); }
        }

        public int ExternalIncidentID
        {
            get { return GetField<int>(Model.Incident.Incident.C_EXTERNALINCIDENTID, int.MinValue); }
        }

        public Guid IncidentRowID
        {
            // The "Incident" prefix keeps this column apart from the device's RowID column in the
            // same row.
            get { return GetField<Guid>("Incident" + Model.Incident.Incident.C_ROWID, Guid.Empty); }
        }



        /// <summary>
        /// Passes the owning table and source row to the base Row, which GetField reads.
        /// </summary>
        public IncidentDeviceIdentityViewRow( Table table, DataRow row )
            : base( table , row )
        {

        }
    }
}
