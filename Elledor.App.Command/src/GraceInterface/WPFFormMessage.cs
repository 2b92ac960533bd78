/*
 * Shows short text notices in a borderless, topmost window that fades in at the bottom-right of
 * the primary screen, and supplies one-way WPF value converters that turn a GraceDeviceFlags
 * object into brushes, labels or a bool for data binding. ShowMessage creates one shared form on
 * first use and hands each text to AddMessage. AddMessage drops expired and excess entries,
 * appends a styled text block to the hosted WPF panel, resizes and repositions the window, then
 * asks FadeControl to show it. FadeControl runs its fade state machine on the form's single timer
 * and is kept in that timer's Tag. The converters only read the flags, and every ConvertBack in
 * the file throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Data;

namespace Elledor.App.GraceInterface
{
    public class WPFFormMessage : System.Windows.Forms.Form
    {
        /// <summary>
        /// The shared instance that ShowMessage creates on its first call. Nothing in this file
        /// resets it, so later calls reuse the same window and its message list.
        /// </summary>
        private static WPFFormMessage Global;
        /// <summary>
        /// The fade cycle runs Hidden, FadingIn, Visible, FadingOut and back to Hidden. Display can
        /// also turn FadingOut back into FadingIn.
        /// </summary>
        private enum FadeState { Hidden, FadingIn, Visible, FadingOut };

        /// <summary>
        /// Entries are kept in insertion order, so index 0 is always the oldest. The seven-message
        /// cap in AddMessage relies on that order.
        /// </summary>
        private List<MessageData> displayedMessages;

        /// <summary>
        /// Pairs a panel element with the time it was added, so AddMessage can remove that same
        /// element from the panel once it is older than 30 seconds.
        /// </summary>
        private sealed class MessageData
        {
            public UIElement element;
            public DateTime inserted;
        }

        /// <summary>
        /// Each tick handles exactly one fade step. The tick disables the timer first and
        /// re-enables it only when another step must follow, which leaves the timer idle once the
        /// form is hidden.
        /// </summary>
        private sealed class FadeControl
        {
            public Form Form { get; private set; }
            public Timer Timer { get; private set; }

            public FadeControl(Form form, Timer timer)
            {
                Form = form; Timer = timer;
                // Every construction adds another handler to the timer. The form builds exactly
                // one FadeControl per timer, so each tick runs one step.
                Timer.Tick += (sender, e) => { Timer_Tick(); };
            }

            /// <summary>
            /// Starts as Hidden to match a form that has not yet been shown, so the first Display
            /// call takes the show path.
            /// </summary>
            public FadeState State { get; private set; } = FadeState.Hidden;

            /// <summary>
            /// Timer intervals are in milliseconds. Fading in raises opacity by 0.1 every 100 ms,
            /// so it goes from 0 to full in about a second. Fading out lowers it by 0.03 every 100
            /// ms, so it goes from 1 to 0 in about 34 ticks, roughly 3.4 seconds.
            /// </summary>
            private const int FadeInInterval = 100, FadeOutInterval = 100;
            private const double FadeInIncrement = 0.1, FadeOutIncrement = 0.03;
            /// <summary>
            /// How long the form holds at full opacity after the last fade-in or the last new
            /// message before fading out begins.
            /// </summary>
            private const int VisibleInterval = 5000;

            /// <summary>
            /// Called for every new message. It starts, keeps, extends or reverses the fade
            /// depending on the current state, so a burst of messages never restarts a fade from
            /// zero while the window is already showing.
            /// </summary>
            public void Display()
            {
                switch (State)
                {
                    case FadeState.Hidden:
                    {
                        // Opacity is zeroed before Show, so the window appears transparent and the
                        // following ticks raise it step by step.
                        State = FadeState.FadingIn;
                        Form.Opacity = 0;
                        Form.Show();
                        Timer.Interval = FadeInInterval;
                        Timer.Enabled = true;
                        break;
                    }
                    case FadeState.FadingIn:
                    {
                        // A fade-in already in progress will reach Visible and start the full hold
                        // interval on its own, so there is nothing to change here.
                        break;
                    }
                    case FadeState.Visible:
                    {
                        // Turning a Windows Forms timer off and on restarts its countdown. The
                        // hold therefore becomes a fresh 5000 ms counted from the newest message.
                        Timer.Enabled = false;
                        Timer.Enabled = true;
                        break;
                    }
                    case FadeState.FadingOut:
                    {
                        // Reverses a fade-out from the current opacity instead of starting again
                        // from zero. For example, 0.4 climbs to 0.5, 0.6 and so on at the fade-in
                        // rate.
                        State = FadeState.FadingIn;
                        // The timer is stopped before the interval changes, so the next tick comes
                        // a full 100 ms fade-in step after the switch.
                        Timer.Enabled = false;
                        Timer.Interval = FadeInInterval;
                        Timer.Enabled = true;
                        break;
                    }
                }
            }

            private void Timer_Tick()
            {
                // Stopping the timer on entry means a branch that does not re-enable it ends the
                // cycle. Only the final fade-out step does this.
                Timer.Enabled = false;
                switch (State)
                {
                    case FadeState.FadingIn:
                    {
                        // The check compares against 0.9 rather than 1, so the sum of 0.1 steps
                        // never has to land exactly on 1. Once opacity reaches the threshold, the
                        // next tick snaps it to 1 and switches to the long visible hold.
                        if (Form.Opacity >= 0.9)
                        {
                            Form.Opacity = 1;
                            // The same tick both snaps opacity and sets the hold interval. The
                            // 5000 ms therefore counts from the moment the form becomes fully
                            // opaque.
                            Timer.Interval = VisibleInterval; State = FadeState.Visible;
                        }
                        else Form.Opacity += FadeInIncrement;
                        Timer.Enabled = true;
                        break;
                    }
                    case FadeState.Visible:
                    {
                        // The hold has run out. This tick only switches to the short fade-out
                        // interval and leaves opacity unchanged, so the first decrement happens
                        // 100 ms later.
                        Timer.Interval = FadeOutInterval;
                        State = FadeState.FadingOut;
                        Timer.Enabled = true;
                        break;
                    }
                    case FadeState.FadingOut:
                    {
                        // The last step sets opacity to exactly 0 instead of subtracting past it.
                        // For example, 0.02 is at or below 0.03, so it goes straight to 0 and the
                        // form is hidden.
                        if (Form.Opacity <= FadeOutIncrement)
                        {
                            Form.Opacity = 0; State = FadeState.Hidden;
                            // The timer is not re-enabled on this path, so it stays off until
                            // Display is called again from Hidden.
                            Form.Hide();
                        }
                        else
                        {
                            // Each fade-out tick removes 0.03 and re-arms the timer for the next
                            // step.
                            Form.Opacity -= FadeOutIncrement;
                            Timer.Enabled = true;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the designer controls first, because the timer must exist before the FadeControl
        /// is attached. The timer's Tag is the only reference to the FadeControl, and AddMessage
        /// reads it back with a cast.
        /// </summary>
        public WPFFormMessage()
        {
            InitializeComponent();

            displayedMessages = new List<MessageData>();
            timerFadeInOut.Tag = new FadeControl(this, timerFadeInOut);
        }

        /// <summary>
        /// Entry point for posting a notice. The first call constructs the shared form, and every
        /// call adds the text to that one window's stack.
        /// </summary>
        public static void ShowMessage(string text)
        {
            if (Global == null)
                Global = new WPFFormMessage();
            Global.AddMessage(text);
        }

        /// <summary>
        /// Runs in a fixed order: expire old entries, enforce the cap, append the new item,
        /// recompute layout and position, then trigger the fade. The position must be computed
        /// after layout so that Width and Height reflect the new content.
        /// </summary>
        private void AddMessage(string text)
        {
            // The designer assigns a GracePassTextMessages control to elementHost.Child. The cast
            // throws InvalidCastException if Child is ever replaced with another type.
            var panel = ((GracePassTextMessages)elementHost.Child).stackPanel;
            // One timestamp serves as the reference for expiring old entries and as the insertion
            // time of the new one, so both decisions in this call use the same instant.
            DateTime now = DateTime.Now;

            // Expired entries are collected first and removed afterwards. Removing from
            // displayedMessages while enumerating it would throw InvalidOperationException.
            List<MessageData> messagesToRemove = new List<MessageData>();
            foreach (var messageData in displayedMessages)
            {
                // An entry expires only when strictly more than 30 seconds old. Expiry is checked
                // only here, so a stale message stays in the panel until the next message arrives.
                if (now - messageData.inserted > TimeSpan.FromSeconds(30))
                    messagesToRemove.Add(messageData);
            }
            foreach (var messageData in messagesToRemove)
            {
                // The element is removed from both the WPF panel and the tracking list, so the two
                // stay in step.
                panel.Children.Remove(messageData.element);
                displayedMessages.Remove(messageData);
            }

            // Keeps at most seven messages. If seven are present, the oldest is dropped before the
            // new one is added, leaving seven. One removal is enough because each call adds
            // exactly one item.
            if (displayedMessages.Count >= 7)
            {
                panel.Children.Remove(displayedMessages[0].element);
                displayedMessages.RemoveAt(0);
            }

            // Each message is a Border wrapping a centered, bold TextBlock. The Border is what
            // gets tracked and later removed from the panel.
            var itemBorder = new System.Windows.Controls.Border();
            itemBorder.VerticalAlignment = VerticalAlignment.Top;
            var itemTextBlock = new System.Windows.Controls.TextBlock();
            itemTextBlock.Text = text;
            itemTextBlock.VerticalAlignment = VerticalAlignment.Top;
            itemTextBlock.TextAlignment = TextAlignment.Center;
            itemTextBlock.FontSize = 26;
            itemTextBlock.FontWeight = System.Windows.FontWeights.Bold;
            itemTextBlock.Background = System.Windows.Media.Brushes.CornflowerBlue;
            itemTextBlock.Padding = new System.Windows.Thickness(5);
            itemBorder.Child = itemTextBlock;
            // The new item is appended after the existing children, so the newest message comes
            // last in the panel.
            panel.Children.Add(itemBorder);
            // The Border stored here is the same object added to the panel, and later removals
            // depend on that reference.
            displayedMessages.Add(new MessageData() { element = itemBorder, inserted = now });

            // WPF layout is forced first so that the auto-sized ElementHost sees the new content
            // size. PerformLayout then lets the auto-sized form grow or shrink around it before it
            // is positioned.
            elementHost.Child.UpdateLayout();
            PerformLayout();
            // Anchors the window to the bottom-right of the primary screen's working area, which
            // excludes the taskbar. For example, a working area whose right edge is at 1920 with a
            // form 310 wide gives Left = 1610. Top is computed the same way from Bottom and
            // Height.
            Left = Screen.PrimaryScreen.WorkingArea.Right - Width;
            Top = Screen.PrimaryScreen.WorkingArea.Bottom - Height;

            ((FadeControl)timerFadeInOut.Tag).Display();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the fade timer, so disposing the form also disposes
            // that timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.gracePassTextMessages1 = new Elledor.App.GraceInterface.GracePassTextMessages();
            this.timerFadeInOut = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.AutoSize = true;
            this.elementHost.Location = new System.Drawing.Point(0, 0);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(302, 79);
            this.elementHost.TabIndex = 0;
            this.elementHost.Child = this.gracePassTextMessages1;
            // 
            // WPFForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(632, 496);
            this.Controls.Add(this.elementHost);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WPFForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "WPFForm";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Container created in InitializeComponent. The timer is added to it, so Dispose releases
        /// it together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hosts the WPF message control. AutoSize lets it follow the panel's size, which
        /// AddMessage relies on when it positions the window.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost;
        /// <summary>
        /// The one timer that drives every fade step. Its Tag holds the FadeControl that owns the
        /// tick handler.
        /// </summary>
        private System.Windows.Forms.Timer timerFadeInOut;
        /// <summary>
        /// The WPF control assigned as elementHost.Child. Its stackPanel holds the message items
        /// that AddMessage adds and removes.
        /// </summary>
        private GracePassTextMessages gracePassTextMessages1;
    }

    /// <summary>
    /// Maps the Online field to a background brush. Tests are checked in the order Off, NoSignal,
    /// Online, and the first match wins, so a value with both the Off and Online bits set shows
    /// SlateGray. A null input or a value with none of these bits set gives Cornsilk.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(System.Windows.Media.Brush))]
    public sealed class FlagsOnlineToBackground : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush();

            // The as-cast yields null both for a null input and for an object of any other type.
            // In both cases the default brush is returned.
            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            brush.Color = System.Windows.Media.Colors.Cornsilk;

            // Online Status
            // Green | Lost | Diagnostics | Low Battery | Off | On
            if (myFlags != null)
            {
                // Testing (x & F) == F is true only when every bit of F is set in x, so extra bits
                // in Online do not stop a match.
                if ((myFlags.Online & OnlineStatus.Off) == OnlineStatus.Off)
                {
                    brush = System.Windows.Media.Brushes.SlateGray;
                }
                else if ((myFlags.Online & OnlineStatus.NoSignal) == OnlineStatus.NoSignal)
                {
                    brush = System.Windows.Media.Brushes.Orange;
                }
                else if ((myFlags.Online & OnlineStatus.Online) == OnlineStatus.Online)
                {
                    brush = System.Windows.Media.Brushes.Green;
                }
            }

            return brush;
        }

        /// <summary>
        /// The binding is one-way only. Any attempt to write back through this converter throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Produces the text of the first alarm group that has a listed flag set, checked in the order
    /// general alarm, temperature, pressure. The whole field's enum text is returned, so it can
    /// include bits other than the one that matched. The result is an empty string when nothing
    /// matches or the input is not a GraceDeviceFlags.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(string))]
    public sealed class FlagsAlarmToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string valueString = string.Empty;

            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            if (myFlags != null)
            {
                // The alarm field takes priority. If it qualifies, temperature and pressure alarms
                // are not reported even when they are also set.
                if ((myFlags.Alarm & AlarmStatus.Alarm) == AlarmStatus.Alarm ||
                    (myFlags.Alarm & AlarmStatus.AlarmCleared) == AlarmStatus.AlarmCleared ||
                    (myFlags.Alarm & AlarmStatus.Panic) == AlarmStatus.Panic ||
                    (myFlags.Alarm & AlarmStatus.NoMotion) == AlarmStatus.NoMotion)
                {
                    valueString = myFlags.Alarm.ToString();
                }
                else if ((myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureHighAlarm) == TemperatureAlarmStatus.TemperatureHighAlarm ||
                         (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureLowAlarm) == TemperatureAlarmStatus.TemperatureLowAlarm ||
                         (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureRateOfChangeAlarm) == TemperatureAlarmStatus.TemperatureRateOfChangeAlarm)
                {
                    valueString = myFlags.TemperatureAlarm.ToString();
                }
                else if ((myFlags.PressureAlarm & PressureAlarmStatus.PressureLeakAlarm) == PressureAlarmStatus.PressureLeakAlarm ||
                         (myFlags.PressureAlarm & PressureAlarmStatus.PressureLowAlarm) == PressureAlarmStatus.PressureLowAlarm)
                {
                    valueString = myFlags.PressureAlarm.ToString();
                }
            }

            return valueString;
        }

        /// <summary>
        /// One-way converter. ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Returns a fixed alarm color when any of nine alarm conditions is set, and Transparent
    /// otherwise. The same nine-condition test appears in the mouse-over, click and enabled
    /// converters, so a change to one should be made to all four to keep them consistent.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(System.Windows.Media.Brush))]
    public sealed class FlagsAlarmToNormalBackground : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush();

            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            // BrushConverter parses the hex string into a brush. The result is cast to
            // SolidColorBrush because this method declares its result as that type.
            System.Windows.Media.BrushConverter converter = new System.Windows.Media.BrushConverter();
            brush.Color = System.Windows.Media.Colors.Transparent;

            // Alarm Status
            if (myFlags != null)
            {
                if ((myFlags.Alarm & AlarmStatus.Alarm) == AlarmStatus.Alarm ||
                    (myFlags.Alarm & AlarmStatus.AlarmCleared) == AlarmStatus.AlarmCleared ||
                    (myFlags.Alarm & AlarmStatus.Panic) == AlarmStatus.Panic ||
                    (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureHighAlarm) == TemperatureAlarmStatus.TemperatureHighAlarm ||
                    (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureLowAlarm) == TemperatureAlarmStatus.TemperatureLowAlarm ||
                    (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureRateOfChangeAlarm) == TemperatureAlarmStatus.TemperatureRateOfChangeAlarm ||
                    (myFlags.PressureAlarm & PressureAlarmStatus.PressureLeakAlarm) == PressureAlarmStatus.PressureLeakAlarm ||
                    (myFlags.PressureAlarm & PressureAlarmStatus.PressureLowAlarm) == PressureAlarmStatus.PressureLowAlarm ||
                    (myFlags.Alarm & AlarmStatus.NoMotion) == AlarmStatus.NoMotion)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#E60E16");
                }
            }

            return brush;
        }

        /// <summary>
        /// One-way converter. ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Mouse-over variant of the alarm background. It uses the same nine-condition test as the
    /// normal variant and differs only in the color string.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(System.Windows.Media.Brush))]
    public sealed class FlagsAlarmToMouseOverBackground : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush();

            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            System.Windows.Media.BrushConverter converter = new System.Windows.Media.BrushConverter();
            brush.Color = System.Windows.Media.Colors.Transparent;

            if (myFlags != null)
            {
                if ((myFlags.Alarm & AlarmStatus.Alarm) == AlarmStatus.Alarm ||
                    (myFlags.Alarm & AlarmStatus.AlarmCleared) == AlarmStatus.AlarmCleared ||
                    (myFlags.Alarm & AlarmStatus.Panic) == AlarmStatus.Panic ||
                    (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureHighAlarm) == TemperatureAlarmStatus.TemperatureHighAlarm ||
                    (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureLowAlarm) == TemperatureAlarmStatus.TemperatureLowAlarm ||
                    (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureRateOfChangeAlarm) == TemperatureAlarmStatus.TemperatureRateOfChangeAlarm ||
                    (myFlags.PressureAlarm & PressureAlarmStatus.PressureLeakAlarm) == PressureAlarmStatus.PressureLeakAlarm ||
                    (myFlags.PressureAlarm & PressureAlarmStatus.PressureLowAlarm) == PressureAlarmStatus.PressureLowAlarm ||
                    (myFlags.Alarm & AlarmStatus.NoMotion) == AlarmStatus.NoMotion)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#FF7579");
                }
            }

            return brush;
        }

        /// <summary>
        /// One-way converter. ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Pressed-state variant of the alarm background. The condition test is identical to the normal
    /// and mouse-over variants, and only the color changes.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(System.Windows.Media.Brush))]
    public sealed class FlagsAlarmToClickBackground : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush();

            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            System.Windows.Media.BrushConverter converter = new System.Windows.Media.BrushConverter();
            brush.Color = System.Windows.Media.Colors.Transparent;

            // Alarm Status
            if (myFlags != null)
            {
                if ((myFlags.Alarm & AlarmStatus.Alarm) == AlarmStatus.Alarm ||
                    (myFlags.Alarm & AlarmStatus.AlarmCleared) == AlarmStatus.AlarmCleared ||
                    (myFlags.Alarm & AlarmStatus.Panic) == AlarmStatus.Panic ||
                    (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureHighAlarm) == TemperatureAlarmStatus.TemperatureHighAlarm ||
                    (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureLowAlarm) == TemperatureAlarmStatus.TemperatureLowAlarm ||
                    (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureRateOfChangeAlarm) == TemperatureAlarmStatus.TemperatureRateOfChangeAlarm ||
                    (myFlags.PressureAlarm & PressureAlarmStatus.PressureLeakAlarm) == PressureAlarmStatus.PressureLeakAlarm ||
                    (myFlags.PressureAlarm & PressureAlarmStatus.PressureLowAlarm) == PressureAlarmStatus.PressureLowAlarm ||
                    (myFlags.Alarm & AlarmStatus.NoMotion) == AlarmStatus.NoMotion)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#750306");
                }
            }

            return brush;
        }

        /// <summary>
        /// One-way converter. ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Returns true only while at least one of the nine alarm conditions is set. A control bound to
    /// it is therefore enabled exactly when the alarm backgrounds show a color.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(bool))]
    public sealed class FlagsAlarmToEnabled : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool valueEnabled = false;

            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            if (myFlags != null)
            {
                if ((myFlags.Alarm & AlarmStatus.Alarm) == AlarmStatus.Alarm ||
                    (myFlags.Alarm & AlarmStatus.AlarmCleared) == AlarmStatus.AlarmCleared ||
                    (myFlags.Alarm & AlarmStatus.Panic) == AlarmStatus.Panic ||
                    (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureHighAlarm) == TemperatureAlarmStatus.TemperatureHighAlarm ||
                    (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureLowAlarm) == TemperatureAlarmStatus.TemperatureLowAlarm ||
                    (myFlags.TemperatureAlarm & TemperatureAlarmStatus.TemperatureRateOfChangeAlarm) == TemperatureAlarmStatus.TemperatureRateOfChangeAlarm ||
                    (myFlags.PressureAlarm & PressureAlarmStatus.PressureLeakAlarm) == PressureAlarmStatus.PressureLeakAlarm ||
                    (myFlags.PressureAlarm & PressureAlarmStatus.PressureLowAlarm) == PressureAlarmStatus.PressureLowAlarm ||
                    (myFlags.Alarm & AlarmStatus.NoMotion) == AlarmStatus.NoMotion)
                {
                    valueEnabled = true;
                }
            }

            return valueEnabled;
        }

        /// <summary>
        /// One-way converter. ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Shows a warning color when the Online field has either the Rehab or the LowBattery bit set.
    /// Both branches return the same color, so their order does not change the result. Otherwise
    /// the brush is Transparent.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(System.Windows.Media.Brush))]
    public sealed class FlagsWarningToNormalBackground : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush();

            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            System.Windows.Media.BrushConverter converter = new System.Windows.Media.BrushConverter();
            brush.Color = System.Windows.Media.Colors.Transparent;

            // Online Status
            // Green | Lost | Diagnostics | Low Battery | Off | On
            if (myFlags != null)
            {
                if ((myFlags.Online & OnlineStatus.Rehab) == OnlineStatus.Rehab)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#FFE900");
                }
                else if ((myFlags.Online & OnlineStatus.LowBattery) == OnlineStatus.LowBattery)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#FFE900");
                }
            }

            return brush;
        }

        /// <summary>
        /// One-way converter. ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Mouse-over variant of the warning background, with the same Rehab or LowBattery test and a
    /// different color string.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(System.Windows.Media.Brush))]
    public sealed class FlagsWarningToMouseOverBackground : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush();

            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            System.Windows.Media.BrushConverter converter = new System.Windows.Media.BrushConverter();
            brush.Color = System.Windows.Media.Colors.Transparent;

            // Online Status
            // Green | Lost | Diagnostics | Low Battery | Off | On
            if (myFlags != null)
            {
                if ((myFlags.Online & OnlineStatus.Rehab) == OnlineStatus.Rehab)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#FFF180");
                }
                else if ((myFlags.Online & OnlineStatus.LowBattery) == OnlineStatus.LowBattery)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#FFF180");
                }
            }

            return brush;
        }

        /// <summary>
        /// One-way converter. ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Pressed-state variant of the warning background. It matches on the same two bits as the
    /// normal and mouse-over variants.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(System.Windows.Media.Brush))]
    public sealed class FlagsWarningToClickBackground : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush();

            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            System.Windows.Media.BrushConverter converter = new System.Windows.Media.BrushConverter();
            brush.Color = System.Windows.Media.Colors.Transparent;

            // Online Status
            // Green | Lost | Diagnostics | Low Battery | Off | On
            if (myFlags != null)
            {
                if ((myFlags.Online & OnlineStatus.Rehab) == OnlineStatus.Rehab)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#817500");
                }
                else if ((myFlags.Online & OnlineStatus.LowBattery) == OnlineStatus.LowBattery)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#817500");
                }
            }

            return brush;
        }

        /// <summary>
        /// One-way converter. ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Turns the Evac field into a short button label. Unlike the alarm converters, it compares for
    /// exact equality, so only four precise values match. Any other combination, such as Commanded
    /// with Received but without Sent, or Acknowledged alongside other bits, falls back to "Start",
    /// as does a null input.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(string))]
    public sealed class FlagsEvacToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string valueString = "Start";

            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            if (myFlags != null)
            {
                // Evac Status
                if (myFlags.Evac == EvacStatus.Acknowledged)
                {
                    valueString = "EVAC ACK";
                }
                else if (myFlags.Evac == (EvacStatus.Commanded | EvacStatus.Sent | EvacStatus.Received))
                {
                    valueString = "EVAC RCV";
                }
                else if (myFlags.Evac == (EvacStatus.Commanded | EvacStatus.Sent))
                {
                    valueString = "EVAC SNT";
                }
                else if (myFlags.Evac == (EvacStatus.Commanded))
                {
                    valueString = "EVAC CMD";
                }
            }

            return valueString;
        }

        /// <summary>
        /// One-way converter. ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Background for the same four exact Evac values that FlagsEvacToString recognizes, checked in
    /// the same order, so the label and the color always describe the same state. Unmatched or null
    /// input keeps the fixed default brush.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(System.Windows.Media.Brush))]
    public sealed class FlagsEvacToNormalBackground : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush();

            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            System.Windows.Media.BrushConverter converter = new System.Windows.Media.BrushConverter();
            // The default brush is parsed up front and replaced only when an exact Evac value
            // matches.
            brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#33919191");

            // Evac Status
            // Commanded | Sent | Received | Acknowledged
            if (myFlags != null)
            {
                if (myFlags.Evac == EvacStatus.Acknowledged)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#009846");
                }
                else if (myFlags.Evac == (EvacStatus.Commanded | EvacStatus.Sent | EvacStatus.Received))
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#4850D3");
                }
                else if (myFlags.Evac == (EvacStatus.Commanded | EvacStatus.Sent))
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#E60E16");
                }
                else if (myFlags.Evac == EvacStatus.Commanded)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#FFE900");
                }
            }

            return brush;
        }

        /// <summary>
        /// One-way converter. ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Mouse-over variant of the Evac background. It uses the same four exact-value tests and its
    /// own default and state colors.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(System.Windows.Media.Brush))]
    public sealed class FlagsEvacToMouseOverBackground : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush();

            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            System.Windows.Media.BrushConverter converter = new System.Windows.Media.BrushConverter();
            brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#E4E4E4");

            // Evac Status
            // Commanded | Sent | Received | Acknowledged
            if (myFlags != null)
            {
                if (myFlags.Evac == EvacStatus.Acknowledged)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#00E56C");
                }
                else if (myFlags.Evac == (EvacStatus.Commanded | EvacStatus.Sent | EvacStatus.Received))
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#9498E5");
                }
                else if (myFlags.Evac == (EvacStatus.Commanded | EvacStatus.Sent))
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#FF7579");
                }
                else if (myFlags.Evac == EvacStatus.Commanded)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#FFF180");
                }
            }

            return brush;
        }

        /// <summary>
        /// One-way converter. ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Pressed-state variant of the Evac background, following the same exact-value order as the
    /// label converter.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(System.Windows.Media.Brush))]
    public sealed class FlagsEvacToClickBackground : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush();

            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            System.Windows.Media.BrushConverter converter = new System.Windows.Media.BrushConverter();
            brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#6C6C6C");

            // Evac Status
            // Commanded | Sent | Received | Acknowledged
            if (myFlags != null)
            {
                if (myFlags.Evac == EvacStatus.Acknowledged)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#005624");
                }
                else if (myFlags.Evac == (EvacStatus.Commanded | EvacStatus.Sent | EvacStatus.Received))
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#21266D");
                }
                else if (myFlags.Evac == (EvacStatus.Commanded | EvacStatus.Sent))
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#750306");
                }
                else if (myFlags.Evac == EvacStatus.Commanded)
                {
                    brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFrom("#817500");
                }
            }

            return brush;
        }

        /// <summary>
        /// One-way converter. ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Same exact-equality scheme as the Evac label, applied to the RollCall field. Only
    /// Acknowledged, Commanded with Sent and Received, Commanded with Sent, or Commanded alone
    /// produce an "RC" label, and every other value shows "Start".
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(string))]
    public sealed class FlagsRollCallToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string valueString = "Start";

            GraceDeviceFlags myFlags = value as GraceDeviceFlags;
            if (myFlags != null)
            {
                // R/C Status
                if (myFlags.RollCall == RollCallStatus.Acknowledged)
                {
                    valueString = "RC ACK";
                }
                else if (myFlags.RollCall == (RollCallStatus.Commanded | RollCallStatus.Sent | RollCallStatus.Received))
                {
                    valueString = "RC RCV";
                }
                else if (myFlags.RollCall == (RollCallStatus.Commanded | RollCallStatus.Sent))
                {
                    valueString = "RC SNT";
                }
                else if (myFlags.RollCall == (RollCallStatus.Commanded))
                {
                    valueString = "RC CMD";
                }
            }

            return valueString;
        }

        /// <summary>
        /// One-way converter. ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
