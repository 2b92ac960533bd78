/*
 * Keeps parsers in ordinal order, runs an input through them until one claims it, and routes the
 * outcome to event destinations. Callers pass the ReadParserResult from Parse to OnDataParsed,
 * which raises the unknown-scan or error event or defers to the producing parser. Destinations are
 * registered once per ID under a lock, hooked to the matching events, and forwarded to every
 * parser that is an event manager, including parsers added later. The parser list itself is not
 * locked.
 */
namespace Elledor.Common.ReadParsing
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Threading;

	public sealed class ReadParserManager : IReadParserEventManager, IReadParserManagement, IDisposable
	{
		#region Event delegrates

		public delegate void IElledorScanParseManagerErrorEventHandler(
			object sender, ParserScanEventArgs<Exception> e);

		public delegate void IElledorScanUnknownScannedEventHandler(
			object sender, ElledorScanUnknownScannedEventArgs e);

		#endregion Event delegrates

		#region Event

		/// <summary>
		/// Backing delegate for the error event; the add and remove accessors below swap it
		/// atomically, and OnDataParsed invokes it directly.
		/// </summary>
		private IElledorScanParseManagerErrorEventHandler _parseManagerErrorHandler;

		private IElledorScanUnknownScannedEventHandler _unknownScannedHandler;

		public event IElledorScanParseManagerErrorEventHandler ElledorScanParseManagerError
		{
			// Publishes the combined delegate only if the field still holds the snapshot; if
			// another thread changed it meanwhile, CompareExchange returns the newer value and the
			// loop retries.
			add
			{
				IElledorScanParseManagerErrorEventHandler eh = _parseManagerErrorHandler;
				IElledorScanParseManagerErrorEventHandler xeh;
				do
				{
					xeh = eh;
					IElledorScanParseManagerErrorEventHandler neh = (IElledorScanParseManagerErrorEventHandler)Delegate.Combine(xeh, value);
					eh = Interlocked.CompareExchange(ref _parseManagerErrorHandler, neh, xeh);
				}
				while (eh != xeh);
			}
			// Same retry loop as add, using Delegate.Remove; removing a handler that is not
			// subscribed leaves the list unchanged.
			remove
			{
				IElledorScanParseManagerErrorEventHandler eh = _parseManagerErrorHandler;
				IElledorScanParseManagerErrorEventHandler xeh;
				do
				{
					xeh = eh;
					IElledorScanParseManagerErrorEventHandler neh = (IElledorScanParseManagerErrorEventHandler)Delegate.Remove(xeh, value);
					eh = Interlocked.CompareExchange(ref _parseManagerErrorHandler, neh, xeh);
				}
				while (eh != xeh);
			}
		}

		public event IElledorScanUnknownScannedEventHandler ElledorScanUnknownScanned
		{
			add
			{
				IElledorScanUnknownScannedEventHandler eh = _unknownScannedHandler;
				IElledorScanUnknownScannedEventHandler xeh;
				do
				{
					xeh = eh;
					IElledorScanUnknownScannedEventHandler neh = (IElledorScanUnknownScannedEventHandler)Delegate.Combine(xeh, value);
					eh = Interlocked.CompareExchange(ref _unknownScannedHandler, neh, xeh);
				}
				while (eh != xeh);
			}
			remove
			{
				IElledorScanUnknownScannedEventHandler eh = _unknownScannedHandler;
				IElledorScanUnknownScannedEventHandler xeh;
				do
				{
					xeh = eh;
					IElledorScanUnknownScannedEventHandler neh = (IElledorScanUnknownScannedEventHandler)Delegate.Remove(xeh, value);
					eh = Interlocked.CompareExchange(ref _unknownScannedHandler, neh, xeh);
				}
				while (eh != xeh);
			}
		}

		#endregion Event

		/// <summary>
		/// Keyed by ordinal, so Parse and GetParsers see parsers in ascending ordinal order; each
		/// ordinal holds one parser.
		/// </summary>
		private SortedList<int, IReadParser> _parsers = new SortedList<int, IReadParser>();
		private Dictionary<string, IReadParserEventDestination> _ParserEventsDestinations = new Dictionary<string, IReadParserEventDestination>();
		private Object _ParserEventsDestinationslock = new Object();

		public ReadParserManager()
		{
		}

		/// <summary>
		/// Tries parsers in ordinal order on one shared result, stopping at the first that returns
		/// true or throws; with parsers at 1 and 5, if 1 returns false and 5 true, Parser is the
		/// one at 5.
		/// </summary>
		public ReadParserResult Parse(ReadParserInput input)
		{
			var result = new ReadParserResult();
			foreach (IReadParser parser in _parsers.Values)
			{
				try
				{
					// A parser that returns false may still have written to the shared result, and
					// those values carry on to later parsers and the returned result.
					bool parsed = parser.Parse(input, result);
					if (parsed)
					{
						result.Parser = parser;
						break;
					}
				}
				catch (Exception pex)
				{
					// An exception ends the loop instead of trying later parsers; setting Parser
					// here keeps the no-parser branch below from overwriting the error.
					result.Error = new ReadParserException(parser, pex);
					result.Parser = parser;
					result.ResultCode = ReadParserResult.ParseCode.ParserException;
					result.ResultType = ReadParserResult.ParseType.Error;
					break;
				}
			}

			if (result.Parser == null)
			{
				result.ResultCode = ReadParserResult.ParseCode.NoParsersFound;
				result.ResultType = ReadParserResult.ParseType.Unknown;
				result.Result = input;
			}
			return result;
		}

		#region IReadParserManagement implementation

		/// <summary>
		/// Loads a parser by type name via its public parameterless constructor; a taken ordinal
		/// returns false before any loading, and each load or check failure throws
		/// ReadParserLoadException.
		/// </summary>
		public bool AddParser(string parserTypeName, int ordinal)
		{
			if (_parsers.ContainsKey(ordinal))
				return false;
			Type parserType;
			try
			{
				parserType = Type.GetType(parserTypeName, true);
			}
			catch (Exception ex)
			{
				string msg = string.Format("Unable to load parser type '{0}'.", parserTypeName);
				throw new ReadParserLoadException(msg, ex);
			}

			Type[] intfs;
			try
			{
				intfs = parserType.GetInterfaces();
			}
			catch (Exception ex)
			{
				string msg = string.Format("Unable to determine if type '{0}' implements parser interface.", parserType.FullName);
				throw new ReadParserLoadException(msg, ex);
			}

			var found = false;
			var i = 0;
			// GetInterfaces also lists interfaces inherited from base types, so any ReadParser
			// subclass passes this check.
			while (!found && i < intfs.Length)
			{
				if (typeof(IReadParser) == intfs[i++])
					found = true;
			}
			if (!found)
				throw new ReadParserLoadException(string.Format("The type '{0}' does not implement the parser interface.", parserType.FullName));

			ConstructorInfo ci = parserType.GetConstructor(new Type[0]);
			if (ci == null)
				throw new ReadParserLoadException(string.Format("The type '{0}' does not have a default public constructor.", parserType.FullName));

			IReadParser parser;
			try
			{
				parser = (IReadParser)ci.Invoke(null);
			}
			catch (Exception ex)
			{
				string msg = string.Format("Unable to create instance of type '{0}'.", parserType.FullName);
				throw new ReadParserLoadException(msg, ex);
			}

			return AddParser(parser, ordinal);
		}

		/// <summary>
		/// A taken ordinal returns false and leaves the existing parser in place; otherwise the
		/// parser is stored, given this manager as Parent, and handed every destination registered
		/// so far.
		/// </summary>
		public bool AddParser(IReadParser parser, int ordinal)
		{
			if (_parsers.ContainsKey(ordinal))
				return false;
			_parsers[ordinal] = parser;
			parser.Parent = this;
			// Resolves to the private IReadParser overload, which forwards existing destinations
			// rather than registering the parser as one.
			EventDestinationAttach(parser);
			return true;
		}

		public IReadParser[] GetParsers()
		{
			var parsers = new IReadParser[_parsers.Count];
			_parsers.Values.CopyTo(parsers, 0);
			return parsers;
		}

		/// <summary>
		/// Matches with is, so subclasses and interface implementations count, unlike the
		/// exact-type overload below.
		/// </summary>
		public T[] GetParsers<T>()
		{
			var list = new List<T>(_parsers.Count);
			foreach (IReadParser parser in _parsers.Values)
			{
				if (parser is T)
					list.Add((T)parser);
			}

			return list.ToArray();
		}

		public IReadParser[] GetParsers(Type parserType)
		{
			var list = new List<IReadParser>(_parsers.Count);
			foreach (IReadParser parser in _parsers.Values)
			{
				if (parser.GetType() == parserType)
					list.Add(parser);
			}

			return list.ToArray();
		}

		/// <summary>
		/// Each parser loses its Parent and is disposed, which for ReadParser subclasses that
		/// manage events detaches their destinations; the manager's own destination list is kept.
		/// </summary>
		public void RemoveAllParsers()
		{
			foreach (IReadParser parser in _parsers.Values)
			{
				parser.Parent = null;
				parser.Dispose();
			}
			_parsers.Clear();
		}

		/// <summary>
		/// Returns null when no parser sits at the ordinal.
		/// </summary>
		public IReadParser RemoveParser(int ordinal)
		{
			IReadParser parser;
			if (_parsers.TryGetValue(ordinal, out parser))
			{
				parser.Parent = null;
				parser.Dispose();
				_parsers.Remove(ordinal);
			}
			return parser;
		}

		public int RemoveParser(IReadParser parser)
		{
			return RemoveParser(parser.ParserID);
		}

		/// <summary>
		/// Keys are collected first because a SortedList cannot change while enumerated; the count
		/// exceeds one only when one ID sits at several ordinals, such as an instance added twice.
		/// </summary>
		public int RemoveParser(string parserID)
		{
			var removeList = new List<int>(_parsers.Count);
			foreach (var de in _parsers)
			{
				if (de.Value.ParserID == parserID)
					removeList.Add(de.Key);
			}

			int count = 0;
			foreach (int key in removeList)
			{
				IReadParser parser = _parsers[key];
				if (_parsers.Remove(key))
				{
					parser.Parent = null;
					parser.Dispose();
					count++;
				}
			}
			return count;
		}

		#endregion IReadParserManagement implementation

		#region IReadParserEventManager

		/// <summary>
		/// Registers a destination once per ID and hooks whichever event interfaces it implements,
		/// then forwards it to all parsers outside the lock, even when the ID was already present.
		/// </summary>
		public void EventDestinationAttach(IReadParserEventDestination destination)
		{
			lock (_ParserEventsDestinationslock)
			{
				if (_ParserEventsDestinations != null)
				{
					if (!_ParserEventsDestinations.ContainsKey(destination.iReadParserEventDestination_DestinationID))
					{
						_ParserEventsDestinations.Add(destination.iReadParserEventDestination_DestinationID, destination);
						var errorDestination = destination as IElledorScanParseManagerError;
						if (errorDestination != null)
							ElledorScanParseManagerError += errorDestination.ElledorScanParseManagerError;
						var unknownDestination = destination as IElledorScanUnknownScanned;
						if (unknownDestination != null)
							ElledorScanUnknownScanned += unknownDestination.ElledorScanUnknownScanned;
					}
				}
			}

			foreach (IReadParser parser in _parsers.Values)
			{
				EventDestinationAttach(parser, destination);
			}
		}

		private void EventDestinationAttach(IReadParser parser) // Uses _ParserEventsDestinations
		{
			lock (_ParserEventsDestinationslock)
			{
				if (_ParserEventsDestinations != null)
				{
					var keys = new List<string>(_ParserEventsDestinations.Keys);
					foreach (string sKey in keys)
					{
						EventDestinationAttach(parser, _ParserEventsDestinations[sKey]);
					}
				}
			}
		}

		private void EventDestinationDetachAll(IReadParser parser)
		{
			var parserEventManager = parser as IReadParserEventManager;
			if (parserEventManager != null)
				parserEventManager.EventDestinationDetachAll();
		}

		private void EventDestinationAttach(IReadParser parser, IReadParserEventDestination destination)
		{
			var parserEventManager = parser as IReadParserEventManager;
			if (parserEventManager != null)
				parserEventManager.EventDestinationAttach(destination);
		}

		private void EventDestinationDetach_private(IReadParserEventDestination destination)
		{
			var errorDestination = destination as IElledorScanParseManagerError;
			if (errorDestination != null)
				ElledorScanParseManagerError -= errorDestination.ElledorScanParseManagerError;
			var unknownDestination = destination as IElledorScanUnknownScanned;
			if (unknownDestination != null)
				ElledorScanUnknownScanned -= unknownDestination.ElledorScanUnknownScanned;
		}

		/// <summary>
		/// Unhooks and forgets the destination only if its ID is registered, then asks every parser
		/// to detach it; ExtendedReadParser parsers drop it only when it is the same instance.
		/// </summary>
		public void EventDestinationDetach(IReadParserEventDestination destination)
		{
			lock (_ParserEventsDestinationslock)
			{
				if (_ParserEventsDestinations != null && _ParserEventsDestinations.ContainsKey(destination.iReadParserEventDestination_DestinationID))
				{
					EventDestinationDetach_private(destination);

					_ParserEventsDestinations.Remove(destination.iReadParserEventDestination_DestinationID);
				}
			}

			foreach (IReadParser parser in _parsers.Values)
			{
				var parserEventManager = parser as IReadParserEventManager;
				if (parserEventManager != null)
					parserEventManager.EventDestinationDetach(destination);
			}
		}

		/// <summary>
		/// Merges the manager's IDs with those reported by each parser, skipping duplicates with a
		/// linear Contains check.
		/// </summary>
		public string[] EventDestinationsAttached()
		{
			List<string> keys = null;
			lock (_ParserEventsDestinationslock)
			{
				if (_ParserEventsDestinations != null)
				{
					keys = new List<string>(_ParserEventsDestinations.Keys);
				}
			}

			foreach (IReadParser parser in _parsers.Values)
			{
				var parserEventManager = parser as IReadParserEventManager;
				if (parserEventManager != null)
				{
					var parserDestinations = parserEventManager.EventDestinationsAttached();

					if (parserDestinations != null && parserDestinations.Length > 0)
					{
						foreach (string parserDest in parserDestinations)
						{
							if (!keys.Contains(parserDest))
								keys.Add(parserDest);
						}
					}
				}
			}

			return keys != null ? keys.ToArray() : null;
		}

		/// <summary>
		/// Returns true when a subscriber received the result: NoParsersFound goes to the
		/// unknown-scan event; any other code, or a parser exception no error subscriber received,
		/// goes to the producing parser if it is an event manager.
		/// </summary>
		public bool OnDataParsed(ReadParserResult parsedresult)
		{
			bool error = false;
			if (parsedresult.ResultCode == ReadParserResult.ParseCode.NoParsersFound)
			{
				if (_unknownScannedHandler != null)
				{
					// Relies on Parse having stored the ReadParserInput in Result for this code.
					_unknownScannedHandler(this, new ElledorScanUnknownScannedEventArgs(((ReadParserInput)parsedresult.Result).GetReadDataAsString()));
					error = true;
				}
			}
			else
			{
				if (parsedresult.ResultCode == ReadParserResult.ParseCode.ParserException)
				{
					if (_parseManagerErrorHandler != null && parsedresult.Error != null)
					{
						_parseManagerErrorHandler(this, new ParserScanEventArgs<Exception>(parsedresult.Error));
						error = true;
					}
				}
				// Let parser take a shot at it if not handled already
				if (!error && (parsedresult.Parser is IReadParserEventManager))
				{
					// Example: a ParserException result with no error subscribers reaches here,
					// and the parser's own OnDataParsed return value becomes the answer.
					error = ((IReadParserEventManager)parsedresult.Parser).OnDataParsed(parsedresult);
				}
			}
			return error;
		}

		/// <summary>
		/// Unhooks and clears the manager's destinations under the lock, then tells each parser to
		/// clear its own; the parsers themselves stay registered.
		/// </summary>
		public void EventDestinationDetachAll()
		{
			lock (_ParserEventsDestinationslock)
			{
				if (_ParserEventsDestinations != null)
				{
					var keys = new List<string>(_ParserEventsDestinations.Keys);
					foreach (string sKey in keys)
					{
						EventDestinationDetach_private(_ParserEventsDestinations[sKey]);
					}
					_ParserEventsDestinations.Clear();
				}
			}
			
			foreach (IReadParser parser in _parsers.Values)
			{
				var parserEventManager = parser as IReadParserEventManager;
				if (parserEventManager != null)
					parserEventManager.EventDestinationDetachAll();
			}
		}

		#endregion IReadParserEventManager

		#region IDisposable

		/// <summary>
		/// Only detaches destinations; parsers are neither removed nor disposed, which
		/// RemoveAllParsers does.
		/// </summary>
		public void Dispose()
		{
			EventDestinationDetachAll();
		}

		#endregion IDisposable
	}
}
