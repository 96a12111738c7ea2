using System;

namespace EvroDex.Core
{
	/// ****************************** Class BcpSetSubIndexRequest **************************************
	/// 
	/// Represents a request of a message with a "SET SubIndex" command.
	/// It is valid for both messages coming from and going to the BCP.
	/// 
	public class BcpSetSubIndexRequest : BcpRequest
	{
		// fixed offsets within the message
		private const int SubIndexOffset = 2;
		/// <summary>
		/// Offsets are worked out from the field lengths: sub-index at 2, bit length at 2 + 1 = 3,
		/// and data at 3 + 2 = 5.
		/// </summary>
		private const int BitDataLengthOffset = SubIndexOffset + SubIndexLengthInBytes;
		private const int DataOffset = BitDataLengthOffset + BitDataLengthInBytes;
		
		// data lengths in bytes
		private const int IndexLengthInBytes = 2;
		private const int SubIndexLengthInBytes = 1;
		private const int BitDataLengthInBytes = 2;
		private const int MaxDataLengthInBytes = 232;

		/// <summary>
		/// Public parameterless constructor that leaves Data null, so converting such an instance
		/// throws once Data is used.
		/// </summary>
		public BcpSetSubIndexRequest()
		{
			// empty
		}
		
		protected BcpSetSubIndexRequest(ushort index, byte subIndex, ushort bitLength, IBcpMessageDataConvertible data)
		{
			Index = index;
			SubIndex = subIndex;
			BitLength = bitLength;
			Data = data;
		}
		
		// factory method
		public static BcpSetSubIndexRequest CreateRequest(
			ushort index, byte subIndex, ushort bitLength, IBcpMessageDataConvertible data) {
			return new BcpSetSubIndexRequest(index, subIndex, bitLength, data);
		}

		/// <summary>
		/// Gets the index.
		/// </summary>
		/// <value>The index.</value>
		public ushort Index {
			get;
			private set;
		}

		/// <summary>
		/// Gets the sub index.
		/// </summary>
		/// <value>The sub index.</value>
		public byte SubIndex {
			get;
			private set;
		}

		/// <summary>
		/// Gets the length of the bit.
		/// </summary>
		/// <value>The length of the bit.</value>
		public ushort BitLength {
			get;
			private set;
		}

		/// <summary>
		/// Gets the data.
		/// </summary>
		/// <value>The data.</value>
		public IBcpMessageDataConvertible Data {
			get;
			private set;
		}
		
		public override BcpMessage ConvertToBcpMessageToBcpDevice ()
		{
			BcpMessageControl messageControl = BcpMessageControl.CreateSetSubIndexRequestControl();
			byte[] data = CreateBcpMessageData();
			return BcpMessage.CreateMessageToBcpDevice(messageControl, data);
		}

		public override BcpMessage ConvertToBcpMessageToExternalDevice ()
		{
			BcpMessageControl messageControl = BcpMessageControl.CreateSetSubIndexRequestControl();
			byte[] data = CreateBcpMessageData();
			return BcpMessage.CreateMessageToExternalDevice(messageControl, data);
		}
		
		/// <summary>
		/// Data must not be null. Anything over 232 data bytes throws BcpRequestInvalidException,
		/// so the payload is at most 5 + 232 = 237 bytes.
		/// </summary>
		private byte[] CreateBcpMessageData()
		{
			byte[] processData = Data.ConvertToBcpMessageData();
			if(processData.Length > MaxDataLengthInBytes)
			{
				throw new BcpRequestInvalidException(
							string.Format("The data-length of {0} bytes exceeds the maximum length {1} bytes",
		              		              processData.Length,
		              		              MaxDataLengthInBytes));
			}
			
			byte[] bitLength = BcpBitConverter.GetBytes(BitLength);
			byte[] index = BcpBitConverter.GetBytes(Index);
			byte[] messageData = new byte[DataOffset + processData.Length];
			Buffer.BlockCopy(index, 0, messageData, 0, IndexLengthInBytes);
			// The sub-index is one byte sitting between the index and the bit length, which is why
			// the bit length starts at offset 3 and not 2.
			messageData[SubIndexOffset] = SubIndex;
			Buffer.BlockCopy(bitLength, 0, messageData, BitDataLengthOffset, BitDataLengthInBytes);
			Buffer.BlockCopy(processData, 0, messageData, DataOffset, processData.Length);
			
			return messageData;
		}
	}
	/// ************************ End of class BcpSetSubIndexRequest *************************************
}
