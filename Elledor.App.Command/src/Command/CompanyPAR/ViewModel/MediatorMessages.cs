/*
 * String keys for mediator messages between the CompanyPAR view models: a Bubble and a Tunnel
 * update key for each of four view model kinds, plus two entity count keys.
 */
namespace Elledor.App.Command.CompanyPAR.ViewModel {
    public static class MediatorMessages {
        /// <summary>
        /// Each value matches its constant's name, so a key logged as text reads the same as the
        /// constant that sent it.
        /// </summary>
        public const string ToggleButtonViewModelBubbleUpdate = "ToggleButtonViewModelBubbleUpdate";
        public const string TeamTagItemViewModelBubbleUpdate = "TeamTagItemViewModelBubbleUpdate";
        public const string ContainerBaseViewModelBubbleUpdate = "ContainerBaseViewModelBubbleUpdate";
        public const string CompanyViewModelBubbleUpdate = "CompanyViewModelBubbleUpdate";
        public const string ToggleButtonViewModelTunnelUpdate = "ToggleButtonViewModelTunnelUpdate";
        public const string TeamTagItemViewModelTunnelUpdate = "TeamTagItemViewModelTunnelUpdate";
        public const string ContainerBaseViewModelTunnelUpdate = "ContainerBaseViewModelTunnelUpdate";
        public const string CompanyViewModelTunnelUpdate = "CompanyViewModelTunnelUpdate";
        /// <summary>
        /// Unlike the pairs above, the two count keys have no Bubble or Tunnel form.
        /// </summary>
        public const string PersonnelEntityCountUpdate = "PersonnelEntityCountUpdate";
        public const string CompanyEntityCountUpdate = "CompanyEntityCountUpdate";
    }
}
