/*
 * Talks to a contactless card by sending raw command frames through Transceive, and keeps one NDEF
 * message with a single MIME record inside an ISO application on the card. Reads and writes first
 * turn the ISO IDs of the capability-container (CC) and NDEF files into native file numbers.
 * GetFileID does this through a map that it builds and caches on first use. Data then moves in
 * frames of at most 59 data bytes per read and 52 per write. SetApplicationKeys creates the
 * application and both files, MakeReadOnly locks them and replaces key 0, and ResetApplicationKeys
 * authenticates at master level and sends a reset command. State shared between calls includes the
 * last selected application, the cached version, UID, application ID and file map, and the session
 * key that AuthenticateApplication leaves for ChangeKey.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;

namespace Elledor.Smartcard.Nfc
{
	internal class DesfireNfc : IConnection, IContainerItems
	{

		/// <summary>
		/// Three-byte native ID given to the ISO application when SetApplicationKeys creates it;
		/// other selections go through GetAppID, which reads the ID back from the card.
		/// </summary>
		private byte[] isoAppID = new byte[] { 0x10, 0xEE, 0xEE };
		/// <summary>
		/// DF name of the ISO application. CreateApplication copies it into bytes 8 to 14 of a
		/// 15-byte frame, so it must stay at most seven bytes; GetAppID matches card replies
		/// against it.
		/// </summary>
		private byte[] isoDfName = new byte[] { 0xD2, 0x76, 0x00, 0x00, 0x85, 0x01, 0x01 };
		/// <summary>
		/// MIME type written into the single record of every message that EncodeTag builds.
		/// </summary>
		private static String TAG_MIME_TYPE = "application/vnd.com.telriviotechnologies.tag";

		/// <summary>
		/// Application selected before master-level work such as authenticating with masterKey
		/// during formatting.
		/// </summary>
		private static byte[] masterAppID = new byte[] { 0x00, 0x00, 0x00 };
		/// <summary>
		/// ISO IDs of the CC and NDEF files. _fileMap is keyed by byte arrays, which compare by
		/// reference, so lookups only succeed with these exact static instances and not with equal
		/// copies.
		/// </summary>
		private static byte[] ccFileId = new byte[] { 0x03, 0xE1 };
		private static byte[] ndefFileId = new byte[] { 0x04, 0xE1 };
		/// <summary>
		/// ISO file ID passed to CreateApplication for the application itself.
		/// </summary>
		private static byte[] appFileId = new byte[] { 0x05, 0xE1 };

		/// <summary>
		/// Every card exchange in the shown code uses _hCard and _hActiveProtocol; _hContext is
		/// only stored.
		/// </summary>
		protected IntPtr _hContext;
		protected IntPtr _hCard;
		protected uint _hActiveProtocol;

		/// <summary>
		/// 28-byte version that GetVersion assembles from three reply frames, cached after the
		/// first complete read.
		/// </summary>
		private  byte[] _version;
		/// <summary>
		/// Seven-byte UID, filled either by GetCardUID or by SetTagType from version bytes 14 to
		/// 20.
		/// </summary>
		private byte[] _uid;
		/// <summary>
		/// Capacity chosen by SetTagType from the version. It is written into the CC file during
		/// formatting and returned by MaxDataSize when the card cannot be read; it stays 0 until
		/// SetTagType recognises the card.
		/// </summary>
		private short _defaultSize;
		/// <summary>
		/// Maps the ISO file IDs to native file numbers; GetFileID builds it once and never
		/// rebuilds it.
		/// </summary>
		private Dictionary<byte[], byte> _fileMap;

		/// <summary>
		/// Last application ID that SelectApplicaiton selected successfully; selecting equal bytes
		/// again sends nothing to the card.
		/// </summary>
		private byte[] selectedApp;
		/// <summary>
		/// Native ID of the application whose DF name matched, cached by GetAppID; it stays null
		/// while no match has been found.
		/// </summary>
		private byte[] _appID;
		/// <summary>
		/// 16-byte key built by AuthenticateApplication and used by ChangeKey to encipher the new
		/// key, so ChangeKey has to follow an authentication.
		/// </summary>
		private byte[] session;

		/// <summary>
		/// Key used for every AuthenticateApplication call in this class.
		/// </summary>
		private byte[] masterKey = new byte[16];
		/// <summary>
		/// Largest reply buffer for one read frame: one status byte plus up to 59 data bytes.
		/// </summary>
		private int readBufferSize = 60;

		public DesfireNfc(IntPtr hContext, IntPtr hCard, uint hActiveProtocol)
		{
			_hContext = hContext;
			_hCard = hCard;
			_hActiveProtocol = hActiveProtocol;
		}

		/// <summary>
		/// Every card exchange in the class goes through here, so an override changes them all.
		/// receivedDataLen goes in as the buffer size and comes back as the number of bytes
		/// received.
		/// </summary>
		protected virtual uint Transceive(byte[] sendData, byte[] receivedData, ref int receivedDataLen)
		{
			return SmartcardNative.SCardTransmitDLL(_hCard, _hActiveProtocol, sendData, receivedData, ref receivedDataLen);
		}

		/// <summary>
		/// Caches the UID only when the transmit result is 0 and the reply is exactly nine bytes.
		/// Otherwise it returns the previous value, which may be null, and the next call tries
		/// again.
		/// </summary>
		public virtual byte[] GetCardUID()
		{
			if(_uid == null)
			{
				byte[] sendData = new byte[5];
				byte[] receivedData = new byte[9];
				int receiveDataLen = 9;
				sendData[0] = 0xFF;//255
				sendData[1] = 0xCA;//202
				sendData[2] = 0x00;//0;
				sendData[3] = 0x00;//0;
				sendData[4] = 0x00;//0

				uint ret = Transceive(sendData, receivedData, ref receiveDataLen);

				byte[] uid = new byte[7];
				//7 byte UID + 2 byte SW ISO 14443-3 Type A tag.
				if(ret == 0 && receiveDataLen == 9)
				{
					Buffer.BlockCopy(receivedData, 0, uid, 0, 7);
					_uid = uid;
				}
			}

			return _uid;
		}

		/// <summary>
		/// Does not select the application itself. GetFileID selects it only on its first call, so
		/// later calls rely on the ISO application still being selected; the type argument is not
		/// consulted.
		/// </summary>
		public SmartcardResult ReadData(CardContainer type, out byte[] data)
		{
			SmartcardResult ret = SmartcardResult.Error_Default;
			byte[] ccData = null;

			byte fileId = GetFileID(ccFileId);
			ret = ReadData(fileId, out ccData, false);
			if(ret != SmartcardResult.Success)
			{
				data = null;
				return ret;
			}

			byte[] maxSize = new byte[2];
			Buffer.BlockCopy(ccData, 9, maxSize, 0, 2);

			fileId = GetFileID(ndefFileId);
			byte[] tag;
			// optimize is set so that only the frames covering the stored message length are
			// fetched rather than the whole file.
			ret = ReadData(fileId, out tag, true);
			if(ret != SmartcardResult.Success)
			{
				data = null;
				return ret;
			}

			data = ParseTag(tag);


			return ret;

		}


		/// <summary>
		/// Reads a file in frames. The header is a command byte, the native file number, a
		/// three-byte little-endian offset and a three-byte length, of which only the low byte is
		/// set. Each reply starts with a status byte, so a frame carries one byte less than its
		/// buffer. Example with size 100: the first frame asks for 59 bytes, then 41 bytes at
		/// offset 59 finish the file.
		/// </summary>
		private SmartcardResult ReadData(byte fileId, out byte[] data, bool optimize)
		{
			SmartcardResult ret = SmartcardResult.Success;
			int max = -1;
			data = null;

			// The size arrives as three little-endian bytes padded to four. If the settings read
			// fails, all four bytes are zero and size is 0.
			byte[] fileSize = GetFileSize(fileId);
			int size = BitConverter.ToInt32(fileSize, 0);

			byte[] receivedData = new byte[size];

			byte[] sendData = new byte[8];
			int receiveDataLen = (size + 1) < readBufferSize ? (size + 1) : readBufferSize;
			byte[] tempReceivedData = new byte[receiveDataLen];
			int responseoffset = 0;

			sendData[responseoffset++] = 0xBD;
			sendData[responseoffset++] = fileId;

			sendData[responseoffset++] = 0x00;//offset
			sendData[responseoffset++] = 0x00;
			sendData[responseoffset++] = 0x00;

			sendData[responseoffset++] = 0x00;//length
			sendData[responseoffset++] = 0x00;
			sendData[responseoffset++] = 0x00;

			// The length field is the number of data bytes, one less than the buffer because of
			// the status byte.
			sendData[5] = (byte)(receiveDataLen - 1);

			Transceive(sendData, tempReceivedData, ref receiveDataLen);
			if(tempReceivedData[0] != 0x00)
			{
				ret = SmartcardResult.Error_ReadingBlock;
			}
			else
			{
				int counter = receiveDataLen - 1;
				Buffer.BlockCopy(tempReceivedData, 1, receivedData, 0, receiveDataLen - 1);

				// In optimize mode the first two data bytes are the message length, big-endian, as
				// EncodeTag writes it; swapping them suits BitConverter on little-endian machines.
				if(optimize)
				{
					byte[] temp = new byte[2];
					temp[0] = receivedData[1];
					temp[1] = receivedData[0];

					int fulllen = BitConverter.ToInt16(temp, 0);
					// The division is an integer division before Floor. Example: fulllen 100 gives
					// 102 / 59 + 1 = 2, so one more frame after the first, covering 118 bytes.
					max = (int)System.Math.Floor((decimal)((fulllen + 2) / (readBufferSize - 1) + 1));
				}

				int i = 1;
				while(tempReceivedData[0] == 0x00 && (size - counter) > 0)
				{
					if(optimize)
					{
						// Allows max - 1 extra frames, because the first frame has already been
						// read above.
						if(i > max - 1)
						{
							break;
						}
						else
						{
							i++;
						}
					}

					// A remainder of exactly 60 bytes is read in one 61-byte frame, because only a
					// larger remainder is split.
					if((size - counter) > readBufferSize)
					{
						receiveDataLen = readBufferSize;
					}
					else
					{
						receiveDataLen = (size - counter) + 1;
					}

					tempReceivedData = new byte[receiveDataLen];
					byte[] offset = new byte[4];

					// The counter is split into little-endian bytes; only the low three are sent.
					for(int j = 0; j <= 3; j++)
					{
						offset[j] = (byte)((counter >> (j * 8)) & 0xFF);
					}

					sendData[2] = offset[0];
					sendData[3] = offset[1];
					sendData[4] = offset[2];

					sendData[5] = (byte)(receiveDataLen - 1);

					Transceive(sendData, tempReceivedData, ref receiveDataLen);
					// A failed status ends the loop through its condition, and the method then
					// returns no data.
					if(tempReceivedData[0] != 0x00)
					{
						ret = SmartcardResult.Error_ReadingBlock;
					}
					else
					{
						Buffer.BlockCopy(tempReceivedData, 1, receivedData, counter, receiveDataLen - 1);

						counter += (receiveDataLen - 1);
					}
				}

			}

			if(ret == SmartcardResult.Success)
			{
				data = receivedData;
			}
			return ret;
		}


		/// <summary>
		/// Largest frame sent by the write path, header included. Each frame holds MaxWriteLen - 8
		/// data bytes, 52 by default, and that value must fit in the single length byte.
		/// </summary>
		protected virtual int MaxWriteLen
		{
			get
			{
				return 60;
			}
		}

		/// <summary>
		/// Takes the capacity from CC bytes 11 and 12, big-endian, so that EncodeTag can decide
		/// whether the terminator fits. Like ReadData, it relies on the ISO application being
		/// selected.
		/// </summary>
		public virtual SmartcardResult WriteData(byte[] data, CardContainer type)
		{
			byte[] ccData = null;
			byte fileId = GetFileID(ccFileId);
			SmartcardResult ret = ReadData(fileId, out ccData, false);
			if(ret != SmartcardResult.Success)
			{
				return ret;
			}

			byte[] maxSize = new byte[2];
			Buffer.BlockCopy(ccData, 9, maxSize, 0, 2);

			fileId = GetFileID(ndefFileId);
			int max = (ccData[12]) + ((ccData[11]) << 8);
			byte[] tag = EncodeTag(data, max);

			ret = WriteData(fileId, tag, true);

			return ret;
		}

		/// <summary>
		/// Writes frames made of an eight-byte header and up to MaxWriteLen - 8 data bytes. Example
		/// with 120 bytes and the default 60: max = 120 / 52 + 1 = 3. The first frame writes 52
		/// bytes, then the loop writes 52 at offset 52 and 16 at offset 104. In optimize mode the
		/// loop stops after max - 1 extra frames.
		/// </summary>
		private SmartcardResult WriteData(byte fileId, byte[] data, bool optimize)
		{
			SmartcardResult ret = SmartcardResult.Success;

			byte[] fileSize = GetFileSize(fileId);
			int size = BitConverter.ToInt32(fileSize, 0);

			int max = (int)System.Math.Floor((decimal)data.Length / (decimal)(MaxWriteLen - 8)) + 1;

			int receiveDataLen = (data.Length + 8) < MaxWriteLen ? (data.Length + 8) : MaxWriteLen;

			byte[] sendData = new byte[receiveDataLen];
			byte[] tempReceivedData = new byte[1];
			int receiveDataLength = 1;
			sendData[0] = 0x3D;
			sendData[1] = fileId;

			sendData[2] = 0x00;
			sendData[3] = 0x00;
			sendData[4] = 0x00;

			sendData[5] = data.Length < MaxWriteLen - 8 ? (byte)data.Length : (byte)(MaxWriteLen - 8);

			sendData[6] = 0x00;
			sendData[7] = 0x00;

			int writeFinished = receiveDataLen - 8;
			Buffer.BlockCopy(data, 0, sendData, 8, writeFinished);

			uint ret1 = Transceive(sendData, tempReceivedData, ref receiveDataLength);

			if(ret1 != 0)
			{
				return SmartcardResult.Error_WritingBlock;
			}

			// Status bytes of the first reply map to distinct results, so callers can tell a
			// refused write and a full file from other failures.
			if(tempReceivedData[0] == 0xF0)
			{
				return SmartcardResult.Error_NotAllowed;
			}

			if(tempReceivedData[0] == 0xBE)
			{
				return SmartcardResult.Error_MemoryTooSmall;
			}

			if(tempReceivedData[0] != 0x00)
			{
				return SmartcardResult.Error_WritingBlock;
			}

			int counter = 0;
			int i = 1;
			while(tempReceivedData[0] == 0x00 && writeFinished < data.Length)
			{
				if(optimize)
				{
					if(i > max - 1)
					{
						break;
					}
					else
					{
						i++;
					}
				}

				int writeBufferSize = MaxWriteLen - 8;
				if(writeFinished + writeBufferSize > data.Length)
				{
					writeBufferSize = data.Length - writeFinished;
				}

				sendData = new byte[writeBufferSize + 8];

				sendData[0] = 0x3D;
				sendData[1] = fileId;

				// The offset is sent as three little-endian bytes of the amount already written.
				sendData[2] = (byte)writeFinished;
				sendData[3] = (byte)(writeFinished >> 8);
				sendData[4] = (byte)(writeFinished >> 16);

				sendData[5] = (byte)writeBufferSize;
				sendData[6] = 0x00;
				sendData[7] = 0x00;

				receiveDataLength = 1;
				tempReceivedData = new byte[receiveDataLength];
				Buffer.BlockCopy(data, writeFinished, sendData, 8, writeBufferSize);
				writeFinished += writeBufferSize;

				ret1 = Transceive(sendData, tempReceivedData, ref receiveDataLength);
				counter++;
				// For frames after the first, a status of 0x00 or 0xAF counts as accepted;
				// anything else stops the write with Error_WritingBlock.
				if((ret1 != 0) || (tempReceivedData[0] != 0x00 && tempReceivedData[0] != 0xAF))
				{
					ret = SmartcardResult.Error_WritingBlock;
					break;
				}
			}

			return ret;

		}

		/// <summary>
		/// Always reports Success; when the card cannot be read, the size is the fallback from
		/// MaxDataSize.
		/// </summary>
		public SmartcardResult GetMaxSize(CardContainer type, out int size)
		{
			size = MaxDataSize;
			return SmartcardResult.Success;
		}

		/// <summary>
		/// Reads the capacity stored in CC bytes 11 and 12, big-endian. Example: bytes 0x10 and
		/// 0x00 are swapped to {0x00, 0x10}, which gives 4096. If selecting or reading fails,
		/// _defaultSize is returned instead.
		/// </summary>
		internal int MaxDataSize
		{
			get
			{
				int ret = -1;

				SmartcardResult res = SmartcardResult.Error_Default;

				res = SelectApplicaiton(GetAppID(isoDfName));

				byte[] data = null;
				if(res == SmartcardResult.Success)
				{
					byte fileId = GetFileID(ccFileId);
					res = ReadData(fileId, out data, false);
					if(res == SmartcardResult.Success)
					{
						byte[] max = new byte[2];
						max[0] = data[12];
						max[1] = data[11];
						ret = BitConverter.ToInt16(max, 0);
					}
				}

				if(res != SmartcardResult.Success)
				{
					ret = _defaultSize;
				}

				return ret;
			}
		}


		/// <summary>
		/// Collects the version in three exchanges. The first command gets seven bytes after the
		/// status, and the two 0xAF follow-ups get seven and fourteen more, filling offsets 0, 7
		/// and 14. A short or failed reply returns null without caching, so the next call starts
		/// over.
		/// </summary>
		protected virtual byte[] GetVersion()
		{
			if(_version == null)
			{
				byte[] version = new byte[28];

				byte[] sendData = new byte[1];
				int receiveDataLen = 8;
				byte[] receivedData = new byte[receiveDataLen];
				int receivedOffset = 0;

				sendData[receivedOffset++] = 0x60;

				uint ret = Transceive(sendData, receivedData, ref receiveDataLen);
				if(ret != 0 || receiveDataLen != 8)
				{
					return null;
				}

				Buffer.BlockCopy(receivedData, 1, version, 0, 7);

				sendData = new byte[1];
				receiveDataLen = 8;
				receivedData = new byte[receiveDataLen];
				receivedOffset = 0;

				sendData[receivedOffset++] = 0xAF;

				ret = Transceive(sendData, receivedData, ref receiveDataLen);
				if(ret != 0 || receiveDataLen != 8)
				{
					return null;
				}

				Buffer.BlockCopy(receivedData, 1, version, 7, 7);

				sendData = new byte[1];
				receiveDataLen = 15;
				receivedData = new byte[receiveDataLen];
				receivedOffset = 0;

				sendData[receivedOffset++] = 0xAF;

				ret = Transceive(sendData, receivedData, ref receiveDataLen);
				if(ret != 0 || receiveDataLen != 15)
				{
					return null;
				}

				Buffer.BlockCopy(receivedData, 1, version, 14, 14);
				_version = version;
			}


			return _version;
		}


		/// <summary>
		/// Uses version byte 12 to choose the card type and default size; an unknown value leaves
		/// both unchanged. Throws when the version cannot be read.
		/// </summary>
		private SmartcardResult SetTagType()
		{
			byte[] version = GetVersion();

			if(version == null)
			{
				throw new System.Exception(SmartcardResult.Error_ReadingBlock.ToString());
			}

			switch(version[12])
			{
				case 0x16:
					this._cardType = CardType.MIFARE_DESFire2K;
					_defaultSize = 2048;
					break;
				case 0x18:
					this._cardType = CardType.MIFARE_DESFire4K;
					_defaultSize = 4096;
					break;
				case 0x1A:
					this._cardType = CardType.MIFARE_DESFire8K;
					_defaultSize = 7680;
					break;
				default:
					break;
			}

			if(_uid == null)
			{
				_uid = new byte[7];
			}
			// Overwrites any UID that GetCardUID stored with version bytes 14 to 20.
			Buffer.BlockCopy(version, 14, _uid, 0, 7);

			return SmartcardResult.Success;
		}


		/// <summary>
		/// Returns true only when both selections succeed. The GetAppID argument is evaluated after
		/// the first selection, so its listing command is sent with the master application
		/// selected.
		/// </summary>
		internal bool IsFormatted
		{
			get
			{
				SmartcardResult ret = SmartcardResult.Error_Default;

				ret = SelectApplicaiton(masterAppID);

				if(ret == SmartcardResult.Success)
				{
					ret = SelectApplicaiton(GetAppID(isoDfName));
				}

				return ret == SmartcardResult.Success;
			}
		}

		/// <summary>
		/// Formats the card in this order: read the version, authenticate at master level, create
		/// the ISO application, select it and authenticate again, create the 15-byte CC file, write
		/// the CC data, then create the NDEF file. Any failing step throws with the result name.
		/// SetTagType's return value is overwritten, since SetTagType throws on failure.
		/// </summary>
		public virtual SmartcardResult SetApplicationKeys()
		{
			SmartcardResult ret = SmartcardResult.Error_Default;
			ret = SetTagType();

			ret = SelectApplicaiton(masterAppID);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(ret.ToString());
			}

			ret = AuthenticateApplication(masterKey, (byte)0);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(ret.ToString());
			}

			//Setup iso DF application.

			byte[] keySettings1 = { 0x0B, 0x21 };

			// Creating the application does not select it; the select and the second
			// authentication that follow come before its files are created.
			ret = CreateApplication(isoAppID, keySettings1, appFileId, isoDfName);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(ret.ToString());
			}

			ret = SelectApplicaiton(isoAppID);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(ret.ToString());
			}

			ret = AuthenticateApplication(masterKey, (byte)0);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(ret.ToString());
			}

			byte commSet = 0x00;
			byte[] accessRights = { 0xEE, 0xEE };

			//Create files
			byte file = 0x03;
			int size = 15;

			// Native file number 3 gets the CC ISO ID. The CC write below addresses number 3
			// directly rather than through GetFileID.
			ret = CreateFile(file, ccFileId, commSet, accessRights, size);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(ret.ToString());
			}

			//Write data to capabilites file for standard access.

			byte[] data = new byte[] { 0x00, 0x0F, 0x20, 0x00, 0x3B, 0x00, 0x34, 0x04, 0x06, 0xE1, 0x04, 0x00, 0x00, 0x00, 0x00 };

			// The capacity goes into bytes 11 and 12, big-endian. Example: 4096 (0x1000) gives
			// data[11] = 0x10 and data[12] = 0x00, the bytes that MaxDataSize and WriteData read
			// back.
			short tempMaxSize = _defaultSize;
			data[12] = (byte)tempMaxSize; //read cap
			data[11] = (byte)(tempMaxSize >> 8);

			file = 0x03;
			ret = WriteData(file, data, false);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(ret.ToString());
			}

			commSet = 0x00;
			accessRights = new byte[] { 0xEE, 0xEE };

			//Create files
			file = 0x04;
			// The NDEF file is made exactly as large as the capacity recorded in the CC file.
			size = (int)tempMaxSize;

			ret = CreateFile(file, ndefFileId, commSet, accessRights, size);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(ret.ToString());
			}

			return SmartcardResult.Success;
		}

		/// <summary>
		/// Authenticates with masterKey at master level before the reset. The cached _fileMap,
		/// _appID, _version and selectedApp are left as they are.
		/// </summary>
		public SmartcardResult ResetApplicationKeys()
		{
			SmartcardResult ret;

			byte[] masterAppID = { 0x00, 0x00, 0x00 };

			ret = SelectApplicaiton(masterAppID);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(ret.ToString());
			}

			ret = AuthenticateApplication(masterKey, (byte)0);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(ret.ToString());
			}

			ret = ResetPICC();

			return ret;
		}

		/// <summary>
		/// Sends one command byte and expects one status byte back; anything other than 0x00, or a
		/// transmit error, gives Error_Default.
		/// </summary>
		private SmartcardResult ResetPICC()
		{
			SmartcardResult ret = SmartcardResult.Success;
			byte[] sendData = new byte[1];
			int receiveDataLen = 1;
			byte[] receivedData = new byte[receiveDataLen];
			int receivedOffset = 0;

			sendData[receivedOffset++] = 0xFC;

			uint retVal = Transceive(sendData, receivedData, ref receiveDataLen);
			if(retVal != 0 || receivedData[0] != 0x00)
			{
				ret = SmartcardResult.Error_Default;
			}

			return ret;
		}



		/// <summary>
		/// Throws instead of returning false when the application or the CC file cannot be read. A
		/// last CC byte of 0x00 means writable; MakeReadOnly writes 0xFF there, so afterwards this
		/// returns false.
		/// </summary>
		internal bool IsWritable
		{
			get
			{
				SmartcardResult ret = SelectApplicaiton(GetAppID(isoDfName));
				if(ret != SmartcardResult.Success)
				{
					throw new System.Exception(ret.ToString());
				}

				byte[] data = null;
				byte fileId = GetFileID(ccFileId);
				ret = ReadData(fileId, out data, false);
				if(ret != SmartcardResult.Success)
				{
					throw new System.Exception(ret.ToString());
				}

				return data[data.Length - 1] == 0x00;
			}
		}

		internal bool CanMakeReadOnly
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Rewrites the CC file, changes the access rights of every file in the application, then
		/// replaces key 0 with random bytes. ChangeKey depends on the session key from the
		/// authentication done here. The random key is not kept, so this class cannot authenticate
		/// to that key afterwards. Failures after authentication throw
		/// Error_WriteProtectNotSupported.
		/// </summary>
		internal bool MakeReadOnly()
		{
			SmartcardResult ret = SmartcardResult.Error_Default;

			ret = SelectApplicaiton(GetAppID(isoDfName));
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(ret.ToString());
			}

			ret = AuthenticateApplication(masterKey, (byte)0);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(ret.ToString());
			}

			byte[] data = new byte[] { 0x00, 0x0F, 0x20, 0x00, 0x3B, 0x00, 0x34, 0x04, 0x06, 0xE1, 0x04, 0x08, 0x00, 0x00, 0xFF };
			byte fileId = GetFileID(ccFileId);
			ret = WriteData(fileId, data, false);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(SmartcardResult.Error_WriteProtectNotSupported.ToString());
			}

			List<byte> fileIDs = null;
			ret = FileIds(out fileIDs);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(SmartcardResult.Error_WriteProtectNotSupported.ToString());
			}

			for(int i = 0; i < fileIDs.Count; i++)
			{
				byte file = fileIDs[i];

				// Applied to every native file number the card lists, not only the CC and NDEF
				// files.
				byte[] accessRights = { 0xFF, 0xEF };
				ret = ChangeFileAccessRights(file, accessRights);
				if(ret != SmartcardResult.Success)
				{
					throw new System.Exception(SmartcardResult.Error_WriteProtectNotSupported.ToString());
				}
			}

			byte[] key = new byte[16];
			using(var rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(key);
			}
			ret = ChangeKey(key);
			if(ret != SmartcardResult.Success)
			{
				throw new System.Exception(SmartcardResult.Error_WriteProtectNotSupported.ToString());
			}

			return ret == SmartcardResult.Success;
		}



		public CardType GetCardType()
		{
			return _cardType;
		}

		private CardType _cardType = CardType.MIFARE_DESFire;

		public void SetCardType(CardType type)
		{
			this._cardType = type;
		}

		/// <summary>
		/// On the first call, selects the master and then the ISO application, lists native file
		/// numbers and ISO file IDs, and pairs them by position, keeping only the CC and NDEF
		/// entries. Later calls only look up the map, which throws KeyNotFoundException for an ID
		/// the card lacks or for an array other than the static fields.
		/// </summary>
		private byte GetFileID(byte[] isoFileID)
		{
			if(_fileMap == null)
			{
				SmartcardResult res = SelectApplicaiton(masterAppID);
				if(res != SmartcardResult.Success)
				{
					throw new System.Exception(SmartcardResult.Error_ApplicationNotFound.ToString());
				}

				res = SelectApplicaiton(GetAppID(isoDfName));
				if(res != SmartcardResult.Success)
				{
					throw new System.Exception(SmartcardResult.Error_ApplicationNotFound.ToString());
				}

				List<byte> fileIDs = null;
				res = FileIds(out fileIDs);
				if(res != SmartcardResult.Success)
				{
					throw new System.Exception(res.ToString());
				}

				List<byte[]> isoFileIDs = null;
				res = ISOFileIds(out isoFileIDs);
				if(res != SmartcardResult.Success)
				{
					throw new System.Exception(res.ToString());
				}

				_fileMap = new Dictionary<byte[], byte>();
				// Pairing by index assumes both lists come back in the same order, with the same
				// entries skipped.
				for(int i = 0; i < fileIDs.Count; i++)
				{
					if(ByteHelper.AreEqual(isoFileIDs[i], ccFileId))
					{
						_fileMap.Add(ccFileId, fileIDs[i]);
					}
					else if(ByteHelper.AreEqual(isoFileIDs[i], ndefFileId))
					{
						_fileMap.Add(ndefFileId, fileIDs[i]);
					}
				}
			}

			return _fileMap[isoFileID];
		}

		/// <summary>
		/// The size is taken from fileSettings bytes 4 to 6, little-endian; a failed settings read
		/// leaves all zeros.
		/// </summary>
		private byte[] GetFileSize(byte fileId)
		{
			byte[] fileSettings = GetFileSettings(fileId);
			byte[] fileSize = new byte[4];

			if(fileSettings.Length == 7)
			{
				fileSize[0] = fileSettings[4];
				fileSize[1] = fileSettings[5];
				fileSize[2] = fileSettings[6];
			}

			return fileSize;
		}

		/// <summary>
		/// Access rights are fileSettings bytes 2 and 3, or two zero bytes when the settings read
		/// fails.
		/// </summary>
		private byte[] GetFileAccessRights(byte fileId)
		{
			byte[] fileSettings = GetFileSettings(fileId);
			byte[] fileSize = new byte[2];

			if(fileSettings.Length == 7)
			{
				fileSize[0] = fileSettings[2];
				fileSize[1] = fileSettings[3];
			}

			return fileSize;
		}

		/// <summary>
		/// Expects an eight-byte reply made of status 0x00 plus seven settings bytes. Any other
		/// reply gives an empty array, which the two callers above turn into zeros.
		/// </summary>
		private byte[] GetFileSettings(byte fileId)
		{
			byte[] sendData = new byte[2];
			int receiveDataLen = 8;

			sendData[0] = 0xF5;//245
			sendData[1] = fileId;

			byte[] receivedData2 = new byte[receiveDataLen];

			Transceive(sendData, receivedData2, ref receiveDataLen);

			byte[] fileSettings = new byte[0];
			if(receiveDataLen == 8 && receivedData2[0] == 0x00)
			{
				fileSettings = new byte[7];
				Buffer.BlockCopy(receivedData2, 1, fileSettings, 0, 7);
			}

			return fileSettings;
		}

		/// <summary>
		/// The frame holds the command, the native file number, a 0x00 communication byte and the
		/// two access-right bytes. Success requires a one-byte reply of 0x00.
		/// </summary>
		private SmartcardResult ChangeFileAccessRights(byte fileId, byte[] accessRights)
		{
			byte[] sendData = new byte[5];
			int receiveDataLen = 1;
			byte[] receivedData = new byte[receiveDataLen];

			sendData[0] = 0x5F;
			sendData[1] = fileId;
			sendData[2] = 0x00;
			sendData[3] = accessRights[0];
			sendData[4] = accessRights[1];

			Transceive(sendData, receivedData, ref receiveDataLen);

			SmartcardResult ret = SmartcardResult.Success;
			if(receiveDataLen != 1 || receivedData[0] != 0x00)
			{
				ret = SmartcardResult.Error_WritingBlock;
			}

			return ret;
		}

		/// <summary>
		/// A null ID fails without contacting the card, which is how a missing GetAppID result
		/// shows up. Only the first three bytes are sent. selectedApp changes only on success, so a
		/// failed selection is sent again next time.
		/// </summary>
		private SmartcardResult SelectApplicaiton(byte[] AppID)
		{
			SmartcardResult ret = SmartcardResult.Success;
			if(AppID != null)
			{
				if(ByteHelper.AreEqual(AppID, selectedApp))
				{
					return ret;
				}

				byte[] sendData = new byte[4];
				int receiveDataLen = 1;
				byte[] receivedData = new byte[receiveDataLen];
				int dataLength = 0;

				sendData[dataLength++] = 0x5A;//90
				sendData[dataLength++] = AppID[0];
				sendData[dataLength++] = AppID[1];
				sendData[dataLength++] = AppID[2];
				uint retVal = Transceive(sendData, receivedData, ref receiveDataLen);
				if(retVal != 0 || receivedData[0] != 0x00)
				{
					ret = SmartcardResult.Error_ApplicationNotFound;
				}
				else
				{
					selectedApp = AppID;
				}
			}
			else
			{
				ret = SmartcardResult.Error_ApplicationNotFound;
			}
			return ret;
		}

		/// <summary>
		/// The reply holds a status byte and up to thirteen two-byte IDs; pairs with either byte
		/// zero are dropped. The list is filled even when the status reports an error.
		/// </summary>
		private SmartcardResult ISOFileIds(out List<byte[]> fileIDs)
		{
			SmartcardResult ret = SmartcardResult.Success;

			byte[] sendData = new byte[] { 0x61 }; //97
			int receiveDataLen = 27;
			byte[] receivedData = new byte[receiveDataLen];

			uint retVal = Transceive(sendData, receivedData, ref receiveDataLen);
			if(retVal != 0 || receivedData[0] != 0x00)
			{
				ret = SmartcardResult.Error_ApplicationNotFound;
			}

			fileIDs = new List<byte[]>();
			for(int i = 0; i < (receiveDataLen - 1) / 2; i++)
			{
				byte[] fileId = new byte[2];
				Buffer.BlockCopy(receivedData, (i * 2) + 1, fileId, 0, 2);
				if(fileId[0] != 0x00 && fileId[1] != 0x00)
				{
					fileIDs.Add(fileId);
				}
			}

			return ret;
		}

		/// <summary>
		/// The reply holds a status byte and up to 31 native file numbers. Zero bytes are skipped,
		/// so a file numbered 0 never appears in the list.
		/// </summary>
		private SmartcardResult FileIds(out List<byte> fileIDs)
		{
			SmartcardResult ret = SmartcardResult.Success;

			byte[] sendData = new byte[] { 0x6F }; //111
			int receiveDataLen = 32;
			byte[] receivedData = new byte[receiveDataLen];

			uint retVal = Transceive(sendData, receivedData, ref receiveDataLen);
			if(retVal != 0 || receivedData[0] != 0x00)
			{
				ret = SmartcardResult.Error_ApplicationNotFound;
			}

			fileIDs = new List<byte>();
			for(int i = 1; i < receiveDataLen; i++)
			{
				if(receivedData[i] != 0x00)
				{
					fileIDs.Add(receivedData[i]);
				}
			}


			return ret;
		}

		/// <summary>
		/// Examines only the first entry of the reply: bytes 1 to 3 are the native ID, and bytes 6
		/// onward the DF name. The expected name is zero-padded to the reply's length, so a longer
		/// reply matches only if its extra bytes are zero. Once an ID is cached, the argument is
		/// ignored.
		/// </summary>
		private byte[] GetAppID(byte[] isodfname)
		{
			if(_appID == null)
			{
				byte[] sendData = new byte[1];
				int receiveDataLen = 22;
				byte[] receivedData = new byte[receiveDataLen];

				sendData[0] = 0x6D;//109
				uint ret = Transceive(sendData, receivedData, ref receiveDataLen);

				if(ret == 0 && receivedData[0] == 0x00 && receiveDataLen - 6 >= isodfname.Length)
				{
					byte[] appID = new byte[3];
					Buffer.BlockCopy(receivedData, 1, appID, 0, 3);

					byte[] version = new byte[2];
					Buffer.BlockCopy(receivedData, 4, version, 0, 2);

					byte[] dfname = new byte[receiveDataLen - 6];
					byte[] expecteddfname = new byte[receiveDataLen - 6];
					Buffer.BlockCopy(receivedData, 6, dfname, 0, dfname.Length);
					Buffer.BlockCopy(isodfname, 0, expecteddfname, 0, isodfname.Length);

					if(ByteHelper.AreEqual(dfname, expecteddfname))
					{
						_appID = appID;
					}
				}
			}
			return _appID;
		}

		/// <summary>
		/// Builds a 15-byte frame: the command, the three-byte ID, two key-setting bytes, the
		/// two-byte ISO file ID, and the DF name from byte 8, which leaves room for seven name
		/// bytes.
		/// </summary>
		private SmartcardResult CreateApplication(byte[] AppID, byte[] keySetting, byte[] fileId,
			byte[] dfName)
		{
			SmartcardResult ret = SmartcardResult.Success;

			byte[] sendData = new byte[15];
			int receiveDataLen = 1;
			byte[] receivedData = new byte[receiveDataLen];

			int dataLength = 0;
			sendData[dataLength++] = 0xCA; //202
			sendData[dataLength++] = AppID[0];
			sendData[dataLength++] = AppID[1];
			sendData[dataLength++] = AppID[2];
			sendData[dataLength++] = keySetting[0];
			sendData[dataLength++] = keySetting[1];
			sendData[dataLength++] = fileId[0];
			sendData[dataLength++] = fileId[1];
			Buffer.BlockCopy(dfName, 0, sendData, 8, dfName.Length);

			uint res = Transceive(sendData, receivedData, ref receiveDataLen);
			if(res != 0 || receivedData[0] != 0x00)
			{
				ret = SmartcardResult.Error_FormattingTag;
			}

			return ret;
		}

		/// <summary>
		/// Builds a frame of the command, native file number, ISO file ID, communication setting,
		/// two access-right bytes and the size as three little-endian bytes. Example: a size of
		/// 4096 is sent as 0x00, 0x10, 0x00.
		/// </summary>
		public SmartcardResult CreateFile(byte file, byte[] fileId, byte commSet, byte[] accessRights, int size)
		{
			SmartcardResult ret = SmartcardResult.Success;

			byte[] sendData = new byte[10];

			int receiveDataLen = 1;
			byte[] receivedData = new byte[receiveDataLen];

			byte[] param = new byte[4];
			for(int i = 0; i <= 3; i++)
			{
				param[i] = (byte)((size >> (i * 8)) & 0xFF);
			}

			int dataLength = 0;
			sendData[dataLength++] = 0xCD;//205
			sendData[dataLength++] = file;
			sendData[dataLength++] = fileId[0];
			sendData[dataLength++] = fileId[1];
			sendData[dataLength++] = commSet;
			sendData[dataLength++] = accessRights[0];
			sendData[dataLength++] = accessRights[1];
			sendData[dataLength++] = param[0];
			sendData[dataLength++] = param[1];
			sendData[dataLength++] = param[2];

			uint res = Transceive(sendData, receivedData, ref receiveDataLen);
			if(res != 0 || receivedData[0] != 0x00)
			{
				ret = SmartcardResult.Error_FormattingTag;
			}

			return ret;
		}

		/// <summary>
		/// Runs a three-step exchange. The first reply, with status 0xAF, carries eight bytes that
		/// decipher to RndB. RndA followed by RndB rotated left one byte (b0..b7 becomes b1..b7,
		/// b0) is enciphered and sent. The card answers with eight bytes that, deciphered and
		/// rotated right, must equal RndA. Transmit or status errors throw; a mismatch only returns
		/// Error_AuthenticatePage.
		/// </summary>
		private SmartcardResult AuthenticateApplication(byte[] key, byte KeyNumber)
		{
			SmartcardResult ret = SmartcardResult.Success;

			byte[] sendData1 = new byte[2];
			int receiveDataLen1 = 9;
			byte[] receivedData1 = new byte[receiveDataLen1];

			int dataLength = 0;
			sendData1[dataLength++] = 0x0A;//10
			sendData1[dataLength++] = KeyNumber;

			uint ret1 = Transceive(sendData1, receivedData1, ref receiveDataLen1);
			if(ret1 != 0 || receivedData1[0] != 0xAF)
			{
				throw new System.Exception(SmartcardResult.Error_AuthenticatePage.ToString());
			}

			var encKey = new byte[8];
			Buffer.BlockCopy(receivedData1, 1, encKey, 0, 8);

			// With a single block, Decipher is a plain decryption, because its chaining value
			// starts at zero.
			var key1 = Decipher(encKey, key);

			var rndB = new byte[8];

			Buffer.BlockCopy(key1, 0, rndB, 0, 8);

			var rndBnew = new byte[8];
			Buffer.BlockCopy(key1, 1, rndBnew, 0, 7);
			rndBnew[7] = key1[0];
			// RndB_new = RndB rotated left by one byte

			sendData1 = new byte[17];
			receiveDataLen1 = 9;
			receivedData1 = new byte[receiveDataLen1];
			dataLength = 0;
			sendData1[dataLength++] = 0xAF;
			var rndA = new byte[8];
			using(var rnd2 = RandomNumberGenerator.Create())
			{
				rnd2.GetBytes(rndA);
			}

			byte[] Tokenode = new byte[16];

			for(int i = 0; i < 8; i++)
			{
				Tokenode[i] = rndA[i];
				Tokenode[i + 8] = rndBnew[i];
			}

			byte[] encryptedToken = Cipher(Tokenode, key);
			// The 16 enciphered bytes fill positions 1 to 16, after the 0xAF byte.
			Buffer.BlockCopy(encryptedToken, 0, sendData1, 1, 16);


			ret1 = Transceive(sendData1, receivedData1, ref receiveDataLen1);
			if(ret1 != 0 || receivedData1[0] != 0x00)
			{
				throw new System.Exception(SmartcardResult.Error_AuthenticatePage.ToString());
			}


			var encToken = new byte[8];

			var orgToken = new byte[8];

			Buffer.BlockCopy(receivedData1, 1, encToken, 0, 8);


			//--- Decipher the encrypted Token ---------
			byte[] orgTokePart = Decipher(encToken, key);
			// Moving the last byte to the front undoes a one-byte left rotation, so the result
			// lines up with RndA for the comparison.
			Buffer.BlockCopy(orgTokePart, 0, orgToken, 1, 7);
			orgToken[0] = orgTokePart[7];

			for(int i = 0; i < rndA.Length; i++)
			{
				if(rndA[i] != orgToken[i])
				{
					ret = SmartcardResult.Error_AuthenticatePage;
					break;
				}
			}


			// The session key is built whether or not the comparison matched.
			session = new byte[16];
			//rndA: [0,..,3], rndB: [0,..,3], rndA: [0,..,3], rndB: [0,..,3]
			Buffer.BlockCopy(rndA, 0, session, 0, 4);
			Buffer.BlockCopy(rndB, 0, session, 4, 4);
			Buffer.BlockCopy(rndA, 0, session, 8, 4);
			Buffer.BlockCopy(rndB, 0, session, 12, 4);

			return ret;
		}

		/// <summary>
		/// Chains like CBC decryption with a zero IV: each block goes through performDecrypt and is
		/// then XORed with the previous input block. Only whole eight-byte blocks are processed,
		/// and a trailing partial block stays zero in the output.
		/// </summary>
		private byte[] Decipher(byte[] data, byte[] key)
		{
			var result = new byte[8];
			var tmp = new byte[8];
			var result2 = new byte[8];
			var prevcrypt = new byte[8];
			var out1 = new byte[data.Length];
			prevcrypt = new byte[8];
			for(int i = 0; i < data.Length / 8; i++)
			{
				Buffer.BlockCopy(data, 8 * i, result, 0, 8);
				tmp = performDecrypt(result, key);

				for(int j = 0; j < 8; j++)
				{
					result2[j] = (byte)(tmp[j] ^ prevcrypt[j]);
				}

				Buffer.BlockCopy(result, 0, prevcrypt, 0, 8);
				Buffer.BlockCopy(result2, 0, out1, 8 * i, 8);
			}

			return out1;
		}

		/// <summary>
		/// XORs each input block with the previous output block, then runs it through
		/// performDecrypt, the same transform Decipher uses. Example: a 16-byte token gives two
		/// output blocks, and the second depends on the first.
		/// </summary>
		private byte[] Cipher(byte[] data, byte[] key)
		{
			var out1 = new byte[data.Length];
			var result = new byte[8];
			var tmp = new byte[8];
			var result2 = new byte[8];
			var prevcrypt = new byte[8];
			for(int i = 0; i < data.Length / 8; i++)
			{
				Buffer.BlockCopy(data, 8 * i, tmp, 0, 8);

				for(int j = 0; j < 8; j++)
				{
					result2[j] = (byte)(tmp[j] ^ prevcrypt[j]);
				}

				result = performDecrypt(result2, key);
				Buffer.BlockCopy(result, 0, prevcrypt, 0, 8);
				Buffer.BlockCopy(result, 0, out1, 8 * i, 8);
			}

			return out1;
		}

		/// <summary>
		/// Gets a transform from a non-public factory method of TripleDESCryptoServiceProvider
		/// through reflection. It passes the key, the provider's mode, an eight-byte zero IV, the
		/// feedback size and a final argument of 1. This requires TripleDES.Create to return that
		/// provider type with that method. The input gets eight zero bytes appended, and callers
		/// use only the first eight bytes of the result.
		/// </summary>
		private byte[] performDecrypt(byte[] data, byte[] key)
		{
			int nSrc = data.Length + 8;
			byte[] pResult = null;
			byte[] full = new byte[nSrc];
			Buffer.BlockCopy(data, 0, full, 0, data.Length);

			int length = 0;

			var tdm = TripleDES.Create();
			var baNoIRV = new byte[8];
			var tmDESCSPType = tdm as TripleDESCryptoServiceProvider;
			MethodInfo newEncryptorMethod = tmDESCSPType.GetType().GetMethod("_NewEncryptor", BindingFlags.NonPublic | BindingFlags.Instance);
			Object[] args = { key, tmDESCSPType.Mode, baNoIRV, tmDESCSPType.FeedbackSize, 1 };

			ICryptoTransform encto = newEncryptorMethod.Invoke(tmDESCSPType, args) as ICryptoTransform;

			pResult = new byte[data.Length + 8];
			length = encto.TransformBlock(full, 0, full.Length, pResult, 0);
			byte[] output = pResult;
			pResult = new byte[length];
			Buffer.BlockCopy(output, 0, pResult, 0, length);
			return pResult;
		}

		/// <summary>
		/// Builds a 24-byte block: the 16 new key bytes, the Crc16.ComputeChecksumA result low byte
		/// first, then six zero bytes. It enciphers the block with the session key from the last
		/// authentication and sends it after the command byte and a key-number byte of 0.
		/// </summary>
		public SmartcardResult ChangeKey(byte[] key)
		{
			SmartcardResult ret = SmartcardResult.Success;
			var crc16 = new Crc16();
			ushort checkSum = crc16.ComputeChecksumA(key);

			var imgKey = new byte[24];
			Buffer.BlockCopy(key, 0, imgKey, 0, 16);
			imgKey[16] = (byte)checkSum;
			imgKey[17] = (byte)(checkSum >> 8);
			imgKey[18] = 0x00;
			imgKey[19] = 0x00;
			imgKey[20] = 0x00;
			imgKey[21] = 0x00;
			imgKey[22] = 0x00;
			imgKey[23] = 0x00;

			byte[] sendData = new byte[26];
			int receiveDataLen = 1;
			byte[] receivedData = new byte[receiveDataLen];

			int dataLength = 0;
			sendData[dataLength++] = 0xC4;
			sendData[dataLength++] = 0x00;
			var tmpKey = Cipher(imgKey, session);
			Buffer.BlockCopy(tmpKey, 0, sendData, 2, 24);

			uint res = Transceive(sendData, receivedData, ref receiveDataLen);
			if(res != 0 || receivedData[0] != 0x00)
			{
				ret = SmartcardResult.Error_WriteProtectNotSupported;
			}

			return ret;
		}

		/// <summary>
		/// Lays out a two-byte big-endian length, the message bytes, and then a 0xFE byte only when
		/// length &lt; maxLen - 2. Example: a 40-byte message with maxLen 2048 gives 43 bytes,
		/// starting with 0x00, 0x28 and ending with 0xFE. ReadData's optimize mode reads the same
		/// length prefix.
		/// </summary>
		internal byte[] EncodeTag(byte[] data, int maxLen)
		{
			var ndefData = new NdefDataRecord(Tnf.MIME_MEDIA, TAG_MIME_TYPE, data);
			var ndefMsg = new NdefMessage(ndefData);
			var msgBytes = ndefMsg.ToBytes();
			int length = msgBytes.Length;

			byte[] bytes = length < maxLen - 2 ? new byte[length + 3] : new byte[length + 2];
			bytes[0] = (byte)(length >> 8);
			bytes[1] = (byte)length;

			Buffer.BlockCopy(msgBytes, 0, bytes, 2, length);

			if(length < maxLen - 2)
			{
				bytes[bytes.Length - 1] = 0xFE;
			}
			return bytes;
		}

		/// <summary>
		/// Reverses EncodeTag: it reads the big-endian length from the first two bytes and parses
		/// that many bytes as a message. It returns the payload when the message holds exactly one
		/// record, and null otherwise.
		/// </summary>
		internal byte[] ParseTag(byte[] bytes)
		{
			var lenb = new[] { bytes[1], bytes[0] };
			int len = BitConverter.ToInt16(lenb, 0);
			var ndefData = new byte[len];
			Buffer.BlockCopy(bytes, 2, ndefData, 0, len);

			var ndefMsg = new NdefMessage(ndefData);
			NdefRecord[] records = ndefMsg.NdefRecords;
			if(records.Length == 1)
			{
				var ndefDataOut = (NdefDataRecord)records[0];
				return ndefDataOut.Payload;
			}

			return null;
		}

		private ApplicationKey_enum _ApplicationKey = ApplicationKey_enum.Salamander;

		public ApplicationKey_enum GetApplicationKey()
		{
			return this._ApplicationKey;
		}

		public void SetApplicationKey(ApplicationKey_enum key)
		{
			this._ApplicationKey = key;
		}

		public CardContainer ContainerItems()
		{
			return 0;
		}
	}
}
