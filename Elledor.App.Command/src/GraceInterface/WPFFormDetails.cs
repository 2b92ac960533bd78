using System;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Elledor.App.GraceInterface
{
    public partial class WPFFormDetails : Form
    {
        /// <summary>
        /// SendMessage and State have to be assigned before UpdateDisplay, which reads both. The
        /// WPF child is laid out here so the auto-sizing form can take its size from the content.
        /// </summary>
        public WPFFormDetails(Action<XElement> sendMessage, GraceDeviceState State)
        {
            InitializeComponent();

            ((GracePassDetail)elementHost.Child).SendMessage = sendMessage;
            ((GracePassDetail)elementHost.Child).State = State;
            ((GracePassDetail)elementHost.Child).UpdateDisplay();

            elementHost.Child.UpdateLayout();
        }

        /// <summary>
        /// A close by the user hides the form and is cancelled, keeping this instance alive so the
        /// same form can be shown again later. Other closes, such as exit or shutdown, go ahead.
        /// </summary>
        private void WPFFormDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
        }
    }
}
