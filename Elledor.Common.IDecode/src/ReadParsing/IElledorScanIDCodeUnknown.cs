/*
 * Implemented by an attached destination to receive Unknown-type results, carried as stAllData
 * payloads.
 */
using Elledor.Common.IDecode;

namespace Elledor.Common.ReadParsing
{
    public interface IElledorScanIDCodeUnknown : IReadParserEventDestination
    {
        void ElledorScanIDCodeUnknown(object sender,IDecodeParserEventArgs<global::IDecode.PC.stAllData> e);
    }
}
