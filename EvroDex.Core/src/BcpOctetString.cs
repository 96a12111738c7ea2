/*
 * Holds a BCP octet string both as raw bytes and as matching uppercase two-digit hex strings,
 * built either from hex text or from bytes. The bytes are the wire form that
 * ConvertToBcpMessageData returns, while the hex list is the native value shown to callers.
 * Equality and hashing look only at the bytes.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace EvroDex.Core
{
	public struct BcpOctetString : IBcpSimpleDatatype
	{
		/// <summary>
		/// The max byte length an octetstring can have, depending on if the paramter is simple or complex.
		/// If simple: Max 232 octets
		/// </summary>
		private const int MaxByteLength = 232;

		/// <summary>
		/// Initializes a new instance of the <see cref="BcpOctetString"/> struct.
		/// </summary>
		/// <param name="singleByteHexStrings">Single byte hex strings.</param>
		public BcpOctetString(IList<string> singleByteHexStrings) : this()
		{
			// A null list yields an empty octet string rather than an exception.
			if (singleByteHexStrings == null)
			{
				Value = new List<string>();
				ByteValue = new byte[0];
				return;
			}

			// Entries past MaxByteLength are dropped, so a 300-entry list keeps only the first
			// 232.
			var numberOfBytes = Math.Min(singleByteHexStrings.Count, MaxByteLength);

			ByteValue = new byte[numberOfBytes];
			Value = new List<string>(numberOfBytes);
			for (int i = 0; i < numberOfBytes; i++)
			{
				var singleByteHexString = singleByteHexStrings[i];
				// Only entries of exactly two characters are parsed; anything else, or text that
				// is not valid hex, becomes byte 0, so "7" and "zz" both store 0.
				if (singleByteHexString.Length == 2)
				{
					try
					{
						ByteValue[i] = Convert.ToByte(singleByteHexString, 16);
					}
					catch
					{
						ByteValue[i] = 0;
					}
				}
				else
				{
					ByteValue[i] = 0;
				}
				// Value is rebuilt from the parsed byte rather than copied from the input, so "ab"
				// is stored as "AB" and invalid entries as "00".
				Value.Add(string.Format("{0:X2}", ByteValue[i]));
			}
		}

		public BcpOctetString(byte[] bytes) : this()
		{
			Value = bytes.ToSingleByteHexStringList();
			ByteValue = bytes ?? new byte[0];
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>The value.</value>
		public IList<string> Value { get; private set; }

		/// <summary>
		/// Gets the byte value.
		/// </summary>
		/// <value>The byte value.</value>
		public byte[] ByteValue { get; private set; }

		/// <summary>
		/// Gets the .Net native value of the object.
		/// </summary>
		/// <value>The native value.</value>
		public object NativeValue { get { return Value; } }

		/// <summary>
		/// Converts to BCP message data.
		/// </summary>
		/// <returns>The to BCP message data.</returns>
		public byte[] ConvertToBcpMessageData()
		{
			// Returns the stored array itself, so changing the result changes this value.
			return ByteValue;
		}

		/// <summary>
		/// Creates a new value with the specified value.  This is
		/// slightly repetitive, but will handle casting just fine.
		/// </summary>
		/// <returns>The new value.</returns>
		/// <param name="bytes">Bytes.</param>
		public IBcpSimpleDatatype CreateNewValueWithBytes(byte[] bytes)
		{
			return new BcpOctetString { Value = bytes.ToSingleByteHexStringList(), ByteValue = bytes };
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="BcpOctetString"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="BcpOctetString"/>.</returns>
		public override string ToString()
		{
			return $"[BcpOctetString: {BitConverter.ToString(ByteValue)}]";
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="BcpOctetString"/>.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with the current <see cref="BcpOctetString"/>.</param>
		/// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to the current
		/// <see cref="BcpOctetString"/>; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj)
		{
			if (obj is BcpOctetString)
			{
				var value = (BcpOctetString)obj;
				// Compares byte contents element by element, so instances built from "0a" and "0A"
				// are equal.
				return ByteValue.SequenceEqual(value.ByteValue);
			}
			return false;
		}

		/// <summary>
		/// Serves as a hash function for a <see cref="BcpOctetString"/> object.
		/// </summary>
		/// <returns>A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.</returns>
		public override int GetHashCode()
		{
			var hash = 17;
			// Folds each byte in as hash*31+byte from a seed of 17, wrapping on overflow; for
			// bytes {1,2} this gives 17*31+1=528, then 528*31+2=16370.
			foreach (var singleByte in ByteValue)
			{
				hash = unchecked(hash * 31 + singleByte);
			}
			return hash;
		}
	}
}
