// Stand-in for Asn1Node of the ASN.1 parser library that 025 Elledor.Smartcard calls (namespace
// Elledor.Smartcard.Asn1Processor): that library is not in the repo and not to be had. Only the members 025 calls;
// System.Formats.Asn1 (AsnDecoder) reads the tags, lengths and object identifiers.
using System;
using System.Collections.Generic;
using System.Formats.Asn1;

namespace Elledor.Smartcard.Asn1Processor
{
    /// <summary>
    /// One element of the decoded data. Constructed elements have their contents decoded as children.
    /// Offsets are counted from the start of the array given to Asn1Parser.LoadData.
    /// </summary>
    public class Asn1Node
    {
        private readonly byte[] source;
        private readonly List<Asn1Node> childNodes = new List<Asn1Node>();

        /// <summary>
        /// The first identifier byte (class, constructed bit and tag number).
        /// </summary>
        public byte Tag { get; private set; }

        /// <summary>
        /// Offset of the element's first identifier byte.
        /// </summary>
        public int DataOffset { get; private set; }

        /// <summary>
        /// Bytes taken by the length field.
        /// </summary>
        public int LengthFieldBytes { get; private set; }

        /// <summary>
        /// Bytes of content.
        /// </summary>
        public int DataLength { get; private set; }

        private int ContentOffset { get; set; }

        public Asn1Node ParentNode { get; private set; }

        public int ChildNodeCount
        {
            get { return childNodes.Count; }
        }

        private Asn1Node(byte[] source)
        {
            this.source = source;
        }

        /// <summary>
        /// The child at index, or null when there is none.
        /// </summary>
        public Asn1Node GetChildNode(int index)
        {
            return index >= 0 && index < childNodes.Count ? childNodes[index] : null;
        }

        /// <summary>
        /// A copy of the content bytes.
        /// </summary>
        public byte[] Data
        {
            get
            {
                byte[] data = new byte[DataLength];
                Buffer.BlockCopy(source, ContentOffset, data, 0, DataLength);
                return data;
            }
        }

        /// <summary>
        /// The dotted form of an OBJECT IDENTIFIER element (e.g. "1.2.840.113549.1.9.4"); null for any other element.
        /// </summary>
        public string OidDecode
        {
            get
            {
                if (Tag != 0x06)
                    return null;
                ReadOnlySpan<byte> encoded = new ReadOnlySpan<byte>(source, DataOffset, ContentOffset + DataLength - DataOffset);
                int consumed;
                return AsnDecoder.ReadObjectIdentifier(encoded, AsnEncodingRules.BER, out consumed);
            }
        }

        /// <summary>
        /// Decodes the element that starts at offset, within count bytes, and the elements inside it.
        /// </summary>
        internal static Asn1Node Decode(byte[] source, int offset, int count, Asn1Node parent)
        {
            ReadOnlySpan<byte> span = new ReadOnlySpan<byte>(source, offset, count);
            int tagBytes;
            Asn1Tag tag = Asn1Tag.Decode(span, out tagBytes);
            int contentOffset, contentLength, consumed;
            AsnDecoder.ReadEncodedValue(span, AsnEncodingRules.BER, out contentOffset, out contentLength, out consumed);

            Asn1Node node = new Asn1Node(source);
            node.ParentNode = parent;
            node.Tag = source[offset];
            node.DataOffset = offset;
            node.LengthFieldBytes = contentOffset - tagBytes;
            node.ContentOffset = offset + contentOffset;
            node.DataLength = contentLength;
            node.EncodedLength = consumed;

            if (tag.IsConstructed || EncapsulatingTags.Contains(node.Tag & 0x1F))
                node.DecodeChildren();
            return node;
        }

        /// <summary>
        /// Tag numbers (class bits not looked at) whose contents are also read as elements when they decode as such: 025
        /// reads the TLVs of a primitive PIV data object (0x53, application 19) as the children of the root node.
        /// </summary>
        private static readonly HashSet<int> EncapsulatingTags = new HashSet<int> { 0x04, 0x08, 0x10, 0x11, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x19, 0x1A, 0x1B, 0x1C, 0x1E };

        /// <summary>
        /// Reads the contents as a run of elements. Contents that do not decode so, to their last byte, leave the node
        /// without children.
        /// </summary>
        private void DecodeChildren()
        {
            List<Asn1Node> children = new List<Asn1Node>();
            int position = ContentOffset;
            int end = ContentOffset + DataLength;
            try
            {
                while (position < end)
                {
                    Asn1Node child = Decode(source, position, end - position, this);
                    children.Add(child);
                    position += child.EncodedLength;
                }
            }
            catch (AsnContentException)
            {
                return;
            }
            childNodes.AddRange(children);
        }

        /// <summary>
        /// Bytes of the whole element: identifier, length, content and, for an indefinite length, end-of-contents.
        /// </summary>
        private int EncodedLength { get; set; }
    }
}
