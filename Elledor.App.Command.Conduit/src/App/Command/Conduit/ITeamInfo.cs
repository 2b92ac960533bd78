namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// A team is both a container of resources and itself a resource, so a team can sit inside
    /// another team or assignment.
    /// </summary>
    public interface ITeamInfo : IResourceParentInfo, IResourceInfo
    {
        ///<summary>Gets or sets the NIMS code of the team type.</summary>
        int NIMSType { get; set; }
        ///<summary>Gets or sets the team designation.</summary>
        string Designation { get; set; }
        ///<summary>Gets or sets the team subcategory designation.</summary>
        string SubKind { get; set; }
    }
}
