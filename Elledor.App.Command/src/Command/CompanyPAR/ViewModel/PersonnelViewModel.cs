/*
 * Defines the entity view models shown inside team tag items. An abstract base supplies a
 * description and a leader flag, a personnel view model forwards each property to a Personnel
 * object, and a leader variant changes only the flag. TeamTagItemViewModel reads GetDescription
 * and IsLeader once, when it is built, to fill its own sortable properties.
 */
using System;
using System.Windows;
using System.ComponentModel;

using Elledor.Tags;

namespace Elledor.App.Command.CompanyPAR.ViewModel
{
    /// <summary>
    /// Like the other view models here, it overrides PropertyChanged and its raiser instead of
    /// using those of BaseViewModel.
    /// </summary>
    public abstract class EntityBaseViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public abstract string GetDescription();
        public abstract bool IsLeader();

        public EntityBaseViewModel()
        {
        }

        public EntityBaseViewModel(BaseViewModel parent)
            : base(parent)
        {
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

    public class PersonnelViewModel : EntityBaseViewModel
    {
        public PersonnelViewModel()
        {
            _Personnel = null;

            // At design time only, a blank Personnel is created and an icon resource dictionary is
            // merged into the application's resources.
            if (IsInDesignMode)
            {
                _Personnel = new Personnel();
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri(@"C:\STITFS\Main\Application\MobileExpress\Ux\Themes\Icons.xaml")
                });
            }
        }

        public PersonnelViewModel(BaseViewModel parent, Personnel p)
            : base(parent)
        {
            _Personnel = p;
        }

        /// <summary>
        /// Gives the last name, a comma and space, then the first name. With no Personnel both
        /// parts are empty and the result is ", ".
        /// </summary>
        public override string GetDescription()
        {
            return (this.LastName + ", " + this.Firstname);
        }

        public override bool IsLeader()
        {
            return false;
        }

        /// <summary>
        /// Each property below forwards to _Personnel. With no Personnel the getter returns a
        /// default (None, null or empty string) and the setter does nothing. Setters raise no
        /// PropertyChanged, so a Description that a TeamTagItemViewModel copied earlier keeps the
        /// old name.
        /// </summary>
        public ResourceCategory Category
        {
            get { return (_Personnel != null) ? _Personnel.Category : ResourceCategory.None; }
            set { if (_Personnel != null) _Personnel.Category = value; }
        }

        public DateTime? BirthDate
        {
            get { return (_Personnel != null) ? _Personnel.BirthDate : (DateTime?)null; }
            set { if (_Personnel != null) _Personnel.BirthDate = value; }
        }

        public string Firstname
        {
            get { return (_Personnel != null) ? _Personnel.FirstName : string.Empty; }
            set { if (_Personnel != null) _Personnel.FirstName = value; }
        }

        public string LastName
        {
            get { return (_Personnel != null) ? _Personnel.LastName : string.Empty; }
            set { if (_Personnel != null) _Personnel.LastName = value; }
        }

        public string Rank
        {
            get { return (_Personnel != null) ? _Personnel.Rank : string.Empty; }
            set { if (_Personnel != null) _Personnel.Rank = value; }
        }

        public string Role
        {
            get { return (_Personnel != null) ? _Personnel.Role : string.Empty; }
            set { if (_Personnel != null) _Personnel.Role = value; }
        }

        public string SeatPosition
        {
            get { return (_Personnel != null) ? _Personnel.SeatPosition : string.Empty; }
            set { if (_Personnel != null) _Personnel.SeatPosition = value; }
        }

        /// <summary>
        /// Public so PersonnelLeaderViewModel can wrap the same Personnel object taken from an
        /// existing PersonnelViewModel.
        /// </summary>
        public Personnel _Personnel;
    }

    public class PersonnelLeaderViewModel : PersonnelViewModel
    {
        public PersonnelLeaderViewModel()
        {
        }

        public PersonnelLeaderViewModel(BaseViewModel parent, Personnel p)
            : base(parent, p)
        {
        }

        /// <summary>
        /// Passes on the given view model's Personnel reference, so edits through either view model
        /// change the same record.
        /// </summary>
        public PersonnelLeaderViewModel(BaseViewModel parent, PersonnelViewModel p)
            : base(parent, p._Personnel)
        {
        }

        /// <summary>
        /// The only difference from PersonnelViewModel; it makes the wrapping item sort ahead of
        /// the others.
        /// </summary>
        public override bool IsLeader()
        {
            return true;
        }
    }
}
