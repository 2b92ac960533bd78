/*
 * Exception types for the parser framework: ReadParserLoadException reports failures to load or
 * validate a parser type by name, and ReadParserException wraps an error thrown inside a parser's
 * Parse, keeping its ID and type.
 */
namespace Elledor.Common.ReadParsing
{
	using System;

	public sealed class ReadParserLoadException : Exception
	{
		public ReadParserLoadException() : base("The parser could not be loaded.")
		{
		}

		public ReadParserLoadException(string message) : base(message)
		{
		}

		public ReadParserLoadException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	public sealed class ReadParserException : Exception
	{
		private string _parserId;
		private Type _parserType;

		public string ParserID { get { return _parserId; } }
		public Type ParserType { get { return _parserType; } }

		public ReadParserException(
			string parserId, Type parserType, Exception innerException)
			: base(
			string.Format("The parser ({0}, {1}) failed due to an internal error.",
				parserId, parserType),
			innerException)
		{
			_parserId = parserId;
			_parserType = parserType;
		}

		/// <summary>
		/// The parser must not be null, since its ID and type are read before the base constructor
		/// runs.
		/// </summary>
		public ReadParserException(
			IReadParser parser, Exception innerException)
			: this(parser.ParserID, parser.GetType(), innerException)
		{
		}
	}
}
