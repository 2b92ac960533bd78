/*
 * Event data carrying a parse result's payload, type and validation errors.
 */
namespace Elledor.Common.ReadParsing
{
	using System;

	public class ElledorInvalidScanEventArgs : EventArgs
	{
		private readonly object _barcodeObj;
		private readonly ReadParserResult.ParseType _parseType;
		private readonly object[] _validationErrors;

		/// <summary>
		/// Reads the three values once from a non-null result, so later changes to the result's
		/// properties are not reflected, though the error array itself is shared.
		/// </summary>
		public ElledorInvalidScanEventArgs(ReadParserResult result)
		{
			_barcodeObj = result.Result;
			_parseType = result.ResultType;
			_validationErrors = result.ValidationErrors;
		}

		public object BarcodeObject
		{
			get
			{
				return _barcodeObj;
			}
		}

		public ReadParserResult.ParseType ParseType
		{
			get
			{
				return _parseType;
			}
		}

		public object[] ValidationErrors
		{
			get
			{
				return _validationErrors;
			}
		}
	}
}
