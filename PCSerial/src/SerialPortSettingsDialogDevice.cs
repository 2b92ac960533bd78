/*
 * Holds one serial device's port name, baud rate, data bits, handshake, parity, stop bits,
 * autoload flag, name and an UnInitilized flag as a bindable row for the PcSerial dialog list.
 * Each property setter stores its value and then raises PropertyChanged with that property's name,
 * while the constructors set the backing fields directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Elledor.Scanner.Reader
{
    public class SerialPortSettingsDialogDevice : INotifyPropertyChanged
    {
        /// <summary>
        /// Field initializers give the parameterless constructor a row with empty strings, zero
        /// baud rate and data bits, and both flags false.
        /// </summary>
        private string _COMPortName = string.Empty;
        private int _SerialPortBaudRate = 0;
        private int _SerialPortDataBits = 0;

        private string _SerialPortHandshake = string.Empty;
        private string _SerialPortParity = string.Empty;
        private string _SerialPortStopBits = string.Empty;
        private bool _deviceautoload = false;
        private string _Name = string.Empty;
        /// <summary>
        /// PcSerial passes true here for rows built from TargetSerialPort.PortNamesArray with fixed
        /// values (9600, 8, "None", "None", "One"), and false for rows loaded from the saved
        /// SerialSettings.
        /// </summary>
        private bool _UnInitilized = false;
        public SerialPortSettingsDialogDevice()
        { 
        }
        /// <summary>
        /// Fields are assigned directly, so no PropertyChanged fires during construction. The
        /// handshake, parity and stop-bit strings are later read by TestForm through Enum.Parse on
        /// the System.IO.Ports enums, so values such as "None" or "One" must match those member
        /// names.
        /// </summary>
        public SerialPortSettingsDialogDevice(string sCOMPortName
            ,int iSerialPortBaudRate
            ,int iSerialPortDataBits
            ,string sSerialPortHandshake
            ,string sSerialPortParity
            ,string sSerialPortStopBits
            ,bool bdeviceautoload
            ,string sNname
            ,bool bUnInitilized):this()
        {
            _COMPortName = sCOMPortName;
            _SerialPortBaudRate = iSerialPortBaudRate;
            _SerialPortDataBits = iSerialPortDataBits;
            _SerialPortHandshake = sSerialPortHandshake;
            _SerialPortParity = sSerialPortParity;
            _SerialPortStopBits = sSerialPortStopBits;
            _deviceautoload = bdeviceautoload;
            _Name = sNname;
            _UnInitilized = bUnInitilized;
        }
        public string COMPortName
        {
            get { return _COMPortName; }
            // The event is raised even when the new value equals the old one, so every assignment
            // refreshes bound controls.
            set
            {
                _COMPortName = value;
                OnPropertyChanged("COMPortName");
            }
        }

        public int SerialPortBaudRate
        {
            get { return _SerialPortBaudRate; }
            set
            {
                _SerialPortBaudRate = value;
                OnPropertyChanged("SerialPortBaudRate");
            }
        }

        public int SerialPortDataBits
        {
            get { return _SerialPortDataBits; }
            set
            {
                _SerialPortDataBits = value;
                OnPropertyChanged("SerialPortDataBits");
            }
        }

        public string SerialPortHandshake
        {
            get { return _SerialPortHandshake; }
            set
            {
                _SerialPortHandshake = value;
                OnPropertyChanged("SerialPortHandshake");
            }
        }

        public string SerialPortParity
        {
            get { return _SerialPortParity; }
            set
            {
                _SerialPortParity = value;
                OnPropertyChanged("SerialPortParity");
            }
        }

        public string SerialPortStopBits
        {
            get { return _SerialPortStopBits; }
            set
            {
                _SerialPortStopBits = value;
                OnPropertyChanged("SerialPortStopBits");
            }
        }

        /// <summary>
        /// PcSerial copies this value into its AutoLoad property when the row becomes the selected
        /// item.
        /// </summary>
        public bool deviceautoload
        {
            get { return _deviceautoload; }
            set
            {
                _deviceautoload = value;
                OnPropertyChanged("deviceautoload");
            }
        }
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }
        public bool UnInitilized
        {
            get { return _UnInitilized; }
            set
            {
                _UnInitilized = value;
                OnPropertyChanged("UnInitilized");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached; the name passed must match the property's name
        /// for WPF bindings to pick up the change.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
