using System;

namespace EvroDex.Core
{
    /// <summary>
    /// Defines a signed 8-bit sized value (int8 in M-BUS) in the BCP protocol.
    /// </summary>
    public class BcpInteger8 : BcpInteger<sbyte>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.Core.BcpInteger8"/> class. This is to convert native BCP data to values in this class.
        /// </summary>
        public BcpInteger8() : base(0) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.Core.BcpInteger8"/> class, based on an 8-bit signed integer.
        /// </summary>
        /// <param name="value">The BCP integer value represented as a <see cref="System.SByte"/> type.</param>
        public BcpInteger8(sbyte value) : base(value) { }

        #region BCP Conversion Methods


        /// <summary>
        /// Converts the datatype to the BCP message-data format.
        /// </summary>
        /// <returns>The data of the BCP message.</returns>
        public override byte[] ConvertToBcpMessageData()
        {
            // unchecked keeps the bit pattern: -1 is sent as 0xFF and -128 as 0x80, with no
            // overflow exception.
            return new byte[] {  unchecked((byte)Value) };
        }
    
        /// <summary>
        /// Converts the datatype to the BCP message-data format.
        /// </summary>
        /// <returns>The data the BCP message.</returns>
        public override BcpInteger<sbyte> Convert(byte[] value)
        {
            // Yields null for a null array or one whose length is not exactly one byte.
            return ConvertFromBytes(value);
        }
        #endregion


        /// <summary>
        /// Converts a native <seealso cref="System.SByte"/> signed 8-bit integer value to
        /// the BCP protocol datatype <seealso cref="EvroDex.BcpM.BcpInteger"/> with 8-bit size.
        /// </summary>
        /// <param name="value">The value of the BCP datatype.</param>
        /// <returns>The 8-bit integer value.</returns>
        public static implicit operator BcpInteger8(sbyte value)
        {
            return new BcpInteger8(value);
        }

        /// <summary>
        /// Converts a byte array of one byte to a BCP protocol datatype <seealso cref="EvroDex.BcpM.BcpInteger"/> with 8-bit size.
        /// </summary>
        /// <param name="value">The byte array value of one byte to convert into the BCP datatype.</param>
        /// <returns>The datatype instance having the byte array value.</returns>
        public static implicit operator BcpInteger8(byte[] value)
        {
            // An implicit conversion that can yield null; an empty or two-byte array gives null
            // rather than zero.
            return ConvertFromBytes(value);
        }
    
        /// <summary>
        /// Converts an under-dimensioned or over-dimensioned byte array to a value type instance.
        /// </summary>
        /// <returns>The instance.</returns>
        /// <param name="value">Value.</param>
        static BcpInteger8 ConvertFromBytes(byte[] value)
        {
            int bytesLength = 1;
            if (value != null && value.Length == bytesLength)
            {            
                // Reverses the unchecked cast used when sending, so 0xFF reads back as -1 and 0x80
                // as -128.
                return new BcpInteger8(unchecked((sbyte)value[0]));
            }
            else
            {
                // Null marks input of the wrong length, so zero stays a legal parsed value.
                return null;
            }
        }
    }
}
