/*
 * Reads and writes length-prefixed data containers on HID iClass cards through a
 * SmartcardManagerSerial, and provides a one-shot rescheduling timer. Each container access gets
 * eight random bytes from the card, builds a 12-byte key record with EncodeKey, loads it into key
 * slot 3 with LoadKey, activates it with SelectKey and selects the container's page. It then moves
 * block by block through 8-byte reads or writes, reloading the key and reselecting the page
 * whenever the next block lies on another page. ReadData first probes all three containers by
 * checking each one's header, then reads the first requested container that is present.
 * GetCardType reads the configuration block once and caches the card type, which changes how pages
 * are selected and which container layout is used. MyTimer wraps a System.Threading.Timer that it
 * rearms after each tick, and raises Tick with a MyTimerTickEventArgs.
 */
using System;
using Container = Elledor.Smartcard.DataContainer.Container;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elledor.Smartcard;
using System.Threading;

namespace Elledor.Smartcard
{
    //
    // Summary:
    //     HID iClass connection to a smart card reader.
    public class iClassSerial
       : ISerialConnection, IContainerItems
    {
        //
        // Summary:
        //     Key used to encode the iClass communication.
        private static byte[] exchangeKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Every card exchange goes through this manager's SendCommand, which receives the command,
        /// its length, a response buffer and the response length by reference; the constructor
        /// stores it without a null check.
        /// </summary>
        private SmartcardManagerSerial _manager;
        //
        // Agreed upon value by the developer to be used to store data
        private Elledor.Smartcard.ApplicationKey_enum _ApplicationKey = ApplicationKey_enum.Salamander;
        /// <summary>
        /// Only GetCardType assigns this field, so until it has been called PageSelect and
        /// GetContainer take their non-2KS branches.
        /// </summary>
        private CardType _cardType = CardType.ICLASS_UNKNOWN;

        // Summary:
        //     Initializes a new instance of the Elledor.Smartcard.iClassSerial class.
        //
        // Parameters:
        //   manager:
        //     An instance of the Elledor.Smartcard.SmartcardManagerSerial
        public iClassSerial(SmartcardManagerSerial manager)
        {
            this._manager = manager;
        }

        /// <summary>
        /// Returns 12 bytes: eight bytes of rnd masked by both permuted keys, then four checksum
        /// bytes over the permuted key and cmd. key and rnd must hold at least eight bytes, and cmd
        /// at most eight. The 12-byte result matches the payload length LoadKey sends.
        /// </summary>
        public static byte[] EncodeKey(byte[] cmd, byte[] key, byte[] rnd)
        {
            // The shared exchange key goes through the same permutation as the caller's key before
            // it masks the random bytes.
            byte[] exchangePermuted = PermuteKey(iClassSerial.exchangeKey);

            byte[] rndxor = new byte[8];
            int i;
            for (i = 0; i < 8; i++)
            {
                rndxor[i] = (byte)(rnd[i] ^ exchangePermuted[i]);
            }

            byte[] permutedKey = PermuteKey(key);

            byte[] checksum = new byte[0];
            byte[] actual_command = cmd;
            // Shorter commands are zero-padded to eight bytes, so the five-byte load command used
            // by the callers becomes its five bytes followed by three zeros.
            if (cmd.Length != 8)
            {
                actual_command = new byte[8];
                Buffer.BlockCopy(cmd, 0, actual_command, 0, cmd.Length);
            }
            checksum = CalcChecksum(permutedKey, actual_command);

            byte[] xor_left = new byte[8];
            for (i = 0; i < 8; i++)
            {
                // Because XOR is its own inverse, xor_left equals rnd ^ permuted exchange key ^
                // permuted key, byte by byte.
                xor_left[i] = (byte)(rndxor[i] ^ permutedKey[i]);
            }

            byte[] retData = new byte[12];
            // Layout of the result: bytes 0 to 7 hold the masked key and bytes 8 to 11 hold the
            // checksum.
            Buffer.BlockCopy(xor_left, 0, retData, 0, 8);
            Buffer.BlockCopy(checksum, 0, retData, 8, 4);

            return retData;
        }

        //
        // Summary:
        //     Byte permutation algorithm.
        private static byte[] PermuteKey(byte[] key)
        {
            // Transposes the key's bit matrix: output byte r collects bit 7-r of every input byte,
            // and input byte c supplies bit c.
            byte[] retValue = new byte[8];
            // Only rows 0 to 6 are built, so bit 0 of the key bytes is never used; row 7 becomes a
            // parity byte.
            for (int counter1 = 0; counter1 < 7; counter1++)
            {
                byte newOrder = (byte)(1 << 7 - counter1);
                for (int counter2 = 7; counter2 >= 0; counter2--)
                {
                    byte buff = key[counter2];
                    byte masked = (byte)(buff & (int)newOrder);
                    // The masked bit sits at position 7-counter1, so shifting it left by counter1
                    // moves it to bit 7; the value is at most 0x80 and survives the byte cast.
                    byte shifted = (byte)((int)masked << counter1);
                    int shiftLeft = 7 - counter2;
                    // Shifting right by 7-counter2 moves bit 7 down to bit counter2. For example,
                    // with counter1 = 2 and counter2 = 5, bit 5 of key[5] ends up at bit 5 of
                    // retValue[2].
                    byte shiftRight = (byte)((int)shifted >> shiftLeft);
                    retValue[counter1] = (byte)((int)retValue[counter1] | (int)shiftRight);
                }
                // Row 7 accumulates the XOR of rows 0 to 6 and is inverted afterwards. A key of
                // eight 0xFF bytes gives rows 0 to 6 equal to 0xFF, their XOR 0xFF, and row 7
                // equal to 0x00.
                retValue[7] = (byte)((int)retValue[7] ^ (int)retValue[counter1]);
            }
            retValue[7] = (byte)~retValue[7];
            return retValue;
        }

        //
        // Summary:
        //     Selects AA1 or AA2 as the active application key.
        //
        // Parameters:
        //   position:
        //     19/16 sets AA2 and 1B/18 sets AA1.
        public void SelectKey(byte position)
        {
            // All 13 bytes are sent, so the eight bytes after the five set here go out as zeros.
            // The response is not checked.
            byte[] cmd = new byte[13];
            cmd[0] = 0x80;
            cmd[1] = 0x52;
            cmd[2] = 0;
            cmd[3] = position;
            cmd[4] = 0x08;
            int recvLength = 3;
            byte[] rdr = new byte[recvLength];
            _manager.SendCommand(cmd, cmd.Length, rdr, ref recvLength);
        }

        //
        // Summary:
        //     Selects a specific memory page.
        //
        // Parameters:
        //   page:
        //     The page number to select 0-255.
        //
        // Returns:
        //     True of the method is successful otherwise false.
        public bool PageSelect(byte page)
        {
            bool retValue = true;
            // On a 2KS card a fixed command is sent and the page argument is ignored.
            if (_cardType == CardType.ICLASS2KS)
            {
                byte[] cmd = new byte[]{0x80, 0xA4, 0x10, 0x02, 0x09};
                int length = 12;
                byte[] rdr = new byte[length];
                _manager.SendCommand(cmd, cmd.Length, rdr, ref length);
                // Success here means only that the first response byte echoes the instruction byte
                // of the command that was sent.
                if (rdr[0] != 0xA4)
                    retValue = false;
            }
            else
            {
                // The page is ORed into 0x10, so page 2 gives 0x12. Pages above 15 overlap bit
                // 0x10 and the values merge.
                byte[] cmd = new byte[] { 0x80, 0xA6, 0x0D, (byte)(0x10 | page), 0x08 };
                int length = 11;
                byte[] rdr = new byte[length];
                _manager.SendCommand(cmd, cmd.Length, rdr, ref length);
                if (rdr[0] != 0xA6)
                    retValue = false;
            }
            return retValue;
        }

        //
        // Summary:
        //     Retrieves the configuration block from page zero of the current card.
        //
        // Returns:
        //     An array of eight bytes.
        private byte[] GetConfigBlock()
        {
            // Reads one 8-byte block at address 1 without loading or selecting any key first.
            return TransmitRead(0x01, 0x08);
        }

        //
        // Summary:
        //     Checksum algorithm.
        private static byte[] CalcChecksum(byte[] key, byte[] cmd)
        {
            // XORs the eight key bytes with the eight command bytes, then folds the halves:
            // result[i] = x[i] ^ x[i+4]. Both inputs need at least eight bytes.
            byte[] retValue = new byte[8];
            int counter;
            for (counter = 0; counter < 8; counter++)
            {
                retValue[counter] = (byte)(key[counter] ^ cmd[counter]);
            }
            byte[] loop = new byte[4];
            for (int counter2 = 0; counter2 < 4; counter2++)
            {
                loop[counter2] = (byte)((int)retValue[counter2] ^ retValue[counter2 + 4]);
            }
            return loop;
        }

        //
        // Summary:
        //     Gets a random number from the card.
        //
        //
        // Returns:
        //     An array of eight bytes.
        public byte[] GetRandom()
        {
            // The random number is valid only when the first response byte echoes the instruction
            // byte; the eight random bytes follow it from offset 1.
            byte[] cla = new byte[] {0x80, 0x84, 0, 0, 0x08};
            int length = 11;
            byte[] rdr = new byte[length];
            _manager.SendCommand(cla, cla.Length, rdr, ref length);
            byte[] retValue = new byte[8];
            if (rdr[0] == 0x84)
            {
                Buffer.BlockCopy(rdr, 1, retValue, 0, 8);
            }
            else
            {
                // Every caller treats null as failure to authenticate and does not load a key.
                retValue = null;
            }
            return retValue;
        }

        //
        // Summary:
        //     Loads an authentication key.
        //
        // Parameters:
        //   encodedKey:
        //     The encoded authentication key to load.
        //
        //   posiiton:
        //     Which key position to load the key into.
        public void LoadKey(byte[] encodedKey, byte posiiton)
        {
            // The fifth header byte is the payload length and matches the 12 bytes that EncodeKey
            // returns.
            byte[] cmd = new byte[] { 0x80, 0xD8, 0, 0, 12 };
            cmd[3] = posiiton;
            int recvLength = 3;
            byte[] rdr = new byte[recvLength];
            byte[] combinedCommand = new byte[17];

            Buffer.BlockCopy(cmd, 0, combinedCommand, 0, 5);
            // encodedKey must hold at least 12 bytes. The response is not checked, so a rejected
            // key shows up only as a later failure in PageSelect or TransmitRead.
            Buffer.BlockCopy(encodedKey, 0, combinedCommand, 5, 12);
            _manager.SendCommand(combinedCommand, combinedCommand.Length, rdr, ref recvLength);
        }

        //
        // Summary:
        //     Reads data from the specified memory address.
        //
        // Parameters:
        //   address:
        //     The start address specifier.
        //
        //   length:
        //     The number of blocks to read.
        //
        // Returns:
        //     Returns a array of bytes containing the block data.
        public byte[] TransmitRead(byte address, byte length)
        {
            // Byte 2 is fixed, byte 3 carries the requested byte count, byte 5 is set by the
            // branch below and byte 6 holds the start address.
            byte[] cmd = new byte[] { 0x80, 0xC2, 0, 0, 2, 0, 0 };
            cmd[2] = 245;
            cmd[3] = length;
            int recvLength = 4;
            // Only 8 and 32 are passed by this class. Any length other than 8 takes the 32-byte
            // branch, which sizes the response at 36 bytes, so a length above 34 would overrun the
            // copy below.
            if ((int)length == 8)
            {
                cmd[5] = 12;
                recvLength = recvLength + 8;
            }
            else
            {
                cmd[5] = 6;
                recvLength = recvLength + 32;
            }
            cmd[6] = address;
            byte[] rdr = new byte[recvLength];
            _manager.SendCommand(cmd, cmd.Length, rdr, ref recvLength);
            // If the echo check fails, the caller gets an array of zeros of the requested length
            // rather than null.
            byte[] retValue = new byte[(int)length];
            if (rdr[0] == 0xC2)
            {
                // The block data starts at offset 2 of the response.
                Buffer.BlockCopy(rdr, 2, retValue, 0, (int)length);
            }
            return retValue;
        }

        //
        // Summary:
        //     Reads a data file from the current card.
        //
        // Parameters:
        //   type:
        //     The CardContainer of the desired data on the card.
        //
        //   data:
        //     The out parameter where the data from the card will be stored.
        //
        // Returns:
        //     Returns an Elledor.Smartcard results. Please look at the description of the various
        //     enumeration items for additional information.
        public SmartcardResult ReadData(CardContainer type, out byte[] data)
        {
            // This probe authenticates and reads the header of all three containers before the
            // requested one is read.
            CardContainer avail = GetCardContainers();

            // When type combines several flags, the first one present on the card wins in the
            // order General, Medical, Company. General|Medical on a card holding only Medical
            // reads Medical.
            if ((type & CardContainer.General) == CardContainer.General && (avail & CardContainer.General) == CardContainer.General)
            {
                return ReadDataBlocks(CardContainer.General, out data);
            }
            else if ((type & CardContainer.Medical) == CardContainer.Medical && (avail & CardContainer.Medical) == CardContainer.Medical)
            {
                return ReadDataBlocks(CardContainer.Medical, out data);
            }
            else if ((type & CardContainer.Company) == CardContainer.Company && (avail & CardContainer.Company) == CardContainer.Company)
            {
                return ReadDataBlocks(CardContainer.Company, out data);
            }

            data = null;
            return SmartcardResult.Error_FileNotFound;
        }

        /// <summary>
        /// On success, data gets the payload that follows the 4-byte header written by WriteData.
        /// Every failure to authenticate, select a page or match the header returns
        /// Error_SelectingPage.
        /// </summary>
        private SmartcardResult ReadDataBlocks(CardContainer type, out byte[] data)
        {
            data = null;
            DataContainer container = GetContainer(type);
            // The first block's key authenticates the first page; later blocks reuse the loaded
            // key until the page changes.
            Container local = container.Blocks[0];
            // This starts at the full block count and is lowered after the first read to the
            // number of blocks the stored length needs.
            int maxblock = container.Blocks.Length;
            byte[] rnd = GetRandom();
            if (rnd != null)
            {
                byte[] cmd = new byte[] { 0x80, 0xD8, 0, 3, 12 };
                byte[] data_send = EncodeKey(cmd, local.Key, rnd);
                LoadKey(data_send, 3);
                SelectKey(3);
                if (PageSelect(local.Page))
                {
                    byte[] data_receive;
                    bool good_crc = true;
                    bool page_ok = true;
                    bool key_ok = true;
                    // Both bounds apply: the container's block count, and maxblock once the header
                    // has been read.
                    for (int counter = 0; counter < container.Blocks.Length && counter < maxblock; counter++)
                    {
                        local = container.Blocks[counter];
                        // Reads a single block when fewer than three blocks follow or when the
                        // block three positions ahead sits on another page; otherwise it reads
                        // four blocks at once. The four-block branch is taken only when at least
                        // three blocks follow.
                        if (counter >= container.Blocks.Length - 3 || (counter < container.Blocks.Length - 3 && local.Page != container.Blocks[counter + 3].Page))
                        {
                            data_receive = TransmitRead(local.Block, 8);
                            local.Copy(data_receive, 0, 8);
                            // The header check runs on the first read only, which covers block 0
                            // whether one block or four were fetched.
                            if (counter == 0)
                            {
                                good_crc = ExpectedContainer(data_receive, container.ContainerID, container.Length);
                                if (good_crc)
                                {
                                    // The container ID's length is the offset of the big-endian
                                    // length field, so the blocks still to read follow from the
                                    // stored size.
                                    maxblock = CalculateBlocks(container.ContainerID.Length, data_receive);
                                }
                            }
                        }
                        else
                        {
                            // One 32-byte read fills this block and the three after it; all four
                            // share a page, which the condition above guarantees.
                            data_receive = TransmitRead(local.Block, 32);
                            local.Copy(data_receive, 0, 8);
                            container.Blocks[counter + 1].Copy(data_receive, 8, 8);
                            container.Blocks[counter + 2].Copy(data_receive, 16, 8);
                            container.Blocks[counter + 3].Copy(data_receive, 24, 8);
                            if (counter == 0)
                            {
                                good_crc = ExpectedContainer(data_receive, container.ContainerID, container.Length);
                                if (good_crc)
                                {
                                    maxblock = CalculateBlocks(container.ContainerID.Length, data_receive);
                                }
                            }
                            // Together with the loop's increment this moves four blocks ahead.
                            // local still refers to the first of the four, which is on the same
                            // page as the fourth.
                            counter = counter + 3;
                        }
                        // Before moving on, prepare the card for the next block when it lies on
                        // another page.
                        if (counter + 1 < container.Blocks.Length)
                        {
                            Container next = container.Blocks[counter + 1];
                            if (local.Page != next.Page)
                            {
                                // A new random number and a new key load are needed only when the
                                // next page uses a different key; otherwise only the page is
                                // selected.
                                if (!next.CompareKey(local.Key))
                                {
                                    rnd = GetRandom();
                                    if (rnd != null)
                                    {
                                        cmd = new byte[] { 0x80, 0xD8, 0, 3, 12 };
                                        data_send = EncodeKey(cmd, next.Key, rnd);
                                        LoadKey(data_send, 3);
                                        SelectKey(3);
                                    }
                                    else
                                    {
                                        key_ok = false;
                                    }
                                }
                                if (key_ok)
                                {
                                    page_ok = PageSelect(next.Page);
                                }
                            }
                        }
                        // Any failed step ends the read at once, leaving the remaining blocks
                        // unread.
                        if (!good_crc || !page_ok || !key_ok)
                        {
                            return SmartcardResult.Error_SelectingPage;
                        }
                    }
                    if (page_ok)
                    {
                        if (good_crc)
                        {
                            if (key_ok)
                            {
                                // GetBytes joins the blocks read so far into one buffer whose
                                // first four bytes are the header.
                                byte[] formatted = container.GetBytes();
                                if (formatted[0] == 0x53)
                                {
                                    // The size is big-endian at bytes 2 and 3. The bytes are
                                    // swapped before BitConverter, so on a little-endian host 0x01
                                    // 0x2C gives 300.
                                    byte[] size = new byte[2];
                                    size[0] = formatted[3];
                                    size[1] = formatted[2];
                                    short sizeValue = BitConverter.ToInt16(size, 0);
                                    // When the marker byte or this size check fails, data stays
                                    // null while Success is still returned, so callers must check
                                    // data for null.
                                    if (sizeValue >= 0 && sizeValue <= formatted.Length - 4)
                                    {
                                        data = new byte[sizeValue];
                                        Buffer.BlockCopy(formatted, 4, data, 0, sizeValue);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    return SmartcardResult.Error_SelectingPage;
                }
            }
            else
            {
                // No random number means no key could be loaded, which is reported like a failed
                // key load within the loop.
                return SmartcardResult.Error_SelectingPage;
            }
            return SmartcardResult.Success;
        }

        /// <summary>
        /// Returns true when the leading bytes equal containerID and the big-endian length that
        /// follows lies in 1..maxlen.
        /// </summary>
        private bool ExpectedContainer(byte[] receivedData, byte[] containerID, int maxlen)
        {
            bool retValue = true;
            int idlength = 0;
            short length = 0;
            // With a null or empty ID, the length is read from bytes 0 and 1.
            if(containerID != null)
                idlength = containerID.Length;
            // A mismatching ID byte makes the result false, but the length is still checked.
            if (idlength > 0 && receivedData.Length >= idlength)
            {
                for (int counter = 0; counter < containerID.Length; counter++)
                {
                    if (!receivedData[counter].Equals(containerID[counter]))
                        retValue = false;
                }
            }
            // The high byte is shifted into a short, so a first length byte of 0x80 or above gives
            // a negative value that fails the range check. For example, 0x80 0x00 gives -32768.
            length = (short)(receivedData[idlength] << 8);
            length += (short)receivedData[idlength + 1];
            if (length < 1 || length > maxlen)
                retValue = false;
            return retValue;
        }

        /// <summary>
        /// Converts the stored payload length into a block count: with an offset of 2 and bytes
        /// 0x00 0x14, the length is 20 and (20 + 4 + 8) / 8 = 4 blocks.
        /// </summary>
        private int CalculateBlocks(int byteOffset, byte[] receivedData)
        {
            int retValue = 0;
            short length = (short)(receivedData[byteOffset] << 8);
            length += (short)receivedData[byteOffset + 1];
            retValue = (length + 4 + 8) / 8;
            return retValue;
        }

        //
        // Summary:
        //     Writes a data file to the current smart card.
        //
        // Parameters:
        //   data:
        //     The byte array to be saved to the card.
        //
        //   type:
        //     The container to store the data.
        //     
        // Returns:
        //     Returns an Elledor.Smartcard results. Please look at the description of the various
        //     enumeration items for additional information.
        public SmartcardResult WriteData(byte[] data, CardContainer type)
        {
            SmartcardResult retValue = SmartcardResult.Success;
            byte[] toSend = null;
            // The buffer is a 2-byte file ID, a 2-byte big-endian length, then the payload; 300
            // bytes of data give 0x01 0x2C at bytes 2 and 3. With null data, toSend stays null and
            // SetBytes receives null.
            if (data != null)
            {
                toSend = new byte[data.Length + 4];
                Buffer.BlockCopy(GetFileID(type), 0, toSend, 0, 2);
                short size = (short)data.Length;
                toSend[2] = (byte)(size >> 8);
                toSend[3] = (byte)size;
                Buffer.BlockCopy(data, 0, toSend, 4, data.Length);
            }
            // GetContainer returns a fresh container each time; SetBytes spreads the buffer across
            // its blocks, which are then written in order.
            DataContainer container = GetContainer(type);
            container.SetBytes(toSend);
            Container local = container.Blocks[0];
            // Authentication and page selection follow the same order as in ReadDataBlocks: random
            // number, encoded key load into slot 3, key selection, then page.
            byte[] rnd = GetRandom();
            if (rnd == null)
            {
                return SmartcardResult.Error_WritingBlock;
            }
            byte[] cmd = new byte[] { 0x80, 0xD8, 0, 3, 12 };
            byte[] data_send = EncodeKey(cmd, local.Key, rnd);
            LoadKey(data_send, 3);
            SelectKey(3);
            if (!PageSelect(local.Page))
            {
                return SmartcardResult.Error_SelectingPage;
            }
            // Every block of the container is written, not only the ones the payload needs.
            for (int counter = 0; counter < container.Blocks.Length; counter++)
            {
                local = container.Blocks[counter];
                SmartcardResult writeResult = Write(local.Block, local.Data);
                if (writeResult != SmartcardResult.Success)
                {
                    return SmartcardResult.Error_WritingBlock;
                }
                // When the next block is on another page, a new key is loaded only if its key
                // differs, and that page is then selected.
                if (counter + 1 < container.Blocks.Length)
                {
                    Container next = container.Blocks[counter + 1];
                    if (local.Page != next.Page)
                    {
                        if (!next.CompareKey(local.Key))
                        {
                            rnd = GetRandom();
                            if (rnd == null)
                            {
                                return SmartcardResult.Error_WritingBlock;
                            }
                            cmd = new byte[] { 0x80, 0xD8, 0, 3, 12 };
                            data_send = EncodeKey(cmd, next.Key, rnd);
                            LoadKey(data_send, 3);
                            SelectKey(3);
                        }
                        if (!PageSelect(next.Page))
                        {
                            return SmartcardResult.Error_SelectingPage;
                        }
                    }
                }
            }
            return retValue;
        }

        //
        // Summary:
        //     Writes a single block of eight bytes to the smart card.
        //
        // Parameters:
        //   block:
        //     The block number of the iClass smart card to write.
        // 
        //   dataSend:
        //     An array of eight bytes which is the 64 bits of data to be written to the card.
        //
        // Returns:
        //     Please look at the description of the various enumeration items 
        //     for additional information.
        public SmartcardResult Write(byte block, byte[] dataSend)
        {
            // SendCommand may change responseLength through the ref argument, and the status check
            // below indexes from that returned length.
            int responseLength = 3;
            byte[] response = new byte[responseLength];
            // The command holds fixed header bytes; byte 6 is the block number and bytes 7 to 14
            // hold the eight data bytes, so dataSend needs at least eight bytes.
            byte[] cmd = new byte[] { 0x80, 0xC2, 0x69, 0x08, 0x0A, 0x87, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
            cmd[6] = block;
            for (int i = 0; i < 8; i++)
            {
                cmd[7 + i] = dataSend[i];
            }
            _manager.SendCommand(cmd, cmd.Length, response, ref responseLength);
            // Success depends only on the second-to-last byte of the returned response.
            if (response[responseLength - 2] != 0x90)
                return SmartcardResult.Error_WritingBlock;

            return SmartcardResult.Success;
        }

        /// <summary>
        /// Checks each of the three containers with a full authentication and header read, and
        /// combines the flags of those that pass.
        /// </summary>
        private CardContainer GetCardContainers()
        {
            int items = 0;
            // Starts from the enum's zero value.
            CardContainer retVal = new CardContainer();
            if (this.ContainerItemAvailable(CardContainer.General))
            {
                items++;
                retVal |= CardContainer.General;
            }
            if (this.ContainerItemAvailable(CardContainer.Medical))
            {
                items++;
                retVal |= CardContainer.Medical;
            }
            if (this.ContainerItemAvailable(CardContainer.Company))
            {
                items++;
                retVal |= CardContainer.Company;
            }
            // With no container found, None is ORed in, whatever its value.
            if (items == 0)
            {
                retVal |= CardContainer.None;
            }
            return retVal;
        }

        /// <summary>
        /// Runs the card probe on every call; nothing is cached.
        /// </summary>
        public CardContainer ContainerItems()
        {
            return this.GetCardContainers();
        }
        /// <summary>
        /// Runs the same key load, page selection and first read as ReadDataBlocks, but only checks
        /// the header; the blocks it fills belong to a local container that is then discarded.
        /// </summary>
        private bool ContainerItemAvailable(CardContainer type)
        {
            bool good_crc = false;
            DataContainer container = GetContainer(type);
            Container local = container.Blocks[0];
            byte[] rnd = GetRandom();
            if (rnd != null)
            {
                byte[] cmd = new byte[] { 0x80, 0xD8, 0, 3, 12 };
                byte[] data_send = EncodeKey(cmd, local.Key, rnd);
                LoadKey(data_send, 3);
                SelectKey(3);
                if (PageSelect(local.Page))
                {
                    byte[] data_receive;
                    // This is the same choice ReadDataBlocks makes at block 0: one block when the
                    // container has three or fewer blocks or block 3 is on another page, otherwise
                    // four blocks.
                    if (container.Blocks.Length <= 3 || (container.Blocks.Length > 3 && local.Page != container.Blocks[3].Page))
                    {
                        data_receive = TransmitRead(local.Block, 8);
                        local.Copy(data_receive, 0, 8);
                    }
                    else
                    {
                        data_receive = TransmitRead(local.Block, 32);
                        local.Copy(data_receive, 0, 8);
                        container.Blocks[1].Copy(data_receive, 8, 8);
                        container.Blocks[2].Copy(data_receive, 16, 8);
                        container.Blocks[3].Copy(data_receive, 24, 8);
                    }
                    // When no random number arrives or the page cannot be selected, this is
                    // skipped and the result stays false.
                    good_crc = ExpectedContainer(data_receive, container.ContainerID, container.Length);
                }
            }
            return good_crc;
        }
        /// <summary>
        /// Returns the 2-byte ID that WriteData puts at the start of a container's data.
        /// </summary>
        public byte[] GetFileID(CardContainer type)
        {
            switch (type)
            {
                case CardContainer.Company:
                    return new byte[] { DataContainer.BasePrefix, DataContainer.Container3 };
                case CardContainer.Medical:
                    return new byte[] { DataContainer.BasePrefix, DataContainer.Container2 };
                // Combined flags or values that match none of the cases fall through to container
                // 1.
                case CardContainer.General:
                default:
                    return new byte[] { DataContainer.BasePrefix, DataContainer.Container1 };
            }
        }
        /// <summary>
        /// Builds a new container object each call, using the application key held by this
        /// instance.
        /// </summary>
        public DataContainer GetContainer(CardContainer type)
        {
            DataContainer retValue = null;
            // On a 2KS card every container type maps to the single Container1s layout.
            if (_cardType != CardType.ICLASS2KS)
            {
                switch (type)
                {
                    case CardContainer.Company:
                        retValue = new Container3(_ApplicationKey);
                        break;
                    case CardContainer.Medical:
                        retValue = new Container2(_ApplicationKey);
                        break;
                    case CardContainer.General:
                    default:
                        retValue = new Container1(_ApplicationKey);
                        break;
                }
            }
            else
            {
                retValue = new Container1s(_ApplicationKey);
            }
            return retValue;
        }
        public CardType GetCardType()
        {
            // The result is cached once it is known; a card that matches no pattern stays unknown
            // and its configuration block is read again on the next call.
            if (_cardType == CardType.ICLASS_UNKNOWN)
            {
                // A failed read returns eight zero bytes, which match the ICLASS8x2KS pattern
                // below and are then cached.
                byte[] configBlock = GetConfigBlock();
                byte block1 = configBlock[4];
                byte block2 = configBlock[5];

                // Only bit 0x10 of byte 4 and bits 0xA0 of byte 5 are tested. For example, 0x3C
                // and 0x8F give 0x10 and 0x80, which is ICLASS16KS.
                byte b1fuse = (byte)(block1 & 0x10);
                byte b5sub = (byte)(block2 & 0xA0);
                // iclass 2ks card
                if (b1fuse == 0x10 & b5sub == 0x00)
                {
                    _cardType = CardType.ICLASS2KS;
                }
                // iclass 16KS card
                else if (b1fuse == 0x10 & b5sub == 0x80)
                {
                    _cardType = CardType.ICLASS16KS;
                }
                // iclass 8 x 2KS card
                else if (b1fuse == 0x00 & b5sub == 0x00)
                {
                    _cardType = CardType.ICLASS8x2KS;
                }
                // iclass 32K(16/16) card
                else if (b1fuse == 0x10 & b5sub == 0xA0)
                {
                    _cardType = CardType.ICLASS32KS_16_16;
                }
                // iclass 32K(8x2/16) card
                else if (b1fuse == 0x00 & b5sub == 0x20)
                {
                    _cardType = CardType.ICLASS32KS_8x2_16;
                }
            }
            return _cardType;
        }
    }

    /// <summary>
    /// Raises Tick through a one-shot System.Threading.Timer that is rearmed after each tick, so
    /// ticks never overlap and each interval is counted from the end of the previous tick.
    /// </summary>
    public class MyTimer
    {
        private bool _TimerRunning = false;
        private System.Threading.Timer _Timer = null;
        /// <summary>
        /// Backing delegate for Tick; the custom add and remove update it atomically.
        /// </summary>
        private MyTimerTickEventHandler MyTimerTickEvent;
        private int _StartMilliseconds = 0;
        private int _IntervalMilliseconds = 0;

        /// <summary>
        /// Defaults to an empty name, a first tick after 0 ms and then one tick every 1000 ms.
        /// </summary>
        public MyTimer() : this(string.Empty, 0, 1000) { }
        /// <summary>
        /// The finalizer marks the timer stopped so a tick running at that moment does not rearm
        /// it, then disposes the timer.
        /// </summary>
        ~MyTimer()
        {
            if (_Timer != null)
            {
                _TimerRunning = false;
                _Timer.Dispose();
                _Timer = null;
            }
        }
        /// <summary>
        /// Values outside the property ranges are ignored by the setters, so the fields keep their
        /// defaults of 0.
        /// </summary>
        public MyTimer(string name, int startMilliseconds, int intervalMilliseconds)
        {
            _TimerRunning = false;
            Name = name;
            StartMilliseconds = startMilliseconds;
            IntervalMilliseconds = intervalMilliseconds;
        }

        private string _Name = string.Empty;
        public string Name
        {
            get
            {
                return _Name;
            }
            private set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// The timer's callback; the state argument is not used.
        /// </summary>
        internal void MyTimerCallBack(Object state)
        {
            OnTick(); 
        }

        public event MyTimerTickEventHandler Tick
        {
            add
            {
                MyTimerTickEventHandler handler = MyTimerTickEvent;
                MyTimerTickEventHandler assumed;
                // Lock-free update: the combined delegate is stored only if the field still holds
                // the delegate it was built from, and the loop retries when another thread changed
                // it in between.
                do
                {
                    assumed = handler;
                    MyTimerTickEventHandler newHandler = (MyTimerTickEventHandler)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref MyTimerTickEvent, newHandler, assumed);
                }
                while (handler != assumed);
            }
            remove
            {
                MyTimerTickEventHandler handler = MyTimerTickEvent;
                MyTimerTickEventHandler assumed;
                do
                {
                    assumed = handler;
                    // Same compare-and-swap retry as in add, removing the handler instead.
                    MyTimerTickEventHandler newHandler = (MyTimerTickEventHandler)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref MyTimerTickEvent, newHandler, assumed);
                }
                while (handler != assumed);
            }
        }
        private void OnTick()
        {
            if (MyTimerTickEvent != null)
            {
                MyTimerTickEventArgs args = new MyTimerTickEventArgs();
                // Exceptions from handlers are caught so the rearm step below still runs and the
                // callback thread sees no exception.
                try
                {
                    MyTimerTickEvent(this, args);
                }
                catch (Exception exc)
                {
                    string message = exc.Message;
                }
            }
            // A period of -1 makes each arm a single shot; StopTimer clears the flag, so a tick
            // that was already running does not rearm.
            if (_TimerRunning)
            {
                _Timer.Change(IntervalMilliseconds, -1);
            }
        }
        public void StartTimer()
        {
            _TimerRunning = true;
            // The timer is created on the first start and reused afterwards; a restart only sets a
            // new due time.
            if (_Timer == null)
            {
                _Timer = new Timer(MyTimerCallBack, null, StartMilliseconds, -1);
            }
            else
            {
                _Timer.Change(StartMilliseconds, -1);
            }
        }

        public void StopTimer()
        {
            if (_Timer != null)
            {
                // Due time -1 disables the timer without disposing it, so StartTimer can rearm it.
                _Timer.Change(-1, -1);
            }
            _TimerRunning = false;
        }

        public int StartMilliseconds
        {
            get
            {
                return _StartMilliseconds;
            }
            set
            {
                // Out-of-range values are ignored without an error: setting 70000 keeps the
                // previous value.
                if (value >= 0 && value <= 60000)
                {
                    _StartMilliseconds = value;
                }
            }
        }
        public int IntervalMilliseconds
        {
            get
            {
                return _IntervalMilliseconds;
            }
            set
            {
                // Zero and negative intervals are ignored, so the valid range is 1 to 60000 ms.
                if (value >= 1 && value <= 60000)
                {
                    _IntervalMilliseconds = value;
                }
            }
        }
    }

    /// <summary>
    /// One instance is created for each tick and passed to every handler in the Tick invocation
    /// list.
    /// </summary>
    public class MyTimerTickEventArgs : EventArgs
    {
        private bool _Handled;
        public bool Handled
        {
            get
            {
                return _Handled;
            }
            set
            {
                _Handled = value;
            }
        }
    }
}
