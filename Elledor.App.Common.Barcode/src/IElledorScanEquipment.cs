using System.Collections.Generic;
using Elledor.Common.ReadParsing;

namespace Elledor.App.Common.Barcode
{    
    /// <summary>
    /// IElledorScanEquipment event signature support.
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
    public interface IElledorScanEquipment : IReadParserEventDestination
    { 
        /// <summary>
        /// Destinations implementing this are bound to the parser's ElledorScanEquipment event, so
        /// the method name must match that event.
        /// </summary>
        void ElledorScanEquipment(object sender, ParserScanEventArgs<IEquipmentBarcode> e);
    }
}
