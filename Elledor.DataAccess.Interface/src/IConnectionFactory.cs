using System.Data.Common;

namespace Elledor.DataAccess.Interface
{
    /// <summary>
    /// Base connection factory for getting a connection. Inheriting classes may create connections
    /// differently, based off of a Local or Remote connection factory. The latter may implement a
    /// connection pooler.
    /// </summary>
    public interface IConnectionFactory
    {
        string ConnectionString { get; set; }
        string Provider { get; set; }
        /// <summary>
        /// Implementations in this file return an open connection that the caller must dispose.
        /// </summary>
        DbConnection GetConnection();
    }
}
