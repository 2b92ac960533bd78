using System;
using System.Formats.Asn1;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Elledor.Smartcard;
using Xunit;

namespace Smartcard.Tests
{
    /// <summary>
    /// PIV read-out checks on card data given as bytes (GET DATA replies): the CHUID with its issuer signature and the
    /// security object that lists the CHUID's digest, parsed by the code's own PIV classes.
    /// </summary>
    public class PivTests
    {
        /// <summary>
        /// GUID bytes 1 to 16, printed by GUIDHex as unpadded hex each followed by a space.
        /// </summary>
        private static readonly byte[] Guid = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();

        private static byte[] Tlv(byte tag, params byte[][] parts)
        {
            byte[] value = parts.SelectMany(b => b).ToArray();
            // Values of 128 bytes or more take the 0x82 form with two length bytes, so this only
            // covers values up to 65535 bytes.
            byte[] length = value.Length < 128 ? new[] { (byte)value.Length } : new byte[] { 0x82, (byte)(value.Length >> 8), (byte)value.Length };
            return new[] { tag }.Concat(length).Concat(value).ToArray();
        }

        private static byte[] Sha1(byte[] data)
        {
            return SHA1.Create().ComputeHash(data);
        }

        /// <summary>
        /// CMS SignedData whose signed attributes carry messageDigest = digest; the signature itself is blank.
        /// </summary>
        private static byte[] SignedData(byte[] eContent, byte[] digest)
        {
            Asn1Tag context0 = new Asn1Tag(TagClass.ContextSpecific, 0, true);
            AsnWriter w = new AsnWriter(AsnEncodingRules.DER);
            using (w.PushSequence())
            {
                // signedData. Version 3 follows, and SHA-1 (1.3.14.3.2.26) is the digest
                // algorithm.
                w.WriteObjectIdentifier("1.2.840.113549.1.7.2");
                using (w.PushSequence(context0))
                using (w.PushSequence())
                {
                    w.WriteInteger(3);
                    using (w.PushSetOf()) using (w.PushSequence()) w.WriteObjectIdentifier("1.3.14.3.2.26");
                    using (w.PushSequence())
                    {
                        w.WriteObjectIdentifier("2.16.840.1.101.3.6.1");
                        // A null eContent leaves the content detached, as for the CHUID, whose
                        // digest is checked over bytes outside the CMS.
                        if (eContent != null)
                            using (w.PushSequence(context0)) w.WriteOctetString(eContent);
                    }
                    using (w.PushSetOf())
                    using (w.PushSequence())
                    {
                        w.WriteInteger(1);
                        // issuerAndSerialNumber with an empty issuer name and serial 1.
                        using (w.PushSequence()) { using (w.PushSequence()) { } w.WriteInteger(1); }
                        using (w.PushSequence()) w.WriteObjectIdentifier("1.3.14.3.2.26");
                        using (w.PushSetOf(context0))
                        {
                            using (w.PushSequence())
                            {
                                // contentType attribute, then messageDigest, the value that the
                                // checks compare.
                                w.WriteObjectIdentifier("1.2.840.113549.1.9.3");
                                using (w.PushSetOf()) w.WriteObjectIdentifier("2.16.840.1.101.3.6.1");
                            }
                            using (w.PushSequence())
                            {
                                w.WriteObjectIdentifier("1.2.840.113549.1.9.4");
                                using (w.PushSetOf()) w.WriteOctetString(digest);
                            }
                        }
                        using (w.PushSequence()) w.WriteObjectIdentifier("1.2.840.113549.1.1.1");
                        // Only the digests are checked here, so 256 zero bytes serve as the
                        // signature.
                        w.WriteOctetString(new byte[256]);
                    }
                }
            }
            return w.Encode();
        }

        private static byte[] Chuid()
        {
            byte[] signedPart = Tlv(0x30, Enumerable.Repeat((byte)0xD4, 25).ToArray())
                .Concat(Tlv(0x34, Guid))
                .Concat(Tlv(0x35, Encoding.ASCII.GetBytes("20301231"))).ToArray();
            byte[] edc = { 0xFE, 0x00 };
            // The digest covers the fields before the 0x3E signature followed by the FE 00 edc,
            // and not the signature itself.
            return Tlv(0x53, signedPart, Tlv(0x3E, SignedData(null, Sha1(signedPart.Concat(edc).ToArray()))), edc);
        }

        /// <summary>
        /// Security object: map 0xBA (data group 1 = container 0x3000, the CHUID) and the CMS 0xBB over an
        /// LDSSecurityObject holding the CHUID's digest.
        /// </summary>
        private static byte[] SecurityObject(byte[] chuid)
        {
            AsnWriter lds = new AsnWriter(AsnEncodingRules.DER);
            using (lds.PushSequence())
            {
                lds.WriteInteger(0);
                using (lds.PushSequence()) lds.WriteObjectIdentifier("1.3.14.3.2.26");
                using (lds.PushSequence())
                using (lds.PushSequence())
                {
                    lds.WriteInteger(1);
                    // Skips 4 bytes: tag 0x53, 0x82 and two length bytes. The 256-byte signature
                    // keeps every CHUID at 128 bytes or more, so that form always applies.
                    lds.WriteOctetString(SHA1.Create().ComputeHash(chuid, 4, chuid.Length - 4));
                }
            }
            byte[] content = lds.Encode();
            // 01 30 00 maps data group 1 to container 0x3000, the one hashed above.
            return Tlv(0x53, Tlv(0xBA, new byte[] { 0x01, 0x30, 0x00 }), Tlv(0xBB, SignedData(content, Sha1(content))), new byte[] { 0xFE, 0x00 });
        }

        [Fact]
        public void Chuid_SignedAndListedInSecurityObject_Verifies()
        {
            byte[] chuidBytes = Chuid();
            PIVCardHolderUniqueId chuid = new PIVCardHolderUniqueId(chuidBytes);
            PIVSecurityObject so = new PIVSecurityObject(SecurityObject(chuidBytes));

            Assert.Equal("20301231", chuid.ExpireDate);
            Assert.Equal("1 2 3 4 5 6 7 8 9 A B C D E F 10 ", chuid.GUIDHex);
            Assert.True(so.CheckSignature());
            Assert.True(chuid.CheckMessageDigestChuid());
            Assert.True(chuid.CheckMessageDigest(so));
        }

        [Fact]
        public void Chuid_AlteredAfterSigning_FailsBothChecks()
        {
            byte[] chuidBytes = Chuid();
            // Built before the change, so it still lists the original digest.
            PIVSecurityObject so = new PIVSecurityObject(SecurityObject(chuidBytes));
            // The first 0x34 must be the GUID tag. After it, 2 skips the tag and its one-byte
            // length 0x10. No earlier byte, including the length bytes, may equal 0x34.
            chuidBytes[Array.IndexOf(chuidBytes, (byte)0x34) + 2] ^= 0xFF; // first GUID byte

            PIVCardHolderUniqueId chuid = new PIVCardHolderUniqueId(chuidBytes);
            Assert.False(chuid.CheckMessageDigestChuid());
            Assert.False(chuid.CheckMessageDigest(so));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FacialImage_LengthsFrom128To255_WritesTheBiometricBlock(bool twoLengthBytes)
        {
            // CBEFF header (BDB length 30, signature block length 20), the BDB, then the signature block.
            byte[] bdb = Enumerable.Range(1, 30).Select(i => (byte)i).ToArray();
            // An 88-byte header; byte 5 gives the BDB length (30) and byte 7 the signature block
            // length (20).
            byte[] header = new byte[88];
            header[5] = 30;
            header[7] = 20;
            Func<byte, byte[], byte[]> tlv = (tag, value) => new[] { tag }
                .Concat(twoLengthBytes ? new byte[] { 0x82, 0, (byte)value.Length } : new byte[] { 0x81, (byte)value.Length })
                .Concat(value).ToArray();
            string file = Path.GetTempFileName();
            try
            {
                // Inner value 88 + 30 + 20 = 138 bytes. The outer 0x53 value is 141 bytes with the
                // 0x81 form or 142 with 0x82, so both lie between 128 and 255.
                new PIVFacialImage(tlv(0x53, tlv(0xBC, header.Concat(bdb).Concat(new byte[20]).ToArray()))).Write(file);
                // Only the BDB is written, without the header or the signature block.
                Assert.Equal(bdb, File.ReadAllBytes(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
