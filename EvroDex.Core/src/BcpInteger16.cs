using System;

namespace EvroDex.Core
{
	/// ***************************** Class BcpInteger16 ***********************************
	/// 
	/// a BcpType which holds a short (16bit integer) as value.
	/// New instances of it are immutable.
	/// 
	public class BcpInteger16 : BcpInteger<short>
	{
		public BcpInteger16() : base(0) {}
		
		public BcpInteger16(short value) : base(value) {}

		public override byte[] ConvertToBcpMessageData()
		{
			return BcpBitConverter.GetBytes(Value);
		}
		
		public override BcpInteger<short> Convert(byte[] value) {
			return ConvertFromBytes(value);
		}
		#region type conversion
		// implicit conversion
		public static implicit operator BcpInteger16(short value)
		{
			return new BcpInteger16(value);
		}

		public static implicit operator BcpInteger16(byte[] value)
		{
			return ConvertFromBytes(value);
		}

		/// <summary>
		/// Returns null for a null array or any length other than two bytes, so implicit
		/// conversions from byte[] can produce a null BcpInteger16.
		/// </summary>
		private static BcpInteger16 ConvertFromBytes(byte[] value) {
			if (value != null && (value.Length == 2)) {
				short convertedValue = BcpBitConverter.ToInt16(value, 0);
				return new BcpInteger16(convertedValue);
			}
			return null;
		}
		#endregion
	}
	/// ************************ End of Class BcpInteger16 *******************************
}
