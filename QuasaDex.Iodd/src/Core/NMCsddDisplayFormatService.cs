/*
 * Converts variable values into display strings and parses user-entered strings back, driven by a
 * DisplayFormatDefinition. CreateStringForValue and TryCreateValueForString dispatch on the
 * datatype to per-type helpers. Numbers honour the Bin, Hex, Dec and Dec.x formats, gradient and
 * offset scaling, and a unit suffix, and the parse helpers undo each of these steps so that a
 * formatted string reads back to its raw value. Two NumberFormatInfo clones of the culture current
 * at construction are shared by all calls; the Dec.x clone has its decimal digits reset before
 * every use. Parse helpers report failure through their bool result, except for the datatypes that
 * throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class NMCsddDisplayFormatService : INMCsddDisplayFormatService
    {
        /// <summary>
        /// Boundary for TimeSpan output: durations shorter than one day omit the day part.
        /// </summary>
        private static readonly TimeSpan OneDay = new TimeSpan(1, 0, 0, 0);

        /// <summary>
        /// Largest unsigned values of 8, 16 and 32 bits. They pick the default binary or hex width
        /// when no bit length is given.
        /// </summary>
        private const ulong PositivePaddingThreshold8Bit = 255ul;
        private const ulong PositivePaddingThreshold16Bit = 65535ul;
        private const ulong PositivePaddingThreshold32Bit = 4294967295ul;

        /// <summary>
        /// Smallest signed values of 8, 16 and 32 bits, used the same way to pick the width for
        /// negative integers.
        /// </summary>
        private const long NegativePaddingThreshold8Bit = -128;
        private const long NegativePaddingThreshold16Bit = -32768;
        private const long NegativePaddingThreshold32Bit = -2147483648;

        private readonly NumberFormatInfo _floatFormat;
        private readonly NumberFormatInfo _floatFormatVariableDecimalPlaces;

        public NMCsddDisplayFormatService()
        {
            // Cloned to get a writable copy, so setting NumberDecimalDigits leaves the culture's
            // own format untouched. The culture is fixed at the moment the service is created.
            _floatFormat = CultureInfo.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
            _floatFormat.NumberDecimalDigits = 9;
            _floatFormatVariableDecimalPlaces = CultureInfo.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
        }

        /// <summary>
        /// A given bitLength fixes the width of Bin and Hex output; without it, the smallest of 8,
        /// 16, 32 or 64 bits that holds the value is used. Integer types go through Convert and
        /// accept any convertible numeric value. Boolean, Float32, Time and Timespan unbox, so they
        /// need a boxed value of exactly that type or the cast throws InvalidCastException.
        /// </summary>
        public string CreateStringForValue(
            object value,
            DisplayFormatDefinition displayFormat,
            int? bitLength = null
        )
        {
            switch (displayFormat.Type)
            {
                case Datatype.Boolean:
                    return CreateString((bool) value, displayFormat);
                case Datatype.UInteger:
                    return CreateString(Convert.ToUInt64(value), displayFormat, bitLength);
                case Datatype.Integer:
                    return CreateString(Convert.ToInt64(value), displayFormat, bitLength);
                case Datatype.Float32:
                    return CreateString((float) value, displayFormat);
                case Datatype.String:
                    return (string) value;
                case Datatype.OctetString:
                    return CreateString((IList<string>) value);
                case Datatype.Time:
                    return CreateString((DateTime) value);
                case Datatype.Timespan:
                    return CreateString((TimeSpan) value);
                case Datatype.Array:
                    throw new NotImplementedException("Displaying of ArrayT as string is not supported because it is not needed in the UI");
                case Datatype.Record:
                    throw new NotImplementedException("Displaying of RecordT as string is not supported because it is not needed in the UI");
                default:
                    // Unknown datatypes produce an empty string rather than an exception.
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only the Integer branch uses bitLength, to decide whether a full-width binary or hex
        /// string is read as negative. Unsigned and float parsing ignore it.
        /// </summary>
        public bool TryCreateValueForString(string valueString, DisplayFormatDefinition displayFormat, out object value,
            int? bitLength = null)
        {
            switch (displayFormat.Type)
            {
                case Datatype.Boolean:
                    return TryCreateBoolValueFromString(valueString, displayFormat, out value);
                case Datatype.UInteger:
                    return TryCreateUIntegerValueFromString(valueString, displayFormat, out value);
                case Datatype.Integer:
                    return TryCreateIntegerValueFromString(valueString, displayFormat, out value, bitLength);
                case Datatype.Float32:
                    return TryCreateFloatValueFromString(valueString, displayFormat, out value);
                case Datatype.String:
                    return TryCreateStringValueFromString(valueString, out value);
                case Datatype.OctetString:
                    throw new NotImplementedException("Parsing of OctetStringT is not supported because it is not needed in the UI");
                case Datatype.Time:
                    throw new NotImplementedException("Parsing of TimeT is not supported because it is not needed in the UI");
                case Datatype.Timespan:
                    throw new NotImplementedException("Parsing of TimeSpanT is not supported because it is not needed in the UI");
                case Datatype.Array:
                    throw new NotImplementedException("Parsing of ArrayT is not supported because it is not needed in the UI");
                case Datatype.Record:
                    throw new NotImplementedException("Parsing of RecordT is not supported because it is not needed in the UI");
                default:
                    // value is null whenever false is returned, here and in every helper, because
                    // each helper assigns it only after a successful conversion.
                    value = null;
                    return false;
            }
        }

        private string CreateString(bool value, DisplayFormatDefinition displayFormat)
        {
            // Only the exact Dec format shows 1 or 0. Every other format, including Dec.x, shows
            // the words true and false.
            if (displayFormat.IsDecDisplayFormat)
            {
                return value ? ((byte) 1).ToString() : ((byte) 0).ToString();
            }
            return value ? "true" : "false";
        }

        private string CreateString(ulong value, DisplayFormatDefinition displayFormat, int? bitLength)
        {
            // When a gradient or offset is present, the scaled value is shown through the decimal
            // overload, so the Bin and Hex branches are skipped. Dec.x still sets the decimal
            // places there.
            if (displayFormat.Gradient.HasValue || displayFormat.Offset.HasValue)
            {
                decimal result = ApplyGradientAndOffset(value, displayFormat.Gradient, displayFormat.Offset);
                return CreateString(result, displayFormat);
            }

            int variableNumberOfDecimalPoints = 0;

            if (displayFormat.IsBinDisplayFormat)
            {
                string binaryString;

                // the number is tiny enough to fit into an byte or sbyte
                if (value <= PositivePaddingThreshold8Bit)
                {
                    // For example, 5 with no bit length gives "101", which is padded to "00000101"
                    // and shown as "0000 0101b".
                    binaryString = Convert.ToString((byte) value, 2);
                    return FormatBinaryString(binaryString, bitLength.HasValue ? bitLength.Value : 8, '0');
                }

                // the number is tiny enough to fit into an short or ushort
                if (value <= PositivePaddingThreshold16Bit)
                {
                    binaryString = Convert.ToString((ushort) value, 2);
                    return FormatBinaryString(binaryString, bitLength.HasValue ? bitLength.Value : 16, '0');
                }

                // the number is tiny enough to fit into an int or uint
                if (value <= PositivePaddingThreshold32Bit)
                {
                    binaryString = Convert.ToString((uint) value, 2);
                    return FormatBinaryString(binaryString, bitLength.HasValue ? bitLength.Value : 32, '0');
                }

                // the number has to be a long or ulong
                var highBinaryString = Convert.ToString((uint) (value >> 32), 2).PadLeft(32, '0');
                // Values above 32 bits are split into high and low 32-bit halves. Each half is
                // padded to 32 digits so the low half keeps its leading zeros, and together they
                // give all 64 digits.
                var lowBinaryString = Convert.ToString((uint) value, 2).PadLeft(32, '0');
                var result = highBinaryString + lowBinaryString;
                return FormatBinaryString(result, bitLength.HasValue ? bitLength.Value : 64, '0');
            }
            else if (displayFormat.IsHexDisplayFormat)
            {
                if (bitLength.HasValue)
                {
                    // Rounds the bit length up to whole bytes at two hex digits per byte, so 12
                    // bits give 2 bytes and 4 digits.
                    var numberOfHexDigits = ((bitLength.Value/8) + ((bitLength.Value%8) > 0 ? 1 : 0))*2;
                    return CreateHexString(value, numberOfHexDigits);
                }
                // Without a bit length the width is 2, 4, 8 or 16 digits, whichever is the
                // smallest that holds the value.
                if (value <= PositivePaddingThreshold8Bit)
                {
                    return CreateHexString(value, 2);
                }
                if (value <= PositivePaddingThreshold16Bit)
                {
                    return CreateHexString(value, 4);
                }
                if (value <= PositivePaddingThreshold32Bit)
                {
                    return CreateHexString(value, 8);
                }
                return CreateHexString(value, 16);
            }
            else if (displayFormat.IsDecXDisplayFormat(out variableNumberOfDecimalPoints))
            {
                // Set before every use because the same NumberFormatInfo serves all Dec.x
                // formatting. "F" without a precision takes its digit count from
                // NumberDecimalDigits, so Dec.2 turns 5 into 5.00 (with a point separator). The
                // zeros are appended to the unchanged integer.
                _floatFormatVariableDecimalPlaces.NumberDecimalDigits = variableNumberOfDecimalPoints;
                
                var floatString = value.ToString("F", _floatFormatVariableDecimalPlaces);
                return ApplyUnit(floatString, displayFormat);
            }
            else
            {
                // Plain decimal digits, followed by the unit suffix if there is one.
                var integerString = value.ToString("D");
                return ApplyUnit(integerString, displayFormat); 
            }
        }

        private string CreateString(long value, DisplayFormatDefinition displayFormat, int? bitLength)
        {
            // As in the unsigned overload, scaling switches to decimal output and ignores Bin and
            // Hex.
            if (displayFormat.Gradient.HasValue || displayFormat.Offset.HasValue)
            {
                decimal result = ApplyGradientAndOffset(value, displayFormat.Gradient, displayFormat.Offset);
                return CreateString(result, displayFormat);
            }

            int variableNumberOfDecimalPoints = 0;

            if (displayFormat.IsBinDisplayFormat)
            {
                // if the number doesn't differ from it's unsigned counterpart
                // it does not make any difference which method of creating 
                // the binary string is used
                if (value >= 0)
                {
                    return CreateString((ulong) value, displayFormat, bitLength);
                }

                // from here on we can assume a negative long value

                // the number is tiny enough to fit into an byte or sbyte
                // owing to the sign the output string can not have
                // leading zeros for binary values
                string binaryString;
                // Negative values are padded with '1', which sign-extends two's complement. For
                // example, -3 with bit length 12 gives "1111 1111 1101b".
                if (value >= NegativePaddingThreshold8Bit)
                {
                    binaryString = Convert.ToString((sbyte) value, 2);
                    return FormatBinaryString(binaryString, bitLength.HasValue ? bitLength.Value : 8, '1');
                }

                // the number is tiny enough to fit into an short or ushort
                // owing to the sign the output string can not have
                // leading zeros for binary values
                if (value >= NegativePaddingThreshold16Bit)
                {
                    binaryString = Convert.ToString((short) value, 2);
                    return FormatBinaryString(binaryString, bitLength.HasValue ? bitLength.Value : 16, '1');
                }

                // the number is tiny enough to fit into an int or uint
                // owing to the sign the output string can not have
                // leading zeros for binary values
                if (value >= NegativePaddingThreshold32Bit)
                {
                    binaryString = Convert.ToString((int) value, 2);
                    return FormatBinaryString(binaryString, bitLength.HasValue ? bitLength.Value : 32, '1');
                }

                // the number has to be a long or ulong
                // we do not have to look after leading zeros
                // since the strg will always be 64 bit long
                var result = Convert.ToString(value, 2);
                return FormatBinaryString(result, bitLength.HasValue ? bitLength.Value : 64, '1');
            }
            else if (displayFormat.IsHexDisplayFormat)
            {
                if (bitLength.HasValue)
                {
                    var numberOfHexDigits = ((bitLength.Value/8) + ((bitLength.Value%8) > 0 ? 1 : 0))*2;
                    return CreateHexString(value, numberOfHexDigits);
                }
                // The ranges here are the signed ones. So 200 needs 4 digits and gives "00C8h",
                // while -1 fits 2 digits and gives "FFh".
                if (NegativePaddingThreshold8Bit <= value && value <= sbyte.MaxValue)
                {
                    return CreateHexString(value, 2);
                }
                if (NegativePaddingThreshold16Bit <= value && value <= short.MaxValue)
                {
                    return CreateHexString(value, 4);
                }
                if (NegativePaddingThreshold32Bit <= value && value <= int.MaxValue)
                {
                    return CreateHexString(value, 8);
                }
                return CreateHexString(value, 16);
            }
            else if (displayFormat.IsDecXDisplayFormat(out variableNumberOfDecimalPoints))
            {
                // Reset before use for the same shared-instance reason as in the unsigned
                // overload.
                _floatFormatVariableDecimalPlaces.NumberDecimalDigits = variableNumberOfDecimalPoints;
                
                var floatString = value.ToString("F", _floatFormatVariableDecimalPlaces);
                return ApplyUnit(floatString, displayFormat);
            }
            else
            {
                var integerString = value.ToString("D");
                return ApplyUnit(integerString, displayFormat); 
            }
        }

        private string CreateString(float value, DisplayFormatDefinition displayFormat)
        {
			// Finite floats always go through decimal formatting, so bin and hex are ignored for this
			// type.
			if (float.IsNaN(value) || float.IsInfinity(value))
			{
				// NaN and the infinities cannot become a decimal. They are printed with the
				// culture's symbols, and only the unit is added.
				return ApplyUnit(value.ToString(_floatFormat), displayFormat);
			}
			// Converting to decimal first means scaling and Dec.x rounding use decimal arithmetic,
			// the same as for scaled integers.
			decimal decimalValue = Convert.ToDecimal(value);
			if (displayFormat.Gradient.HasValue || displayFormat.Offset.HasValue)
            {
				decimalValue = ApplyGradientAndOffset(decimalValue, displayFormat.Gradient, displayFormat.Offset);
            }
			return CreateString(decimalValue, displayFormat);
        }

        private string CreateString(IList<string> value)
        {
            var sb = new StringBuilder();
            // Elements are joined without separators and "h" is appended. For example, ["0A",
            // "FF"] gives "0AFFh", and an empty list gives just "h".
            foreach (var b in value)
            {
                sb.Append(b);
            }
            sb.Append("h");
            return sb.ToString();
        }

        private string CreateString(DateTime value)
        {
            // The value is converted to local time and formatted with a fixed, culture-independent
            // pattern that includes milliseconds. A value of unspecified kind is treated as UTC by
            // ToLocalTime.
            return value.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        private string CreateString(TimeSpan value)
        {
            // TimeSpan custom format strings drop the sign, so it is written explicitly, with "+"
            // for zero and positive values.
            var sign = value.Ticks < 0 ? "-" : "+";
            string timeString;
            // Duration is the absolute value, so the day part depends only on magnitude. Minus 90
            // minutes gives "-01:30:00.000", and 2 days 3 hours give "+2 03:00:00.000".
            if (value.Duration() < OneDay)
            {
                timeString = value.ToString("hh\\:mm\\:ss\\.fff", CultureInfo.InvariantCulture);
            }
            else
            {
                timeString = value.ToString("d\\ hh\\:mm\\:ss\\.fff", CultureInfo.InvariantCulture);
            }
            return string.Format("{0}{1}", sign, timeString);
        }

        /// <summary>
        /// Computes value * gradient + offset, skipping either step when its factor is absent. For
        /// example, gradient 0.1 and offset 5 turn 100 into 15. RevertGradientAndOffset undoes this
        /// in reverse order.
        /// </summary>
        private decimal ApplyGradientAndOffset(decimal value, decimal? gradient, decimal? offset)
        {
            decimal gradientApplied = gradient.HasValue ? value*gradient.Value : value;
            if (!offset.HasValue)
            {
                return gradientApplied;
            }
            return gradientApplied + offset.Value;
        }

        private string ApplyUnit(string value, DisplayFormatDefinition displayFormat)
        {
            var unitSuffix = GetUnitSuffix(displayFormat);
            // The suffix is separated by exactly one space, which StripUnit removes together with
            // the suffix.
            if (!string.IsNullOrEmpty(unitSuffix))
            {
                return string.Format("{0} {1}", value, unitSuffix);
            }
            return value;
        }

        private string CreateHexString(ulong value, int numberOfHexDigits)
        {
            // The inner Format builds a pattern such as "{0:X4}h". The X specifier may print more
            // digits than requested: a negative long prints its full 64-bit two's complement, and
            // a wide value prints all its digits. So only the last digits plus the "h" are kept;
            // 0x1234 with 2 digits gives "34h".
            var fullString = string.Format(string.Format("{{0:X{0}}}h", numberOfHexDigits), value);
            return fullString.Substring(fullString.Length - (numberOfHexDigits + 1), numberOfHexDigits + 1);
        }

        private string CreateHexString(long value, int numberOfHexDigits)
        {
            var fullString = string.Format(string.Format("{{0:X{0}}}h", numberOfHexDigits), value);
            return fullString.Substring(fullString.Length - (numberOfHexDigits + 1), numberOfHexDigits + 1);
        }

        private string CreateString(decimal value, DisplayFormatDefinition displayFormat)
        {
            string floatString;
            int variableNumberOfDecimalPoints = 0;
            // Dec.x fixes the number of decimal places. Other formats use the general "G" pattern,
            // which keeps the decimal's own digits.
            if (displayFormat.IsDecXDisplayFormat(out variableNumberOfDecimalPoints))
            {
                _floatFormatVariableDecimalPlaces.NumberDecimalDigits = variableNumberOfDecimalPoints;
                floatString = value.ToString("F", _floatFormatVariableDecimalPlaces);
            }
            else
            {
                floatString = value.ToString("G", _floatFormat);
            }
            return ApplyUnit(floatString, displayFormat);
        }

        private string FormatBinaryString(string binaryString, int numberOfDigits, char highOrderPaddingCharacter)
        {
            var strBuilder = new StringBuilder(binaryString);
            PadLeft(strBuilder, numberOfDigits, highOrderPaddingCharacter);
            // Padding and then trimming makes the result exactly numberOfDigits long, keeping the
            // low-order bits when the input is wider. For example, "1111111111111101" cut to 12
            // digits becomes "111111111101".
            strBuilder.Remove(0, strBuilder.Length - numberOfDigits);
            AddSpacesForBinaryFormat(strBuilder);
            strBuilder.Append("b");
            return strBuilder.ToString();
        }

        private void PadLeft(StringBuilder builder, int numberOfDigits, char padCharacter)
        {
            // Nothing is inserted when the builder is already at least numberOfDigits long.
            var numberOfDigitsMissing = numberOfDigits - builder.Length;
            for (int i = 0; i < numberOfDigitsMissing; i++)
            {
                builder.Insert(0, padCharacter);
            }
        }

        private void AddSpacesForBinaryFormat(StringBuilder builder)
        {
            // Starts at the largest multiple of four below the length and walks down. Groups of
            // four therefore count from the left, and any shorter group ends the string: "101010"
            // becomes "1010 10".
            for (int i = (builder.Length - 1)/4*4; i > 0; i -= 4)
			{
                builder.Insert(i, " ");
			}
        }

        private bool TryCreateBoolValueFromString(string valueString, DisplayFormatDefinition displayFormat, out object value)
        {
            value = null;

            if (displayFormat.IsDecDisplayFormat)
            {
				// Anchored and case-sensitive, so only a lone "1" or "0" is accepted.
				if (new Regex("^(1|0)$").IsMatch(valueString))
				{
                    var numericValue = int.Parse(valueString);
                    value = numericValue == 1;
                    return true;
				}
				return false;
            }

			// Only an exact "true" or "false" is accepted.
			if (new Regex("^(true|false)$").IsMatch(valueString))
			{
                value = string.Equals("true", valueString);
                return true;
            }
			return false;
        }

        private bool TryCreateUIntegerValueFromString(string valueString, DisplayFormatDefinition displayFormat,
            out object value)
        {
            value = null;
            try
            {
                if (displayFormat.IsBinDisplayFormat)
                {
                    // Spaces and the "b" suffix written by the formatter are removed wherever they
                    // appear, so "0000 0101b" reads as 5. Any other character makes the conversion
                    // throw, and the method returns false.
                    var binaryString = new Regex(@"[ b]").Replace(valueString, "");
                    value = Convert.ToUInt64(binaryString, 2);
                    return true;
                }
                if (displayFormat.IsHexDisplayFormat)
                {
                    // Takes the first run of hex digits, with or without the "h" suffix, so
                    // "00C8h" reads as 200.
                    var hexRegex = new Regex(@"([0-9a-f]+)h?", RegexOptions.IgnoreCase);
                    var hexString = hexRegex.Match(valueString).Groups[1].Value;
                    value = Convert.ToUInt64(hexString, 16);
                    return true;
                }

                // fall back to Dec display format!!!
                var numericValue = Convert.ToDecimal(StripUnit(valueString, displayFormat));
                // Undoes the offset and then the gradient. With gradient 0.1 and offset 5, the
                // text "15" reads back as 100.
                numericValue = RevertGradientAndOffset(numericValue, displayFormat.Gradient, displayFormat.Offset);
                // Math.Round rounds midpoints to even, so 2.5 gives 2. A negative or too large
                // result makes the ulong cast throw OverflowException, which is caught below and
                // returns false.
                value = (ulong) Math.Round(numericValue);
				return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool TryCreateIntegerValueFromString(string valueString, DisplayFormatDefinition displayFormat, out object value, int? bitLength)
        {
            value = null;
            try
            {
                if (displayFormat.IsBinDisplayFormat)
                {
                    var binaryString = new Regex(@"[ b]").Replace(valueString, "");
                    // The string length picks the signed width, so eight digits with a leading 1
                    // read as negative: "1111 1111b" gives -1. As many digits as the bit length,
                    // as the formatter writes them, carry the sign in the first digit.
                    if (binaryString.Length == bitLength)
                    {
                        // Sign-extends to 64 digits so the last branch reads the string as a long.
                        // When bitLength is null the comparison is false, and the digit count
                        // alone picks the width.
                        binaryString = binaryString.PadLeft(64, binaryString[0]);
                    }
                    // Shorter strings are read at the next signed width. So "101" gives 5, and
                    // "1000 0000b" gives -128.
                    if (binaryString.Length <= 8)
                    {
                        value = Convert.ToInt64(Convert.ToSByte(binaryString, 2));
                    }
                    else if(binaryString.Length <= 16)
                    {
                        value = Convert.ToInt64(Convert.ToInt16(binaryString, 2));
                    }
                    else if (binaryString.Length <= 32)
                    {
                        value = Convert.ToInt64(Convert.ToInt32(binaryString, 2));
                    }
                    else
                    {
                        value = Convert.ToInt64(binaryString, 2);
                    }
                    return true;
                }
                if (displayFormat.IsHexDisplayFormat)
                {
                    var hexRegex = new Regex(@"([0-9a-f]+)h?", RegexOptions.IgnoreCase);
                    var hexString = hexRegex.Match(valueString).Groups[1].Value;
                    // As in the binary case, two hex digits "FF" read as sbyte -1, not 255, and
                    // the whole bytes of the bit length carry the sign in the first digit.
                    if (hexString.Length == (bitLength + 7) / 8 * 2)
                    {
                        // With bitLength 12, the expected length is (12 + 7) / 8 * 2 = 4 digits.
                        // So "F00Ah" is padded with F to 16 digits and read as a negative long.
                        hexString = hexString.PadLeft(16, hexString[0] >= '8' ? 'F' : '0');
                    }
                    if (hexString.Length <= 2)
                    {
                        value = Convert.ToInt64(Convert.ToSByte(hexString, 16));
                    }
                    else if(hexString.Length <= 4)
                    {
                        value = Convert.ToInt64(Convert.ToInt16(hexString, 16));
                    }
                    else if (hexString.Length <= 8)
                    {
                        value = Convert.ToInt64(Convert.ToInt32(hexString, 16));
                    }
                    else
                    {
                        value = Convert.ToInt64(hexString, 16);
                    }
                    return true;
                }

                // fall back to Dec display format!!!
                var numericValue = Convert.ToDecimal(StripUnit(valueString, displayFormat));
                numericValue = RevertGradientAndOffset(numericValue, displayFormat.Gradient, displayFormat.Offset);
                // Same decimal fallback as the unsigned case, but negative results are kept; only
                // values outside the long range throw and return false.
                value = (long) Math.Round(numericValue);
				return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool TryCreateFloatValueFromString(string valueString, DisplayFormatDefinition displayFormat, out object value)
        {
            value = null;
            try
            {
                // Float input is always read as a culture-formatted decimal, so Bin and Hex have
                // no effect. Text such as "NaN" cannot become a decimal and returns false.
                var numericValue = Convert.ToDecimal(StripUnit(valueString, displayFormat));
                numericValue = RevertGradientAndOffset(numericValue, displayFormat.Gradient, displayFormat.Offset);
                // Passes through double to narrow the decimal to float precision.
                value = (float) Convert.ToDouble(numericValue);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool TryCreateStringValueFromString(string valueString, out object value)
        {
            // Strings are taken as they are, so this conversion always succeeds.
            value = valueString;
            return true;
        }

        private string StripUnit(string valueString, DisplayFormatDefinition displayFormat)
        {
            var unitSuffix = GetUnitSuffix(displayFormat);
            
            if (!string.IsNullOrEmpty(unitSuffix) && valueString.EndsWith(unitSuffix, StringComparison.Ordinal))
            {
                // Removes the suffix plus one more character, the space that ApplyUnit puts before
                // it. For example, "12.5 mA" with suffix "mA" gives "12.5". The suffix match is
                // ordinal and case-sensitive.
                return valueString.Substring(0, valueString.Length - unitSuffix.Length - 1);
            }
            return valueString;
        }

        private decimal RevertGradientAndOffset(decimal value, decimal? gradient, decimal? offset)
        {
            // Inverse of ApplyGradientAndOffset: the offset is removed first, then the gradient is
            // divided out. A zero gradient throws DivideByZeroException, which the parse helpers
            // turn into false.
            decimal offsetRemoved = offset.HasValue ? value - offset.Value : value;

            if (!gradient.HasValue)
            {
                return offsetRemoved;
            }
            return offsetRemoved/gradient.Value;
        }

        private string GetUnitSuffix(DisplayFormatDefinition displayFormat)
        {
            return displayFormat.GetUnitAbbreviation();
        }

    }
}
