/*
 * Runs the stored procedure usp_query_User_Detail with an access token as @accessToken, then
 * exposes the result rows as IncidentUserDetailViewRow objects. Rows are available through a
 * bounds-checked indexer or through a read-only IList wrapper over the same table.
 */
using Elledor.DataAccess.Common;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace Elledor.DataAccess.Views.Incident
{
    #region View
    public class IncidentUserDetailView : View
    {
        #region TypedReadOnlyTableWrapper
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentUserDetailViewRow>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override IncidentUserDetailViewRow this[int index] 
            {
                get { return new IncidentUserDetailViewRow(this.Table, this.Table.DataTable.Rows[index]); }
                // Rows are read-only through this wrapper, so assignment goes to NotSupported.
                set { NotSupported(); }
            } 
        }
        #endregion

        #region Fill[Token]
        public void Fill(string token)
        {
            // Recycle runs before the procedure is called, so each Fill starts from the view's
            // reset state.
            Recycle();
            SqlParameter[] parms = new SqlParameter[]
            {
                new SqlParameter("@accessToken", token),
            };
            base.FillByStoredProcedure("usp_query_User_Detail", parms);
        }
        #endregion

        #region Rows
        /// <summary>
        /// Each get builds a new wrapper, but every wrapper reads the view's single DataTable.
        /// </summary>
        public IList<IncidentUserDetailViewRow> Rows { get { return new TypedReadOnlyTableWrapper(this); } }
        public IncidentUserDetailViewRow this[int index]
        {
            // Any index outside 0..Count-1 throws ArgumentOutOfRangeException.
            get { if ((0 <= index) && (index < this.DataTable.Rows.Count)) return (new IncidentUserDetailViewRow(this, this.DataTable.Rows[index])); else throw new ArgumentOutOfRangeException(); }
        }
        #endregion

        #region Constructors
        public IncidentUserDetailView() : base("Incident", "IncidentUserDetailView") { }
        #endregion
    }
    #endregion
}
