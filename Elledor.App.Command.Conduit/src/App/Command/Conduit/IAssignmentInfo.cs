namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// An assignment: a container of resources (see <see cref="IResourceParentInfo"/>) that is not itself a resource.
    /// </summary>
    public interface IAssignmentInfo : IResourceParentInfo
    {
    }
}
