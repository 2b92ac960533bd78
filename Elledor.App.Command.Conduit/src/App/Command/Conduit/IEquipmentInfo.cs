using System;

namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// Equipment is a resource like a person or card, so it can be assigned under a team or
    /// assignment and moved between parents.
    /// </summary>
    public interface IEquipmentInfo : IResourceInfo
    {
        ///<summary>Gets or sets the make of the equipment.</summary>
        string Make { get; set; }
        ///<summary>Gets or sets the model of the equipment.</summary>
        string Model { get; set; }
        ///<summary>Gets or sets the description of the equipment.</summary>
        string Description { get; set; }
        ///<summary>Gets or sets the type of the equipment.</summary>
        string Type { get; set; }
        ///<summary>Gets or sets the date of manufacture.</summary>
        uint MfgDate { get; set; }
        ///<summary>Gets the date of manufacture as an integer.</summary>
        int MfgDateInt { get; }
        ///<summary>Gets or sets the date the equipment came into service.</summary>
        DateTime InServiceDate { get; set; }
    }
}
