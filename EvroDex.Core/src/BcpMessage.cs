using System;
using System.Diagnostics.Contracts;
using System.Linq;

namespace EvroDex.Core
{
    /// <summary>
    /// Bcp message.
    /// </summary>
    public sealed class BcpMessage : IEquatable<BcpMessage>
    {
        #region MessageProperties

        /// <summary>
        /// Frame layout by index: SOF 0, frame size 1, source 2, destination 3, control 4, payload
        /// from 5, then 2 CRC bytes and EOF last.
        /// </summary>
        private const int MessageStartOfFrameByteIndex = 0;
        private const int MessageSizeOfFrameByteIndex = MessageStartOfFrameByteIndex + 1;
        private const int MessageSourceAddressByteIndex = MessageSizeOfFrameByteIndex + 1;
        private const int MessageDestinationAddressByteIndex = MessageSourceAddressByteIndex + 1;
        private const int MessageControlByteIndex = MessageDestinationAddressByteIndex + 1;
        private const int MessageDataByteOffset = MessageControlByteIndex + 1;

        private const int MessageCrcLengthInBytes = 2;

        public const byte StartOfFrameValue = 0x0F;
        public const byte EndOfFrameValue = 0xF0;

        /// <summary>
        /// A message with an empty payload is 8 bytes; a 3-byte payload gives 11.
        /// </summary>
        private const ushort MinimumMessageLengthInBytes = 8; // 1 * Start-of-frame, 1 * Frame-size, 1 * Source-Address, 1 * Destination-Address, 1 * Control-Byte 2 * CRC, 1 * End-of-frame == 8
        private const ushort MaximumMessageLengthInBytes = 255;

        public const ushort MinimumFrameLengthInBytes = 6; // 1 * Source-Address, 1 * Destination-Address, 1 * Control-Byte, 2 * CRC == 6
        /// <summary>
        /// The frame size counts every byte except SOF and EOF, so the 255-byte maximum message
        /// gives 253.
        /// </summary>
        public const ushort MaximumFrameLengthInBytes = MaximumMessageLengthInBytes - 2; // Max. Message length - SOF - EOF == 253

        /// <summary>
        /// 255 - 8 framing bytes = 247 payload bytes, which matches MaximumMessageLengthInBytes -
        /// MinimumMessageLengthInBytes.
        /// </summary>
        private const ushort MaximumMessageDataLengthInBytes = 247; // FrameSize (253) - Control-Byte (1)- Crc-Length-In-Bytes (2) - Frame-Size (1) - Source-Address (1) - Destination-Address (1) == 247
        
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BcpMessage"/> class, usually meant for serialization.
        /// </summary>
        private BcpMessage()
        {
        }

        /// <summary>
        /// Creates a new BcpMessage with a payload, a channel and a control-state necessary
        /// to transmit the message from the mobile-device to the external bluetooth communication device.
        /// </summary>
        /// <returns>The created BcpMessage.</returns>
        /// <param name="messageControl">The BcpMessageControl of the message.</param>
        /// <param name="messageData">Array of bytes containing the payload.</param>
        public static BcpMessage CreateMessageToBcpDevice(BcpMessageControl messageControl, byte[] messageData)
        {
            EnsureArgumentIsNotNull(messageControl, "messageControl");
            EnsureValidMessageData(messageData);

            // Source is the external device and destination the platform, the reverse of
            // CreateMessageToExternalDevice despite the method name.
            var message = new BcpMessage
            {
                Source = BcpMessageAddress.ExternalBluetoothCommunicationDevice,
                Destination = BcpMessageAddress.BluetoothCommunicationPlatform,
                MessageControl = messageControl,
                MessageData = messageData
            };
            // The CRC is computed over the serialized message, so every field must be set before
            // this call.
            message.Crc = CalculateCrcChecksumForMessage(message);

            return message;
        }

        /// <summary>
        /// Creates a new BcpMessage with a payload, a channel and a control-state necessary
        /// to transmit the message from the mobile-device to the external bluetooth communication device.
        /// </summary>
        /// <returns>The created BcpMessage.</returns>
        /// <param name="messageControl">The BcpMessageControl object containing all control-information.</param>
        /// <param name="messageData">Array of bytes containing the payload.</param>
        public static BcpMessage CreateMessageToExternalDevice(BcpMessageControl messageControl, byte[] messageData)
        {
            EnsureArgumentIsNotNull(messageControl, "messageControl");
            EnsureValidMessageData(messageData);

            var message = new BcpMessage
            {
                Source = BcpMessageAddress.BluetoothCommunicationPlatform,
                Destination = BcpMessageAddress.ExternalBluetoothCommunicationDevice,
                MessageControl = messageControl,
                MessageData = messageData
            };
            message.Crc = CalculateCrcChecksumForMessage(message);

            return message;
        }

        /// <summary>
        /// Creates the message with a byte array.
        /// </summary>
        /// <returns>The message with bytes.</returns>
        /// <param name="bytes">Bytes.</param>
        /// <remarks>
        /// Messages from the external bluetooth communication device, as part of the Bcp-connection, 
        /// are received with source and destination addresses reversed. As such they represent an exception
        /// to the trivial assumption naturally made in the assignment of specific messages to a 'direction'.
        /// </remarks>
        public static BcpMessage CreateMessageWithBytes(byte[] bytes)
        {
            EnsureArgumentIsNotNull(bytes, "bytes");
            // The length and bounds checks must run before the field readers, because those index
            // into fixed positions.
            EnsureValidMessageLength(bytes);
            EnsureValidMessageBounds(bytes);

            var message = new BcpMessage();

            message.Source = GetMessageSourceAddress(bytes);
            message.Destination = GetMessageDestinationAddress(bytes);
            message.MessageControl = GetMessageControl(bytes);
            message.MessageData = GetMessageData(bytes);
            // The CRC position depends on the payload length, so the payload must be read first.
            message.Crc = GetMessageCrc(bytes, message.MessageData.Length);

            // A bad CRC throws BcpMessageMalformedException, so no message with a mismatching
            // checksum is ever returned.
            EnsureCrcCheck(message, bytes);

            return message;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the start of frame value.
        /// </summary>
        /// <value>
        ///  The start of message-frame byte value refers to the msg/frame layout in the bcp documentation.
        /// </value>
        public byte StartOfFrame
        {
            get
            {
                return StartOfFrameValue;
            }
        }

        /// <summary>
        /// Gets the size of the frame.
        /// </summary>
        /// <value>The size of the frame.</value>
        public byte SizeOfFrame
        {
            get
            {
                // Example: a 3-byte payload gives 6 + 3 = 9, which equals the total length 11
                // minus SOF and EOF. The cast to byte is safe only while the payload stays within
                // 247 bytes.
                return (byte) (MinimumFrameLengthInBytes + (MessageData != null ? MessageData.Length : 0));
            }
        }

        /// <summary>
        /// Gets the source.
        /// </summary>
        /// <value>The source of the <c>BcpMessage</c>.</value>
        public BcpMessageAddress Source { get; private set; }

        /// <summary>
        /// Gets the destination.
        /// </summary>
        /// <value>The destination of the <c>BcpMessage</c>.</value>
        public BcpMessageAddress Destination { get; private set; }

        /// <summary>
        /// Gets the control.
        /// </summary>
        /// <value>The control of the <c>BcpMessage</c>.</value>
        public BcpMessageControl MessageControl { get; private set; }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data of the <c>BcpMessage</c>, which contains the payload.</value>
        public byte[] MessageData { get; private set; }

        /// <summary>
        /// Gets the Crc-Checksum.
        /// </summary>
        /// <value>The checksum of a Crc-16/IBM-SDLC-calculation.</value>
        /// <remarks>
        /// In the messageData-array length = length + 2, with the last two slots containing the checksum bytes.
        /// The length property must only contain the length of the payload.
        /// </remarks>
        public byte[] Crc { get; private set; }

        /// <summary>
        /// Gets the end of frame value.
        /// </summary>
        /// <value>
        ///  The end of message-frame byte value refers to the msg/frame layout in the Bcp documentation.
        /// </value>
        public byte EndOfFrame 
        { 
            get
            {
                return EndOfFrameValue;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns a <see cref="byte[]"/> containing the raw Bcp msg bytes.
        /// </summary>
        /// <param name="ommitCrcCalculation">
        /// Prevents that the CRC-checksum is newly calculated for serialization. 
        /// This results in the (possibly incorrect) CRC-checksum as it currently is set as part of this instance. This parameter of this method can be set to <c>true</c>
        /// if the message has just been successfully deserialized and it is known that the CRC-checksum is correct.
        /// </param>
        public byte[] ToBytes(bool ommitCrcCalculation = false)
        {
            // Allocates 8 framing bytes plus the payload; a null payload is treated as empty.
            var messageBytes = new byte[MinimumMessageLengthInBytes + (MessageData != null ? MessageData.Length : 0)];

            messageBytes[MessageStartOfFrameByteIndex] = StartOfFrameValue;
            messageBytes[MessageSizeOfFrameByteIndex] = SizeOfFrame;
            messageBytes[MessageSourceAddressByteIndex] = Source.ToByte();
            messageBytes[MessageDestinationAddressByteIndex] = Destination.ToByte();
            messageBytes[MessageControlByteIndex] = MessageControl.ToByte();

            if (MessageData != null && MessageData.Length > 0)
            {
                Array.Copy(MessageData, 0, messageBytes, MessageDataByteOffset, MessageData.Length);
            }

            // With ommitCrcCalculation set, the CRC slots stay zero. CRC calculation relies on
            // this mode, since those slots are excluded from the checksum anyway.
            if (!ommitCrcCalculation)
            {
                // An existing two-byte CRC is reused as-is and is not recalculated, even if other
                // fields changed.
                if (Crc == null || Crc.Length != MessageCrcLengthInBytes)
                {
                    Crc = CalculateCrcChecksumForMessage(this);
                }
                var firstCrcByteIndex = GetMessageCrcIndex();
                messageBytes[firstCrcByteIndex] = Crc[0];
                messageBytes[firstCrcByteIndex + 1] = Crc[1];
            }

            // EOF is written last, so it is always the final byte whatever the payload length.
            messageBytes[messageBytes.Length - 1] = EndOfFrameValue;

            return messageBytes;
        }

        /// <summary>
        /// Determines whether the specified frame-size is valid.
        /// </summary>
        /// <returns><c>true</c> if the frameSize is valid; otherwise, <c>false</c>.</returns>
        /// <param name="frameSize">Frame-size.</param>
        public static bool IsValidFrameSize(int frameSize)
        {
            return frameSize >= MinimumFrameLengthInBytes && frameSize <= MaximumFrameLengthInBytes;
        }

        /// <summary>
        /// Determines whether the specified start-of-frame-value is valid.
        /// </summary>
        /// <returns><c>true</c> if the start-of-frame-value is valid; otherwise, <c>false</c>.</returns>
        /// <param name="startOfFrameByte">Start-of-frame-value.</param>
        public static bool IsValidStartOfFrameValue(byte startOfFrameByte)
        {
            return startOfFrameByte == StartOfFrameValue;
        }

        /// <summary>
        /// Determines whether the specified end-of-frame-value is valid.
        /// </summary>
        /// <returns><c>true</c> if the end-of-frame-value is valid; otherwise, <c>false</c>.</returns>
        /// <param name="endOfFrameByte">End-of-frame-value.</param>
        public static bool IsValidEndOfFrameValue(byte endOfFrameByte)
        {
            return endOfFrameByte == EndOfFrameValue;
        }

        /// <summary>
        /// Checks the crc of message bytes and determines if the containing checksum is correct.
        /// </summary>
        /// <returns><c>true</c>, if crc of message bytes was checked, <c>false</c> otherwise.</returns>
        /// <param name="messageBytes">Message bytes.</param>
        public static bool CheckCrcOfMessageBytes(byte[] messageBytes)
        {
            try
            {
                // Reads the CRC from its position relative to the end of the array, so it does not
                // depend on parsing the payload length.
                var messageCrc = GetMessageCrc(messageBytes);
                var calculatedCrc = CalculateCrcChecksumForMessageBytes(messageBytes);

                return messageCrc[0] == calculatedCrc[0] && messageCrc[1] == calculatedCrc[1];
            }
            catch
            {
                // Any malformed input yields false instead of an exception.
                return false;
            }
        }

        #region IEquatable implementation

        public bool Equals(BcpMessage other)
        {
            if (other == null)
            {
                return false;
            }

			// Equality compares serialized bytes, so two messages with the same fields and the
			// same stored CRC are equal.
			var bytes = this.ToBytes();
			var otherBytes = other.ToBytes();

			return bytes.SequenceEqual(otherBytes);
        }

        #endregion

        #endregion

        #region Private methods

        private int GetMessageCrcIndex()
        {
            return MessageDataByteOffset + (MessageData != null ? MessageData.Length : 0);
        }

        #region ValidationMethods

        /// <summary>
        /// Shared null check that reports the parameter name in both the exception and its message.
        /// </summary>
        private static void EnsureArgumentIsNotNull(object argument, string argumentName)
        {
            if (argument == null)
            {
                var message = String.Format("The parameter {0} must not be null.", argumentName);

                throw new ArgumentNullException(argumentName, message);
            }
        }

        private static void EnsureValidMessageData(byte[] messageData)
        {
            if (messageData == null)
            {
                var message = String.Format("The parameter {0} must not be null.", "messageData");

                throw new ArgumentNullException("messageData", message);
            }

            // An empty payload is allowed; only null or more than 247 bytes are rejected.
            if (messageData.Length > MaximumMessageDataLengthInBytes)
            {
                var message = String.Format("The length of {0} must not exceed {1} (Actual size: {2}", "messageData", MaximumMessageDataLengthInBytes, messageData.Length);

                throw new ArgumentException(message, "messageData");
            }
        }

        private static void EnsureValidMessageLength(byte[] bytes)
        {
            if (bytes.Length < MinimumMessageLengthInBytes || bytes.Length > MaximumMessageLengthInBytes)
            {
                throw new BcpMessageMalformedException(String.Format("The message must have a length between {0} and {1}, but actually has {2}",
                    MinimumMessageLengthInBytes, MaximumMessageLengthInBytes, bytes.Length));
            }

            var frameSizeByteValue = bytes[MessageSizeOfFrameByteIndex];
            // The frame-size byte must equal the total length minus SOF and EOF; for example, 11
            // bytes require the value 9.
            if (bytes.Length - 2 != frameSizeByteValue)
            {
                throw new BcpMessageMalformedException(String.Format("The message contains a different value for the frame-size ({0}) than its actual size {1}",
                    frameSizeByteValue, bytes.Length));
            }
        }

        private static void EnsureValidMessageBounds(byte[] bytes)
        {
            // The start and end markers are checked separately from the length, so a message of
            // the right length with wrong markers is still rejected.
            if (bytes[0] != StartOfFrameValue)
            {
                throw new BcpMessageMalformedException(String.Format("The first byte in the message must mark its beginning with {0:X}, but has the value {1:X}",
                    StartOfFrameValue, bytes[0]));
            }
            if (bytes[bytes.Length - 1] != EndOfFrameValue)
            {
                throw new BcpMessageMalformedException(String.Format("The last byte in the message must mark its ending with {0:X}, but has the value {1:X}",
                    EndOfFrameValue, bytes[bytes.Length - 1]));
            }
        }
        #endregion

        private static BcpMessageAddress GetMessageSourceAddress(byte[] bytes)
        {
            var sourceAddress = bytes[MessageSourceAddressByteIndex].ToAddress();

            // An address byte other than the two known values maps to Unspecified and is rejected.
            if (sourceAddress == BcpMessageAddress.Unspecified)
            {
                throw new BcpMessageMalformedException("The source-address is malformed.");
            }

            return sourceAddress;
        }

        private static BcpMessageAddress GetMessageDestinationAddress(byte[] bytes)
        {
            var destinationAddress = bytes[MessageDestinationAddressByteIndex].ToAddress();

            if (destinationAddress == BcpMessageAddress.Unspecified)
            {
                throw new BcpMessageMalformedException("The destination-address is malformed.");
            }

            return destinationAddress;
        }

        private static BcpMessageControl GetMessageControl(byte[] bytes)
        {
            var controlByte = bytes[MessageControlByteIndex];

            var messageControl = BcpMessageControl.CreateControlWithByte(controlByte);

            // The control byte is rejected if any one of channel, data category or step fails to
            // decode.
            if (messageControl.Channel == BcpMessageControlChannel.Unspecified ||
                    messageControl.DataCategory == BcpMessageControlDataCategory.Unspecified ||
                    messageControl.Step == BcpMessageControlStep.Unspecified)
            {
                throw new BcpMessageMalformedException(String.Format("The message-control is malformed and has a value of {0:X}", controlByte));
            }

            return messageControl;
        }

        private static byte[] GetMessageData(byte[] bytes)
        {
            // The payload length comes from the array length and not from the frame-size byte;
            // EnsureValidMessageLength has already made the two agree.
            var numberOfDataBytes = bytes.Length - MinimumMessageLengthInBytes;

            if (numberOfDataBytes < 0)
            {
                throw new BcpMessageMalformedException(String.Format(
                    "The message is malformed, as the calculation of the payload-length resulted in a negative value ({0})", numberOfDataBytes));
            }
            if (numberOfDataBytes == 0)
            {
                return new byte[0];
            }

            var data = new byte[numberOfDataBytes];

            for (int i = 0; i < numberOfDataBytes; i++)
            {
                data[i] = bytes[MessageDataByteOffset + i];
            }

            return data;
        }

        private static byte[] GetMessageCrc(byte[] messageBytes, int numberOfMessageDataBytes)
        {
            var firstCrcByteIndex = MessageDataByteOffset + numberOfMessageDataBytes;

            //Check if index is valid
            if ((firstCrcByteIndex + MessageCrcLengthInBytes + 1) > messageBytes.Length)
            {
                throw new BcpMessageMalformedException(String.Format(
                    "The message is malformed, as the calculation of the crc-position resulted in a value beyond the message-size ({0}) of {1}",
                    messageBytes.Length, firstCrcByteIndex));
            }

            var crc = new byte[2]
            { 
                messageBytes[firstCrcByteIndex],
                messageBytes[firstCrcByteIndex + 1]
            };

            return crc;
        }

        private static byte[] GetMessageCrc(byte[] messageBytes)
        {
            // This check compares against the frame minimum of 6 and not the message minimum of 8,
            // so 6 or 7 bytes pass here.
            if (messageBytes.Length < MinimumFrameLengthInBytes)
            {
                throw new BcpMessageMalformedException(String.Format(
					"The message is malformed, as its length ({0}) is smaller than the minimum length of messages ({1})", messageBytes.Length, MinimumMessageLengthInBytes));
            }

            var endOfMessageByte = messageBytes[messageBytes.Length - 1];

            if (endOfMessageByte != EndOfFrameValue)
            {
                throw new BcpMessageMalformedException(String.Format(
                    "The message is malformed, as its last byte's value ({0}) is not the correct End-Of-Frame-value ({1})", endOfMessageByte, EndOfFrameValue));
            }

            // The two CRC bytes sit immediately before the final EOF byte.
            var crcStartIndexFromEndOfMessage = messageBytes.Length - 1 - MessageCrcLengthInBytes;

            var crc = new byte[2]
            { 
                messageBytes[crcStartIndexFromEndOfMessage],
                messageBytes[crcStartIndexFromEndOfMessage + 1]
            };

            return crc;
        }

        private static void EnsureCrcCheck(BcpMessage message, byte[] messageBytes)
        {
            // The CRC is recalculated from the raw received bytes, not from re-serializing the
            // parsed message.
            var calculatedCrc = CalculateCrcChecksum(GetBytesForCrcCheck(messageBytes));

            if (!message.Crc.SequenceEqual(calculatedCrc))
            {
                throw new BcpMessageMalformedException(String.Format("The CRC-check failed for the message: included checksum: {0:X}, calculated checksum: {1:X}",
                    BcpBitConverter.ToUInt16(message.Crc, 0), BcpBitConverter.ToUInt16(calculatedCrc, 0)));
            }
        }

        private static byte[] CalculateCrcChecksumForMessage(BcpMessage message)
        {
            // Serializes with the CRC slots left zero; GetBytesForCrcCheck excludes them, so the
            // current Crc value does not affect the result.
            return CalculateCrcChecksumForMessageBytes(message.ToBytes(true));
        }

        private static byte[] CalculateCrcChecksumForMessageBytes(byte[] messageBytes)
        {
            return CalculateCrcChecksum(GetBytesForCrcCheck(messageBytes));
        }

        /// <summary>
        /// The checked range starts at the frame-size byte and excludes SOF, the CRC and EOF. For
        /// an 11-byte message that is bytes 1..7, or 7 bytes.
        /// </summary>
        private static byte[] GetBytesForCrcCheck(byte[] messageBytes)
        {
            const int CrcCheckOverSizeOfFrame = 1;
            const int CrcCheckOverCrcBytes = 2;
            const int CrcCheckOverEndOfFrame = 1;

            var numberOfBytes = messageBytes.Length - (CrcCheckOverSizeOfFrame + CrcCheckOverCrcBytes + CrcCheckOverEndOfFrame);
            var bytesForCrcCheckAfterTrim = new byte[messageBytes.Length - (CrcCheckOverSizeOfFrame + CrcCheckOverCrcBytes + CrcCheckOverEndOfFrame)];
            
            // ignore the first byte (because there is no CRC calculation over the start-of-frame byte)
            const int sourceStartIndex = MessageSizeOfFrameByteIndex;
            
            for (int i = 0; i < numberOfBytes; ++i)
            {
                bytesForCrcCheckAfterTrim[i] = messageBytes[sourceStartIndex + i];
            }
            
            return bytesForCrcCheckAfterTrim;
        }

        private static byte[] CalculateCrcChecksum(byte[] bytes)
        {
            return _crcCalculator.ComputeChecksumBytes(bytes);
        }

        #endregion

        #region Static members

        /// <summary>
        /// A single calculator is shared by all messages; it is created once with a non-zero
        /// initial CRC value.
        /// </summary>
        private static Crc16Ccitt _crcCalculator = new Crc16Ccitt(InitialCrcValue.NonZero1);

        #endregion
    }
}
