/*
 * Replaces the PC/SC detection and connection steps of SmartcardManager with SH_ calls from
 * SmartcardAmesys. IsCardPresent polls for tags and, when the reply describes a DESFire card,
 * keeps its 7-byte UID in _UID. OpenConnection then gives that UID to a new DESFireAmesys object,
 * so IsCardPresent must run first. CloseConnection deselects tags and resets the RF driver instead
 * of disconnecting a PC/SC handle.
 */
using System;


namespace Elledor.Smartcard
{
    public class SmartcardManagerAmesys: SmartcardManager, ISmartcardManager
    {
        #region Fields
        /// <summary>
        /// SCARD_POLL_END keeps its default of 0 and closes the poll list.
        /// </summary>
        private byte SCARD_POLL_END;
        private byte SCARD_POLL_A = 0x01;
        private byte SCARD_POLL_B = 0x02;
        private byte SCARD_POLL_BI = 0x03;
        private byte SCARD_POLL_CTS = 0x04;
        private byte SCARD_POLL_FELICA212 = 0x05;
        private byte SCARD_POLL_FELICA424 = 0x06;
        private byte SCARD_POLL_SRI = 0x07;
        /// <summary>
        /// Holds the last detected DESFire UID, or seven zero bytes after a poll that found none.
        /// </summary>
        private byte[] _UID = new byte[7];
        #endregion

        #region Construction
        public SmartcardManagerAmesys()
            : base()
        {
        }
        #endregion

        #region Methods
        public override bool IsCardPresent(string reader)
        {
            int index = 0;

            // The 18 bytes are three header bytes, seven tag types each written twice, and the end
            // marker.
            byte[] pbBufferIn = new byte[18];
            // send Select Tags Command
            pbBufferIn[index++] = 80;                   // HEADER_SELECT_TAG_SESSION 
            pbBufferIn[index++] = 0x50;                 // SELECT_TAG_CMD
            pbBufferIn[index++] = 0x00;                 // Read Tag Status
            pbBufferIn[index++] = SCARD_POLL_A;         // SCARD_POLL_A 1
            pbBufferIn[index++] = SCARD_POLL_A;
            pbBufferIn[index++] = SCARD_POLL_B;         // SCARD_POLL_B 2
            pbBufferIn[index++] = SCARD_POLL_B;
            pbBufferIn[index++] = SCARD_POLL_BI;        // SCARD_POLL_BI 3
            pbBufferIn[index++] = SCARD_POLL_BI;
            pbBufferIn[index++] = SCARD_POLL_FELICA424;     // SCARD_POLL_FELICA424 6
            pbBufferIn[index++] = SCARD_POLL_FELICA424;     // SCARD_POLL_FELICA424 6
            pbBufferIn[index++] = SCARD_POLL_FELICA212;     // SCARD_POLL_FELICA212 5
            pbBufferIn[index++] = SCARD_POLL_FELICA212;
            pbBufferIn[index++] = SCARD_POLL_CTS;           // SCARD_POLL_CTS 4
            pbBufferIn[index++] = SCARD_POLL_CTS;           // SCARD_POLL_CTS 4
            pbBufferIn[index++] = SCARD_POLL_SRI;           // SCARD_POLL_SRI 7
            pbBufferIn[index++] = SCARD_POLL_SRI;
            pbBufferIn[index++] = SCARD_POLL_END;           // SCARD_POLL_END

            // Only 64 allowed in iso mode 
            byte[] pbRecvBuffer = new byte[64];

            UInt16 pbRecvLen = 0;
            ushort apHandle = 0;
            int ret = SmartcardAmesys.SH_SCARD_Discover(
                                                    (byte)apHandle, // slot number associated with SAM
                                                    0,              // SCARD_POLLING_SYNCHRONOUS
                                                    18,             // Number of j-records in psTagsToDetect iso14443platform
                                                    pbBufferIn,     // buffer containing the tag list [in]        
                                                    10,             // time out parameter
                                                    64,
                                                    pbRecvBuffer,     // data received [out]
                                                    ref pbRecvLen); // Data received by the buffer [out]


            // A ret above zero counts as a detected tag. The UID is copied only for DESFire, from
            // reply offset 2. Every other outcome resets _UID to zeros, which IsUIDEmptyOrNull
            // reports as empty.
            if (ret > 0 && IsDESFire(pbRecvBuffer))
            {
                Buffer.BlockCopy(pbRecvBuffer, 2, _UID, 0, 7);
            }
            else
            {
                _UID = new byte[7];
            }
            return (ret > 0);
        }

        /// <summary>
        /// Reads a type A reply as type byte, UID length, UID, then SAK at index length + 2; with a
        /// 7-byte UID the SAK is at index 9. Only SAK 0x24 returns true, while 0x28, 0x38 and any
        /// SAK without bit 0x20 return false.
        /// </summary>
        private bool IsDESFire(byte[] data)
        {
            bool tmp = false;

            if (data[0] == SCARD_POLL_A)
            {
                byte lenUID = data[1];              // 7
                byte sak = data[lenUID + 2];         // <5 SAK>
                

                if ((sak & 0x20) > 0)
                {
                    switch (sak)
                    {
                        case 0x24:
                            tmp = true;
                            break;
                        case 0x28:
                            tmp = false;
                            break;
                        case 0x38:
                            tmp = false;
                            break;
                        default:
                            tmp = false;
                            break;
                    }
                }
            }

            return tmp;
        }
        #endregion

        public override IConnection OpenConnection(string reader)
        {
            // The reader name plays no part, and no card is contacted here. The connection only
            // receives the UID stored by the last IsCardPresent.
            DESFireAmesys desfire = new DESFireAmesys();
            desfire.UID = _UID;

            return desfire;
        }
        public override void CloseConnection()
        {
            ushort apHandle = 0;

            // Try to close all the cards
            SmartcardAmesys.SH_TAG_Deselect((byte)apHandle, 80, 10, ref apHandle);

            // Set SAM driver back to Auto_PCB
            SmartcardAmesys.SH_Set_RFDriver(31, ref apHandle);
        }
    }
}
