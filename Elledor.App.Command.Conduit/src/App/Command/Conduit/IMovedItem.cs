namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// IMovedItem represents an item whose parent has changed.
    /// </summary>
    public interface IMovedItem
    {
        /// <summary>
        /// The TraxID of the item.
        /// </summary>
        int ID { get; }

        /// <summary>
        /// The TraxID of the item's new parent.
        /// </summary>
        int ToParentTraxId { get; }

        /// <summary>
        /// The TraxID of the item's original parent.
        /// </summary>
        int FromParentTraxId { get; }

        /// <summary>
        /// The IncidentDeviceID of the item.
        /// </summary>
        int IncidentDeviceId { get; }

        /// <summary>
        /// Indicates if the moved item was created on the user's DataConduit Server.
        /// </summary>
        bool IsMachineRead { get; }

        /// <summary>
        /// The type of object that was moved.
        /// </summary>
        ItemType TypeOfItem { get; }
    }
}
