/*
 * Loads active TraxLink rows of one link type whose trax is on a given incident, chosen either by
 * parent trax or by the trax itself, and wraps each row as a TraxLink through the caching base
 * class. BeginFill registers the link-type and active parameters and returns a select ending in a
 * trailing "AND". Each caller appends one more clause, sets SelectCommandText and calls Fill.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxLinkByIncidentView : CachingView<TraxLink>
    {
        public TraxLinkByIncidentView()
            : base("Incident", "TraxLinkByIncidentView")
        {
        }

        protected override TraxLink CreateItem(DataRow sourceRow)
        {
            return new TraxLink(this, sourceRow);
        }

        public void FillByParent(int incidentID, int parentTraxID, TraxLinkType linkType)
        {
            Parameter parentIDParam = new Parameter(TraxLinkTable.ParentTraxIDCol, parentTraxID);
            AddSelectParameter(parentIDParam);

            // The parent clause completes the trailing AND left by BeginFill.
            SelectCommandText = BeginFill(incidentID, linkType).Append(parentIDParam.Clause).ToString();
            Fill();
        }

        public void FillByTraxID(int incidentID, int traxID, TraxLinkType linkType)
        {
            // Qualified with TraxLink because IncidentTrax in the join also has a TraxID column.
            Parameter traxIDParam = new Parameter(TraxLinkTable.TraxIDCol, traxID, Parameter.Operator.EQ, "TraxLink");
            AddSelectParameter(traxIDParam);

            SelectCommandText = BeginFill(incidentID, linkType).Append(traxIDParam.Clause).ToString();
            Fill();
        }

        private StringBuilder BeginFill(int incidentID, TraxLinkType linkType)
        {
            // The enum's numeric value is what gets compared with LinkTypeRefID.
            Parameter linkTypeParam = new Parameter(TraxLinkTable.LinkTypeRefIDCol, (Int32)linkType);
            Parameter activeParam = new Parameter(TraxLinkTable.IsActiveCol, true);
            AddSelectParameter(linkTypeParam);
            AddSelectParameter(activeParam);

            StringBuilder selectString = new StringBuilder(400);
            selectString.Append("SELECT ");
            selectString.Append("TraxLink.TraxLinkID, ");       // 1
            selectString.Append("TraxLink.TraxID, ");           // 2
            selectString.Append("TraxLink.ParentTraxID, ");     // 3
            selectString.Append("TraxLink.LinkTypeRefID, ");    // 4
            selectString.Append("TraxLink.Role, ");             // 5
            selectString.Append("TraxLink.IsActive, ");         // 6
            selectString.Append("TraxLink.RowID, ");            // 7
            selectString.Append("TraxLink.RowCreated, ");       // 8
            selectString.Append("TraxLink.RowVersion, ");       // 9
            selectString.Append("TraxLink.RowStatus ");         // 10
            selectString.Append("FROM ");
            selectString.Append("TraxLink INNER JOIN IncidentTrax on ");
            // The incident filter sits in the join condition, with the int written into the text,
            // so only links whose TraxID is on that incident remain.
            selectString.Append("IncidentTrax.TraxID = TraxLink.TraxID and IncidentTrax.IncidentID = ");
            selectString.Append(incidentID);
            selectString.Append(" WHERE ");
            selectString.Append(activeParam.Clause);
            selectString.Append(" AND ");
            selectString.Append(linkTypeParam.Clause);
            selectString.Append(" AND ");
            // The trailing AND must be followed by a clause, or the command text is incomplete.
            return selectString;
        }
    }
}
