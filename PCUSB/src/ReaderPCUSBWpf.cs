/*
 * Adapts the PCUSB reader for WPF hosts: it swaps in its own handler for read-manager commands,
 * shows the PcUsb settings dialog around a stop and restart of the reader, and tears down its
 * watcher and subscriptions on dispose. Each command is filtered by reader ID, handled, and
 * answered by adding a ReaderResponse to the event arguments.
 */
namespace Elledor.Scanner.Reader
{
    using System;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Management;
    using Elledor.Scanner.Reader.ReaderPCExt;

    /// <summary>
    /// EXE|DLL Class.
    /// </summary>
    public class ReaderPCUSBWpf : PCUSB
    {
        public ReaderPCUSBWpf()
            : base()
        {
        }
        public ReaderPCUSBWpf(IReadManager readManager)
            : base(readManager)
        {
            // Unhooks the base class handler and hooks this class's handler, so commands are
            // answered here with this class's own handling.
            _ReadManager.ReaderCommandEvent -= base._ReadManager_ReaderCommandEvent;
            _ReadManager.ReaderCommandEvent += _ReadManager_ReaderCommandEvent;
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The teardown in the try block runs whether or not disposing is true; a single catch
        /// covers it, so a failure partway leaves the later steps undone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The reader is stopped before its watcher and command subscription are removed.
                ReaderStop();

                System.Windows.Forms.Application.ApplicationExit -= Application_ApplicationExit;
                // Getting Rid of device change notification
                if (_mgtEvtWatcher != null)
                {
                    // A failing Stop is ignored so the handler is still detached and the watcher
                    // disposed.
                    try { _mgtEvtWatcher.Stop(); }
                    catch { }
                    _mgtEvtWatcher.EventArrived -= new EventArrivedEventHandler(_mgtEvtWatcher_EventArrived);
                    _mgtEvtWatcher.Dispose();
                }
                _mgtEvtWatcher = null;
                // END - Getting Rid of device change notification
                if (_ReadManager != null)
                    _ReadManager.ReaderCommandEvent -= _ReadManager_ReaderCommandEvent;
                _ReadManager = null;
                _confManager = null;
            }
            catch { }

            // Managed references are cleared only on an explicit Dispose.
            if (disposing)
            {
                // Cleanup any managed resources that should be disposed
                if (lastAttachedDevices != null) lastAttachedDevices.Clear();
                lastAttachedDevices = null; 
                _scanner = null;
                ScanManagerMessage = null;
                ScannerID = null;
            }

        }

        /// <summary>
        /// Stops a running reader while the dialog is open and restarts it afterwards; a failed
        /// restart raises the status event, with UnInitialized unless ReaderStart set Failed. It
        /// returns true only when the dialog ends with DialogResult true, and the configuration
        /// names are reloaded only then.
        /// </summary>
        public Boolean ReaderShowSettings()
        {
            Boolean ret = false;
            // A non-null scanner is taken to mean the reader is running and must be restarted
            // after the dialog.
            bool readerWasStarted = (_scanner != null);
            if (readerWasStarted)
            {
                ReaderStop(true);
            }
            ReaderPCUSBWpf ReaderDev = new ReaderPCUSBWpf();

            // Open a Dialog to select the device name and protocol and set the connected devices
            PcUsb settings = new PcUsb (_ReaderSettings);
            Nullable<Boolean> dlgRet = settings.Show();

            // Return true if the updating started
            if (dlgRet.HasValue)
            {
                if (dlgRet.GetValueOrDefault() && dlgRet.HasValue)
                {
                    ret = true;
                    // Reloads the configuration names only after an accepted dialog, so they match
                    // the settings just saved.
                    LoadConfigurationNames();
                }
            }

            // Mop Up
            ReaderDev.Dispose();
            ReaderDev = null;
            // Restarting the Reader if it was live
            if (readerWasStarted && !ReaderStart())
            {
                if (_ReaderStatus == Enum_ReaderStatus.Started) { _ReaderStatus = Enum_ReaderStatus.UnInitialized; }
                OnReaderStatusEvent();
            }

            return ret;
        }
        /// <summary>
        /// Hides the base handler with new; the constructor wiring decides which handler receives
        /// the events.
        /// </summary>
        protected new void _ReadManager_ReaderCommandEvent(object sender, IReaderCommandEventArgs e)
        {
            // An empty ReaderID list addresses every reader; otherwise only readers whose ID is
            // listed respond.
            if (e.ReaderID.Count > 0 &&
                !e.ReaderID.Contains(_ReaderID))
                return;

            ScanManagerMessage = string.Empty;
            // Commands without a case here keep Fail and empty lists in the response.
            Enum_ReaderResponses readerReturn = Enum_ReaderResponses.Fail;
            Enum_ReaderCommand[] commandList = new Enum_ReaderCommand[] { };
            String[] readerList = new string[] { };

            switch (e.ReaderCommand)
            {
                case Enum_ReaderCommand.AttachedReaderIDs:
                    // return the list of readers
                    readerList = AttachedReaderIDs;
                    readerReturn = Enum_ReaderResponses.Success;
                    break;
                case Enum_ReaderCommand.Ping:
                    readerReturn = Enum_ReaderResponses.Success;
                    break;
                case Enum_ReaderCommand.SupportedCommands:
                    // return the list of readers
                    commandList = new Enum_ReaderCommand[]
                    {
                        Enum_ReaderCommand.SupportedCommands,
                        Enum_ReaderCommand.Ping,
                        Enum_ReaderCommand.Terminate,
                        Enum_ReaderCommand.Start,
                        Enum_ReaderCommand.Stop,
                        Enum_ReaderCommand.ShowSettings
                    };
                    readerList = AttachedReaderIDs;
                    readerReturn = Enum_ReaderResponses.Success;
                    break;
                // An accepted dialog answers OK and raises the settings-changed event, while a
                // cancelled one answers Cancel.
                case Enum_ReaderCommand.ShowSettings:
                    if (ReaderShowSettings())
                    {
                        readerReturn = Enum_ReaderResponses.OK;
                        OnReaderSettingsChangedEvent();
                    }
                    else
                    {
                        readerReturn = Enum_ReaderResponses.Cancel;
                    }
                    break;
                case Enum_ReaderCommand.Start:
                    if (ReaderStart())
                    {
                        readerReturn = Enum_ReaderResponses.Success;
                    }
                    else
                    {
                        readerReturn = Enum_ReaderResponses.Fail;
                    }
                    break;
                case Enum_ReaderCommand.Stop:
                    if (ReaderStop())
                    {
                        readerReturn = Enum_ReaderResponses.Success;
                    }
                    else
                    {
                        readerReturn = Enum_ReaderResponses.Fail;
                    }
                    break;
                case Enum_ReaderCommand.Terminate:
                    // Dispose clears the read manager and several fields, but the response below
                    // is still added with whatever values remain.
                    Dispose();
                    readerReturn = Enum_ReaderResponses.Success;
                    break;
            }
            // Add my response to the Command Args Collection
            e.AddRespondingReader(new ReaderResponse(_ReaderSourceObject, _ReaderName, _ReaderID, _ReaderStatus, _ReaderType, ReaderPortIDs, readerReturn, ScanManagerMessage, _ConfigurationNames, commandList, readerList));

        }

    } // CLASS
} // NAMESPACE
