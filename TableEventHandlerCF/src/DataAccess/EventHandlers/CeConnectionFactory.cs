/*
 * Supplies SqlCeConnection as the connection type for BaseConnectionFactory.
 */
using System.Data.SqlServerCe;

namespace Elledor.DataAccess.EventHandlers
{
    public class CeConnectionFactory : Elledor.DataAccess.Interface.BaseConnectionFactory<SqlCeConnection>
    {
        public CeConnectionFactory()
        {
        }
    }
}
