/*
 * Holds one serial device's connection settings, its name and two flags as a plain mutable record.
 * It is filled either through the full constructor or property by property after the parameterless
 * one. Handshake, parity and stop bits are kept as text rather than as System.IO.Ports enum
 * values. No member validates or normalises its input.
 */
using System.IO.Ports;

namespace Elledor.Scanner.Reader.ReaderPCExt
{
    public class SerialPortSettingsDialogDevice
    {
        private string _COMPortName = string.Empty;
        private int _SerialPortBaudRate;
        private int _SerialPortDataBits;
        private string _SerialPortHandshake = string.Empty;
        private string _SerialPortParity = string.Empty;
        private string _SerialPortStopBits = string.Empty;
        /// <summary>
        /// 设备名称
        /// </summary>
        private string _Name = string.Empty;
        /// <summary>
        /// 设备是否自动打开
        /// </summary>
        private bool _deviceautoload = false;
        /// <summary>
        /// 设备是否是初始化
        /// </summary>
        private bool _UnInitilized = false;
        /// <summary>
        /// Leaves every field at its default: empty strings for the text settings and the name,
        /// zero for baud rate and data bits, and false for both flags.
        /// </summary>
        public SerialPortSettingsDialogDevice()
        {
        }

        /// <summary>
        /// Copies each argument straight into its field with no checks. The last three parameters
        /// run autoload, then name, then the uninitialised flag, which is not the field declaration
        /// order, so positional callers must follow this parameter list.
        /// </summary>
        public SerialPortSettingsDialogDevice(string sCOMPortName, int iSerialPortBaudRate, int iSerialPortDataBits, string sSerialPortHandshake, string sSerialPortParity, string sSerialPortStopBits, bool bdeviceautoload, string sNname,bool bUnInitilized)
        {
            this._COMPortName = sCOMPortName;
            this._SerialPortBaudRate= iSerialPortBaudRate;
            this._SerialPortDataBits = iSerialPortDataBits;
            this._SerialPortHandshake = sSerialPortHandshake;
            this._SerialPortParity = sSerialPortParity;
            this._SerialPortStopBits = sSerialPortStopBits;
            this._deviceautoload = bdeviceautoload;
            this._Name = sNname;
            this._UnInitilized = bUnInitilized;

        }

        /// <summary>
        /// Like every property here, it reads and writes its backing field directly, so null or
        /// empty strings pass through unchanged.
        /// </summary>
        public string COMPortName
        {
            set
            { this._COMPortName = value; }
            get
            { return _COMPortName; }
        }

        /// <summary>
        /// Zero after the parameterless constructor; nothing rejects zero or negative values.
        /// </summary>
        public int SerialPortBaudRate
        {
            set
            { this._SerialPortBaudRate = value; }
            get
            { return _SerialPortBaudRate; }
        }

        public int SerialPortDataBits
        {
            set
            { this._SerialPortDataBits = value; }
            get
            { return _SerialPortDataBits; }
        }

        /// <summary>
        /// Stored as free text; nothing here checks it against a Handshake value.
        /// </summary>
        public string SerialPortHandshake
        {
            set
            { this._SerialPortHandshake = value; }
            get
            { return _SerialPortHandshake; }
        }

        public string SerialPortParity
        {
            set
            { this._SerialPortParity = value; }
            get
            { return _SerialPortParity; }
        }

        public string SerialPortStopBits
        {
            set
            { this._SerialPortStopBits = value; }
            get
            { return _SerialPortStopBits; }
        }
        /// <summary>
        /// 设备是否自动打开
        /// </summary>
        public bool deviceautoload
        {
            set
            { this._deviceautoload = value; }
            get
            { return _deviceautoload; }
        }
        /// <summary>
        /// 设备名称
        /// </summary>
        public string Name
        {
            set
            { this._Name = value; }
            get
            { return _Name; }
        }
        /// <summary>
        /// 设备是否初始化
        /// </summary>
        public bool UnInitilized
        {
            set
            { this._UnInitilized = value; }
            get
            { return _UnInitilized; }
        }
    }
}
