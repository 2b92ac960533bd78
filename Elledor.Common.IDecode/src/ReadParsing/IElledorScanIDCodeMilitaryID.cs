/*
 * Implemented by an attached destination to receive MilitaryID results, carried as stDODItems
 * payloads.
 */
using Elledor.Common.IDecode;

namespace Elledor.Common.ReadParsing
{
    public interface IElledorScanIDCodeMilitaryID : IReadParserEventDestination
    {
        void ElledorScanIDCodeMilitaryID(object sender,IDecodeParserEventArgs<global::IDecode.PC.stDODItems> e);
    }
}
