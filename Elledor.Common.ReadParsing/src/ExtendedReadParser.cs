/*
 * Base for parsers that keep their own set of event destinations, keyed by destination ID and
 * guarded by a lock on the dictionary. Attach and detach update the set and call the subclass
 * hooks, so a subclass only wires or unwires its own handlers. ReadParser.Dispose empties the set
 * through EventDestinationDetachAll.
 */
namespace Elledor.Common.ReadParsing
{
	using System.Collections.Generic;
	using System.Linq;

	public abstract class ExtendedReadParser : ReadParser, IReadParserEventManager
	{
		private readonly Dictionary<string, IReadParserEventDestination> destinations =
			new Dictionary<string, IReadParserEventDestination>();

		protected ExtendedReadParser()
		{
		}

		#region IReadParserEventManager Members

		void IReadParserEventManager.EventDestinationAttach(IReadParserEventDestination destination)
		{
			lock (destinations)
			{
				string key = destination.iReadParserEventDestination_DestinationID;
				// A second destination with an ID already present is ignored, so the first
				// registration wins and AttachDestination runs once per ID.
				if (!destinations.ContainsKey(key))
				{
					destinations[key] = destination;
					AttachDestination(destination);
				}
			}
		}

		void IReadParserEventManager.EventDestinationDetach(IReadParserEventDestination destination)
		{
			lock (destinations)
			{
				string key = destination.iReadParserEventDestination_DestinationID;
				IReadParserEventDestination destinationFound;
				// Removal needs the same instance, not just the same ID, so another object sharing
				// an ID cannot detach the registered one.
				if (destinations.TryGetValue(key, out destinationFound) &&
					ReferenceEquals(destination, destinationFound))
				{
					destinations.Remove(key);
					DetachDestination(destinationFound);
				}
			}
		}

		string[] IReadParserEventManager.EventDestinationsAttached()
		{
			lock (destinations)
			{
				return destinations.Keys.ToArray();
			}
		}

		void IReadParserEventManager.EventDestinationDetachAll()
		{
			lock (destinations)
			{
				foreach (var d in destinations.Values)
				{
					DetachDestination(d);
				}
				destinations.Clear();
			}
		}

		#endregion IReadParserEventManager Members

		#region Class-specific Members

		protected abstract void AttachDestination(IReadParserEventDestination d);

		protected abstract void DetachDestination(IReadParserEventDestination d);

		public abstract bool OnDataParsed(ReadParserResult parsedResult);

		#endregion Class-specific Members
	}
}
