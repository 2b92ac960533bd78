using Elledor.Common.Interfaces.Data;
using System.Data.Common;

namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// The IItemInfo contains the minimum information required by the DataConduit for any item.
    /// </summary>
    public interface IItemInfo
    {
        ///<summary>Gets or sets whether the item came from the DataConduit server.</summary>
        bool IsItemMachineRead { get; set; }
        ///<summary>Gets or sets whether the item's assignment came from the DataConduit server.</summary>
        bool IsAssignmentMachineRead { get; set; }
        ///<summary>Gets or sets the TraxId of the item.</summary>
        int TraxID { get; set; }
        ///<summary>Gets or sets the TraxId of the visible parent resource. e.g comma chain resource's assignment.</summary>
        int ParentTraxID { get; set; }
        ///<summary>Gets or sets the incident device ID.</summary>
        int IncidentDeviceID { get; set; }
        ///<summary>Gets or sets an item's identity code number.</summary>
        string IdentityCode { get; set; }
        ///<summary>Gets the assigned organization.</summary>
        IOrganization Organization { get; }
        ///<summary>Sets the assigned organization from the visible resource hierarchy.</summary>
        void SetItemOrganization(int organizationTraxID, DbTransaction transaction);
        // Determine if the item is assigned to an organization.
        bool HasOrganization();
    }
}
