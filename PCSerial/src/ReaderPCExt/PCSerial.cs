/*
 * Reads barcodes from a serial port by collecting bytes from DataReceived until a read times out,
 * then passing the collected bytes to BarcodeScannedEvent on a thread-pool thread. Separately, a
 * one-shot one-second timer polls the system's port names and raises SerialPortEvent when the set
 * changes, rearming itself after each check. InitializeReader creates that timer and opens the
 * port, StartRead and StopRead attach and detach the receive handler, and Dispose tears the timer
 * down under the same lock the timer callback takes.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Timers;
using System.Diagnostics;

namespace Elledor.Scanner.Reader.ReaderPCExt
{
    public class SerialPort : System.IO.Ports.SerialPort, IScanner
    {
        public event SerialPortEventHandler SerialPortEvent;

        #region Private Properties

        /// <summary>
        /// These lists are choices to offer; SetSerial does not check its arguments against them.
        /// </summary>
        private readonly int[] _baudRates = new int[] { 2400, 4800, 9600, 19200, 38400, 57600, 115200 }; // Just a few common rates
        private readonly int[] _dataBitsValues = new int[] { 5, 6, 7, 8 };
        /// <summary>
        /// Enum member names, so any entry can be handed back to the string overload of SetSerial,
        /// which parses it with Enum.Parse.
        /// </summary>
        private readonly string[] _parityValues = System.Enum.GetNames(typeof(System.IO.Ports.Parity));
        private readonly string[] _stopBitsValues = System.Enum.GetNames(typeof(System.IO.Ports.StopBits));
        private readonly string[] _handshakes = System.Enum.GetNames(typeof(System.IO.Ports.Handshake));

        #endregion

        #region Assembly Public Properties

        public int[] BaudRatesArray
        {
            get
            {
                return _baudRates;
            }
        }

        public int[] DataBitsArray
        {
            get
            {
                return _dataBitsValues;
            }
        }

        public string[] ParityArray
        {
            get
            {
                return _parityValues;
            }
        }

        public string[] StopBitsArray
        {
            get
            {
                return _stopBitsValues;
            }
        }

        public string[] HandshakeArray
        {
            get
            {
                return _handshakes;
            }
        }

        public bool SerialPortEventEnabled
        {
            get
            {
                return _serialPortEventEnabled;
            }
            set
            {
                // Before InitializeReader has created the timer, the value is only stored;
                // InitializeReader reads it to decide whether to start polling.
                _serialPortEventEnabled = value;
                if (_updatePortsTimer != null)
                {
                    _updatePortsTimer.Enabled = _serialPortEventEnabled;
                }
            }
        }

        #endregion

        #region Private Data Fields

		private const int INIT_BUFFER_LENGTH = 256;
		/// <summary>
		/// Used as ReadTimeout in milliseconds: a 100 ms gap with no bytes marks the end of one
		/// scan.
		/// </summary>
		private const int SCAN_COMPLETE_TIMEOUT = 100;
        /// <summary>
        /// When fewer than 8 free bytes remain, the buffer grows by half; for example 256 becomes
        /// 384 once bufferIndex passes 248.
        /// </summary>
        private const int BUFFER_RESIZE_THRESHOLD = 8;

        /// <summary>
        /// Kept sorted because the timer callback looks names up with Array.BinarySearch.
        /// </summary>
        private string[] _lastPortUpdateContents;
        private readonly object _updatePortsLock = new object();
        private System.Timers.Timer _updatePortsTimer;

        /// <summary>
        /// Persists across DataReceived calls; bufferIndex counts the valid bytes of the scan in
        /// progress.
        /// </summary>
        private byte[] buffer;
        private int bufferIndex;

        private bool _shuttingDown = false;

        private bool _serialPortEventEnabled;

        #endregion

        #region Public Members

        public SerialPort()
            : base()
        {
            DataBits = 8;
            ReadTimeout = SCAN_COMPLETE_TIMEOUT;
            // Baseline for change detection, sorted for the binary search in the timer callback.
            _lastPortUpdateContents = System.IO.Ports.SerialPort.GetPortNames();
            Array.Sort(_lastPortUpdateContents);
        }

        #endregion

        #region DynamicSerialPortCOM Callbacks

        private void _updatePortsTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Shares the lock with Dispose, so a callback either finishes before teardown or sees
            // _shuttingDown and returns.
            lock(_updatePortsLock)
            {
                if(_shuttingDown)
                {
                    return;
                }

                var updatedPortNamesContainer = System.IO.Ports.SerialPort.GetPortNames();
                bool eventConditionsSatisfied = false;
                // Example: old {COM1, COM3}, new {COM1, COM4} has equal lengths but COM4 is not
                // found, so the event fires; old {COM1}, new {COM1, COM2} fires on length alone.
                if(updatedPortNamesContainer.Length == _lastPortUpdateContents.Length)
                {
                    if(updatedPortNamesContainer.Length > 0)
                    {
                        // Check to see if any of the new port names don't exist in the old ones
                        for(var i=0; i<updatedPortNamesContainer.Length; i++)
                        {
                            if(Array.BinarySearch(_lastPortUpdateContents, updatedPortNamesContainer[i]) < 0)
                            {
                                eventConditionsSatisfied = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    eventConditionsSatisfied = true;
                }

                if(eventConditionsSatisfied)
                {
                    // Cloning before sorting keeps the stored copy sorted while listeners receive
                    // the array in the order GetPortNames returned it.
                    _lastPortUpdateContents = (string[])updatedPortNamesContainer.Clone();
                    Array.Sort(_lastPortUpdateContents);
                    if(SerialPortEvent != null)
                    {
                        // Raised on the timer's thread while the lock is held.
                        SerialPortEvent(this, new SerialPortEventArgs(updatedPortNamesContainer));
                    }
                }

                // AutoReset is false, so polling continues only because each callback restarts the
                // timer here.
                _updatePortsTimer.Start();
            }
        }

        #endregion

        #region Public Methods

        public string[] PortNamesArray
        {
            get
            {
                // Get a list of serial port names.
                string[] ports = System.IO.Ports.SerialPort.GetPortNames();
                Array.Sort(ports);

                return ports;
            }
        }

        /// <summary>
        /// ReadTimeout is reset every time because the scan-end detection in the receive handler
        /// depends on it.
        /// </summary>
        public void SetSerial(string COMPortName, int SerialPortBaudRate, int SerialPortDataBits, Handshake SerialPortHandshake, Parity SerialPortParity, StopBits SerialPortStopBits)
        {
            PortName = COMPortName;
            BaudRate = SerialPortBaudRate;
            DataBits = SerialPortDataBits;
            Handshake = SerialPortHandshake;
            Parity = SerialPortParity;
            StopBits = SerialPortStopBits;
            ReadTimeout = SCAN_COMPLETE_TIMEOUT;
        }

        public void SetSerial(string COMPortName, int SerialPortBaudRate, int SerialPortDataBits, string SerialPortHandshake, string SerialPortParity, string SerialPortStopBits)
        {
            PortName = COMPortName;
            BaudRate = SerialPortBaudRate;
            DataBits = SerialPortDataBits;
            // Enum.Parse is case-sensitive and throws ArgumentException on an unknown name; port
            // name, baud rate and data bits are already applied by then.
            Handshake = (Handshake)Enum.Parse(typeof(Handshake), SerialPortHandshake);
            Parity = (Parity)Enum.Parse(typeof(Parity), SerialPortParity);
            StopBits = (StopBits)Enum.Parse(typeof(StopBits), SerialPortStopBits);
            ReadTimeout = SCAN_COMPLETE_TIMEOUT;
        }

        #endregion


        //***********************************************************************************************

        #region IScanner Implementation

        public event EventHandler<BarcodeReadArgs> BarcodeScannedEvent;

        /// <summary>
        /// Runs on the port's event thread and blocks there until one scan completes or the port
        /// closes.
        /// </summary>
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // End-of-file notifications carry no scan data and are ignored.
            if (!IsOpen || e.EventType == SerialData.Eof)
            {
                return;
            }

            if (buffer == null)
            {
                buffer = new byte[INIT_BUFFER_LENGTH];
            }

            BarcodeReadArgs barcode = null;
            // Each pass appends whatever arrived; only a timeout after at least one byte produces
            // a barcode.
            while (IsOpen && (barcode == null))
            {
                if (buffer.Length - bufferIndex < BUFFER_RESIZE_THRESHOLD)
                {
                    byte[] newBuff = new byte[buffer.Length + buffer.Length / 2];
                    System.Buffer.BlockCopy(buffer, 0, newBuff, 0, bufferIndex);
                    buffer = newBuff;
                }

                // add any available data to buffer
                try
                {
                    // Read blocks up to ReadTimeout and returns the number of bytes it placed at
                    // bufferIndex.
                    bufferIndex += this.Read(buffer, bufferIndex, buffer.Length - bufferIndex);
                }
                catch (TimeoutException)
                {
                    // Nothing arrived since the last scan, so there is no barcode to report.
                    if (bufferIndex == 0)
                    {
                        break;
                    }

                    // Copies exactly the collected bytes, so a six-byte scan yields a six-byte
                    // array rather than the whole buffer.
                    byte[] ret = new byte[bufferIndex];
                    System.Buffer.BlockCopy(buffer, 0, ret, 0, bufferIndex);

                    barcode = new BarcodeReadArgs(ret);
                    // The buffer itself is kept for reuse; only the index resets for the next
                    // scan.
                    bufferIndex = 0;
                }
                catch (Exception ex)
                {
					try
					{
						Trace.WriteLine(string.Format("Error ({0}): {1}", typeof(SerialPort), ex));
					}
					catch
					{
					}
					// After any other read error the partial scan is discarded and the loop keeps
					// reading while the port stays open. Because of this, a closed port or a
					// timeout with no bytes is the only way out without a barcode.
					bufferIndex = 0;
                }
            }

            //notify event listeners that a scan has occurred
            if (barcode != null)
            {
                // Queued so listeners cannot stall the port's event thread; the handler is checked
                // for null when the work item runs.
                ThreadPool.QueueUserWorkItem(
                    delegate(object data)
                    {
                        if (BarcodeScannedEvent != null)
                        {
                            BarcodeScannedEvent(this, (BarcodeReadArgs)data);
                        }
                    }, barcode);
            }
        }

        /// <summary>
        /// Failures to open are traced rather than thrown; the return value reports whether the
        /// port ended up open.
        /// </summary>
        public bool InitializeReader()
        {
            if (IsOpen)
            {
                Close();
            }
            // Cleared so timer callbacks run again after an earlier shutdown.
            _shuttingDown = false;

            _updatePortsTimer = new System.Timers.Timer(1000);
            // One-shot so callbacks cannot overlap; each callback restarts the timer itself.
            _updatePortsTimer.AutoReset = false;
            _updatePortsTimer.Elapsed += _updatePortsTimer_Elapsed;
            if(_serialPortEventEnabled)
            {
                _updatePortsTimer.Start();
            }
            try
            {
                // The port uses whatever settings SetSerial or the constructor left in place.
                Open();
            }
            catch(Exception ex)
            {
                try
                {
                    Trace.WriteLine("Error initializing serial port reader: " + ex.ToString());
                }
                catch
                {
                }
            }

            return IsOpen;
        }

        /// <summary>
        /// Only closes the port; the port-polling timer keeps running until Dispose.
        /// </summary>
        public void TerminateReader()
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                try
                {
                    Trace.WriteLine("Error terminating serial port reader: " + ex.ToString());
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Without this subscription nothing is read and no barcode events are raised.
        /// </summary>
        public void StartRead()
        {
            DataReceived += this.SerialPort_DataReceived;
        }

        public void StopRead()
        {
            DataReceived -= this.SerialPort_DataReceived;
        }

        #endregion

        /// <summary>
        /// Detaches the receive handler first, then stops and releases the timer under the lock
        /// before the base class disposes the port.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            StopRead();
            if (disposing)
            {
                lock (_updatePortsLock)
                {
                    // Set inside the lock so a callback already waiting on the lock returns
                    // without touching the released timer.
                    _shuttingDown = true;
                    if (_updatePortsTimer != null)
                    {
                        _updatePortsTimer.Stop();
                        _updatePortsTimer.Elapsed -= _updatePortsTimer_Elapsed;
                        _updatePortsTimer.Close();
                        _updatePortsTimer.Dispose();
                        _updatePortsTimer = null;
                    }
                }
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Carries the current port names as returned by GetPortNames, unsorted.
    /// </summary>
    public class SerialPortEventArgs : EventArgs
    {
        /// <summary>
        /// Gives an empty array rather than null when no ports are supplied.
        /// </summary>
        private SerialPortEventArgs() : this(new string[0])
        {
        }

        public SerialPortEventArgs(string[] ports)
        {
            Ports = ports;
        }

        public string[] Ports { get; set; }
    }
}
