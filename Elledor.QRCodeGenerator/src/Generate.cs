/*
 * Encodes a text string as a QR code and writes it to a file as a one-bit-per-pixel BMP, for
 * callers that reach the class through COM. RenderImage optionally Base64-decodes the input, maps
 * a one-letter error-correction level to a hint, has the ZXing QRCodeWriter build a module matrix,
 * then packs that matrix row by row into the locked bitmap buffer before saving. Failures are
 * reported as the returned exception message rather than thrown, and an empty string means
 * success.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using com.google.zxing;
using com.google.zxing.qrcode;
using com.google.zxing.common;
using com.google.zxing.qrcode.decoder;

namespace Elledor.QRCodeGenerator
{
    /// <summary>
    /// ClassInterfaceType.AutoDispatch exposes the public methods to COM clients through a
    /// late-bound IDispatch interface, with the fixed GUID as the class identity.
    /// </summary>
    [GuidAttribute("AF91E076-3444-4A59-87EF-655DECD774C3"), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Generate
    {
        /// <summary>
        /// Returns data unchanged; the size and error-correction arguments are not read.
        /// </summary>
        public string RenderImageInfo(string data, int imagesizeh, int imagesizew, string errorcorrection)
        {
            return data;
        }

        public string RenderImage(string data, string outfile, int imagesizeh, int imagesizew, string errorcorrection) 
        {
            string result = string.Empty;            
            try
            {
                // Input longer than seven characters that starts with "base64:" in any letter case
                // has that prefix stripped and the rest decoded, so "base64:aGk=" becomes "hi".
                if (!string.IsNullOrEmpty(data) && data.Length  > 7)
                {
                    if (data.Substring(0, 7).ToLower() == "base64:")
                    {
                        data = Base64Decode(data.Substring(7, data.Length - 7));
                    }
                }
                QRCodeWriter writer = new QRCodeWriter();
                System.Collections.Hashtable hints = new Hashtable();
                // A null, lowercase or unrecognised level falls through to the default and uses L.
                switch (errorcorrection)
                {
                    case ("L"): // 7%
                        hints.Add(EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.L);
                        break;
                    case ("M"): // 15%
                        hints.Add(EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.M);
                        break;
                    case ("Q"): // 25%
                        hints.Add(EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.Q);
                        break;
                    case ("H"): // 30%
                        hints.Add(EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.H);
                        break;
                    default:
                        hints.Add(EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.L);
                        break;
                }
                
                // Width is passed before height here, and the bitmap below is sized from the
                // matrix the writer returns.
                ByteMatrix qrResult = writer.encode(data, BarcodeFormat.QR_CODE, imagesizew, imagesizeh, hints);

                Bitmap nBitmap = new Bitmap(qrResult.Width, qrResult.Height, PixelFormat.Format1bppIndexed);
                BitmapData nBMPData = nBitmap.LockBits(new Rectangle(0, 0, nBitmap.Width, nBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
                IntPtr ptrBMP = nBMPData.Scan0;

                // Stride is the padded byte length of one row, so this covers every row's padding
                // too.
                int NumBytes = nBMPData.Height * nBMPData.Stride;
                byte[] rgbValues = new byte[NumBytes];
                // Reading the current buffer first means the padding bytes past each row's packed
                // bits are written back unchanged.
                Marshal.Copy(ptrBMP, rgbValues, 0, NumBytes);
                // Matrix cells equal to 0 become bit 0 (palette index 0); every other value
                // becomes bit 1.
                byte bitColor = 0;

                byte whiteBit = 1;

                byte[] bitBuffer = new byte[8];
                int byteRow = 0;
                // USED TO KEEP TRACK OF HOW MANY BITS HAVE BEEN ORDERED
                int bitArrayIterator = 0;

                // Pixels are packed most significant bit first; for a width of 21, each row yields
                // two full bytes plus a third whose top five bits hold pixels 16 to 20 and whose
                // low three bits are zero.
                for (int i = 0; i < nBMPData.Height; i++)
                {
                    // STARTING POSITION TO PLACE THE BYTE
                    byteRow = i * nBMPData.Stride;

                    // EARCH BIT OF THE ROW
                    for (int j = 0; j < nBMPData.Width; j++)
                    {
                        // FILL THE ARRAY
                        bitBuffer[bitArrayIterator] = qrResult.Array[i][j] == bitColor ? bitColor : whiteBit;
                        bitArrayIterator++;

                        // IF ENOUGH BITS FOR A BYTE ARE COLLECTED COMBINE THEM AND PLACE IT IN IMAGE DATA
                        if (bitArrayIterator == 8)
                        {
                            // COMBINE BITS TO FORM A BYTE
                            int tmpByte = bitBuffer[0] << 7 | bitBuffer[1] << 6 | bitBuffer[2] << 5 | bitBuffer[3] << 4 | bitBuffer[4] << 3 | bitBuffer[5] << 2 | bitBuffer[6] << 1 | bitBuffer[7];

                            // PLACE IT IN THE IMAGE
                            rgbValues[byteRow] = Convert.ToByte(tmpByte);

                            // RESET INDEX TO BEGIN GATHERING BITS FOR NEXT BYTE
                            while (bitArrayIterator > 0)
                            {
                                // Clearing the buffer matters because a partial final byte
                                // combines all eight slots, and stale bits would otherwise fill
                                // its unused positions.
                                bitArrayIterator--;
                                bitBuffer[bitArrayIterator] = 0;
                            }

                            // NEXT BYTE
                            byteRow++;
                        }
                    }

                    // IF THE WIDTH IS NOT DIVISIBLE BY 8 WE HAVE BITS BEFORE THE NEXT ROW STARTS WE COLLECT THEM AND FILL ZEROS
                    if (bitArrayIterator > 0)
                    {
                        // COMBINE BITS TO FROM A BYTE
                        int tmpByte = bitBuffer[0] << 7 | bitBuffer[1] << 6 | bitBuffer[2] << 5 | bitBuffer[3] << 4 | bitBuffer[4] << 3 | bitBuffer[5] << 2 | bitBuffer[6] << 1 | bitBuffer[7];

                        // PLACE IT IN THE IMAGE
                        rgbValues[byteRow] = Convert.ToByte(tmpByte);

                        while (bitArrayIterator > 0)
                        {
                            bitArrayIterator--;
                            bitBuffer[bitArrayIterator] = 0;
                        }
                    }
                }

                // The packed bytes must be copied back before UnlockBits, and saving only after
                // unlocking.
                Marshal.Copy(rgbValues, 0, ptrBMP, NumBytes);

                nBitmap.UnlockBits(nBMPData);

                nBitmap.Save(outfile, ImageFormat.Bmp);
            }
            catch (Exception ex) 
            {
                // Any failure, including a bad path or a matrix the writer cannot encode, ends up
                // as the returned message.
                result = ex.Message;
            }
            return result;
        }

        private string Base64Decode(string data)
        {
            // If the text is not valid Base64, the catch leaves result as the undecoded input.
            string result = data;
            try
            {
                byte[] bytes = Convert.FromBase64String(data);

                // Latin-1 turns each decoded byte into exactly one character with code 0 to 255.
                Encoding latin1Encoding = Encoding.GetEncoding("iso-8859-1");
                result = latin1Encoding.GetString(bytes);
            }
            catch (Exception)
            {}
            return result;
        }
    }
}
