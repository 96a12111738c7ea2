using System;

namespace EvroDex.Core
{
    /// <summary>
    /// Defines a BCP error response, often obtained from the communication partner.
    /// </summary>
    public struct BcpError : IBcpMessageDataConvertible
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.BcpM.BcpError"/> struct.
        /// </summary>
        /// <param name="code">
        /// The numerical code of the error. This number must be specified in each error BCP message.
        /// </param>
        public BcpError(ushort code)
        {
            // The high byte is CodeBase and the low byte is AdditionalCode; for example 0x0612
            // gives CodeBase 0x06 and AdditionalCode 0x12.
            Code = code;
        }
        #region Properties
    
        /// <summary>
        /// Gets the numerical code of the error. This number must be specified in each error BCP message.
        /// </summary>
        /// <value>
        /// The error code as <see cref="System.UInt16"/>.
        /// </value>
        public ushort Code { get; private set; }
    
        /// <summary>
        /// Gets the  BCP error code base byte, containing the index bit.
        /// </summary>
        public byte CodeBase { get { return (byte)(Code >> 8); } }
    
        /// <summary>
        /// Gets the  BCP error code additional byte, containing the sub-index bit.
        /// </summary>
        public byte AdditionalCode { get { return (byte)Code; } }

        #endregion
    
        #region BCP serialization / deserialization
        /// <summary>
        /// Converts the datatype to the BCP message-data format.
        /// </summary>
        /// <returns>
        /// The data of the BCP message.
        /// </returns>
        public byte[] ConvertToBcpMessageData()
        {
            // Only the two-byte code is sent; the byte order follows BcpBitConverter, just as the
            // response parsers use it when they read codes.
            return BcpBitConverter.GetBytes(Code);
        }
        #endregion
    
        #region value conversion implicit operators
        /// <summary>
        /// Converts from an unsigned 16-bit integer to a <see cref="EvroDex.BcpM.BcpError"/> value.
        /// </summary>
        /// <returns>
        /// The BCP error instance representing the error code.
        /// </returns>
        /// <param name='codeValue'>
        /// The numerical error code.
        /// </param>
        public static implicit operator BcpError(UInt16 codeValue)
        {
            return new BcpError(codeValue);        
        }
        #endregion
        #region Overridden base methods
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="EvroDex.BcpM.BcpError"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents the current <see cref="EvroDex.BcpM.BcpError"/>.
        /// </returns>
        public override string ToString()
        {
            // The code is printed in hexadecimal, so code 4626 appears as "Code=1212".
            return string.Format("[BcpError: Code={0:X}]", Code);
        }
    
        /// <summary>
        /// Equality depends on Code alone, matching Equals and GetHashCode.
        /// </summary>
        public static bool operator ==(BcpError a, BcpError b)
        {
            return a.Code == b.Code;
        }
        
        public static bool operator !=(BcpError a, BcpError b)
        {
            return a.Code != b.Code;
        }
        
        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="BcpError"/>.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with the current <see cref="BcpError"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="object"/> is equal to the current
        /// <see cref="BcpError"/>; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (obj is BcpError)
            {
                var err = (BcpError)obj;
                return Code == err.Code;                
            }
            return false;
        }

        /// <summary>
        /// Serves as a hash function for a <see cref="BcpError"/> object.
        /// </summary>
        /// <returns>A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.</returns>
        public override int GetHashCode()
        {
            // Hashes the code alone, in line with Equals.
            return Code.GetHashCode();
        }
        #endregion
    }

    /// <summary>
    /// Defines the main BCP events that can be provided in the <see cref="EvroDex.Core.BcpConstants.PrimaryIndex.BcpEvent"/>
    /// index.
    /// </summary>
    public struct BcpEvent : IBcpMessageDataConvertible
    {
    
        /// <summary>
        /// Defines th BCP event qualifier details.
        /// </summary>
        public struct Qualifier : IBcpMessageDataConvertible
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="EvroDex.BcpM.BcpEvent.Qualifier"/> struct.
            /// </summary>
            /// <param name="eventMode">BCP event mode.</param>
            /// <param name="eventType">BCP event type.</param>
            /// <param name="eventSource">BCP event source.</param>
            public Qualifier(Mode eventMode, Type eventType, Source eventSource)
            {
                // The enum values occupy separate bit fields (mode 7-6, type 5-4, source 3-0), so
                // one byte holds all three once they are OR-ed together.
                EventMode = eventMode;
                EventType = eventType;
                EventSource = eventSource;
            }
            
            /// <summary>
            /// Defines the mode of a BCP event.
            /// </summary>
            public enum Mode : byte
            {
                /// <summary>
                /// The BCP event is reserved for future use or vendor/product specific use.
                /// </summary>
                /// <remarks>
                /// This also means, this mode is invalid for the protocol.
                /// </remarks>
                Reserved = 0x00,

                /// <summary>
                /// The BCP event is an instantaneous event. Only hardware can sent single shot events.            
                /// </summary>
                SingleShot = 0x40,

                /// <summary>
                /// The BCP event applies until it is cleared.
                /// </summary>
                Disappears = 0x80,

                /// <summary>
                /// This BCP event appears exactly in the moment of reception.
                /// </summary>
                Appears = 0xC0,

                /// <summary>
                /// The BCP event mode is not known.
                /// </summary>
                Unknown = 0xFF,
            } 

            /// <summary>
            /// Defines the type of BCP event.
            /// </summary>
            public enum Type : byte
            {
                /// <summary>
                /// The BCP event type is reserved for future use or vendor/product specific use.
                /// </summary>
                /// <remarks>
                /// This also means, this type is invalid for the protocol.
                /// </remarks>
                Reserved = 0x00,

                /// <summary>
                /// The BCP event communicates a notification to the user.            
                /// </summary>
                Notification = 0x10,

                /// <summary>
                /// The BCP event communicates that a warning was generated.
                /// </summary>
                Warning = 0x20,

                /// <summary>
                /// The BCP event communicates tht an error has occurred.
                /// </summary>
                Error = 0x30,

                /// <summary>
                /// The BCP event type is not known.
                /// </summary>
                Unknown = 0xFF,
            } 

            /// <summary>
            /// Defines the source or origin of the event.
            /// </summary>
            public enum Source : byte
            {
                /// <summary>
                /// The BCP event source is reserved for future use or vendor/product specific use.
                /// </summary>
                /// <remarks>
                /// This also means, this source is invalid for the protocol.
                /// </remarks>
                Reserved = 0x00,

                /// <summary>
                /// The BCP event is created by this device.
                /// </summary>
                BluetoothCommunicationPlatform = 0x01,

                /// <summary>
                /// The BCP event is created an external BCP device connected by bluetooth.   
                /// </summary>
                ExternalBluetoothCommunicationDevice = 0x02,

                /// <summary>
                /// The BCP event is created an external BCP device connected by serial connection.
                /// </summary>
                ExternalSerialCommunicationDevice = 0x03,

                /// <summary>
                /// The BCP event source is not known.
                /// </summary>
                Unknown = 0xFF,
            } 
        
            /// <summary>
            /// Gets a value indicating the mode of a BCP event.
            /// </summary>
            /// <value>
            /// The BCP event mode as <see cref="EvroDex.BcpM.BcpEvent.Qualifier.Mode"/>.
            /// </value>
            public Mode EventMode { get; private set; }
        
            /// <summary>
            /// Gets a value indicating the type of a BCP event.
            /// </summary>
            /// <value>
            /// The BCP event type as <see cref="EvroDex.BcpM.BcpEvent.Qualifier.Type"/>.
            /// </value>
            public Type EventType { get; private set; }

            /// <summary>
            /// Gets a value indicating the source of a BCP event.
            /// </summary>
            /// <value>
            /// The BCP event source as <see cref="EvroDex.BcpM.BcpEvent.Qualifier.Source"/>.
            /// </value>
            public Source EventSource { get; private set; }

            #region BCP serialization / deserialization
            /// <summary>
            /// Converts the datatype to the BCP message-data format.
            /// </summary>
            /// <returns>
            /// The data of the BCP message.
            /// </returns>
            public byte[] ConvertToBcpMessageData()
            {            
                // Uses the implicit byte conversion to pack the qualifier into one byte.
                return new byte[]{ this };
            }
            #endregion

            #region value conversion implicit operators
    
        
            /// <summary>
            /// Converts a <seealso cref="byte"/> value to a <see cref="EvroDex.BcpM.BcpEvent.Qualifier"/> bit value.
            /// </summary>
            /// <returns>
            /// The BCP event qualifier instance.
            /// </returns>
            /// <param name='qualifierByte'>
            /// The qualifier byte value
            /// </param>
            public static implicit operator Qualifier(byte qualifierByte)        
            {
                // 7-6 Mode
                var mode = GetMode(qualifierByte);
            
                // 5-4 Type
                var type = GetType(qualifierByte);
            
                // 3-0 Source
                var source = GetSource(qualifierByte);

                // A bit pattern with no named value in its field decodes to Unknown. Because the
                // enums are byte-backed, a qualifier built from Unknown (0xFF) packs to 0xFF, not
                // to its original bits.
                return new Qualifier(mode, type, source);
            }
        
            /// <summary>
            /// Converts a BCP event qualifier bits into a <seealso cref="byte"/> value.
            /// </summary>
            /// <returns>
            /// The BCP event qualifier byte value.
            /// </returns>
            /// <param name='qualifier'>
            /// The qualifier.
            /// </param>
            public static implicit operator byte(Qualifier qualifier)        
            {
                // Each field sits at its own bit position, so OR-ing combines them; for example
                // Appears 0xC0 | Warning 0x20 | ExternalSerialCommunicationDevice 0x03 = 0xE3.
                return (byte)(((byte)qualifier.EventMode | (byte)qualifier.EventType) | (byte)qualifier.EventSource);
            }

            private const byte   ModeBitMask = 0xC0;
            private static Mode GetMode(byte qualifierByte)
            {
                // The two mode bits can only produce the four named values, so the default case is
                // never reached.
                switch ((byte)(qualifierByte & ModeBitMask))
                {
                    case (byte)Mode.Reserved:
                        return Mode.Reserved;
                    case (byte)Mode.SingleShot:
                        return Mode.SingleShot;
                    case (byte)Mode.Disappears:
                        return Mode.Disappears;
                    case (byte)Mode.Appears:
                        return Mode.Appears;
                    default:
                        return Mode.Unknown;
                }
            }

            private const byte   TypeBitMask = 0x30;
            private static Type GetType(byte qualifierByte)
            {
                // Likewise, the two type bits can only produce the four named values.
                switch ((byte)(qualifierByte & TypeBitMask))
                {
                    case (byte)Type.Reserved:
                        return Type.Reserved;
                    case (byte)Type.Notification:
                        return Type.Notification;
                    case (byte)Type.Warning:
                        return Type.Warning;
                    case (byte)Type.Error:
                        return Type.Error;
                    default:
                        return Type.Unknown;
                }
            }


            private const byte   SourceBitMask = 0x0F;
            private static Source GetSource(byte qualifierByte)
            {
                // The source field has four bits; values 0x04 to 0x0F map to Unknown.
                switch ((byte)(qualifierByte & SourceBitMask))
                {
                    case (byte)Source.Reserved:
                        return Source.Reserved;
                    case (byte)Source.BluetoothCommunicationPlatform:
                        return Source.BluetoothCommunicationPlatform;
                    case (byte)Source.ExternalBluetoothCommunicationDevice:
                        return Source.ExternalBluetoothCommunicationDevice;
                    case (byte)Source.ExternalSerialCommunicationDevice:
                        return Source.ExternalSerialCommunicationDevice;
                    default:
                        return Source.Unknown;
                }
            }



            #endregion
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BcpEvent"/> struct.
        /// </summary>
        /// <param name="eventCode">BCP event code .</param>
        /// <param name="eventQualifier">BCP event qualifier.</param>
        public BcpEvent(ushort eventCode, Qualifier eventQualifier = new Qualifier())
        {
            // By default the qualifier is all zeros, meaning Reserved mode, Reserved type and
            // Reserved source.
            CodeValue = eventCode;
            EventQualifier = eventQualifier;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.BcpM.BcpEvent"/> struct.
        /// </summary>
        /// <param name="codeValue">The code value.in code and additional code format.</param>
        /// <param name="qualifierByte">Qualifier byte.</param>
        public BcpEvent(ushort codeValue, byte qualifierByte)
        {           
            CodeValue = codeValue;
            // Decodes the byte through the implicit Qualifier conversion.
            EventQualifier = qualifierByte;
        }


        /// <summary>
        /// Gets a value indicating the BCP event code including the index bit and additional code bit.
        /// </summary>
        /// <value>
        /// The BCP event code.
        /// </value>
        public ushort CodeValue { get; private set; }    

        /// <summary>
        /// Gets a value indicating the qualifier of a BCP event.
        /// </summary>
        /// <value>
        /// The BCP event qualifier.
        /// </value>
        public Qualifier EventQualifier { get; private set; }

        #region BCP serialization / deserialization
        /// <summary>
        /// Converts the datatype to the BCP message-data format.
        /// </summary>
        /// <returns>
        /// The data of the BCP message.
        /// </returns>
        public byte[] ConvertToBcpMessageData()
        {
            // Writes only the two-byte code; the qualifier is not part of the output.
            return  BcpBitConverter.GetBytes(CodeValue);
        }

        #endregion
        #region Overridden base methods
        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="EvroDex.BcpM.BcpEvent"/>.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="EvroDex.BcpM.BcpEvent"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="Object"/> is equal to the current
        /// <see cref="EvroDex.BcpM.BcpEvent"/>; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (obj is BcpEvent)
            {
                var evt = (BcpEvent)obj;
                // Qualifiers are compared in their packed byte form, so two Unknown fields compare
                // equal whatever bits they were decoded from.
                return (CodeValue == evt.CodeValue && (byte)EventQualifier == (byte)evt.EventQualifier);                
            }
            return false;
        }
        
        /// <summary>
        /// Serves as a hash function for a <see cref="EvroDex.BcpM.BcpEvent"/> object.
        /// </summary>
        /// <returns>A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.</returns>
        public override int GetHashCode()
        {
            // Hashes the code alone; events that are equal always share a code, so this stays
            // consistent with Equals.
            return CodeValue;
        }
        #endregion
    }
}
