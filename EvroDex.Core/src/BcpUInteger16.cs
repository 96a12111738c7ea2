namespace EvroDex.Core
{
  /// <summary>
  /// Defines an unsigned 2-byte value (int16u in M-BUS) in the BCP protocol.
  /// </summary>
  public class BcpUInteger16 : BcpUInteger<ushort>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="EvroDex.Core.BcpUInteger16"/> class. This is to convert native BCP data to values in this class.
    /// </summary>
    public BcpUInteger16() : base(0) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="EvroDex.Core.BcpUInteger16"/> class with a value.
    /// </summary>
    /// <param name="value">
    /// The value of the new instance represented as a <see cref="System.UInt16"/> type.
    /// </param>
    public BcpUInteger16(ushort value) : base(value) { }
    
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
    /// Converts the specified 2-byte value into an instance of this datatype class.
    /// </summary>
    /// <returns>
    /// The datatype instance representing the <paramref name="value" />.
    /// </returns>
    /// <param name="value">
    /// The value of this datatype instance in bytes.
    /// </param>
    public override BcpUInteger<ushort> Convert(byte[] value)
    {
      return ConvertFromBytes(value);
    }

    /// <summary>
    /// Converts a native <seealso cref="System.UInt16"/> unsigned 16-bit integer value to
    /// the BCP protocol datatype <seealso cref="EvroDex.BcpM.BcpUInteger"/> with 16-bit size.
    /// </summary>
    /// <param name="value">
    /// The value of the BCP datatype.
    /// </param>
    /// <returns>
    /// The 16-bit integer value.
    /// </returns>
    public static implicit operator BcpUInteger16(ushort value)
    {
      return new BcpUInteger16(value);
    }

    /// <summary>
    /// Converts a byte array of two bytes to a BCP protocol datatype <seealso cref="EvroDex.BcpM.BcpUInteger"/> with 16-bit size.
    /// </summary>
    /// <param name="value">
    /// The byte array value of two bytes to convert into the BCP datatype.
    /// </param>
    /// <returns>
    /// The datatype instance representing the <paramref name="value" />.
    /// </returns>
    public static implicit operator BcpUInteger16(byte[] value)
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
    private static BcpUInteger16 ConvertFromBytes(byte[] value)
    {
      var bytesLength = 2;
      if (value != null && value.Length == bytesLength)
      {
        return new BcpUInteger16(BcpBitConverter.ToUInt16(value, 0));
      }
      else
      {
        return null;
      }
    }
  }
}
