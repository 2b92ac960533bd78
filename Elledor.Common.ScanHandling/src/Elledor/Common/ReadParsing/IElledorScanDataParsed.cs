/*
 * Defines a parser event destination that also receives the fallback parsed-data event, with the
 * parser result.
 */
using Elledor.Common.ScanHandling;

namespace Elledor.Common.ReadParsing
{
    public interface IElledorScanDataParsed : IReadParserEventDestination
    {
        void ElledorScanDataParsed(object sender, ElledorScanElledorScanDataParsedEventArgs e);
    }
}
