/*
 * Turns scanned bytes into a Tag by calling Tag.Read with a required stream header. Parse then
 * fills a ReadParserResult with the tag, a parse code, a parse type chosen from the tag's runtime
 * type and, for organizational or patient tags, an identity description. OnDataParsed takes such a
 * result and raises the one private event that matches its code and type. These events have
 * subscribers only through AttachDestination, which subscribes a destination to every event whose
 * interface it implements, and DetachDestination, which mirrors it. Parse must fill the result
 * before OnDataParsed can route it.
 */
using System;
using System.Diagnostics;
using Elledor.Common.ReadParsing;
using Elledor.Tags;
using Elledor.Tags.IO;
using Elledor.Tags.Variables;

namespace Elledor.Tags.Parsing
{
    /// <summary>
    /// Parses read input into the objects of the Tags namespace.
    /// </summary>
    /// <remarks>
    /// This class is used to parse a <c>ReadParserInput</c> object containing
    /// a byte array of data into more abstract objects in the Tags
    /// assembly.
    /// 
    /// Parsing is usually done on objects that are received from a scanning
    /// device.
    /// 
    /// Events are fired as the type of object is determined from the data.
    /// </remarks>
    public sealed class TagParser : ExtendedReadParser
    {
        // This is the input type(s) that we know about.
        private readonly Type[] inputTypes = { typeof(byte[]) };

        // Events for reporting information read from a scan.
        private event ParserScanEventHandler<Assignment> ElledorScanAssignmentTag;
        private event ParserScanEventHandler<Company> ElledorScanCompanyTag;
        private event ParserScanEventHandler<Crew> ElledorScanCrewTag;
        private event ParserScanEventHandler<Equipment> ElledorScanEquipmentTag;
        private event ParserScanEventHandler<Medical> ElledorScanMedicalTag;
        private event ParserScanEventHandler<Personnel> ElledorScanPersonnelTag;
        /// <summary>
        /// Raised by OnDataParsed with the exception that Parse stored in Error when Tag.Read
        /// threw.
        /// </summary>
        private event ParserScanEventHandler<Exception> ScanError;
        /// <summary>
        /// Raised for InvalidBarcode results, which Parse produces for empty or unsupported
        /// payloads.
        /// </summary>
        private event EventHandler<ElledorInvalidScanEventArgs> InvalidScan;

        /// <summary>
        /// Lists the only input type Parse accepts, matching its byte[] check.
        /// </summary>
        public override Type[] InputTypes
        {
            get
            {
                return inputTypes;
            }
        }

        /// <summary>
        /// Parses an <c>ReadParserInput</c> object.
        /// </summary>
        /// <param name="input">
        /// The readInput to parse.
        /// </param>
        /// <param name="result">
        /// The result that receives what was parsed.
        /// </param>
        public override bool Parse(ReadParserInput input, ReadParserResult result)
        {
            // Any other ReadData type is traced and refused with false, and result is left
            // untouched.
            if (!(input.ReadData is byte[]))
            {
                Trace.WriteLine(string.Format("{0}: Input type '{1}' is not supported.",
                    typeof(TagParser).FullName, input.ReadData.GetType()));
                return false;
            }

            TagReadResult readResult;

            // A throw from Tag.Read becomes an Error result with ParserException, and the method
            // returns true, unlike the false returned for an unsupported input type.
            try
            {
                TagReadOptions options = new TagReadOptions {HeaderMode = StreamHeaderMode.RequireHeader};
                readResult = Tag.Read((byte[])input.ReadData, options);
            }
            catch (Exception ex)
            {
                result.Error = ex;
                result.ResultCode = ReadParserResult.ParseCode.ParserException;
                result.ResultType = ReadParserResult.ParseType.Error;
                return true;
            }

            // EmptyPayload and UnsupportedPayload both become InvalidBarcode with type Unknown and
            // one validation message. Any read code not listed here falls out of the switch and
            // returns false.
            switch (readResult.ResultCode)
            {
                case ReadResultCode.EmptyPayload:
                    result.ResultType = ReadParserResult.ParseType.Unknown;
                    result.ResultCode = ReadParserResult.ParseCode.InvalidBarcode;
                    result.ValidationErrors = new object[] {"Tag did not contain a payload."};
                    return true;
                case ReadResultCode.UnsupportedPayload:
                    result.ResultType = ReadParserResult.ParseType.Unknown;
                    result.ResultCode = ReadParserResult.ParseCode.InvalidBarcode;
                    result.ValidationErrors = new object[] { "Tag contained an unsupported payload." };
                    return true;
                case ReadResultCode.Ok:
                    Tag tag = readResult.Tag;
                    result.Result = tag;
                    result.ResultCode = ReadParserResult.ParseCode.OK;

                    // The first matching type wins. A tag that matches none of these keeps its
                    // previous ResultType, even though ResultCode is already OK.
                    if (tag is Assignment)
                        result.ResultType = ReadParserResult.ParseType.AssignmentBarcode;
                    else if (tag is Personnel)
                        result.ResultType = ReadParserResult.ParseType.PersonnelBarcode;
                    else if (tag is Equipment)
                        result.ResultType = ReadParserResult.ParseType.EquipmentBarcode;
                    else if (tag is Medical)
                        result.ResultType = ReadParserResult.ParseType.MedicalBarcode;
                    else if (tag is Company)
                        result.ResultType = ReadParserResult.ParseType.Company;
                    else if (tag is Crew)
                        result.ResultType = ReadParserResult.ParseType.Crew;
                    else if (tag is Patient)
                        result.ResultType = ReadParserResult.ParseType.PatientBarcode;

                    // Example: a tag of runtime type Personnel with CountryCode A, TerritoryCode
                    // B, category alt code C, organization IdentityCode D and tag IdentityCode E
                    // gives "Personnel Tag: A.B.C.D\t ID: E". The name comes from GetType(), so it
                    // is the concrete class name.
                    if (result.Result is IOrganizationalTag)
                    {
                        IOrganizationalTag idtag = (IOrganizationalTag) result.Result;
                        Organization org = idtag.Organization;
                        result.ResultIdentityDescription = idtag.GetType().Name +
                                                           " Tag: " + org.CountryCode + '.' + org.TerritoryCode + '.' +
                                                           org.Category.GetAltCode() + '.' +
                                                           org.IdentityCode + "\t" +
                                                           " ID: " + idtag.IdentityCode;
                    }
                    else if (result.Result is Patient)
                    {
                        // Patient tags carry no organization, so only their own identity code is
                        // shown.
                        result.ResultIdentityDescription = "Patient ID: " + ((Patient) result.Result).IdentityCode;
                    }

                    return true;
            }

            // Reached only for read result codes other than Ok, EmptyPayload and
            // UnsupportedPayload.
            return false;
        }

        /// <summary>
        /// Fires the event which reports what was parsed.
        /// </summary>
        /// <param name="parsedResult"></param>
        public override bool OnDataParsed(ReadParserResult parsedResult)
        {
            // Stays false when the result code is none of OK, InvalidBarcode or ParserException,
            // or when an OK type has no case below. PatientBarcode and Unknown have no case here,
            // so no event fires for them.
            bool handled = false;
            if (parsedResult.ResultCode == ReadParserResult.ParseCode.OK)
            {
                switch (parsedResult.ResultType)
                {
                    // The casts depend on Parse having set ResultType from the same Result's
                    // runtime type. A result built elsewhere with a mismatched pair would throw
                    // InvalidCastException.
                    case ReadParserResult.ParseType.AssignmentBarcode:
                        handled = OnEvent(ElledorScanAssignmentTag, (Assignment)parsedResult.Result);
                        break;
                    case ReadParserResult.ParseType.Company:
                        handled = OnEvent(ElledorScanCompanyTag, (Company) parsedResult.Result);
                        break;
                    case ReadParserResult.ParseType.Crew:
                        handled = OnEvent(ElledorScanCrewTag, (Crew) parsedResult.Result);
                        break;
                    case ReadParserResult.ParseType.MedicalBarcode:
                        handled = OnEvent(ElledorScanMedicalTag, (Medical) parsedResult.Result);
                        break;
                    case ReadParserResult.ParseType.PersonnelBarcode:
                        handled = OnEvent(ElledorScanPersonnelTag, (Personnel) parsedResult.Result);
                        break;
                    case ReadParserResult.ParseType.EquipmentBarcode:
                        handled = OnEvent(ElledorScanEquipmentTag, (Equipment) parsedResult.Result);
                        break;
                }
            }
            else if (parsedResult.ResultCode == ReadParserResult.ParseCode.InvalidBarcode)
            {
                // Subscribers receive the whole result wrapped in the event args, so they can read
                // ValidationErrors and ResultType.
                handled = OnEvent(InvalidScan, new ElledorInvalidScanEventArgs(parsedResult));
            }
            else if (parsedResult.ResultCode == ReadParserResult.ParseCode.ParserException)
            {
                // Passes the exception that Parse stored in Error.
                handled = OnEvent(ScanError, parsedResult.Error);
            }

            return handled;
        }

        /// <summary>
        /// Wires each event to a destination that implements the matching interface.
        /// </summary>
        protected override void AttachDestination(IReadParserEventDestination d)
        {
            // A destination that implements several of these interfaces is subscribed to each
            // matching event. Attaching the same destination twice combines its handler twice, so
            // each scan would notify it twice.
            if (d is IElledorScanAssignmentTag) ElledorScanAssignmentTag += ((IElledorScanAssignmentTag)d).ElledorScanAssignment;
            if (d is IElledorScanCompanyTag) ElledorScanCompanyTag += ((IElledorScanCompanyTag)d).ElledorScanCompanyTag;
            if (d is IElledorScanCrewTag) ElledorScanCrewTag += ((IElledorScanCrewTag)d).ElledorScanCrewTag;
            if (d is IElledorScanEquipmentTag) ElledorScanEquipmentTag += ((IElledorScanEquipmentTag)d).ElledorScanEquipmentTag;
            if (d is IElledorScanMedicalTag) ElledorScanMedicalTag += ((IElledorScanMedicalTag)d).ElledorScanMedical;
            if (d is IElledorScanPersonnelTag) ElledorScanPersonnelTag += ((IElledorScanPersonnelTag)d).ElledorScanPersonnelTag;
            if (d is IScanErrorDestination) ScanError += ((IScanErrorDestination)d).ScanError;
            if (d is IInvalidScanDestination) InvalidScan += ((IInvalidScanDestination)d).InvalidScan;
        }

        protected override void DetachDestination(IReadParserEventDestination d)
        {
            // Mirrors AttachDestination. Delegate removal takes out one occurrence per call, so a
            // destination attached twice needs two detaches. Removing a handler that was never
            // added leaves the event unchanged.
            if (d is IElledorScanAssignmentTag) ElledorScanAssignmentTag -= ((IElledorScanAssignmentTag)d).ElledorScanAssignment;
            if (d is IElledorScanCompanyTag) ElledorScanCompanyTag -= ((IElledorScanCompanyTag)d).ElledorScanCompanyTag;
            if (d is IElledorScanCrewTag) ElledorScanCrewTag -= ((IElledorScanCrewTag)d).ElledorScanCrewTag;
            if (d is IElledorScanEquipmentTag) ElledorScanEquipmentTag -= ((IElledorScanEquipmentTag)d).ElledorScanEquipmentTag;
            if (d is IElledorScanMedicalTag) ElledorScanMedicalTag -= ((IElledorScanMedicalTag)d).ElledorScanMedical;
            if (d is IElledorScanPersonnelTag) ElledorScanPersonnelTag -= ((IElledorScanPersonnelTag)d).ElledorScanPersonnelTag;
            if (d is IScanErrorDestination) ScanError -= ((IScanErrorDestination)d).ScanError;
            if (d is IInvalidScanDestination) InvalidScan -= ((IInvalidScanDestination)d).InvalidScan;
        }
    }
}
