/*
 * Wraps a float as a four-byte protocol value, built from a float or a byte array and written back
 * to message bytes through BcpBitConverter. The byte-array conversion demands exactly four bytes
 * and yields null otherwise. For that reason CreateNewValueWithBytes first trims longer input to
 * its first four bytes before converting. Equality and hashing depend only on Value.
 */
using System;

namespace EvroDex.Core
{
	/// ***************************** Struct BcpFloat32 ***********************************
	/// 
	/// a BcpType which holds a float as value.
	/// New instances of it are immutable.
	/// 
	public struct BcpFloat32 : IBcpSimpleDatatype
	{
		private const int ByteLength = 4;
		
		/// <summary>
		/// Chaining to this() zero-initialises the struct, so the auto-property setter may be used
		/// in the constructor.
		/// </summary>
		public BcpFloat32(float value) : this()
		{
			Value = value;
		}
		
		/// <summary>
		/// Gets the datatype value.
		/// </summary>
		/// <value>The datatype value.</value>
		public float Value {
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
			
			if(bytes.Length < ByteLength) {
				throw new ArgumentException(string.Format("{0} must have a length of at least {1}, has {2}",
				                                          "bytes",
				                                          ByteLength,
				                                          bytes.Length),
				                            "bytes");
			}
			// Copying the first four bytes lets a longer buffer through, since the byte-array
			// operator rejects anything but exactly ByteLength bytes. An 8-byte input converts
			// only bytes 0 to 3.
			byte[] temp = new byte[ByteLength];
			Array.Copy(bytes, temp, ByteLength);
			// The cast runs the byte-array operator and then unwraps its nullable result. The
			// result always has a value here because temp is exactly ByteLength long.
			return (BcpFloat32)temp;
		}

		#region IBcpMessageDataConvertible implementation

		public byte[] ConvertToBcpMessageData()
		{
			return BcpBitConverter.GetBytes(Value);
		}

		#endregion

		#endregion

		#region type converter

		// implicit conversion for common types to/from float
		public static implicit operator BcpFloat32(float value)
		{
			return new BcpFloat32(value);
		}
		
		public static implicit operator float(BcpFloat32 value)
		{
			return value.Value;
		}
		
		// conversion from BCP types
		public static implicit operator BcpFloat32? (byte[] value) {
			if (value != null && value.Length == ByteLength) {
				float convertedValue = BcpBitConverter.ToSingle(value, 0);
				return new BcpFloat32(convertedValue);
			}
			return null;
		}
		
		#endregion

		#region value semantics overrides
		
		public override string ToString ()
		{
			return string.Format ("[BcpFloat32: Value={0}]", Value.ToString());
		}
		
		// see http://msdn.microsoft.com/en-us/library/bsc2ak47%28v=vs.80%29.aspx
		// '==' and '!=' operators
		public static bool operator == (BcpFloat32 a, BcpFloat32 b) {
			// Float == is used here, so NaN never equals NaN, and 0 equals -0.
			return (a.Value == b.Value);
		}
		public static bool operator != (BcpFloat32 a, BcpFloat32 b) {
			return !(a.Value == b.Value);
		}
		
		public override bool Equals(object obj)
		{
			if (obj is BcpFloat32) {
				var bcpFloat = (BcpFloat32)obj;
				return (Value == bcpFloat.Value);
			}
			return false;
		}
		
		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}
		
		#endregion
	}
	/// ************************ End of Struct BcpFloat32 *******************************
}
