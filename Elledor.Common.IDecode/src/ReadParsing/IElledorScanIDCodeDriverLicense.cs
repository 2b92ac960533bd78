/*
 * Implemented by an attached destination to receive driver license results, carried as stAllData
 * payloads.
 */
using Elledor.Common.IDecode;

namespace Elledor.Common.ReadParsing
{
    public interface IElledorScanIDCodeDriverLicense : IReadParserEventDestination
    {
        void ElledorScanIDCodeDriverLicense(object sender,IDecodeParserEventArgs<global::IDecode.PC.stAllData> e);
    }
}
