using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Elledor.Scanner.Reader
{
	/// <summary>
	/// Serial smart-card reader plug-in. A timer polls for a card and reads one container per
	/// insertion. The core manager drives it through text commands.
	/// </summary>
	public class ReaderSmartCardSerial : IReader, IReaderInfo, IReaderCommands, IReaderEvents, IDisposable, IReaderRequestRead, IReaderContainerReadPriority , IReaderShowSettings
	{
		#region constructor
		public ReaderSmartCardSerial(IReadManager readManager)
		{
			try
			{
				// Instatiate the smartcard manager.
				_SmartcardManagerSerial = new Elledor.Smartcard.SmartcardManagerSerial();
			}
			catch
			{
				// A null manager disables the reader. The tick handler returns at once, and
				// ReaderStart and RequestRead do nothing.
				_SmartcardManagerSerial = null;
			}

			//
			// Save a reference to the core read manager (the core of the system).
			//
			_ReadManager = readManager;
			//
			// Register an event to be notified when the core manager(s) send a text command(s).
			//
			if (_ReadManager != null)
			{
				// Both ends of this subscription must stay paired. Dispose removes it, so commands
				// stop reaching a disposed reader.
				_ReadManager.ReaderCommandEvent += new IReaderCommandEventHandler(_ReadManager_ReaderCommandEvent);
			}

			// Save the settings.
			_ReaderSettings.Add(Setting_Port, ReaderPort);
			// The dictionary is new here, so Add cannot hit a duplicate key. ReaderSettingsGet
			// handles the case where the keys already exist.
			_ReaderSettings.Add(Setting_ReadInterval_Milliseconds, _ReaderInterval_Milliseconds.ToString());

			// Tell anyone who wants to know, what the status is
			OnReaderStatusEvent();

			// set up a timer
			_Timer = new Elledor.Smartcard.MyTimer("SmartCard", 500, _ReaderInterval_Milliseconds);
			// The timer is only created here. Polling begins in ReaderStart, not at construction.
			_Timer.Tick += new Elledor.Smartcard.MyTimerTickEventHandler(_Timer_Tick);
		}
		#endregion

		#region Settings
		public const string Setting_Port = "Port";
		private string _ReaderPort = "COM1";
		private string ReaderPort
		{
			get
			{
				return _ReaderPort;
			}
			set
			{
				// Null or empty values are ignored, so the port never becomes blank and stays
				// "COM1" until a real name arrives.
				if (!string.IsNullOrEmpty(value))
				{
					_ReaderPort = value;
				}
			}
		}
		#endregion

		#region Settings
		public const string Setting_ReadInterval_Milliseconds = "ReadInterval";
		#endregion

		#region ScanManagerMessage
		private string ScanManagerMessage = "";
		#endregion

		#region _SmartcardManagerSerial
		private Elledor.Smartcard.SmartcardManagerSerial _SmartcardManagerSerial;
		#endregion

		#region _Timer
		private Elledor.Smartcard.MyTimer _Timer;
		private bool _Timer_Tick_Processing = false;
		private int _Timer_TickLastHashCode = int.MinValue;
		private void _Timer_Tick(object sender, Elledor.Smartcard.MyTimerTickEventArgs e)
		{

			// With no manager there is nothing to poll. Returning before the busy flag is set
			// means the flag is never left stuck.
			if (_SmartcardManagerSerial == null) return;

			// This guard stops a slow card read from overlapping the next tick. Every path after
			// it must reach the reset at the end.
			if (_Timer_Tick_Processing) return;
			_Timer_Tick_Processing = true;
			try
			{

			// check if there is a card present
			Elledor.Smartcard.CardType cardType = Elledor.Smartcard.CardType.UNKNOWN;
			// The once-per-card rule rests on _Timer_TickLastHashCode. int.MinValue means no read
			// has been done for the current card. It is only reset when a tick finds no card, so a
			// card is read once and again only after it is removed and reinserted.
			if (_SmartcardManagerSerial.IsCardPresent(out cardType))
			{
				// this is to ensure only one read per card is made
				if (_Timer_TickLastHashCode == int.MinValue)
				{
					// by default
					Elledor.Smartcard.CardContainer cardContainer = Elledor.Smartcard.CardContainer.General;
					// if medical is specifically requested
					if ((ContainerItemPriority != null) && (ContainerItemPriority.Length > 0) && ContainerItemPriority[0].Equals("MedicalBC"))	
					{
						cardContainer = Elledor.Smartcard.CardContainer.Medical;
					}
						
					// get the connection for this inserted card
					Elledor.Smartcard.ISerialConnection card = _SmartcardManagerSerial.GetConnection(cardType);
					// returnable items list
					CardContainer readerContainsItem = (CardContainer)card.ContainerItems();

					// read
					byte[] data = null;
					// A failed read or null data leaves the marker at int.MinValue, so the next
					// tick retries the same card.
					if (card.ReadData(cardContainer, out data) == Elledor.Smartcard.SmartcardResult.Success)
					{
						if (data != null)
						{
							// ReadData fills a new array each time, so this compares array
							// identities, not contents. The int.MinValue check above is what
							// limits reads per card.
							if (!_Timer_TickLastHashCode.Equals(data.GetHashCode()))
							{
								// perform with 'green' LED and two short beeps
								_SmartcardManagerSerial.LEDSounderControl(Elledor.Smartcard.SmartcardManagerSerial.LEDColor.Green, 2, 2);

								// Any stored value other than int.MinValue blocks further reads
								// until the card is removed.
								_Timer_TickLastHashCode = data.GetHashCode();
								// barcode source is truley unknown here, so default to something
								OnReaderReadDataEvent(data.Length, data, "SmartCard", readerContainsItem);
							}
						}
					}
				}
			}
			else
			{
				// allow for continuous reads
				_Timer_TickLastHashCode = int.MinValue;
			}

			}
			finally
			{
				// This runs on every path, including an exception above, so polling continues.
				_Timer_Tick_Processing = false;
			}
		}
		#endregion

		#region OnReaderReadDataEvent
		private void OnReaderReadDataEvent(int bytesRead, byte[] data, string barcodeType, CardContainer readerContainsItems)
		{
			// While the ignore flag is set, read data is dropped, not queued.
			if (ReaderReadDataEventIgnore) return;
			if (_ReaderReadDataEvent != null)
			{
				IReaderReadDataEventArgs args = new IReaderReadDataEventArgs(bytesRead, data, barcodeType, readerContainsItems);
				args.ReaderDataReturnType = Enum_ReaderDataReturnType.Binary;
				
				//
				// Pass back the data to the core read manager (the core of the system).
				//
				try
				{
					// Handler exceptions are swallowed so a faulty subscriber cannot stop the
					// polling loop.
					_ReaderReadDataEvent(this, args);
				}
				catch
				{
				}
			}
		}
		#endregion

		#region OnReaderStatusEvent
		private void OnReaderStatusEvent()
		{
			if (ReaderStatusEventIgnore) return;
			if (_ReaderStatusEvent != null) 
			{
				IReaderStatusEventArgs args = new IReaderStatusEventArgs(_ReaderStatus);
				try
				{
					//
					// Send a status event to someone who wants to know our status.
					//
					_ReaderStatusEvent(this, args);
				}
				catch
				{
				}
			}
		}
		#endregion
	
		#region OnReaderSettingsChangedEvent
		private void OnReaderSettingsChangedEvent()
		{
			if (ReaderSettingsChangedEventIgnore) return;
			if (_ReaderSettingsChangedEvent != null) 
			{
				IReaderSettingsChangedEventArgs args = new IReaderSettingsChangedEventArgs(_ReaderSettings);
				try
				{
					//
					// Send a setting changed event to someone who wants to know our setting values.
					//
					_ReaderSettingsChangedEvent(this, args);
				}
				catch
				{
				}
			}
		}
		#endregion

		#region _ReadManager_ReaderCommandEvent
		private void _ReadManager_ReaderCommandEvent(object sender, IReaderCommandEventArgs e)
		{
			// if the target is not handled by this reader
			if ((e.ReaderID.Count > 0) && (!e.ReaderID.Contains(this.ReaderID))) return;

			// clear, if we need anything it is set from the calls below
			ScanManagerMessage = "";

			// assume error
			Enum_ReaderResponses readerResponse = Enum_ReaderResponses.Fail;
			// default to no change
			Enum_ReaderCommand[] readerAvailableCommands = new Enum_ReaderCommand[0];
			// default to no change
			string[] readerAttachedIDs = new string[0];

			//
			// Perform the 'Text' commands.
			//
			switch (e.ReaderCommand)
			{
				//
				// Get a list of attached reader IDs.
				//
				case Enum_ReaderCommand.AttachedReaderIDs:
					// only 'this' reader is attached
					readerAttachedIDs = this.AttachedReaderIDs;
					readerResponse = Enum_ReaderResponses.Success;
					break;

				//
				// Show status.
				//
				case Enum_ReaderCommand.Ping:
					// Status needs no action. ReaderStatus goes back in the response below.
					readerResponse = Enum_ReaderResponses.Success;
					break;

				//
				// Configuration.
				//
				case Enum_ReaderCommand.SupportedCommands:
                    // this is a special case of a command that enables/disables commands
                    readerAvailableCommands = new Enum_ReaderCommand[]{ Enum_ReaderCommand.AttachedReaderIDs
                            , Enum_ReaderCommand.Ping
                            , Enum_ReaderCommand.SupportedCommands
                            , Enum_ReaderCommand.ShowSettings
                            , Enum_ReaderCommand.Start 
                            , Enum_ReaderCommand.Stop
                            , Enum_ReaderCommand.Terminate};
                    readerAttachedIDs = this.AttachedReaderIDs;
					readerResponse = Enum_ReaderResponses.Success;

					break;
					
				//
				// Show settings.
				//
				case Enum_ReaderCommand.ShowSettings:
					// take action?
					if (this.ReaderShowSettings())
					{
						// ok
						readerResponse = Enum_ReaderResponses.OK;
						// tell anyone who wants to know that the settings have changed
						this.OnReaderSettingsChangedEvent();
					}
					else
					{
						readerResponse = Enum_ReaderResponses.Ignore;
					}
					break;
					
				//
				// Start.
				//
				case Enum_ReaderCommand.Start:
					// take action?
					if (this.ReaderStart())
					{
						// ok
						readerResponse = Enum_ReaderResponses.Success;
					}
					else 
					{
						// failed
						readerResponse = Enum_ReaderResponses.Fail;
					}
					break;
					
				//
				// Stop.
				//
				case Enum_ReaderCommand.Stop:
					// take action?
					if (this.ReaderStop())
					{
						// ok
						readerResponse = Enum_ReaderResponses.Success;
					}
					else 
					{
						// failed
						readerResponse = Enum_ReaderResponses.Fail;
					}
					break;
					
				//
				// Complete.
				//
				case Enum_ReaderCommand.Terminate:
					// The response below is still added after disposal. It only reads fields that
					// Dispose leaves intact.
					this.Dispose();
					readerResponse = Enum_ReaderResponses.Success;
					break;
			}
			//
			// Let the requestor know the results and some information about us.
			//
			e.AddRespondingReader(new ReaderResponse(ReaderSourceObject
													, ReaderName
													, this.ReaderID
													, ReaderStatus
													, ReaderType
													, ReaderPortIDs
													, readerResponse
													, ScanManagerMessage
													, this.ConfigurationNames
													, readerAvailableCommands
													, readerAttachedIDs
													));
		}
		#endregion

		#region IReader Members
		#region ReadManager
		public IReadManager ReadManager
		{
			get
			{
				return _ReadManager;
			}
		}
		#endregion
		#endregion
		
		#region IReaderInfo Members

		#region ReaderSourceObject
		public Enum_ReaderSourceObject ReaderSourceObject
		{
			get 
			{
				return _ReaderSourceObject;
			}
		}
		#endregion
		#region ReaderName
		public string ReaderName
		{
			get
			{
				return _ReaderName;
			}
			set
			{
			}
		}
		#endregion
		#region ReaderID
		public virtual string ReaderID
		{
			get 
			{
				return _ReaderID;
			}
		}
		#endregion
		#region ReaderStatus
		public Enum_ReaderStatus ReaderStatus
		{
			get 
			{
				return _ReaderStatus;
			}
		}
		#endregion
		#region ReaderType
		public Enum_ReaderType ReaderType
		{
			get 
			{
				return _ReaderType;
			}
		}
		#endregion
		#region ReaderPortIDs
		public string[] ReaderPortIDs
		{
			get
			{
				return _ReaderPortIDs;
			}
		}
		#endregion
		#region ConfigurationNames
		public string[] ConfigurationNames
		{
			get
			{
				return _ConfigurationNames;
			}

		}
		#endregion
		#region AttachedReaderIDs
		public string[] AttachedReaderIDs
		{
			get
			{
				return new string[]{this.ReaderID};
			}
		}
		#endregion

		#endregion

		#region IReaderCommands Members

		#region ReaderStart
		public bool ReaderStart()
		{
			bool readerStarted = false;
			// No name, then no comm port so
			// No smart card, then nothing to do.
			try
			{
				// The port is only opened when it is closed. A port changed in settings while the
				// port is open takes effect after a stop and start.
				if (!string.IsNullOrEmpty(ReaderName)
					&& (_SmartcardManagerSerial != null))
				{
					if (_Timer != null)
					{
						if (!_SmartcardManagerSerial.IsOpen)
						{
							// use saved port
							_SmartcardManagerSerial.PortName = ReaderPort;
							// start
							_SmartcardManagerSerial.Open();
						}

						// start the search as a consequence of this
						_Timer.StartTimer();
					}

					// ok
					_ReaderStatus = Enum_ReaderStatus.Reading;
					// Status is set to Reading and the event is raised only on success. An
					// exception from Open returns false and leaves status unchanged.
					readerStarted = true;
					// Tell anyone who wants to know, what the status is
					OnReaderStatusEvent();
				}
			}
			catch (Exception)
			{
			}
			return readerStarted;
		}
		#endregion
		#region ReaderStop
		public bool ReaderStop()
		{
			if ((_Timer != null)
				&& (_SmartcardManagerSerial != null))
			{
				// stop the search as a consequence of this
				_SmartcardManagerSerial.Close();
				_Timer.StopTimer();
			}
			//
			// Stop the operations.
			//
			_ReaderStatus = Enum_ReaderStatus.Initialized;
			// Tell anyone who wants to know, what the status is
			OnReaderStatusEvent();

			return true;
		}
		#endregion
		#region ReaderReset
		public bool ReaderReset()
		{
			return true;
		}
		#endregion
		#region ReaderShowSettings

		public bool ReaderShowSettings()
		{
			bool settingsChanged = false;
			// frm
			frmSettings frm = new frmSettings();

			// type
			String[] arrayPorts = SerialPort.GetPortNames();
			// Sorting gives the user a stable order, e.g. COM1, COM3, COM4.
			Array.Sort(arrayPorts);
			frm.SmartCardSerialPorts = arrayPorts;
			frm.SmartCardSerialPort = ReaderPort;

			// show
			if (frm.ShowDialog() == DialogResult.OK)
			{
				// ReaderPort only changes on OK. An empty choice is ignored by the ReaderPort
				// setter.
				ReaderPort = frm.SmartCardSerialPort;
				settingsChanged = true;
			}
			return settingsChanged;
		}
		#endregion

		#endregion

		#region IReaderSettings Members

		#region _ReaderSettings
		private IDictionary<string, string> _ReaderSettings = new Dictionary<string, string>();
		#endregion

		#region ReaderSettingsGet
		/// <summary>
		/// The current port and interval are written into the shared dictionary before it is
		/// returned, so callers always see live values. Any other keys the caller stored are kept.
		/// </summary>
		public IDictionary<string, string> ReaderSettingsGet()
		{
			if (!_ReaderSettings.ContainsKey(Setting_Port))
			{
				_ReaderSettings.Add(Setting_Port, ReaderPort);
			}
			else
			{
				_ReaderSettings[Setting_Port] = ReaderPort;
			}
			if (!_ReaderSettings.ContainsKey(Setting_ReadInterval_Milliseconds))
			{
				_ReaderSettings.Add(Setting_ReadInterval_Milliseconds, _ReaderInterval_Milliseconds.ToString());
			}
			else
			{
				_ReaderSettings[Setting_ReadInterval_Milliseconds] = _ReaderInterval_Milliseconds.ToString();
			}
			
			return _ReaderSettings;
		}
		#endregion
		#region _ReaderInterval_Milliseconds
		private int _ReaderInterval_Milliseconds = 1000;
		#endregion
		#region ReaderSettingsSet
		public void ReaderSettingsSet(IDictionary<string, string> value)
		{
			//
			// Save the new settings.
			//
			_ReaderSettings = value;
			//
			// Read them back so that we make sure the correct values are saved for the keys we use.
			//
			if (_ReaderSettings.ContainsKey(Setting_Port))
			{
				ReaderPort = _ReaderSettings[Setting_Port];
			}
			if (_ReaderSettings.ContainsKey(Setting_ReadInterval_Milliseconds))
			{
				string s = _ReaderSettings[Setting_ReadInterval_Milliseconds];
				if (!string.IsNullOrEmpty(s))
				{
					try
					{
						int interval = int.Parse(s);
						// Only 1 to 59999 ms is accepted. For example, "0" or "60000" keeps the
						// previous interval, which starts at 1000.
						if ((interval > 0) && (interval < 60000))
						{
							_ReaderInterval_Milliseconds = interval;
						}
						// The timer is updated even when the value was rejected, so it always
						// matches the kept interval. A non-numeric string throws in Parse and
						// skips this step.
						if (_Timer != null)
						{
							_Timer.IntervalMilliseconds = _ReaderInterval_Milliseconds;
						}
					}
					catch
					{
					}
				}
			}
		}
		#endregion
		#endregion

		#region IReaderEvents Members

		#region ReaderReadDataEvent
		public event IReaderReadDataEventHandler ReaderReadDataEvent
		{
			add
			{
				_ReaderReadDataEvent = (IReaderReadDataEventHandler)Delegate.Combine(_ReaderReadDataEvent, value);
			}
			remove
			{
				_ReaderReadDataEvent = (IReaderReadDataEventHandler)Delegate.Remove(_ReaderReadDataEvent, value);
			}
		}
		private IReaderReadDataEventHandler _ReaderReadDataEvent;
		#endregion
		#region ReaderReadDataEventIgnore
		private bool _ReaderReadDataEventIgnore = false;
		public bool ReaderReadDataEventIgnore
		{
			get
			{
				return _ReaderReadDataEventIgnore;
			}
			set
			{
				_ReaderReadDataEventIgnore = value;
			}
		}
		#endregion

		#region ReaderSettingsChangedEvent
		public event IReaderSettingsChangedEventHandler ReaderSettingsChangedEvent
		{
			add
			{
				_ReaderSettingsChangedEvent = (IReaderSettingsChangedEventHandler)Delegate.Combine(_ReaderSettingsChangedEvent, value);
			}
			remove
			{
				_ReaderSettingsChangedEvent = (IReaderSettingsChangedEventHandler)Delegate.Remove(_ReaderSettingsChangedEvent, value);
			}
		}
		private IReaderSettingsChangedEventHandler _ReaderSettingsChangedEvent;
		#endregion
		#region ReaderSettingsChangedEventIgnore
		private bool _ReaderSettingsChangedEventIgnore = false;
		public bool ReaderSettingsChangedEventIgnore 
		{
			get
			{
				return _ReaderSettingsChangedEventIgnore;
			}
			set
			{
				_ReaderSettingsChangedEventIgnore = value;
			}
		}
		#endregion

		#region ReaderStatusEvent
		public event IReaderStatusEventHandler ReaderStatusEvent
		{
			add
			{
				_ReaderStatusEvent = (IReaderStatusEventHandler)Delegate.Combine(_ReaderStatusEvent, value);
			}
			remove
			{
				_ReaderStatusEvent = (IReaderStatusEventHandler)Delegate.Remove(_ReaderStatusEvent, value);
			}
		}
		private IReaderStatusEventHandler _ReaderStatusEvent;
		#endregion
		#region ReaderStatusEventIgnore
		private bool _ReaderStatusEventIgnore = false;
		public bool ReaderStatusEventIgnore 
		{
			get
			{
				return _ReaderStatusEventIgnore;
			}
			set
			{
				_ReaderStatusEventIgnore = value;
			}
		}
		#endregion

		#region ReaderDeviceAdded
		public event IReaderDeviceAddedEventHandler ReaderDeviceAdded
		{
			add
			{
				_ReaderDeviceAdded = (IReaderDeviceAddedEventHandler)Delegate.Combine(_ReaderDeviceAdded, value);
			}
			remove
			{
				_ReaderDeviceAdded = (IReaderDeviceAddedEventHandler)Delegate.Remove(_ReaderDeviceAdded, value);
			}
		}
		private IReaderDeviceAddedEventHandler _ReaderDeviceAdded;
		#endregion
		#region ReaderDeviceAddedIgnore
		private bool _ReaderDeviceAddedIgnore = false;
		public bool ReaderDeviceAddedIgnore
		{
			get
			{
				return _ReaderDeviceAddedIgnore;
			}
			set
			{
				_ReaderDeviceAddedIgnore = value;
			}
		}
		#endregion

		#endregion
		#region private
		private Enum_ReaderSourceObject _ReaderSourceObject = Enum_ReaderSourceObject.SmartCardSerial;
		private string _ReaderName = "SmartCard Serial";
		private string _ReaderID = Guid.NewGuid().ToString();
		private Enum_ReaderStatus _ReaderStatus;
		private Enum_ReaderType _ReaderType = Enum_ReaderType.SmartCard;
		private string[] _ReaderPortIDs = new string[]{};
		private IReadManager _ReadManager;
		private string[] _ConfigurationNames = new string[]{""};

		#endregion

		#region Dispose

		#region Dispose Members
		public void Dispose()
		{
			try
			{
				if (_Timer != null)
				{
					// ReaderStop must run while _Timer is still set, or its null check would skip
					// closing the port. Nulling the fields makes a second Dispose do nothing.
					this.ReaderStop();
					_Timer.Tick -= new Elledor.Smartcard.MyTimerTickEventHandler(_Timer_Tick);
					_Timer.StopTimer();
					_Timer = null;
				}
				if (_ReadManager != null)
				{
					_ReadManager.ReaderCommandEvent -= new IReaderCommandEventHandler(_ReadManager_ReaderCommandEvent);
					_ReadManager = null;
				}
			}
			catch
			{
			}
		}
		#endregion

		#endregion

		#region IReaderRequestRead Members

		#region RequestRead
		public void RequestRead()
		{
			// by default request personnel card
			RequestRead("PersonnelBC");
		}
		#endregion
		#region RequestReadCancel
		public void RequestReadCancel()
		{
		}
		#endregion
		#endregion

		#region IReaderContainerContains Members
		#region ContainerItemsReadAll
		private bool _ContainerItemsReadAll = false;
		public bool ContainerItemsReadAll
		{
			get { return _ContainerItemsReadAll; }
			set { _ContainerItemsReadAll = value; }
		}
		#endregion

		#region ContainerItemSelections
		public string[] ContainerItemSelections()
		{
			return new string[] { "PersonnelBC", "MedicalBC" };
		}
		#endregion
		#region ContainerItemPriority
		/// <summary>
		/// Only element 0 is consulted by the timer tick.
		/// </summary>
		public string[] _ContainerItemPriority;
		public string[] ContainerItemPriority
		{
			get { return _ContainerItemPriority; }
			set { _ContainerItemPriority = value; }
		}
		#endregion

		#region RequestRead
		/// <summary>
		/// This shares the once-per-card marker with the timer. A card read here is not read again
		/// by polling until it is removed. No LED or beep is given on this path.
		/// </summary>
		public void RequestRead(string containerItem)
		{
			Elledor.Smartcard.CardType cardType = Elledor.Smartcard.CardType.UNKNOWN;
			if (!string.IsNullOrEmpty(ReaderName) && (_SmartcardManagerSerial != null))
			{
				// check if there is a card present
				if (_SmartcardManagerSerial.IsCardPresent(out cardType))
				{
					// by default
					Elledor.Smartcard.CardContainer cardContainer = Elledor.Smartcard.CardContainer.General;
					// if medical is specifically requested
					if (containerItem.Equals("MedicalBC"))
					{
						cardContainer = Elledor.Smartcard.CardContainer.Medical;
					}
						
					// get the connection for this inserted card
					Elledor.Smartcard.ISerialConnection card = _SmartcardManagerSerial.GetConnection(cardType);
					// returnable items list
					CardContainer readerContainsItem = (CardContainer)card.ContainerItems();

					// read
					byte[] data = null;
					if (card.ReadData(cardContainer, out data) == Elledor.Smartcard.SmartcardResult.Success)
					{
						if (data != null)
						{
							if (!_Timer_TickLastHashCode.Equals(data.GetHashCode()))
							{
								_Timer_TickLastHashCode = data.GetHashCode();
								// barcode source is truley unknown here, so default to something
								OnReaderReadDataEvent(data.Length, data, "SmartCard", readerContainsItem);
								// done
								return;
							}
						}
					}
				}
				else
				{
					// allow for continuous reads
					_Timer_TickLastHashCode = int.MinValue;
				}
			}
		}
		#endregion
		#region ContainerReturnAvailableItems
		private bool _ContainerReturnAvailableItems = false;
		public bool ContainerReturnAvailableItems
		{
			get { return _ContainerReturnAvailableItems; }
			set { _ContainerReturnAvailableItems = value; }
		}
		#endregion
		#endregion

		#region IReaderInfo Members

		public string ReaderSettingsLabel
		{
			get { return "SmartCard Serial"; }
		}

		#endregion

	}
}
