namespace EvroDex.Core
{
	/// ****************************** Class BcpGetEventRequest **************************************
	/// 
	/// Represents a request of a message with a "GET Event" command.
	/// It is valid for both messages coming from and going to the BCP.
	/// 
	public class BcpGetEventRequest : BcpRequest
	{
		public BcpGetEventRequest()
		{
			// empty
		}

		// factory method
		public static BcpGetEventRequest CreateRequest() {
			return new BcpGetEventRequest();
		}

		/// <summary>
		/// A get-event request has no payload, so only the control byte identifies it.
		/// </summary>
		public override BcpMessage ConvertToBcpMessageToBcpDevice ()
		{
			BcpMessageControl messageControl = BcpMessageControl.CreateGetEventRequestControl();
			byte[] data = new byte[0];
			return BcpMessage.CreateMessageToBcpDevice(messageControl, data);
		}

		public override BcpMessage ConvertToBcpMessageToExternalDevice()
		{
			BcpMessageControl messageControl = BcpMessageControl.CreateGetEventRequestControl();
			byte[] data = new byte[0];
			return BcpMessage.CreateMessageToExternalDevice(messageControl, data);
		}
	}
	/// ************************ End of class BcpGetEventRequest *************************************
}
