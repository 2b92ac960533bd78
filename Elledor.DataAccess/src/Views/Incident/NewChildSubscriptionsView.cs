/*
 * Lists subscription rows created after a given time on devices of incidents that are actively
 * linked under a parent incident, leaving out the parent itself. Fill builds four parameters,
 * registers them, sets the select and where texts, then runs the base Fill. NewChildSubscription
 * exposes the device, trax and trax-link IDs of each row, and Count gives the number of rows
 * loaded.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System;
    using System.Text;

    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Model.Incident;

    public class NewChildSubscriptionsView : View
    {
        public const string VIEW_NAME = "NewChildSubscriptions";

        public NewChildSubscription this[int index]
        {
            get { return new NewChildSubscription(this, this.DataTable.Rows[index]); }
        }

        public int Count 
        { 
            get { return this.DataTable.Rows.Count; } 
        }

        public NewChildSubscriptionsView()
            : base("Incident", VIEW_NAME)
        {
        }

        public void Fill(int parentIncidentID, DateTime minTime)
        {
            var parIDParam = new Parameter(
                IncidentLinkTable.ColumnsDict[IncidentLink.C_PARENTINCIDENTID], parentIncidentID, Parameter.Operator.EQ, "il");
            // The same parentIncidentID is compared with NEQ against il.IncidentID. With parent
            // 12, a link (parent 12, incident 12) is dropped and (parent 12, incident 15) is kept.
            var ourIDParam = new Parameter(
                IncidentLinkTable.ColumnsDict[IncidentLink.C_INCIDENTID], parentIncidentID, Parameter.Operator.NEQ, "il");
            // Only links whose IsActive column equals 1 count.
            var isActiveParam = new Parameter(IncidentLinkTable.ColumnsDict[IncidentLink.C_ISACTIVE], 1, Parameter.Operator.EQ, "il");
            // GT means a subscription created exactly at minTime is left out.
            var minTimeParam = new Parameter(SubscribeTraxTable.ColumnsDict[SubscribeTrax.C_ROWCREATED], minTime, Parameter.Operator.GT, "st");

            this.AddSelectParameter(parIDParam);
            this.AddSelectParameter(ourIDParam);
            this.AddSelectParameter(isActiveParam);
            this.AddSelectParameter(minTimeParam);

            // The aliases st, id and il here must match those given to the four parameters.
            this.SelectCommandText =
                "select st.IncidentDeviceID, st.TraxID, st.TraxLinkID " +
                "from SubscribeTrax st " +
                "inner join IncidentDevice id on st.IncidentDeviceID = id.IncidentDeviceID " +
                "inner join IncidentLink il on il.IncidentID = id.IncidentID";

            // The four clauses are joined with "and" in the order they were registered as
            // parameters.
            this.SelectWhereText = new StringBuilder(170)
                .Append(" where ")
                .Append(parIDParam.Clause)
                .Append(" and ")
                .Append(ourIDParam.Clause)
                .Append(" and ")
                .Append(isActiveParam.Clause)
                .Append(" and ")
                .Append(minTimeParam.Clause)
                .ToString();

            this.Fill();
        }
    }

    public class NewChildSubscription : Row
    {
        public int IncidentDeviceID
        {
            // Each ID property falls back to int.MinValue.
            get { return this.GetField<int>(SubscribeTrax.C_INCIDENTDEVICEID, int.MinValue); }
        }

        public int TraxID
        {
            get { return this.GetField<int>(SubscribeTrax.C_TRAXID, int.MinValue); }
        }

        public int TraxLinkID
        {
            get { return this.GetField<int>(SubscribeTrax.C_TRAXLINKID, int.MinValue); }
        }

        public NewChildSubscription(Table table, System.Data.DataRow row)
            : base(table, row)
        {
        }
    }
}
