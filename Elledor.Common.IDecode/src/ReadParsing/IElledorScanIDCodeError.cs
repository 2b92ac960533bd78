/*
 * Implemented by an attached destination to receive the exception carried by ParserException
 * results.
 */
using System;

namespace Elledor.Common.ReadParsing
{
    public interface IElledorScanIDCodeError : IReadParserEventDestination
    {
        void ElledorScanIDCodeError(object sender,ParserScanEventArgs<System.Exception> e);
    }
}
