using System;

namespace EvroDex.Core
{
	/// ***************************** Class BcpInteger32 ***********************************
	/// 
	/// a BcpType which holds a int (32bit integer) as value.
	/// New instances of it are immutable.
	/// 
	public class BcpInteger32 : BcpInteger<int>
	{
		public BcpInteger32() : base(0) {}
		
		public BcpInteger32(int value) : base(value) {}

		public override byte[] ConvertToBcpMessageData()
		{
			return BcpBitConverter.GetBytes(Value);
		}
		
		public override BcpInteger<int> Convert(byte[] value) {
			return ConvertFromBytes(value);
		}
		
		#region type conversion
		// implicit conversion
		public static implicit operator BcpInteger32(int value)
		{
			return new BcpInteger32(value);
		}

		public static implicit operator BcpInteger32(byte[] value)
		{
			return ConvertFromBytes(value);
		}

		/// <summary>
		/// Returns null for a null array or any length other than four bytes, so implicit
		/// conversions from byte[] can produce a null BcpInteger32.
		/// </summary>
		private static BcpInteger32 ConvertFromBytes(byte[] value) {
			if (value != null && (value.Length == 4)) {
				int convertedValue = BcpBitConverter.ToInt32(value, 0);
				return new BcpInteger32(convertedValue);
			}
			return null;
		}
		#endregion
	}
	/// ************************ End of Class BcpInteger32 *******************************
}
