/*
 * Lists incident-device pairs for incidents other than a given parent incident, keeping those with
 * no parent link and, when asked, those already linked to that parent. Fill pairs a fixed select,
 * which left-joins IncidentLink, with a where text built from Parameter clauses whose aliases
 * match the table aliases in that select, then runs the base Fill. NewRemoteIncident wraps each
 * result row and maps nulls to int.MinValue, an empty string or false.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System;
    using System.Text;

    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Model.Incident;

    /// <summary>
    /// Finds incidents on devices created after a given time, other than the given incident:
    /// unparented ones, plus those attached to it when requested.
    /// </summary>
    public class NewRemoteIncidentsView : View
    {
        public const string VIEW_NAME = "NewRemoteIncidents";

        public NewRemoteIncident this[int index] 
        { 
            get { return new NewRemoteIncident(this, _table.Rows[index]); } 
        }

        /// <summary>
        /// Counts the rows of the last Fill; an incident appears once for each of its
        /// IncidentDevice rows.
        /// </summary>
        public int Count
        {
            get { return _table.Rows.Count; }
        }

        public NewRemoteIncidentsView()
            : base("Incident", VIEW_NAME)
        {
        }

        /// <summary>
        /// The time bound uses GT, so it is strict, and the column comes from the Incident column
        /// list but is qualified with the IncidentDevice alias id.
        /// </summary>
        public void Fill(DateTime minCreated, int parentIncidentID, bool includeAttached)
        {
            var minTimeParam = new Parameter(IncidentTable.ColumnsDict[global::Elledor.DataAccess.Model.Incident.Incident.C_ROWCREATED], minCreated, Parameter.Operator.GT, "id");
            // The null value is meant to match incidents with no link row, which the left join
            // returns as a null parent.
            var ourParentParam = new Parameter(IncidentLinkTable.ColumnsDict[IncidentLink.C_PARENTINCIDENTID], null, Parameter.Operator.EQ, "il");
            // NEQ leaves the parent incident itself out of the results.
            var ourIDParam = new Parameter(IncidentTable.ColumnsDict[global::Elledor.DataAccess.Model.Incident.Incident.C_INCIDENTID], parentIncidentID, Parameter.Operator.NEQ, "i");
            
            this.AddSelectParameter(minTimeParam);
            this.AddSelectParameter(ourParentParam);
            this.AddSelectParameter(ourIDParam);

            const string CMD =
                "select id.IncidentDeviceID, " +
                    "id.DeviceUID, " +
                    "id.DeviceName, " +
                    "i.IncidentID, " +
                    "i.Name, " +
                    "i.RunNumber, " +
                    "i.IsTraining, " +
                    "i.InProgress, " +
                    "il.ParentIncidentID " +
                "from IncidentDevice id " +
                    "inner join Incident i on id.IncidentID = i.IncidentID " +
                    "left join IncidentLink il on il.IncidentID = i.IncidentID";

            this.SelectCommandText = CMD;

            // The parent conditions are put in brackets so the OR cannot escape the AND of the
            // time and ID filters.
            var swb = new StringBuilder(" where ")
                .Append(minTimeParam.Clause)
                .Append(" and ")
                .Append(ourIDParam.Clause)
                .Append(" and (")
                .Append(ourParentParam.Clause);

            if (includeAttached)
            {
                // Adds incidents already linked under this parent, so ones attached by now are
                // reported as well.
                var ourParentIDParam = new Parameter(IncidentLinkTable.ColumnsDict[IncidentLink.C_PARENTINCIDENTID], parentIncidentID, Parameter.Operator.EQ, "il");
                
                this.AddSelectParameter(ourParentIDParam);

                swb.Append(" or ").Append(ourParentIDParam.Clause);
            }

            // The bracket is closed whether or not the attached clause was added, so the parent
            // conditions stay grouped.
            swb.Append(')');

            this.SelectWhereText = swb.ToString();

            this.Fill();
        }
    }

    public class NewRemoteIncident : Row
    {
        /// <summary>
        /// These names match the column names in the view's select and must stay in step with it.
        /// </summary>
        public const string C_INCIDENTDEVICEID = "IncidentDeviceID";
        public const string C_DEVICEUID = "DeviceUID";
        public const string C_DEVICENAME = "DeviceName";
        public const string C_INCIDENTID = "IncidentID";
        public const string C_NAME = "Name";
        public const string C_RUNNUMBER = "RunNumber";
        public const string C_ISTRAINING = "IsTraining";
        public const string C_INPROGRESS = "InProgress";
        public const string C_PARENTINCIDENTID = "ParentIncidentID";

        public bool IsParented
        {
            // A null parent reads as int.MinValue, so unlinked incidents give false.
            get { return this.GetField<int>(C_PARENTINCIDENTID, int.MinValue) > 0; }
        }

        public int IncidentDeviceID
        {
            get { return this.GetField<int>(C_INCIDENTDEVICEID, int.MinValue); }
        }

        public int IncidentID
        {
            get { return this.GetField<int>(C_INCIDENTID, int.MinValue); }
        }

        public string DeviceUID
        {
            get { return this.GetField<string>(C_DEVICEUID, string.Empty); }
        }

        public string DeviceName
        {
            get { return this.GetField<string>(C_DEVICENAME, string.Empty); }
        }

        public string IncidentName
        {
            get { return this.GetField<string>(C_NAME, string.Empty); }
        }

        /// <summary>
        /// Reads the RunNumber column.
        /// </summary>
        public string IncidentNumber
        {
            get { return this.GetField<string>(C_RUNNUMBER, string.Empty); }
        }

        /// <summary>
        /// A null IsTraining or InProgress reads as false.
        /// </summary>
        public bool IsTrainingIncident
        {
            get { return this.GetField<bool>(C_ISTRAINING, false); }
        }

        public bool IsInProgress
        {
            get { return this.GetField<bool>(C_INPROGRESS, false); }
        }

        public NewRemoteIncident(Table table, System.Data.DataRow row)
            : base(table, row)
        {
        }
    }
}
