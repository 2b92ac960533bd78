namespace Elledor.Common.ReadParsing
{
	using System;

	/// <summary>
	/// Shared by all parsers during one Parse call. The manager sets Parser, so only this assembly
	/// can assign it.
	/// </summary>
	public sealed class ReadParserResult
	{
		private IReadParser _parser;
		private object _result;
		private string _resultIdentityDescription;
		/// <summary>
		/// Starts as Error and Unknown. A parser that returns true without setting these leaves a
		/// result that still reads as failed.
		/// </summary>
		private ParseType _resultType = ParseType.Error;
		private ParseCode _code = ParseCode.Unknown;
		private Exception _error;
		private object[] _validationErrors = new object[0];

		public ReadParserResult()
		{
		}

		/// <summary>
		/// The parser that was used to parse and produce the result.
		/// </summary>
		public IReadParser Parser
		{
			get
			{
				return _parser;
			}
			internal set
			{
				_parser = value;
			}
		}

		/// <summary>
		/// The result of the parsing operation.
		/// </summary>
		/// <remarks>The contents of the result will vary, based upon the parser selected.
		/// Calling methods should be prepared to interrogate the object passed to determine
		/// details of the parse operation.<br />To obtain parsing status use the
		/// <see cref="ReadParserResult.ResultType"/>, <see cref="ReadParserResult.ResultCode"/>,
		/// or <see cref="ReadParserResult.Error"/> properties to check the status.</remarks>
		public object Result
		{
			get
			{
				return _result;
			}
			set
			{
				_result = value;
			}
		}

		public string ResultIdentityDescription
		{
			get
			{
				return _resultIdentityDescription;
			}
			set
			{
				_resultIdentityDescription = value;
			}
		}

		/// <summary>
		/// Identifies the type of data that was parsed in the barcode.
		/// </summary>
		public ParseType ResultType
		{
			get
			{
				return _resultType;
			}
			set
			{
				_resultType = value;
			}
		}

		/// <summary>
		/// The result code of the parse operation.
		/// </summary>
		public ParseCode ResultCode
		{
			get
			{
				return _code;
			}
			set
			{
				_code = value;
			}
		}

		public Exception Error
		{
			get
			{ return _error; }
			set
			{ _error = value; }
		}

		public object[] ValidationErrors
		{
			get
			{ return _validationErrors; }

			// Null is stored as an empty array, so readers never need a null check.
			set
			{ _validationErrors = value == null ? new object[0] : value; }
		}

		/// <summary>
		/// NoParsersFound is 0, so default(ParseCode) means no parser, while a new result starts as
		/// Unknown.
		/// </summary>
		public enum ParseCode
		{
			/// <summary>
			/// No appropriate parsers were found to handle the data.
			/// </summary>
			NoParsersFound = 0,

			/// <summary>
			/// A parser was found, but threw an error when attempting to process.
			/// </summary>
			ParserException = 1,
			/// <summary>
			/// Success.
			/// </summary>
			OK = 2,
			/// <summary>
			/// The barcode has data but it was not parsed.
			/// </summary>
			OKNotParsed = 3,
			/// <summary>
			/// The barcode cannot be parsed because of some structural error (like a bad checksum).
			/// </summary>
			InvalidBarcode = 4,
			/// <summary>
			/// The barcode type is Unknown.
			/// </summary>
			Unknown = 5
		}

		/// <summary>
		/// Error is the initial value of ResultType, not Unknown.
		/// </summary>
		public enum ParseType
		{
			Unknown = 0,
			Company = 1,
			Crew = 2,
			PersonnelBarcode = 3,
			EquipmentBarcode = 4,
			AssignmentBarcode = 5,
			MedicalBarcode = 6,
			PatientBarcode = 7,
			DriverLicense = 8,
			MilitaryID = 9,
			CreditCard = 10,
			INSEmployeeAuthCard = 11,
			FDIC2007 = 12,
			Error = 13
		}
	}
}
