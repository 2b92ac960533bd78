/*
 * Counts Trax rows whose ReferenceTraxTypeID equals the enum's integer value, which is fixed in
 * the constructor; FillCount builds the count query, fills, and reads the single result cell.
 */
using System;
using System.Data;
using System.Data.Common;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxCount : View
    {
        private Int32 _traxType = 0;

        public TraxCount(Enum_ReferenceTraxType traxType)
            : base("Incident", "Trax") 
        {
            _traxType = (int)traxType;
        }

        public Int32 FillCount()
        {
            Int32 count = 0;
            SelectCommandText = String.Format("Select COUNT(TraxID) from Trax WHERE ReferenceTraxTypeID = {0}", _traxType);
            Fill();
            // A COUNT query yields one row; the guard leaves the result at 0 if none came back.
            if (DataTable.Rows.Count > 0)
                count = DataUtility.ReadInt32(DataTable.Rows[0][0]);
            return count;
        }
    }
}
