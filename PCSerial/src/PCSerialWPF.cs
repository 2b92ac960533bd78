/*
 * Provides a variant of the serial reader whose settings dialog is the PcSerial window, shown
 * through Show() with a nullable bool result. The base class's ShowSettings, command handler and
 * Dispose are re-declared here. The constructor swaps the base command handler for this class's
 * copy, because the base handler's call to ReaderShowSettings binds to the base method, which
 * opens the Forms dialog. Dispose(bool) is overridden so it detaches the handler this class
 * subscribed, not the base one.
 */
namespace Elledor.Scanner.Reader {
using System;
using System.Windows.Forms;
using Elledor.Scanner.Reader.ReaderPCExt;

    public class PCSerialWPF : PCSerial 
    {
        public PCSerialWPF(IReadManager readManager) : base(readManager)
        {
            // The base constructor has already subscribed the base handler and raised the status
            // event; the handler is swapped here so that every later command goes through this
            // class.
            _ReadManager.ReaderCommandEvent -= base._ReadManager_ReaderCommandEvent;
            _ReadManager.ReaderCommandEvent += new IReaderCommandEventHandler(this._ReadManager_ReaderCommandEvent);
        }



        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Inside this class, the handler name resolves to this class's private method, so this is
        /// the subscription that actually gets removed. The rest follows the base steps: stop
        /// scanners, then release PortScanner.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose finds the port already released and does nothing.
            if (PortScanner == null)
                return;
            if (disposing)
            {
                _ReadManager.ReaderCommandEvent -= _ReadManager_ReaderCommandEvent;
                _ReadManager = null;
                ReaderStop();
            }
            else
            {
                if (null != _scanner) { ReaderStop(true); }
                ScanManagerMessage = "Device Stopped"; _ReaderStatus = Enum_ReaderStatus.UnInitialized;
            }
            PortScanner.SerialPortEvent -= PCSerial_SerialPortEvent;
            PortScanner.Dispose();
            PortScanner = null;
        }
        /// <summary>
        /// Follows the same stop, dialog and restart sequence as the base method, with the PcSerial
        /// window built from the live settings dictionary.
        /// </summary>
        public bool ReaderShowSettings()
        {
            bool val = false;
            bool readerStarted = (null != _scanner);
            if (readerStarted)
            {
                ReaderStop(true);
            }
            PcSerial settingsDialog = new PcSerial(_ReaderSettings);
            bool? dialogResult = settingsDialog.Show();
            // A null or false result leaves the configuration names untouched, so the method
            // returns false and the host reports Cancel.
            if (dialogResult != null) { if (((bool)dialogResult) && ((bool)dialogResult)) { LoadConfigurationNames(); val = true; } }
            if (readerStarted && !ReaderStart())
            {
                _ReaderStatus = Enum_ReaderStatus.UnInitialized; OnReaderStatusEvent();
            }
            return val;
        }
        #region Read Commands
        /// <summary>
        /// This repeats the base dispatch, but its ShowSettings case calls this class's
        /// ReaderShowSettings. Responses for ShowSettings are OK or Cancel, and start and stop give
        /// Success or Fail.
        /// </summary>
        private void _ReadManager_ReaderCommandEvent(object sender, IReaderCommandEventArgs e)
        {
            if ((e.ReaderID.Count > 0) && (!e.ReaderID.Contains(_ReaderID))) return;
            ScanManagerMessage = string.Empty;
            Enum_ReaderResponses ReaderResponse = Enum_ReaderResponses.None;
            Enum_ReaderCommand[] SuportedCommands = new Enum_ReaderCommand[] { };
            string[] AttachedReaderID = new string[] { };
            switch (e.ReaderCommand)
            {
                case Enum_ReaderCommand.AttachedReaderIDs:
                    {
                        AttachedReaderID = this.AttachedReaderIDs;
                        ReaderResponse = Enum_ReaderResponses.Success;
                    }
                    break;
                case Enum_ReaderCommand.Ping:
                    {
                        ReaderResponse = Enum_ReaderResponses.Success;
                    }
                    break;
                case Enum_ReaderCommand.SupportedCommands:
                    {
                        SuportedCommands = new Enum_ReaderCommand[]{
                            Enum_ReaderCommand.SupportedCommands,
                            Enum_ReaderCommand.Ping,
                            Enum_ReaderCommand.Terminate, 
                            Enum_ReaderCommand.Start, 
                            Enum_ReaderCommand.Stop, 
                            Enum_ReaderCommand.ShowSettings,
                        };
                        AttachedReaderID = this.AttachedReaderIDs;
                        ReaderResponse = Enum_ReaderResponses.Success;
                    }
                    break;
                case Enum_ReaderCommand.ShowSettings:
                    {
                        if (this.ReaderShowSettings())
                        {
                            ReaderResponse = Enum_ReaderResponses.OK;
                            OnReaderSettingsChangedEvent();
                        }
                        else
                        {
                            ReaderResponse = Enum_ReaderResponses.Cancel;
                        }
                    }
                    break;
                case Enum_ReaderCommand.Start:
                    {
                        if (this.ReaderStart())
                        {
                            ReaderResponse = Enum_ReaderResponses.Success;
                        }
                        else
                        {
                            ReaderResponse = Enum_ReaderResponses.Fail;
                        }
                    }
                    break;
                case Enum_ReaderCommand.Stop:
                    {
                        if (this.ReaderStop())
                        {
                            ReaderResponse = Enum_ReaderResponses.Success;
                        }
                        else
                        {
                            ReaderResponse = Enum_ReaderResponses.Fail;
                        }
                    }
                    break;
                case Enum_ReaderCommand.Terminate:
                    {
                        this.Dispose();
                        ReaderResponse = Enum_ReaderResponses.Success;
                    }
                    break;
            }
            e.AddRespondingReader(new Elledor.Scanner.Reader.ReaderResponse(this._ReaderSourceObject, this._ReaderName, this._ReaderID,
                this._ReaderStatus, this._ReaderType, ReaderPortIDs, ReaderResponse, ScanManagerMessage,
                    this._ConfigurationNames, SuportedCommands, AttachedReaderID));
        }
        #endregion
    }
}
