/*
 * Declares the callback signature for serial port events, which carry a SerialPortEventArgs
 * payload.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using System.Windows.Interop;

namespace Elledor.Scanner.Reader.ReaderPCExt
{
    public delegate void SerialPortEventHandler(object sender, SerialPortEventArgs e);
}
