/*
 * Exposes the view's DataTable rows as IncidentStateViewRow objects, either as a read-only list or
 * by direct index. Each read builds a new wrapper around the underlying DataRow and caches
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Elledor.DataAccess.Common;
using Elledor.DataAccess;

namespace Elledor.DataAccess.Views.Incident
{
    // ----------------------------------------------------------------------------------------------------
    /// <summary>
    /// Components of class IncidentStateView.
    /// </summary>
    public partial class IncidentStateView : View
    {
        // ----------------------------------------------------------------------------------------------------
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentStateViewRow>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override IncidentStateViewRow this[int index]
            {
                // The index is passed straight to DataTable.Rows without the range check the
                // view's own indexer performs.
                get { return new IncidentStateViewRow(Table, Table.DataTable.Rows[index]); }
                // Assignment goes to NotSupported, so callers cannot replace rows through the
                // list.
                set { NotSupported(); }
            }
        }

        // ----------------------------------------------------------------------------------------------------
        public IList<IncidentStateViewRow> Rows
        {
            // The wrapper reads Table.DataTable on every access, so it reflects the rows present
            // at that time.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        public IncidentStateViewRow this[int index]
        {
            get
            {
                // With 3 rows, indexes 0 to 2 succeed, while -1 or 3 throws
                // ArgumentOutOfRangeException.
                if (0 <= index && index < DataTable.Rows.Count)
                    return new IncidentStateViewRow(this, DataTable.Rows[index]);
                else
                    throw new ArgumentOutOfRangeException();
            }
        }

        // ----------------------------------------------------------------------------------------------------
    }
}
