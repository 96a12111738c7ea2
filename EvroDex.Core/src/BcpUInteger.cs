using System;

namespace EvroDex.Core
{
    /// <summary>
    /// Unsigned integer simple data type.
    /// </summary>
    public abstract class BcpUInteger<T> : IBcpSimpleDatatype where T : struct
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EvroDex.Core.BcpUInteger`1"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        protected BcpUInteger(T value)
        {
            Value = value;
        }
        
        public abstract Byte[] ConvertToBcpMessageData();
        
        public abstract BcpUInteger<T> Convert(Byte[] value);

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public T Value { get; private set; }

        private int ByteLength
        {
            get
            {
                // The width comes from the runtime type of Value; any other type gives 0.
                if (Value is Byte)
                    return 1;
                if (Value is UInt16)
                    return 2;
                if (Value is UInt32)
                    return 4;
                if (Value is UInt64)
                    return 8;
                return 0;
            }
        }

        public object NativeValue
        {
            get
            {
                return Value;
            }
        }

        public IBcpSimpleDatatype CreateNewValueWithBytes(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }

            if (bytes.Length < ByteLength)
            {
                // Short input is zero-padded on the left, as for unsigned big-endian data; for
                // example, 0x05 for UInt16 becomes 0x00 0x05.
                Byte[] paddedBytes = new byte[ByteLength];
                Array.Copy(bytes, 0, paddedBytes, ByteLength - bytes.Length, bytes.Length);
                return Convert(paddedBytes);
            }
            // Longer input keeps its trailing ByteLength bytes, the low-order ones of big-endian data.
            var trimmedBytes = new byte[ByteLength];
            Array.Copy(bytes, bytes.Length - ByteLength, trimmedBytes, 0, ByteLength);
            return Convert(trimmedBytes);
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="EvroDex.Core.BcpUInteger`1"/> to <typeparamref name="T"/>.
        /// </summary>
        /// <returns>The result of the conversion.</returns>
        /// <param name="value">Value.</param>
        public static implicit operator T(BcpUInteger<T> value)
        {
            return value.Value;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="EvroDex.Core.BcpUInteger`1"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="EvroDex.Core.BcpUInteger`1"/>.</returns>
        public override string ToString()
        {
            return string.Format("[BcpUInteger: Value={0}]", Value);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with the current <see cref="object"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="object"/> is equal to the current
        /// <see cref="object"/>; otherwise, <c>false</c>.</returns>
        public override bool Equals(Object obj)
        {
            var otherBcpInteger = obj as BcpUInteger<T>;
            if (otherBcpInteger != null)
            {
                return this.Value.Equals(otherBcpInteger.Value);
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a <see cref="object"/> type.
        /// </summary>
        /// <returns>A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.</returns>
        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }
}
