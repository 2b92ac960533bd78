/*
 * Holds two views over TraxOrganization. TraxOrganizationView only fixes a six-column select in
 * its constructor and leaves filling to callers. TraxOrganizationMedicalView is filled by
 * FillOrganizationViewForMedical and then yields its rows as TraxOrganization objects through
 * IEnumerable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxOrganizationView : View
    {
        public TraxOrganizationView() : base("Incident", "TraxOrganization") 
        {
            // Argument {0} supplies the table name both as each column's prefix and in the from
            // clause.
            SelectCommandText = String.Format("select {0}.{1}, {0}.{2}, {0}.{3}, {0}.{4}, {0}.{5}, {0}.{6} from {0}", 
                    this.TableName, TraxOrganization.C_IDENTITYCODE, TraxOrganization.C_NAME, TraxOrganization.C_PARENTORGTRAXID, 
                    TraxOrganization.C_STATETERRITORYCODE, TraxOrganization.C_TRAXID, TraxOrganization.C_TYPECODE);
        }
    }

    public class TraxOrganizationMedicalView : View, IEnumerable<TraxOrganization>
    {
        public TraxOrganizationMedicalView() : base("Incident", "TraxOrganization") { }

        /// <summary>
        /// Unions non-obsolete organizations of type 'E' under the given parent with non-external
        /// organizations whose equipment appears as transport in the incident's medical history.
        /// UNION drops rows found by both branches, and the result is sorted by Name.
        /// </summary>
        public void FillOrganizationViewForMedical(int parentOrgID, int incidentID)
        {
            Parameter parentParam = new Parameter(TraxOrganizationTable.ParentOrgTraxIDCol, parentOrgID, Parameter.Operator.EQ);
            Parameter incidentIDParam = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "i");
            AddSelectParameter(parentParam);
            AddSelectParameter(incidentIDParam);
            string parentClause = parentParam.Clause;
            string incidentIDClause = incidentIDParam.Clause;                

            // Capacity reserves room for the fixed text plus both clauses. Both branches select
            // whole TraxOrganization rows, so their columns line up for the union.
            SelectCommandText = new StringBuilder(360 + parentClause.Length + incidentIDClause.Length).Append(
                "select * from TraxOrganization where ").Append(parentClause).Append(" and IsObsolete = 0 and TypeCode = 'E' ").Append(
                "union ").Append(
                "select o.* from TraxOrganization o inner join TraxEquipment e on e.orgTraxID = o.TraxID inner join IncidentTraxMedicalHistory mh ").Append(
                "on mh.TransportEquipmentTraxID = e.TraxID inner join IncidentTrax i on i.IncidentTraxID = mh.IncidentTraxID where ").Append(
                "o.isexternal = 0 and ").Append(incidentIDClause).Append(" order by Name").ToString();
            Fill();
        }

        /// <summary>
        /// Explicit interface implementation: callers enumerate through
        /// IEnumerable&lt;TraxOrganization&gt;, and each pass wraps every current DataTable row in
        /// a new object.
        /// </summary>
        IEnumerator<TraxOrganization> IEnumerable<TraxOrganization>.GetEnumerator()
        {
            foreach (DataRow row in DataTable.Rows)
                yield return new TraxOrganization(this, row);
        }
    }
}
