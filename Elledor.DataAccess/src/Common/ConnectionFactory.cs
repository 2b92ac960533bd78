using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;

namespace Elledor.DataAccess.Common
{
    public class ConnectionFactory
    {
        internal sealed class ConnectionBuilder
        {
            public GetConnection GetConnection { get; set; }
            public ConnectionPool Pool { get; set; }
        }

        /// <summary>
        /// Holds one builder per model name, shared by every instance in the process. The first
        /// construction for a model creates it, and later instances reuse it along with its pool.
        /// </summary>
        private static IDictionary<string, ConnectionBuilder> builderDictonary = new Dictionary<string, ConnectionBuilder>();

        public ConnectionFactory(string model)
        {
            this.Model = model;

            // The lock covers both the check and the Add. Without it, two threads building the
            // same model could both create a builder, and the second Add would throw on the
            // duplicate key.
            lock (builderDictonary)
            {
                if (builderDictonary.ContainsKey(Model)) //if the connection builder has aready been created
                {
                    Builder = builderDictonary[Model]; //get the builder from the static dictionary
                }
                else
                {
                    DbConfig dbConfig = new DbConfig(Model); //get the database configuration
                    //Create the connection factory
                    Type factoryType = Type.GetType(dbConfig.ConnectionFactory);
                    // A type name from the configuration that Type.GetType cannot resolve fails
                    // here, and nothing is cached.
                    if (factoryType == null)
                        throw new ArgumentException(string.Format("The type '{0}' could not be found.", dbConfig.ConnectionFactory));
                    // The type needs a parameterless constructor and must implement
                    // IConnectionFactory, otherwise this throws. Nothing is cached in that case,
                    // so the next construction tries again.
                    IConnectionFactory factory = (IConnectionFactory)Activator.CreateInstance(factoryType);
                    //Set the Provider & ConnectionString
                    factory.Provider = dbConfig.Provider;
                    factory.ConnectionString = dbConfig.ConnectionString;

                    //Create the connection pool, as per configuration
                    ConnectionPool pool = null;
                    if (dbConfig.ConnectionPool)
                    {
                        // The pool keeps this first factory instance, but it only uses
                        // Builder.GetConnection, which every later instance for the model shares.
                        pool = new ConnectionPool(this);
                        pool.MaxConnections = dbConfig.MaxConnections;
                    }
                    //Create a builder instance and add it to the dictionary for later retrieval
                    Builder = new ConnectionBuilder
                    {
                        GetConnection = factory.GetConnection,
                        Pool = pool
                    };
                    builderDictonary.Add(Model, Builder); //add the builder to the dictionary for later retrieval
                }
            } //unlock
        }

        public string Model { get; private set; }
        internal ConnectionBuilder Builder { get; private set; }

        /// <summary>
        /// When the model is pooled, this throws InvalidOperationException once the pool limit is
        /// reached.
        /// </summary>
        public System.Data.Common.DbConnection Open()
        {
            if (Builder.Pool != null)
                return Builder.Pool.GetConnection();
            else
                return Builder.GetConnection(); //if no pool, get the connection
        }

        public void ReturnConnection(System.Data.Common.DbConnection connection)
        {
            ReturnConnection(connection, false);
        }

        public void ReturnConnection(System.Data.Common.DbConnection connection, bool close)
        {
            // Without a pool the close flag has no effect and the connection is always closed.
            if (Builder.Pool != null)
                Builder.Pool.ReturnConnection(connection, close);
            else
                connection.Close(); //always close the connection
        }

        public string Status()
        {
            if (Builder.Pool == null)
                return "<ConnectionPoolStatus>Pool Not Initialized</ConnectionPoolStatus>";
            else
                return Builder.Pool.Status();
        }

        /// <summary>
        /// Disposes of the ConnectionPool (if it exists) and closes all Connections.
        /// </summary>
        public static void Dispose(string model)
        {
            // The pool is emptied, but the builder stays in the dictionary. A later Open for the
            // same model therefore fills the same pool again.
            lock (builderDictonary)
            {
                if (builderDictonary.ContainsKey(model))
                {
                    var builder = builderDictonary[model];
                    if (builder.Pool != null)
                        builder.Pool.Dispose();
                }
            } //unlock
        }
    }
}
