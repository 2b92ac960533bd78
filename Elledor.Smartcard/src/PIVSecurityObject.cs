/*
 * Builds a security object from a PIV container's TLV bytes, in which tag 0xBB holds a CMS signed
 * message and tag 0xBA holds a table that maps container IDs to data group numbers. The
 * constructor extracts the encapsulated content of the signed message, parses it into digests
 * keyed by data group number, and then parses the mapping table. GetSecurityHash joins the two
 * tables so that a container ID yields its stored digest. CheckSignature compares a SHA-1 over the
 * encapsulated content with the digest returned by PIVSmartCard.GetMessageDigest.
 */
using System;
using System.Collections;
using Elledor.Smartcard.Asn1Processor;
using System.Security.Cryptography;

namespace Elledor.Smartcard
{
    /// <summary>
    /// Parses Security Object
    /// </summary>
    public class PIVSecurityObject
    {
        private byte[] _raw;
        private byte[] _securityObject;
        private byte[] _securityGroups;
        
        private byte SO_DATA_GROUPS = 0xba;
        private byte SO_SECURITY_OBJECT = 0xbb;

        /// <summary>
        /// Maps data group number to digest bytes; filled by ParseSecurityObject.
        /// </summary>
        private Hashtable _securityObjectHash = new Hashtable();
        /// <summary>
        /// Maps container ID to data group number; filled by ParseSecurityObjectMap.
        /// </summary>
        private Hashtable _securityObjectMapHash = new Hashtable(); // for read/write maping of fields.

        /// <summary>
        /// Parse the Security Object
        /// </summary>
        /// <param name="bytes"></param>
        public PIVSecurityObject(byte[] bytes)
        {
            Hashtable ht = PIVSmartCard.ParseTLV(bytes);
            _raw = bytes;
            // Both tags must be present: a missing 0xBA leaves _securityGroups null, and the map
            // parse reads its Length.
            _securityObject = (byte[])ht[SO_SECURITY_OBJECT];
            _securityGroups = (byte[])ht[SO_DATA_GROUPS];

            // Must run before ParseSecurityObject, which expects the encapsulated content rather
            // than the whole CMS message.
            byte[] cms = GetSignedMessageContent(_securityObject);

            ParseSecurityObject(cms);
            ParseSecurityObjectMap(_securityGroups);
        }

        public byte[] SecurityObject { get { return _securityObject; } }

        /// <summary>
        /// Parse the security map
        /// </summary>
        /// <param name="map"></param>
        private void ParseSecurityObjectMap(byte[] map)
        {
            // Entries are 3 bytes each; any trailing bytes beyond a multiple of 3 are ignored.
            int count = map.Length / 3;
            for (int ix = 0; ix < count; ix++)
            {
                int pos = ix * 3;
                ushort value = (ushort)map[pos];
                // The two ID bytes arrive high byte first and are swapped for BitConverter, which
                // matches on a little-endian machine: entry 01 30 02 maps key 0x3002 to group 1. A
                // later duplicate key overwrites the earlier one.
                byte[] buf = new byte[2];
                buf[0] = map[pos + 2];
                buf[1] = map[pos + 1];
                ushort key = BitConverter.ToUInt16(buf, 0);

                _securityObjectMapHash[key] = value;
            }
        }

        /// <summary>
        /// Parses the secutiry object contents
        /// </summary>
        /// <param name="content"></param>
        private void ParseSecurityObject(byte[] content)
        {
            Asn1Parser obj = new Asn1Parser();
            obj.LoadData(content);

            // Each child of the root's third child adds one entry: the first data byte of its
            // first child becomes the key, and the data of its second child becomes the digest.
            Asn1Node signedData = obj.RootNode.GetChildNode(2); // choice two
            for (int i = 0; i < signedData.ChildNodeCount; i++)
            {
                Asn1Node signedDataNode = signedData.GetChildNode(i);
                Asn1Node digestAlgorithmIdentifiers = signedDataNode.GetChildNode(0);                   // 1      SET OF DigestAlgorithmIdentifier SET OF DigestAlgorithmIdentifier,
                byte[] digestAlgorithmIdentifier = digestAlgorithmIdentifiers.Data;

                Asn1Node encapsulatedContentInfo = signedDataNode.GetChildNode(1);                      // 2      EncapsulatedContentInfo,
                byte[] encapsulatedContent = encapsulatedContentInfo.Data;
                _securityObjectHash[(ushort)digestAlgorithmIdentifier[0]] = encapsulatedContent;
            }
        }

        /// <summary>
        /// Return the security hash
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public byte[] GetSecurityHash(ushort key)
        {
            byte[] retVal = null;
            // A missing key and group 0 both give null. For example, key 0x3002 mapped to 1
            // returns the digest stored under group 1.
            object o = _securityObjectMapHash[key];
            if (o != null)
            {
                ushort hs = (ushort)_securityObjectMapHash[key];
                if (hs != 0x0)
                {
                    retVal = (byte[])_securityObjectHash[hs];
                }
            }

            return retVal;
        }
        /// <summary>
        /// Get the message digest
        /// </summary>
        public byte[] CMSMessageDigest
        {
            get
            {
                return PIVSmartCard.GetMessageDigest(_securityObject);
            }
        }

        /// <summary>
        /// Get the message digest
        /// </summary>
        public byte[] MessageDigest
        {
            get 
            {
                // Re-parses the security object on every access and hashes the extracted content
                // with SHA-1.
                byte[] content = GetSignedMessageContent(_securityObject);
                SHA1 sha = new SHA1Managed();

                return sha.ComputeHash(content);
            }
        }

        /// <summary>
        /// Compare the signed message digest with the digest of the content
        /// </summary>
        /// <returns>true if they match</returns>
        public bool CheckSignature()
        {
            string str1 = PIVSmartCard.GetAsString(this.CMSMessageDigest);
            string str2 = PIVSmartCard.GetAsString(this.MessageDigest);

            return str1 == str2;
        }

        /// <summary>
        /// Decodes Security Object ASN1 to get the digest
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>

        public byte[] GetSignedMessageContent(byte[] data)
        {
            Asn1Parser obj = new Asn1Parser();
            obj.LoadData(data);

            Asn1Node encapsulatedContentInfo = obj.GetNode("/1/0/2/1/0");

            byte[] cs = new byte[encapsulatedContentInfo.DataLength];
            for (int i = 0; i < encapsulatedContentInfo.DataLength; i++)
            {
                // The value starts past the node offset, the length field and one more byte: with
                // DataOffset 40 and LengthFieldBytes 2, copying begins at data[43].
                cs[i] = data[i + encapsulatedContentInfo.DataOffset + encapsulatedContentInfo.LengthFieldBytes + 1];
            }

            return cs;
        }
    }
}
