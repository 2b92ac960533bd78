/*
 * Returns each distinct ParentTraxID in the view's table for one link type, so a parent shared by
 * many links appears once. Fill builds the select from TableName, registers the link type as a
 * parameter, puts its clause in SelectWhereText, then fills.
 */
using System;
using System.Data.Common;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxLinkUniqueParentsView : View
    {
        public TraxLinkUniqueParentsView() : base("Incident", "TraxLink") 
        {
        }

        public void Fill(TraxLinkType linkType)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT DISTINCT ");
            sb.Append(TraxLinkTable.ParentTraxIDCol.Name);
            sb.Append(" FROM ");
            sb.Append(TableName);
            SelectCommandText = sb.ToString();
            Parameter linkTypeParam = new Parameter(TraxLinkTable.LinkTypeRefIDCol, (Int32)linkType);
            AddSelectParameter(linkTypeParam);
            SelectWhereText = String.Format(" WHERE {0}", linkTypeParam.Clause);
            Fill();
        }
    }
}
