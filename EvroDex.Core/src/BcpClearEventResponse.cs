namespace EvroDex.Core
{    
    /// <summary>
    /// BcpClear event response is a successful or erroneous response to a <see cref="BcpClearEventRequest"/>.
    /// </summary>
    public class BcpClearEventResponse : BcpResponse
    {
        #region Constants
        /// <summary>
        /// The error code offset in the message-data.
        /// </summary>
        private const int ErrorCodeOffset = 0;

        /// <summary>
        /// The length of message-data in success cases.
        /// </summary>
        /// <value>The length of the message data in bytes.</value>
        private const int MessageDataLengthInBytes = 0;

        /// <summary>
        /// The length of message-data in error cases.
        /// </summary>
        /// <value>The length of the error message data in bytes.</value>
        private const int MessageDataErrorLengthInBytes = 2;
        #endregion





        /// <summary>
        /// Initializes a new instance of the <see cref="BcpClearEventResponse"/> class.
        /// </summary>
        protected BcpClearEventResponse()
        {
            Success = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BcpClearEventResponse"/> class.
        /// </summary>
        /// <param name="error">The response error.</param>
        protected BcpClearEventResponse(BcpError error)
        {
            Success = false;
            Error = error;
        }    

        /// <summary>
        /// Create a strongly typed response instance from a <see cref="BcpMessage"/> object.
        /// </summary>
        /// <returns>The response instance.</returns>
        /// <param name="message">The BCP response message.</param>
        /// <exception cref="BcpResponseInvalidException">
        /// Thrown if the message is null or its data is not too long or too short. That would be invalid response data.
        /// </exception>
        public static BcpClearEventResponse CreateResponse(BcpMessage message)
        {
            // An empty message-data array means success and a 2-byte array holds an error code;
            // any other length throws, but an array that is null also throws.
            if (message == null || message.MessageData == null || 
                (message.MessageData.Length != MessageDataLengthInBytes && 
                 message.MessageData.Length != MessageDataErrorLengthInBytes)) 
            {
                throw new BcpResponseInvalidException(
                    string.Format("The message must not: be null, have any length other than {0} bytes or {1} bytes",
                                  MessageDataLengthInBytes, MessageDataErrorLengthInBytes));
            }
            
            if(message.MessageData.Length == MessageDataErrorLengthInBytes) 
            {
                // The error code starts at offset 0, since this reply carries no index.
                return new BcpClearEventResponse(
                    (BcpError)BcpBitConverter.ToUInt16(message.MessageData, ErrorCodeOffset));
            }
            else 
            {
                return new BcpClearEventResponse();
            }
        }
    }
}
