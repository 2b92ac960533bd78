/*
 * A WPF control that lists GraceDeviceState items and turns button clicks in each row into XML
 * command messages. Update adds a device state the list does not yet contain, or refreshes the
 * matching entry in place. Each row button's DataContext is its device state, and its Content text
 * chooses which message element to create. That element is passed, with the device's GroupID and
 * UserID, to the SendMessage delegate, which the owner must assign before clicks have any effect.
 */
using System;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace Elledor.App.GraceInterface
{
    /// <summary>
    /// Interaction logic for GraceUserControl.xaml
    /// </summary>
    public partial class GraceUserControl : UserControl
    {
        /// <summary>
        /// Arguments are the message element, the group ID and the user ID; while this is null,
        /// every button click is ignored.
        /// </summary>
        public Action<XElement, String, String> SendMessage;

        public GraceUserControl()
        {
            InitializeComponent();
        }

        public void Update(GraceDeviceState gds)
        {
            // Contains decides whether the state is already listed; if it is, every item comparing
            // == to gds is updated in place instead of adding a duplicate row.
            if (listView1.Items.Contains(gds))
            {
                foreach (GraceDeviceState g in listView1.Items)
                {
                    if (gds == g)
                        g.Update(gds);
                }
            }
            else
                listView1.Items.Add(gds);
        }

        /// <summary>
        /// Exposes the underlying list so outside code can reach its items and settings directly.
        /// </summary>
        public ListView ListView
        {
            get
            {
                return listView1;
            }
        }

        #region Message send

        private void AlarmButton_Click(object sender, RoutedEventArgs e)
        {
            // Every click handler expects the button's DataContext to be a GraceDeviceState;
            // otherwise value is null and reading GroupID throws.
            GraceDeviceState value = ((Button)sender).DataContext as GraceDeviceState;
            String s = ((Button)sender).Content as String;
            String id = String.Empty;

            // Any non-empty text content sends ClearAlarm; empty or non-string content sends
            // nothing.
            if (!String.IsNullOrEmpty(s))
                id = "ClearAlarm";

            if (SendMessage != null && !String.IsNullOrEmpty(id))
                SendMessage(new XElement(id), value.GroupID, value.UserID);
        }

        private void WarningButton_Click(object sender, RoutedEventArgs e)
        {
            GraceDeviceState value = ((Button)sender).DataContext as GraceDeviceState;
            String s = ((Button)sender).Content as String;
            String id = String.Empty;

            // Any non-empty text content sends ClearNoSignal; empty or non-string content sends
            // nothing.
            if (!String.IsNullOrEmpty(s))
                id = "ClearNoSignal";

            if (SendMessage != null && !String.IsNullOrEmpty(id))
                SendMessage(new XElement(id), value.GroupID, value.UserID);

        }

        private void EvacButton_Click(object sender, RoutedEventArgs e)
        {
            GraceDeviceState value = ((Button)sender).DataContext as GraceDeviceState;
            String s = ((Button)sender).Content as String;
            String id = String.Empty;

            // Content exactly "Start" sends Evacuate; any other content, including null, sends
            // ClearEvac.
            if (s == "Start")
                id = "Evacuate";
            else
                id = "ClearEvac";

            if (SendMessage != null && !String.IsNullOrEmpty(id))
                SendMessage(new XElement(id), value.GroupID, value.UserID);

        }

        private void RollCallButton_Click(object sender, RoutedEventArgs e)
        {
            GraceDeviceState value = ((Button)sender).DataContext as GraceDeviceState;
            String s = ((Button)sender).Content as String;
            String id = String.Empty;

            // Content exactly "Start" sends RollCall; anything else sends ClearRollCall.
            if (s == "Start")
                id = "RollCall";
            else
                id = "ClearRollCall";

            if (SendMessage != null && !String.IsNullOrEmpty(id))
                SendMessage(new XElement(id), value.GroupID, value.UserID);

        }

        private void ParButton_Click(object sender, RoutedEventArgs e)
        {
            GraceDeviceState value = ((Button)sender).DataContext as GraceDeviceState;
            String s = ((Button)sender).Content as String;
            String id = String.Empty;

            // Content exactly "Start" sends PAR; anything else sends ClearPAR.
            if (s == "Start")
                id = "PAR";
            else
                id = "ClearPAR";

            if (SendMessage != null && !String.IsNullOrEmpty(id))
                SendMessage(new XElement(id), value.GroupID, value.UserID);
        }

        private void AutoParButton_Click(object sender, RoutedEventArgs e)
        {
            GraceDeviceState value = ((Button)sender).DataContext as GraceDeviceState;
            String s = ((Button)sender).Content as String;
            String id = String.Empty;

            // This button only clears: any non-empty content sends ClearPAR.
            if (!String.IsNullOrEmpty(s))
                id = "ClearPAR";

            if (SendMessage != null && !String.IsNullOrEmpty(id))
                SendMessage(new XElement(id), value.GroupID, value.UserID);
        }

        #endregion Message send
    }
}
