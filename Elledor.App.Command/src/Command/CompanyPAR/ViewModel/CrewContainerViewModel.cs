using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MediatorLib;
using Elledor.Tags;

namespace Elledor.App.Command.CompanyPAR.ViewModel
{
    /// <summary>
    /// Container of CompanyViewModel children built one per Crew. It keeps its ItemPresent checkbox
    /// and the children's checkboxes in step through mediator messages.
    /// </summary>
    public class CrewContainerViewModel : ContainerBaseViewModel
    {
        ICollection<Crew> _Crew;
        ObservableCollection<CompanyViewModel> _Items;
        
        public CrewContainerViewModel()
        {
            _Crew = null;
            Items = new ObservableCollection<CompanyViewModel>();
        }

        /// <summary>
        /// A null crew collection leaves Items empty rather than throwing.
        /// </summary>
        public CrewContainerViewModel(CompanyViewModel parent, ICollection<Crew> crew)
            : base(parent)
        {
            Items = new ObservableCollection<CompanyViewModel>();
            
            this._Crew = crew;

            if (_Crew != null)
            {
                // create crew containers
                foreach (Crew c in _Crew)
                {
                    Items.Add(new CompanyViewModel(this, c));
                }
            }
        }

        #region Events

        [MediatorMessageSink("ToggleButtonViewModelBubbleUpdate", ParameterType = typeof(CompanyParEventArgs<ToggleButtonViewModel, Boolean>))]
        public void ToggleButtonUpdate(CompanyParEventArgs<ToggleButtonViewModel, Boolean> data)
        {
            // Only reacts to this container's own checkbox; the message is broadcast to every
            // container, so reference equality filters out the others.
            if (data != null && object.ReferenceEquals(data.Data, ItemPresent))
            {
                // if we uncheck the parent container
                if ((data.OldValue == true) && (data.NewValue == false))
                {
                    // Unchecking only pushes the value down to the children; no bubble message
                    // goes up, so parents keep their state.
                    foreach (CompanyViewModel c in Items)
                    {
                        c.ItemPresent.IsChecked = data.NewValue;
                    }
                }

                // if we check the parent container
                if ((data.OldValue == false) && (data.NewValue == true))
                {
                    // update all the child containers first
                    foreach (CompanyViewModel c in Items)
                    {
                        c.ItemPresent.IsChecked = data.NewValue;

                        // Children are told to bubble once here for the false-to-true case, and
                        // again in the loop below, because that loop runs for every true value.
                        Mediator.NotifyColleagues("CompanyViewModelBubbleUpdate", new CompanyParEventArgs<CompanyViewModel, Boolean>(c, data.OldValue, data.NewValue));
                    }
                }

                // ============ notify team =========== //
                if ((data.NewValue == true))
                {
                    // Runs for any NewValue of true, including true-to-true, so children may
                    // bubble twice on one check.
                    foreach (CompanyViewModel cm in Items)
                    {
                        Mediator.NotifyColleagues("CompanyViewModelBubbleUpdate", new CompanyParEventArgs<CompanyViewModel, Boolean>(cm, data.OldValue, data.NewValue));
                    }
                }

                // The parent is notified only after every child has been updated, so it sees the
                // final child state.
                if (data.NewValue == true)
                {
                    // now update the parent container after
                    Mediator.NotifyColleagues("ContainerBaseViewModelBubbleUpdate", new CompanyParEventArgs<ContainerBaseViewModel, Boolean>(this, data.OldValue, data.NewValue));
                }
            }
        }


        #endregion
        
        #region Events

        [MediatorMessageSink("CompanyViewModelTunnelUpdate", ParameterType = typeof(CompanyParEventArgs<CompanyViewModel, Boolean>))]
        public void CompanyViewModelUpdate(CompanyParEventArgs<CompanyViewModel, Boolean> data)
        {
            if (data != null)
            {
                // Set when this container appears in the sender's Items, meaning the tunnel
                // message is meant for it.
                Boolean fromParent = false;

                // data.Data must not be null here; only data itself is checked.
                foreach (ContainerBaseViewModel c in data.Data.Items)
                {
                    if (object.ReferenceEquals(c, this))
                    {
                        fromParent = true;
                    }
                }

                // check if this object is in the bubble list
                if (fromParent == true)
                {
                    // ======================================================== //
                    //                          N O T E                         //
                    // ======================================================== //
                    //    Modifying the Value to true will raise the PropertyChange event
                    //    resulting in an endless loop. The purpose of the IsChecked property
                    //    for this control is to reflect the value of the control.
                    //    For every action, we have to notify it a second time to ensure
                    //    the control visuals are updated
                    //    This component simply updates its PropertyChanged event to
                    //    another event that will not raise the PropertyChanged event.
                    //    Careful about the behavior of the PropertyChanged event notifications.
                    // ======================================================== //
                    ItemPresent.IsCheckedNoBroadcast = data.NewValue;

                    // ======================================================== //
                    //                          N O T E                         //
                    // ======================================================== //
                    // SYNCHING DOWN ALL THE CHILD CONTAINERS TO THIS ONE WILL WAIT UNTIL
                    // THIS ONE'S THE PROPERTY CHANGE EVENT IS RAISED, WHICH WILL CAUSE
                    // ALL THE CHILDREN CONTAINERS THAT WERE ON THE BUBBLE PATH WAITING THIS
                    // CONTAINER TO FINISH RAISING ITS PROPERTY CHANGE TO NOTIFY ALL THE CHILD
                    // CONTAINERS TO NOTIFY THIS CONTAINER SO IT RESULTS IN A NICE LOGIC CYCLE.

                    // update all the child containers
                    foreach (CompanyViewModel c in Items)
                    {
                        // Setting IsChecked (not the NoBroadcast variant) lets each child raise
                        // its own notifications further down the tree.
                        c.ItemPresent.IsChecked = data.NewValue ;
                    }
                }
            }
        }

        /// <summary>
        /// Handles a child reporting upward; only a child being checked can check this container,
        /// and an unchecked child never unchecks it.
        /// </summary>
        [MediatorMessageSink("CompanyViewModelBubbleUpdate", ParameterType = typeof(CompanyParEventArgs<CompanyViewModel, Boolean>))]
        public void CompanyViewModelBubbleUpdate(CompanyParEventArgs<CompanyViewModel, Boolean> data)
        {
            if (data != null)
            {
                // determine if this container was the one responsible for the event
                Boolean fromChild = false;
                // The loop does not stop at the first match; the outcome is the same, since
                // duplicates only set the flag again.
                foreach (CompanyViewModel c in Items)
                {
                    if (object.ReferenceEquals(c, data.Data))
                    {
                        fromChild = true;
                    }
                }

                // check if we received a notification from a child container
                if (fromChild == true && (data.NewValue == true))
                {

                    // ======================================================== //
                    //                          N O T E                         //
                    // ======================================================== //
                    //    Modifying the Value to true will raise the PropertyChange event
                    //    resulting in an endless loop. The purpose of the IsChecked property
                    //    for this control is to reflect the value of the control.
                    //    For every action, we have to notify it a second time to ensure
                    //    the control visuals are updated
                    //    This component simply updates its PropertyChanged event to
                    //    another event that will not raise the PropertyChanged event.
                    //    Careful about the behavior of the PropertyChanged event notifications.
                    // ======================================================== //
                    ItemPresent.IsCheckedNoBroadcast = data.NewValue;
                }
            }
        }


        #endregion

        #region Properties

        public ObservableCollection<CompanyViewModel> Items
        {
            get { return _Items; }
            set
            {
                _Items = value;
                OnPropertyChanged("Items");
            }
        }

        #endregion

    }



    /// <summary>
    /// Event data that carries a single Company.
    /// </summary>
    public class ElledorCompanyParEventArgs : System.EventArgs
    {
        public ElledorCompanyParEventArgs(Company c)
        {
            Company = c;
        }
        public Company Company
        {
            get;
            set;
        }
    }


    /// <summary>
    /// Generic message payload: Data is the sender, and OldValue and NewValue are the before and
    /// after values of the change.
    /// </summary>
    public class CompanyParEventArgs<T1, T2> : System.EventArgs
    {

        public CompanyParEventArgs()
        {

        }

        public CompanyParEventArgs(T1 data)
            : this()
        {
            Data = data;
        }

        public CompanyParEventArgs(T1 data, T2 oldValue, T2 newValue)
            : this(data)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T1 Data { get; set; }
        public T2 OldValue { get; set; }
        public T2 NewValue { get; set; }
    }

}
