/*
 * Declares the members a barcode class exposes: generating its text, validating its data with
 * messages, recognizing raw scan data, and giving an identity string.
 */
using System.Collections.Generic;

namespace Elledor.App.Common.Barcode
{
    public interface ICBarcodeBase
    {
        string GenerateBarcode();
        string GenerateBarcode(bool bIgnoreLength);
        bool ValidateData(out IList<string> sMsg);

        int BarcodeLength { set; get; }
        bool Handles(string sBarcodeData, out IList<string> sbMsg, out bool RecognizedBarcode);
        string BarcodeIdentity();
    }
}
