/*
 * Fans out change notifications to every registered UI destination through one shared instance.
 * Register keys each destination by DestinationName and subscribes its handler methods to the
 * matching private events, and Unregister removes the entry and those handlers. The On... methods
 * raise the events with the collection they are given and a null sender, so every registered
 * destination receives the same collection instance. Registration and removal are serialized by
 * locking the destination dictionary.
 */
using System;
using System.Collections.Generic;

namespace Elledor.App.Command.Conduit
{
    sealed class DestinationManager
    {
        /// <summary>
        /// Created on first access to Instance; the private constructor prevents any other instance
        /// from being made outside the class.
        /// </summary>
        static DestinationManager _instance;

        /// <summary>
        /// These events are private, so destinations can be attached only through Register, which
        /// keeps the dictionary and the subscriptions in step.
        /// </summary>
        event EventHandler<ListedEventArgs<IIncidentInfo>> DeviceIncidentsAdded;
        event EventHandler<ListedEventArgs<IEquipmentInfo>> EquipmentAdded;
        event EventHandler<ListedEventArgs<IEquipmentInfo>> EquipmentUpdated;
        event EventHandler<ListedEventArgs<IResourceInfo>> PeopleAdded;
        event EventHandler<ListedEventArgs<IResourceInfo>> PeopleUpdated;
        event EventHandler<ListedEventArgs<IResourceParentInfo>> ParentTypesAdded;
        event EventHandler<ListedEventArgs<IResourceParentInfo>> ParentTypesUpdated;
        event EventHandler<ListedEventArgs<IMovedItem>> ResourcesMoved;
        event EventHandler<ListedEventArgs<IIncidentLogEntry>> LogEntriesAdded;

        event EventHandler SyncInProgressBegin;
        event EventHandler SyncInProgressEnd;

        internal static DestinationManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DestinationManager();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Maps DestinationName to destination and also serves as the lock object for Register and
        /// Unregister.
        /// </summary>
        Dictionary<string, IUIDestination> _dests = new Dictionary<string, IUIDestination>();

        private DestinationManager()
        {

        }

        internal bool Register(IUIDestination d)
        {
            lock (_dests)
            {
                // A second destination with a name that is already registered gets false and no
                // subscriptions, so no name ends up with its handlers attached twice.
                if (_dests.ContainsKey(d.DestinationName))
                {
                    return false;
                }

                _dests[d.DestinationName] = d;

                DeviceIncidentsAdded += d.AddDeviceIncidents;
                EquipmentAdded += d.AddEquipment;
                EquipmentUpdated += d.UpdateEquipment;
                PeopleAdded += d.AddPeople;
                PeopleUpdated += d.UpdatePeople;
                ParentTypesAdded += d.AddParentTypes;
                ParentTypesUpdated += d.UpdateParentTypes;
                ResourcesMoved += d.MoveResources;
                LogEntriesAdded += d.LogEntriesAdded;

                SyncInProgressBegin += d.SyncInProgressBegin;
                SyncInProgressEnd += d.SyncInProgressEnd;

                return true;
            }
        }

        internal void Unregister(IUIDestination d)
        {
            lock (_dests)
            {
                // Names that are not registered are ignored and nothing is detached.
                if (!_dests.ContainsKey(d.DestinationName))
                {
                    return;
                }

                _dests.Remove(d.DestinationName);

                DeviceIncidentsAdded -= d.AddDeviceIncidents;
                EquipmentAdded -= d.AddEquipment;
                EquipmentUpdated -= d.UpdateEquipment;
                PeopleAdded -= d.AddPeople;
                PeopleUpdated -= d.UpdatePeople;
                ParentTypesAdded -= d.AddParentTypes;
                ParentTypesUpdated -= d.UpdateParentTypes;
                ResourcesMoved -= d.MoveResources;
                LogEntriesAdded -= d.LogEntriesAdded;

                SyncInProgressBegin -= d.SyncInProgressBegin;
                SyncInProgressEnd -= d.SyncInProgressEnd;
            }
        }

        /// <summary>
        /// The handler is invoked only when it has subscribers and the collection is non-empty,
        /// unless forceEvent is set. For example, an empty incident list reaches destinations only
        /// through OnDeviceIncidentsAdded with forceEvent true. Whenever a handler exists, items is
        /// read for Count, so it must not be null.
        /// </summary>
        void OnEvent<T>(EventHandler<ListedEventArgs<T>> handler, ICollection<T> items, bool forceEvent = false)
        {
            if (handler != null)
            {
                if (items.Count > 0 || forceEvent)
                {
                    handler(null, new ListedEventArgs<T>(items));
                }
            }
        }
        /// <summary>
        /// This is the only notifier that exposes forceEvent, so only device incidents can be
        /// announced with an empty collection.
        /// </summary>
        internal void OnDeviceIncidentsAdded(bool forceEvent, ICollection<IIncidentInfo> incidents)
        {
            OnEvent(DeviceIncidentsAdded, incidents, forceEvent);
        }

        internal void OnParentTypesAdded(ICollection<IResourceParentInfo> parentItems)
        {
            OnEvent(ParentTypesAdded, parentItems);
        }
		
        internal void OnParentTypesUpdated(ICollection<IResourceParentInfo> parentItems)
        {
            OnEvent(ParentTypesUpdated, parentItems);
        }

        internal void OnEquipmentAdded(ICollection<IEquipmentInfo> equipment)
        {
            OnEvent(EquipmentAdded, equipment);
        }

        internal void OnEquipmentUpdated(ICollection<IEquipmentInfo> equipment)
        {
            OnEvent(EquipmentUpdated, equipment);
        }

        internal void OnPeopleAdded(ICollection<IResourceInfo> people)
        {
            OnEvent(PeopleAdded, people);
        }

        internal void OnPeopleUpdated(ICollection<IResourceInfo> people)
        {
            OnEvent(PeopleUpdated, people);
        }

        internal void OnResourcesMoved(ICollection<IMovedItem> items)
        {
            OnEvent(ResourcesMoved, items);
        }

        internal void OnLogEntriesAdded(ICollection<IIncidentLogEntry> items)
        {
            OnEvent(LogEntriesAdded, items);
        }

        /// <summary>
        /// Sync begin and end carry no data and fire with EventArgs.Empty whenever at least one
        /// destination is registered.
        /// </summary>
        internal void OnSyncInProgressBegin()
        {
            if (SyncInProgressBegin != null)
            {
                SyncInProgressBegin(null, EventArgs.Empty);
            }
        }

        internal void OnSyncInProgressEnd()
        {
            if (SyncInProgressEnd != null)
            {
                SyncInProgressEnd(null, EventArgs.Empty);
            }
        }
    }
}
