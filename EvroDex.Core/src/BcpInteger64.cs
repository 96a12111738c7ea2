using System;

namespace EvroDex.Core
{
    /// <summary>
    /// Defines a signed 8-byte value (int64 in M-BUS) in the BCP protocol.
    /// </summary>
    public class BcpInteger64 : BcpInteger<long>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.Core.BcpInteger64"/> class. This is to convert native BCP data to values in this class.
        /// </summary>
        public BcpInteger64() : base(0) { }
    
        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.Core.BcpInteger64"/> class with a value.
        /// </summary>
        /// <param name="value">
        /// The value of the new instance represented as a <see cref="System.Int64"/> type.
        /// </param>
        public BcpInteger64(long value) : base(value) { }
    
        /// <summary>
        /// Converts the datatype to the BCP message-data format.
        /// </summary>
        /// <returns>
        /// The data of the BCP message.
        /// </returns>
        public override byte[] ConvertToBcpMessageData()
        {
            // BcpBitConverter decides the byte order; the result is the eight bytes of Value, and
            // Convert reads them back with the same converter.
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
        public override BcpInteger<long> Convert(byte[] value)
        {
            // Returns null, not an instance holding zero, when the array is null or not exactly
            // eight bytes long.
            return ConvertFromBytes(value);
        }
    
        /// <summary>
        /// Converts a native <seealso cref="System.Int64"/> signed 64-bit integer value to
        /// the BCP protocol datatype <seealso cref="EvroDex.BcpM.BcpInteger"/> with 64-bit size.
        /// </summary>
        /// <param name="value">
        /// The value of the BCP datatype.
        /// </param>
        /// <returns>
        /// The 64-bit integer value.
        /// </returns>
        public static implicit operator BcpInteger64(long value)
        {
            return new BcpInteger64(value);
        }

        /// <summary>
        /// Converts a byte array of eight bytes to a BCP protocol datatype <seealso cref="BcpInteger64"/>.
        /// </summary>
        /// <param name="value">
        /// The byte array value of eight bytes to convert into the BCP datatype.
        /// </param>
        /// <returns>
        /// The datatype instance representing the <paramref name="value">.</paramref>
        /// </returns>
        public static implicit operator BcpInteger64(byte[] value)
        {
            // An implicit conversion that can yield null: a seven- or nine-byte array converts
            // without error, but to null, so callers must check the result.
            return ConvertFromBytes(value);
        }
    
        /// <summary>
        /// Converts an under-dimensioned or over-dimensioned byte array to a value type instance.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        /// <param name="value">
        /// The value represented as byte array.
        /// </param>
        static BcpInteger64 ConvertFromBytes(byte[] value)
        {
            // Only an exact length is accepted; a shorter array is not padded and a longer one is
            // not truncated.
            int bytesLength = 8;
            if (value != null && value.Length == bytesLength)
            {
                return new BcpInteger64(BcpBitConverter.ToInt64(value, 0));
            }
            else
            {
                // Null stands for "not convertible", so zero stays a legal parsed value.
                return null;
            }
        }
    }
}
