using System;

namespace EvroDex.Core
{
	/// ****************************** Class BcpSetOutputRequest **************************************
	/// 
	/// Represents a request of a message with a "SET Output" command.
	/// It is valid for both messages coming from and going to the BCP.
	/// 
	public class BcpSetOutputRequest : BcpRequest
	{
		// fixed offsets within the request
		private const int BitDataLengthOffset = 0;
		/// <summary>
		/// Bit length is one byte at offset 0, and the output data starts at offset 1.
		/// </summary>
		private const int DataOutputOffset = 1;

		// data lengths in bytes
		private const int MaxDataOutputLengthInBytes = 16;
		
		// BcpSetOutputRequest represents a request of a message with the command "SET Output"
		// this is a protected default C'tor, we want clients to create specialized types
		protected BcpSetOutputRequest()
		{
			// empty
		}

		protected BcpSetOutputRequest(ushort bitLength, IBcpMessageDataConvertible dataOutput)
		{
			BitLength = bitLength;
			DataOutput = dataOutput;
		}
		
		// factory method
		public static BcpSetOutputRequest CreateRequest(ushort bitLength, IBcpMessageDataConvertible dataOutput) {
			return new BcpSetOutputRequest(bitLength, dataOutput);
		}

		// factory method for an empty request
		public static BcpSetOutputRequest CreateEmptyRequest() {
			// An empty request has no DataOutput, so its payload is one zero byte, meaning a bit
			// length of 0.
			return new BcpSetOutputRequest();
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
		public IBcpMessageDataConvertible DataOutput {
			get;
			private set;
		}
		
		public override BcpMessage ConvertToBcpMessageToBcpDevice ()
		{
			BcpMessageControl messageControl = BcpMessageControl.CreateSetOutputRequestControl();
			byte[] data = CreateBcpMessageData();			
			return BcpMessage.CreateMessageToBcpDevice(messageControl, data);
		}

		public override BcpMessage ConvertToBcpMessageToExternalDevice ()
		{
			BcpMessageControl messageControl = BcpMessageControl.CreateSetOutputRequestControl();
			byte[] data = CreateBcpMessageData();
			return BcpMessage.CreateMessageToExternalDevice(messageControl, data);
		}
		
		private byte[] CreateBcpMessageData()
		{
			if(DataOutput == null) {
				return new byte[1];
			}
			
			byte[] processDataOutput = DataOutput.ConvertToBcpMessageData();
			if(processDataOutput.Length > MaxDataOutputLengthInBytes)
			{
				throw new BcpRequestInvalidException(
							string.Format("The data output-length of {0} bytes exceeds the maximum length {1} bytes",
		              		              processDataOutput.Length,
		              		              MaxDataOutputLengthInBytes));
			}
			// The bit limit comes from the byte limit, 16 * 8 = 128 bits. Because it fits in a
			// byte, the cast below does not lose bits for any value that passes this check.
			if(BitLength > MaxDataOutputLengthInBytes * 8)
			{
				throw new BcpRequestInvalidException(
							string.Format("The bit length of {0} bits exceeds the maximum length {1} bits",
		              		              BitLength,
		              		              MaxDataOutputLengthInBytes * 8));
			}
			// The size follows the real data length and BitLength is not checked against it.
			byte[] messageData = new byte[1+ processDataOutput.Length];
			messageData[BitDataLengthOffset] = (byte)BitLength;
			Buffer.BlockCopy(processDataOutput, 0, messageData, DataOutputOffset, processDataOutput.Length);
			return messageData;
		}
	}
	/// ************************ End of class BcpSetOutputRequest *************************************
}
