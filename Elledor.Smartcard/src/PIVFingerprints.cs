/*
 * Wraps a TLV-encoded fingerprint object that holds two fingerprint values and an optional error
 * detection code. A caller can check a SHA-1 of its raw bytes against the hash a PIVSecurityObject
 * keeps under 0x6020.
 */
using System.Collections;
using System.Security.Cryptography;

namespace Elledor.Smartcard
{
    public class PIVFingerprints
    {
        private byte[] _raw;
        private byte[] _cardHolderFingerprint1;
        private byte[] _cardHolderFingerprint2;
        private byte[] _errorDetectionCode;
        
        private byte CHFP_FINGERPRINT_I = 0xbc;
        private byte CHFP_FINGERPRINT_II = 0xbd;
        private byte CHFP_ERROR_DETECTION_CODE = 0xfe;

        public PIVFingerprints(byte[] bytes)
        {
            _raw = bytes;
            
            Hashtable ht = PIVSmartCard.ParseTLV(bytes);
            // Lookups of absent tags return null, so either fingerprint or the error detection
            // code may end up null.
            _cardHolderFingerprint1 = (byte[])ht[CHFP_FINGERPRINT_I];
            _cardHolderFingerprint2 = (byte[])ht[CHFP_FINGERPRINT_II];

            // optional
            _errorDetectionCode = (byte[])ht[CHFP_ERROR_DETECTION_CODE];
        }

        public byte[] Fingerprint1 { get {return _cardHolderFingerprint1; }}
        public byte[] Fingerprint2 { get { return _cardHolderFingerprint2; } }

        /// <summary>
        /// Get the message digest
        /// </summary>
        public byte[] MessageDigest
        {
            get
            {
                SHA1 sha = new SHA1Managed();

                // The first four bytes are left out: a 500-byte object yields a hash over bytes 4
                // to 499.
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
            byte[] md2 = pivSecurityObject.GetSecurityHash(0x6020);

            // Both hashes pass through the same string conversion and are compared as strings, so
            // the result is true only when those two forms are equal.
            string str1 = PIVSmartCard.GetAsString(this.MessageDigest);
            string str2 = PIVSmartCard.GetAsString(md2);

            return str1 == str2;
        }
    }
}
