using System;

namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// Raises user actions from a display, the reverse direction of IUIDestination.
    /// </summary>
    public interface IUISource
    {
        /// <summary>
        /// Occurs when a new incident is Added.
        /// </summary>
        event EventHandler<ListedEventArgs<IIncidentInfo>> DeviceIncidentsAttached;
        /// <summary>
        /// Occurs when an incident item is added
        /// </summary>
        event EventHandler<AddedUIEventArgs> ItemAdded;
        /// <summary>
        /// Occurs when an item's assignment is changed
        /// </summary>
        event EventHandler<AssignmentMovedUIEventArgs> AssignmentMoved;
        /// <summary>
        /// Occurs when one or more items are moved (i.e. when the parent changes)
        /// </summary>
        event EventHandler<ResourcesMovedUIEventArgs> ResourcesMoved;
        /// <summary>
        /// Occurs when a resource requests information
        /// </summary>
        event EventHandler<RequestInfoUIEventArgs> RequestInfo;
        /// <summary>
        /// Occurs when triage strings for choosing items are required
        /// </summary>
        event EventHandler<RequestTriageStringsUIEventArgs> RequestTriageStrings;
        /// <summary>
        /// The name of this data UI source.
        /// </summary>
        string SourceName { get; }
    }
}
