/*
 * Named value holders that implement the device description's value interfaces, so values built
 * from reference items can sit in the same allowed-values list as values read from the description
 * itself. Each type pairs a text reference name with either one value or a lower and upper bound.
 * Unsigned integers, signed integers and 32-bit floats have both forms, while booleans have only
 * single values.
 */
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class UIntegerRule : IAbstractValueT, IUIntegerValueT
    {
        public ITextRefT Name { get; set; }
        public ulong value { get; set; }

        public UIntegerRule(ITextRefT name, ulong value)
        {
            Name = name;
            this.value = value;
        }
    }

    /// <summary>
    /// Bounds are stored as given; the constructor does not check that lowerValue is not above
    /// upperValue.
    /// </summary>
    public class UIntegerValueRangeRule : IAbstractValueT, IUIntegerValueRangeT
    {
        public ITextRefT Name { get; set; }
        public ulong lowerValue { get; set; }
        public ulong upperValue { get; set; }

        public UIntegerValueRangeRule(ITextRefT name, ulong lowerValue, ulong upperValue)
        {
            Name = name;
            this.lowerValue = lowerValue;
            this.upperValue = upperValue;
        }
    }

    public class IntegerRule : IAbstractValueT, IIntegerValueT
    {
        public ITextRefT Name { get; set; }
        public long value { get; set; }

        public IntegerRule(ITextRefT name, long value)
        {
            Name = name;
            this.value = value;
        }
    }

    public class IntegerValueRangeRule : IAbstractValueT, IIntegerValueRangeT
    {
        public ITextRefT Name { get; set; }
        public long lowerValue { get; set; }
        public long upperValue { get; set; }

        public IntegerValueRangeRule(ITextRefT name, long lowerValue, long upperValue)
        {
            Name = name;
            this.lowerValue = lowerValue;
            this.upperValue = upperValue;
        }
    }

    public class Float32Rule : IAbstractValueT, IFloat32ValueT
    {
        public ITextRefT Name { get; set; }
        public float value { get; set; }

        public Float32Rule(ITextRefT name, float value)
        {
            Name = name;
            this.value = value;
        }
    }

    /// <summary>
    /// Float bounds keep the parsed float values; any rounding happened at parse time.
    /// </summary>
    public class Float32ValueRangeRule : IAbstractValueT, IFloat32ValueRangeT
    {
        public ITextRefT Name { get; set; }
        public float lowerValue { get; set; }
        public float upperValue { get; set; }

        public Float32ValueRangeRule(ITextRefT name, float lowerValue, float upperValue)
        {
            Name = name;
            this.lowerValue = lowerValue;
            this.upperValue = upperValue;
        }
    }

    public class BooleanRule : IAbstractValueT, IBooleanValueT
    {
        public ITextRefT Name { get; set; }
        public bool value { get; set; }

        public BooleanRule(ITextRefT name, bool value)
        {
            Name = name;
            this.value = value;
        }

        /// <summary>
        /// Builds a new rule holding the same name reference and value as an existing boolean
        /// value, so it can be added to a list of rules alongside the others.
        /// </summary>
        public BooleanRule(IBooleanValueT rule) : this(rule.Name, rule.value)
        {
        }
    }
}
