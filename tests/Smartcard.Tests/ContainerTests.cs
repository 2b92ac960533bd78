/*
 * Writes and reads iClass data containers through iClassConnection against a card held in memory.
 * Each test writes through WriteData, then checks both the raw page and block bytes and what
 * ReadData and ContainerItems report. Transmit decodes each command from fixed byte positions. A
 * page-select command sets the page that later reads and writes use, so commands must arrive in
 * that order. The last test uses a connection with no simulation and checks how a failed PC/SC
 * connect leaves the stored protocol.
 */
using System;
using System.Linq;
using Elledor.Smartcard;
using Xunit;

namespace Smartcard.Tests
{
    /// <summary>
    /// iClass container write and read through iClassConnection and the DataContainer layout. Only the card is
    /// simulated: Transmit answers the reader commands from an in-memory iClass card (8 pages of 32 eight-byte blocks).
    /// </summary>
    public class ContainerTests
    {
        private class SimulatedIClassCard : iClassConnection
        {
            /// <summary>
            /// Indexed as [page][block]. Every block starts as eight 0xFF bytes, the blank pattern
            /// that the refused-write test checks for.
            /// </summary>
            public readonly byte[][][] Pages = new byte[8][][];
            private int page;

            public SimulatedIClassCard() : base(default, default, 0)
            {
                for (int p = 0; p < 8; p++)
                {
                    Pages[p] = new byte[32][];
                    for (int b = 0; b < 32; b++)
                        Pages[p][b] = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                }
            }

            public override uint Transmit(byte[] send, uint sendLength, byte[] receive, ref uint receiveLength)
            {
                int length = 0;
                // The instruction byte send[1] picks the command. The page comes from send[5], the
                // first block from send[3] and the byte count from send[4].
                switch (send[1])
                {
                    case 0xA6: page = send[5]; break;                          // select page
                    case 0x82: case 0x88: break;                               // load key, authenticate
                    case 0xB0:                                                 // read 1 or 4 blocks
                        // send[4] is a byte count: 8 reads one block, and 32 reads four
                        // consecutive blocks of the selected page, leaving length at 32.
                        for (int b = 0; b < send[4] / 8; b++, length += 8)
                            Buffer.BlockCopy(Pages[page][send[3] + b], 0, receive, length, 8);
                        break;
                    case 0xD6: Buffer.BlockCopy(send, 5, Pages[page][send[3]], 0, 8); break; // write block
                    // Any other command gets a two-byte status starting with 0x6D and a nonzero
                    // return, so an unexpected command shows up as a failure rather than as empty
                    // data.
                    default: receive[0] = 0x6D; receiveLength = 2; return 1;
                }
                // The success status follows the data, so a four-block read reports a
                // receiveLength of 34.
                receive[length] = 0x90;
                receive[length + 1] = 0x00;
                receiveLength = (uint)length + 2;
                return 0;
            }
        }

        private static SimulatedIClassCard CardWithGeneralData()
        {
            SimulatedIClassCard card = new SimulatedIClassCard();
            card.SetCardType(CardType.ICLASS8x2KS);
            // A General container at page 1, block 6: ID 'S', marker 0x10, length 2 with the high
            // byte first, then "hi".
            card.Pages[1][6] = new byte[] { 0x53, 0x10, 0x00, 0x02, (byte)'h', (byte)'i', 0xFF, 0xFF };
            return card;
        }

        [Fact]
        public void MedicalContainer_WrittenAcrossTwoPages_ReadsBack()
        {
            SimulatedIClassCard card = CardWithGeneralData();
            byte[] payload = new byte[300];
            for (int i = 0; i < payload.Length; i++)
                payload[i] = (byte)(i * 7);

            Assert.Equal(SmartcardResult.Success, card.WriteData(payload, CardContainer.Medical));

            // ID 'S' 0x12, length 300 high byte first, then the data: page 3 blocks 6-31 (208 bytes), then page 4.
            Assert.Equal(new byte[] { 0x53, 0x12, 0x01, 0x2C, 0, 7, 14, 21 }, card.Pages[3][6]);
            // Page 3 gives 26 blocks (208 bytes) and the 4 header bytes take part of that, so 204
            // payload bytes fit there and page 4, block 6 starts with payload byte 204.
            Assert.Equal(payload.Skip(204).Take(8).ToArray(), card.Pages[4][6]);
            // Both containers are listed, so writing Medical left the General container on page 1
            // intact.
            Assert.Equal(CardContainer.General | CardContainer.Medical, card.ContainerItems());

            byte[] read;
            Assert.Equal(SmartcardResult.Success, card.ReadData(CardContainer.Medical, out read));
            Assert.Equal(payload, read);
            Assert.Equal(SmartcardResult.Success, card.ReadData(CardContainer.General, out read));
            Assert.Equal(new byte[] { (byte)'h', (byte)'i' }, read);
        }

        [Fact]
        public void Write_LargerThanContainer_IsRefusedAndCardUntouched()
        {
            SimulatedIClassCard card = CardWithGeneralData();
            int size;
            Assert.Equal(SmartcardResult.Success, card.GetMaxSize(CardContainer.Company, out size));
            // 412 bytes: 52 blocks of 8 bytes less the 4-byte header.
            Assert.Equal(52 * 8 - 4, size);

            Assert.Equal(SmartcardResult.Error_MemoryTooSmall, card.WriteData(new byte[size + 1], CardContainer.Company));
            // The refused write changed nothing: this block is still blank, and no Company
            // container can be read.
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, card.Pages[5][6]);
            byte[] read;
            Assert.Equal(SmartcardResult.Error_FileNotFound, card.ReadData(CardContainer.Company, out read));
        }

        private class ReaderConnection : iClassConnection
        {
            public ReaderConnection() : base(default, default, SmartcardNative.SCARD_PROTOCOL_T1) { }
            /// <summary>
            /// Exposes the protected protocol field so that it can be checked after a failed
            /// connect.
            /// </summary>
            public uint ActiveProtocol { get { return _hActiveProtocol; } }
        }

        /// <summary>
        /// PC/SC (pcsc-lite here) writes a pointer-sized card handle, even when the connect fails for want of a
        /// reader; the protocol held beside the handle stays as it was.
        /// </summary>
        [Fact]
        public void Connect_WithNoSuchReader_FailsAndKeepsTheActiveProtocol()
        {
            ReaderConnection connection = new ReaderConnection();
            // Only failure is checked here, not a particular error code.
            Assert.NotEqual(0u, connection.Connect("Absent Reader 00 00"));
            Assert.Equal(SmartcardNative.SCARD_PROTOCOL_T1, connection.ActiveProtocol);
        }
    }
}
