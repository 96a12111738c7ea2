using System;

namespace EvroDex.Core
{
    /// <summary>
    /// Defines an unsigned 4-byte value (int32u in M-BUS) in the BCP protocol.
    /// </summary>
    public class BcpUInteger32 : BcpUInteger<uint>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.Core.BcpUInteger32"/> class. This is to convert native BCP data to values in this class.
        /// </summary>
        public BcpUInteger32() : base(0) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.Core.BcpUInteger32"/> class with a value.
        /// </summary>
        /// <param name="value">
        /// The value of the new instance represented as a <see cref="System.UInt32"/> type.
        /// </param>
        public BcpUInteger32(uint value) : base(value) { }
    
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
        /// Converts the specified 4-byte value into an instance of this datatype class.
        /// </summary>
        /// <returns>
        /// The datatype instance representing the <paramref name="value" />.
        /// </returns>
        /// <param name="value">
        /// The value of this datatype instance in bytes.
        /// </param>
        public override BcpUInteger<uint> Convert(byte[] value)
        {
            return ConvertFromBytes(value);
        }
    
        /// <summary>
        /// Converts a native <seealso cref="System.UInt32"/> unsigned 32-bit integer value to
        /// the BCP protocol datatype <seealso cref="EvroDex.BcpM.BcpUInteger"/> with 32-bit size.
        /// </summary>
        /// <param name="value">
        /// The value of the BCP datatype.
        /// </param>
        /// <returns>
        /// The 32-bit integer value.
        /// </returns>
        public static implicit operator BcpUInteger32(uint value)
        {
            return new BcpUInteger32(value);
        }

        /// <summary>
        /// Converts a byte array of four bytes to a BCP protocol datatype <seealso cref="EvroDex.BcpM.BcpUInteger"/> with 32-bit size.
        /// </summary>
        /// <param name="value">
        /// The byte array value of four bytes to convert into the BCP datatype.
        /// </param>
        /// <returns>
        /// The datatype instance representing the <paramref name="value" />.
        /// </returns>
        public static implicit operator BcpUInteger32(byte[] value)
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
        static BcpUInteger32 ConvertFromBytes(byte[] value)
        {
            var bytesLength = 4;
            if (value != null && value.Length == bytesLength)
            {            
                return new BcpUInteger32(BcpBitConverter.ToUInt32(value, 0));
            }
            else
            {
                return null;
            }
        }
    }
}
