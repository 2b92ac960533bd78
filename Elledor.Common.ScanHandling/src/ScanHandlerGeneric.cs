/*
 * Turns raw reader input into parser results and delivers them to attached destinations. Data
 * arrives from the reader framework or through ParseData and is packed into a ReadParserInput
 * according to its return type. The owned ReadParserManager parses it and first offers the result
 * to its own destinations; only if none takes it is the local ElledorScanDataParsed event raised.
 * Destinations are kept in a lock-guarded dictionary keyed by ID and are also forwarded to the
 * manager on every attach and detach, so listing covers both sets.
 */
using System;
using System.Collections.Generic;

using Elledor.Common.ReadParsing;
using Elledor.Scanner.Reader;

namespace Elledor.Common.ScanHandling
{
    public class ScanHandlerGeneric : ReaderMgrConfiguration, IReaderDeviceAdded, IReaderReadDataEvent, 
         IReaderEventDestination, IReadParserManagement, IReadParserEventManager, 
         App.Common.Validate.Interfaces.IIdentityEqualityComparer<byte[]>, IGetParsedData
    {
        /// <summary>
        /// Owns all parsing and the primary event dispatch; each parser-management member below
        /// delegates to it, and Dispose disposes it.
        /// </summary>
        ReadParserManager _parserMgr = new ReadParserManager();

        /// <summary>
        /// Passes itself to the inherited ReaderDestinationAttach, so the instance is attached as
        /// its own reader destination as soon as it is constructed.
        /// </summary>
        public ScanHandlerGeneric()
        {
            // I DO NOT like doing this in a constructor!!!!
            // But, working with PCLs is a radical change that 
            // we need to make, or this stuff won't be shared!
            this.ReaderDestinationAttach(this);
            
        }

        /// <summary>
        /// Parses raw bytes through the loaded parsers and raises the parsed-data events
        /// </summary>
        public void ParseData(byte[] b)
        {
            // Sends the bytes down the same path as a device read, so IgnoreScans and event
            // dispatch both apply; a null array throws at b.Length.
            this.iReaderEventDestination_iReaderReadDataEvent(this, new IReaderReadDataEventArgs(b.Length, b, "ArrayOfBytes")); 
        }

        /// <summary>
        /// Parses directly through the manager and returns the result without checking IgnoreScans
        /// and without raising any event.
        /// </summary>
        public ReadParserResult GetParsedData(byte[] content)
        {
            ReadParserInput input = new ReadParserInput();
            input.BytesRead = content.Length;
            input.ReadType = "";
            input.ReadData = content;

            return  _parserMgr.Parse(input);
        }

        /// <summary>
        /// Fallback event, raised only when the parser manager does not handle a result;
        /// subscribers are added through EventDestinationAttach.
        /// </summary>
        private event IElledorScanDataParsedEventHandler ElledorScanDataParsed;

        /// <summary>
        /// When true, reads on the reader event path are dropped before parsing; GetParsedData
        /// ignores this flag.
        /// </summary>
        public bool IgnoreScans { get; set; }
        
        public delegate void IElledorScanDataParsedEventHandler(object sender, ElledorScanElledorScanDataParsedEventArgs e);

        #region Implementation of IReaderEventDestination

        /// <summary>
        /// Reloads configuration from the source object of the reader that was added; senders that
        /// are not IReader are ignored.
        /// </summary>
        public void iReaderEventDestination_iReaderDeviceAdded(object sender, IReaderDeviceAddedEventArgs e)
        {
            var reader = sender as IReader;
            if (reader != null)
            {
                var source = reader.ReaderSourceObject;
                this.ReaderReload(source);
            }
        }

        public string iReaderEventDestination_DestinationID
        {
            get { return "Elledor.Common.ScanHandling.ScanHandlerGeneric"; }
        }

        /// <summary>
        /// Builds the parser input from the event args, choosing the payload by return type, then
        /// parses and dispatches; the bool from OnDataParsed is discarded.
        /// </summary>
        public void iReaderEventDestination_iReaderReadDataEvent(object sender, IReaderReadDataEventArgs e)
        {
            if (IgnoreScans)
            {
                return;
            }

            ReadParserResult returnresult = null;
            ReadParserInput input = new ReadParserInput();
            input.BytesRead = e.BytesRead;
            input.ReadType = e.DataSourceType;
            // The string test runs before the track test, so combined types such as StringTrack or
            // StringBinaryTrack pass the string Data, not the track array; BinaryTrack has no
            // string flag and falls to the track branch.
            if (IsString(e))
            {
                input.ReadData = e.Data;
            }
            else if (IsTrack(e))
            {
                // Fixed six-slot order: track 1 and its discretionary data, track 2 and its
                // discretionary data, then track 3 and track 4.
                string[] t = {e.Track1, e.Track1DiscretionaryData, e.Track2, e.Track2DiscretionaryData, e.Track3, e.Track4};
                input.ReadData = t;
            }
            else
            {
                // Any return type matching neither helper passes the Binary payload.
                input.ReadData = e.Binary;
            }

            returnresult = _parserMgr.Parse(input);
            OnDataParsed(returnresult);
        }

        #endregion

        #region Implementation - IDispose

        /// <summary>
        /// Disposes the owned parser manager before the base class releases its resources.
        /// </summary>
        public override void Dispose()
        {
            _parserMgr.Dispose();
            base.Dispose();
        }

        #endregion

        #region Implementation of IReadParserManagement

        /// <summary>
        /// The parser-management members are straight pass-throughs; ordinal handling and removal
        /// results come from the manager.
        /// </summary>
        public bool AddParser(string parserTypeName, int ordinal)
        {
            return _parserMgr.AddParser(parserTypeName, ordinal);
        }

        public bool AddParser(IReadParser parser, int ordinal)
        {
            return _parserMgr.AddParser(parser, ordinal);
        }

        public IReadParser[] GetParsers(Type parserType)
        {
            return _parserMgr.GetParsers(parserType);
        }

        public T[] GetParsers<T>()
        {
            return _parserMgr.GetParsers<T>();
        }

        public IReadParser[] GetParsers()
        {
            return _parserMgr.GetParsers();
        }

        public void RemoveAllParsers()
        {
            _parserMgr.RemoveAllParsers();
        }

        public IReadParser RemoveParser(int ordinal)
        {
            return _parserMgr.RemoveParser(ordinal);
        }

        public int RemoveParser(string parserID)
        {
            return _parserMgr.RemoveParser(parserID);
        }

        public int RemoveParser(IReadParser parser)
        {
            return _parserMgr.RemoveParser(parser);
        }

        #endregion

        #region Desktop events

        /// <summary>
        /// Local registry of destinations by ID, used to wire and unwire the fallback event; every
        /// access to it holds the lock object below.
        /// </summary>
        private Dictionary<string, IReadParserEventDestination> _ParserEventsDestinations = new Dictionary<string, IReadParserEventDestination>();
        private Object _ParserEventsDestinationslock = new Object();
        public void EventDestinationAttach(IReadParserEventDestination destination)
        {
            lock (_ParserEventsDestinationslock)
            {
                // A destination whose ID is already present is not subscribed again, so the
                // fallback event never gets a second handler for one ID; a null destination throws
                // here.
                if (_ParserEventsDestinations != null && !_ParserEventsDestinations.ContainsKey(destination.iReadParserEventDestination_DestinationID)) // make sure we only attach once
                {
                    _ParserEventsDestinations.Add(destination.iReadParserEventDestination_DestinationID, destination);

                    // Only destinations that also implement IElledorScanDataParsed get the
                    // fallback event handler.
                    IElledorScanDataParsed parseddest = destination as IElledorScanDataParsed;
                    if (parseddest != null)
                    {
                        this.ElledorScanDataParsed += parseddest.ElledorScanDataParsed;
                    }
                }
            }
            // Runs outside the lock and regardless of the duplicate check, so the manager receives
            // every attach call and applies its own rules.
            _parserMgr.EventDestinationAttach(destination);
        }

        public void EventDestinationDetach(IReadParserEventDestination destination)
        {
            lock (_ParserEventsDestinationslock)
            {
                if (_ParserEventsDestinations != null && _ParserEventsDestinations.ContainsKey(destination.iReadParserEventDestination_DestinationID)) // make sure we only detach if currently attached
                {
                    // Unsubscribes before removing the key; an unknown ID skips both steps, but
                    // the manager is still told to detach.
                    EventDestinationDetach_private(destination);
                    _ParserEventsDestinations.Remove(destination.iReadParserEventDestination_DestinationID);
                }
            }
            _parserMgr.EventDestinationDetach(destination);
        }

        private void EventDestinationDetach_private(IReadParserEventDestination destination) // removes events but does NOT remove the destination from the dictionary
        {
            IElledorScanDataParsed parseddest = destination as IElledorScanDataParsed;
            if (parseddest != null)
            {
                this.ElledorScanDataParsed -= parseddest.ElledorScanDataParsed;
            }
        }

        /// <summary>
        /// Returns the union of local and manager IDs, local ones first, with duplicates dropped by
        /// the Contains check; for example, local {A,B} and manager {B,C} give {A,B,C}.
        /// </summary>
        public string[] EventDestinationsAttached()
        {
            List<string> allkeys = null;
            lock (_ParserEventsDestinationslock)
            {
                if (_ParserEventsDestinations != null)
                {
                    allkeys = new List<string>(_ParserEventsDestinations.Keys);
                }
            }
            // The manager is queried after the lock has been released.
            var mgrkeys = _parserMgr.EventDestinationsAttached();
            if (mgrkeys != null && mgrkeys.Length > 0)
            {
                foreach (var key in mgrkeys)
                {
                    if (!allkeys.Contains(key))
                    {
                        allkeys.Add(key);
                    }
                }
            }
            return allkeys == null ? null : allkeys.ToArray();
        }
        

        public void EventDestinationDetachAll()
        {
            lock (_ParserEventsDestinationslock)
            {
                if (_ParserEventsDestinations != null)
                {
                    // Keys are copied into a list before the loop, and each stored destination is
                    // unsubscribed from the fallback event before the dictionary is cleared.
                    var allkeys = new List<string>(_ParserEventsDestinations.Keys);
                    foreach (var key in allkeys)
                    {
                        EventDestinationDetach_private(_ParserEventsDestinations[key]);
                    }
                    _ParserEventsDestinations.Clear();
                }
            }
            _parserMgr.EventDestinationDetachAll();
        }

        /// <summary>
        /// The manager gets the first chance, and the local event fires only when it returns false,
        /// so a result goes down one of the two routes; the return is true if either route handled
        /// it.
        /// </summary>
        public bool OnDataParsed(ReadParserResult parsedresult)
        {
            var didit = _parserMgr.OnDataParsed(parsedresult);
            if (!didit)
            {
                didit = OnElledorScanDataParsed(parsedresult);
            }
            return didit;
        }

        bool OnElledorScanDataParsed(ReadParserResult data)
        {
            bool didit = false;

            // Copies the delegate so that a handler removed on another thread between the null
            // check and the call cannot make the invocation fail.
            var copy = this.ElledorScanDataParsed;
            if (copy != null)
            {
                copy(this, new ElledorScanElledorScanDataParsedEventArgs(data));
                // True means at least one subscriber existed, not that any subscriber acted on the
                // data.
                didit = true;
            }
            return didit;
        }

        #endregion

        #region helpers

        /// <summary>
        /// True for any return type carrying a string, including the combined string-track and
        /// string-binary types.
        /// </summary>
        bool IsString(IReaderReadDataEventArgs e)
        {
            return e.ReaderDataReturnType == Enum_ReaderDataReturnType.String
                   || e.ReaderDataReturnType == Enum_ReaderDataReturnType.StringTrack
                   || e.ReaderDataReturnType == Enum_ReaderDataReturnType.StringBinary
                   || e.ReaderDataReturnType == Enum_ReaderDataReturnType.StringBinaryTrack;
        }

        /// <summary>
        /// Overlaps IsString on StringTrack and StringBinaryTrack; the read handler settles the
        /// overlap by testing IsString first.
        /// </summary>
        bool IsTrack(IReaderReadDataEventArgs e)
        {
            return e.ReaderDataReturnType == Enum_ReaderDataReturnType.Track
                   || e.ReaderDataReturnType == Enum_ReaderDataReturnType.StringTrack
                   || e.ReaderDataReturnType == Enum_ReaderDataReturnType.StringBinaryTrack
                   || e.ReaderDataReturnType == Enum_ReaderDataReturnType.BinaryTrack;
        }

        #endregion

        #region Implementation of IIdentityEqualityComparer<in byte[]>

        readonly IdentityComparer idcmp = new IdentityComparer();
        /// <summary>
        /// Compares two byte arrays with the shared IdentityComparer and passes the parser manager
        /// in with them.
        /// </summary>
        bool App.Common.Validate.Interfaces.IIdentityEqualityComparer<byte[]>.IdentitiesAreEqual(byte[] x, byte[] y)
        {
            return idcmp.Equals(x, y, _parserMgr);
        }

        /// <summary>
        /// Both identity properties read from the same comparer instance that IdentitiesAreEqual
        /// uses; nothing is computed here.
        /// </summary>
        string App.Common.Validate.Interfaces.IIdentityEqualityComparer<byte[]>.Identity_of_x
        {
            get { return idcmp.XIdentity; }
        }

        string App.Common.Validate.Interfaces.IIdentityEqualityComparer<byte[]>.Identity_of_y
        {
            get { return idcmp.YIdentity; }
        }
        #endregion
    }

    /// <summary>
    /// Read-only wrapper that hands the ReadParserResult given to OnElledorScanDataParsed to
    /// fallback subscribers.
    /// </summary>
    public class ElledorScanElledorScanDataParsedEventArgs : EventArgs
    {
        readonly ReadParserResult _Data;
        public ElledorScanElledorScanDataParsedEventArgs(ReadParserResult data)
        {
            _Data = data;
        }

        public ReadParserResult Data { get { return _Data; } }
    }
}
