/*
 * Encodes and decodes a single NDEF record: a header byte, a type length, a one- or four-byte
 * payload length, an optional id length, then the type, id and payload bytes. Parse reads one
 * record at a caller-owned offset, checks that the declared lengths fit the data, and advances the
 * offset past the record. External and MIME records come back as NdefDataRecord, which exposes
 * type and payload publicly. ToBytes rebuilds the same layout, choosing the short length form when
 * the payload is under 256 bytes. MsgBegin and MsgEnd come from the owning message, which sets
 * them before encoding.
 */
using System;
using System.Text;

namespace Elledor.Smartcard.Nfc
{
    public class NdefRecord
    {
        #region Data structure
        /// <summary>
        /// In the header byte, bits 7 and 6 mark message begin and end, bit 4 selects the one-byte
        /// payload length, bit 3 says an id length byte follows, and bits 0 to 2 hold the TNF.
        /// </summary>
        const byte MB_MASK = 0x80;
        const byte ME_MASK = 0x40;
        const byte SHORT_REC_BIT = 0x10;
        const byte IDENTIFIER_BIT = 0x08;
        /// <summary>
        /// These indexes are offsets from the header byte of the current record.
        /// </summary>
        const byte PAYLOAD_LEN_IDX = 2;
        const byte TYPE_LEN_IDX = 1;
        const byte TNF_IDX = 0x00;
        const byte TNF_MASK = 0x07;

        protected byte[] _id;
        protected byte[] _payload;
        protected byte[] _ndefType;
        protected Tnf _tnf = Tnf.UNKNOWN;
        /// <summary>
        /// Both flags start true, so a record encoded on its own is marked as a complete one-record
        /// message.
        /// </summary>
        private bool _msgBegin = true;
        private bool _msgEnd = true;
        #endregion

        #region Create
        protected internal NdefRecord() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tnf">Type name format field of the NDEF record.</param>
        /// <param name="ndefType">Uniquely identifies the content type</param>
        /// <param name="id">Record id.</param>
        /// <param name="payload">Payload.</param>
        protected internal NdefRecord(Tnf tnf, byte[] ndefType, byte[] id, byte[] payload)
        {
            _tnf = tnf;
            _ndefType = ndefType;
            _id = id;
            _payload = payload;
        }

        /// <summary>
        /// The MB and ME bits of the header are not read, so a parsed record keeps both flags true
        /// until a message encodes it.
        /// </summary>
        internal static NdefRecord Parse(byte[] raw, ref int offset)
        {
            ///NDEF record
            ///Byte 0, TNF 3 NFC Forum Well Known Type (NFC RTD), Media-type (RFC 2046), Absolute URI (RFC 3986),
                //NFC Forum External Type (NFC RTD), Unknown and Unchanged
            Tnf tnf = (Tnf)(raw[offset] & TNF_MASK);

            ///Byte 1, Type length is the byte length of the type, i.e. 0x01 for “T”
            byte ndefTypeLen = raw[offset + TYPE_LEN_IDX];

            ///Byte 2, Payload length for short record
            byte shortRecord = (byte)(raw[offset] & SHORT_REC_BIT);
            uint payloadLen = 0;
            if (shortRecord > 0)
            {
                payloadLen = (uint)raw[offset + PAYLOAD_LEN_IDX];
            }
            else
            {
                // The four length bytes are big-endian; they are reversed so BitConverter on a
                // little-endian machine reads 00 00 01 2C as 300.
                byte[] tmpLenData = new byte[4];
                tmpLenData[0] = raw[offset + PAYLOAD_LEN_IDX + 3];
                tmpLenData[1] = raw[offset + PAYLOAD_LEN_IDX + 2];
                tmpLenData[2] = raw[offset + PAYLOAD_LEN_IDX + 1];
                tmpLenData[3] = raw[offset + PAYLOAD_LEN_IDX];
                payloadLen = BitConverter.ToUInt32(tmpLenData, 0);
            }

            //is is IL=1
            byte idLenPresent = (byte)(raw[offset] & IDENTIFIER_BIT);
            // -1 means no id; the length check below adds it only when the IL bit is set.
            int idLen = -1;
            if (idLenPresent > 0)
            {
                ///ID length is 1 byte 
                idLen = raw[offset + PAYLOAD_LEN_IDX + (shortRecord > 0 ? 1 : 4)];

                // Counting the id length byte here means the skip below lands on the type field; a
                // short record with an id has four header bytes.
                offset = offset + 1;  ///+1 for id length fiels
            }

            ///+1 for TNF + (1 for payload length +1 for TYPE length)
            ///Or +4 for long record (4 bytes payload length)
            offset = offset + (2 + (shortRecord > 0 ? 1 : 4));

            // The sum is computed in long so a four-byte payload length near the uint maximum
            // cannot overflow. A truncated record throws before any copy, although offset has
            // already moved past the header.
            long remaining = (long)raw.Length - offset;
            if ((long)ndefTypeLen + (idLenPresent > 0 ? idLen : 0) + payloadLen > remaining)
            {
                throw new ArgumentException("NDEF record length exceeds available data.", "raw");
            }

            // Byte 3, Type field

            byte[] ndefType = new byte[ndefTypeLen];
            System.Buffer.BlockCopy(raw, offset, ndefType, 0, ndefTypeLen);
            offset = offset + ndefTypeLen;

            ///byte id
            byte[] id = null;
            if (idLenPresent > 0)
            {
                id = new byte[idLen];
                System.Buffer.BlockCopy(raw, offset, id, 0, idLen);
                offset = offset + idLen;
            }

            ///Byte payload
            byte[] payload = new byte[payloadLen];
            // The int cast stays in range because the check above limits payloadLen to the bytes
            // remaining.
            System.Buffer.BlockCopy(raw, offset, payload, 0, (int)payloadLen);
            offset = offset + (int)payloadLen;

            NdefRecord ndefRecord = null;

            // External and MIME records become NdefDataRecord; every other TNF gets a plain
            // NdefRecord.
            if (((tnf == Tnf.EXTERNAL_TYPE) || (tnf == Tnf.MIME_MEDIA)))
            {
                ndefRecord = new NdefDataRecord(tnf, ndefType, id, payload);
            }

            if (ndefRecord == null)
            {
                ndefRecord = new NdefRecord(tnf, ndefType, id, payload);
            }

            return ndefRecord;
        }

        #endregion
        #region variables

        protected byte[] Id
        {
            get { return _id; }
        }

        protected byte[] Payload
        {
            get { return _payload; }
        }

        protected Tnf Tnf
        {
            get { return _tnf; }
        }

        protected byte[] NdefType
        {
            get { return _ndefType; }
        }

        protected string Type
        {
            get { return System.Text.Encoding.UTF8.GetString(_ndefType, 0, _ndefType.Length); }
        }
        #endregion

        #region NDEF record construction
        ///Byte 0, TNF 3 NFC Forum Well Known Type (NFC RTD), Media-type (RFC 2046), Absolute URI (RFC 3986),
        //NFC Forum External Type (NFC RTD), Unknown and Unchanged
        internal byte[] ToBytes()
        {
            // The size matches the layout written below. For type "T", no id and a 5-byte payload
            // it is 2 + 1 + 1 + 0 + 5 = 9 bytes; a payload of 256 or more uses four length bytes.
            byte[] buffer = new byte[(2 + (_payload.Length < 256 ? 1 : 4) + _ndefType.Length
                + (((_id != null) && (_id.Length > 0)) ? _id.Length + 1 : 0) + (_payload.Length))];

            byte flag = 0x00;
            if (MsgBegin) flag = (byte)(flag | MB_MASK);
            if (MsgEnd) flag = (byte)(flag | ME_MASK);  
            
            int offset = 0;

            int id_length = -1;

            ///Only one byte for payload length if less than 256
            if (_payload.Length < 256)
            {
                // For TNF 1 with begin, end, short form and no id, the header is 0x01 | 0x80 |
                // 0x40 | 0x10 = 0xD1.
                buffer[offset++] = (byte)((byte)_tnf | flag | SHORT_REC_BIT | (((_id != null) && (_id.Length > 0)) ? IDENTIFIER_BIT : 0));
            }
            else
            {
                buffer[offset++] = (byte)((byte)_tnf | flag | (((_id != null) && (_id.Length > 0)) ? IDENTIFIER_BIT : 0));
            }

            /// type length
            buffer[offset++] = (byte)_ndefType.Length;


            ///payload length
            if (_payload.Length < 256)
            {
                buffer[offset++] = (byte)_payload.Length;
            }
            else
            {
                // The long form is written big-endian, so 300 becomes 00 00 01 2C, the reverse of
                // Parse's byte swap.
                int payloadLength = _payload.Length;
                buffer[offset++] = (byte)(payloadLength >> 24);
                buffer[offset++] = (byte)(payloadLength >> 16);
                buffer[offset++] = (byte)(payloadLength >> 8);
                buffer[offset++] = (byte)(payloadLength);
            }

            // An id that is null or empty is treated as absent: no IL bit, no length byte and no
            // id bytes, which matches the size computed above.
            if ((_id != null) && (_id.Length > 0))
            {
                id_length = _id.Length;

                byte[] tmpLen = new byte[1];

                tmpLen[0] = (byte)id_length;
                Buffer.BlockCopy(tmpLen, 0, buffer, offset, 1);
                offset++;
            }

            // The type, id and payload must follow in this order, because Parse reads them back in
            // the same sequence.
            Buffer.BlockCopy(_ndefType, 0, buffer, offset, _ndefType.Length);
            offset += _ndefType.Length;

            if ((_id != null) && (_id.Length > 0))
            {
                Buffer.BlockCopy(_id, 0, buffer, offset, _id.Length);
                offset += _id.Length;
            }

            Buffer.BlockCopy(_payload, 0, buffer, offset, _payload.Length);

            return buffer;
        }
        internal int Length
        {
            get
            {
                // Each call encodes the record again; the begin and end flags change the header
                // bits but not the size.
                byte[] bytes = ToBytes();

                return (bytes == null ? 0 : bytes.Length);
            }
        }

        internal bool MsgBegin
        {
            set { _msgBegin = value; }
            get { return _msgBegin; }
        }

        internal bool MsgEnd
        {
            set { _msgEnd = value; }
            get { return _msgEnd; }
        }
            #endregion
    }
    /// <summary>
    /// A record type whose type and payload arrays can be read by callers outside the library.
    /// </summary>
    public class NdefDataRecord : NdefRecord
    {
        internal NdefDataRecord(Tnf tnf, byte[] type, byte[] id, byte[] payload)
            : base(tnf, type, id, payload)
        { }

        /// <summary>
        /// The type is the UTF-8 bytes of the namespace. When no payload is given, _payload is
        /// an empty array.
        /// </summary>
        public NdefDataRecord(Tnf tnf, string extNamespace, byte[] payload = null)
        {
            _tnf = tnf;
            // Encoding a null namespace throws, so a record built this way always has a type
            // array.
            _ndefType = Encoding.UTF8.GetBytes(extNamespace);
            _payload = new byte[0];
            if (payload != null)
            {
                _payload = payload;
            }
        }

        public override string ToString()
        {
            // Shows the type text and the payload decoded as UTF-8, separated by three spaces.
            return Type + "   " + System.Text.Encoding.UTF8.GetString(Payload, 0, Payload.Length);
        }

        /// <summary>
        /// These public properties hide the protected base properties of the same names and return
        /// the stored arrays themselves, so changes to them change the record.
        /// </summary>
        public byte[] NdefType
        {
            get
            {
                return _ndefType;
            }
        }

        public byte[] Payload
        {
            get
            {
                return _payload;
            }
        }
    }
}
