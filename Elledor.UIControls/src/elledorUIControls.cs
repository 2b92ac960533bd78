/*
 * Supplies shared pieces for a set of Windows Forms controls: a column comparer for list view
 * sorting, event argument types, a small IContainer with named sites, IComponent wrappers, two
 * enums and the interfaces the controls implement. The container keeps components in an ArrayList.
 * A named Add rejects a site name already in use, then gives the component an ElledorControlSite
 * that points back to the container. The container's Dispose calls Dispose on the held components
 * in insertion order and then empties the list. Through the wrappers, a plain IDisposable or
 * ICleanup object can be held by the container and released with it; each wrapper raises Disposed
 * afterwards, with the wrapped object as sender.
 */
using System;
using System.Collections;
using System.ComponentModel;

#region Comparer

namespace Elledor.UIControls
{

    // Implements the manual sorting of items by columns.
    //
    public class ListViewItemComparer : IComparer   
    {
        /// <summary>
        /// Index into SubItems of the column being compared; the parameterless constructor uses 0,
        /// the item's own text.
        /// </summary>
        private int col;
        public ListViewItemComparer()
        {
            col = 0;
        }
        public ListViewItemComparer(int column)
        {
            col = column;
        }
        /// <summary>
        /// Casts both arguments to ListViewItem and compares the text in column col with
        /// culture-sensitive string.Compare, where null orders before any string. Other object
        /// types throw InvalidCastException, and an index past an item's subitems throws. Example:
        /// "apple" against "banana" returns a negative number, so apple sorts first.
        /// </summary>
        public int Compare(object x, object y)
        {
            return string.Compare(((System.Windows.Forms.ListViewItem)x).SubItems[col].Text, 
                                    ((System.Windows.Forms.ListViewItem)y).SubItems[col].Text);
        }
    }
}
#endregion

#region Class to send an event

namespace Elledor.UIControls
{
    /// <summary>
    /// Event data carrying one error message; ErrorMsg reads as an empty string rather than null
    /// until it is set.
    /// </summary>
    public class elledorControlError : System.EventArgs
    {
        public string ErrorMsg
        {
            get { return _ErrorMsg; }
            set { _ErrorMsg = value; }
        }
        // the actual error message text:
        private string _ErrorMsg = String.Empty;        
    }
}

#endregion

#region Busy events

namespace Elledor.UIControls
{
    /// <summary>
    /// Both values are set only through the constructor and have getters alone, so a raised
    /// instance cannot be changed by handlers.
    /// </summary>
    public class IsBusyEventArgs : EventArgs
    {

        private bool _Added;
        public bool Added
        {
            get { return _Added; }
        }

        private string _Name = string.Empty;

        public string Name
        {
            get { return _Name; }
        }



        public IsBusyEventArgs(string name, bool added)
        {
            _Name = name;
            _Added = added;
        }
    }

    /// <summary>
    /// Handler type used by IIsBusy.IsBusyEvent.
    /// </summary>
    public delegate void IsBusyEventHandler(object sender, IsBusyEventArgs e);

}


#endregion

#region Container

namespace Elledor.UIControls
{
    public class ElledorControlsContainer : System.ComponentModel.IContainer, System.IDisposable
    {
  
        # region Construction

        public ElledorControlsContainer()
        {
            m_List = new ArrayList();
        }

        private ArrayList m_List = null;

        #endregion

        # region IContainer Members

        /// <summary>
        /// Returns null, not a collection, so code reading Components must handle null; the held
        /// components are reachable only through the methods below.
        /// </summary>
        public ComponentCollection Components
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The duplicate check uses case-sensitive Equals and skips components that have no site,
        /// so components added through the unnamed overload never block a name unless a site was
        /// given to them elsewhere.
        /// </summary>
        public void Add(IComponent component, string name)
        {
            for (int i = 0; i < m_List.Count; i++)
            {
                IComponent c = (IComponent)m_List[i];
                if (c.Site != null && c.Site.Name.Equals(name))
                {
                    throw new System.SystemException("The name already exists in the container");
                }
            }

            // Assigning the new site replaces any site the component already had.
            ElledorControlSite site = new ElledorControlSite(this, component);
            site.Name = name;
            component.Site = site;
            m_List.Add(component);

        }

        /// <summary>
        /// No site is created and no duplicate check is made, so the same component can be added
        /// more than once and would then be disposed once per entry.
        /// </summary>
        public void Add(IComponent component)
        {
            m_List.Add(component);
        }

        /// <summary>
        /// Only the first entry equal to the component is removed; a component that is not held
        /// leaves the list unchanged, and its site stays attached either way.
        /// </summary>
        public void Remove(IComponent component)
        {
            for (int i = 0; i < m_List.Count; i++)
            {
                if (component.Equals(m_List[i]))
                {
                    m_List.RemoveAt(i);
                    break;
                }
            }
        }

        #endregion

        # region IDisposable Members

        /// <summary>
        /// Clearing the list after the loop means a second Dispose call finds nothing to dispose,
        /// and the container can take new components afterwards.
        /// </summary>
        public void Dispose()
        {
            for (int i = 0; i < m_List.Count; i++)
            {
                IComponent c = (IComponent)m_List[i];
                c.Dispose();
            }
            m_List.Clear();
        }

        #endregion
       
    }

    /// <summary>
    /// Wraps any IDisposable so it can be held by the container and disposed together with the
    /// other components.
    /// </summary>
    public class DisposableIComponent : System.ComponentModel.IComponent, System.IDisposable
    {

        #region Construction

        public DisposableIComponent(System.IDisposable disposableObject)
        {
            _DisposableObject = disposableObject;
        }

        #endregion


        #region IComponent Members

        public event System.EventHandler Disposed;

        private ISite _Site;
        public ISite Site
        {
            get
            {
                return _Site;
            }
            set
            {
                _Site = value;
            }
        }
        #endregion

        #region IDisposable Members

        private IDisposable _DisposableObject = null;
        public IDisposable DisposableObject
        {
            get
            {
                return _DisposableObject;
            }
        }


        /// <summary>
        /// The wrapped object is disposed first, then Disposed is raised with the wrapped object,
        /// not this wrapper, as sender; nothing stops repeated calls from disposing it again.
        /// </summary>
        public void Dispose()
        {
            DisposableObject.Dispose();

            if (Disposed != null)
            {
                Disposed(DisposableObject, new System.EventArgs());
            }
        }

        #endregion
    }

    /// <summary>
    /// Site handed out by the container's named Add; DesignMode stays false because nothing in this
    /// class sets it.
    /// </summary>
    public class ElledorControlSite : ISite
    {
        private IComponent _Component = null;
        private IContainer _Container = null;
        private bool _DesignMode = false;
        private string _Name = null;
        
        public ElledorControlSite(IContainer container, IComponent component)
        {
            _Container = container;
            _Component = component;
        }

        # region ISite Members

        public IComponent Component
        {
            get 
            {
                return _Component;
            }
        }

        public IContainer Container
        {
            get 
            {
                return _Container;
            }
        }

        public bool DesignMode
        {
            get 
            {
                return _DesignMode;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        # endregion

        # region IServiceProvider Members

        /// <summary>
        /// Offers no services: every request returns null.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return null;
        }

        # endregion
    }


    /// <summary>
    /// Same role as DisposableIComponent, for objects that expose Cleanup instead of Dispose.
    /// </summary>
    public class ElledorCleanupComponent : System.ComponentModel.IComponent, System.IDisposable
    {

        private ICleanup _CleanupObject = null;
        public ICleanup CleanupObject
        {
            get
            {
                return _CleanupObject;
            }
        }

        #region Construction

        public ElledorCleanupComponent(ICleanup cleanupObject)
        {
            _CleanupObject = cleanupObject;
        }

        #endregion


        #region IComponent Members

        public event System.EventHandler Disposed;

        private ISite _Site;
        public ISite Site
        {
            get
            {
                return _Site;
            }
            set
            {
                _Site = value;
            }
        }
        #endregion

        #region IDisposable Members


        /// <summary>
        /// Runs Cleanup first, then raises Disposed with the cleanup object as sender, matching the
        /// order used by DisposableIComponent.
        /// </summary>
        public void Dispose()
        {
            CleanupObject.Cleanup();

            if (Disposed != null)
            {
                Disposed(CleanupObject, new System.EventArgs());
            }
        }

        #endregion
    }


    /// <summary>
    /// Lets objects that are not IDisposable join container disposal by being wrapped in
    /// ElledorCleanupComponent.
    /// </summary>
    public interface ICleanup
    {
        void Cleanup();
    }

    #endregion

    #region Enums

    #region ComboBoxStyle

    public enum Enum_ComboBoxStyle
    {
        DropDown,
        DropDownList,
        Simple
    }

    #endregion

    #region MaskedTextBoxFormat

    public enum Enum_MaskFormat
    {
        ExcludePromptAndLiterals,
        IncludePrompt,
        IncludeLiterals,
        IncludePromptAndLiterals
    }

    #endregion

    #endregion

    #region Handlers
    
    /// <summary>
    /// Handlers of this type receive only the message text, with no sender.
    /// </summary>
    public delegate void ErrEventHandler(string str);

    #endregion

    #region Interfaces

    #region IControl  

    /// <summary>
    /// Base contract for the control interfaces below; IControlDateRange, IIsBusy, IUserControl,
    /// IPrePostValidate and IUserControlImageIndex do not derive from it.
    /// </summary>
    public interface IControl
    {
        // IControl - properties
        string elledorModel { get; set; }
        string elledorTableName { get; set; }
        string elledorTableFieldName { get; set; }
        bool elledorAutoCleanDirty { get; set; }
        bool elledorIsDirty { get; set; }
        bool elledorReadOnly { get; set; }
        string elledorTitle { get; set; }
        bool elledorValidateActive { get; set; }
        string elledorValidateErrorMsg { get; set; }
        void elledorClear();
        System.Guid elledorGuid { get; set; }

    }

    #endregion

    #region IControlCheck

    public interface IControlCheck : IControl
    {
        /// <summary>
        /// The count here is separate from elledorSelectedItemsCount in IControlSelect; a list view
        /// implements both.
        /// </summary>
        int elledorCheckedItemsCount();
        void elledorCheckedItemsClear();
        string[] elledorCheckedValues { get; set; }
        int elledorCheckedMax { get; set; }
        int elledorCheckedMin { get; set; }
        string elledorErrorMaxChecked { get; set; }
        string elledorErrorMinChecked { get; set; }
    }

    #endregion

    #region IControlColumns

    /// <summary>
    /// DisplayMember here is an array, unlike the single string in the combo box and list box
    /// contracts.
    /// </summary>
    public interface IControlColumns : IControlDataSource, IControl
    {
        string[] DisplayMember { get; set; }
        string ValueMember { get; set; }
        bool elledorColumnAutoSize { get; set; }
    }

    #endregion

    #region IControlComboBox

    /// <summary>
    /// ComboBoxStyle values are exposed through the Enum_ComboBoxStyle enum, and only as a getter.
    /// </summary>
    public interface IControlComboBox : IControlDataSource, IControlText, IControlSelect, IControlErrorProvider, IControl
    {
        int SelectedIndex { get; set; }
        string DisplayMember { get; set; }
        string ValueMember { get; set; }
        Enum_ComboBoxStyle ElledorDropDownStyle { get; }
    }

    #endregion
       
    #region IControlDataSource

    public interface IControlDataSource : IControl
    {
        System.Data.DataTable DataSource { get; set; }
        string[] elledorInValidValues { get; set; }
    }

    #endregion

    #region IControlDateRange

    /// <summary>
    /// elledorIsNullable is also declared in IControlText, so a class implementing both contracts
    /// can satisfy both with one public property.
    /// </summary>
    public interface IControlDateRange
    {
        DateTime ElledorMinDate { get; set; }
        DateTime ElledorMaxDate { get; set; }
        bool elledorIsNullable { get; set; }
    }

    #endregion

    #region IControlDateTimePicker

    public interface IControlDateTimePicker : IControlErrorProvider, IControl, IControlDateRange
    {
        bool ShowCheckBox { get; set; }
        bool Checked { get; set; }
        System.DateTime Value { get; set; }
        System.DateTime MinDate { get; set; }
        System.DateTime MaxDate { get; set; }
        bool Enabled { get; set; }
    }

    #endregion

    #region IControlErrorProvider

    public interface IControlErrorProvider : IControl
    {
        void elledorErrPrvdrClear();
        event System.EventHandler elledorValidationError;
    }

    #endregion
        
    #region IControlListBox

    public interface IControlListBox : IControlDataSource, IControlSelect, IControlErrorProvider, IControl
    {
        string DisplayMember { get; set; }
        string ValueMember { get; set; }
    }

    #endregion

    #region IControlListView

    /// <summary>
    /// Combines the selection and check contracts, so an implementing list view tracks selected and
    /// checked items apart; Columns ties this contract to the Windows Forms ListView type.
    /// </summary>
    public interface IControlListView : IControlColumns, IControlDataSource, IControlSelect, IControlCheck, IControlErrorProvider, IControl, IUserControlImageIndex
    {
        System.Windows.Forms.ListView.ColumnHeaderCollection Columns { get; }
    }

    #endregion

    #region IControlTextBox

    public interface IControlTextBox : IControlText, IControlErrorProvider, IControl
    {
    }

    #endregion

    #region IControlMaskedTextBox

    /// <summary>
    /// Adds mask settings to the text box contract; the repeated base interfaces are already
    /// inherited through IControlTextBox.
    /// </summary>
    public interface IControlMaskedTextBox : IControlTextBox, IControlText, IControlErrorProvider, IControl
    {
        string Mask { get; set; }
        System.Type ValidatingType { get; set; }
        Enum_MaskFormat ElledorTextMaskFormat { get; set; }
        bool MaskCompleted { get; }
        bool Enabled { get; set; }
    }

    #endregion       

    #region IControlSelect

    /// <summary>
    /// Selection limits pair with error texts: elledorErrorMinSelected goes with elledorSelectedMin
    /// and elledorErrorMaxSelected with elledorSelectedMax.
    /// </summary>
    public interface IControlSelect : IControl
    {
        int elledorSelectedItemsCount();
        void elledorSelectedItemsClear();
        string[] elledorSelectedValues { get; set; }
        int elledorSelectedMax { get; set; }
        int elledorSelectedMin { get; set; }
        string elledorErrorMaxSelected { get; set; }
        string elledorErrorMinSelected { get; set; }
    }

    #endregion

    #region IControlText

    /// <summary>
    /// Minimum and maximum are declared as strings rather than numbers, and the content type comes
    /// from the Elledor.App.Common.Validate namespace.
    /// </summary>
    public interface IControlText : IControl
    {
        // IControlText - properties
        bool elledorIsNullable { get; set; }
        string elledorTextMinimum { get; set; }
        string elledorTextMaximum { get; set; }
        Elledor.App.Common.Validate.ContentValidationType elledorTextContentType { get; set; }
        string elledorTextRegularExpression { get; set; }
        string elledorErrorTextValidationMsg { get; set; }
        string Text { get; set; }
        int MaxLength { get; set; }
    }

    #endregion

    #region IIsBusy

    /// <summary>
    /// Busy state can be reported per named child through IsBusyChildren, and changes are announced
    /// with IsBusyEventArgs.
    /// </summary>
    public interface IIsBusy
    {
        // IIsBusy - properties
        bool IsBusy { get; }
        string[] IsBusyChildren { get; }

        // IIsBusy - events
        event IsBusyEventHandler IsBusyEvent;
    }

    #endregion

    #endregion

    #region IUserControl

    public interface IUserControl
    {
        // IUserControl - methods
        void elledorInit_Control();
        bool elledorValidate_Control();
        /// <summary>
        /// IControl has a property named elledorIsDirty, and a class cannot have a method and a
        /// property with one name, so a class implementing both interfaces must implement one of
        /// them explicitly.
        /// </summary>
        bool elledorIsDirty();
        /// <summary>
        /// Same signature as IControl.elledorClear, so one public method satisfies both interfaces.
        /// </summary>
        void elledorClear();
        void elledorErrPrvdrClear();
    }

    #endregion

    #region IPrePostValidate

    /// <summary>
    /// PostValidate receives the outcome produced between the two calls, so callers must invoke
    /// PreValidate before validating and PostValidate after.
    /// </summary>
    public interface IPrePostValidate
    {
        // IPrePostValidate - methods
        void PreValidate();
        void PostValidate(bool validationResult);
        void ValidateErrPrvdrClear();
    }

    #endregion

    #region IUserControlImageIndex

    /// <summary>
    /// Holds the name of a data field as a string.
    /// </summary>
    public interface IUserControlImageIndex
    {
        string elledorImageIndexFieldName { get; set; }
    }

    #endregion

}
