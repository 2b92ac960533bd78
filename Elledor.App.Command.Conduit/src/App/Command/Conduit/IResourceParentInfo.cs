using System.Collections.Generic;

namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// A container of resources, a team or an assignment; Level orders echelons, and Resources
    /// holds the direct children.
    /// </summary>
    public interface IResourceParentInfo : IItemInfo
    {
        ///<summary>Gets or sets the name of the assignment or team.</summary>
        string Name { get; set; }
        ///<summary>Gets or sets the level or echelon of the team or assignment.</summary>
        int Level { get; set; }
        ///<summary>Gets or sets the list of assigned resources.</summary>
        ICollection<IResourceInfo> Resources { get; set; }
    }
}
