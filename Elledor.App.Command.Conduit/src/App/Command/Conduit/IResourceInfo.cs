using Elledor.Common.Pii;
using System.Collections.Generic;

namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// Base for every assignable resource; adds qualifications and role on top of the item identity
    /// fields.
    /// </summary>
    public interface IResourceInfo : IItemInfo
    {
        /// <returns>A list of resource qualifications</returns>
        /// <summary>Gets or sets a list of resource qualifications.</summary>
        ICollection<string> Qualifications { get; set; }
        /// <returns>The assignment role of the resource.</returns>
        /// <summary>Gets or sets the role the resource has in an assignment.</summary>
        string Role { get; set; }
    }
}
