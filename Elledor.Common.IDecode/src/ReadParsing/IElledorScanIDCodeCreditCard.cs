/*
 * Implemented by an attached destination to receive credit card results as stCCItems payloads.
 */
using Elledor.Common.IDecode;

namespace Elledor.Common.ReadParsing
{
    public interface IElledorScanIDCodeCreditCard : IReadParserEventDestination
    {
        void ElledorScanIDCodeCreditCard(object sender,IDecodeParserEventArgs<global::IDecode.PC.stCCItems> e);
    }
}
