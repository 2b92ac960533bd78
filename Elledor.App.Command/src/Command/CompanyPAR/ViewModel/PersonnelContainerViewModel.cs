/*
 * Holds one company's personnel as toggleable list items, counts those marked present, and relays
 * presence changes through the mediator. Each Personnel becomes a TeamTagItemViewModel wrapping a
 * leader or plain personnel view model, shown through a default view sorted leaders first, then by
 * description. Item toggles bubble up: checking an item quietly checks this container and the
 * change goes on upward. This container's own toggle bubbles up and tunnels down to its items.
 * Company tunnel messages quietly set this container's toggle and pass down. Every toggle change
 * also reaches PersonnelEntityCountUpdate, which adjusts EntityCount only for this container's
 * items.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Data;

using MediatorLib;

using Elledor.Tags;

namespace Elledor.App.Command.CompanyPAR.ViewModel
{
    public class PersonnelContainerViewModel : ContainerBaseViewModel
    {
        /// <summary>
        /// Design-time constructor with no personnel and no toggle, because the base parameterless
        /// constructor sets ItemPresent to null; the sort order matches the other constructor.
        /// </summary>
        public PersonnelContainerViewModel()
        {
            EntityCount = 0;
            _Personnel = null;
            Items = new ObservableCollection<TeamTagItemViewModel>();
            // The sort goes on the collection's default view, the one WPF bindings to Items use.
            // Items with IsLeader true come first, since descending puts true before false, then
            // the rest in alphabetical order of Description.
            _ItemsIcv = CollectionViewSource.GetDefaultView(Items);
            _ItemsIcv.SortDescriptions.Add(new SortDescription("IsLeader", ListSortDirection.Descending));
            _ItemsIcv.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));
        }

        public PersonnelContainerViewModel(CompanyViewModel parent, IList<Personnel> personnel)
            : base(parent)
        {
            Items = new ObservableCollection<TeamTagItemViewModel>();
            _ItemsIcv = CollectionViewSource.GetDefaultView(Items);
            _ItemsIcv.SortDescriptions.Add(new SortDescription("IsLeader", ListSortDirection.Descending));
            _ItemsIcv.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));
            _Personnel = personnel;

            // A null list leaves Items empty and EntityCount at 0.
            if (_Personnel != null)
            {
                foreach (Personnel p in _Personnel)
                {
                    // Every new item's toggle starts checked, so each person counts as present;
                    // three personnel give EntityCount 3.
                    EntityCount += 1;

                    // Only the person equal (==) to the parent's team tag leader gets a
                    // PersonnelLeaderViewModel, which reports IsLeader true and so sorts to the
                    // top. A missing parent, tag or leader makes every entry a plain
                    // PersonnelViewModel.
                    if (parent != null && 
                        parent.TeamTag != null &&
                        parent.TeamTag.Leader != null &&
                        parent.TeamTag.Leader == p )
                    {
                        Items.Add(new TeamTagItemViewModel(this, new PersonnelLeaderViewModel(this, p)));
                    }
                    else
                    {
                        Items.Add(new TeamTagItemViewModel(this, new PersonnelViewModel(this, p)));
                    }
                }
            }
        }

        /// <summary>
        /// Receives every toggle's count message, including this container's own toggle and toggles
        /// of other containers, so it first checks by reference that the toggle belongs to one of
        /// this container's items.
        /// </summary>
        [MediatorMessageSink("PersonnelEntityCountUpdate", ParameterType = typeof(CompanyParEventArgs<ToggleButtonViewModel, bool>))]
        public void PersonnelEntityCountUpdate(CompanyParEventArgs<ToggleButtonViewModel, bool> data)
        {
            if (data != null)
            {
                bool updateContainerEntityCount = false;

                foreach (TeamTagItemViewModel ttivm in Items)
                {
                    if (ReferenceEquals(ttivm.ItemPresent, data.Data))
                    {
                        updateContainerEntityCount = true;
                    }
                }

                if (updateContainerEntityCount)
                {
                    // Only real transitions change the count: false to true adds one, true to
                    // false subtracts one, and an unchanged value, as IsCheckedNoBroadcast can
                    // send, leaves it alone. With 3 present, unchecking one item gives 2.
                    if (data.OldValue == false && data.NewValue == true)
                    {
                        EntityCount += 1;
                    }
                    else
                    if (data.OldValue == true && data.NewValue == false)
                    {
                        EntityCount -= 1;
                    }

                    // The company is told after any matching message, even one that left the count
                    // unchanged, with the old and new values passed through.
                    Mediator.NotifyColleagues<CompanyParEventArgs<PersonnelContainerViewModel, bool>>(
                        "CompanyEntityCountUpdate",
                        new CompanyParEventArgs<PersonnelContainerViewModel, bool>(this, data.OldValue, data.NewValue));
                }
            }
        }

        /// <summary>
        /// Reacts only to this container's own toggle, matched by reference. A user change there
        /// goes both up to the company and down to this container's items.
        /// </summary>
        [MediatorMessageSink("ToggleButtonViewModelBubbleUpdate", ParameterType = typeof(CompanyParEventArgs<ToggleButtonViewModel, bool>))]
        public void ToggleButtonViewModelBubbleUpdate(CompanyParEventArgs<ToggleButtonViewModel, bool> data)
        {
            if (data != null)
            {
                if (ReferenceEquals(data.Data, ItemPresent))
                {
                    Mediator.NotifyColleagues<CompanyParEventArgs<ContainerBaseViewModel, bool>>(
                        "ContainerBaseViewModelBubbleUpdate",
                        new CompanyParEventArgs<ContainerBaseViewModel, bool>(this, data.OldValue, data.NewValue));
                    
                    Mediator.NotifyColleagues<CompanyParEventArgs<ContainerBaseViewModel, bool>>(
                        "ContainerBaseViewModelTunnelUpdate",
                        new CompanyParEventArgs<ContainerBaseViewModel, bool>(this, data.OldValue, data.NewValue));
                }
            }
        }

        /// <summary>
        /// Bubble from an item counts only if the item is in this container, and only a check
        /// (NewValue true) is passed on. The container becomes checked whenever any of its items is
        /// checked, and unchecking an item leaves the container as it is.
        /// </summary>
        [MediatorMessageSink("TeamTagItemViewModelBubbleUpdate", ParameterType = typeof(CompanyParEventArgs<TeamTagItemViewModel, bool>))]
        public void TeamTagItemViewModelBubbleUpdate(CompanyParEventArgs<TeamTagItemViewModel, bool> data)
        {
            if (data != null)
            {
                bool updateContainerPresenceToggle = false;

                foreach (TeamTagItemViewModel ttivm in Items)
                {
                    if (ReferenceEquals(data.Data, ttivm))
                    {
                        updateContainerPresenceToggle = true;
                    }
                }

                if (updateContainerPresenceToggle == true)
                {
                    if (data.NewValue == true)
                    {
                        // The quiet setter keeps the container's toggle from sending its own
                        // bubble message, which would also tunnel back down and check every item.
                        ItemPresent.IsCheckedNoBroadcast = data.NewValue;

                        Mediator.NotifyColleagues<CompanyParEventArgs<ContainerBaseViewModel, bool>>(
                            "ContainerBaseViewModelBubbleUpdate",
                            new CompanyParEventArgs<ContainerBaseViewModel, bool>(this, data.OldValue, data.NewValue));
                    }
                }
            }
        }

        /// <summary>
        /// Tunnel from the company applies only if this container is among the company's Items,
        /// found by reference.
        /// </summary>
        [MediatorMessageSink("CompanyViewModelTunnelUpdate", ParameterType = typeof(CompanyParEventArgs<CompanyViewModel, bool>))]
        public void CompanyViewModelUpdate(CompanyParEventArgs<CompanyViewModel, bool> data)
        {
            if (data != null)
            {
                bool updatePersonnelContainerPresenceToggle = false;

                foreach (ContainerBaseViewModel cbvm in data.Data.Items)
                {
                    if (ReferenceEquals(cbvm, this))
                    {
                        updatePersonnelContainerPresenceToggle = true;
                    }
                }

                if (updatePersonnelContainerPresenceToggle)
                {
                    // The quiet setter avoids a bubble back up to the company; the change is then
                    // tunneled down so every item's toggle follows.
                    ItemPresent.IsCheckedNoBroadcast = data.NewValue;

                    Mediator.NotifyColleagues<CompanyParEventArgs<ContainerBaseViewModel, bool>>(
                        "ContainerBaseViewModelTunnelUpdate",
                        new CompanyParEventArgs<ContainerBaseViewModel, bool>(this, data.OldValue, data.NewValue));
                }
            }
        }

        /// <summary>
        /// Default view of Items that holds the sort descriptions set in the constructors.
        /// </summary>
        private ICollectionView _ItemsIcv;

        private int _EntityCount;
        public int EntityCount
        {
            get { return _EntityCount; }
            set
            {
                _EntityCount = value;
                OnPropertyChanged("EntityCount");
            }
        }

        /// <summary>
        /// Source list passed to the constructor; the items are built from it once, and nothing
        /// else in this class reads it.
        /// </summary>
        private IList<Personnel> _Personnel;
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
