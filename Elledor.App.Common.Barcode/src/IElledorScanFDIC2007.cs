using System.Collections.Generic;
using Elledor.Common.ReadParsing;

namespace Elledor.App.Common.Barcode
{    
    /// <summary>
    /// IElledorScanFDIC2007 event signature support.
    /// </summary>
    /// <remarks> 
    /// Examples:
    /// 
    ///     public IList<IReadParserEventDestination> RequestInputParserDestinationMap
    ///     {
    ///         get
    ///         {
    ///             return new IReadParserEventDestination[] 
    ///             { 
    ///                 this    // this class is the listener for STIATS ReadParser events
    ///             };
    ///         }
    ///     }
    /// 
    /// </remarks>
    public interface IElledorScanFDIC2007 : IReadParserEventDestination
    { 
        /// <summary>
        /// Receives the concrete CBarcodeFDIC2007 class instead of an interface, matching the cast
        /// in OnDataParsed, so handlers depend on that class directly.
        /// </summary>
        void ElledorScanFDIC2007(object sender, ParserScanEventArgs<CBarcodeFDIC2007> e);
    }//public interface IElledorScanFDIC2007 : IReadParserEventDestination
}
