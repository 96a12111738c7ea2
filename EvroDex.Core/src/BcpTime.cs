/*
 * Converts between a UTC DateTime and the 8-byte BCP time format: four bytes hold whole seconds
 * counted from ReferenceDateValue at ReferenceDate, and four more hold the fraction of a second in
 * BCP units. ConvertToBcpMessageData encodes through BcpUInteger32 and CreateNewValueWithBytes
 * decodes through BcpBitConverter. In both directions BcpConstants.OneTickInBcpFractions scales
 * between .NET ticks and BCP fractions. Implicit operators let DateTime, BcpTime and raw bytes be
 * used in place of one another, and equality compares only the stored DateTime.
 */
using System;

namespace EvroDex.Core
{
    public struct BcpTime : IBcpSimpleDatatype
    {
        /// <summary>
        /// Reference date which is the zero value for the bcp time datatype
        /// </summary>
        private static readonly DateTime ReferenceDate = new DateTime(1984, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// IODD file: Reference date = 2650752000 seconds
        /// </summary>
        private const uint ReferenceDateValue = 2650752000;

        /// <summary>
        /// Table A.8, Octetstring[8]: https://github.com/IO-Link/IODD-Schema/blob/master/TestEnvironment/IoLinkDocumentRules/20939_v110_Sep12_IODD_IoLinkDocument_Rules.pdf
        /// </summary>
        private const int ByteLength = 8;

        /// <summary>
        /// 8 byte array of bytes that represent the reference date
        /// </summary>
        private static readonly byte[] ReferenceDateBytes = new byte[] { 157, 255, 68, 0, 0, 0, 0, 0 };

        /// <summary>
        /// Initializes a new instance of the <see cref="BcpTime"/> struct.
        /// </summary>
        /// <param name="value">Value.</param>
        public BcpTime(DateTime value) : this()
        {
            // Value is always stored in UTC; a Local or Unspecified DateTime is converted by
            // ToUniversalTime, which treats Unspecified as local time.
            Value = value.ToUniversalTime();
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public DateTime Value { get; private set; }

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
            // Handling negative values will be easier with bytes
            if (Value < ReferenceDate)
            {
                // Any time before ReferenceDate, including a default BcpTime whose Value is
                // DateTime.MinValue, encodes as the fixed ReferenceDateBytes; the same static
                // array instance is returned on every call.
                return ReferenceDateBytes;
            }

            var timeSpanToReference = Value - ReferenceDate;
            // Whole seconds since ReferenceDate are offset by ReferenceDateValue; a Value 10.5
            // seconds after ReferenceDate gives 2650752000 + 10 = 2650752010 here, and the 0.5
            // seconds are handled below.
            var numberOfSecondsToRefence = ReferenceDateValue + timeSpanToReference.TotalFullSeconds();

            // First 4 bytes are the seconds
            var bytes = new BcpUInteger32(numberOfSecondsToRefence).ConvertToBcpMessageData();

            // Last 4 bytes are the fraction of a second
            var fractionalSecondTimeSpan = timeSpanToReference.FractionOfASecond();
            // The leftover ticks are scaled to BCP fraction units and rounded to the nearest whole
            // unit, with ties going to even; for the 0.5 second example that is 5,000,000 ticks
            // times OneTickInBcpFractions.
            var fractionalSecondsInBcpRepresentation =
                (uint)Math.Round(
                    (decimal)(fractionalSecondTimeSpan.Ticks)*
                    BcpConstants.OneTickInBcpFractions);

            var remainingBytes = new BcpUInteger32(fractionalSecondsInBcpRepresentation).ConvertToBcpMessageData();
            var data = new byte[ByteLength];

            // Seconds go into bytes 0 to 3 and the fraction into bytes 4 to 7, each in the byte
            // order BcpUInteger32 produces.
            Buffer.BlockCopy(bytes, 0, data, 0, 4);
            Buffer.BlockCopy(remainingBytes, 0, data, 4, 4);

            return data;
        }

        /// <summary>
        /// Creates a new value with the specified value.  This is
        /// slightly repetitive, but will handle casting just fine.
        /// </summary>
        /// <returns>The new value.</returns>
        /// <param name="bytes">Bytes.</param>
        public IBcpSimpleDatatype CreateNewValueWithBytes(byte[] bytes)
        {
            // Input must be exactly ByteLength bytes; null or any other length throws, whereas the
            // implicit byte[] conversion returns null for the same input.
            if (bytes == null)
            {
                throw new ArgumentNullException(nameof(bytes));
            }

            if (bytes.Length != ByteLength)
            {
                throw new ArgumentException(
                    $"{nameof(bytes)} must have a length of at least {ByteLength}, has {bytes.Length}",
                nameof(bytes));
            }

            // Bytes 0 to 3 are read as the seconds count and bytes 4 to 7 as the fraction,
            // mirroring ConvertToBcpMessageData.
            var prefix = BcpBitConverter.ToUInt32(bytes, 0);
            var suffix = BcpBitConverter.ToUInt32(bytes, 4);

            // The fraction is divided back into ticks and rounded, so because each direction
            // rounds, a round trip can differ slightly from the original.
            var shortTimeValue = ((decimal)suffix)/BcpConstants.OneTickInBcpFractions;
            // The uint subtraction removes the ReferenceDateValue offset, so a seconds field of
            // 2650752010 decodes to ReferenceDate plus 10 seconds.
            var longTimeValue = ReferenceDate.AddSeconds(prefix - ReferenceDateValue);

            return new BcpTime(longTimeValue.AddTicks((long)Math.Round(shortTimeValue)));
        }

        /// <summary>
        /// Casts the implicit to a BCPTime
        /// </summary>
        /// <returns>The implicit.</returns>
        /// <param name="value">Value.</param>
        public static implicit operator BcpTime(DateTime value)
        {
            return new BcpTime(value);
        }

        /// <summary>
        /// Default casting implementation to native value.
        /// </summary>
        /// <returns>The implicit.</returns>
        /// <param name="value">Value.</param>
        public static implicit operator DateTime(BcpTime value)
        {
            return value.Value;
        }

        /// <summary>
        /// This is a pass-through cast operator that allows us to short-circuit
        /// the cast of both the byte[] to an object, then to the native value
        /// for the value.
        /// </summary>
        /// <returns>The implicit.</returns>
        /// <param name="value">Value.</param>
        public static implicit operator BcpTime?(byte[] value)
        {
            // Returns null instead of throwing when the array is null or not exactly 8 bytes long.
            if (value != null && value.Length == ByteLength)
            {
                BcpTime val = new BcpTime();

                return (BcpTime)val.CreateNewValueWithBytes(value);
            }

            return null;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="BcpTime"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="BcpTime"/>.</returns>
        public override string ToString()
        {
            return $"[BcpTimeT: Value={Value}, NativeValue={NativeValue}]";
        }

        /// <summary>
        /// Operator ==.
        /// </summary>
        /// <param name="a">The first value.</param>
        /// <param name="b">The second value.</param>
        public static bool operator ==(BcpTime a, BcpTime b)
        {
            return a.Value == b.Value;
        }

        /// <summary>
        /// Operator !=.
        /// </summary>
        /// <param name="a">The first value.</param>
        /// <param name="b">The second value.</param>
        public static bool operator !=(BcpTime a, BcpTime b)
        {
            return a.Value != b.Value;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="BcpTime"/>.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current <see cref="BcpTime"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="BcpTime"/>; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // A raw DateTime is also accepted; DateTime equality compares ticks and ignores Kind,
            // so for the same instant only a UTC DateTime matches the stored UTC value.
            if (obj is DateTime)
            {
                var value = (DateTime)obj;
                return Value == value;
            }
            if (obj is BcpTime)
            {
                return Value == ((BcpTime)obj).Value;
            }
            return false;
        }

        /// <summary>
        /// Serves as a hash function for a <see cref="BcpTime"/> object.
        /// </summary>
        /// <returns>A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.</returns>
        public override int GetHashCode()
        {
            // Hashes the DateTime alone, consistent with Equals and the == operator.
            return Value.GetHashCode();
        }
    }
}
