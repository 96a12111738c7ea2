/*
 * Converts between a TimeSpan and an 8-byte signed BCP duration, which is the tick count scaled by
 * BcpConstants.OneTickInBcpFractions. Encoding goes through BcpInteger64 and decoding through
 * BcpBitConverter.ToInt64, so negative spans survive the round trip. The implicit operators let
 * TimeSpan, BcpTimeSpan and raw bytes stand in for one another, and equality looks only at the
 * stored TimeSpan.
 */
using System;

namespace EvroDex.Core
{
    public struct BcpTimeSpan : IBcpSimpleDatatype
    {
        /// <summary>
        /// Table A.8, Stringtype[8]
        /// https://github.com/IO-Link/IODD-Schema/blob/master/TestEnvironment/IoLinkDocumentRules/20939_v110_Sep12_IODD_IoLinkDocument_Rules.pdf
        /// </summary>
        private const int ByteLength = 8;

        /// <summary>
        /// Initializes a new instance of the <see cref="BcpTimeSpan"/> struct.
        /// </summary>
        /// <param name="value">Value.</param>
        public BcpTimeSpan(TimeSpan value) : this()
        {
            // Stored unchanged; unlike BcpTime there is no normalisation, and negative values are
            // kept as they are.
            Value = value;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public TimeSpan Value { get; private set; }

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
            // Ticks are widened to decimal so the scaling below keeps its fractional part until
            // the final rounding.
            decimal timeSpanInTicks = (decimal)Value.Ticks;

            // Rounds to the nearest whole BCP unit, with ties going to the even unit as Math.Round
            // does by default; for example, 1 second is 10,000,000 ticks times
            // OneTickInBcpFractions.
            var valueInBcpTime = Math.Round(timeSpanInTicks * BcpConstants.OneTickInBcpFractions);
            // The decimal-to-long cast throws OverflowException if the scaled value falls outside
            // the long range.
            return new BcpInteger64((long)valueInBcpTime).ConvertToBcpMessageData();
        }

        /// <summary>
        /// Creates a new value with the specified value.  This is
        /// slightly repetitive, but will handle casting just fine.
        /// </summary>
        /// <returns>The new value.</returns>
        /// <param name="bytes">Bytes.</param>
        public IBcpSimpleDatatype CreateNewValueWithBytes(byte[] bytes)
        {
            // Input must be exactly ByteLength bytes; null or any other length throws here, while
            // the implicit byte[] conversion returns null for the same input.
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

            // All eight bytes are read as one signed count of BCP units.
            var valueInBcpTime = BcpBitConverter.ToInt64(bytes, 0);
            // Dividing by OneTickInBcpFractions turns BCP units back into ticks, which are rounded
            // to whole ticks before the TimeSpan is built, so encoding and then decoding may shift
            // the value by the rounding in each step.
            var numberFractionTicks = ((decimal)valueInBcpTime / BcpConstants.OneTickInBcpFractions);

            return new BcpTimeSpan(new TimeSpan((long)Math.Round(numberFractionTicks)));
        }

        /// <summary>
        /// Casts the implicit to a BcpTimeSpan
        /// </summary>
        /// <returns>The implicit.</returns>
        /// <param name="value">Value.</param>
        public static implicit operator BcpTimeSpan(TimeSpan value)
        {
            return new BcpTimeSpan(value);
        }

        /// <summary>
        /// Default casting implementation to native value.
        /// </summary>
        /// <returns>The implicit.</returns>
        /// <param name="value">Value.</param>
        public static implicit operator TimeSpan(BcpTimeSpan value)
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
        public static implicit operator BcpTimeSpan?(byte[] value)
        {
            // Null or a length other than 8 yields null rather than an exception.
            if (value != null && value.Length == ByteLength)
            {
                var val = new BcpTimeSpan();

                return (BcpTimeSpan)val.CreateNewValueWithBytes(value);
            }

            return null;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="BcpTimeSpan"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="BcpTimeSpan"/>.</returns>
        public override string ToString()
        {
            return $"[BcpTimeSpan: Value={Value}, NativeValue={NativeValue}]";
        }

        /// <summary>
        /// Operator ==.
        /// </summary>
        /// <param name="a">The first value.</param>
        /// <param name="b">The second value.</param>
        public static bool operator ==(BcpTimeSpan a, BcpTimeSpan b)
        {
            return a.Value == b.Value;
        }

        /// <summary>
        /// Operator !=.
        /// </summary>
        /// <param name="a">The first value.</param>
        /// <param name="b">The second value.</param>
        public static bool operator !=(BcpTimeSpan a, BcpTimeSpan b)
        {
            return a.Value != b.Value;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="BcpTimeSpan"/>.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current <see cref="BcpTimeSpan"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="BcpTimeSpan"/>; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // A raw TimeSpan is accepted too, so a BcpTimeSpan compares equal to the TimeSpan it
            // wraps.
            if (obj is BcpTimeSpan)
            {
                return Value == ((BcpTimeSpan)obj).Value;
            }
            if (obj is TimeSpan)
            {
                var value = (TimeSpan)obj;
                return Value == value;
            }
            return false;
        }

        /// <summary>
        /// Serves as a hash function for a <see cref="BcpTimeSpan"/> object.
        /// </summary>
        /// <returns>A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.</returns>
        public override int GetHashCode()
        {
            // Uses the TimeSpan hash, matching Equals so that equal values hash alike.
            return Value.GetHashCode();
        }
    }
}
