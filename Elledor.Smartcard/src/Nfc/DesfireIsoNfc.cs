using System;
using System.Linq;

namespace Elledor.Smartcard.Nfc
{
    internal class DesfireIsoNfc : DesfireNfc
    {
        public DesfireIsoNfc(IntPtr hContext, IntPtr hCard, uint hActiveProtocol)
            : base(hContext, hCard, hActiveProtocol)
        {
        }

        protected override int MaxWriteLen
        {
            get
            {
                return 55;
            }
        }

        /// <summary>
        /// Wraps a native command in an ISO 7816 APDU and then turns the reply back into native
        /// form, with the status byte at index 0.
        /// </summary>
        protected override uint Transceive(byte[] sendData, byte[] receivedData, ref int receivedDataLen)
        {
            // A command byte of zero is passed through unwrapped.
            if (sendData[0] == 0)
            {
                return base.Transceive(sendData, receivedData, ref receivedDataLen);
            }

            byte[] cmd = null;
            int rLen = receivedDataLen;
            
            //wrapped command for DESFire ISO14443-4
            cmd = new byte[sendData.Length + (sendData.Length > 1 ? 5 : 4)];
            cmd[0] = 0x90;   //CLA
            cmd[1] = sendData[0];     //DESFire Command
            cmd[2] = 0x00;
            cmd[3] = 0x00;
            if (sendData.Length > 1)
            {
                cmd[4] = (byte)(sendData.Length - 1);     //Length of command to follow
                Buffer.BlockCopy(sendData, 1, cmd, 5, (sendData.Length - 1));
            }
            cmd[cmd.Length - 1] = 0x00;  //Le - must set if there is a response
            // The ISO reply ends in two status words, so the buffer is one byte larger than the
            // native reply, which carries one status byte.
            rLen = rLen + 1;   // plus 1 status byte
            
            byte[] response = new byte[rLen]; 
            uint ret = base.Transceive(cmd, response, ref rLen);

            //Transform response from standard ISO to native DESFire
            if ((response != null) && (rLen > 0))
            {
                // The second status word (SW2) becomes the native status in slot 0. The data bytes
                // move up by one, giving rLen - 2 bytes of data.
                receivedData[0] = response[rLen - 1]; //first byte is status, move it to last index
                receivedDataLen = rLen - 1; //native reply: status byte plus data
                if (rLen > 2) //receivedData contains response and status, move over to original response
                {
                    rLen = rLen - 1; //account for status
                    Buffer.BlockCopy(response, 0, receivedData, 1, rLen - 1);
                }
            }
            return ret; 
        }

    }
}
