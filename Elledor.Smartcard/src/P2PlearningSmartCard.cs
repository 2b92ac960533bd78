using System;
using System.Collections;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;


namespace Elledor.Smartcard
{
    /// <summary>
    /// This class represents PIV Card Capability container file. It contains
    /// the Card Identifier and the container/grammar version number.
    /// </summary>
    public class PIVCardCapabilities
    {        
        private byte CCC_CARD_ID = 0xF0;
        private byte CCC_CONTAINER_VERSION = 0xF1;
        private byte CCC_GRAMMER_VERSION = 0xF2;

        private string _cardID = string.Empty;
        private string _containerVersion = string.Empty;
        private string _grammerVersion = string.Empty;

        private byte[] _raw;

        /// <summary>
        /// Constructor
        /// </summary>
        public PIVCardCapabilities(byte[] bytes)
        {
            _raw = bytes;
            // Data of 2 bytes or less leaves all three fields empty. Otherwise the card ID must be
            // at least 21 bytes, or GetString throws.
            if (bytes.Length > 2)
            {
                Hashtable ht = PIVSmartCard.ParseTLV(bytes);
                _cardID = Encoding.ASCII.GetString((byte[])ht[CCC_CARD_ID], 0, 21);
                _containerVersion = Encoding.ASCII.GetString((byte[])ht[CCC_CONTAINER_VERSION], 0, 1);
                _grammerVersion = Encoding.ASCII.GetString((byte[])ht[CCC_GRAMMER_VERSION], 0, 1);
            }
        }

        /// <summary>
        /// Gets the Card Identifier.
        /// </summary>
        public string CardId
        {
            get { return _cardID;  }
        }

        /// <summary>
        /// Gets the container version.
        /// </summary>
        public string ContainerVersion
        {
            get { return _containerVersion; }
        }

        /// <summary>
        /// Gets the grammer version.
        /// </summary>
        public string GrammerVersion
        {
            get { return _grammerVersion; }
        }

        /// <summary>
        /// Gets the message digest of this file.
        /// </summary>
        public byte[] MessageDigest
        {
            get { 
                SHA1 sha = new SHA1Managed();
                // The digest skips the first 2 bytes of the raw file, so callers must pass data at
                // least 2 bytes long.
                return sha.ComputeHash(_raw, 2, _raw.Length - 2);
            }
        }

        /// <summary>
        /// Checks the message digest in security cache file.
        /// </summary>
        /// <param name="pivSecurityObject">PIV security object contains message digest</param>
        /// <returns>True if message digest correct otherwise false</returns>
        public bool CheckMessageDigest(PIVSecurityObject pivSecurityObject)
        {
            // 0xDB00 is the key this file's digest is looked up under in the security object.
            byte[] messageDigest = pivSecurityObject.GetSecurityHash(0xDB00);

            string src = PIVSmartCard.GetAsString(this.MessageDigest);
            string dst = PIVSmartCard.GetAsString(messageDigest);
            // The comparison is done on string forms and needs both digests to be non-null.
            return src == dst;
        }
    }
    
    /// <summary>
    /// This class represents the Cardholder Unique Identifier(CHUID) data file.
    /// It contains FASC-N, GUID, expiration date, authentication key map
    /// certificate of card holder and other infomation
    /// </summary>
    public class PIVCardHolderUniqueId
    {
        private byte CHUID_FASCN  = 0x30;
        private byte CHUID_GUID = 0x34;
        private byte CHUID_EXPIRE_DATE = 0x35;
        private byte CHUID_AUTHENTICATION_KEY_MAP = 0x3D;
        private byte CHUID_ISSUER_ASYMMETRIC_SIGNATURE = 0x3E;
        private byte CHUID_ERROR_DETECTION_CODE = 0xFE;

        private byte[] _raw;
        private byte[] _fascn;
        private byte[] _guid;
        private string _expireDate = string.Empty;
        private byte[] _authenticationKeyMap;
        private byte[] _issuerAsymmetricSignature;
        private byte[] _errorDetectionCode;
        private string _fascnDecode;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bytes">Data bytes of CHUID.</param>
        public PIVCardHolderUniqueId(byte[] bytes)
        {
            // The CHUID must contain an expiry tag with at least 8 bytes, or construction throws.
            Hashtable ht = PIVSmartCard.ParseTLV(bytes);

            _raw = bytes;
            _fascn = (byte[])ht[CHUID_FASCN];
            _guid = (byte[])ht[CHUID_GUID];
            _expireDate = Encoding.ASCII.GetString((byte[])ht[CHUID_EXPIRE_DATE], 0, 8);
            _authenticationKeyMap = (byte[])ht[CHUID_AUTHENTICATION_KEY_MAP];
            _issuerAsymmetricSignature = (byte[])ht[CHUID_ISSUER_ASYMMETRIC_SIGNATURE];
            _errorDetectionCode = (byte[])ht[CHUID_ERROR_DETECTION_CODE];
        }

        /// <summary>
        /// Gets FASCN.
        /// </summary>
        public byte[] Fascn
        {
            get { return _fascn; }
        }

        /// <summary>
        /// Decodes FASC-N as 5-bit BCD groups and caches the result on first use. Decoding errors
        /// are counted but dropped, so the substrings below assume a full decode.
        /// </summary>
        public string FascnDecode
        {
            get
            {
                if (_fascnDecode == null)
                {
                    string result;
                    this.DecodeBcd(5, _fascn, out result);
                    _fascnDecode = result;
                }
                return _fascnDecode;
            }
        }

        public string FascnHex
        {
            get
            {
                StringBuilder hexString = new StringBuilder();
                for (int i = 0; i < _fascn.Length; i++)
                {
                    int v = _fascn[i];
                    // "X" has no zero padding, so 0x0A prints as "A", not "0A".
                    string item = v.ToString("X");
                    hexString.Append(item);
                    hexString.Append(" ");
                }
                return hexString.ToString();
            }
        }

        /// <summary>
        /// Gets agency code.
        /// </summary>
        public string AgencyCode
        {
            get
            {
                return FascnDecode.Substring(1, 4);
            }
        }

        /// <summary>
        /// Gets sytem code.
        /// </summary>
        public string SystemCode
        {
            get { return FascnDecode.Substring(6, 4); }
        }

        /// <summary>
        /// Gets credential number.
        /// </summary>
        public string CredentialNumber
        {
            get { return FascnDecode.Substring(11, 6); }
        }

        /// <summary>
        /// Gets credential series.
        /// </summary>
        public string CredentialSeries
        {
            get { return FascnDecode.Substring(18, 1); }
        }

        /// <summary>
        /// Gets individual credential issue.
        /// </summary>
        public string IndividualCredentialIssue
        {
            get { return FascnDecode.Substring(20, 1); }
        }

        /// <summary>
        /// Gets person identifier.
        /// </summary>
        public string PersonIdentifier
        {
            get { return FascnDecode.Substring(22, 10); }
        }

        /// <summary>
        /// Gets organizatoin category.
        /// </summary>
        public string OrgCategory
        {
            get { return FascnDecode.Substring(32, 1); }
        }

        /// <summary>
        /// Gets organization identifier.
        /// </summary>
        public string OrgIdentifier
        {
            get
            {
                return FascnDecode.Substring(33, 4);
            }
        }

        /// <summary>
        /// Gets person/organizatoin association category.
        /// </summary>
        public string PersonOrgAssocCategory
        {
            get { return FascnDecode.Substring(37, 1); }
        }

        /// <summary>
        /// Gets GUID of card holder.
        /// </summary>
        public byte[] GUID
        {
            get { return _guid; }
        }

        public string GUIDHex
        {
            get
            {
                StringBuilder hexString = new StringBuilder();
                for (int i = 0; i < _guid.Length; i++)
                {
                    int v = _guid[i];
                    string item = v.ToString("X");
                    hexString.Append(item);
                    hexString.Append(" ");
                }
                return hexString.ToString();
            }
        }

        public byte[] MessageDigestChuid
        {
            get
            {
                byte[] dataBytes = ParseMessageDigestBytes();

                SHA1 sha = new SHA1Managed();
                return sha.ComputeHash(dataBytes);
            }
        }

        public string ExpireDate
        {
            get { return _expireDate; }
        }

        public byte[] IssuerAsymmetricSignature
        {
            get { return _issuerAsymmetricSignature; }
        }

        public byte[] CertificateMessageDigest
        {
            get {
                return PIVSmartCard.GetMessageDigest(_issuerAsymmetricSignature);
            }
        }

        public X509Certificate Certificate
        {
            get
            {
                X509Certificate cert = null;

                try
                {
                    cert = new X509Certificate(_issuerAsymmetricSignature);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                return cert;
            }
        }

        /// <summary>
        /// Splits data into MSB-first bit fields of groupSize bits and maps each 5-bit value to a
        /// character. Fields with no match, including a short final field, add to the returned
        /// error count.
        /// </summary>
        private int DecodeBcd(int groupSize, byte[] data, out string result)
        {
            if ((groupSize > 7 || groupSize < 5) && groupSize != 3)
                throw new ArgumentException("Group size must be 3, 5, 6, or 7.", "groupSize");

            int numBits = 8 * data.Length;               
            StringBuilder rv = new StringBuilder(numBits / groupSize);
            byte b1, mask1, mask2, value;
            int numErrors = 0, end, firstByte, lastByte, firstBit, lastBit;

            // Extract bit field, convert to numeric value, and add to result.
            for (int start = 0; start < numBits; start += groupSize)
            {
                // Get field to decode.
                end = start + (groupSize - 1);
                firstByte = start / 8;
                lastByte = end / 8;
                firstBit = start % 8;
                lastBit = end % 8;

                // If all bits are in one byte, extract them.
                if (firstByte == lastByte)
                {
                    // For example, firstBit=0 and lastBit=4 give mask 0xF8, and the value is
                    // shifted right by 3.
                    mask1 = (byte)(((1 << (8 - firstBit)) - 1) ^ ((1 << (7 - lastBit)) - 1));
                    value = (byte)((data[firstByte] & mask1) >> (7 - lastBit));
                }

                // Bits cross byte boundary, so extract from both bytes.
                else
                {
                    // For example, firstBit=5 and lastBit=1 across two bytes take the low 3 bits
                    // of the first byte shifted left by 2, plus the top 2 bits of the second byte.
                    mask1 = (byte)((1 << (8 - firstBit)) - 1);
                    mask2 = (byte)(256 - (1 << (7 - lastBit)));
                    value = (byte)(((data[firstByte] & mask1) << (lastBit + 1)) | ((data[lastByte] & mask2) >> (7 - lastBit)));
                }

                // Convert field value to numeric character.
                switch (value)
                {
                    case 0x01: rv.Append('0'); break;   // 00001
                    case 0x10: rv.Append('1'); break;   // 10000
                    case 0x08: rv.Append('2'); break;   // 01000
                    case 0x19: rv.Append('3'); break;   // 11001
                    case 0x04: rv.Append('4'); break;   // 00100
                    case 0x15: rv.Append('5'); break;   // 10101
                    case 0x0D: rv.Append('6'); break;   // 01101
                    case 0x1C: rv.Append('7'); break;   // 11100
                    case 0x02: rv.Append('8'); break;   // 00010
                    case 0x13: rv.Append('9'); break;   // 10011
                    case 0x0B: rv.Append(':'); break;   // 01011
                    case 0x1A: rv.Append(';'); break;   // 11010
                    case 0x07: rv.Append('<'); break;   // 00111
                    case 0x16: rv.Append('='); break;   // 10110
                    case 0x0E: rv.Append('>'); break;   // 01110
                    case 0x1F: rv.Append('?'); break;   // 11111
                    default:
                        numErrors++;
                        break;
                }
            }

            // Return decoded string and number of decoding errors.
            result = rv.ToString();
            return numErrors;
        }

        /// <summary>
        /// According SP800-73-1 table 3-3, the message digest shal be made with
        /// FASCN+GUID+ExpireDate+CertificateOfIssuerSignature.
        /// This function parses this information from CHUID and concatenate them
        /// together.
        /// </summary>
        /// <returns>Bytes of FASCN+GUID+ExpireDate+CertificateOfIssuerSignature</returns>
        private byte[] ParseMessageDigestBytes()
        {
            
            Asn1Processor.Asn1Parser parser = new Asn1Processor.Asn1Parser();
            parser.LoadData(this._raw);
            Asn1Processor.Asn1Node root = parser.RootNode;
            
            long fascnStartPos = -1;
            long certStartPos = -1;
            long sigError_StartPos = -1;
            long sigError_Length = -1;

            for (int i = 0; i < root.ChildNodeCount; i++)
            {
                Asn1Processor.Asn1Node node = root.GetChildNode(i);                

                if (node.Tag == CHUID_FASCN)
                {
                    fascnStartPos = node.DataOffset;
                }

                if (node.Tag == CHUID_ISSUER_ASYMMETRIC_SIGNATURE)
                {
                    certStartPos = node.DataOffset;
                }

                if (node.Tag == CHUID_ERROR_DETECTION_CODE)
                {
                    sigError_StartPos = node.DataOffset;
                    // The length covers tag, length field and value, so the bytes copied run from
                    // DataOffset forward.
                    sigError_Length = node.DataLength + node.LengthFieldBytes + 1; // Error detection is 254(tag)+0x00(length)+blank(value)                    
                }
            }
                        
            // The message is the bytes from FASC-N up to the signature, followed by the error
            // detection block.
            long messageLength = (certStartPos - fascnStartPos) + sigError_Length;
            byte[] messageBytes = new byte[messageLength];

            for (int i = 0; i < (certStartPos - fascnStartPos); i++)
            {
                messageBytes[i] = _raw[i + fascnStartPos];
            }

            for (int i = 0; i < sigError_Length; i++)
            {
                messageBytes[i + (certStartPos - fascnStartPos)] = _raw[i + sigError_StartPos];
            }

            return messageBytes;
        }

        /// <summary>
        /// Checks OCC message digest and it's stored with CHUID.
        /// </summary>
        /// <returns>True if OCC message digest correct otherwise false</returns>
        public bool CheckMessageDigestChuid()
        {
            string src = PIVSmartCard.GetAsString(this.CertificateMessageDigest);
            string dst = PIVSmartCard.GetAsString(this.MessageDigestChuid);
            return src == dst;
        }        
        
        public byte[] MessageDigest 
        {
            get {
                SHA1 sha = new SHA1Managed();
                // The digest skips a 4-byte header, unlike the 2 bytes skipped for capabilities.
                return sha.ComputeHash(_raw, 4, _raw.Length - 4);
            }
        }

        /// <summary>
        /// Checks the message digest in security cache file.
        /// </summary>
        /// <param name="pivSecurityObject">PIV security object contains message digest</param>
        /// <returns>True if message digest correct otherwise false</returns>
        public bool CheckMessageDigest(PIVSecurityObject pivSecurityObject)
        {
            // 0x3000 is the key the CHUID digest is stored under in the security object.
            byte[] messageDigest = pivSecurityObject.GetSecurityHash(0x3000);

            string src = PIVSmartCard.GetAsString(this.MessageDigest);
            string dst = PIVSmartCard.GetAsString(messageDigest);
            return src == dst;
        }
    }

    /// <summary>
    /// This class represents the certificate for PIV authentication of
    /// Card Holder. It contains the public key of card holder.
    /// </summary>
    public class PIVCertForAuthentication
    {
        private byte[] _certificate;
        private byte[] _cert_info;
        private byte[] _mscuid;
        private byte[] _error_detection_code;

        private byte CPA_CERTIFICATE = 0x70;
        private byte CPA_CERT_INFO = 0x71;
        private byte CPA_MSCUID = 0x72;
        private byte CPA_ERROR_DETECTION_CODE = 0xEF;

        public PIVCertForAuthentication(byte[] bytes)
        {
            // Tags that are missing leave their fields null. X509Certificate then throws on a null
            // certificate.
            Hashtable ht = PIVSmartCard.ParseTLV(bytes);

            _certificate = (byte[])ht[CPA_CERTIFICATE];
            _cert_info = (byte[])ht[CPA_CERT_INFO];
            _mscuid = (byte[])ht[CPA_MSCUID];
            _error_detection_code = (byte[])ht[CPA_ERROR_DETECTION_CODE];
        }

        public byte[] Certificate
        {
            get { return _certificate; }
        }

        public X509Certificate X509Certificate
        {
            get
            {
                X509Certificate cert = null;

                try
                {
                    cert = new X509Certificate(_certificate);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                return cert;
            }
        }
    }
}
