/*
 * A WPF control that shows one device's status flags and readings, and turns button clicks into
 * XML command messages. The host sets State and SendMessage and then calls UpdateDisplay.
 * RefreshDisplay then reads the bit fields in State.Flags and shows or collapses each indicator.
 * The Evac, PAR, Auto-PAR and Roll Call rows show the highest stage reached, checked from
 * acknowledged down to commanded. Each click builds an XElement and passes it to SendMessage, and
 * does nothing while SendMessage is null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace Elledor.App.GraceInterface
{
    /// <summary>
    /// Interaction logic for GracePassDetail.xaml
    /// </summary>
    public partial class GracePassDetail : UserControl
    {
        public GracePassDetail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// RefreshDisplay reads this with no null check, so it must be set before UpdateDisplay is
        /// called. Later changes to it appear only after UpdateDisplay runs again.
        /// </summary>
        public GraceDeviceState State
        {
            get;
            set;
        }

        /// <summary>
        /// Callback that receives every outgoing message built by the click handlers. It is a plain
        /// public field, so the host can assign or replace it at any time.
        /// </summary>
        public Action<XElement> SendMessage;

        /// <summary>
        /// The public way to redraw the control from the current State.
        /// </summary>
        public void UpdateDisplay()
        {
            RefreshDisplay();
        }

        /// <summary>
        /// A null value and false both collapse the element. Collapsed also removes it from layout,
        /// so the indicators that remain close up instead of leaving gaps.
        /// </summary>
        private void HideShow(UIElement element, bool? value)
        {
            if (value == null)
            {
                element.Visibility = Visibility.Collapsed;
                return;
            }

            if (value == true)
                element.Visibility = Visibility.Visible;
            else
                element.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Checks the stages in priority order: acknowledged, then received, sent and commanded,
        /// and the first true one wins. For example, with sent and received both true and prefix
        /// "Evac ", the text becomes "Evac Received" on light gray. Only acknowledged turns
        /// LimeGreen. If no stage is true, the element is collapsed and its old text and color are
        /// left as they were.
        /// </summary>
        private void HideShowColor(Control background, TextBlock textBlock,string prefix, bool? commanded, bool? sent, bool? received, bool? acknowledged)
        {
            if (acknowledged != null && acknowledged == true)
            {
                textBlock.Text = prefix + "Acknowledged";
                background.Background = Brushes.LimeGreen;
                background.Visibility = Visibility.Visible;
                return;
            }

            if (received != null && received == true)
            {
                textBlock.Text = prefix + "Received";
                background.Background = Brushes.LightGray;
                background.Visibility = Visibility.Visible;
                return;
            }

            if (sent != null && sent == true)
            {
                textBlock.Text = prefix + "Sent";
                background.Background = Brushes.LightGray;
                background.Visibility = Visibility.Visible;
                return;
            }

            if (commanded != null && commanded == true)
            {
                textBlock.Text = prefix + "Commanded";
                background.Background = Brushes.LightGray;
                background.Visibility = Visibility.Visible;
                return;
            }

            background.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Same stage logic for a Border. Border is not a Control, so this overload is needed to
        /// set its Background.
        /// </summary>
        private void HideShowColor(Border background, TextBlock textBlock,string prefix, bool? commanded, bool? sent, bool? received, bool? acknowledged)
        {
            if (acknowledged != null && acknowledged == true)
            {
                textBlock.Text = prefix + "Acknowledged";
                background.Background = Brushes.LimeGreen;
                background.Visibility = Visibility.Visible;
                return;
            }

            if (received != null && received == true)
            {
                textBlock.Text = prefix + "Received";
                background.Background = Brushes.LightGray;
                background.Visibility = Visibility.Visible;
                return;
            }

            if (sent != null && sent == true)
            {
                textBlock.Text = prefix + "Sent";
                background.Background = Brushes.LightGray;
                background.Visibility = Visibility.Visible;
                return;
            }

            if (commanded != null && commanded == true)
            {
                textBlock.Text = prefix + "Commanded";
                background.Background = Brushes.LightGray;
                background.Visibility = Visibility.Visible;
                return;
            }

            background.Visibility = Visibility.Collapsed;
        }

        private void RefreshDisplay()
        {
            // A null name shows as blank instead of keeping the previous text.
            textBlockName.Text = State.Name ?? string.Empty;

            // Online and Alarm are flag sets, and each indicator tests a single bit. Several
            // indicators can therefore show at once, for example online together with low battery.
            HideShow(borderOnline, (State.Flags.Online & OnlineStatus.Online) != 0);
            HideShow(buttonAlarm, (State.Flags.Alarm & AlarmStatus.Alarm) != 0);
            HideShow(buttonPanic, (State.Flags.Alarm & AlarmStatus.Panic) != 0);
            HideShow(borderOff, (State.Flags.Online & OnlineStatus.Off) != 0);
            HideShow(buttonNoSignal, (State.Flags.Online & OnlineStatus.NoSignal) != 0);
            HideShow(buttonNoMotion, (State.Flags.Alarm & AlarmStatus.NoMotion) != 0);
            HideShow(borderRehab, (State.Flags.Online & OnlineStatus.Rehab) != 0);
            HideShow(borderHeatAlarm, ((State.Flags.Alarm & AlarmStatus.HeatAlarm) != 0));
            HideShow(borderLowBattery, (State.Flags.Online & OnlineStatus.LowBattery) != 0);

            // Each stage test, (flags & X) == X, is true only when every bit of X is set in the
            // field.
            HideShowColor(buttonEvac, textBlockEvac, "Evac ", (State.Flags.Evac & EvacStatus.Commanded) == EvacStatus.Commanded, 
                                                              (State.Flags.Evac & EvacStatus.Sent) == EvacStatus.Sent, 
                                                              (State.Flags.Evac & EvacStatus.Received) == EvacStatus.Received, 
                                                              (State.Flags.Evac & EvacStatus.Acknowledged) == EvacStatus.Acknowledged);
            HideShowColor(buttonPAR, textBlockPAR, "PAR ", (State.Flags.Par & ParStatus.Commanded) == ParStatus.Commanded, 
                                                              (State.Flags.Par & ParStatus.Sent) == ParStatus.Sent,
                                                              (State.Flags.Par & ParStatus.Received) == ParStatus.Received,
                                                              (State.Flags.Par & ParStatus.Acknowledged) == ParStatus.Acknowledged);
            HideShowColor(buttonAutoPAR, textBlockAutoPAR, "Auto-PAR ", (State.Flags.AutoPar & AutoParStatus.Commanded) == AutoParStatus.Commanded,
                                                              (State.Flags.AutoPar & AutoParStatus.Sent) == AutoParStatus.Sent,
                                                              (State.Flags.AutoPar & AutoParStatus.Received) == AutoParStatus.Received,
                                                              (State.Flags.AutoPar & AutoParStatus.Acknowledged) == AutoParStatus.Acknowledged);
            HideShowColor(buttonRollCall, textBlockRollCall, "Roll Call ", (State.Flags.RollCall & RollCallStatus.Commanded) == RollCallStatus.Commanded,
                                                              (State.Flags.RollCall & RollCallStatus.Sent) == RollCallStatus.Sent,
                                                              (State.Flags.RollCall & RollCallStatus.Received) == RollCallStatus.Received,
                                                              (State.Flags.RollCall & RollCallStatus.Acknowledged) == RollCallStatus.Acknowledged);

            // This has to run after the four HideShowColor calls, because it reads the visibility
            // they just set. The command panel is collapsed only when all four rows are hidden.
            if (buttonEvac.Visibility == Visibility.Collapsed &&
                buttonPAR.Visibility == Visibility.Collapsed &&
                buttonAutoPAR.Visibility == Visibility.Collapsed &&
                buttonRollCall.Visibility == Visibility.Collapsed)
            {
                stackPanelCommand.Visibility = Visibility.Collapsed;
            }
            else
            {
                stackPanelCommand.Visibility = Visibility.Visible;
            }

            // The three temperature alarm borders are tested one by one, so more than one can show
            // at a time.
            HideShow(borderTempHigh, (State.Flags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureHighAlarm) ==
                TemperatureAlarmStatus.TemperatureHighAlarm);

            HideShow(borderTempLow, (State.Flags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureLowAlarm) ==
                TemperatureAlarmStatus.TemperatureLowAlarm);

            HideShow(borderTempChange, (State.Flags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureRateOfChangeAlarm) ==
                TemperatureAlarmStatus.TemperatureRateOfChangeAlarm);

            // A temperature of zero or below hides both the label and the value. A reading of
            // exactly 0 is therefore never shown.
            if (State.Temperature > 0)
            {
                labelTemp.Visibility = Visibility.Visible;
                textBlockTemp.Visibility = Visibility.Visible;
                textBlockTemp.Text = State.Temperature.ToString();
            }
            else
            {
                labelTemp.Visibility = Visibility.Collapsed;
                textBlockTemp.Visibility = Visibility.Collapsed;
            }

            HideShow(borderPressureLow, (State.Flags.PressureAlarm & PressureAlarmStatus.PressureLowAlarm) ==
                PressureAlarmStatus.PressureLowAlarm);

            HideShow(borderPressureLeak, (State.Flags.PressureAlarm & PressureAlarmStatus.PressureLeakAlarm) ==
                PressureAlarmStatus.PressureLeakAlarm);

            // Same rule as temperature: pressure is shown only when it is greater than zero.
            if (State.Pressure > 0)
            {
                labelPressure.Visibility = Visibility.Visible;
                textBlockPressure.Visibility = Visibility.Visible;
                textBlockPressure.Text = State.Pressure.ToString();
            }
            else
            {
                labelPressure.Visibility = Visibility.Collapsed;
                textBlockPressure.Visibility = Visibility.Collapsed;
            }

            // Time left is hidden at zero, so it disappears once it runs out.
            if (State.PressureTimeLeft > 0)
            {
                labelPressureTimeLeft.Visibility = Visibility.Visible;
                textBlockPressureTimeLeft.Visibility = Visibility.Visible;
                textBlockPressureTimeLeft.Text = State.PressureTimeLeft.ToString();
            }
            else
            {
                labelPressureTimeLeft.Visibility = Visibility.Collapsed;
                textBlockPressureTimeLeft.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The Clear handlers each send an empty element whose name says what to clear, for example
        /// &lt;ClearAlarm /&gt;. No device data is attached.
        /// </summary>
        private void buttonAlarm_Click(object sender, RoutedEventArgs e)
        {
            if (SendMessage == null)
                return;

            SendMessage(new XElement("ClearAlarm"));
        }

        private void buttonNoSignal_Click(object sender, RoutedEventArgs e)
        {
            if (SendMessage == null)
                return;

            SendMessage(new XElement("ClearNoSignal"));
        }

        private void buttonEvac_Click(object sender, RoutedEventArgs e)
        {
            if (SendMessage == null)
                return;

            SendMessage(new XElement("ClearEvac"));
        }

        private void buttonPAR_Click(object sender, RoutedEventArgs e)
        {
            if (SendMessage == null)
                return;

            SendMessage(new XElement("ClearPAR"));
        }

        private void buttonRollCall_Click(object sender, RoutedEventArgs e)
        {
            if (SendMessage == null)
                return;

            SendMessage(new XElement("ClearRollCall"));
        }

        /// <summary>
        /// The Send handlers issue a new command as an empty element, such as &lt;Evacuate /&gt;.
        /// The Evac, PAR and Roll Call rows then follow its progress through State.
        /// </summary>
        private void buttonSendEvac_Click(object sender, RoutedEventArgs e)
        {
            if (SendMessage == null)
                return;

            SendMessage(new XElement("Evacuate"));
        }

        private void buttonSendPAR_Click(object sender, RoutedEventArgs e)
        {
            if (SendMessage == null)
                return;

            SendMessage(new XElement("PAR"));
        }

        private void buttonSendRollCall_Click(object sender, RoutedEventArgs e)
        {
            if (SendMessage == null)
                return;

            SendMessage(new XElement("RollCall"));
        }

        /// <summary>
        /// The text is checked in two steps, as an integer and then against the range. Each failure
        /// puts focus back on the box before showing the message box, and nothing is sent.
        /// </summary>
        private void buttonSendMessage_Click(object sender, RoutedEventArgs e)
        {
            if (SendMessage == null)
                return;

            int value;

            // A text such as "-3" parses here, but the range check below rejects it.
            if (!int.TryParse(textBoxMessage.Text, out value))
            {
                textBoxMessage.Focus();
                MessageBox.Show("Text message is not an integer");
                return;
            }

            if (value < 0 || value > 99)
            {
                textBoxMessage.Focus();
                MessageBox.Show("Text message is not in the range [0, 99]");
                return;
            }

            // The value is padded to two digits, so 7 is sent as
            // <SendTextMessage>07</SendTextMessage>.
            SendMessage(new XElement("SendTextMessage", value.ToString("00")));
        }
    }
}
