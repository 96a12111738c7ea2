using System;

namespace EvroDex.Core
{
    /// <summary>
    /// Defines an unsigned 8-byte value (int64u in M-BUS) in the BCP protocol.
    /// </summary>
    public class BcpUInteger64 : BcpUInteger<ulong>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.Core.BcpUInteger64"/> class. This is to convert native BCP data to values in this class.
        /// </summary>
        public BcpUInteger64() : base(0) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.Core.BcpUInteger64"/> class with a value.
        /// </summary>
        /// <param name="value">
        /// The value of the new instance represented as a <see cref="System.UInt64"/> type.
        /// </param>
        public BcpUInteger64(ulong value) : base(value) { }

        /// <summary>
        /// Converts the datatype to the BCP message-data format.
        /// </summary>
        /// <returns>
        /// The data of the BCP message.
        /// </returns>
        public override byte[] ConvertToBcpMessageData()
        {
           return BcpBitConverter.GetBytes(Value);
        }

        /// <summary>
        /// Converts the specified 8-byte value into an instance of this datatype class.
        /// </summary>
        /// <returns>
        /// The datatype instance representing the <paramref name="value" />.
        /// </returns>
        /// <param name="value">
        /// The value of this datatype instance in bytes.
        /// </param>
        public override BcpUInteger<ulong> Convert(byte[] value)
        {
            return ConvertFromBytes(value);
        }
    
        /// <summary>
        /// Converts a native <seealso cref="System.UInt64"/> unsigned 64-bit integer value to
        /// the BCP protocol datatype <seealso cref="EvroDex.BcpM.BcpUInteger"/> with 64-bit size.
        /// </summary>
        /// <param name="value">
        /// The value of the BCP datatype.
        /// </param>
        /// <returns>
        /// The 64-bit integer value.
        /// </returns>
        public static implicit operator BcpUInteger64(ulong value)
        {
            return new BcpUInteger64(value);
        }
    
        /// <summary>
        /// Converts a byte array of eight bytes to a BCP protocol datatype <seealso cref="EvroDex.BcpM.BcpUInteger"/> with 64-bit size.
        /// </summary>
        /// <param name="value">
        /// The byte array value of eight bytes to convert into the BCP datatype.
        /// </param>
        /// <returns>
        /// The datatype instance representing the <paramref name="value" />.
        /// </returns>
        public static implicit operator BcpUInteger64(byte[] value)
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
        private static BcpUInteger64 ConvertFromBytes(byte[] value)
        {
            var bytesLength = 8;
            if (value != null && value.Length == bytesLength)
            {                    
                return new BcpUInteger64(BcpBitConverter.ToUInt64(value, 0));
            }
            else
            {
                return null;
            }
        }
    }
}
