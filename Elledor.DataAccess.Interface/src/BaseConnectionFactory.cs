/*
 * Holds a connection string and provider name for IConnectionFactory, and the generic subclass
 * builds connections of one concrete DbConnection type from them.
 */
using System.Data.Common;

namespace Elledor.DataAccess.Interface
{
    public abstract class BaseConnectionFactory : IConnectionFactory
    {
        string _connectionString, _provider;

        public virtual string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }
        public virtual string Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }
        public abstract DbConnection GetConnection();
    }
    public class BaseConnectionFactory<T> : BaseConnectionFactory
         where T : System.Data.Common.DbConnection, new()
    {
        /// <summary>
        /// Returns a connection that is already open, and the caller must close or dispose it.
        /// Provider is not read here, and an error from Open passes to the caller.
        /// </summary>
        public override DbConnection GetConnection()
        {
            T connection = new T();
            connection.ConnectionString = ConnectionString;
            connection.Open();

            return connection;
        }
    }
}
