/*
 * Loads IncidentDevice rows together with each device's ClientID attribute, for one incident and
 * every incident that shares an IncidentLink parent with it, and hands them out as typed rows. The
 * constructor aims the query at the incident with the highest IncidentID, while
 * FillByIncidentDeviceID and FillByIncidentID replace SelectCommandText with a query keyed by
 * their argument and then call Fill. The indexer, the enumerators and SelectByClientID all read
 * the DataTable that the last Fill loaded, wrapping DataRows in new IncidentDeviceClientIdViewRow
 * objects on each access.
 */
using Elledor.DataAccess;
using Elledor.DataAccess.Common;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace Elledor.DataAccess.Views.Incident
{
    #region View
    public class IncidentDeviceClientIdView : View, IEnumerable<IncidentDeviceClientIdViewRow>
    {
        #region View Name
        public const string VIEW_NAME = "IncidentDeviceClientIdView";
        #endregion

        #region Constructors
        public IncidentDeviceClientIdView() : base("Incident", "IncidentDeviceClientIdView")
        {
            // Default query: the newest incident, plus every incident whose IncidentLink row
            // shares a ParentIncidentID with it. The attribute is left-joined, so devices with no
            // 'ClientID' setting still come back with a NULL ClientID. UNION drops duplicate
            // IncidentIDs, and a NULL produced by the il2 left join matches nothing under IN.
            this.SelectCommandText = @"select ida.Value as ClientID, id.* from IncidentDevice id
                inner join Incident i on id.IncidentID = i.IncidentID
                left join IncidentDeviceAttribute ida on ida.IncidentDeviceID = id.IncidentDeviceID
	                and ida.Setting = 'ClientID'
                where i.IncidentID in (
	                select IncidentID from Incident i 
	                where i.IncidentID = (select top(1) IncidentID from Incident
                order by IncidentID desc
                )

	                union

	                select il2.IncidentID from IncidentLink il 
	                left join IncidentLink il2 on il2.ParentIncidentID = il.ParentIncidentID
	                where il.IncidentID = (select top(1) IncidentID from Incident
                order by IncidentID desc
                )
                )
                ";
        }
        #endregion

        #region Row
        /// <summary>
        /// A new row wrapper is built on every call. The index is not checked here, so an
        /// out-of-range value is rejected by DataTable.Rows itself.
        /// </summary>
        public IncidentDeviceClientIdViewRow this[int index]
        {
            get { return new IncidentDeviceClientIdViewRow(this, DataTable.Rows[index]); }
        }

        public int Count
        {
            get { return DataTable.Rows.Count; }
        }
        #endregion

        #region Methods
        public void FillByIncidentDeviceID(int incidentdeviceid)
        {
           // Resolves the device to its owning incident, then pulls in that incident's link
           // siblings through IncidentLink. For example, if device 7 belongs to incident 3 and
           // incidents 3, 4 and 5 share parent 1, the devices of incidents 3, 4 and 5 are
           // returned. The outer alias is id1 because the subqueries reuse id.
           this.SelectCommandText = string.Format(@"select ida.Value as ClientID, id1.* from IncidentDevice id1
                inner join Incident i on id1.IncidentID = i.IncidentID
                left join IncidentDeviceAttribute ida on ida.IncidentDeviceID = id1.IncidentDeviceID
	                and ida.Setting = 'ClientID'
                where i.IncidentID in (
	                select IncidentID from IncidentDevice id 
	                where id.IncidentDeviceID = {0}

	                union

	                select il2.IncidentID from IncidentLink il 
	                left join IncidentLink il2 on il2.ParentIncidentID = il.ParentIncidentID
	                left join IncidentDevice id on id.IncidentID = il.IncidentID
	                where id.IncidentDeviceID = {0}
                )", incidentdeviceid);

            this.Fill();
        }

        public void FillByIncidentID(int incidentid)
        {
            // Same shape as the device query, but the incident ID is matched directly instead of
            // going through IncidentDevice.
            this.SelectCommandText = string.Format(@"select ida.Value as ClientID, id.* from IncidentDevice id
                inner join Incident i on id.IncidentID = i.IncidentID
                left join IncidentDeviceAttribute ida on ida.IncidentDeviceID = id.IncidentDeviceID
	                and ida.Setting = 'ClientID'
                where i.IncidentID in (
	                select IncidentID from Incident i 
	                where i.IncidentID = {0}

	                union

	                select il2.IncidentID from IncidentLink il 
	                left join IncidentLink il2 on il2.ParentIncidentID = il.ParentIncidentID
	                where il.IncidentID = {0}
                )", incidentid);

            this.Fill();
        }

        public IncidentDeviceClientIdViewRow SelectByClientID(string clientid)
        {
            IncidentDeviceClientIdViewRow ret = null;
            // DataTable.Select takes a DataColumn filter expression, so single quotes are doubled
            // to keep the literal intact. A null argument becomes '' and matches only rows whose
            // ClientID is an empty string, not DBNull rows. Only the first match is returned, and
            // the result is null when nothing matches.
            DataRow[] rows = this.DataTable.Select(string.Format("ClientID = '{0}'", (clientid ?? string.Empty).Replace("'", "''")));
            if (rows != null && rows.Length > 0)
                ret = new IncidentDeviceClientIdViewRow(this, rows[0]);
            return ret;
        }
        #endregion

        #region IEnumerable
        /// <summary>
        /// Walks the rows by index through the indexer, so each step yields a fresh wrapper over
        /// the current DataTable.
        /// </summary>
        public IEnumerator<IncidentDeviceClientIdViewRow> GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
                yield return this[i];
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
                yield return this[i];
        }
        #endregion
    }
    #endregion

    #region ViewRow
    /// <summary>
    /// Reuses the IncidentDevice model for the id.* columns and adds the ClientID alias produced by
    /// the view's queries.
    /// </summary>
    public class IncidentDeviceClientIdViewRow : Elledor.DataAccess.Model.Incident.IncidentDevice
    {
        #region Field Names
        public static readonly string C_ClientID = "ClientID";
        #endregion

        /// <summary>
        /// Passes string.Empty to GetField as the fallback value.
        /// </summary>
        public string ClientID { get { return GetField(C_ClientID, string.Empty); } }

        /// <summary>
        /// Lists the inherited device fields first and appends ClientID last.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("IncidentDeviceClientIdViewRow Row");
            sb.Append(" | " + Elledor.DataAccess.Model.Incident.IncidentDevice.C_INCIDENTDEVICEID + "="); sb.Append(IncidentDeviceID);
            sb.Append(" | " + Elledor.DataAccess.Model.Incident.IncidentDevice.C_DEVICEUID + "="); sb.Append(DeviceUID);
            sb.Append(" | " + Elledor.DataAccess.Model.Incident.IncidentDevice.C_DEVICENAME + "="); sb.Append(DeviceName);
            sb.Append(" | " + Elledor.DataAccess.Model.Incident.IncidentDevice.C_INCIDENTID + "="); sb.Append(IncidentID);
            sb.Append(" | " + Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWID + "="); sb.Append(RowID);
            sb.Append(" | " + Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWCREATED + "="); sb.Append(RowCreated);
            sb.Append(" | " + Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWVERSION + "="); sb.Append(RowVersion);
            sb.Append(" | " + Elledor.DataAccess.Model.Incident.IncidentDevice.C_ROWSTATUS + "="); sb.Append(RowStatus);
            sb.Append(" | " + C_ClientID + "="); sb.Append(ClientID);
            return sb.ToString();
        }

        public IncidentDeviceClientIdViewRow(Table table, DataRow row) : base(table, row)
        {
        }
    }
    #endregion
}
