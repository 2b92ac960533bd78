using Elledor.Common.ScanHandling;

namespace Elledor.App.evacTRAX.Scanning
{
    /// <summary>
    /// Defines a custom <see cref="IScanDestination"/>.
    /// </summary>
    public interface IEvacueeScanDestination : IScanDestination
    {
        #region Methods (1)

        // Public Methods (1) 

        /// <summary>
        /// Signals an <see cref="EvacueeTag{TTag, TBarcode}"/> has been scanned.
        /// </summary>
        /// <param name="sender">
        /// <see cref="ScanManager"/> that performed the scan.
        /// </param>
        /// <param name="e">
        /// <see cref="EvacueeScannedEventArgs"/> containing information for the evacuee that was scanned.
        /// </param>
        void EvacueeScanned(object sender, EvacueeScannedEventArgs e);

        #endregion Methods (1)
    }
}
