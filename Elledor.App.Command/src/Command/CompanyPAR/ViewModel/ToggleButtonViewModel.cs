/*
 * A bindable checked flag that reports its changes through the mediator. The IsChecked setter is
 * the user path: on a real change it sends a bubble message, which items and containers relay
 * upward, and then a count message. IsCheckedNoBroadcast is the path used by relays. It sends only
 * the count message, so relayed changes do not start new bubbles.
 */
using System.ComponentModel;
using MediatorLib;

namespace Elledor.App.Command.CompanyPAR.ViewModel
{
    public class ToggleButtonViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public ToggleButtonViewModel()
        {
            // The initial set goes through IsChecked, and its change check passes (false to true),
            // so both messages are sent and every toggle starts checked.
            IsChecked = true;
        }

        /// <summary>
        /// Write-only and unconditional: it raises IsChecked and sends the count message even when
        /// the value is unchanged, and then the old and new values in the message are equal.
        /// </summary>
        public bool IsCheckedNoBroadcast
        {
            set
            {
                bool oldValue = _IsChecked;
                _IsChecked = value;
                OnPropertyChanged("IsChecked");

                Mediator.NotifyColleagues<CompanyParEventArgs<ToggleButtonViewModel, bool>>(
                    "PersonnelEntityCountUpdate",
                    new CompanyParEventArgs<ToggleButtonViewModel, bool>(this, oldValue, value));
            }
        }

        private bool _IsChecked;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                if (_IsChecked != value)
                {
                    // The old value is captured before the write, so receivers can tell a check
                    // from an uncheck.
                    bool oldValue = _IsChecked;

                    _IsChecked = value;
                    OnPropertyChanged("IsChecked");

                    Mediator.NotifyColleagues<CompanyParEventArgs<ToggleButtonViewModel, bool>>(
                        "ToggleButtonViewModelBubbleUpdate",
                        new CompanyParEventArgs<ToggleButtonViewModel, bool>(this, oldValue, value));

                    Mediator.NotifyColleagues<CompanyParEventArgs<ToggleButtonViewModel, bool>>(
                        "PersonnelEntityCountUpdate",
                        new CompanyParEventArgs<ToggleButtonViewModel, bool>(this, oldValue, value));
                }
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
