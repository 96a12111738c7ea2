/*
 * Extension methods that classify IODD datatype objects into the Datatype enum, compute their size
 * in bits, and derive the numeric range that a datatype of a given bit length can hold. Range is
 * the immutable min/max pair they return. Type tests run in a fixed order, and the first matching
 * interface decides the result. Array sizes depend on the element type, which is resolved through
 * the CSDD datatype query service, so those calls need a device and a registered service.
 */
using System;
using MvvmCross.Platform;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public static class DatatypeExtensionMethods
    {
        /// <summary>
        /// A single shared instance is returned for every 32-bit Float32 range; it spans the full
        /// finite float range from negative to positive.
        /// </summary>
        private static Range FloatRange = new Range(-float.MaxValue, float.MaxValue);

        /// <summary>
        /// Anything that matches none of the interfaces, including null, maps to Unknown.
        /// </summary>
        public static Datatype ToDatatype(this IDatatypeT ioddDatatype)
        {
            if (ioddDatatype is IBooleanT)
            {
                return Datatype.Boolean;
            }
            if (ioddDatatype is IIntegerT)
            {
                return Datatype.Integer;
            }
            if (ioddDatatype is IUIntegerT)
            {
                return Datatype.UInteger;
            }
            if (ioddDatatype is IFloat32T)
            {
                return Datatype.Float32;
            }
            if (ioddDatatype is ITimeT)
            {
                return Datatype.Time;
            }
            if (ioddDatatype is ITimeSpanT)
            {
                return Datatype.Timespan;
            }
            if (ioddDatatype is IStringT)
            {
                return Datatype.String;
            }
            if (ioddDatatype is IOctetStringT)
            {
                return Datatype.OctetString;
            }
            if (ioddDatatype is IArrayT)
            {
                return Datatype.Array;
            }
            if (ioddDatatype is IRecordT)
            {
                return Datatype.Record;
            }
            return Datatype.Unknown;
        }

        /// <summary>
        /// Entry point for untyped objects: anything that does not implement IDatatypeT, null
        /// included, gives Unknown instead of throwing.
        /// </summary>
        public static Datatype ToDatatype(this object anyDatatype)
        {
            var ioddDatatype = anyDatatype as IDatatypeT;
            if (ioddDatatype != null)
            {
                return ioddDatatype.ToDatatype();
            }
            return Datatype.Unknown;
        }

        /// <summary>
        /// Gets the bit length for this <see cref="IDatatypeT"/>
        /// </summary>
        /// <returns>The bit length.</returns>
        public static int GetBitLength(this IDatatypeT ioddDatatype, ICtxDevice device)
        {
            {
                var simpleDatatype = ioddDatatype as ISimpleDatatypeT;
                if (simpleDatatype != null)
                {
                    // Simple types are sized by the ISimpleDatatypeT overload below.
                    return simpleDatatype.GetBitLength();
                }
            }
            {
                var arrayDatatype = ioddDatatype as IArrayT;
                if (arrayDatatype != null)
                {
                    // Array size is element count times element size; for example, 4 elements of a
                    // 16-bit UInteger give 64 bits. The element type may be given inline or by
                    // reference, so it is resolved through the query service.
                    var csddDatatypeQueryService = Mvx.Resolve<INMCsddDatatypeQueryService>();
                    var datatypeDefinition = csddDatatypeQueryService.GetDatatypeDefinitionForDatatypeOrDatatypeRef(device, arrayDatatype.Item);
                    return arrayDatatype.count * datatypeDefinition.BitLength;
                }
            }
            {
                var recordDatatype = ioddDatatype as IRecordT;
                if (recordDatatype != null)
                {
                    // Records carry their total bit length directly, so their items are not
                    // summed.
                    return recordDatatype.bitLength;
                }
            }
            // Any type that is neither simple, array nor record throws.
            throw new ArgumentException(string.Format("Unexpected Datatype: {0}", ioddDatatype.GetType()));
        }

        /// <summary>
        /// Boolean, float, time and timespan have fixed sizes, and integers use their declared
        /// bitLength. Strings and octet strings count 8 bits per byte of fixedLength, so a
        /// fixedLength of 10 gives 80.
        /// </summary>
        public static int GetBitLength(this ISimpleDatatypeT ioddDatatype)
        {
            if (ioddDatatype is IBooleanT)
            {
                return 1;
            }
            if (ioddDatatype is IIntegerT)
            {
                return ((IIntegerT)ioddDatatype).bitLength;
            }
            if (ioddDatatype is IUIntegerT)
            {
                return ((IUIntegerT)ioddDatatype).bitLength;
            }
            if (ioddDatatype is IFloat32T)
            {
                return 32;
            }
            if (ioddDatatype is ITimeT)
            {
                return 64;
            }
            if (ioddDatatype is ITimeSpanT)
            {
                return 64;
            }
            if (ioddDatatype is IStringT)
            {
                return 8 * ((IStringT)ioddDatatype).fixedLength;
            }
            if (ioddDatatype is IOctetStringT)
            {
                return 8 * ((IOctetStringT)ioddDatatype).fixedLength;
            }
            throw new ArgumentException(string.Format("Unexpected Datatype: {0}", ioddDatatype.GetType()));
        }

        public static Range GetNumericalValueRangeForBitLength(this Datatype type, int bitLength)
        {
            switch (type)
            {
                // Example: bitLength 8 gives -128 to 127. The bounds are computed in double and
                // then narrowed to float.
                case Datatype.Integer:
                    {
                        // two's complement: -2^(n-1)
                        var minValue = -Math.Pow(2d, bitLength - 1);
                        // two's complement: 2^(n-1)-1
                        var maxValue = Math.Abs(minValue) - 1;
                        return new Range((float)minValue, (float)maxValue);
                    }
                // Example: bitLength 8 gives 0 to 255; the minimum is 0 for every width.
                case Datatype.UInteger:
                    {
                        // 2^n-1
                        var maxValue = Math.Pow(2d, bitLength) - 1;
                        return new Range(0, (float)maxValue);
                    }
                // A Float32 range exists only for the 32-bit width. Any other width gives null, as
                // do all non-numeric types.
                case Datatype.Float32:
                    {
                        if (bitLength == 32)
                        {
                            return FloatRange;
                        }
                        return null;
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Boolean counts as numerical here, although GetNumericalValueRangeForBitLength gives it
        /// no range (null).
        /// </summary>
        public static bool HasNumericalRules(this Datatype type)
        {
            return type == Datatype.Integer ||
                   type == Datatype.UInteger ||
                   type == Datatype.Float32 || 
                   type == Datatype.Boolean;
        }
    }

    /// <summary>
    /// An immutable pair of float bounds, stored as given, with no check that MinValue is at most
    /// MaxValue.
    /// </summary>
    public class Range
    {
        public Range(float minValue, float maxValue)
        {
            this.MinValue = minValue;
            this.MaxValue = maxValue;
        }

        public float MinValue { get; private set; }

        public float MaxValue { get; private set; }
    }
}
