using System;

namespace EvroDex.Core
{
    /// <summary>
    /// Instances of this class represent a response to a read from index <see cref="BcpGetSubIndexRequest"/>.
    /// </summary>
    public class BcpGetSubIndexResponse : BcpResponse 
    {
        #region Message-Data constants
        /// <summary>
        /// The index offset in the message-data.
        /// </summary>
        private const int IndexOffset = 0;

        /// <summary>
        /// The sub-index offset in the in the message-data.
        /// </summary>
        private const int SubIndexOffset = 2;

        /// <summary>
        /// The bit data length offset in the message-data.
        /// </summary>
        private const int BitDataLengthOffset = 3;

        /// <summary>
        /// The error code offset in the in the message-data.
        /// </summary>
        private const int ErrorCodeOffset = 3;

        /// <summary>
        /// The data offset in the message-data.
        /// </summary>
        private const int DataOffset = 5;

        /// <summary>
        /// The maximum length of the message-data in bytes.
        /// </summary>
        /// <value>The length of the message data in bytes.</value>
        private const int MessageDataMaxLengthInBytes = 237;


        /// <summary>
        /// The length of error message-data in bytes.
        /// </summary>
        /// <value>The length of the error message data in bytes.</value>
        private const int MessageDataErrorLengthInBytes = 5;
        #endregion

    
        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.BcpM.BcpGetSubIndexResponse"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="subIndex">The sub-index.</param>
        /// <param name="data">The response data.</param>
        protected BcpGetSubIndexResponse(ushort index, byte subIndex, byte[] data)
        {
            // Error keeps its default value, code 0, when the reply succeeds.
            Success = true;         
            Index = index;
            SubIndex = subIndex;
            Data = data;
        }
    
        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.BcpM.BcpGetSubIndexResponse"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="subIndex">The sub-index.</param>
        /// <param name="error">The error.</param>
        protected BcpGetSubIndexResponse(ushort index, byte subIndex, BcpError error)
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
        public static BcpGetSubIndexResponse CreateResponse(BcpMessage message)
        {
            // Message-data of exactly 5 bytes is an error reply: a two-byte index, a one-byte
            // sub-index, and a two-byte error code.
            if (message == null || message.MessageData == null ||
                message.MessageData.Length < MessageDataErrorLengthInBytes || 
                message.MessageData.Length > MessageDataMaxLengthInBytes)
            {
                throw new BcpResponseInvalidException(
                    string.Format("The message must not: be null, have insufficient message-data or message-data exceeding {0} bytes",
                                  MessageDataMaxLengthInBytes));
            }
    
            var index = BcpBitConverter.ToUInt16(message.MessageData, IndexOffset);
            // Index and sub-index are read before the reply kind is decided, so both reply kinds
            // carry them.
            var subIndex = message.MessageData[SubIndexOffset];
            
            if (message.MessageData.Length == MessageDataErrorLengthInBytes)
            {
                var error = (BcpError)BcpBitConverter.ToUInt16(message.MessageData, ErrorCodeOffset);
                return new BcpGetSubIndexResponse(index, subIndex, error);
            }
            else
            {
                // Resolve bit-data length in bytes.
                var bitDataLength = BcpBitConverter.ToUInt16(message.MessageData, BitDataLengthOffset);
                // The bit length is rounded up to whole bytes, so a bit count that is not a
                // multiple of 8 is accepted.
                var messageDataExpectedLength = BinaryCalculations.CalculateNumberOfBytesRequiredForNumberOfBits(bitDataLength);
                // Counts the bytes after the 5-byte header; for example 8 bytes of message-data
                // leave 3 bytes, which matches any bit length from 17 to 24.
                var messageDataActualLength =  (message.MessageData.Length - MessageDataErrorLengthInBytes);
                
                if(messageDataActualLength != messageDataExpectedLength) 
                {
                    // Defect.
                    throw new BcpResponseInvalidException(string.Format("The expected length of the message is {0} bytes, but the actual length is {1} bytes.", messageDataExpectedLength, messageDataActualLength));
                }
        
                // Everything is fine, create a success response.
                var data = new byte[messageDataActualLength];
                // Copies from offset 5, just past the two-byte bit-length field.
                Buffer.BlockCopy(message.MessageData, DataOffset, data, 0, data.Length);
        
                return new BcpGetSubIndexResponse(index, subIndex, data);
            }
        }
    
        /// <summary>
        /// Gets the index of the read response.
        /// </summary>            
        public ushort Index { get; private set; }
    
        /// <summary>
        /// Gets the Sub-Index of the read response.
        /// </summary>            
        public byte SubIndex { get; private set; }

        /// <summary>
        /// Gets the actual data of the read, serialized in bits.
        /// </summary>
        public byte[] Data { get; private set; }
    }
}
