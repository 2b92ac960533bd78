using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Elledor.Scanner.Reader;
using Elledor.Scanner.Reader.ReaderPCExt;
using Xunit;

namespace Readers.Tests
{
    /// <summary>
    /// The barcode reader plug-ins (037 PCSerial, 009 PCUSB) as ReaderManager loads them by source, with their
    /// settings dialogs. No serial or USB scanner is attached here; under Mono WMI lists no USB device.
    /// </summary>
    public class PcReaderTests
    {
        [Theory]
        [InlineData(Enum_ReaderSourceObject.PCSerial, "PCSerial")]
        [InlineData(Enum_ReaderSourceObject.PCUSB, "PCUSB")]
        public void ReaderLoadsBySourceAndAnswersStartAndStop(Enum_ReaderSourceObject source, string assembly)
        {
            // Each test gets a new path under temp, so settings saved by other tests do not reach
            // this one.
            ConfigManager.Initialize(NewConfigFile());
            using (var mgr = new ReaderManager())
            {
                mgr.ReaderLoad(source);
                Assert.Equal(assembly, mgr.GetReader<IReader>().GetType().Assembly.GetName().Name);
                Assert.True(mgr.ReaderSupportsSettings(source));

                // No device is configured, so start fails; the one response shows the reader reports its own source.
                Assert.Equal(Enum_ReaderResponses.Fail, mgr.ReaderStart(source).RespondingReaders().Single().Response);
                // Stop succeeds even though start failed.
                Assert.Equal(Enum_ReaderResponses.Success, mgr.ReaderStop(source).RespondingReaders().Single().Response);
            }
        }

        [Fact]
        public void AttachedReaderIdsBySourceReturnTheReaderResponse()
        {
            ConfigManager.Initialize(NewConfigFile());
            using (var mgr = new ReaderManager())
            {
                mgr.ReaderLoad(Enum_ReaderSourceObject.PCUSB);
                Assert.Equal(Enum_ReaderResponses.Success,
                    mgr.ReaderAttachedReaderIDs(Enum_ReaderSourceObject.PCUSB).RespondingReaders().Single().Response);
            }
        }

        [Fact]
        public void SerialSettingsDialogListsConfiguredDeviceAndSavesThroughConfigManager()
        {
            string file = NewConfigFile();
            // Sorting makes the chosen port the same on every run. With no port on the machine,
            // COM9 is written so the row still has a port name.
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            Array.Sort(ports);
            string port = ports.Length > 0 ? ports[0] : "COM9";
            try
            {
                ConfigManager.Initialize(file);
                var cm = new ConfigManager();
                // The device is added and saved before the reader is loaded and the dialog opened.
                cm.GetSerialSettingsSection("SerialSettings").serialportCollection.Add(
                    new SerialPortConfigElement("Lobby", port, 19200, 7, "Even", "Two", "XOnXOff", true));
                cm.SaveSection("SerialSettings");

                using (var mgr = new ReaderManager())
                {
                    mgr.ReaderLoad(Enum_ReaderSourceObject.PCSerial);
                    string[] row = null;
                    IReaderCommandEventArgs answer = null;
                    OnDialog<SerialPortSettingsDialog>(f =>
                    {
                        // Rows are matched on the name column, SubItems[1]; column 0 holds the
                        // port.
                        ListViewItem item = Field<ListView>(f, "lvDevices").Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "Lobby");
                        row = item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
                        // Saving needs a listed port; with none the dialog can only be closed.
                        if (ports.Length > 0)
                        {
                            item.Selected = true;
                            Field<TextBox>(f, "txtName").Text = "Gate";
                            Field<Button>(f, "btnSave").PerformClick();
                        }
                        Field<Button>(f, "btnDone").PerformClick();
                    }, () => answer = mgr.ReaderShowSettings(Enum_ReaderSourceObject.PCSerial));

                    // Row columns: port, name, autoload shown as Yes, baud, data bits, parity,
                    // stop bits, handshake.
                    Assert.Equal(new[] { port, "Lobby", "Yes", "19200", "7", "Even", "Two", "XOnXOff" }, row);
                    // Without a port nothing was saved, so neither the answer nor the file is
                    // checked.
                    if (ports.Length == 0) return;
                    Assert.Equal(Enum_ReaderResponses.OK, answer.RespondingReaders().Single().Response);
                }

                // The saved device, read back from the file by a new ConfigManager, keeps the selected row's settings.
                SerialPortConfigElement saved = new ConfigManager().GetSerialSettingsSection("SerialSettings")
                    .serialportCollection.Cast<SerialPortConfigElement>().Single(d => d.Name == "Gate");
                Assert.Equal(new object[] { port, 19200, 7, "Even", "Two", "XOnXOff", true },
                    new object[] { saved.COMPortName, saved.SerialPortBaudRate, saved.SerialPortDataBits, saved.SerialPortParity,
                        saved.SerialPortStopBits, saved.SerialPortHandshake, saved.deviceautoload });
            }
            finally
            {
                // The config file is removed even when an assertion fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void SerialReaderWhoseRestartFailsAfterSettingsReportsItStopped()
        {
            ConfigManager.Initialize(NewConfigFile());
            using (var mgr = new ReaderManager())
            using (var reader = new RunningSerial(mgr))
            {
                var statuses = new System.Collections.Generic.List<Enum_ReaderStatus>();
                reader.ReaderStatusEvent += (s, e) => statuses.Add(e.Status);
                // Closing with Done alone leads to the restart; the handler records every status
                // the reader raises meanwhile.
                OnDialog<SerialPortSettingsDialog>(f => Field<Button>(f, "btnDone").PerformClick(), () => reader.ReaderShowSettings());

                // No configured port opens, so the restart fails and the reader no longer claims to run.
                Assert.Equal(Enum_ReaderStatus.UnInitialized, reader.ReaderStatus);
                // Exactly one event, UnInitialized, so no Started event comes before it.
                Assert.Equal(Enum_ReaderStatus.UnInitialized, Assert.Single(statuses));
            }
        }

        /// <summary>A PCSerial that is running one (unopened) port, as after a successful start.</summary>
        private class RunningSerial : PCSerial
        {
            public RunningSerial(IReadManager mgr) : base(mgr)
            {
                // Setting the fields directly gives a running reader without opening any port.
                _scanner = new System.Collections.Generic.Dictionary<string, IScanner> { { "Gone", new SerialPort() } };
                _ReaderStatus = Enum_ReaderStatus.Started;
            }
        }

        [Fact]
        public void UsbSettingsDialogListsConfiguredDeviceAndSavesRename()
        {
            // A fixed device id; after the rename the entry must still carry it.
            const string id = @"HID\VID_05E0&PID_1200\7&1A2B";
            string file = NewConfigFile();
            try
            {
                ConfigManager.Initialize(file);
                var cm = new ConfigManager();
                cm.GetHardwareSection().Devices.Add(new PeriphConfigElement("Front desk", id, true, "Scanner"));
                cm.SaveSection("ConnectedDevices");

                using (var mgr = new ReaderManager())
                {
                    mgr.ReaderLoad(Enum_ReaderSourceObject.PCUSB);
                    string[] row = null;
                    IReaderCommandEventArgs answer = null;
                    OnDialog<USBSettingsDialog>(f =>
                    {
                        ListViewItem item = Field<ListView>(f, "lvDevices").Items.Cast<ListViewItem>().First(i => i.Text == "Front desk");
                        // Take(6) keeps only the columns compared below.
                        row = item.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(6).Select(s => s.Text).ToArray();
                        item.Selected = true;
                        Field<TextBox>(f, "txtName").Text = "Lobby";
                        Field<Button>(f, "btnSave").PerformClick();
                        Field<Button>(f, "btnDone").PerformClick();
                    }, () => answer = mgr.ReaderShowSettings(Enum_ReaderSourceObject.PCUSB));

                    Assert.Equal(new[] { "Front desk", "Scanner", "Yes", "No", "Untested", id }, row);
                    Assert.Equal(Enum_ReaderResponses.OK, answer.RespondingReaders().Single().Response);
                    // The rename reaches the loaded reader at once: it lists only the new name.
                    Assert.Equal(new[] { "Lobby" }, mgr.GetReader<IReader>().ConfigurationNames);
                }

                // A rename replaces the entry: the old name is gone and the device id moves to the new one.
                PeriphConfigElement[] devices = new ConfigManager().GetHardwareSection().Devices.Cast<PeriphConfigElement>()
                    .Where(d => d.deviceid == id).ToArray();
                Assert.Equal(new[] { "Lobby" }, devices.Select(d => d.Name));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The leading characters of a scan are a symbology prefix ('D' gives CODE128, 'P01' gives
        /// QR); the data is what follows.
        /// </summary>
        [Theory]
        [InlineData("D0123456789", "CODE128", "0123456789")]
        [InlineData("P01ELLEDOR-QR", "QR", "ELLEDOR-QR")]
        public void UsbScanLosesItsSymbologyPrefix(string scan, string type, string data)
        {
            var hid = new USBHID("HID");
            var got = new ManualResetEventSlim();
            BarcodeReadArgs read = null;
            hid.BarcodeScannedEvent += (s, e) => { read = e; got.Set(); };
            hid.RaiseDataScan(System.Text.Encoding.ASCII.GetBytes(scan));
            // The event may arrive on another thread, so the test waits. The 2 s bound makes a
            // missing event fail rather than hang.
            Assert.True(got.Wait(2000));
            Assert.Equal(type, read.BarcodeType);
            Assert.Equal(data, System.Text.Encoding.ASCII.GetString(read.Data));
        }

        private static string NewConfigFile()
        {
            // Only a path is built; no file is created here.
            return Path.Combine(Path.GetTempPath(), "pcreaders-" + Guid.NewGuid().ToString("N") + ".scan.config");
        }

        /// <summary>Runs show (which opens a modal T) and acts on the dialog from inside its message loop.</summary>
        private static void OnDialog<T>(Action<T> act, Action show) where T : Form
        {
            Exception failure = null;
            // A Windows Forms timer ticks on the UI thread inside the modal loop that show starts,
            // so act runs while show is still blocked.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                // The timer keeps polling every 200 ms until the dialog is open and visible.
                if (form == null || !form.Visible) return;
                // The timer is stopped before act so that a later tick cannot run act a second
                // time.
                timer.Stop();
                // On failure the dialog is closed so show returns; the exception is rethrown on
                // the test thread afterwards.
                try { act(form); }
                catch (Exception ex) { failure = ex; form.Close(); }
            };
            timer.Start();
            // The timer is disposed even if show throws.
            try { show(); }
            finally { timer.Dispose(); }
            if (failure != null) throw failure;
        }

        private static TControl Field<TControl>(Form form, string name) where TControl : Control
        {
            // Reads the form's private control field by name. A renamed field makes GetField
            // return null, which surfaces as a NullReferenceException.
            return (TControl)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }
}
