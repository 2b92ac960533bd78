using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentDeviceIdentityView : View, IEnumerable<IncidentDeviceIdentityViewRow>, IEnumerable
    {
        public const string VIEW_NAME = "IncidentDeviceIdentityView";



        public IncidentDeviceIdentityViewRow this[Int32 index]
        {
            get { return new IncidentDeviceIdentityViewRow(this, DataTable.Rows[index]); }
        }



        public int Count
        {
            get { return DataTable.Rows.Count; }
        }



        public IncidentDeviceIdentityView() : base("Incident", VIEW_NAME)
        {
            SelectCommandText = "SELECT";
            SelectCommandText += " d." + IncidentDevice.C_INCIDENTDEVICEID;
            SelectCommandText += ", d." + IncidentDevice.C_DEVICENAME;
            SelectCommandText += ", d." + IncidentDevice.C_DEVICEUID;
            SelectCommandText += ", d." + IncidentDevice.C_ROWID;
            SelectCommandText += ", d." + IncidentDevice.C_INCIDENTID;
            SelectCommandText += ", i." + Elledor.DataAccess.Model.Incident.Incident.C_NAME;
            SelectCommandText += ", i." + Elledor.DataAccess.Model.Incident.Incident.C_RUNNUMBER;
            SelectCommandText += ", i." + Elledor.DataAccess.Model.Incident.Incident.C_APPLICATIONCODE;
            SelectCommandText += ", i." + Elledor.DataAccess.Model.Incident.Incident.C_STARTDATE;
            SelectCommandText += ", i." + Elledor.DataAccess.Model.Incident.Incident.C_ENDDATE;
            SelectCommandText += ", i." + Elledor.DataAccess.Model.Incident.Incident.C_INPROGRESS;
            SelectCommandText += ", i." + Elledor.DataAccess.Model.Incident.Incident.C_EXTERNALINCIDENTID;
            SelectCommandText += ", i." + Elledor.DataAccess.Model.Incident.Incident.C_ROWID + " AS Incident" + Elledor.DataAccess.Model.Incident.Incident.C_ROWID;
            SelectCommandText += " FROM IncidentDevice d";
            SelectCommandText += " INNER JOIN Incident i on d.IncidentID = i.IncidentID";
        }


        public void Fill(Int32 incidentdeviceid)
        {
            Parameter incidentParameter = new Parameter(IncidentDeviceTable.IncidentDeviceIDCol, incidentdeviceid);
            AddSelectParameter(incidentParameter);
            SelectWhereText = " WHERE " + incidentParameter.Clause;
            Fill();
        }



        public void FillByDeviceName(string devicename)
        {
            Parameter incidentParameter = new Parameter(IncidentDeviceTable.DeviceNameCol, devicename);
            AddSelectParameter(incidentParameter);
            SelectWhereText = " WHERE " + incidentParameter.Clause;
            Fill();
        }


        #region IEnumerable<IncidentDeviceIdentityViewRow> Members
        public IEnumerator<IncidentDeviceIdentityViewRow> GetEnumerator()
        {
            for (int row = 0; row < Count; row++)
            {
                yield return this[row];
            }
        }
        #endregion


        #region IEnumerable Members
        IEnumerator IEnumerable.GetEnumerator()
        {
            for (int row = 0; row < Count; row++)
            {
                yield return this[row];
            }
        }
        #endregion
    }
}
