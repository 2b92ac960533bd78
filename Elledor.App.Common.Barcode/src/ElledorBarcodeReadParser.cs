using System;
using Elledor.Common.ReadParsing;

namespace Elledor.App.Common.Barcode
{
    //=================================================================================
    /// <summary>
    /// Parser input/output code that, when used with the base reader, supports parsing of ELLEDOR Barcodes.
    /// </summary>
    //=================================================================================
    public sealed class ElledorBarcodeReadParser : ExtendedReadParser
    {
        /// <summary>
        /// Event raised when an Assignment Barcode has been read and properly parsed.
        /// </summary>
        private event ParserScanEventHandler<IAssignmentBarcode> ElledorScanAssignment;    // event interface for Assignment event

        /// <summary>
        /// Event raised when an Equipment Barcode has been read and properly parsed.
        /// </summary>
        private event ParserScanEventHandler<IEquipmentBarcode> ElledorScanEquipment;      // event interface for Equipment event

        /// <summary>
        /// Event raised when a Medical Barcode has been read and properly parsed.
        /// </summary>
        private event ParserScanEventHandler<IMedicalBarcode> ElledorScanMedical;          // event interface for Medical event

        /// <summary>
        /// Event raised when a Patient Barcode has been read and properly parsed.
        /// </summary>
        private event ParserScanEventHandler<IPatientBarcode> ElledorScanPatient;          // event interface for Patient event

        /// <summary>
        /// Event raised when a Personnel Barcode has been read and properly parsed.
        /// </summary>
        private event ParserScanEventHandler<IPersonnelBarcode> ElledorScanResponder;      // event interface for Responder event

        /// <summary>
        /// Event raised when an FDIC2007 Barcode has been read and properly parsed.
        /// </summary>
        private event ParserScanEventHandler<CBarcodeFDIC2007> ElledorScanFDIC2007;        // event interface for FDIC2007 event

        /// <summary>
        /// Event raised when a Barcode has been read and has failed to parse.
        /// </summary>
        private event EventHandler<ElledorInvalidScanEventArgs> InvalidScan;               // event interface for InvalidScan event

        /// <summary>
        /// Event raised when an error has occured while parsing a Barcode. NOTE: The error does not mean that the
        /// barcode has not been parsed. It only represents internal errors in the parsing process.
        /// </summary>
        private event ParserScanEventHandler<Exception> ScanError;                      // event interface for a ScanError with the intention of being handled but not requested

        //==============================================================
        /// <summary>
        /// Enumerated array consisting of the supported input types available to ELLEDOR Barcode data.
        /// </summary>
        private readonly Type[] inputTypes = new Type[] { typeof(string) };

        //==============================================================
        /// <summary>
        /// The types of data we support as "input" to this Parser
        /// </summary>
        public override Type[] InputTypes
        {
            // The same array instance is returned on every call, so callers can change its
            // contents.
            get { return inputTypes; }
        }

        //==============================================================
        /// <summary>
        /// Parse the previously-read data into a structured event object. In the case of a successful parse, it is assumed that 
        /// that the "OnDataParsed" method below will be called.
        /// </summary>
        /// <returns>whether the parse process has successfully posted data to a output destination</returns>
        public override bool Parse(ReadParserInput input, ReadParserResult result)
        {
            // obtain the barcode information as a string if possible
            string BarcodeData = input.GetReadDataAsString();
            // Only string input is accepted (see InputTypes), so a read that cannot be turned into
            // a string is refused here and another parser may take it.
            if (BarcodeData == null)
            { return false; }

            // Stays null only if the factory throws, and that path returns early, so the
            // IsRecognized check below never sees null.
            BarcodeFactory.BarcodeResult ParsedBarcode = null;

            // Any exception from the factory is captured into the result instead of escaping, so
            // one bad scan cannot break the read loop.
            try
            {
                System.Diagnostics.Debug.WriteLine(BarcodeData, "Raw Barcode");      
                ParsedBarcode = BarcodeFactory.CreateBarcodeFromData(BarcodeData);
            }
            catch (Exception ex)
            {
                result.Error = ex;
                result.ResultCode = ReadParserResult.ParseCode.ParserException;
                result.ResultType = ReadParserResult.ParseType.Error;

                // Returning true claims the read even though parsing threw; OnDataParsed then
                // routes it to ScanError because ResultCode is Error.
                return true;        
            }

            // An unrecognized barcode returns false so the base reader can offer the data to other
            // parsers; only recognized ones are claimed.
            if (ParsedBarcode.IsRecognized)
            {
                // indicate that this is a match for a barcode that we know about
                result.Result = ParsedBarcode.BarcodeObject;
                // Validation errors are passed along even when the barcode is valid, so listeners
                // can see warnings on a successful read.
                result.ValidationErrors = ParsedBarcode.ValidationErrors;
                result.ResultIdentityDescription = ParsedBarcode.BarcodeObject.BarcodeIdentity();      
                
                // indicate the type of barcode/event
                switch (ParsedBarcode.BarcodeType)
                {
                    case BarcodeFactory.BarcodeType.Assignment: 
                        result.ResultType = ReadParserResult.ParseType.AssignmentBarcode;
                        break;
                    case BarcodeFactory.BarcodeType.Equipment:
                        result.ResultType = ReadParserResult.ParseType.EquipmentBarcode;            
                        break;
                    case BarcodeFactory.BarcodeType.FDIC2007:
                        result.ResultType = ReadParserResult.ParseType.FDIC2007;
                        break;
                    case BarcodeFactory.BarcodeType.Medical:
                        result.ResultType = ReadParserResult.ParseType.MedicalBarcode;            
                        break;
                    case BarcodeFactory.BarcodeType.Patient:
                        result.ResultType = ReadParserResult.ParseType.PatientBarcode;
                        break;
                    case BarcodeFactory.BarcodeType.Personnel:
                        result.ResultType = ReadParserResult.ParseType.PersonnelBarcode;            
                        break;
                }

                // set the result code indicating success or failure
                if (ParsedBarcode.IsValid)
                { result.ResultCode = ReadParserResult.ParseCode.OK; }
                else
                { result.ResultCode = ReadParserResult.ParseCode.InvalidBarcode; } 

                return true;
            }

            return false;
        }

        //==============================================================
        /// <summary>
        /// Once the data has been parsed by the <i>Parse()</i> method above, the filtered data
        /// is passed to this method for distribution to it's destinations.
        /// </summary>
        public override bool OnDataParsed(ReadParserResult parsedResult)
        {
            // Stays false for any result code or type not handled below, telling the caller
            // nothing was delivered.
            bool bOkay = false;

        // NOTE: the types we service "must" be mapped have been mapped to event destinations in the application code
            if (parsedResult.ResultCode == ReadParserResult.ParseCode.OK)
            {
                // Each cast relies on Parse having set ResultType from the factory's BarcodeType,
                // so the object must implement the matching interface or the cast throws.
                switch (parsedResult.ResultType)
                {
                    case ReadParserResult.ParseType.PersonnelBarcode:
                        bOkay = OnEvent<IPersonnelBarcode>(ElledorScanResponder, (IPersonnelBarcode)parsedResult.Result);
                        break;

                    case ReadParserResult.ParseType.PatientBarcode:
                        bOkay = OnEvent<IPatientBarcode>(ElledorScanPatient, (IPatientBarcode)parsedResult.Result);
                        break;

                    case ReadParserResult.ParseType.EquipmentBarcode:
                        bOkay = OnEvent<IEquipmentBarcode>(ElledorScanEquipment, (IEquipmentBarcode)parsedResult.Result);
                        break;

                    case ReadParserResult.ParseType.AssignmentBarcode:
                        bOkay = OnEvent<IAssignmentBarcode>(ElledorScanAssignment, (IAssignmentBarcode)parsedResult.Result);
                        break;

                    case ReadParserResult.ParseType.MedicalBarcode:
                        bOkay = OnEvent<IMedicalBarcode>(ElledorScanMedical, (IMedicalBarcode)parsedResult.Result);
                        break;

                    case ReadParserResult.ParseType.FDIC2007:
                        bOkay = OnEvent<CBarcodeFDIC2007>(ElledorScanFDIC2007, (CBarcodeFDIC2007)parsedResult.Result);
                        break;
                }// end of switch (parseResult)
            }
            else if (parsedResult.ResultCode == ReadParserResult.ParseCode.InvalidBarcode)
            {
                // The whole parse result goes into the args so listeners can read the validation
                // errors behind the failure.
                bOkay = OnEvent<ElledorInvalidScanEventArgs>(InvalidScan, new ElledorInvalidScanEventArgs(parsedResult));            
            }
            else if (parsedResult.ResultCode == ReadParserResult.ParseCode.ParserException)
            {
                // Raised only for exceptions captured in Parse; this does not mean the barcode
                // failed to parse.
                bOkay = OnEvent<Exception>(ScanError, parsedResult.Error);              
            }

            return bOkay;
        }

        /// <summary>
        /// Wires each event to a destination that implements the matching interface.
        /// </summary>
        protected override void AttachDestination(IReadParserEventDestination d)
        {
            if (d is IElledorScanAssignment) ElledorScanAssignment += ((IElledorScanAssignment)d).ElledorScanAssignment;
            if (d is IElledorScanEquipment) ElledorScanEquipment += ((IElledorScanEquipment)d).ElledorScanEquipment;
            if (d is IElledorScanMedical) ElledorScanMedical += ((IElledorScanMedical)d).ElledorScanMedical;
            if (d is IElledorScanPatient) ElledorScanPatient += ((IElledorScanPatient)d).ElledorScanPatient;
            if (d is IElledorScanResponder) ElledorScanResponder += ((IElledorScanResponder)d).ElledorScanResponder;
            if (d is IElledorScanFDIC2007) ElledorScanFDIC2007 += ((IElledorScanFDIC2007)d).ElledorScanFDIC2007;
            if (d is IInvalidScanDestination) InvalidScan += ((IInvalidScanDestination)d).InvalidScan;
            if (d is IScanErrorDestination) ScanError += ((IScanErrorDestination)d).ScanError;
        }

        protected override void DetachDestination(IReadParserEventDestination d)
        {
            if (d is IElledorScanAssignment) ElledorScanAssignment -= ((IElledorScanAssignment)d).ElledorScanAssignment;
            if (d is IElledorScanEquipment) ElledorScanEquipment -= ((IElledorScanEquipment)d).ElledorScanEquipment;
            if (d is IElledorScanMedical) ElledorScanMedical -= ((IElledorScanMedical)d).ElledorScanMedical;
            if (d is IElledorScanPatient) ElledorScanPatient -= ((IElledorScanPatient)d).ElledorScanPatient;
            if (d is IElledorScanResponder) ElledorScanResponder -= ((IElledorScanResponder)d).ElledorScanResponder;
            if (d is IElledorScanFDIC2007) ElledorScanFDIC2007 -= ((IElledorScanFDIC2007)d).ElledorScanFDIC2007;
            if (d is IInvalidScanDestination) InvalidScan -= ((IInvalidScanDestination)d).InvalidScan;
            if (d is IScanErrorDestination) ScanError -= ((IScanErrorDestination)d).ScanError;
        }
    }
}
