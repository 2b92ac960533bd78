/*
 * Exposes the GRACE connections to WCF clients through one shared service instance. The
 * constructor publishes that instance as Global, which GraceConnection uses to push device changes
 * and text messages. Init registers the caller's callback channel and replays the state of every
 * known device to it. Send parses a string and passes it to GraceInterfaceService. The Notify
 * methods send to every registered callback and drop any callback whose call fails. GlobalLock
 * provides the shared lock object.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.Linq;

namespace Elledor.App.GraceInterface
{
    /// <summary>
    /// Single means one instance and one Callbacks list serve all clients; Multiple lets calls run
    /// at once, which is why Init and Send take GlobalLock.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class ServiceCommandInterface : IGraceConnection
    {
        public static ServiceCommandInterface Global { get; private set; }
        private List<ICallbacks> Callbacks = new List<ICallbacks>();

        public ServiceCommandInterface()
        {
            Global = this;
        }

        /// <summary>
        /// A client that calls Init twice is added twice and gets each notification twice. Any
        /// exception becomes a FaultException whose text starts with the exception type name, so
        /// the client can see it.
        /// </summary>
        public void Init()
        {
            try
            {
                lock (GlobalLock.Object)
                {
                    var callback = OperationContext.Current.GetCallbackChannel<ICallbacks>();
                    Callbacks.Add(callback);
                    foreach (var conn in GraceInterfaceService.Global.connections)
                        foreach (var device in conn.Devices)
                        {
                            callback.DeviceStateChanged(device.CreateUpdate().ToString(SaveOptions.DisableFormatting));
                        }
                }
            }
            catch (Exception ex)
            {
                throw new FaultException("[" + ex.GetType().Name + "] " + ex.Message);
            }

        }

        public void KeepAlive()
        {
            // Just to keep the connection alive
        }

        public void Send(string message)
        {
            try
            {
                lock (GlobalLock.Object)
                {
                    GraceInterfaceService.Global.SendMessage(XElement.Parse(message));
                }
            }
            catch (Exception ex)
            {
                throw new FaultException("[" + ex.GetType().Name + "] " + ex.Message);
            }
        }

        /// <summary>
        /// Failing callbacks are collected and removed after the loop, because removing from a List
        /// during foreach throws InvalidOperationException.
        /// </summary>
        public void NotifyDeviceStateChanged(string state)
        {
            var dead = new List<ICallbacks>();
            foreach (var callback in Callbacks)
            {
                try
                {
                    callback.DeviceStateChanged(state);
                }
                catch (Exception ex)
                {
                    GraceInterfaceService.Global.EventLog.WriteEntry("NotifyDeviceStateChanged Error during client callback: [" + ex.GetType().Name + "] " + ex.Message + " State: [" + state + "]", System.Diagnostics.EventLogEntryType.Error);
                    dead.Add(callback);
                }
            }
            foreach (var callback in dead)
                Callbacks.Remove(callback);
        }

        public void NotifyBroadcastMessage(string message)
        {
            var dead = new List<ICallbacks>();
            foreach (var callback in Callbacks)
            {
                try
                {
                    callback.BroadcastMessage(message);
                }
                catch (Exception ex)
                {
                    GraceInterfaceService.Global.EventLog.WriteEntry("NotifyBroadcastMessage Error during client callback: [" + ex.GetType().Name + "] " + ex.Message + " Message: [" + message + "]", System.Diagnostics.EventLogEntryType.Error);
                    dead.Add(callback);
                }
            }
            foreach (var callback in dead)
                Callbacks.Remove(callback);
        }
    }

    /// <summary>
    /// Init and Send hold this lock while they use GraceInterfaceService.Global.
    /// </summary>
    public static class GlobalLock
    {
        public static object Object = new Object();
        internal static System.Diagnostics.TraceSource TraceSource = new System.Diagnostics.TraceSource("ELLEDOR.Sockets", System.Diagnostics.SourceLevels.All);
    }
}
