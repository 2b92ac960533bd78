#if true


using Elledor.Smartcard;

namespace Elledor.Smartcard
{
	public class DESFireAmesys : DESFire
	{		
		private byte[] _UID = new byte[7];
		
		public DESFireAmesys(): base()
		{
			DESFireNative = true;
		}
		
		protected override uint Transceive( byte[] sendData, byte[] receivedData, ref int receivedDataLen )
		{			
			ushort recvLength = 0;				
			int result = SmartcardAmesys.SH_TAG_Transceive(0, 500, (ushort)sendData.Length, sendData, 100, (ushort)receivedDataLen, receivedData, ref recvLength);
						
			uint retVal=0;
			
			if (result > 0 && recvLength == 0) {
				retVal = 0;
			}
			else if (result == 0) {
				retVal = 0xFFFFFFFF;
			}
			else {
				retVal = recvLength;
			}
			
			return retVal;
		}
		
		public override byte[] GetCardUID()
		{
			return _UID;
		}
		
		public byte[] UID
		{
			get	{return _UID;}
			set	{_UID = value;}
		}		
	}
}

#endif
