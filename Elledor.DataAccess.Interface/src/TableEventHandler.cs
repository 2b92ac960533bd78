/*
 * Base for handlers that fill and update a table through a data adapter. The abstract class keeps
 * the ITable it was built for and turns a failed row update into an exception that carries row
 * detail. The generic subclass provides GetDataAdapter by creating a new TAdapter on each call.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.Common;

namespace Elledor.DataAccess.Interface
{
    public abstract class TableEventHandler : ITableEventHandler
    {
        public abstract DataAdapter GetDataAdapter();
        public abstract void Fill(TableEventArgs e);
        public abstract void Update(TableEventArgs e);
        public abstract void AddParameter(AddParameterEventArgs e);

        private readonly ITable table;
        protected TableEventHandler(ITable table)
        {
            // Rejecting null here means Table is never null inside subclasses.
            if(null == table) throw new ArgumentNullException("table");
            this.table = table;
        }
        protected ITable Table
        {
            get { return table; }
        }
        /// <summary>
        /// Meant for RowUpdated handlers. It returns when e.Errors is null, and otherwise it throws
        /// with the original error as the inner exception.
        /// </summary>
        protected void RaiseExceptionIfNecessary(System.Data.Common.RowUpdatedEventArgs e)
        {
            if (null == e.Errors) return;
            System.Text.StringBuilder detail = new System.Text.StringBuilder();
            // Deleted rows are skipped, because reading a deleted DataRow's current values throws.
            if (System.Data.StatementType.Delete != e.StatementType)
            {
                detail.Append('[');
                foreach (System.Data.DataColumn column in e.Row.Table.Columns)
                {
                    // The text already holds the opening bracket, so a length above one means a
                    // column was written. Columns Id and Name give [Id=5,Name=x].
                    if (1 < detail.Length) detail.Append(',');
                    detail.Append(column.ColumnName).Append('=').Append(e.Row[column]);
                }
                detail.Append(']');
            }
            detail.Append('[').Append(e.Command.CommandText).Append(']');
            detail.Append('[').Append(e.Errors.Message).Append(']');
            throw new Exception(detail.ToString(), e.Errors);
        }
    }
    public abstract class TableEventHandler<TAdapter> : TableEventHandler
         where TAdapter : System.Data.Common.DataAdapter, new()
    {
        protected TableEventHandler(ITable table) : base(table)
        { }
        public override DataAdapter GetDataAdapter()
        {
            // A fresh adapter is built on each call, and nothing is cached or shared.
            return new TAdapter();
        }
    }

}
