using System;

using EvroDex.Core;

namespace EvroDex.Core
{
    /// <summary>
    /// Instances of this class represent a response to a <see cref="BcpSetOutputRequest"/>.
    /// </summary>
    public class BcpSetOutputResponse : BcpResponse
    {
        /// <summary>
        /// The data output offset in the message-data.
        /// </summary>
        private const int DataOutputOffset = 0x01;

        #region Constants
        /// <summary>
        /// The length of the bit data input length in message-data.
        /// </summary>
        /// <value>The bit data input length in bytes.</value>
        private const int BitDataInputLengthInBytes = 0x01;

        /// <summary>
        /// The minimum length of the message-data.
        /// </summary>
        /// <value>The message-data minimum length in bytes.</value>
        private const int MessageDataMinLengthInBytes = (1 + BitDataInputLengthInBytes);

        /// <summary>
        /// The maximum length of the message-data.
        /// </summary>
        /// <value>The message-data maximum length in bytes.</value>
        private const int MessageDataMaxLengthInBytes = 1 + (BitDataOutputLengthMaxValue/8) + 1 + (BitDataInputLengthMaxValue/8);

        /// <summary>
        /// The maximum number of bits of the data output.
        /// </summary>
        private const int BitDataOutputLengthMaxValue = 128;

        /// <summary>
        /// The maximum number of bits of the data input.
        /// </summary>
        private const int BitDataInputLengthMaxValue = 128;

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="BcpSetOutputResponse"/> class.
        /// </summary>
        /// <param name="dataOutput">Output data to set.</param>
        /// <param name="dataInput">Serialized value of the current device input data index of</param>
        /// <param name="eventFlag">If set to <c>true</c>, the device has events to report.</param>
        protected BcpSetOutputResponse(byte[] dataOutput, byte[] dataInput, bool eventFlag)
        {
            // This reply has no error form; every instance that is created counts as a success.
            Success = true;
            DataOutput = dataOutput;
            DataInput = dataInput;
            EventFlag = eventFlag;
        }
        
        /// <summary>
        /// Create a strongly typed response instance from a <see cref="BcpMessage"/> object.
        /// </summary>
        /// <returns>The response instance.</returns>
        /// <param name="message">The BCP response message.</param>
        /// <exception cref="BcpResponseInvalidException">
        /// Thrown if the message is null or its data is not too long or too short. That would be invalid response data.
        /// </exception>
        public static BcpSetOutputResponse CreateResponse(BcpMessage message)
        {
            // The range is 2 to 34 bytes: two length bytes plus at most 16 bytes each of output
            // and input data, computed as 1 + 128/8 + 1 + 128/8.
            if (message == null || message.MessageData == null || 
                message.MessageData.Length < MessageDataMinLengthInBytes || 
                message.MessageData.Length > MessageDataMaxLengthInBytes)
            {
                throw new BcpResponseInvalidException(
                    string.Format("The message must not: be null, have less than {0} bytes or more than {1} bytes length",
                                  BcpSetOutputResponse.MessageDataMinLengthInBytes, 
                                  MessageDataMaxLengthInBytes));
            }
            
            byte bitDataOutputLength = message.MessageData[0];
            
            // Only whole bytes up to 128 bits are accepted; for example 12 throws, while 16 means
            // 2 bytes.
            if (bitDataOutputLength > BitDataOutputLengthMaxValue || bitDataOutputLength % 8 != 0)
            {
                throw new BcpResponseInvalidException(
                    string.Format("The bitDataOutputLength exceeds the value of {0} or is not a multiple of 8: {1}", 
                                  BitDataOutputLengthMaxValue, 
                                  bitDataOutputLength));
            }
            
            int bitDataOutputLengthInBytes = bitDataOutputLength / 8;
            
            // This check must pass before BlockCopy, which would otherwise throw its own
            // exception.
            if (message.MessageData.Length < 1 + bitDataOutputLengthInBytes)
            {
                throw new BcpResponseInvalidException(
                    string.Format("The message-data is too short ({0} bytes) to contain the expected data-output of {1} bytes.", 
                                  message.MessageData.Length, 
                                  bitDataOutputLengthInBytes));
            }
            
            var bitDataOutput = new byte[bitDataOutputLengthInBytes];
            Buffer.BlockCopy(message.MessageData, 1, bitDataOutput, 0, bitDataOutputLengthInBytes);
            
            int bitDataInputLengthOffset = 1 + bitDataOutput.Length;
            
            // The input-length byte comes right after the output data; for example with 2 output
            // bytes it sits at offset 3.
            if (message.MessageData.Length < bitDataInputLengthOffset + 1)
            {
                throw new BcpResponseInvalidException(
                    string.Format("The message-data is too short ({0} bytes) to contain the bitDataOutputLength.",  
                                  message.MessageData.Length));
            }            

            // Bytes after the input data are not checked, so message-data longer than needed is
            // accepted as long as it stays within the maximum.
            byte bitDataInputLength = message.MessageData[bitDataInputLengthOffset];
            
            if (bitDataInputLength > BitDataInputLengthMaxValue || bitDataInputLength % 8 != 0) 
            {
                throw new BcpResponseInvalidException(
                    string.Format("The bitDataInputLength exceeds the value of {0} or is not a multiple of 8: {1}", 
                                  BitDataInputLengthMaxValue, 
                                  bitDataInputLength));
            }

            int bitDataInputLengthInBytes = bitDataInputLength / 8;
            int bitDataInputOffset = bitDataInputLengthOffset + 1;
            
            if (message.MessageData.Length < bitDataInputOffset + bitDataInputLengthInBytes)
            {
                throw new BcpResponseInvalidException(
                    string.Format("The message-data is too short ({0} bytes) to contain the expected data-input of {1} bytes.", 
                                  message.MessageData.Length, 
                                  bitDataInputLengthInBytes));
            }
            
            var bitDataInput = new byte[bitDataInputLengthInBytes];
            Buffer.BlockCopy(message.MessageData, bitDataInputOffset, bitDataInput, 0, bitDataInputLengthInBytes);
            
            // The event flag comes from the message control field, not from the message-data.
            return new BcpSetOutputResponse(bitDataOutput, bitDataInput, message.MessageControl.EventFlag);
        }

        /// <summary>
        /// Gets the output data from the response.
        /// </summary>
        public byte[] DataOutput { get; private set; }

        /// <summary>
        /// Gets the raw input data of the device at the time of the request.
        /// Using this data is discouraged, use <see cref="EvroDex.BcpM.BcpIndexStreamContent"/> to read 
        /// the new updated index input data at <see cref="BcpConstants.PrimaryIndex.InputData"/> instead.
        /// </summary>
        public byte[] DataInput { get; private set; }

        /// <summary>
        /// Gets a value indicating if the device has event-flags set in the packet.
        /// If so, events <see cref="BcpGetEventRequest"/> should be acquired from the device.
        /// </summary>
        public bool EventFlag { get; private set; }
    }
}
