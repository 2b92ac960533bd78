/*
 * Contract for table handlers: supply an adapter, fill and update through TableEventArgs, and add
 * parameters.
 */
using System.Data.SqlClient;
using System.Data.Common;

namespace Elledor.DataAccess.Interface
{
    public interface ITableEventHandler
    {
        DataAdapter GetDataAdapter();
        void Fill(TableEventArgs e);
        void Update(TableEventArgs e);
        void AddParameter(AddParameterEventArgs e);
    }
}
