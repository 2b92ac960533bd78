/*
 * Reads data objects from a card over PC/SC and unpacks their TLV framing. Each instance Get
 * method sends one of the fixed command arrays through GetDataExtended, keeps the raw reply in the
 * matching property and wraps it in a parser object, so every call goes back to the card.
 * GetDataExtended is the one path to the card: it sends a command, then keeps sending a follow-up
 * command while the card signals more data, joining the chunks into one buffer sized from the
 * first reply's length header. ParseTLV and GetLength split such buffers into tag-keyed values,
 * and GetMessageDigest pulls the digest attribute out of an ASN.1 tree.
 */
using System;
using System.Collections;
using System.Text;

using Elledor.Smartcard.Asn1Processor;

namespace Elledor.Smartcard
{
    public class PIVSmartCard
    {
        #region APDU
        public static Byte[] PIV_SELECT_APP = {0x00, 0xA4, 0x04, 0x00, 11, 0xA0, 0x00, 0x00, 0x03, 0x08, 0x00, 0x00, 0x10, 0x00, 0x01, 0x00, 0x00};
        public static Byte[] PIV_VERIFY_PIN = {0x00, 0x20, 0x00, 0x80, 8, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
        /// <summary>
        /// The GETDATA arrays are sent exactly as written. They share their first nine bytes and
        /// differ in the tenth byte, and PRINTED_INFO also has a different last byte from the rest.
        /// </summary>
        public static Byte[] PIV_GETDATA_PRINTED_INFO = {0x00, 0xcb, 0x3f, 0xff, 5, 0x5c, 3, 0x5f, 0xc1, 9, 0x7A};
        public static Byte[] PIV_GETDATA_CHUID = {0x00, 0xcb, 0x3f, 0xff, 5, 0x5c, 3, 0x5f, 0xc1, 2, 0x00};
        public static Byte[] PIV_GETDATA_CARD_CAPABILITIES = {0x00, 0xcb, 0x3f, 0xff, 5, 0x5c, 3, 0x5f, 0xc1, 7, 0x00};
        public static Byte[] PIV_GETDATA_CERT_PIV_AUTH = {0x00, 0xcb, 0x3f, 0xff, 5, 0x5c, 3, 0x5f, 0xc1, 5, 0x00};
        public static Byte[] PIV_GETDATA_SECURITY_OBJECT = {0x00, 0xcb, 0x3f, 0xff, 5, 0x5c, 3, 0x5f, 0xc1, 6, 0x00};
        public static Byte[] PIV_GETDATA_FACIAL_IMAGE = {0x00, 0xcb, 0x3f, 0xff, 5, 0x5c, 3, 0x5f, 0xc1, 8, 0x00};
        public static Byte[] PIV_GETDATA_FINGERPRINTS = {0x00, 0xcb, 0x3f, 0xff, 5, 0x5c, 3, 0x5f, 0xc1, 3, 0x00};
        #endregion

        #region Fields
        /// <summary>
        /// Each field holds a raw reply as returned by GetDataExtended, with the outer tag and
        /// length header included. It stays null until the matching Get method runs or the property
        /// is set.
        /// </summary>
        private Byte[] _cardCapabilities;
        private Byte[] _cardHolderUniqueIdentifer;
        private Byte[] _certPIVAuthentication;
        private Byte[] _cardHolderFingerprints;        // #3
        private Byte[] _printedInformation;
        private Byte[] _cardHolderFacialImage;           // #8
        private Byte[] _certDigitalSignature;
        private Byte[] _certKeyManagement;
        private Byte[] _certCardAuthentication;
        private Byte[] _securityObject;
        #endregion
        #region Properties
        /// <summary>
        /// These are pass-through accessors. They store and return the caller's array reference
        /// itself, so later changes to that array show through the property.
        /// </summary>
        public byte[] CardCapabilities
        {
            get { return _cardCapabilities; }
            set { _cardCapabilities = value; }
        }
        public byte[] CardHolderUniqueIdentifier
        {
            get { return _cardHolderUniqueIdentifer; }
            set { _cardHolderUniqueIdentifer = value; }
        }
        public byte[] CertPIVAuthentication
        {
            get { return _certPIVAuthentication; }
            set { _certPIVAuthentication = value; }
        }
        public byte[] CardHolderFingerprints
        {
            get { return _cardHolderFingerprints; }
            set { _cardHolderFingerprints = value; }
        }
        public byte[] PrintedInformation
        {
            get { return _printedInformation; }
            set { _printedInformation = value; }
        }
        public byte[] CardHolderFacialImage
        {
            get { return _cardHolderFacialImage; }
            set { _cardHolderFacialImage = value; }
        }
        public byte[] CertDigialSignature
        {
            get { return _certDigitalSignature; }
            set { _certDigitalSignature = value; }
        }
        public byte[] CertKeyManagement
        {
            get { return _certKeyManagement; }
            set { _certKeyManagement = value; }
        }
        public byte[] CertCardAuthentication
        {
            get { return _certCardAuthentication; }
            set { _certCardAuthentication = value; }
        }
        public byte[] SecurityObject
        {
            get { return _securityObject; }
            set { _securityObject = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each Get method re-reads its object from the card on every call, overwrites the cached
        /// property with the raw reply, and passes that same array to the wrapper's constructor.
        /// Card and length errors reach the caller as the exceptions thrown by GetDataExtended.
        /// </summary>
        public PIVCardHolderUniqueId GetCardHolderUniqueId(IntPtr hCard, UInt32 hActiveProtocol)
        {
            CardHolderUniqueIdentifier = PIVSmartCard.GetDataExtended(hCard, hActiveProtocol, PIV_GETDATA_CHUID);
            return new PIVCardHolderUniqueId(CardHolderUniqueIdentifier);
        }

        public PIVPrintedInformation GetPrintedInformation(IntPtr hCard, UInt32 hActiveProtocol)
        {
            PrintedInformation = PIVSmartCard.GetDataExtended(hCard, hActiveProtocol, PIV_GETDATA_PRINTED_INFO);
            return new PIVPrintedInformation(PrintedInformation);
        }

        public PIVCardCapabilities GetCardCapabilities(IntPtr hCard, UInt32 hActiveProtocol)
        {
            CardCapabilities = PIVSmartCard.GetDataExtended(hCard, hActiveProtocol, PIV_GETDATA_CARD_CAPABILITIES);
            return new PIVCardCapabilities(CardCapabilities);
        }

        public PIVSecurityObject GetSecurityObject(IntPtr hCard, UInt32 hActiveProtocol)
        {
            SecurityObject = PIVSmartCard.GetDataExtended(hCard, hActiveProtocol, PIV_GETDATA_SECURITY_OBJECT);
            return new PIVSecurityObject(SecurityObject);
        }

        public PIVCertForAuthentication GetCertPIVAuthentication(IntPtr hCard, UInt32 hActiveProtocol)
        {
            CertPIVAuthentication = PIVSmartCard.GetDataExtended(hCard, hActiveProtocol, PIV_GETDATA_CERT_PIV_AUTH);
            return new PIVCertForAuthentication(CertPIVAuthentication);
        }

        public PIVFacialImage GetFacialImage(IntPtr hCard, UInt32 hActiveProtocol)
        {
            CardHolderFacialImage = PIVSmartCard.GetDataExtended(hCard, hActiveProtocol, PIV_GETDATA_FACIAL_IMAGE);
            return new PIVFacialImage(CardHolderFacialImage);
        }

        public PIVFingerprints GetFingerprints(IntPtr hCard, UInt32 hActiveProtocol)
        {
            CardHolderFingerprints = PIVSmartCard.GetDataExtended(hCard, hActiveProtocol, PIV_GETDATA_FINGERPRINTS);
            return new PIVFingerprints(CardHolderFingerprints);
        }
        // oid 1.2.840.113549.1.9.4 holds message Digest
        public static Byte[] GetMessageDigest(Byte[] data)
        {
            // The method returns null when this OID does not appear anywhere in the parsed tree.
            string findOid = "1.2.840.113549.1.9.4";
            Byte[] messageDigest = null;

            // Use to Parse data and find message digest
            Asn1Parser parser = new Asn1Parser();
            parser.LoadData(data);

            Asn1Node rootNode = parser.RootNode;

            // Find OID
            Asn1Node cn = FindNode(rootNode, ref findOid);

            if (cn != null)
            {
                // In a CMS signed attribute, the OID is the first child of an Attribute SEQUENCE
                // and the second child is the SET of values. This walk therefore returns the Data
                // of that set's first element, the digest bytes.
                Asn1Node pn = cn.ParentNode;
                messageDigest = pn.GetChildNode(1).GetChildNode(0).Data;
            }

            return messageDigest;
        }

        /// <summary>
        /// This is a depth-first, pre-order search. Each child is compared with oidStr before its
        /// own subtree is searched, and the first match in document order ends the walk. A node
        /// with no children returns null, and oidStr is never assigned despite being passed by ref.
        /// </summary>
        public static Asn1Node FindNode(Asn1Node node, ref string oidStr)
        {
            Asn1Node foundNode = null;

            for(int i = 0; i < node.ChildNodeCount; ++i)
            {
                Asn1Node cn = node.GetChildNode(i);

                if(cn.OidDecode == oidStr)
                {
                    foundNode = cn;
                    break;
                }
                else
                {
                    foundNode = FindNode(cn, ref oidStr);
                    if (foundNode != null)
                    {
                        break;
                    }
                }
            }

            return foundNode;
        }

        internal static Hashtable ParseTLV(Byte[] bytes)
        {
            // Splits the value of one outer TLV into its child TLVs, keyed by their one-byte tag.
            // The outer tag at index 0 is skipped, and its length is read from index 1.
            Hashtable dict = new Hashtable();
            int ofs = 0;

            short totalLen = GetLength(bytes);

            // The header size follows the length form: 0x82 adds two length bytes, 0x81 one.
            if (bytes[1] == 0x82)
            {
                ofs = 4;
            }
            else if (bytes[1] == 0x81)
            {
                ofs = 3;
            }
            else
            {
                ofs = 2;
            }

            // Each pass reads one child: one tag byte, a length in the same three forms, then the
            // value. Example: at ofs 4 the bytes 0x30 0x19 give offsetTlen 2 and len 25, so the
            // value is copied from index 6 to 30 and ofs moves to 31.
            while (ofs < totalLen)
            {
                byte tag = bytes[ofs];
                int len = GetLength(bytes, ofs);

                int offsetTlen = 0;
                if (bytes[ofs + 1] == 0x82)
                {
                    offsetTlen = 4;
                }
                else if (bytes[ofs + 1] == 0x81)
                {
                    offsetTlen = 3;
                }
                else
                {
                    offsetTlen = 2;
                }

                // A negative len comes from a 0x82 length above 0x7FFF (see GetLength). That case,
                // or a value running past the end of the buffer, stops parsing with an exception
                // instead of an index error.
                if (len < 0 || ofs + offsetTlen + len > bytes.Length)
                {
                    throw new Exception("Error Parsing Buffer, Length Exceeds Buffer!");
                }

                // A zero-length child is stored as null, not as an empty array.
                Byte[] data = null;
                if (len > 256)
                {
                    data = new byte[len];
                    for (int i = 0; i < len; i++)
                    {
                        data[i] = bytes[ofs + offsetTlen + i];
                    }
                }
                else if (len > 0)
                {
                    data = new byte[len];
                    for (int i = 0; i < len; i++)
                    {
                        data[i] = bytes[ofs + offsetTlen + i];
                    }
                }

                // Tags must be unique, so a repeated tag throws instead of overwriting the first
                // value. Keys are boxed bytes, so a lookup must pass a byte; a boxed int of the
                // same value does not match.
                if (!dict.Contains(tag))
                    dict[tag] = data;
                else
                    throw new Exception("Error Parsing Buffer, Duplicate Key Found!");

                if(len > 256)
                {
                    ofs = ofs + offsetTlen + len;
                }
                else
                {
                    ofs = ofs + offsetTlen + len;
                }
            }

            return dict;
        }

        /// <summary>
        /// Reads the length of the TLV that starts at index 0.
        /// </summary>
        internal static short GetLength(Byte[] bytes)
        {
            return GetLength(bytes, 0);
        }

        /// <summary>
        /// Only the short form and the 0x81 and 0x82 long forms are handled; 0x83 lengths are
        /// misread.
        /// </summary>
        internal static short GetLength(Byte[] bytes, int ofs)
        {
            // Bit 0x80 of the byte after the tag marks a long form. The bytes are arranged
            // little-endian for BitConverter: short form 0x45 gives 69, 0x81 0xC8 gives 200, and
            // 0x82 0x01 0x2C puts 0x2C in lens[0] and 0x01 in lens[1], giving 300 on a
            // little-endian machine. A 0x82 length of 0x8000 or more comes out negative.
            byte control = (Byte)(0x80 & bytes[ofs + 1]);
            byte[] lens = new byte[2];

            if (control == 0)
            {
                lens[0] = bytes[ofs + 1];
                lens[1] = (Byte)0x00;
            }
            else if (bytes[ofs + 1] == 0x81)
            {
                lens[0] = bytes[ofs + 2];
                lens[1] = (Byte)0x00;
            }
            else
            {
                lens[1] = bytes[ofs + 2];
                lens[0] = bytes[ofs + 3];
            }

            return BitConverter.ToInt16(lens, 0);
        }

        /// <summary>
        /// These overloads delegate to the full one. This one drops the status word, and the next
        /// uses a 258-byte receive buffer, which has room for 256 data bytes plus the two status
        /// bytes.
        /// </summary>
        public static Byte[] GetDataExtended(IntPtr hCard, UInt32 hActiveProtocol, Byte[] pbSendBuffer)
        {
            Byte[] status;
            return GetDataExtended(hCard, hActiveProtocol, pbSendBuffer, out status);
        }
        public static Byte[] GetDataExtended(IntPtr hCard, UInt32 hActiveProtocol, Byte[] pbSendBuffer, out Byte[] statusWord)
        {
            return GetDataExtended(hCard, hActiveProtocol, pbSendBuffer, out statusWord, 258);
        }

        /// <summary>
        /// Sends pbSendBuffer and gathers the reply into one array that holds the whole TLV, header
        /// included. The first reply's length header fixes the array size. While the first status
        /// byte is 0x61, a fixed follow-up command fetches the next chunk, which is appended at
        /// idx. Example: a reply starting 0x53 0x82 0x03 0xE4 declares 996 bytes, so data gets
        /// 1000; the first 256 bytes fill data[0..255] and each later chunk lands after them.
        /// </summary>
        public static Byte[] GetDataExtended(IntPtr hCard, UInt32 hActiveProtocol, Byte[] pbSendBuffer, out Byte[] statusWord, int recvBufLen)
        {
            Byte[] pbRecvBuffer = new Byte[recvBufLen];
            int pbRecvLen = recvBufLen;

            UInt32 retVal = SmartcardNative.SCardTransmitDLL(hCard,
                                                                hActiveProtocol,
                                                                pbSendBuffer,
                                                                pbRecvBuffer,
                                                                ref pbRecvLen);

            // The driver's reported length must cover at least the two status bytes and fit within
            // the buffer. retVal only appears in the error message; it is never tested on its own.
            if (pbRecvLen < 2 || pbRecvLen > pbRecvBuffer.Length)
            {
                throw new Exception("Error Transmitting to SmartCard! ERROR: " + retVal +
                    " HCARD: " + hCard + " Active Protocol: " + hActiveProtocol + " Length: " + pbRecvLen);
            }

            // The status bytes are the last two bytes actually received, not the last two bytes of
            // the buffer.
            byte sw1 = pbRecvBuffer[pbRecvLen - 2];
            byte sw2 = pbRecvBuffer[pbRecvLen - 1];

            if (sw1 == 0x00)
            {
                throw new Exception("Error Transmitting to SmartCard! ERROR: " + retVal +
                    " HCARD: " + hCard + " Active Protocol: " + hActiveProtocol + " Data: " +
                    GetAsString(pbRecvBuffer));
            }

            // The reply is read as a TLV: index 0 is a tag, and the length starts at index 1 in
            // one of the forms GetLength handles.
            int totalLen = GetLength(pbRecvBuffer);
            if (totalLen < 0)
            {
                throw new Exception("Error Reading SmartCard Data, Invalid Length: " + totalLen);
            }

            int len = pbRecvLen - 2;    // remove SW
            Byte[] data = null;
            
            // Adds 4, 3 or 2 header bytes by the form of the declared length; a
            // status-word-only reply leaves data null.
            if (pbRecvLen > 2 && pbRecvBuffer[1] == 0x82)
            {
                data = new byte[totalLen + 4];
            }
            else if (pbRecvLen > 2 && pbRecvBuffer[1] == 0x81)
            {
                data = new byte[totalLen + 3];
            }
            else if (pbRecvLen > 2)
            {
                data = new byte[totalLen + 2];
            }

            int idx = 0;
            statusWord = new byte[2];

            // When the declared length is 256 or less, statusWord keeps the first reply's status
            // bytes, even if more chunks follow.
            if(totalLen <= 256)
            {
                statusWord[0] = pbRecvBuffer[pbRecvLen - 2];
                statusWord[1] = pbRecvBuffer[pbRecvLen - 1];
            }

            // This guards the copy below, so the first chunk may not be longer than the header
            // plus the declared value.
            if (pbRecvLen > 2 && pbRecvLen - 2 > data.Length)
            {
                throw new Exception("Error Reading SmartCard Data, Response Exceeds Declared Length!");
            }

            for (int i = 0; i < pbRecvLen - 2; ++i)
            {
                data[i] = pbRecvBuffer[i];
            }

            idx = len;

            // The follow-up command is reused unchanged for every chunk. Each reply gets a fresh
            // 258-byte buffer, and pbRecvLen is reset because the driver overwrites it.
            Byte[] pbSendBufferSubsequent = { 0x00, 0xC0, 0x00, 0x00, 0x00 };
            Byte[] pbRecvBufferSubsequent = null;

            while (sw1 == 0x61)
            {
                pbRecvBufferSubsequent = new Byte[258];
                pbRecvLen = 258;

                SmartcardNative.SCardTransmitDLL(hCard, hActiveProtocol, pbSendBufferSubsequent,
                                                                          pbRecvBufferSubsequent,
                                                                          ref pbRecvLen);

                if (pbRecvLen < 2 || pbRecvLen > pbRecvBufferSubsequent.Length)
                {
                    throw new Exception("Error Transmitting to SmartCard! HCARD: " + hCard +
                        " Active Protocol: " + hActiveProtocol + " Length: " + pbRecvLen);
                }

                // A data-bearing chunk that arrives when data was never allocated, or that would
                // overflow it, throws before any byte is written.
                if (pbRecvLen > 2 && (data == null || idx + pbRecvLen - 2 > data.Length))
                {
                    throw new Exception("Error Reading SmartCard Data, Response Exceeds Declared Length!");
                }

                // The first status byte of this chunk decides whether the loop asks for another
                // one.
                sw1 = pbRecvBufferSubsequent[pbRecvLen - 2];
                len += pbRecvLen - 2;

                for (int i = 0; i < pbRecvLen - 2; ++i)
                {
                    data[idx + i] = pbRecvBufferSubsequent[i];
                }

                idx += pbRecvLen - 2;
            }

            // Here totalLen over 256 takes the status word from the last reply, the first one
            // when no GET RESPONSE was sent.
            if (totalLen > 256)
            {
                // pbRecvLen still holds the length of whichever reply lastReply refers to, so
                // these indices land on that reply's status bytes.
                Byte[] lastReply = pbRecvBufferSubsequent ?? pbRecvBuffer;
                statusWord[0] = lastReply[pbRecvLen - 2];
                statusWord[1] = lastReply[pbRecvLen - 1];
            }

            return data;
        }

        /// <summary>
        /// Formats bytes as upper-case two-digit hex, each followed by a space. For example, {0x0A,
        /// 0xFF} gives "0A FF ", and null gives an empty string.
        /// </summary>
        public static string GetAsString(Byte[] bytes)
        {
            if (bytes == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            int len = bytes.Length;
            for (int i = 0; i < len; i++)
            {
                int b = bytes[i];
                string hl = b.ToString("X");

                if (hl.Length == 1)
                {
                    sb.Append("0");
                }

                sb.Append(hl);
                sb.Append(" ");
            }

            return sb.ToString();
        }


        #endregion Methods
    }
}
