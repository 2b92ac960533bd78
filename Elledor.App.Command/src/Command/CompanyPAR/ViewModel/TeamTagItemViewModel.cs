/*
 * One toggleable row in a container's list, wrapping an entity view model, with a copied
 * description and leader flag used for sorting. It listens on the mediator in two directions. A
 * user change to its own toggle is sent upward again as a TeamTagItemViewModelBubbleUpdate naming
 * this item. A container's tunnel message quietly sets its toggle when this item is in that
 * container's Items. The quiet set sends no bubble, so a tunnel does not bounce back up.
 */
using System.Windows;
using System.ComponentModel;
using MediatorLib;

using Elledor.Tags;

namespace Elledor.App.Command.CompanyPAR.ViewModel
{
    public class TeamTagItemViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public TeamTagItemViewModel()
        {
            ItemPresent = new ToggleButtonViewModel();
            Mediator.Register(this);
        }

        /// <summary>
        /// Description and IsLeader are copied once from the entity, so later edits to the entity
        /// do not show here; the toggle starts checked.
        /// </summary>
        public TeamTagItemViewModel(BaseViewModel parent, EntityBaseViewModel ebvm)
            : base(parent)
        {
            ItemPresent = new ToggleButtonViewModel();
            Data = ebvm;
            Description = ebvm.GetDescription();
            IsLeader = ebvm.IsLeader();
            Mediator.Register(this);
        }

        /// <summary>
        /// Every toggle's bubble reaches each registered item, so the reference check keeps only
        /// this item's own toggle.
        /// </summary>
        [MediatorMessageSink("ToggleButtonViewModelBubbleUpdate", ParameterType = typeof(CompanyParEventArgs<ToggleButtonViewModel, bool>))]
        public void ToggleButtonViewModelBubbleUpdate(CompanyParEventArgs<ToggleButtonViewModel, bool> data)
        {
            if (data != null)
            {
                if (ReferenceEquals(data.Data, ItemPresent))
                {
                    Mediator.NotifyColleagues<CompanyParEventArgs<TeamTagItemViewModel, bool>>(
                        "TeamTagItemViewModelBubbleUpdate",
                        new CompanyParEventArgs<TeamTagItemViewModel, bool>(this, data.OldValue, data.NewValue));
                }
            }
        }

        /// <summary>
        /// A cast tells which of the two container types sent the message. Any other sender makes
        /// both casts null and nothing happens.
        /// </summary>
        [MediatorMessageSink("ContainerBaseViewModelTunnelUpdate", ParameterType = typeof(CompanyParEventArgs<ContainerBaseViewModel, bool>))]
        public void ContainerBaseViewModelUpdate(CompanyParEventArgs<ContainerBaseViewModel, bool> data)
        {
            PersonnelContainerViewModel pcvm = data.Data as PersonnelContainerViewModel;
            EquipmentContainerViewModel ecvm = data.Data as EquipmentContainerViewModel;

            if (pcvm != null)
            {
                bool found = false;

                foreach (TeamTagItemViewModel ttivm in pcvm.Items)
                {
                    if (ReferenceEquals(ttivm, this))
                    {
                        found = true;
                    }
                }

                if (found)
                {
                    // The quiet set raises IsChecked for the view and sends only the count
                    // message, so the container's count follows without a new bubble.
                    ItemPresent.IsCheckedNoBroadcast = data.NewValue;
                }
            }

            if (ecvm != null)
            {
                bool found = false;

                foreach (TeamTagItemViewModel ttivm in ecvm.Items)
                {
                    if (ReferenceEquals(ttivm, this))
                    {
                        found = true;
                    }
                }

                if (found)
                {
                    ItemPresent.IsCheckedNoBroadcast = data.NewValue;
                }
            }
        }

        #region Props

        private ToggleButtonViewModel _ItemPresent;
        public ToggleButtonViewModel ItemPresent
        {
            get { return _ItemPresent; }
            set
            {
                _ItemPresent = value;
                OnPropertyChanged("ItemPresent");
            }
        }

        /// <summary>
        /// The wrapped entity view model passed to the constructor.
        /// </summary>
        private EntityBaseViewModel _Data;
        public EntityBaseViewModel Data
        {
            get { return _Data; }
            set
            {
                _Data = value;
                OnPropertyChanged("Data");
            }
        }

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        private bool _IsLeader;
        public bool IsLeader
        {
            get { return _IsLeader; }
            set
            {
                _IsLeader = value;
                OnPropertyChanged("IsLeader");
            }
        }

        #endregion

        public override event PropertyChangedEventHandler PropertyChanged;

        protected override void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
