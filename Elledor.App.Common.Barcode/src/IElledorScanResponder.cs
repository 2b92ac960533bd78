using System.Collections.Generic;
using Elledor.Common.ReadParsing;

namespace Elledor.App.Common.Barcode
{    
    /// <summary>
    /// IElledorScanResponder event signature support.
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
    public interface IElledorScanResponder : IReadParserEventDestination
    { 
        /// <summary>
        /// Personnel barcodes arrive through the Responder name; the parser raises
        /// ElledorScanResponder for ParseType.BarcodeTypePersonnel.
        /// </summary>
        void ElledorScanResponder(object sender, ParserScanEventArgs<IPersonnelBarcode> e);
    }
}
