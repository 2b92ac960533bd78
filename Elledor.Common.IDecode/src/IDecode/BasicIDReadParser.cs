/*
 * Turns raw string read data into a typed ID or card result through an IDecode checker. The
 * checker comes from the initialized IDecodeManager singleton or from the caller. Parse passes the
 * data to ProcessData, then reads the decoded fields back from the checker's properties and wraps
 * the struct that matches the card type. A status of -100 is reported as a parser exception, while
 * null data and other negative statuses return false.
 */
using System;
using Elledor.Common.ReadParsing;

namespace Elledor.Common.IDecode
{
    public class BasicIDReadParser : ReadParser
    {
        private global::IDecode.PC.Checker _checker;

        public BasicIDReadParser()
        {
            // IDecodeManager.Init must run before this constructor, or it throws.
            var mgr = IDecodeManager.Instance;
            if (mgr == null)
            {
                throw new InvalidOperationException("IDecodeManager has not been initialized.");
            }
            _checker = mgr.Checker;
        }
        /// <summary>
        /// Lets callers supply a checker directly, so parsing does not depend on the singleton
        /// being initialized.
        /// </summary>
        public BasicIDReadParser(global::IDecode.PC.Checker checker)
        {
            _checker = checker;
        }

        public override Type[] InputTypes
        {
            get { return new[] { typeof(string), typeof(string[]) }; }
        }

        public override bool Parse(ReadParserInput input, ReadParserResult result)
        {
            var data = input.GetReadDataAsString();
            if (data != null)
            {
                // A status of zero or above counts as success. The decoded values then come from
                // the checker's properties, not from this return value.
                int status = _checker.ProcessData(data);
                if (status > -1)
                {
                    result.ResultCode = ReadParserResult.ParseCode.OK;
                    // CardType picks which checker struct becomes the result; for example, 1 wraps
                    // CreditCardItems as CreditCard. Any unlisted type still returns OK, with
                    // AllData wrapped as Unknown.
                    switch (_checker.AllData.CardType)
                    {
                        case 0:
                            result.ResultType = ReadParserResult.ParseType.DriverLicense;
                            result.Result = new IdTypeWrapper<global::IDecode.PC.stAllData>(_checker.AllData);
                            break;
                        case 1:
                            result.ResultType = ReadParserResult.ParseType.CreditCard;
                            result.Result = new IdTypeWrapper<global::IDecode.PC.stCCItems>(_checker.CreditCardItems);
                            break;
                        case 2:
                            result.ResultType = ReadParserResult.ParseType.MilitaryID;
                            result.Result = new IdTypeWrapper<global::IDecode.PC.stDODItems>(_checker.MilitaryCardItems);
                            break;
                        case 3:
                            result.ResultType = ReadParserResult.ParseType.INSEmployeeAuthCard;
                            result.Result = new IdTypeWrapper<global::IDecode.PC.stINSEmpAuthItems>(_checker.INSEmployeeAuthItems);
                            break;
                        default:
                            result.ResultType = ReadParserResult.ParseType.Unknown;
                            result.Result = new IdTypeWrapper<global::IDecode.PC.stAllData>(_checker.AllData);
                            break;
                    }
                    return true;
                }
                // Returns true with an Error result, unlike -1 and other negative statuses, which
                // return false.
                if (status == -100)
                {
                    result.ResultType = ReadParserResult.ParseType.Error;
                    result.ResultCode = ReadParserResult.ParseCode.ParserException;
                    result.Error = new IDReadParserException(status, "A GA license was scanned but no USB dongle was found, or the USB dongle is malfunctioning.");
                    return true;
                }
            }
            return false;
        }
    }
}
