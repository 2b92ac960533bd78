using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace Elledor.Scanner.Reader.ReaderPCExt
{
    /// <summary>
    /// The HID transport under USBHID: opens the scanner named by USBHID.DeviceID, reads its
    /// input reports on a background thread and hands each scan to USBHID.RaiseDataScan, which
    /// strips and names the symbology prefix.
    /// The device is found by the VID/PID in the id ("HID\VID_xxxx&amp;PID_yyyy\..."): on
    /// Windows through its HID device interface, elsewhere through /sys/class/hidraw; an id that
    /// is itself a device path (e.g. /dev/hidraw0) is opened as is. Reports are padded with
    /// zeros to their fixed size, so trailing zeros are dropped; a scan ends when no report has
    /// arrived for SCAN_COMPLETE_TIMEOUT ms (as the serial reader does).
    /// Failures are thrown with a POS for .NET ErrorCode in the message.
    /// </summary>
    public class USBReader : IDisposable
    {
        private const int SCAN_COMPLETE_TIMEOUT = 100;
        private const int REPORT_BUFFER_LENGTH = 256;
        private const string HID_INTERFACE_GUID = "{4d1e55b2-f16f-11cf-88cb-001111000030}";

        private readonly USBHID _Owner;
        private readonly object _ScanLock = new object();
        private readonly MemoryStream _Scan = new MemoryStream();
        private FileStream _Device;
        private Thread _ReadThread;
        private Timer _ScanTimer;
        private DateTime _LastReport;
        private volatile bool _Reading;

        public USBReader(USBHID owner)
        {
            _Owner = owner;
        }

        public void OpenScanner()
        {
            string path = DevicePath(_Owner.DeviceID);
            if (path == null)
            {
                throw new IOException(string.Format("USB device {0} not found ({1}).", _Owner.DeviceID, ErrorCode.NoHardware));
            }
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    SafeFileHandle handle = CreateFile(path, 0x80000000 /* GENERIC_READ */, 3 /* share read|write */, IntPtr.Zero, 3 /* OPEN_EXISTING */, 0, IntPtr.Zero);
                    if (handle.IsInvalid)
                    {
                        throw new IOException("CreateFile failed, error " + Marshal.GetLastWin32Error());
                    }
                    _Device = new FileStream(handle, FileAccess.Read, 1);
                }
                else
                {
                    _Device = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
                }
            }
            catch (Exception ex)
            {
                throw new IOException(string.Format("USB device {0} could not be opened ({1}): {2}", _Owner.DeviceID, ErrorCode.Failure, ex.Message), ex);
            }
        }

        public void StartReading()
        {
            if (_Device == null)
            {
                throw new InvalidOperationException(string.Format("USB device {0} is not open ({1}).", _Owner.DeviceID, ErrorCode.Closed));
            }
            if (_Reading)
            {
                return;
            }
            _Reading = true;
            _ScanTimer = new Timer(ScanTimer_Tick, null, SCAN_COMPLETE_TIMEOUT, SCAN_COMPLETE_TIMEOUT);
            _ReadThread = new Thread(ReadReports) { IsBackground = true, Name = "USBReader " + _Owner.DeviceID };
            _ReadThread.Start();
        }

        public void CloseScanner()
        {
            _Reading = false;
            if (_ScanTimer != null)
            {
                _ScanTimer.Dispose();
                _ScanTimer = null;
            }
            if (_Device != null)
            {
                // Closing the handle ends the blocking read on the reader thread.
                try { _Device.Dispose(); }
                catch { }
                _Device = null;
            }
            _ReadThread = null;
        }

        public void Dispose()
        {
            CloseScanner();
        }

        private void ReadReports()
        {
            byte[] report = new byte[REPORT_BUFFER_LENGTH];
            FileStream device = _Device;
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            while (_Reading && device != null)
            {
                int read;
                try
                {
                    read = device.Read(report, 0, report.Length);
                }
                catch
                {
                    break;
                }
                if (read <= 0)
                {
                    // End of file: a device that went away, or a plain file read to its end.
                    if (!_Reading) break;
                    Thread.Sleep(SCAN_COMPLETE_TIMEOUT / 2);
                    continue;
                }
                // Windows puts the report ID in front of every report.
                int start = windows ? 1 : 0;
                int end = read;
                while (end > start && report[end - 1] == 0) end--;
                lock (_ScanLock)
                {
                    _Scan.Write(report, start, end - start);
                    _LastReport = DateTime.UtcNow;
                }
            }
        }

        private void ScanTimer_Tick(object state)
        {
            byte[] scan = null;
            lock (_ScanLock)
            {
                if (_Scan.Length > 0 && (DateTime.UtcNow - _LastReport).TotalMilliseconds >= SCAN_COMPLETE_TIMEOUT)
                {
                    scan = _Scan.ToArray();
                    _Scan.SetLength(0);
                }
            }
            if (scan != null && _Reading)
            {
                try
                {
                    _Owner.RaiseDataScan(scan);
                }
                catch
                {
                    // A scan shorter than its symbology prefix is dropped.
                }
            }
        }

        /// <summary>
        /// Null when no attached HID device matches the id.
        /// </summary>
        private static string DevicePath(string deviceID)
        {
            if (string.IsNullOrEmpty(deviceID))
            {
                return null;
            }
            if (Path.IsPathRooted(deviceID) && File.Exists(deviceID))
            {
                return deviceID;
            }
            // The ids listed by PCUSB keep WMI's doubled backslashes.
            string id = deviceID.Replace(@"\\", @"\");
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return @"\\?\" + id.Replace('\\', '#') + "#" + HID_INTERFACE_GUID;
            }
            Match m = Regex.Match(id, @"VID_([0-9A-Fa-f]{4})&PID_([0-9A-Fa-f]{4})");
            if (!m.Success || !Directory.Exists("/sys/class/hidraw"))
            {
                return null;
            }
            // uevent holds e.g. "HID_ID=0003:000005E0:00001200".
            string hidId = string.Format(":0000{0}:0000{1}", m.Groups[1].Value, m.Groups[2].Value).ToUpperInvariant();
            foreach (string dir in Directory.GetDirectories("/sys/class/hidraw"))
            {
                string uevent = Path.Combine(dir, "device/uevent");
                if (File.Exists(uevent) && File.ReadAllText(uevent).ToUpperInvariant().Contains(hidId))
                {
                    return "/dev/" + Path.GetFileName(dir);
                }
            }
            return null;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);
    }
}
