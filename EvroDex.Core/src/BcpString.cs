using System;

using MvvmCross.Platform; 

namespace EvroDex.Core
{
    /// <summary>
    /// Defines a string datatype, datatype for sequences of byte within a BCP message (msg) (string in M-Bus).
    /// </summary>
    /// <remarks>
    /// International characters and diacritics (e.g. certain accent marks) may not be supported
    /// depending on the selected string encoding.
    /// </remarks>
    public struct BcpString : IBcpSimpleDatatype
    {
        /// <summary>
        /// Defines the maximum length of a message-data in Bytes.
        /// </summary>
        private const byte MaxBcpMessageDataLengthInBytes = 232;

        #region BCP datatype specific functionality
        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.BcpM.BcpString"/> struct.
        /// </summary>
        /// <param name="value">The string value.</param>
        /// <param name="encoding">The string encoding.</param>
        public BcpString(string value, BcpStringEncoding encoding = BcpStringEncoding.UTF8)
        {
            // A null string becomes empty, so Value is never null, and NativeValue and
            // ConvertToBcpMessageData can call into it.
            Value = value ??  string.Empty;
            Encoding = encoding;
            FixedLengthRestriction = false;
            // Without a fixed length, this field holds the 232-byte cap instead of 0, although it
            // is not used as a length unless FixedLengthRestriction is true.
            FixedLengthInBytes = MaxBcpMessageDataLengthInBytes;
        
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.BcpM.BcpString"/> struct.
        /// </summary>
        /// <param name="value">The string value.</param>
        /// <param name="fixedLengthInBytes">The string length in bytes.</param>
        /// <param name="encoding">The string encoding.</param>
        public BcpString(string value, byte fixedLengthInBytes, BcpStringEncoding encoding = BcpStringEncoding.UTF8)
        {
            Value = value ??  string.Empty;
            Encoding = encoding;
            FixedLengthRestriction = true;
            // The fixed length is capped at 232; asking for 250 gives 232.
            FixedLengthInBytes = Math.Min(fixedLengthInBytes, MaxBcpMessageDataLengthInBytes);
        }    

        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.BcpM.BcpString"/> struct.
        /// </summary>
        /// <param name="value">The byte array. A byte array containing ASCII bytes.</param>
        /// <param name="encoding">The string encoding.</param>
        public BcpString(byte[] value,byte fixedLengthInBytes=0, BcpStringEncoding encoding = BcpStringEncoding.UTF8)
        {
            // A length of 0 means "no fixed length"; any value above 0 turns on the restriction.
            FixedLengthRestriction = (fixedLengthInBytes > 0); 
            Encoding = encoding;
            FixedLengthInBytes =  Math.Min(fixedLengthInBytes, MaxBcpMessageDataLengthInBytes);

            // Encoding has to be assigned before this line, because the conversion uses the
            // Encoding property.
            Value = Encoding.ConvertFromBytes(value);
        }


        /// <summary>
        /// Gets the value represented by a string.
        /// </summary>
        /// <value>The value represented as a <see cref="System.String"/>.</value>
        public string Value { get; private set; }

        /// <summary>
        /// Gets the encoding of the <see cref="EvroDex.Core.BcpString.Value"/> property.
        /// </summary>
        /// <value>The encoding as a <see cref="EvroDex.Core.BcpStringEncoding"/> value.</value>
        public BcpStringEncoding Encoding { get; private set; }

        /// <summary>
        /// Gets the fixed length restriction in bytes or 0 if not applicable.
        /// </summary>
        /// <value>The fixed length restriction in bytes.</value>
        public byte FixedLengthInBytes { get; private set; }

        #endregion
    
        #region IBcpDatatype implementation
    
        /// <summary>
        /// Gets a value indicating whether this instance has a fixed length restriction. 
        /// </summary>
        public bool FixedLengthRestriction { get; private set; }
    
        /// <summary>
        /// Gets the value of the datatype. The value of a string type is the string itself.
        /// </summary>
        public object NativeValue { get { return Value.TrimEnd('\0'); } }
    
        /// <summary>
        /// Converts the datatype to the BCP message-data format.
        /// </summary>
        /// <returns>The data the BCP message.</returns>
        public byte[] ConvertToBcpMessageData()
        {
            // Convert the string to bytes according to the selected encoding.
            var bytes = Encoding.ConvertToBytes(Value);

            // Create an exact empty byte array containing 0s that can contain all chars.
            var messageDataBytes = new byte[(FixedLengthRestriction ? FixedLengthInBytes : (byte)Math.Min(bytes.Length, MaxBcpMessageDataLengthInBytes))]; // This guarantees the array is filled with 0s.

            // Bytes that do not fit are cut off, which can split a multi-byte UTF-8 character. A
            // short string is padded with zeros up to the fixed length; NativeValue trims those
            // zeros when the bytes are read back.
            if (bytes.Length < messageDataBytes.Length)    
            {            
                // If the bytes of the string are not enough to fill the entire message length, just copy the few into it.
                Buffer.BlockCopy(bytes, 0, messageDataBytes, 0, bytes.Length);
            }
            else
            {
                // If the bytes of the string are too many to fill the entire message length, just copy the ones that fit it.                    
                Buffer.BlockCopy(bytes, 0, messageDataBytes, 0, messageDataBytes.Length);
            }
    
            // Without a fixed length, the result is exactly the encoded size but never more than
            // 232 bytes. An empty string gives an empty array.
            return messageDataBytes;
        }
    
        /// <summary>
        /// Creates a new instance of a <see cref="EvroDex.Core.BcpString"/> with the value
        /// contained in the byte array <paramref name="bytes"/>.
        /// </summary>
        /// <returns>The new value.<see cref="EvroDex.Core.BcpString"/></returns>
        /// <param name="bytes">The value represented as byte array. Bytes will be converted according to <see cref="Encoding"/>.</param>
        public IBcpSimpleDatatype CreateNewValueWithBytes(byte[] bytes)
        {
            // Keeps this instance's fixed length and encoding, so a value read back is encoded the
            // same way when it is written again.
            return new BcpString(bytes, FixedLengthRestriction ? FixedLengthInBytes : (byte)0, 
                                 Encoding /* this guarantees the same encoding as the file currently instantiated */);
        }
        #endregion
    
        #region value conversion implicit operators
        /// <summary>
        /// Converts a native <see cref="System.String"/> value to the BCP protocol datatype <see cref="BcpString"/> with UTF-8 encoding.
        /// </summary>
        /// <param name="value">The value of the BCP datatype.</param>
        /// <returns>The string value.</returns>
        public static implicit operator BcpString(string value)
        {
            // Always uses UTF-8 with no fixed length.
            return new BcpString(value);
        }
    
        /// <summary>
        /// Converts a string value in the BCP protocol datatype <see cref="BcpString"/> to its 
        /// native datatype value <see cref="System.String"/>.
        /// </summary>
        /// <param name="value">The value of the BCP datatype.</param>
        /// <returns>The string value.</returns>
        public static implicit operator string(BcpString value)
        {
            return value.Value;
        }
        #endregion

        /// <summary>
        /// Specifies the encoding type to use when a string is converted to its byte representation and back.
        /// </summary>
        public enum BcpStringEncoding
        {
            /// <summary>
            /// Specifies UTF-8 encoding for string BCP message data.
            /// </summary>
            UTF8 = 0,
            
            /// <summary>
            /// Specified US-ASCII encoding for string BCP message data.
            /// </summary>
            USASCII = 1,
        }
    }

    /// <summary>
    /// Both methods look up IEncodingService through the MvvmCross container on every call, so that
    /// service must be registered before any BcpString is converted.
    /// </summary>
    public static class BcpStringEncodingExtensionMethods
    {
        public static byte[] ConvertToBytes(this BcpString.BcpStringEncoding encoding, string value)
        {
            // The encoding comes from IEncodingService; the second argument is always false here.
            return Mvx.Resolve<IEncodingService>().GetEncoding(encoding, false).GetBytes(value);
        }

        public static string ConvertFromBytes(this BcpString.BcpStringEncoding encoding, byte[] value)
        {
            var encodingService = Mvx.Resolve<IEncodingService>();
            var stringEncoding = encodingService.GetEncoding(encoding, false);

            // Unlike ConvertToBytes, which gets a non-null string from the constructors, this
            // reads value.Length, so the byte array passed in must not be null.
            return stringEncoding.GetString(value, 0, value.Length);
        }
    }
}
