/*
 * Ties one connection to the ConnectionFactory it came from, so a using block opens it on
 * construction and hands it back to that same factory on Dispose.
 */
using System;
using System.Data.SqlClient;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Common
{
    public sealed class ConnectionFactoryConnection : IDisposable
    {
        public ConnectionFactoryConnection(ConnectionFactory connectionFactory)
        {
            this.ConnectionFactory = connectionFactory;
            Connection = this.ConnectionFactory.Open();
        }

        public ConnectionFactoryConnection(string modelName)
            : this(new ConnectionFactory(modelName))
        {

        }
        public ConnectionFactory ConnectionFactory { get; private set; }
        public System.Data.Common.DbConnection Connection { get; private set; }

        public void Dispose()
        {
            // Returns with close false, so a pooled connection goes back to the pool still open,
            // while without a pool the factory closes it.
            this.ConnectionFactory.ReturnConnection(Connection);
        }
    }
}
