/*
 * Drives a card reader over a serial port with byte commands. Open configures and opens the port,
 * then switches the reader to remote mode. Every later exchange goes through SendCommand, which
 * writes a command and polls the port until the reply settles or a tick budget runs out. The tick
 * counter is shared between the timer callback and that polling loop, under a lock on the timer.
 * IsCardPresent classifies the card from its reply, and GetConnection wraps it in a type-specific
 * ISerialConnection.
 */
using System;
using System.Threading;
using System.IO.Ports;


namespace Elledor.Smartcard 
{    
    public class SmartcardManagerSerial {

		#region Fields //--

		SerialPort _serialPort;
		string _portName = "COM3";
		int _portBaudRate = 57600;
		Parity _portParity = Parity.Even;
		int _portDataBits = 8;
		StopBits _portStopBits = StopBits.Two;
		Handshake _portHandshake;
		MyTimer _mytimer;
		/// <summary>
		/// Ticks since the last reset; it is accessed only through mytimer_Tick_Counter.
		/// </summary>
		int _mytimer_Tick_Counter;

		#endregion

		#region Constructors //--

		public SmartcardManagerSerial () {
			// Initialize COM. Invoke drivers
			_serialPort = new SerialPort ();
			_mytimer = new MyTimer ("", Timeout.Infinite, 25);
		}

		#endregion

		#region Support //--

		void _mytimer_Tick (object sender, MyTimerTickEventArgs e) {
			mytimer_Tick_Counter = 1;
		}

        private int mytimer_Tick_Counter {
			get {
				int result = 0;
				lock (_mytimer) {
					result = _mytimer_Tick_Counter;
				}
				return result;
			}
            // Zero or a negative value clears the count, and a positive value is added to it, so a
            // tick of 1 advances the count by one.
            set {
				lock (_mytimer) {
					if (value <= 0) {
						_mytimer_Tick_Counter = 0;
					} else {
						try {
							_mytimer_Tick_Counter += value;
						} catch {
						}
					}
				}
			}
        }
        #endregion

        #region Member Accessors //--

        public string PortName {
			get { return _portName; }
			// Null or empty names are ignored, so the previous name stays (COM3 by default). Open
			// copies it onto the port, so a change applies at the next Open.
			set { if (!String.IsNullOrEmpty (value)) _portName = value; }
		}

		public bool IsOpen {
			get { return _serialPort != null && _serialPort.IsOpen; }
		}

		#endregion

		public void Open () {
			// Initialize COM & open communication

			_serialPort.PortName = _portName;
			_serialPort.BaudRate = _portBaudRate;
			_serialPort.Parity = _portParity;
			_serialPort.DataBits = _portDataBits;
			_serialPort.StopBits = _portStopBits;
			_serialPort.Handshake = _portHandshake;

			_serialPort.ReadTimeout = 2000;
			_serialPort.WriteTimeout = 2000;

			if (_serialPort.IsOpen)
				throw new InvalidOperationException ("Serial Port is already Open!");

			// The port must be open before SetRemoteMode, which writes through its stream.
			_serialPort.Open();

			// Switch to Remote control mode
			SetRemoteMode ();
		}

		public void Close () {
			// Close stream & close connection
			if (_serialPort != null) {
				if (_serialPort.IsOpen) {
					_serialPort.Close();
				}
			}
		}

		public bool IsCardPresent (out CardType cardType) {
			cardType = CardType.UNKNOWN;

			byte[] command = new byte[5];
			command [0] = 0x80;
			command [1] = 0xA4;
			command [2] = 0x00;
			command [3] = 10;
			command [4] = 9;// iCLASS

			int bufLength = 12;
			byte[] bResult = new byte[bufLength];

			SendCommand (command, command.Length, bResult, ref bufLength);

			// A reply starting with 0xA4 picks the type from its second byte: 0x02 gives
			// ICLASS_UNKNOWN and 0x08 gives MIFARE_DESFire. Any other reply leaves UNKNOWN, and
			// the method returns false.
			if (bResult [0] == 0xA4) {
				switch (bResult [1]) {
					case 0x02:
						cardType = CardType.ICLASS_UNKNOWN;
					break;
					case 0x08:
						cardType = CardType.MIFARE_DESFire;
					break;
				}
			}

			return (cardType != CardType.UNKNOWN);
		}

		public ISerialConnection GetConnection (CardType type) {
			ISerialConnection result = null;

			switch (type) {
				case CardType.ICLASS_UNKNOWN:
					result = new iClassSerial(this);

					// The iCLASS wrapper is kept only for the four subtypes listed. Other subtypes
					// return null, as do card types that have no case.
					CardType iCard = result.GetCardType ();
					switch (iCard) {
						case CardType.ICLASS2KS:
						case CardType.ICLASS8x2KS:
						case CardType.ICLASS32KS_8x2_16:
						case CardType.ICLASS32KS_8x2_8x2:
							break;
						default:
							result = null;
							break;
					}
				break;
				case CardType.MIFARE_DESFire:
					result = new DESFireSerial (this);
				break;
			}
			return result;
		}

		public enum LEDColor{
			Off = 0,
			Green = 1,
			Yellow = 2,
			Red = 3
		}

		public void LEDSounderControl (LEDColor color, byte flashTime, byte soundTime) {
            byte[] command = new byte[5];
			command[0] = 0x80; // Interface Send
			command[1] = 0x70; // P1
			command[2] = 0xA3; // P2
			command[3] = 0x00; // Lc
			command[4] = 0xA3; // Le

			int bufLength = 2;
			byte[] bResult = new byte[bufLength];	
			
			SendCommand (command, command.Length, bResult, ref bufLength);
		}

		public IConnection OpenConnection (string reader) {
			return null;
		}

		void SetRemoteMode () {
			// Only the first two bytes are set, so the other 62 go out as zeros.
			var command = new byte[64];
			command [0] = 0x72;
			command [1] = 0x01;

			int bufLength = 64;
			var bResult = new byte[bufLength];	
			
			SendCommand (command, command.Length, bResult, ref bufLength);
		}

		internal void SendCommand (byte[] command, int commandLen, byte[] received, ref int receivedLen) {
			SendCommand (command, commandLen, received, ref receivedLen, 75);
		}

		internal void SendCommand (byte[] command, int commandLen, byte[] received, ref int receivedLen, int waitTime) { 
			// Send command

			_serialPort.BaseStream.Write (command, 0, commandLen);
			_serialPort.BaseStream.Flush ();

			// The handler is attached on each call and detached at the end. Removal matches by
			// target and method, so a new delegate instance still unsubscribes it.
			_mytimer.Tick += new MyTimerTickEventHandler(_mytimer_Tick);
			_mytimer.StartMilliseconds = waitTime;
			_mytimer.StartTimer();

			// Wait for response & check for transfer errors

			int previousCount = 0;
			mytimer_Tick_Counter = 0;

			do {
				int timeCounter = mytimer_Tick_Counter;

				// The loop exits when exactly the expected length is buffered, or when data has
				// stopped growing for more than 3 ticks. For example, if 12 bytes are expected and
				// 4 arrive, the count resets at 4, the loop ends after 4 quiet ticks, and
				// receivedLen becomes 4.
				if ((_serialPort.BytesToRead == receivedLen) || ((_serialPort.BytesToRead > 0) && (previousCount == _serialPort.BytesToRead) && (timeCounter > 3))) {
					break;
				} else if ((_serialPort.BytesToRead > 0) && (previousCount != _serialPort.BytesToRead)) {
					previousCount = _serialPort.BytesToRead;
					mytimer_Tick_Counter = 0;
				} else if (timeCounter > 20) {
					break;
				}
			} while (true);

		
			_mytimer.StopTimer();
			_mytimer.Tick -= new MyTimerTickEventHandler(_mytimer_Tick);

			// The caller's expected length is replaced by the buffered count, and received must be
			// large enough to hold it.
			receivedLen = _serialPort.BytesToRead;
			_serialPort.Read (received, 0, Math.Min (_serialPort.BytesToRead, receivedLen));
			_serialPort.BaseStream.Flush ();
		}
	}
}
