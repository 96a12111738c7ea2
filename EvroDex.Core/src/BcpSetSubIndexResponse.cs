using System;

namespace EvroDex.Core
{
    /// <summary>
    /// Instances of this class represent a successful response to a 
    /// <see cref="BcpSetSubIndexRequest"/> containing the new incoming input data of the device.
    /// </summary>
    public class BcpSetSubIndexResponse : BcpResponse
    {
        #region Message-Data constants
        /// <summary>
        /// The index offset in the message-data.
        /// </summary>
        private const int IndexOffset = 0;

        /// <summary>
        /// The sub-index offset in the message-data.
        /// </summary>
        private const int SubIndexOffset = 2;

        /// <summary>
        /// The error code offset in the message-data.
        /// </summary>
        private const int ErrorCodeOffset = 3;

        /// <summary>
        /// The length of message-data of a success response.
        /// </summary>
        /// <value>The length of the message data in bytes.</value>
        private const int MessageDataLengthInBytes = 3;

        /// <summary>
        /// The length of error message-data in bytes.
        /// </summary>
        /// <value>The length of the error message data in bytes.</value>
        private const int MessageDataErrorLengthInBytes = 5;
        #endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.BcpM.BcpSetSubIndexResponse"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="subIndex">The sub-index.</param>
        protected BcpSetSubIndexResponse(ushort index, byte subIndex)
        {
            // A success reply is 3 bytes of index and sub-index, so Error keeps its default value,
            // code 0.
            Success = true;
            Index = index;
            SubIndex = subIndex;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.BcpM.BcpSetSubIndexResponse"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="subIndex">The sub-index.</param>
        /// <param name="error">The error.</param>
        protected BcpSetSubIndexResponse(ushort index, byte subIndex, BcpError error)
        {
            Success = false;
            Index = index;
            SubIndex = subIndex;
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
        public static BcpSetSubIndexResponse CreateResponse(BcpMessage message)
        {
            // Only exactly 3 bytes (success) or exactly 5 bytes (error) are accepted; any other
            // length throws.
            if (message == null || message.MessageData == null ||
                (message.MessageData.Length != MessageDataLengthInBytes &&
                 message.MessageData.Length != MessageDataErrorLengthInBytes))
            {
                throw new BcpResponseInvalidException(
                    string.Format("The message must not: be null, have {0} bytes or {1} bytes length",
                                  MessageDataLengthInBytes, MessageDataErrorLengthInBytes));
            }
        
            var index = BcpBitConverter.ToUInt16(message.MessageData, IndexOffset);
            // Read before branching, since both reply kinds carry the sub-index at offset 2.
            var subIndex = message.MessageData[SubIndexOffset];

            if(message.MessageData.Length == MessageDataErrorLengthInBytes)
            {
                var error = (BcpError)BcpBitConverter.ToUInt16(message.MessageData, ErrorCodeOffset);
                return new BcpSetSubIndexResponse(index, subIndex, error);
            }
            else
            {
                return new BcpSetSubIndexResponse(index, subIndex);
            }
        }
    
        /// <summary>
        /// Gets the index of the read response.
        /// </summary>            
        public ushort Index { get; private set; }
    
        /// <summary>
        /// Gets the sub-index of the read response.
        /// </summary>            
        public byte SubIndex { get; private set; }
    }
}
