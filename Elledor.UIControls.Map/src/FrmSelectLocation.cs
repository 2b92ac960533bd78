using System;
using System.Windows.Forms;

namespace Elledor.UIControls.Map
{
    /// <summary>
    /// Asks for a new location of a map entity: either a latitude/longitude pair or an address that the map then
    /// searches for (IsFindingAddress). Opened by the ElledorCommandMap Change*Location methods.
    /// </summary>
    public partial class FrmSelectLocation : Form
    {
        public FrmSelectLocation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The entered coordinates in decimal degrees; text that does not parse reads as 0.
        /// </summary>
        public VELatLong LatLong
        {
            get
            {
                double latitude, longitude;
                double.TryParse(txtLatitude.Text, out latitude);
                double.TryParse(txtLongitude.Text, out longitude);
                return new VELatLong(latitude, longitude);
            }
            set
            {
                var location = value ?? new VELatLong();
                txtLatitude.Text = location.Latitude.ToString();
                txtLongitude.Text = location.Longitude.ToString();
            }
        }

        /// <summary>
        /// True when the user chose to find the location by address rather than by coordinates.
        /// </summary>
        public bool IsFindingAddress
        {
            get { return rdoAddress.Checked; }
            set { rdoAddress.Checked = value; rdoLatLong.Checked = !value; }
        }

        public string Address
        {
            get { return txtAddress.Text; }
            set { txtAddress.Text = value; }
        }

        private void rdo_CheckedChanged(object sender, EventArgs e)
        {
            txtLatitude.Enabled = txtLongitude.Enabled = rdoLatLong.Checked;
            txtAddress.Enabled = rdoAddress.Checked;
        }
    }
}
