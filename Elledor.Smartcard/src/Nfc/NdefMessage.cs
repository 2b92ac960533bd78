/*
 * Holds an ordered array of NDEF records, either given directly or parsed from raw bytes. Encode
 * marks the first record as message begin and the last as message end, then joins each record's
 * own encoding into one array. Decode hands a shared offset to NdefRecord.Parse, which reads one
 * record and moves the offset past it. Decoding stops at the end of the data or at a 0xFE byte.
 * NdefLength scans a block-structured buffer to find where the 0x03 message block ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elledor.Smartcard.Nfc
{
    /// <summary>
    /// NdefMessage represent NdefRecord(s).
    /// </summary>
    internal sealed class NdefMessage
    {
        #region Public method and properties
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="records">NdefRecord(s) to construct NdefMessage.</param>
        public NdefMessage(NdefRecord[] records)
        {
            // The array is stored, not copied, so a later Encode writes MsgBegin and MsgEnd into
            // these same record objects.
            this.NdefRecords = records;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="record">NdefRecord to construct NdefMessage.</param>
        public NdefMessage(NdefRecord record)
        {
            NdefRecord[] records = { record };
            this.NdefRecords = records;
        }

        /// <summary>
        /// Ndef message length.
        /// </summary>
        public int Length
        {
            get
            {
                // Each read encodes the whole message again, which also resets every record's
                // begin and end flags.
                return ToBytes().Length;
            }
        }

        /// <summary>
        /// The record list in message.
        /// </summary>
        public NdefRecord[] NdefRecords
        {
            get;
            private set;
        }

        /// <summary>
        /// Indexer
        /// </summary>
        /// <param name="idx">index to NdefRecords array.</param>
        /// <returns>Return NdefReocrd by given index value.</returns>
        public NdefRecord this[int idx]
        {
            get
            {
                // Null is returned only when there is no record array; an index outside the array
                // still throws.
                if (NdefRecords != null)
                {
                    return NdefRecords[idx];
                }
                return null;
            }
        }

        #endregion

        #region Native method and properties

        /// <summary>
        /// Constructor to create a new NdefMessage.
        /// </summary>
        /// <param name="data">raw data to build the NdefMessage.</param>
        internal NdefMessage(byte[] data)
        {
            NdefRecords = Decode(data);
        }

        internal byte[] ToBytes()
        {
            return Encode(NdefRecords);
        }

        private static byte[] Encode(NdefRecord[] records)
        {
            // A null record array yields an empty byte array rather than null.
            byte[] result = new byte[0];

            if (records != null)
            {
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    for (int i = 0; i < records.Length; i++)
                    {
                        NdefRecord record = records[i];
                        // Only the first record gets MsgBegin and only the last gets MsgEnd, so a
                        // single record gets both. The flags must be set before record.ToBytes,
                        // because it copies them into the header byte.
                        if (i == 0)
                        {
                            records[i].MsgBegin = true;
                        }
                        else
                        {
                            records[i].MsgBegin = false;
                        }

                        if (i == records.Length - 1)
                            records[i].MsgEnd = true;
                        else
                            records[i].MsgEnd = false;

                        byte[] bytes = record.ToBytes();

                        stream.Write(bytes, 0, bytes.Length);
                    }

                    result = stream.ToArray();
                }
            }

            return result;
        }

        private static NdefRecord[] Decode(byte[] data)
        {
            List<NdefRecord> recordList = new List<NdefRecord>();

            try
            {
                int offset = 0;
                // Parse advances offset by at least the three header bytes, so the loop always
                // moves forward. It stops at the end of the data or when a 0xFE byte sits where a
                // record would start.
                while (offset < data.Length)
                {
                    if (data[offset] == 0xFE) break;   //End of record indicator

                    NdefRecord record = NdefRecord.Parse(data, ref offset);

                    if (record != null)
                    {
                        recordList.Add(record);
                    }
                }

            }
            catch
            {
                // Every failure, including null data or a record running past the end, is replaced
                // by one exception whose message is the enum name, so the original type and
                // details are lost.
                throw new Exception(SmartcardResult.Error_ParseNdefMessage.ToString());
            }

            return recordList.ToArray();
        }

        /// <summary>
        /// Calc NdefMessage length.
        /// </summary>
        /// <param name="data">Raw data to parse</param>
        /// <returns>Return the length value.</returns>
        internal static int NdefLength(byte[] data)
        {
            // -1 is returned when no 0x03 block is found.
            int result = -1;
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == 0x00) continue;

                // 0x01 and 0x02 blocks are skipped by their one-byte length plus the tag and
                // length bytes. For example, 01 03 xx xx xx moves i from 0 to 5, and the checks
                // below then test that byte in the same pass.
                if (data[i] == 0x01) i = i + data[i + 1] + 2;
                if (data[i] == 0x02) i = i + data[i + 1] + 2;
                if (data[i] == 0x03)
                {
                    // 0xFF marks a two-byte big-endian length. For 03 FF 01 00 at i=0 the bytes
                    // are swapped to 00 01, read as 256 on a little-endian machine, and the result
                    // is 256 + 4 = 260.
                    if (data[i + 1] == 0xFF)
                    {
                        byte[] tempData = new byte[2];
                        tempData[0] = data[i + 3];
                        tempData[1] = data[i + 2];
                        result = BitConverter.ToInt16(tempData, 0) + (i + 2 + 2);
                        break;
                    }
                    else
                    {
                        // Short form: for 03 0A at i=1 the result is 10 + 3 = 13, the index just
                        // past the block.
                        result = data[i + 1] + (i + 2);
                        break;
                    }
                }
            }
            return result;
        }

        #endregion
    }
}
