/*
 * Lists which images exist for a set of trax IDs by reading only the trax ID, image ID, type code
 * and format columns. Fill builds the select, then adds an IN filter and the ordering as the where
 * text before filling.
 */
using System;
using System.Data.Common;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxImageAvailableView : View
    {
        public TraxImageAvailableView() : base("Incident", "TraxImage")
        {
        }

        public void Fill(int[] traxIDs)
        {
            // With null or empty input, Fill is never called.
            if (traxIDs == null || traxIDs.Length <= 0) return;
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT");
            sb.Append(String.Format(" {0}", TraxImage.C_TRAXID));
            sb.Append(String.Format(", {0}", TraxImage.C_TRAXIMAGEID));
            sb.Append(String.Format(", {0}", TraxImage.C_TYPECODE));
            sb.Append(String.Format(", {0}", TraxImage.C_IMAGEFORMAT));
            sb.Append(" FROM");
            sb.Append(String.Format(" {0}", TableName));
            SelectCommandText = sb.ToString();
            String inClause = DataUtility.ArrayToSQLInString(TraxImage.C_TRAXID, traxIDs);
            // If the IN text comes back null or empty, Fill is skipped as well; otherwise rows are
            // sorted by trax, then type code, then format.
            if (!String.IsNullOrEmpty(inClause))
            {
                SelectWhereText = String.Format(" WHERE {0} ORDER BY {1}, {2}, {3}",
                    inClause, TraxImage.C_TRAXID, TraxImage.C_TYPECODE, TraxImage.C_IMAGEFORMAT);
                Fill();
            }
        }
    }
}
