using System;
using Elledor.Common.Pii;

namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// Describes one incident as listed by a device; clonable so a copy can be edited apart from
    /// the shared instance.
    /// </summary>
    public  interface IIncidentInfo: ICloneable
    {
        ///<summary>Gets or sets the ID of the DataConduit device used to create this incident.</summary>
        int DeviceID { get; set; }
        ///<summary>Gets or sets the UID of the DataConduit device used to create this incident.</summary>
        string DeviceUID { get; set; }
        ///<summary>Gets or sets the name of the device used to create this incident.</summary>
        string DeviceName { get; set; }
        ///<summary>Gets or sets the ID of the incident.</summary>
        int ID { get; set; }
        ///<summary>Gets or sets the name of the incident.</summary>
        string Name { get; set; }
        ///<summary>Gets or sets the number of the incident.</summary>
        string Number { get; set; }
        ///<summary>Gets or sets an indication of whether this is a training incident.</summary>
        bool IsTraining { get; set; }
        ///<summary>Gets or sets an indication of whether the incident has been selected for sharing.</summary>
        bool IsSelected { get; set; }
        ///<summary>Gets or sets an indication of whether the incident is in progress.</summary>
        bool IsInProgress { get; set; }
        ///<summary>Gets an indication of whether the incident is available to edit.</summary>
        bool IsReadOnly { get; }
        /// <summary>
        /// Overwrites this incident's values with those of the given incident, keeping this
        /// instance's identity as an object.
        /// </summary>
        void CopyFrom(IIncidentInfo incident);
    }

    /// <summary>
    /// The ItemType enumeration indicates which type of resource an item is.
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        /// Zero is the default, so an item whose type was never set reads as Unknown.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// The member order sets the numeric values, Assignment being 1 through Card being 6;
        /// inserting or reordering members changes the numbers of those after it.
        /// </summary>
        Assignment,
        Team,
        Responder,
        Equipment,
        Victim,
        Card,
    };
}
