// Stand-in for the old C# port of ZXing (namespaces com.google.zxing.*), which is not on NuGet.
// It holds only the members Elledor.QRCodeGenerator (013) calls and hands the QR encoding on to
// ZXing.Net (NuGet ZXing.Net 0.16.11).
using System;
using System.Collections;

namespace com.google.zxing
{
    /// <summary>Barcode formats; 013 encodes QR codes only.</summary>
    public enum BarcodeFormat
    {
        QR_CODE
    }

    /// <summary>Encoding hint keys; 013 passes the error correction level.</summary>
    public enum EncodeHintType
    {
        ERROR_CORRECTION
    }

    /// <summary>Thrown when data cannot be encoded (e.g. too long for a QR code).</summary>
    public class WriterException : Exception
    {
        public WriterException(string message, Exception inner) : base(message, inner) { }
    }
}

namespace com.google.zxing.qrcode.decoder
{
    /// <summary>QR error correction levels: L 7%, M 15%, Q 25%, H 30%.</summary>
    public sealed class ErrorCorrectionLevel
    {
        public static readonly ErrorCorrectionLevel L = new ErrorCorrectionLevel(global::ZXing.QrCode.Internal.ErrorCorrectionLevel.L);
        public static readonly ErrorCorrectionLevel M = new ErrorCorrectionLevel(global::ZXing.QrCode.Internal.ErrorCorrectionLevel.M);
        public static readonly ErrorCorrectionLevel Q = new ErrorCorrectionLevel(global::ZXing.QrCode.Internal.ErrorCorrectionLevel.Q);
        public static readonly ErrorCorrectionLevel H = new ErrorCorrectionLevel(global::ZXing.QrCode.Internal.ErrorCorrectionLevel.H);

        internal readonly global::ZXing.QrCode.Internal.ErrorCorrectionLevel Level;

        private ErrorCorrectionLevel(global::ZXing.QrCode.Internal.ErrorCorrectionLevel level) { Level = level; }

        public override string ToString() { return Level.ToString(); }
    }
}

namespace com.google.zxing.common
{
    /// <summary>
    /// An 8-bit greyscale matrix as the old port returned it: Array[y][x] is 0 for a black
    /// module and -1 (255) for white.
    /// </summary>
    public sealed class ByteMatrix
    {
        private readonly sbyte[][] _array;

        public ByteMatrix(int width, int height)
        {
            _array = new sbyte[height][];
            for (int y = 0; y < height; y++) _array[y] = new sbyte[width];
        }

        public int Width { get { return _array.Length == 0 ? 0 : _array[0].Length; } }
        public int Height { get { return _array.Length; } }
        public sbyte[][] Array { get { return _array; } }
    }
}

namespace com.google.zxing.qrcode
{
    using com.google.zxing.common;
    using com.google.zxing.qrcode.decoder;

    /// <summary>Renders data as a QR code matrix of at least the requested size (ZXing.Net does the encoding).</summary>
    public sealed class QRCodeWriter
    {
        public ByteMatrix encode(string contents, BarcodeFormat format, int width, int height, Hashtable hints)
        {
            if (string.IsNullOrEmpty(contents))
                throw new ArgumentException("Found empty contents");
            if (format != BarcodeFormat.QR_CODE)
                throw new ArgumentException("Can only encode QR_CODE, but got " + format);
            if (width < 0 || height < 0)
                throw new ArgumentException("Requested dimensions are too small: " + width + "x" + height);

            var netHints = new System.Collections.Generic.Dictionary<global::ZXing.EncodeHintType, object>();
            // 013 decodes "base64:" data to ISO-8859-1 text, one character per byte.
            netHints[global::ZXing.EncodeHintType.CHARACTER_SET] = "ISO-8859-1";
            if (hints != null && hints[EncodeHintType.ERROR_CORRECTION] is ErrorCorrectionLevel)
                netHints[global::ZXing.EncodeHintType.ERROR_CORRECTION] = ((ErrorCorrectionLevel)hints[EncodeHintType.ERROR_CORRECTION]).Level;

            global::ZXing.Common.BitMatrix bits;
            try
            {
                bits = new global::ZXing.QrCode.QRCodeWriter().encode(contents, global::ZXing.BarcodeFormat.QR_CODE, width, height, netHints);
            }
            catch (global::ZXing.WriterException ex)
            {
                throw new WriterException(ex.Message, ex);
            }

            ByteMatrix matrix = new ByteMatrix(bits.Width, bits.Height);
            for (int y = 0; y < bits.Height; y++)
                for (int x = 0; x < bits.Width; x++)
                    matrix.Array[y][x] = bits[x, y] ? (sbyte)0 : (sbyte)-1;
            return matrix;
        }
    }
}
