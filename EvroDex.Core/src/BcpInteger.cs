using System;
using System.Linq;

namespace EvroDex.Core
{
	/// <summary>
	/// Integer simple data type.
	/// </summary>
	public abstract class BcpInteger<T> : IBcpSimpleDatatype where T : struct
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EvroDex.Core.BcpInteger`1"/> class.
		/// </summary>
		/// <param name="value">Value.</param>
		protected BcpInteger(T value)
		{
			Value = value;
		}

		public abstract Byte[] ConvertToBcpMessageData();

		public abstract BcpInteger<T> Convert(Byte[] value);

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>The value.</value>
		public T Value { get; private set; }

		private int ByteLength
		{
			get
			{
				// The width comes from the runtime type of Value; any other type gives 0, which
				// turns every input into an empty array.
				if (Value is SByte)
					return 1;
				if (Value is Int16)
					return 2;
				if (Value is Int32)
					return 4;
				if (Value is Int64)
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

			// Short input is widened with a two's-complement big-endian pad, so the sign is
			// extended; for example, 0xFF for Int16 becomes 0xFF 0xFF, which is -1.
			if (bytes.Length < ByteLength)
			{
				return Convert(BinaryCalculations.PadTwoComplementBigEndianBytes(bytes, ByteLength));
			}
			else
			{
				// Longer input keeps only its trailing ByteLength bytes; for example, 01 02 03 for
				// Int16 keeps 02 03.
				var trimmedBytes = new byte[ByteLength];
				Array.Copy(bytes, bytes.Length - ByteLength, trimmedBytes, 0, ByteLength);
				return Convert(trimmedBytes);
			}
		}

		/// <summary>
		/// Performs an implicit conversion from <see cref="EvroDex.Core.BcpInteger`1"/> to <typeparamref name="T"/>.
		/// </summary>
		/// <returns>The result of the conversion.</returns>
		/// <param name="value">Value.</param>
		public static implicit operator T(BcpInteger<T> value)
		{
			return value.Value;
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="EvroDex.Core.BcpInteger`1"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="EvroDex.Core.BcpInteger`1"/>.</returns>
		public override string ToString()
		{
			return string.Format("[BcpInteger: Value={0}]", Value);
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
		/// </summary>
		/// <param name="obj">The <see cref="object"/> to compare with the current <see cref="object"/>.</param>
		/// <returns><c>true</c> if the specified <see cref="object"/> is equal to the current
		/// <see cref="object"/>; otherwise, <c>false</c>.</returns>
		public override bool Equals(Object obj)
		{
			// Equality needs the same generic T, so an Int16 and an Int32 wrapper are never equal.
			var otherBcpInteger = obj as BcpInteger<T>;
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
