/*
 * Scan event arguments carrying IDecode data inside an IdTypeWrapper of T.
 */
using Elledor.Common.ReadParsing;

namespace Elledor.Common.IDecode
{
    public class IDecodeParserEventArgs<T> : ParserScanEventArgs<IdTypeWrapper<T>>
    {
        public IDecodeParserEventArgs(IdTypeWrapper<T> idecodeData) : base(idecodeData)
        {
        }
    }
}
