/*
 * Wraps a USB barcode reader behind the scanner interface and turns each scanned byte array into a
 * background event. InitializeReader must run first, because it creates the USB reader that
 * StartRead and TerminateReader use. RaiseDataScan strips a one- or three-byte symbology prefix
 * from the scan, maps that prefix to a barcode type name, and raises BarcodeScannedEvent on a
 * thread-pool thread.
 */
using System;
using System.Text;
using System.Threading;

namespace Elledor.Scanner.Reader.ReaderPCExt
{
    public class USBHID : IScanner, IDisposable
    {
        /// <summary>
        /// Null until InitializeReader runs, and set back to null by TerminateReader, so StartRead
        /// only works between those two calls.
        /// </summary>
        private USBReader USB;

        private string _deviceid;
        public string DeviceID
        {
            get { return _deviceid; }
            set { _deviceid = value; }
        }

        public USBHID(string deviceID)
        {
            this.DeviceID = deviceID;
        }

        ~USBHID()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only the disposing path releases the reader; a finalizer call leaves it untouched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (USB != null)
                {
                    USB.Dispose();
                    USB = null;
                }
            }            
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void RaiseDataScan(byte[] scannedData)
        {
            if (BarcodeScannedEvent != null)
            {
                // A first byte of 80 marks a three-byte prefix, and any other value marks a
                // one-byte prefix. For example, a 10-byte scan starting with 80 yields a 7-byte
                // payload copied from index 3. An empty array throws here.
                int len = scannedData[0] == 80 ? 3 : 1;

                var newArray = new byte[scannedData.Length - len];
                Buffer.BlockCopy(scannedData, len, newArray, 0, newArray.Length);
                // The prefix bytes are decoded as UTF-8 text so they can be matched against the
                // string cases in SymbolCodedBarCodeLookUp.
                var symCod = SymbolCodedBarCodeLookUp(Encoding.UTF8.GetString(scannedData, 0, len));

                ThreadPool.QueueUserWorkItem(obj =>
                {
                    // The handler is read again on the worker thread because subscribers may have
                    // been removed since the check above.
                    var handler = BarcodeScannedEvent;
                    if (handler != null) handler(this, (BarcodeReadArgs)obj);
                }, (new BarcodeReadArgs(newArray, symCod)));
            }
        }

        /// <summary>
        /// Any identifier not listed here, including a wrongly sized prefix, returns "UNKNOWN".
        /// </summary>
        public string SymbolCodedBarCodeLookUp(string symbolCodeIdentifer)
        {
            switch (symbolCodeIdentifer)
            {
                case "A":
                    return "UPCEAN";

                case "B":
                    return "CODE39CODE32";

                case "C":
                    return "CODABAR";

                case "D":
                    return "CODE128";

                case "E":
                    return "CODE93";

                case "F":
                    return "INT25";

                case "G":
                    return "IATA25";

                case "H":
                    return "CODE11";

                case "J":
                    return "MSI";

                case "K":
                    return "EAN128";

                case "L":
                    return "BOOKLANDEAN";

                case "M":
                    return "TRIOPTIC";

                case "N":
                    return "COUPON";

                case "R":
                    return "RSS";

                case "T":
                    return "TLCODE39";

                case "X":
                    return "PDF417TYPE";

                case "P00":
                    return "DATAMATRIX";

                case "P01":
                    return "QR";

                case "P02":
                    return "MAXICODE";

                case "P03":
                    return "POSTNET";

                case "P04":
                    return "PLANET";

                case "P05":
                    return "JAPPOSTAL";

                case "P06":
                    return "UKPOSTAL";

                case "P08":
                    return "DUTCHPOST";

                case "P09":
                    return "AUSPOSTAL";

                default:
                    return "UNKNOWN";
            }
        }

        public event EventHandler<BarcodeReadArgs> BarcodeScannedEvent;


        public bool InitializeReader()
        {
            // The reader is given this instance.
            USB = new USBReader(this);
            USB.OpenScanner();
            return true;
        }

        public void TerminateReader()
        {
            USB.CloseScanner();
            // Disposing here nulls USB, so a later StartRead or TerminateReader needs
            // InitializeReader again.
            Dispose(true);
        }

        public void StartRead()
        {
            USB.StartReading();
        }

        public void StopRead()
        {

        }
    }
}
