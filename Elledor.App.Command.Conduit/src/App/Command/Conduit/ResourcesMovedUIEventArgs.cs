namespace Elledor.App.Command.Conduit
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using Elledor.DataAccess.Model.Incident;

    /// <summary>
    /// The event arguments used for the <see cref="ConduitManager.ResourcesMoveCommit"/> and
    /// <see cref="ConduitManagerDelegate.ResourcesMoveCommit"/> events and the member functions
    /// <see cref="ConduitManager.SetResourcesMoveCommit"/> and
    /// <see cref="ConduitManagerDelegate.SetResourcesMoveCommit"/> functions used to inject the UI
    /// into the processing thread.
    /// </summary>
    public sealed class ResourcesMovedUIEventArgs : ItemMovedUIEventArgs
    {
        #region Declarations
        /// <summary>
        /// Key and value are both the trax ID. The dictionary serves as a set, so an ID added twice
        /// is stored once.
        /// </summary>
        private Dictionary<int, int> _ids = new Dictionary<int, int>();
        private string _deviceUID;
        #endregion Declarations

        #region Constructors
        /// <summary>
        /// The parent trax ID and incident ID are handed to the base class in the reverse of the
        /// order this constructor takes them.
        /// </summary>
        public ResourcesMovedUIEventArgs(int incidentID, string deviceUID, int parentTraxID) :
        base(parentTraxID, incidentID)
        {
            this.DeviceUID = deviceUID;
        }

        public ResourcesMovedUIEventArgs
        (
            int incidentID,
            string deviceUID,
            IList<int> traxIDs,
            int parentTraxID
        )
        :
        base(parentTraxID, incidentID)
        {
            this.DeviceUID = deviceUID;
            this.AddTraxIDs(traxIDs);
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets the IncidentTrax database ID numbers of assets.
        /// </summary>
        public int[] TraxIDs
        {
            get
            {
                // Returns a new array on each call, so changing it does not change the stored IDs.
                // The order follows the dictionary's enumeration, which is not guaranteed to be
                // the order in which IDs were added.
                int[] ids = new int[_ids.Count];
                this._ids.Values.CopyTo(ids, 0);
                return ids;
            }
        }

        /// <summary>
        /// Gets the number of IncidentTrax database assignment or person ID numbers in this
        /// <see cref="ResourcesMovedUIEventArgs"/>.
        /// </summary>
        public int Count
        {
            get { return _ids.Count; }
        }

        /// <summary>
        /// Gets the unique device ID string of the command device for which the assignments apply.
        /// </summary>
        public string DeviceUID
        {
            get { return _deviceUID; }
            private set
            {
                // Surrounding whitespace is removed, and a value that is null, empty or only
                // spaces is stored as null.
                if (value != null)
                {
                    value = value.Trim();
                }

                _deviceUID = string.IsNullOrEmpty(value) ? null : value;
            }
        }
        #endregion Properties

        #region Methods
        public void AddTraxIDs(params int[] ids)
        {
            // The cast sends the call to the IList overload so that both overloads share one
            // de-duplicating loop.
            this.AddTraxIDs((IList<int>)ids);
        }

        public void AddTraxIDs(IList<int> ids)
        {
            // Throws if ids is null. IDs that are already present are skipped without any error.
            foreach (int id in ids)
            {
                if (!_ids.ContainsKey(id))
                {
                    _ids[id] = id;
                }
            }
        }

        public bool RemoveTraxID(int id)
        {
            // Returns false if the ID was not present; the method never throws for an unknown ID.
            return _ids.Remove(id);
        }

        public void RemoveTraxIDs(params int[] ids)
        {
            // IDs that are not present are ignored.
            foreach (int id in ids)
            {
                this.RemoveTraxID(id);
            }
        }
        #endregion Methods
    }
}
