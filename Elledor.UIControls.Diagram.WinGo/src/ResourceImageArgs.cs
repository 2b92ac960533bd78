using Northwoods.Go;

using Elledor.App.Command.Conduit;

namespace Elledor.UIControls.Diagram.WinGo
{
    /// <summary>
    /// ResourceImageArgs contains the info (ResourceType, Triage, OrganizationType, Trust, CardType) required for displaying an item in the people/equipment pallete
    /// </summary>
    public struct ResourceImageArgs
    {
        public CommandResourceType ResourceType { get; set; }
        public CommandPatientTriage Triage { get; set; }
        public CommandOrganizationType OrganizationType { get; set; }
        public TrustLevel Trust { get; set; }
        
        /// <summary>
        /// A flag carried next to Trust; nothing here sets it.
        /// </summary>
        public bool TrustChanged { get; set; }
        public string CardType { get; set; }
    }
}
