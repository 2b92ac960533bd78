/*
 * Connects a ReaderManager to parsing and to a keyed set of scan destinations. Register subscribes
 * to the manager's device-added and read-data events. Each read is then shaped into a
 * ReadParserInput, parsed by this handler's own ReadParserManager and passed to the subclass's
 * OnDataParsed. Attach and Detach maintain the destination map under a lock, and subclasses can
 * refuse through the OnDestination hooks. A ReaderManager must be set before Register, Unregister,
 * ShowSettings or ReloadReaderSourceObject.
 */
using System;
using System.Collections.Generic;

using Elledor.App.Common.Validate.Interfaces;
using Elledor.Common.ReadParsing;
using Elledor.Scanner.Reader;

namespace Elledor.Common.ScanHandling
{
	public abstract class ScanHandler : IIdentityEqualityComparer<Byte[]>
	{
		private ReaderManager _mgr;
		/// <summary>
		/// Keyed by ScanDestinationID, and also used as the lock for Attach and Detach.
		/// </summary>
		private Dictionary<String, IScanDestination> _dests = new Dictionary<String, IScanDestination>();
		private ReadParserManager _parserMgr = new ReadParserManager();
		private readonly IdentityComparer idcmp = new IdentityComparer();

		protected ScanHandler() { }
		protected ScanHandler(ReaderManager manager)
		{
			this._mgr = manager;
		}

		public Boolean IgnoreScans { get; set; }
		public ReaderManager ReaderManager
		{
			get { return this._mgr; }
			set
			{
				// Swapping managers while registered would leave this handler subscribed to the
				// old manager's events.
				if (this.IsRegistered) {
					throw new InvalidOperationException("The ReaderManager cannot be changed until the ScanHandler is unregistered.");
				}
				if (this.ReaderManager != value) {
					this._mgr = value;
				}
			}
		}
		public Boolean IsRegistered { get; private set; }
		public ReadParserManager ParserManager
		{
			get { return this._parserMgr; }
		}

		public void ReloadReaderSourceObject(Enum_ReaderSourceObject source)
		{
			if (this._mgr == null) {
				throw new InvalidOperationException("A ReaderManager has not been set for this ScanHandler!");
			}
			// Settings are captured before the reader is terminated and restored after it is
			// reloaded, so a reload keeps its configuration. Null or empty settings are not
			// reapplied.
			IDictionary<String, String> readerSettings = this._mgr.ReaderSettingsGet(source);
			this._mgr.ReaderStop(source);
			this._mgr.ReaderTerminate(source);
			this._mgr.ReaderLoad(source);
			if (readerSettings != null && readerSettings.Count > 0) {
				this._mgr.ReaderSettingsSet(source, readerSettings);
			}
			this._mgr.ReaderStart(source);
		}
		public void ShowSettings(Enum_ReaderSourceObject src)
		{
			if (this._mgr == null) {
				throw new InvalidOperationException("A ReaderManager has not been set for this ScanHandler!");
			}
			this._mgr.ReaderShowSettings(src);
		}

		public Boolean Attach(IScanDestination destination)
		{
			lock (this._dests) {
				// A destination that is already flagged attached, or whose ID is already present,
				// gets false. Otherwise the result is false only if the hook refused.
				if (!destination.IsAttached && !this._dests.ContainsKey(destination.ScanDestinationID)) {
					if (this.OnDestinationAttached(destination)) {
						destination.IsAttached = true;
						this._dests[destination.ScanDestinationID] = destination;
					}
					return destination.IsAttached;
				}
			}
			return false;
		}
		protected virtual Boolean OnDestinationAttached(IScanDestination d) { return true; }
		public Boolean Detach(IScanDestination destination)
		{
			lock (this._dests) {
				if (this._dests.ContainsKey(destination.ScanDestinationID)) {
					if (this.OnDestinationDetached(destination)) {
						this._dests.Remove(destination.ScanDestinationID);
						destination.IsAttached = false;
					}
					// The return value is IsAttached after the call. True means the hook refused
					// and the destination stays attached, and false means it was removed.
					return destination.IsAttached;
				}
			}
			return false;
		}
		protected virtual Boolean OnDestinationDetached(IScanDestination d) { return true; }

		public void Register()
		{
			if (this._mgr == null) {
				throw new InvalidOperationException("The ReaderManager has not been specified.");
			}
			// A second Register does nothing. OnRegister runs after the subscriptions and before
			// IsRegistered is set.
			if (!this.IsRegistered) {
				this._mgr.ReaderDeviceAdded += new IReaderDeviceAddedEventHandler(DeviceAddedHandler);
				this._mgr.ReaderReadDataEvent += new IReaderReadDataEventHandler(ReadDataHandler);
				this.OnRegister();
				this.IsRegistered = true;
			}
		}
		protected virtual void OnRegister() { }
		public void Unregister()
		{
			if (this._mgr == null) {
				throw new InvalidOperationException("The ReaderManager has not been specified.");
			}
			if (this.IsRegistered) {
				this._mgr.ReaderDeviceAdded -= new IReaderDeviceAddedEventHandler(DeviceAddedHandler);
				this._mgr.ReaderReadDataEvent -= new IReaderReadDataEventHandler(ReadDataHandler);
				this.OnUnregister();
				this.IsRegistered = false;
			}
		}
		protected virtual void OnUnregister() { }
		private void DeviceAddedHandler(Object sender, IReaderDeviceAddedEventArgs e)
		{
			// A newly added reader is terminated, reloaded and started. Senders that are not
			// IReader are ignored.
			IReader reader = sender as IReader;
			if (reader != null) {
				Enum_ReaderSourceObject source = reader.ReaderSourceObject;
				this._mgr.ReaderTerminate(source);
				this._mgr.ReaderLoad(source);
				this._mgr.ReaderStart(source);
			}
		}
		private void ReadDataHandler(Object sender, IReaderReadDataEventArgs e)
		{
			// With IgnoreScans set, reads are dropped before any parsing.
			if (this.IgnoreScans) {
				return;
			}
			Object readScan;
			// StringTrack and StringBinaryTrack match both tests; string data
			// wins because it is checked first.
			if (IsString(e)) {
				readScan = e.Data;
			} else if (IsTrack(e)) {
				// Track data is passed as six strings in this fixed order: track 1, its
				// discretionary data, track 2, its discretionary data, track 3, track 4.
				readScan = new String[] { e.Track1, e.Track1DiscretionaryData, e.Track2, e.Track2DiscretionaryData, e.Track3, e.Track4 };
			} else {
				// Any return type that is neither string nor track is treated as binary.
				readScan = e.Binary;
			}
			ReadParserInput input = new ReadParserInput(e.BytesRead, e.DataSourceType, readScan);
			this.OnDataParsed(this.ParserManager.Parse(input));
		}
		private Boolean IsString(IReaderReadDataEventArgs e)
		{
			return e.ReaderDataReturnType == Enum_ReaderDataReturnType.String ||
				e.ReaderDataReturnType == Enum_ReaderDataReturnType.StringBinary ||
				e.ReaderDataReturnType == Enum_ReaderDataReturnType.StringTrack ||
				e.ReaderDataReturnType == Enum_ReaderDataReturnType.StringBinaryTrack;
		}
		private Boolean IsTrack(IReaderReadDataEventArgs e)
		{
			return e.ReaderDataReturnType == Enum_ReaderDataReturnType.Track ||
				e.ReaderDataReturnType == Enum_ReaderDataReturnType.StringTrack ||
				e.ReaderDataReturnType == Enum_ReaderDataReturnType.StringBinaryTrack ||
				e.ReaderDataReturnType == Enum_ReaderDataReturnType.BinaryTrack;
		}

		protected abstract void OnDataParsed(ReadParserResult result);

		/// <summary>
		/// This overload passes EventArgs through as given, while the one below wraps plain data in
		/// ScanEventArgs&lt;T&gt;.
		/// </summary>
		protected void OnScanEvent<T>(EventHandler<T> handler, T args) where T : EventArgs
		{
			if (handler != null) {
				handler.Invoke(this, args);
			}
		}
		protected void OnScanEvent<T>(ScanEventHandler<T> handler, T scanData)
		{
			if (handler != null) {
				handler.Invoke(this, new ScanEventArgs<T>(scanData));
			}
		}

		Boolean IIdentityEqualityComparer<Byte[]>.IdentitiesAreEqual(Byte[] x, Byte[] y)
		{
			// Comparison is delegated to the IdentityComparer together with this handler's parser
			// manager, and the two identity properties report that comparer's XIdentity and
			// YIdentity.
			return this.idcmp.Equals(x, y, this.ParserManager);
		}
		String IIdentityEqualityComparer<Byte[]>.Identity_of_x
		{
			get { return this.idcmp.XIdentity; }
		}
		String IIdentityEqualityComparer<Byte[]>.Identity_of_y
		{
			get { return this.idcmp.YIdentity; }
		}
	}
}
