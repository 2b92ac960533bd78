/*
 * Wraps a TLV-encoded facial image object. The constructor splits it into tagged values, and Write
 * saves the image part of the stored value to a file. MessageDigest and CheckMessageDigest compare
 * a SHA-1 of the raw bytes with the hash a PIVSecurityObject holds under 0x6030.
 */
using System.Collections;
using System.Security.Cryptography;

namespace Elledor.Smartcard
{
    public class PIVFacialImage
    {
        private byte[] _raw;
        private byte[] _cardHolderFacialImage;
        private byte[] _errorDetectionCode;

        private byte CHFI_IMAGE = 0xbc;
        private byte CHFI_ERROR_DETECTION_CODE = 0xfe;

        public PIVFacialImage(byte[] bytes)
        {
            _raw = bytes;
            
            Hashtable ht = PIVSmartCard.ParseTLV(bytes);
            // If a tag is absent, the Hashtable lookup returns null, so this field or the error
            // detection code is then null.
            _cardHolderFacialImage = (byte[])ht[CHFI_IMAGE];

            // optional
            _errorDetectionCode = (byte[])ht[CHFI_ERROR_DETECTION_CODE];
        }

        public byte[] Image { get { return _cardHolderFacialImage; } }

        public void Write(string file)
        {
            System.IO.FileStream fs = new System.IO.FileStream(file, System.IO.FileMode.Create);
            // The value is parsed as a patron-format record whose 88-byte header comes before the
            // image. The count is its BDB length from bytes 2 to 5, byte-reversed before
            // conversion, so only the image bytes are written.
            fs.Write(_cardHolderFacialImage, 88, new PIVPatronFormat(_cardHolderFacialImage).Length);
            fs.Flush();
            fs.Close();
        }

        /// <summary>
        /// Get the message digest
        /// </summary>
        public byte[] MessageDigest
        {
            get
            {
                SHA1 sha = new SHA1Managed();

                // Skips the first four bytes: for a 1000-byte object, the 996 bytes from index 4
                // are hashed.
                return sha.ComputeHash(this._raw, 4, this._raw.Length - 4);
            }
        }

        /// <summary>
        /// Check the message digest
        /// </summary>
        /// <param name="pivSecurityObject"></param>
        /// <returns></returns>
        public bool CheckMessageDigest(PIVSecurityObject pivSecurityObject)
        {
            byte[] md2 = pivSecurityObject.GetSecurityHash(0x6030);

            string str1 = PIVSmartCard.GetAsString(this.MessageDigest);
            string str2 = PIVSmartCard.GetAsString(md2);

            return str1 == str2;
        }
    }
}
