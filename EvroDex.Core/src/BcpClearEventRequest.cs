using System;
using System.Collections.Generic;

namespace EvroDex.Core
{
	/// ****************************** Class BcpClearEventRequest **************************************
	/// 
	/// Represents a request of a message with a "Clear Event" command.
	/// It is valid for both messages coming from and going to the BCP.
	/// 
	public class BcpClearEventRequest : BcpRequest
	{
		// fixed offsets within the message
		private const int EventNumberOffset = 0;
		/// <summary>
		/// Payload is a one-byte count followed by two bytes per event, so five events give 1 + 5 *
		/// 2 = 11 bytes.
		/// </summary>
		private const int EventListOffset = EventNumberOffset + EventNumberLengthInBytes;
		
		// data lengths in bytes
		private const int EventNumberLengthInBytes = 1;
		private const int EventListEntryLengthInBytes = 2;
		private const int MaxNumberOfEvents = 5;
		
		protected BcpClearEventRequest()
		{
			// empty
		}
		
		protected BcpClearEventRequest(IList<BcpEvent> eventsToClear)
		{
			EventsToClear = eventsToClear;
		}
		
		/// <summary>
		/// The list is checked here so that invalid input fails when the request is created rather
		/// than later when it is sent. The list is kept by reference, not copied.
		/// </summary>
		public static BcpClearEventRequest CreateRequest(IList<BcpEvent> eventsToClear)
		{
			EnsureValidListOfEventsToClear(eventsToClear);
			return new BcpClearEventRequest(eventsToClear);
		}

		/// <summary>
		/// Gets the number of codes.
		/// </summary>
		/// <value>The number of codes.</value>
		public byte NumberOfCodes {
			get {
				// The cast to byte is safe only because the count is limited to 1-5 by
				// EnsureValidListOfEventsToClear.
				return (byte)EventsToClear.Count;
			}
		}

		/// <summary>
		/// Gets the events to clear.
		/// </summary>
		/// <value>The events to clear.</value>
		public IList<BcpEvent> EventsToClear {
			get;
			private set;
		}

		public override BcpMessage ConvertToBcpMessageToBcpDevice ()
		{
			BcpMessageControl messageControl = BcpMessageControl.CreateClearEventRequestControl();
			byte[] data = CreateBcpMessageData();
			return BcpMessage.CreateMessageToBcpDevice(messageControl, data);
		}

		public override BcpMessage ConvertToBcpMessageToExternalDevice ()
		{
			BcpMessageControl messageControl = BcpMessageControl.CreateClearEventRequestControl();
			byte[] data = CreateBcpMessageData();
			return BcpMessage.CreateMessageToExternalDevice(messageControl, data);
		}
		
		private static void EnsureValidListOfEventsToClear(IList<BcpEvent> eventsToClear)
		{
			if(eventsToClear == null || 
			   eventsToClear.Count == 0 ||
			   eventsToClear.Count > MaxNumberOfEvents)
			{
				throw new ArgumentException(
					string.Format("The list of events must not: be null, empty or exceed {0} entries", MaxNumberOfEvents));
			}
		}
		
		private byte[] CreateBcpMessageData()
		{			
			// Checked again because the list is held by reference and may have been changed after
			// the request was created.
			EnsureValidListOfEventsToClear(EventsToClear);
			
			byte[] data = new byte[EventNumberLengthInBytes + NumberOfCodes * EventListEntryLengthInBytes];
			data[0] = NumberOfCodes;
			for(int i = 0; i < NumberOfCodes; ++i)
			{
				int offsetInData = EventListOffset + i * EventListEntryLengthInBytes;
				// Each event is expected to convert to at least two bytes; only the first two are
				// written.
				byte[] eventData = EventsToClear[i].ConvertToBcpMessageData();
				data[offsetInData] = eventData[0];
				data[offsetInData + 1] = eventData[1];
			}
			return data;
		}
	}
	/// ************************ End of class BcpClearEventRequest *************************************
}
