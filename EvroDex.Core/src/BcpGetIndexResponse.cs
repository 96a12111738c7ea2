using System;

namespace EvroDex.Core
{
    /// <summary>
    /// Instances of this class represent a response to a <see cref="BcpGetIndexRequest"/>.
    /// </summary>
    public class BcpGetIndexResponse : BcpResponse
    {
        #region MessageData and BCP conversion

        #region Message-Data constants
        /// <summary>
        /// The index offset in the message-data.
        /// </summary>
        private const int IndexOffset = 0;

        /// <summary>
        /// The bit data length offset in the message-data.
        /// </summary>
        private const int BitDataLengthOffset = 2;

        /// <summary>
        /// The error code offset in the message-data.
        /// </summary>
        private const int ErrorCodeOffset = 2;

        /// <summary>
        /// The data offset in the message-data.
        /// </summary>
        private const int DataOffset = 4;

        /// <summary>
        /// The maximum length of the message-data in bytes.
        /// </summary>
        /// <value>The length of the message data in bytes.</value>
        private const int MessageDataMaxLengthInBytes = 236;


        /// <summary>
        /// The length of error message-data in bytes.
        /// </summary>
        /// <value>The length of the error message data in bytes.</value>
        private const int MessageDataErrorLengthInBytes = 4;
        #endregion
        
        /// <summary>
        /// Initializes a new instance of the <see cref="BcpGetIndexResponse"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="data">The data.</param>
        protected BcpGetIndexResponse(ushort index, byte[] data)
        {
            // On success, Error keeps its default value, code 0.
            Success = true;   
            Index = index;
            Data = data;
        }
    
        /// <summary>
        /// Initializes a new instance of the <see cref="BcpGetIndexResponse"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="error">The error.</param>
        protected BcpGetIndexResponse(ushort index, BcpError error)
        {
            Index = index;
            Success = false;
            Error = error;
            Data = null;
        }

        /// <summary>
        /// Create a strongly typed response instance from a <see cref="BcpMessage"/> object.
        /// </summary>
        /// <returns>The response instance.</returns>
        /// <param name="message">The BCP response message.</param>
        /// <exception cref="BcpResponseInvalidException">
        /// Thrown if the message is null or its data is not too long or too short. That would be invalid response data.
        /// </exception>
        public static BcpGetIndexResponse CreateResponse(BcpMessage message)
        {
            // Message-data of exactly 4 bytes is an error reply (index, then error code); anything
            // longer is a data reply carrying a bit length and data.
            if (message == null || message.MessageData == null ||
                message.MessageData.Length < MessageDataErrorLengthInBytes || 
                message.MessageData.Length > MessageDataMaxLengthInBytes)
            {
                throw new BcpResponseInvalidException(
                    string.Format("The message must not: be null, have insufficient message-data or message-data exceeding {0} bytes",
                                  MessageDataMaxLengthInBytes));
            }
            
            var index = BcpBitConverter.ToUInt16(message.MessageData, IndexOffset);
            
            // The reply kind is chosen by length alone, so a data reply with no data bytes would
            // be taken as an error.
            if (message.MessageData.Length == MessageDataErrorLengthInBytes)
            {
                var error = (BcpError)BcpBitConverter.ToUInt16(message.MessageData, ErrorCodeOffset);
                return new BcpGetIndexResponse(index, error);
            }
            else
            {
                var bitDataLength = BcpBitConverter.ToUInt16(message.MessageData, BitDataLengthOffset);
                // The remaining bytes are measured in bits; for example 12 bytes of message-data
                // give (12 - 4) * 8 = 64, and the header must say 64.
                var messageDataLength = (message.MessageData.Length - MessageDataErrorLengthInBytes) * 8;
                
                // Unlike the sub-index reply, the bit count must be an exact multiple of 8 to
                // match.
                if(messageDataLength != bitDataLength) 
                {
                    // Defect.
                    throw new BcpResponseInvalidException(string.Format("The expected bitDataLength of the message is {0} bits, but the actual length is {1} bits.", bitDataLength, messageDataLength));
                }
            
                // Everything is fine, create a success response.
                var data = new byte[messageDataLength / 8];
                // Data is a new copy, so it does not share storage with the message buffer.
                Buffer.BlockCopy(message.MessageData, DataOffset, data, 0, data.Length);
            
                return new BcpGetIndexResponse(index, data);
            }
        }

        #endregion
        /// <summary>
        /// Gets the index of the read response.
        /// </summary>        
        public ushort Index { get; private set; }

        /// <summary>
        /// Gets the payload data of the read response.
        /// </summary>
        public byte[] Data { get; private set; }
    }
}
