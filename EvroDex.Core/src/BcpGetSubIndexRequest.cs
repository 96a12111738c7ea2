using System;

namespace EvroDex.Core
{
	/// ****************************** Class BcpGetSubIndexRequest **************************************
	/// 
	/// Represents a request of a message with a "GET SubIndex" command.
	/// It is valid for both messages coming from and going to the BCP.
	/// 
	public class BcpGetSubIndexRequest : BcpRequest
	{	
		// fixed offsets within the request
		private const int IndexOffset = 0;
		/// <summary>
		/// Payload layout is index in bytes 0-1 and sub-index in byte 2, so three bytes in total.
		/// </summary>
		private const int SubIndexOffset = 2;
		
		// data lengths in bytes
		private const int MessageLengthInBytes = 3;
		
		/// <summary>
		/// This constructor is public, unlike the ones in the index requests, so an instance built
		/// here keeps Index 0 and SubIndex 0.
		/// </summary>
		public BcpGetSubIndexRequest()
		{
			// empty
		}

		protected BcpGetSubIndexRequest(ushort index, byte subIndex)
		{
			Index = index;
			SubIndex = subIndex;
		}
		
		// factory method
		public static BcpGetSubIndexRequest CreateRequest(ushort index, byte subIndex) {
			return new BcpGetSubIndexRequest(index, subIndex);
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

		public override BcpMessage ConvertToBcpMessageToBcpDevice ()
		{
			BcpMessageControl messageControl = BcpMessageControl.CreateGetSubIndexRequestControl();
			byte[] data = CreateBcpMessageData();
			return BcpMessage.CreateMessageToBcpDevice(messageControl, data);
		}

		public override BcpMessage ConvertToBcpMessageToExternalDevice ()
		{
			BcpMessageControl messageControl = BcpMessageControl.CreateGetSubIndexRequestControl();
			byte[] data = CreateBcpMessageData();
			return BcpMessage.CreateMessageToExternalDevice(messageControl, data);
		}
		
		/// <summary>
		/// Index is copied in the byte order BcpBitConverter uses, and the sub-index follows in
		/// byte 2.
		/// </summary>
		private byte[] CreateBcpMessageData()
		{
			byte[] data = new byte[MessageLengthInBytes];
			byte[] index = BcpBitConverter.GetBytes(Index);
			data[0] = index[0];
			data[1] = index[1];
			data[SubIndexOffset] = SubIndex;
			return data;
		}
	}
	/// ************************ End of class BcpGetSubIndexRequest *************************************
}
