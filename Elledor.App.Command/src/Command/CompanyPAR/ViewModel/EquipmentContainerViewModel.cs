/*
 * Builds the equipment group of a crew: each Equipment becomes one TeamTagItemViewModel row
 * wrapping an EquipmentViewModel, shown through a default collection view sorted by Description.
 * Three mediator sinks keep the group toggle and its rows in step. Unchecking the group toggle
 * sets IsChecked on every row, while checking it is sent both up
 * (ContainerBaseViewModelBubbleUpdate) and down (ContainerBaseViewModelTunnelUpdate). A row marked
 * present silently checks the group and bubbles up, and a company tunnel sets the group and is
 * passed on to the rows. Each handler first matches the sender by reference against this group's
 * own toggle, Items or company membership, and no count is kept.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Data;
using MediatorLib;

using Elledor.Tags;

namespace Elledor.App.Command.CompanyPAR.ViewModel
{
    /// <summary>
    /// Equipment group of a crew: rows sorted by description, with no count; unchecking the group
    /// unchecks every item.
    /// </summary>
    public class EquipmentContainerViewModel : ContainerBaseViewModel
    {
        /// <summary>
        /// With no parent and no equipment, Items stays empty, but it gets the same sort as the
        /// other constructor.
        /// </summary>
        public EquipmentContainerViewModel()
        {
            _Equipment = null;
            Items = new ObservableCollection<TeamTagItemViewModel>();
            // _ItemsIcv keeps the view of this collection, so a later assignment to Items does not
            // carry the sort over to the new collection.
            _ItemsIcv = CollectionViewSource.GetDefaultView(Items);
            _ItemsIcv.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));
        }

        /// <summary>
        /// A null equipment collection gives an empty group, and this group is the parent of both
        /// wrappers in each row.
        /// </summary>
        public EquipmentContainerViewModel(CompanyViewModel parent, ICollection<Equipment> equipment)
            : base(parent)
        {
            Items = new ObservableCollection<TeamTagItemViewModel>();
            _ItemsIcv = CollectionViewSource.GetDefaultView(Items);
            _ItemsIcv.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));
            _Equipment = equipment;

            if (_Equipment != null)
            {
                foreach (Equipment e in _Equipment)
                {
                    // EquipmentViewModel supplies the row's description and a leader flag that is
                    // always false, and TeamTagItemViewModel supplies the presence toggle.
                    Items.Add(new TeamTagItemViewModel(this, new EquipmentViewModel(this, e)));
                }
            }
        }

        /// <summary>
        /// Every toggle's bubble arrives here, and the ReferenceEquals test keeps only this group's
        /// own toggle, so row toggles and other groups' toggles fall through.
        /// </summary>
        [MediatorMessageSink("ToggleButtonViewModelBubbleUpdate", ParameterType = typeof(CompanyParEventArgs<ToggleButtonViewModel, bool>))]
        public void ToggleButtonUpdate(CompanyParEventArgs<ToggleButtonViewModel, bool> data)
        {
            if (data != null)
            {
                if (ReferenceEquals(data.Data, ItemPresent))
                {
                    // Unchecking cascades through the broadcasting setter, so each item then
                    // bubbles back here; those bubbles carry false and are ignored below.
                    if( (data.OldValue == true) && (data.NewValue == false) )
                    {
                        foreach (TeamTagItemViewModel ttivm in Items)
                        {
                            ttivm.ItemPresent.IsChecked = data.NewValue;
                        }
                    }

                    // Checking the group is passed up and down; unchecking is handled only by the
                    // loop above.
                    if (data.NewValue == true)
                    {
                        // The bubble tells the levels above that the group is now checked, and the
                        // tunnel carries the same value down to this group's rows.
                        Mediator.NotifyColleagues<CompanyParEventArgs<ContainerBaseViewModel, bool>>(
                            "ContainerBaseViewModelBubbleUpdate",
                            new CompanyParEventArgs<ContainerBaseViewModel, bool>(this, data.OldValue, data.NewValue));

                        Mediator.NotifyColleagues<CompanyParEventArgs<ContainerBaseViewModel, bool>>(
                            "ContainerBaseViewModelTunnelUpdate",
                            new CompanyParEventArgs<ContainerBaseViewModel, bool>(this, data.OldValue, data.NewValue));
                    }
                }
            }
        }

        /// <summary>
        /// Bubbles from the rows of every group reach this sink, so the loop first checks whether
        /// the sender is one of this group's Items.
        /// </summary>
        [MediatorMessageSink("TeamTagItemViewModelBubbleUpdate", ParameterType = typeof(CompanyParEventArgs<TeamTagItemViewModel, bool>))]
        public void TeamTagItemViewModelBubbleUpdate(CompanyParEventArgs<TeamTagItemViewModel, bool> data)
        {
            if (data != null)
            {
                bool updateContainerPresenceToggle = false;

                // The loop does not stop at the first match, and a sender from another group
                // leaves the flag false so that nothing happens.
                foreach (TeamTagItemViewModel ttivm in Items)
                {
                    if (ReferenceEquals(data.Data, ttivm))
                    {
                        updateContainerPresenceToggle = true;
                    }
                }

                if (updateContainerPresenceToggle == true)
                {
                    // An item marked present checks the group, and an item marked absent never
                    // unchecks it.
                    if (data.NewValue == true)
                    {
                        // This uses the non-broadcasting setter, unlike the cascade in
                        // ToggleButtonUpdate, so checking the group here does not start that
                        // handler's tunnel to every row.
                        ItemPresent.IsCheckedNoBroadcast = data.NewValue;

                        Mediator.NotifyColleagues<CompanyParEventArgs<ContainerBaseViewModel, bool>>(
                            "ContainerBaseViewModelBubbleUpdate",
                            new CompanyParEventArgs<ContainerBaseViewModel, bool>(this, data.OldValue, data.NewValue));
                    }
                }
            }
        }

        /// <summary>
        /// Company tunnels reach every group, so data.Data must be non-null with Items set, and the
        /// loop finds whether this group belongs to that company.
        /// </summary>
        [MediatorMessageSink("CompanyViewModelTunnelUpdate", ParameterType = typeof(CompanyParEventArgs<CompanyViewModel, bool>))]
        public void CompanyViewModelUpdate(CompanyParEventArgs<CompanyViewModel, bool> data)
        {
            if (data != null)
            {
                bool updateEquipmentContainerPresenceToggle = false;

                foreach (ContainerBaseViewModel cbvm in data.Data.Items)
                {
                    if (ReferenceEquals(cbvm, this))
                    {
                        updateEquipmentContainerPresenceToggle = true;
                    }
                }

                // Skips when the group already holds the value, which keeps repeated company
                // tunnels from re-sending to every item.
                if (updateEquipmentContainerPresenceToggle && (ItemPresent.IsChecked != data.NewValue) )
                {
                    // For example, if the group is already checked and the company tunnels true,
                    // nothing is sent, but if the company tunnels false, the group goes false and
                    // the rows get a false tunnel.
                    ItemPresent.IsCheckedNoBroadcast = data.NewValue;

                    Mediator.NotifyColleagues<CompanyParEventArgs<ContainerBaseViewModel, bool>>(
                        "ContainerBaseViewModelTunnelUpdate",
                        new CompanyParEventArgs<ContainerBaseViewModel, bool>( this, data.OldValue, data.NewValue));
                }
            }
        }

        /// <summary>
        /// This holds the sorted default view of Items created in the constructors.
        /// </summary>
        private ICollectionView _ItemsIcv;

        /// <summary>
        /// Rows are built from this collection once, so adding to or removing from it later does
        /// not change Items.
        /// </summary>
        private ICollection<Equipment> _Equipment;
        private ObservableCollection<TeamTagItemViewModel> _Items;
        public ObservableCollection<TeamTagItemViewModel> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                _Items = value;
                OnPropertyChanged("Items");
            }
        }

    }
}
