/*
 * Receiving side of the conduit's UI traffic. Every item method has the (sender, args) shape of an
 * EventHandler, so it can be attached to a source event. For example, AddDeviceIncidents matches
 * IUISource.DeviceIncidentsAttached.
 */
using System;

namespace Elledor.App.Command.Conduit
{
    public interface IUIDestination
    {
        void AddDeviceIncidents(object sender, ListedEventArgs<IIncidentInfo> e);
        void AddParentTypes(object sender, ListedEventArgs<IResourceParentInfo> e);
        void UpdateParentTypes(object sender, ListedEventArgs<IResourceParentInfo> e);
        void AddEquipment(object sender, ListedEventArgs<IEquipmentInfo> e);
        void UpdateEquipment(object sender, ListedEventArgs<IEquipmentInfo> e);
        void AddPeople(object sender, ListedEventArgs<IResourceInfo> e);
        void UpdatePeople(object sender, ListedEventArgs<IResourceInfo> e);
        void MoveResources(object sender, ListedEventArgs<IMovedItem> e);
        void LogEntriesAdded(object sender, ListedEventArgs<IIncidentLogEntry> e);
        /// <summary>
        /// The sync begin and end calls take plain EventArgs and carry no item list.
        /// </summary>
        void SyncInProgressBegin(object sender, EventArgs e);
        void SyncInProgressEnd(object sender, EventArgs e);
        string DestinationName { get; }
    }
}
