using System;

namespace EvroDex.Core
{
    /// <summary>
    /// Instances of this class represent a response to a <see cref="BcpSetIndexRequest"/>.
    /// </summary>
    public class BcpSetIndexResponse : BcpResponse
    {
        #region Message-Data constants
        /// <summary>
        /// The index offset in the message-data.
        /// </summary>
        private const int IndexOffset = 0;

        /// <summary>
        /// The error code offset in the message-data.
        /// </summary>
        private const int ErrorCodeOffset = 2;

        /// <summary>
        /// The length of message-data of a success response.
        /// </summary>
        /// <value>The length of the message data in bytes.</value>
        private const int MessageDataLengthInBytes = 2;

        /// <summary>
        /// The length of error message-data in bytes.
        /// </summary>
        /// <value>The length of the error message data in bytes.</value>
        private const int MessageDataErrorLengthInBytes = 4;
        #endregion
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.BcpM.BcpSetIndexResponse"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        protected BcpSetIndexResponse(ushort index)
        {
            // A success reply carries only the two-byte index, so Error keeps its default value,
            // code 0.
            Success = true;
            Index = index;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.BcpM.BcpSetIndexResponse"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="error">The error.</param>
        protected BcpSetIndexResponse(ushort index, BcpError error)
        {
            Success = false;
            Index = index;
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
        public static BcpSetIndexResponse CreateResponse(BcpMessage message)
        {
            // Only exactly 2 bytes (success) or exactly 4 bytes (error) are accepted; any other
            // length, including 3, throws.
            if (message == null || message.MessageData == null ||
                (message.MessageData.Length != MessageDataLengthInBytes &&
                 message.MessageData.Length != MessageDataErrorLengthInBytes))
            {
                throw new BcpResponseInvalidException(
                    string.Format("The message must not: be null, have {0} bytes or {1} bytes length",
                                  MessageDataLengthInBytes, MessageDataErrorLengthInBytes));
            }
            
            var index = BcpBitConverter.ToUInt16(message.MessageData, IndexOffset);

            // The two lengths allowed differ, so the length alone tells success from error.
            if(message.MessageData.Length == MessageDataErrorLengthInBytes)
            {
                var error = (BcpError)BcpBitConverter.ToUInt16(message.MessageData, ErrorCodeOffset);
                return new BcpSetIndexResponse(index, error);
            }
            else
            {
                return new BcpSetIndexResponse(index);
            }
        }

        /// <summary>
        /// Gets the index of the read response.
        /// </summary>            
        public ushort Index { get; private set; }
    }
}
