/*
 * Provides read-only table types. View keeps Table's behaviour but turns the insert, update and
 * delete parameter hooks into no-ops, and marks DateTime columns as UTC as they are added. Query
 * is a View whose AddParameter forwards to AddSelectParameter.
 */
namespace Elledor.DataAccess.Common {
    using Elledor.DataAccess;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;

    public abstract class View : Table {
        public View(string Model, string Name)
            : base(Model, Name) {
                // The handler sees only columns added after this subscription; columns already
                // present when the base constructor returns keep their DateTimeMode.
                _table.Columns.CollectionChanged += 
                    new CollectionChangeEventHandler(Columns_CollectionChanged);
        }

        // Views are read-only by nature, no need to implement these methods
        protected override void AddInsertParameters(DbCommand command,DbConnection conn) {}
        protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn) { }
        protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn) { }

        protected void Columns_CollectionChanged(
            object sender, CollectionChangeEventArgs e) {
            // Remove and Refresh actions are ignored.
            if (e.Action == CollectionChangeAction.Add) {
                DataColumn col = (DataColumn)e.Element;
                if (col.DataType == typeof(DateTime)) {
                    col.DateTimeMode = DataSetDateTime.Utc;
                }
            }
        }
    }

    internal class Query : View {
        public Query(string Model, string Name)
            : base(Model, Name) {
        }

        public void AddParameter(Parameter param) {
            AddSelectParameter(param);
        }
    }
}
