/*
 * Event data for a completed read. The constructor fills the byte count, raw text and type name,
 * while Barcode stays null until a caller assigns it.
 */
using System;

namespace Elledor.App.Common.Barcode
{
    public class CBarcodeReadArgs : EventArgs
    {
        public int BytesRead;
        public ICBarcodeBase Barcode;
        public string BarcodeData = string.Empty;
        public string BarcodeType = string.Empty;

        public CBarcodeReadArgs(int nBytesRead, string sBarcodeData, string sType)
        {
            BytesRead = nBytesRead;
            BarcodeData = sBarcodeData;
            BarcodeType = sType;
        }

        /// <summary>
        /// This constructor is private, so outside code must supply all three values.
        /// </summary>
        private CBarcodeReadArgs()
            : base()
        {
        }

    } // class CBarcodeReadArgs
}
