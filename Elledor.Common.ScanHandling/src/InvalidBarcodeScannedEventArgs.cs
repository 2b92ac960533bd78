/*
 * Captures the parsed object, parse type and validation errors of a ReadParserResult for an
 * invalid-scan event. The constructor is internal, so only this assembly creates instances, and
 * Handled comes from HandledEventArgs.
 */
using Elledor.Common.ReadParsing;

namespace Elledor.Common.ScanHandling
{
    public sealed class InvalidBarcodeScannedEventArgs : HandledEventArgs
    {
        /* Constructor */
        internal InvalidBarcodeScannedEventArgs(ReadParserResult result)
        {
            this._barcodeObj = result.Result;
            this._parseType  = result.ResultType;
            // The array reference is stored as is, so handlers see the same array the parser
            // result returned.
            this._validationErrors = result.ValidationErrors;
        }

        /* Fields */
        private readonly object _barcodeObj;

        private readonly ReadParserResult.ParseType _parseType;
        private readonly object[] _validationErrors;

        /* Properties */
        public object BarcodeObject
        {
            get { return this._barcodeObj; }
        }

        public ReadParserResult.ParseType ParseType { get { return this._parseType; } }
        public object[] ValidationErrors { get { return this._validationErrors; } }
    }

}
