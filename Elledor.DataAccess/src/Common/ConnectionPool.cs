/*
 * Holds the connections of one ConnectionFactory in two lists, available and inUse, and moves each
 * connection between them as callers take and return it. New connections come from the factory's
 * Builder.GetConnection, but only while fewer than MaxConnections are in use and none is waiting.
 * Every method locks on the available list, so both lists change together under that one lock.
 * Dispose closes the connections in both lists and empties them.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;

using Elledor.DataAccess.Interface;

namespace Elledor.DataAccess.Common
{
    public class ConnectionPool : IDisposable
    {
        private readonly ConnectionFactory connectionFactory;

        public ConnectionPool(ConnectionFactory connectionFactory)
        {
            this.connectionFactory = connectionFactory;
        }

        /// <summary>
        /// Left at its default of 0, GetConnection throws whenever no connection is waiting in
        /// available.
        /// </summary>
        public int MaxConnections { get; set; }

        private List<System.Data.Common.DbConnection> available = new List<System.Data.Common.DbConnection>();
        private List<System.Data.Common.DbConnection> inUse = new List<System.Data.Common.DbConnection>();

        public System.Data.Common.DbConnection GetConnection()
        {
            lock (available) //System.Collections.Generic.List<> is not thread-safe
            {
                //if there are available connections
                System.Data.Common.DbConnection connection = null;
                if (available.Count > 0)
                {
                    // Takes the most recently returned connection, and removing the last item
                    // avoids shifting the list.
                    connection = available[available.Count - 1];
                    available.RemoveAt(available.Count - 1);
                }
                else //if there are no available connections
                {
                    //if less connection are in use then the Maximum Connections are permitted, create and return a new connection
                    if (inUse.Count < MaxConnections)
                        connection = connectionFactory.Builder.GetConnection();
                    else
                        throw new InvalidOperationException(string.Format("ConnectionPool cannot open a new connection! Maximum connection limit of {0} reached!", MaxConnections));
                }
                // Reused and newly created connections are both recorded here, so ReturnConnection
                // can recognise them later.
                inUse.Add(connection);
                Logger.Log("GetConnection | Available: " + available.Count + " In-use: " + inUse.Count + " Max: " + MaxConnections, LogType.ConnectionPool);
                return connection;
            } //unlock
        }

        public void ReturnConnection(System.Data.Common.DbConnection connection)
        {
            ReturnConnection(connection, false);
        }

        public void ReturnConnection(System.Data.Common.DbConnection connection, bool close)
        {
            lock (available) //System.Collections.Generic.List<> is not thread-safe
            {
                // Remove returns false for a connection the pool is not tracking, such as one
                // returned twice or one returned after Dispose cleared the lists. That case is
                // only logged, and the connection is neither closed nor added to available.
                if (inUse.Remove(connection))
                {
                    //if not closing the connection, put it back in the available collection
                    if (!close)
                        available.Add(connection);
                    else
                    {
                        // Closing and disposing drops the connection from the pool for good, which
                        // frees one slot under MaxConnections.
                        connection.Close();
                        connection.Dispose();
                    }
                }
                else
                {
                    Logger.Log("ReturnConnection | Returned connection not in use!", LogType.ConnectionPool);
                }
                Logger.Log("ReturnConnection | Available: " + available.Count + " In-use: " + inUse.Count + " Max: " + MaxConnections, LogType.ConnectionPool);
            } //unlock
        }

        public void Dispose()
        {
            lock (available) //System.Collections.Generic.List<System.Data.Common.DbConnection> available is not thread-safe
            {
                foreach (System.Data.Common.DbConnection connection in available)
                {
                    // Connections here are closed but not disposed before the list is cleared.
                    connection.Close();
                }
                available.Clear();

                foreach (System.Data.Common.DbConnection connection in inUse)
                {
                    // In-use connections are closed as well and then forgotten, so returning one
                    // afterwards hits the not-in-use branch.
                    connection.Close();
                }
                inUse.Clear();
            } //unlock
        }

        /// <summary>
        /// Gives an XML-shaped string with the current available and in-use counts, read under the
        /// same lock.
        /// </summary>
        internal string Status()
        {
            lock (available) //System.Collections.Generic.List<System.Data.Common.DbConnection> is not thread-safe
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("<ConnectionPoolStatus>");
                builder.Append("<Available>");
                builder.Append(available.Count);
                builder.Append("</Available>");
                builder.Append("<InUse>");
                builder.Append(inUse.Count);
                builder.Append("</InUse>");
                builder.Append("</ConnectionPoolStatus>");

                return builder.ToString();
            } //unlock
        }
    }
}
