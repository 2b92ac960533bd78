/*
 * Carries what a UI update handler needs for one badge job: the target printer name, the chosen
 * badge, a byte-array identity comparer, the print data and a callback that takes a short.
 */
using System;

using Elledor.App.Common.Validate;
namespace Elledor.Common.BadgePrinting
{
    #region POCO
    public class UpdateUxEventArgs : EventArgs
    {

        public UpdateUxEventArgs() { }

        /// <summary>
        /// Chains to the empty constructor and copies each argument into its property; the
        /// parameters share the property names, so the this prefix is required to assign the
        /// properties instead of the parameters.
        /// </summary>
        public UpdateUxEventArgs(
            string _sDestinationPrinter,
            string _SelectedBadge,
            Elledor.App.Common.Validate.Interfaces.IIdentityEqualityComparer<byte[]> CardIdentityPersonnelBarcodeComparer,
            CPrintData outputData,
            Action<short> callback)
            : this()
        {

            this._sDestinationPrinter = _sDestinationPrinter;
            this._SelectedBadge = _SelectedBadge;
            this.CardIdentityPersonnelBarcodeComparer = CardIdentityPersonnelBarcodeComparer;
            this.outputData = outputData;
            this.callback = callback;

        }

        public string _sDestinationPrinter { get; set; }
        public string _SelectedBadge { get; set; }
        public Elledor.App.Common.Validate.Interfaces.IIdentityEqualityComparer<byte[]> CardIdentityPersonnelBarcodeComparer { get; set; }
        public CPrintData outputData { get; set; }
        public Action<short> callback { get; set; }
    }
    #endregion
}
