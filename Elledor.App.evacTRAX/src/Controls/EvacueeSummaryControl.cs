/*
 * Shows one evacuee's details in a grouped two-pair-per-row label grid and defines the
 * event-argument types that carry tab changes, evacuee selections and invalid-entry reports. The
 * name is built from three separately stored parts, while gender, date of birth, role, ID and type
 * are read from and written to their value labels directly. SetField lets callers route a value to
 * a property by field kind instead of by property name.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Elledor.App.evacTRAX.Controls
{
    /// <summary>
    /// Carries the newly selected tab; it is fixed by the internal constructor and can only be read
    /// afterwards.
    /// </summary>
    public sealed class TabChangedEventArgs : EventArgs
    {
        private EvacueeInfoTab _selectedTab;
        public EvacueeInfoTab SelectedTab { get { return _selectedTab; } }

        internal TabChangedEventArgs(EvacueeInfoTab selectedTab)
        {
            _selectedTab = selectedTab;
        }
    }

    /// <summary>
    /// Pairs the chosen evacuee with the IsParent flag; both are fixed at construction and have no
    /// setters.
    /// </summary>
    public sealed class EvacueeSelectedEventArgs : EventArgs
    {
        private Data.EvacueeInfo _evacuee;
        private Boolean _isParent;
        
        public Data.EvacueeInfo Evacuee { get { return _evacuee; } }
        public Boolean IsParent { get { return _isParent; } }

        public EvacueeSelectedEventArgs(Data.EvacueeInfo evacuee, Boolean isParent)
        {
            _evacuee = evacuee;
            _isParent = isParent;
        }
    }

    /// <summary>
    /// Unlike the other argument types, this one can be created empty and filled in later through
    /// its public setters.
    /// </summary>
    public sealed class InvalidEntryEventArgs : EventArgs
    {
        private Control _control;
        private String _message;

        public InvalidEntryEventArgs() : base() { }
        public InvalidEntryEventArgs(Control control, String message)
        {
            _control = control;
            _message = message;
        }
        public Control Control
        {
            get { return _control; }
            set { _control = value; }
        }
        public String Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }

    public partial class EvacueeSummaryControl : UserControl
    {
        /// <summary>
        /// The three name parts are kept here because the name label holds only the combined text,
        /// which cannot be split back into its parts.
        /// </summary>
        private String _fName;
        private String _mName;
        private String _lName;

        #region properties
        public String FirstName
        {
            get { return _fName; }
            set
            {
                // String inequality compares by value, so setting the same name again skips the
                // label rebuild.
                if (value != _fName)
                {
                    _fName = value;
                    UpdateName();
                }
            }
        }

        public String MiddleName
        {
            get { return _mName; }
            set
            {
                if (value != _mName)
                {
                    _mName = value;
                    UpdateName();
                }
            }
        }

        public String LastName
        {
            get { return _lName; }
            set
            {
                if (value != _lName)
                {
                    _lName = value;
                    UpdateName();
                }
            }
        }

        /// <summary>
        /// These properties keep no field of their own; the value label's text is the only stored
        /// copy.
        /// </summary>
        public String Gender
        {
            get { return _lblGenderValue.Text; }
            set { _lblGenderValue.Text = value; }
        }

        public String DOB
        {
            get { return _lblDOBValue.Text; }
            set { _lblDOBValue.Text = value; }
        }

        public String Role
        {
            get { return _lblRoleValue.Text; }
            set { _lblRoleValue.Text = value; }
        }

        public String ID
        {
            get { return _lblIDValue.Text; }
            set { _lblIDValue.Text = value; }
        }

        public String Type
        {
            get { return _lblTypeValue.Text; }
            set { _lblTypeValue.Text = value; }
        }
        #endregion
        
        public EvacueeSummaryControl()
        {
            InitializeComponent();

            // The name parts start null, so the name label stays blank until some part is set.
            _fName = null;
            _mName = null;
            _lName = null;
        }

        /// <summary>
        /// A field kind with no case here is ignored without error; Type has no case, so it can
        /// only be set through its property.
        /// </summary>
        public void SetField(FieldType field, String value)
        {
            switch (field)
            {
                case FieldType.DOB:
                    this.DOB = value;
                    break;
                case FieldType.FirstName:
                    this.FirstName = value;
                    break;
                case FieldType.Gender:
                    this.Gender = value;
                    break;
                case FieldType.LastName:
                    this.LastName = value;
                    break;
                case FieldType.MiddleName:
                    this.MiddleName = value;
                    break;
                case FieldType.Role:
                    this.Role = value;
                    break;
                case FieldType.ID:
                    this.ID = value;
                    break;
            }
        }

        /// <summary>
        /// Last name "Smith", first "Ann", middle null gives "Smith, Ann ", because appending a
        /// null string adds nothing; with no last name the result is "Ann " followed by the middle
        /// name.
        /// </summary>
        private void UpdateName()
        {
            StringBuilder sb = new StringBuilder();
            if (!String.IsNullOrEmpty(_lName))
            {
                sb.Append(_lName);
                sb.Append(", ");
            }
            sb.Append(_fName);
            sb.Append(' ');
            sb.Append(_mName);
            _lblNameValue.Text = sb.ToString();
        }
    }
}
