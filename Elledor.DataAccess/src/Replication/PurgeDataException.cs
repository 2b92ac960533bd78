/*
 * Signals that an incident's data could not be purged because a table still holds unsynchronised
 * records, optionally wrapping the underlying error.
 */
using System;

namespace Elledor.DataAccess.Replication
{
    public class PurgeDataException : Exception
    {
        public PurgeDataException(int incidentID, string table)
            : this(incidentID, table, null)
        {
        }

        public PurgeDataException(int incidentID, string table, Exception innerException)
            : base(string.Format("Unable to purge data for incident {0}, {1} records not sync'ed!", incidentID, table), innerException)
        {
        }
    }
}
