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
        /// Hiding the form and cancelling the close keeps this instance alive, so the same form can
        /// be shown again later.
        /// </summary>
        private void WPFFormDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }
    }
}
