using System;

namespace Elledor.Smartcard
{
    /// <summary>
    /// Parses a patron-format record from fixed absolute offsets: an 88-byte header, then the
    /// biometric data block, then the signature block.
    /// </summary>
    public class PIVPatronFormat
    {
        // Header contents      Size        Header field ID     Description
        // Header version       char            1           Version 010
        private byte _headerVersion;
        // Security options     unsigned char   2           Options field
        private byte _securityOptions;
        // BDB length           unsigned int    7           Length of biometric data block (bytes)
        private byte[] _BDBLength;
        // Signature block      unsigned short  6           Length of signature block (bytes)
        private byte[] _SBLength;          
        // BDB format owner     unsigned short  16          Patron Format = 0x1A01
        private byte[] _BDBFormatOwner;
        // BDB format type      unsigned short  17          Patron Format = 0x500D
        private byte[] _BDBFormatType;
        // Biometric creation   char[8]         9           Creation date and time (UTC GMT) of biometric
        private byte[] _biometricCreationDate;
        // Validity period      char[16] -                  See Common Biometric Exchange Formats Framework
        private byte[] _validityPeriod;
        // Biometric type       3 bits          12          Face = 0x000002
        private byte[] _biometricType;
        // Biometric data type  unsigned char   14          Intensity = 0x01
        private byte _biometricDataType;
        // Biometric data       unsigned char   15          Required data quality of the biometric
        private byte _biometricDataQuality;
        //  quality 
        // Creator              char[18]                    Device and agency performing the collection
        private byte[] _creator;

        // FASC-N               char[25]                    Per [6]
        private byte[] _FASCN;

        // Reserved             4                           unused
        private byte[] _reserved;

        private byte[] _image;

        private byte[] _signatureBlock;

        public PIVPatronFormat(byte[] bytes)
        {
            Parse(bytes);
        }

        /// <summary>
        /// Parses genearal header and Biometric data block
        /// </summary>
        /// <param name="bytes"></param>
        private void Parse(byte[] bytes)
        {
             // Offsets here are absolute and the copy helpers advance nothing, so each offset must
             // match the header layout above.
             CopyByte(bytes, ref _headerVersion, 0);
             CopyByte(bytes, ref _securityOptions, 1);

             CopyBytes(bytes, ref _BDBLength, 2, 4);
             CopyBytes(bytes, ref _SBLength, 6, 2);
             CopyBytes(bytes, ref _BDBFormatOwner, 8, 2);
             CopyBytes(bytes, ref _BDBFormatType, 10, 2);
             CopyBytes(bytes, ref _biometricCreationDate, 12, 8);
             CopyBytes(bytes, ref _validityPeriod, 20, 16);
             CopyBytes(bytes, ref _biometricType, 36, 3);
             CopyByte(bytes, ref _biometricDataType, 39);
             CopyByte(bytes, ref _biometricDataQuality, 40);
             CopyBytes(bytes, ref _creator, 41, 18);
             CopyBytes(bytes, ref _FASCN, 59, 25);
             CopyBytes(bytes, ref _reserved, 84, 4);
             // Length decodes _BDBLength, so that field must be copied before this line. Bytes 00
             // 00 10 00 give 4096, which puts the signature block at 88 + 4096 = 4184.
             CopyBytes(bytes, ref _image, 88, this.Length);

             int offset = 88 + this.Length;

             CopyBytes(bytes, ref _signatureBlock, offset, this.SBLength);
        }

        public byte[] Image
        {
            get { return this._image; }
        }
        /// <summary>
        /// Unlike the PIVFacesFormat helper, this one leaves the offset unchanged.
        /// </summary>
        internal static void CopyBytes(byte[] fromArray, ref byte[] toArray, int offset, int length)
        {
            toArray = new byte[length];
            for (int i = 0; i < length; i++)
            {
                toArray[i] = fromArray[i + offset];
            }
        }
        internal static void CopyByte(byte[] fromArray, ref byte toByte, int offset)
        {
            toByte = fromArray[offset];
        }

        /// <summary>
        /// Decodes the 4-byte BDB length as big-endian by reversing it before BitConverter reads it
        /// on a little-endian host.
        /// </summary>
        public int Length
        {
            get
            {
                int len = _BDBLength.Length;
                byte[] b = new byte[len];
                for (int i = 0; i < len; i++)
                {
                    b[i] = _BDBLength[len - i - 1];
                }
                return BitConverter.ToInt32(b, 0);
            }
        }
        
        /// <summary>
        /// This is read as signed 16-bit, so values of 0x8000 or more come out negative and the
        /// signature copy in Parse then throws OverflowException.
        /// </summary>
        public int SBLength
        {
            get
            {
                int len = _SBLength.Length;
                byte[] b = new byte[len];
                for (int i = 0; i < len; i++)
                {
                    b[i] = _SBLength[len - i - 1];
                }
                return BitConverter.ToInt16(b, 0);
            }
        }
    }
}
