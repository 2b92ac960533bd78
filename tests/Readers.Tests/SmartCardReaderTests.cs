using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Elledor.Scanner.Reader;
using Xunit;

namespace Readers.Tests
{
    /// <summary>
    /// The smart-card reader plug-ins (024 ReaderSmartCard, 008 ReaderSmartCardSerial) as ReaderManager loads them by
    /// source. No PC/SC or serial card reader is attached here.
    /// </summary>
    public class SmartCardReaderTests
    {
        [Theory]
        [InlineData(Enum_ReaderSourceObject.SmartCard, "ReaderSmartCard", Enum_ReaderResponses.Success)]
        [InlineData(Enum_ReaderSourceObject.SmartCardAntenna, "ReaderSmartCard", Enum_ReaderResponses.Success)]
        [InlineData(Enum_ReaderSourceObject.SmartCardAmesys, "ReaderSmartCard", Enum_ReaderResponses.Success)]
        // The serial reader's start opens its port (COM1 by default), which is not there.
        [InlineData(Enum_ReaderSourceObject.SmartCardSerial, "ReaderSmartCardSerial", Enum_ReaderResponses.Fail)]
        public void ReaderLoadsBySourceAndAnswersStartAndStop(Enum_ReaderSourceObject source, string assembly, Enum_ReaderResponses started)
        {
            using (var mgr = new ReaderManager())
            {
                mgr.ReaderLoad(source);
                // ReaderStart and ReaderStop for the same source then reach this loaded plug-in.
                Assert.Equal(assembly, mgr.GetReader<IReader>().GetType().Assembly.GetName().Name);

                // Start and stop find the reader by the source it reports, so one response means it reports its own.
                Assert.Equal(started, mgr.ReaderStart(source).RespondingReaders().Single().Response);
                Thread.Sleep(700); // the poll timer's first tick (500 ms) runs with no reader attached
                Assert.Equal(Enum_ReaderResponses.Success, mgr.ReaderStop(source).RespondingReaders().Single().Response);
            }
        }

        [Fact]
        public void SerialReaderPollsAgainAfterAFailedPoll()
        {
            using (var mgr = new ReaderManager())
            {
                mgr.ReaderLoad(Enum_ReaderSourceObject.SmartCardSerial);
                IReader reader = mgr.GetReader<IReader>();
                // The private tick handler is called directly instead of waiting for the timer.
                // Reflection wraps its exception in TargetInvocationException.
                MethodInfo tick = reader.GetType().GetMethod("_Timer_Tick", BindingFlags.NonPublic | BindingFlags.Instance);
                // The port is not open, so every poll fails in the card manager, the second one too.
                for (int i = 0; i < 2; i++)
                    Assert.Throws<TargetInvocationException>(() => tick.Invoke(reader, new object[] { null, null }));
            }
        }

        [Fact]
        public void SmartCardSettingsDialogShowsConfiguredReaderAndSavesChoice()
        {
            // A new path under temp on each run; finally removes it.
            string file = Path.Combine(Path.GetTempPath(), "readers-" + Guid.NewGuid().ToString("N") + ".config");
            string shown = null;
            try
            {
                using (var cfg = new ReaderMgrConfiguration())
                {
                    cfg.ReaderEnable(Enum_ReaderSourceObject.SmartCard, true);
                    OnDialog<SmartCardSettingsForm>(f =>
                    {
                        shown = Find<ComboBox>(f).Text;
                        Find<ComboBox>(f).Text = "ACS ACR122U 00 00";
                        Find<Button>(f, "OK").PerformClick();
                    }, () => cfg.ReaderShowSettings(Enum_ReaderSourceObject.SmartCard));
                    // Before anything is saved, the combo box shows this reader name.
                    Assert.Equal("OMNIKEY CardMan 5x21-CL 0", shown);
                    // The dialog closed with OK, so the saved file carries the name typed into the
                    // combo box.
                    cfg.ReadersConfigSave(file);
                }

                using (var cfg = new ReaderMgrConfiguration())
                {
                    // A second configuration can get the choice only from the file written above.
                    cfg.ReadersConfigLoad(file);
                    cfg.ReadersStart();
                    OnDialog<SmartCardSettingsForm>(f =>
                    {
                        shown = Find<ComboBox>(f).Text;
                        Find<Button>(f, "Cancel").PerformClick();
                    }, () => cfg.ReaderShowSettings(Enum_ReaderSourceObject.SmartCard));
                    Assert.Equal("ACS ACR122U 00 00", shown);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SerialSettingsDialogListsPortsAndSavesChoice()
        {
            string[] ports = SerialPort.GetPortNames();
            // Sorted to compare with the dialog's list, which is expected in sorted order.
            Array.Sort(ports);
            using (var mgr = new ReaderManager())
            {
                mgr.ReaderLoad(Enum_ReaderSourceObject.SmartCardSerial);
                // COM7 is set before the dialog opens. It shows as the combo box text but need not
                // be one of the listed items.
                mgr.ReaderSettingsSet(Enum_ReaderSourceObject.SmartCardSerial, new Dictionary<string, string> { { "Port", "COM7" } });
                string[] listed = null;
                string shown = null;
                IReaderCommandEventArgs answer = null;
                OnDialog<frmSettings>(f =>
                {
                    ComboBox box = Find<ComboBox>(f);
                    listed = box.Items.Cast<string>().ToArray();
                    shown = box.Text;
                    // OK needs a listed port; with none the dialog can only be closed.
                    if (ports.Length == 0) { f.Close(); return; }
                    box.SelectedIndex = 0;
                    Find<Button>(f, "OK").PerformClick();
                }, () => answer = mgr.ReaderShowSettings(Enum_ReaderSourceObject.SmartCardSerial));

                Assert.Equal(ports, listed);
                Assert.Equal("COM7", shown);
                // Closing without OK answers Ignore and keeps COM7; OK answers OK and stores the
                // first sorted port.
                Assert.Equal(ports.Length > 0 ? Enum_ReaderResponses.OK : Enum_ReaderResponses.Ignore, answer.RespondingReaders().Single().Response);
                Assert.Equal(ports.Length > 0 ? ports[0] : "COM7", mgr.ReaderSettingsGet(Enum_ReaderSourceObject.SmartCardSerial)["Port"]);
            }
        }

        /// <summary>Runs show (which opens a modal T) and acts on the dialog from inside its message loop.</summary>
        private static void OnDialog<T>(Action<T> act, Action show) where T : Form
        {
            Exception failure = null;
            // Windows Forms timer ticks run inside the modal loop of show, so act reaches the
            // dialog while show blocks. A failure closes the dialog and is rethrown once show
            // returns.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form == null || !form.Visible) return;
                timer.Stop();
                try { act(form); }
                catch (Exception ex) { failure = ex; form.Close(); }
            };
            timer.Start();
            try { show(); }
            finally { timer.Dispose(); }
            if (failure != null) throw failure;
        }

        private static TControl Find<TControl>(Control parent, string text = null) where TControl : Control
        {
            // Searches only direct children, takes the first of the type (by Text when given), and
            // throws if none matches.
            return parent.Controls.OfType<TControl>().First(c => text == null || c.Text == text);
        }
    }
}
