using System;

namespace EvroDex.Core
{
    /// <summary>
    /// Defines an unsigned 1-byte value (int8u in M-BUS) in the BCP protocol.
    /// </summary>
    public class BcpUInteger8 : BcpUInteger<byte>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.Core.BcpUInteger8"/> class. This is to convert native BCP data to values in this class.
        /// </summary>
        public BcpUInteger8() : base(0) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.Core.BcpUInteger8"/> class with a value.
        /// </summary>
        /// <param name="value">
        /// The value of the new instance represented as a <see cref="System.Byte"/> type.
        /// </param>
        public BcpUInteger8(byte value) : base(value) { }
    
        /// <summary>
        /// Converts the datatype to the BCP message-data format.
        /// </summary>
        /// <returns>
        /// The data of the BCP message.
        /// </returns>
        public override byte[] ConvertToBcpMessageData()
        {
            return new byte[] {  Value };
        }

        /// <summary>
        /// Converts the specified 1-byte value into an instance of this datatype class.
        /// </summary>
        /// <returns>
        /// The datatype instance representing the <paramref name="value" />.
        /// </returns>
        /// <param name="value">
        /// The value of this datatype instance in bytes.
        /// </param>
        public override BcpUInteger<byte> Convert(byte[] value)
        {
            return ConvertFromBytes(value);
        }
    
        /// <summary>
        /// Converts a native <seealso cref="System.Byte"/> unsigned 8-bit integer value to
        /// the BCP protocol datatype <seealso cref="EvroDex.BcpM.BcpUInteger"/> with 8-bit size.
        /// </summary>
        /// <param name="value">
        /// The value of the BCP datatype.
        /// </param>
        /// <returns>
        /// The 8-bit integer value.
        /// </returns>
        public static implicit operator BcpUInteger8(byte value)
        {
            return new BcpUInteger8(value);
        }
    
        /// <summary>
        /// Converts a byte array of one byte to a BCP protocol datatype <seealso cref="EvroDex.BcpM.BcpUInteger"/> with 8-bit size.
        /// </summary>
        /// <param name="value">
        /// The byte array value of one byte to convert into the BCP datatype.
        /// </param>
        /// <returns>
        /// The datatype instance representing the <paramref name="value" />.
        /// </returns>
        public static implicit operator BcpUInteger8(byte[] value)
        {
            return ConvertFromBytes(value);
        }
    
        /// <summary>
        /// Converts an under-dimensioned or over-dimensioned byte array to a value type instance.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        /// <param name="value">
        /// The value.
        /// </param>
        private static BcpUInteger8 ConvertFromBytes(byte[] value)
        {
            var bytesLength = 1;
            if (value != null && value.Length == bytesLength)
            {
            
                return new BcpUInteger8(value[0]);
            }
            else
            {
                return null;
            }
        }
    }
}
