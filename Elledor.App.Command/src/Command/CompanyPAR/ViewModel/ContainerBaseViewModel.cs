/*
 * Shared base for container view models that own one presence toggle and register with the
 * mediator so their sink methods receive messages. The parameterized constructor creates the
 * toggle, which starts checked. The parameterless one leaves ItemPresent null. The class overrides
 * PropertyChanged and its raiser from BaseViewModel and raises the event itself.
 */
using System.ComponentModel;
using MediatorLib;

using Elledor.Tags;

namespace Elledor.App.Command.CompanyPAR.ViewModel
{
    public abstract class ContainerBaseViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public ContainerBaseViewModel()
        {
            ItemPresent = null;
            Mediator.Register(this);
        }

        public ContainerBaseViewModel(CompanyViewModel parent)
            : base(parent)
        {
            ItemPresent = new ToggleButtonViewModel();
            Mediator.Register(this);
        }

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
