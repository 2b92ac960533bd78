/*
 * Decodes a printed-information object of exactly 122 bytes into six ASCII strings, each read from
 * a TLV value with a fixed length. It also checks a SHA-1 over the object's last 120 bytes against
 * the hash a PIVSecurityObject holds under 0x3001. Null input, or any other length, leaves every
 * string empty.
 */
using System.Text;
using System.Collections;
using System.Security.Cryptography;

namespace Elledor.Smartcard
{
    public class PIVPrintedInformation
    {
        private byte[] _raw;
        private byte PI_NAME = 0x01;
        private byte PI_EMP_AFFIL1 = 0x02;
        private byte PI_EMP_AFFIL2 = 0x03;
        private byte PI_EXPIRE_DATE = 0x04;
        private byte PI_AGENCY_CARD_SN = 0x05;
        private byte PI_ISSUER_ID = 0x06;

        /// <summary>
        /// These empty defaults are what callers see when the input is null or is not 122 bytes
        /// long.
        /// </summary>
        private string _name = string.Empty;
        private string _empAffil1 = string.Empty;
        private string _empAffil2 = string.Empty;
        private string _expireDate = string.Empty;
        private string _agencyCardSerialNumber = string.Empty;
        private string _issuerIdentity = string.Empty;


        public PIVPrintedInformation(byte[] bytes)
        {
            // With null input, _raw also stays null, so reading MessageDigest afterwards throws.
            if (bytes == null) { return; }
            
            _raw = bytes;
            // Only a 0x7a-byte (122-byte) object is decoded; any other length keeps the raw bytes
            // but leaves the strings empty.
            if (bytes.Length == 0x7a)
            {
                Hashtable ht = PIVSmartCard.ParseTLV(bytes);

                // Each value is read with a fixed byte count (32, 20, 20, 9, 10 and 15). A value
                // shorter than its count, or a missing tag that yields null, makes GetString
                // throw. Any filler bytes inside the count are kept in the string.
                Name = System.Text.Encoding.ASCII.GetString((byte[])ht[PI_NAME],0,32);
                EmpAffil1 = System.Text.Encoding.ASCII.GetString((byte[])ht[PI_EMP_AFFIL1],0,20);
                EmpAffil2 = System.Text.Encoding.ASCII.GetString((byte[])ht[PI_EMP_AFFIL2],0,20);
                ExpireDate = System.Text.Encoding.ASCII.GetString((byte[])ht[PI_EXPIRE_DATE],0,9);
                AgencyCardSerialNumber = System.Text.Encoding.ASCII.GetString((byte[])ht[PI_AGENCY_CARD_SN],0,10);
                IssureIdentity = System.Text.Encoding.ASCII.GetString((byte[])ht[PI_ISSUER_ID],0,15);
            }
        }
        public string Name
        {
            get { return _name; }
            // These setters are private and are called only from the constructor, so the values
            // stay fixed after construction.
            private set { _name = value; }
        }
        public string EmpAffil1
        {
            get { return _empAffil1; }
            private set { _empAffil1 = value; }
        }
        public string EmpAffil2
        {
            get { return _empAffil2; }
            private set { _empAffil2 = value; }
        }
        public string ExpireDate
        {
            get { return _expireDate; }
            private set { _expireDate = value; }
        }
        public string AgencyCardSerialNumber
        {
            get { return _agencyCardSerialNumber; }
            private set { _agencyCardSerialNumber = value; }
        }
        public string IssureIdentity
        {
            get { return _issuerIdentity; }
            private set { _issuerIdentity = value; }
        }

        /// <summary>
        /// Get the message digest
        /// </summary>
        public byte[] MessageDigest
        {
            get
            {
                SHA1 sha = new SHA1Managed();

                // Hashes 120 bytes starting at offset 2, which ends exactly at byte 122, the only
                // length the constructor decodes. A shorter array makes ComputeHash throw.
                return sha.ComputeHash(this._raw, 2, 120);
            }
        }

        /// <summary>
        /// Check the message digest
        /// </summary>
        /// <param name="pivSecurityObject"></param>
        /// <returns></returns>
        public bool CheckMessageDigest(PIVSecurityObject pivSecurityObject)
        {
            byte[] md2 = pivSecurityObject.GetSecurityHash(0x3001);

            string str1 = PIVSmartCard.GetAsString(this.MessageDigest);
            string str2 = PIVSmartCard.GetAsString(md2);

            return str1 == str2;
        }
    }
}
