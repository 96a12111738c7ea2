using System;

namespace EvroDex.Core
{
	/// ****************************** Class BcpGetIndexRequest **************************************
	/// 
	/// Represents a request of a message with a "GET Index" command.
	/// It is valid for both messages coming from and going to the BCP.
	/// 
	public class BcpGetIndexRequest : BcpRequest
	{
		// BcpGetIndexRequest represents a request of a message with the command "GET Index"
		// this is a protected default C'tor, we want clients to create specialized types
		protected BcpGetIndexRequest()
		{
			// empty
		}

		/// <summary>
		/// The index is the only payload and goes into the message as the two bytes produced by
		/// BcpBitConverter.
		/// </summary>
		protected BcpGetIndexRequest(ushort index)
		{
			Index = index;
		}

		// factory method
		public static BcpGetIndexRequest CreateRequest(ushort index) {
			return new BcpGetIndexRequest(index);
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
		/// Both directions share the same control byte and payload and differ only in how
		/// BcpMessage is created.
		/// </summary>
		public override BcpMessage ConvertToBcpMessageToBcpDevice ()
		{
			BcpMessageControl messageControl = BcpMessageControl.CreateGetIndexRequestControl();
			byte[] data = BcpBitConverter.GetBytes(Index);
			return BcpMessage.CreateMessageToBcpDevice(messageControl, data);
		}

		public override BcpMessage ConvertToBcpMessageToExternalDevice ()
		{
			BcpMessageControl messageControl = BcpMessageControl.CreateGetIndexRequestControl();
			byte[] data = BcpBitConverter.GetBytes(Index);
			return BcpMessage.CreateMessageToExternalDevice(messageControl, data);
		}
	}
	/// ************************ End of class BcpGetIndexRequest *************************************
}
