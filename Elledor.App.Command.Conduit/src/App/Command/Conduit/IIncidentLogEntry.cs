using System;

namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// The IIncidentLogEntry interface defines the required members of an incident log entry.
    /// </summary>
    public interface IIncidentLogEntry
    {
        /// <summary>
        /// The unque Log ID of this log entry.
        /// <para/>Internal use only
        /// <para/>This member is read only to API users.
        /// </summary>
        int IncidentLogId { get; }
        /// <summary>
        /// The unique ID of the incident with this log entry.
        /// </summary>
        int IncidentId { get; }
        /// <summary>
        /// The time of the original log entry
        /// </summary>
        DateTime EntryTime { get; }
        /// <summary>
        /// Gets the text of the log entry.
        /// </summary>
        string Entry { get; }
        /// <summary>
        /// Internal Use only
        /// <para/>This member is read only to API users.
        /// </summary>
        string TypeCode { get; }
    }
}
