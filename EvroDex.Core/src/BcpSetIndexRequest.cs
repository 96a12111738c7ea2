using System;

namespace EvroDex.Core
{
	/// ****************************** Class BcpSetIndexRequest **************************************
	/// 
	/// Represents a request of a message with a "SET Index" command.
	/// It is valid for both messages coming from and going to the BCP.
	/// 
	public class BcpSetIndexRequest : BcpRequest
	{
		// fixed offsets within the request
		private const int IndexOffset = 0;
		/// <summary>
		/// Payload layout is index in bytes 0-1, bit length in bytes 2-3 and the data from byte 4
		/// onward, so the longest payload is 4 + 232 = 236 bytes.
		/// </summary>
		private const int BitDataLengthOffset = 2;
		private const int DataOffset = 4;
		
		// data lengths in bytes
		private const int IndexLengthInBytes = 2;
		private const int BitDataLengthInBytes = 2;
		private const int MaxDataLengthInBytes = 232;
		
		// BcpSetIndexRequest represents a request of a message with the command "SET Index"
		// this is a protected default C'tor, we want clients to create specialized types
		protected BcpSetIndexRequest()
		{
			// empty
		}

		protected BcpSetIndexRequest(ushort index, ushort bitLength, IBcpMessageDataConvertible data)
		{
			Index = index;
			BitLength = bitLength;
			Data = data;
		}
		
		// factory method
		public static BcpSetIndexRequest CreateRequest(ushort index, ushort bitLength, IBcpMessageDataConvertible data) {
			return new BcpSetIndexRequest(index, bitLength, data);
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
			BcpMessageControl messageControl = BcpMessageControl.CreateSetIndexRequestControl();
			byte[] data = CreateBcpMessageData();			
			return BcpMessage.CreateMessageToBcpDevice(messageControl, data);
		}

		public override BcpMessage ConvertToBcpMessageToExternalDevice ()
		{
			BcpMessageControl messageControl = BcpMessageControl.CreateSetIndexRequestControl();
			byte[] data = CreateBcpMessageData();
			return BcpMessage.CreateMessageToExternalDevice(messageControl, data);
		}
		
		/// <summary>
		/// Data must not be null, because it is converted before the length check runs. Data longer
		/// than 232 bytes throws BcpRequestInvalidException instead of being cut short.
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
			// The array is sized from the real data length and not from BitLength, so a 3-byte
			// value gives a 7-byte payload whatever bit length was passed in.
			byte[] messageData = new byte[DataOffset + processData.Length];
			Buffer.BlockCopy(index, 0, messageData, IndexOffset, IndexLengthInBytes);
			Buffer.BlockCopy(bitLength, 0, messageData, BitDataLengthOffset, BitDataLengthInBytes);
			Buffer.BlockCopy(processData, 0, messageData, DataOffset, processData.Length);
			
			return messageData;
		}
	}
	/// ************************ End of class BcpSetIndexRequest *************************************
}
