/*
 * An exception carrying an integer code alongside the usual message and inner exception; the code
 * is fixed at construction and read through Code.
 */
using System;

namespace Elledor.Common.IDecode
{
    public sealed class IDReadParserException : System.Exception
    {
        int _code;
        public IDReadParserException(int code,string message,Exception innerException) : base (message,innerException)
        {
            _code = code;
        }
        public IDReadParserException(int code, string message) : base(message)
        {
            _code = code;
        }

        /// <summary>
        /// Leaves the message at the base class default.
        /// </summary>
        public IDReadParserException(int code){

            _code = code;
        }

        public int Code { get { return _code; } }
    }
}
