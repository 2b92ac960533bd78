/*
 * Lets callers load profile names into a pick-only drop-down, preselect or read the chosen name,
 * and give the OK and Cancel buttons one common size. Set Profiles before SelectedProfile, because
 * a selection can only point at an item already in the list.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Elledor.UIControls.Windows.Forms
{
    public partial class BarcodeProfileSelectorForm : Form
    {
        /// <summary>
        /// Stays Size.Empty until ButtonSize is set, so the getter reports an empty size while the
        /// buttons still have their designer size of 75 by 23.
        /// </summary>
        private Size _buttonSize = Size.Empty;

        /// <summary>
        /// Optional attribute for fixing button sizes.
        /// </summary>
        public Size ButtonSize
        {
            get { return _buttonSize; }
            set
            {
                _buttonSize = value;
                _btnOk.Size = _buttonSize;
                _btnCancel.Size = _buttonSize;
            }
        }

        /// <summary>
        /// Collection of available profiles.
        /// </summary>
        public string[] Profiles
        {
            get
            {
                var arr = new string[_cboProfiles.Items.Count];
                for (int i = 0; i < arr.Length; i++)
                {
                    arr[i] = (string)_cboProfiles.Items[i];
                }
                return arr;
            }
            set
            {
                _cboProfiles.BeginUpdate();
                // Replacing the items also drops any earlier selection, so SelectedProfile reads
                // null until it is set again.
                _cboProfiles.Items.Clear();
                _cboProfiles.Items.AddRange(value);
                _cboProfiles.EndUpdate();
            }
        }

        /// <summary>
        /// The name of the selected profile. Null when invalid.
        /// </summary>
        public string SelectedProfile
        {
            get { return (string)_cboProfiles.SelectedItem; }
            set { _cboProfiles.SelectedItem = value; }
        }

        public BarcodeProfileSelectorForm()
        {
            InitializeComponent();
        }

    }
}
