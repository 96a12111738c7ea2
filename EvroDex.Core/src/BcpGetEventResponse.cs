using System.Collections.Generic;

namespace EvroDex.Core
{
    /// <summary>
    /// Instances of this class represent a response from a <see cref="BcpGetEventRequest"/>.
    /// </summary>
    public class BcpGetEventResponse : BcpResponse
    {
        #region Constants
        /// <summary>
        /// The number of events offset in the message-data.
        /// </summary>
        private const int NumberOfEventsOffset = 0;

        /// <summary>
        /// The first event-qualifier offset in the message-data.
        /// </summary>
        private const int FirstEventQualifierOffset = 0x01;

        /// <summary>
        /// The first event-code offset in the message-data.
        /// </summary>
        private const int FirstEventCodeOffset = 0x02;

        /// <summary>
        /// The length of an event-qualifier in message-data in bytes.
        /// </summary>
        /// <value>The length of an event-qualifier in bytes.</value>
        private const int EventQualifierLengthInBytes = 1;

        /// <summary>
        /// The length of an event-code in message-data in bytes.
        /// </summary>
        /// <value>The length of an event-code in bytes.</value>
        private const int EventCodeLengthInBytes = 0x02;

        /// <summary>
        /// The minimum length of the message-data.
        /// </summary>
        /// <value>The message-data minimum length in bytes.</value>
        private const int MessageDataMinLengthInBytes = 1;

        /// <summary>
        /// The maximum length of the message-data.
        /// </summary>
        /// <value>The message-data maximum length in bytes.</value>
        private const int MessageDataMaxLengthInBytes = 1 + (3 * 5);

        /// <summary>
        /// The maximum number of events in a single message.
        /// </summary>
        /// <value>The maximum number of events.</value>
        private const int MaxNumberOfEvents = 0x05;

        #endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="BcpGetEventResponse"/> class.
        /// </summary>
        /// <param name="events">Event lists.</param>
        protected BcpGetEventResponse(IList<BcpEvent> events)
        {
            Success = true;
            Events = events;
        }

        /// <summary>
        /// Create a strongly typed response instance from a <see cref="BcpMessage"/> object.
        /// </summary>
        /// <returns>The response instance.</returns>
        /// <param name="message">The BCP response message.</param>
        /// <exception cref="BcpResponseInvalidException">
        /// Thrown if the message is null or its data is not too long or too short. That would be invalid response data.
        /// </exception>
        public static BcpGetEventResponse CreateResponse(BcpMessage message)
        {
            // The limits are 1 to 16 bytes: one count byte plus up to five 3-byte events.
            if (message == null || message.MessageData == null || 
                message.MessageData.Length < MessageDataMinLengthInBytes || 
                message.MessageData.Length > MessageDataMaxLengthInBytes)
            {
                throw new BcpResponseInvalidException(
                    string.Format("The message must not: be null, have insufficient message-data or message-data exceeding {0} bytes",
                                  MessageDataMaxLengthInBytes));
            }

            byte numberOfEvents = message.MessageData[NumberOfEventsOffset];
            
            // Only the event count is limited here; the loop below indexes the array using this
            // count, and the code does not check whether the array is long enough for that many
            // events.
            if (numberOfEvents > MaxNumberOfEvents) 
            {
                throw new BcpResponseInvalidException(
                    string.Format("The number of events ({0}) must not exceed {1}.", 
                                  numberOfEvents, MaxNumberOfEvents));
            }
            
            // Each event takes 3 bytes: a qualifier byte followed by a two-byte code.
            int eventSize = EventQualifierLengthInBytes + EventCodeLengthInBytes;
            var events = new List<BcpEvent>();
            
            for( int i = 0; i < numberOfEvents; i++ ) 
            {
                int eventPosition = i * eventSize;
                // Event i starts at byte 1 + 3i; for example the third event (i = 2) has its
                // qualifier at offset 7 and its code at offset 8.
                int eventQualifierOffset = FirstEventQualifierOffset + eventPosition;
                int eventCodeOffset = FirstEventCodeOffset + eventPosition;
                
                var eventCode = BcpBitConverter.ToUInt16(message.MessageData, eventCodeOffset);
                
                var evt = new BcpEvent(eventCode, message.MessageData[eventQualifierOffset]);
                events.Add(evt);
            }
            
            // A count of 0 gives an empty list, not null.
            return new BcpGetEventResponse(events);
        }

        /// <summary>
        /// The list of pending events in the response.
        /// </summary>        
        public IList<BcpEvent> Events { get; private set; }
    }
}
