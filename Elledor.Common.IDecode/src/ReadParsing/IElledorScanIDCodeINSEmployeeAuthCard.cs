/*
 * Implemented by an attached destination to receive INSEmployeeAuthCard results, carried as
 * stINSEmpAuthItems payloads.
 */
using Elledor.Common.IDecode;

namespace Elledor.Common.ReadParsing
{
    public interface IElledorScanIDCodeINSEmployeeAuthCard : IReadParserEventDestination
    {
        void ElledorScanIDCodeINSEmployeeAuthCard(object sender,IDecodeParserEventArgs<global::IDecode.PC.stINSEmpAuthItems> e);
    }
}
