/*
 * Contracts linking parsers, the manager and event destinations: parsers are added to a manager at
 * an ordinal, and destinations identified by a string ID are attached to managers, which pass them
 * on to parsers that are also event managers.
 */
namespace Elledor.Common.ReadParsing
{
	using System;

	#region IGetParsedData

	public interface IGetParsedData
	{
		ReadParserResult GetParsedData(byte[] content);
	}

	#endregion IGetParsedData

	#region IInvalidScanDestination

	public interface IInvalidScanDestination
	{
		void InvalidScan(object sender, ElledorInvalidScanEventArgs e);
	}

	#endregion IInvalidScanDestination

	#region IReadParser

	public interface IReadParser : IDisposable
	{
		ReadParserManager Parent { get; set; }
		string ParserID { get; }
		Type[] InputTypes { get; }
		bool Parse(ReadParserInput input, ReadParserResult result);
	}

	#endregion IReadParser

	#region IReadParserEventDestination

	public interface IReadParserEventDestination
	{
		/// <summary>
		/// Used as the dictionary key by ReadParserManager and ExtendedReadParser, so destinations
		/// with equal IDs count as one.
		/// </summary>
		string iReadParserEventDestination_DestinationID { get; }
	}

	#endregion IReadParserEventDestination

	#region IReadParserEventManager

	public interface IReadParserEventManager
	{
		void EventDestinationAttach(IReadParserEventDestination destination);

		void EventDestinationDetach(IReadParserEventDestination destination);

		string[] EventDestinationsAttached();

		void EventDestinationDetachAll();

		/// <summary>
		/// ReadParserManager returns true when one of its events was raised, otherwise the
		/// producing parser's answer.
		/// </summary>
		bool OnDataParsed(ReadParserResult parsedresult);
	}

	#endregion IReadParserEventManager

	#region IReadParserManagement

	public interface IReadParserManagement
	{
		bool AddParser(string parserTypeName, int ordinal);

		bool AddParser(IReadParser parser, int ordinal);

		IReadParser[] GetParsers(Type parserType);

		T[] GetParsers<T>();

		IReadParser[] GetParsers();

		void RemoveAllParsers();

		IReadParser RemoveParser(int ordinal);

		int RemoveParser(string parserID);

		int RemoveParser(IReadParser parser);
	}

	#endregion IReadParserManagement

	#region IScanErrorDestination

	/// <summary>
	/// Handler shape used by ReadParser.OnEvent, which wraps the data in ParserScanEventArgs.
	/// </summary>
	public delegate void ParserScanEventHandler<T>(object sender, ParserScanEventArgs<T> e);

	public interface IScanErrorDestination
	{
		void ScanError(object sender, ParserScanEventArgs<Exception> e);
	}

	#endregion IScanErrorDestination

	#region IElledorScanParseManagerError

	/// <summary>
	/// Destinations implementing this are subscribed to ReadParserManager's error event when
	/// attached.
	/// </summary>
	public interface IElledorScanParseManagerError : IReadParserEventDestination
	{
		void ElledorScanParseManagerError(object sender, ParserScanEventArgs<Exception> e);
	}

	#endregion IElledorScanParseManagerError

	#region IElledorScanUnknownScanned

	/// <summary>
	/// Destinations implementing this are subscribed to the manager's unknown-scan event when
	/// attached.
	/// </summary>
	public interface IElledorScanUnknownScanned : IReadParserEventDestination
	{
		void ElledorScanUnknownScanned(object sender, ElledorScanUnknownScannedEventArgs e);
	}

	#endregion IElledorScanUnknownScanned
}
