/*
 * A fallback that accepts any input: OnHandles returns an empty list without parsing, the result
 * CBarcodePerson gives on a match. Validating or generating throws, so this barcode can only be
 * identified, as "Unknown".
 */
using System;
using System.Collections.Generic;

namespace Elledor.App.Common.Barcode
{
    public class CBarcodeUnknown : CBarcodeBase, IRawBarcode
    {          
        protected override IList<string> OnHandles(string sBarcodeData)
        {
            return new List<string>();
        }

        public override bool ValidateData(out IList<string> sMsg, bool bAdjustData)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        protected override string GenerateBarcodeString(bool bIgnoreLength)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        public override string BarcodeIdentity() 
        {
            return "Unknown";
        }
    }
}
