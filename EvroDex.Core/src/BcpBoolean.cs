/*
 * Wraps a bool as a one-byte protocol value. It can be built from a bool, a single byte or a
 * one-byte array, and BcpBitConverter turns it back into message bytes. CreateNewValueWithBytes
 * reads only the first byte and passes it through the byte conversion. The byte-array conversion
 * instead goes through BcpBitConverter.ToBoolean and yields null unless the array is exactly one
 * byte long. Equality and hashing depend only on Value.
 */
using System;

namespace EvroDex.Core
{
	/// ****************************** Struct BcpBoolean *******************************************
	/// 
	/// A BcpType which holds a boolean value.
	/// 
	public struct BcpBoolean : IBcpSimpleDatatype
	{
		private const int ByteLength = 1;
		
		/// <summary>
		/// Chaining to this() zero-initialises the struct, so the auto-property setter can be
		/// called inside the constructor.
		/// </summary>
		public BcpBoolean(bool value) : this()
		{
			Value = value;
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>The value.</value>
		public bool Value {
			get;
			private set;
		}

		#region IBcpSimpleDatatype implementation

		public object NativeValue
		{
			get {
				return Value;
			}
		}
		
		public IBcpSimpleDatatype CreateNewValueWithBytes(byte[] bytes)
		{
			if(bytes == null) {
				throw new ArgumentNullException("bytes");
			}
			
			if(bytes.Length == 0) {
				throw new ArgumentException(string.Format("{0} must have a length of at least {1}, has 0",
				                                          "bytes",
				                                          ByteLength),
				                            "bytes");
			}
			// The cast uses the byte operator, so any nonzero first byte gives true and zero gives
			// false. Bytes after the first are ignored, so { 0x02, 0xFF } yields true.
			return (BcpBoolean)bytes[0];
		}

		#endregion
		#region IBcpMessageDataConvertible implementation

		public byte[] ConvertToBcpMessageData()
		{
			return BcpBitConverter.GetBytes(Value);	
		}

		#endregion

		#region type converter

		// we want implicit conversion for common types to/from bool
		public static implicit operator BcpBoolean(bool value)
		{
			return new BcpBoolean(value);
		}
		
		public static implicit operator bool(BcpBoolean value)
		{
			return value.Value;
		}
		
		// conversion to/from BCP types
		public static implicit operator BcpBoolean(byte value)
		{
			return new BcpBoolean(value > 0);
		}

		public static implicit operator BcpBoolean? (byte[] value) {
			// Only an array of exactly one byte converts. A null, empty or longer array gives null
			// instead of throwing.
			if (value != null && (value.Length == ByteLength)) {
				bool convertedValue = BcpBitConverter.ToBoolean(value, 0);
				return new BcpBoolean(convertedValue);
			}
			return null;
		}
		#endregion

		#region value semantics overrides
		
		public override string ToString ()
		{
			return string.Format ("[BcpBoolean: Value={0}]", Value.ToString());
		}
		
		// see http://msdn.microsoft.com/en-us/library/bsc2ak47%28v=vs.80%29.aspx
		// '==' and '!=' operators
		public static bool operator == (BcpBoolean a, BcpBoolean b) {
			return (a.Value == b.Value);
		}
		public static bool operator != (BcpBoolean a, BcpBoolean b) {
			return !(a.Value == b.Value);
		}
		
		public override bool Equals(object obj)
		{
			if (obj is BcpBoolean) {
				var bcpBool = (BcpBoolean)obj;
				return (Value == bcpBool.Value);
			}
			return false;
		}
		
		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}
		
		#endregion
	}
	/// ************************ End of Struct BcpBoolean *************************************
}
