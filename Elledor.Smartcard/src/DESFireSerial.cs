#if true

using System;

using Elledor.Smartcard;

namespace Elledor.Smartcard
{
	public class DESFireSerial : DESFire, ISerialConnection, IContainerItems
	{
		private SmartcardManagerSerial _manager;
		
		public DESFireSerial(SmartcardManagerSerial manager) : base()
		{
			_manager = manager;
			DESFireNative = true;
			
			SendRATS();
		}

		protected override uint Transceive( byte[] sendData, byte[] receivedData, ref int receivedDataLen )
		{
			uint retVal = 99;

			int transmitSize = sendData.Length + 7;
			byte[] transmitBuffer = new byte[transmitSize];
			int recvSize = receivedDataLen + 6;
			byte[] recvBuffer = new byte[recvSize];
			
			// CLA
			transmitBuffer[0] = 0x80;
			// INS
			transmitBuffer[1] = 0xc2;
			// PA1
			transmitBuffer[2] = 0xf7;
			// Lc1
			transmitBuffer[3] = (byte)(receivedDataLen + 2);
			// Lc0
			transmitBuffer[4] = (byte)(sendData.Length + 2);
			// KeyNo
			transmitBuffer[5] = 0x0a;
			// EncryptMode
			transmitBuffer[6] = 0x01;
			// Data
			if (sendData.Length > 0) {
				System.Buffer.BlockCopy(sendData, 0, transmitBuffer, 7, sendData.Length);
			}
			
			_manager.SendCommand(transmitBuffer, transmitSize, recvBuffer, ref recvSize);
			
			if (recvSize > 4 && (recvSize-6)==receivedDataLen) {
				System.Buffer.BlockCopy(recvBuffer, 4, receivedData, 0, receivedDataLen );
				retVal = 0;
			}
			else {
				receivedDataLen = recvSize;
			}			
			
			return retVal;
		}
		
		private void SendRATS()
		{
			byte[] transmitBuffer = { 0x80, 0xc2, 0xb7, 0x08, 0x02, 0xe0, 0x81 };
			byte[] recvBuffer = new byte[12];
			int length = 12;
			_manager.SendCommand(transmitBuffer, transmitBuffer.Length, recvBuffer, ref length);
		}
		
		public override SmartcardResult SetApplicationKeys()
		{
			return SmartcardResult.Error_ContainerNotFound;
		}
	}
}

#endif
