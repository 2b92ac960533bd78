// Stand-in for Asn1Parser of the ASN.1 parser library that 025 Elledor.Smartcard calls (namespace
// Elledor.Smartcard.Asn1Processor): that library is not in the repo and not to be had. Only the members 025 calls;
// the decoding is handed on to System.Formats.Asn1 (see Asn1Node).
using System;

namespace Elledor.Smartcard.Asn1Processor
{
    /// <summary>
    /// Decodes a BER/DER byte array into a tree of Asn1Node.
    /// </summary>
    public class Asn1Parser
    {
        private Asn1Node rootNode;

        /// <summary>
        /// The outermost element of the data last loaded.
        /// </summary>
        public Asn1Node RootNode
        {
            get { return rootNode; }
        }

        /// <summary>
        /// Decodes the first element of data and everything inside it.
        /// </summary>
        public void LoadData(byte[] data)
        {
            rootNode = Asn1Node.Decode(data, 0, data.Length, null);
        }

        /// <summary>
        /// Walks child indexes from the root, e.g. "/1/0/2" is RootNode.GetChildNode(1).GetChildNode(0).GetChildNode(2).
        /// Null when a step does not exist.
        /// </summary>
        public Asn1Node GetNode(string xpath)
        {
            Asn1Node node = rootNode;
            foreach (string step in xpath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (node == null)
                    break;
                node = node.GetChildNode(int.Parse(step));
            }
            return node;
        }
    }
}
