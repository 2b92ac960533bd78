/*
 * Modal dialog that hosts a ServersControl for one device, saves its edits when OK is clicked, and
 * exposes the control's active server afterwards.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Elledor.UIControls.Windows.Forms
{
    public sealed partial class EditServersForm : Form
    {
        public EditServersForm(string deviceUID) {
            this.InitializeComponent();

            // Cancel has no handler, so closing the dialog that way skips Save.
            this._btnOk.Click += delegate {
                this._ctrlServers.Save();
            };

            this._ctrlServers.DeviceUID = deviceUID;
            this._ctrlServers.Populate();
        }

        /// <summary>
        /// The getter returns the last value assigned, which is empty until set, even though the
        /// designer sizes both buttons 75x23.
        /// </summary>
        public Size ButtonSize {
            get { return this._buttonSize; }
            set {
                this._buttonSize = value;
                this._btnOk.Size = this._buttonSize;
                this._btnCancel.Size = this._buttonSize;
                this._ctrlServers.ButtonSizes = this._buttonSize;
            }
        }

        /// <summary>
        /// Setting DeviceUID after construction does not call Populate again.
        /// </summary>
        public string DeviceUID {
            get { return this._ctrlServers.DeviceUID; }
            set { this._ctrlServers.DeviceUID = value; }
        }

        public Server ActiveServer {
            get { return this._ctrlServers.ActiveServer; }
        }
    }
}
