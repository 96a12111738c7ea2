/*
 * Builds a description of one datatype from its parsed source: kind, bit length, allowed values,
 * fixed length and character encoding, all computed once in the constructor. Allowed values start
 * from the datatype's own single values and ranges. When a standard variable reference carries
 * items, a list built from those items replaces them. In that list each single-value reference
 * must match a value already defined on the datatype, and other items become new named rule
 * objects. Text in the reference is parsed according to whether the source is an unsigned integer,
 * integer, float32 or boolean.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class DatatypeDefinition
    {
        /// <summary>
        /// Kept so the helpers can test which concrete datatype interface the source implements.
        /// </summary>
        private readonly IDatatypeT _source;

        public DatatypeDefinition(ICtxDevice device, IDatatypeT source, IStdVariableRefT stdVariableRef = null)
        {
            _source = source;

            // _source is assigned first because every helper called below reads it.
            Datatype = source.ToDatatype();
            BitLength = source.GetBitLength(device);
            SpecifiedValues = GetSpecifiedValues(stdVariableRef);
            FixedLength = GetFixedLength(stdVariableRef);
            Encoding = GetEncoding();
        }

        public Datatype Datatype { get; private set; }
        public int BitLength { get; private set; }
        /// <summary>
        /// Never null: a new list is always returned, empty when neither the datatype nor the
        /// reference supplies values.
        /// </summary>
        public IList<IAbstractValueT> SpecifiedValues { get; private set; }
        /// <summary>
        /// Zero when neither the reference nor the datatype gives a fixed length.
        /// </summary>
        public byte FixedLength{ get; private set; }
        /// <summary>
        /// Null for any datatype other than a string.
        /// </summary>
        public CharacterEncodingT? Encoding { get; private set; }

        private IList<IAbstractValueT> GetSpecifiedValues(IStdVariableRefT stdVariableRef = null)
        {
            var baseValues = GetBaseSpecifiedValues();

            // A reference with an item list replaces the base list entirely, even when no item
            // produces a value; without items the datatype's own values are returned.
            if (stdVariableRef != null &&
                stdVariableRef.Items != null)
            {
                var specifiedValues = new List<IAbstractValueT>();

                // Each recognised item adds exactly one entry in item order, which is null when
                // its text does not parse for this datatype or, for single-value references,
                // matches no base value; items of any other kind add nothing.
                foreach (var itemSource in stdVariableRef.Items)
                {
                    var singleValueRef = itemSource as IStdSingleValueRefT;

                    if (singleValueRef != null)
                    {
                        specifiedValues.Add(GetSpecifiedValue(baseValues, singleValueRef));
                    }
                    else
                    {
                        var singleValue = itemSource as IStdDataItemRefTSingleValue;

                        if (singleValue != null)
                        {
                            specifiedValues.Add(GetSpecifiedValue(singleValue));
                        }
                        else
                        {
                            var valueRange = itemSource as IStdDataItemRefTValueRange;

                            if (valueRange != null)
                            {
                                specifiedValues.Add(GetSpecifiedValue(valueRange));
                            }
                        }
                    }
                }

                return specifiedValues;
            }
            else
            {
                return baseValues;
            }
        }

        /// <summary>
        /// Each type check is independent, and values are appended in the order unsigned integer,
        /// integer, float32, boolean; boolean values are wrapped in new BooleanRule objects while
        /// the others are added as they are.
        /// </summary>
        private IList<IAbstractValueT> GetBaseSpecifiedValues()
        {
            var specifiedValues = new List<IAbstractValueT>();

            var uintegerSource = _source as IUIntegerT;

            if (uintegerSource != null && uintegerSource.Items != null)
            {
                specifiedValues.AddRange(uintegerSource.Items);
            }

            var integerSource = _source as IIntegerT;

            if (integerSource != null && integerSource.Items != null)
            {
                specifiedValues.AddRange(integerSource.Items);
            }

            var float32Source = _source as IFloat32T;

            if (float32Source != null && float32Source.Items != null)
            {
                specifiedValues.AddRange(float32Source.Items);
            }

            var booleanSource = _source as IBooleanT;

            if (booleanSource != null && booleanSource.SingleValue != null)
            {
                foreach (var booleanValue in booleanSource.SingleValue)
                {
                    specifiedValues.Add(new BooleanRule(booleanValue));
                }
            }

            return specifiedValues;
        }

        /// <summary>
        /// Resolves a reference to an existing value: the text is parsed as the source's kind, and
        /// the first base entry of the matching single-value type with an equal value is returned,
        /// keeping that entry's name. For example, with base values 1 and 3 on an unsigned integer,
        /// the text "3" returns the entry for 3 and "7" returns null.
        /// </summary>
        private IAbstractValueT GetSpecifiedValue(IList<IAbstractValueT> baseValues, IStdSingleValueRefT stdSingleValue)
        {
            if (_source is IUIntegerT)
            {
                return GetSpecifiedUIntegerValue(baseValues, stdSingleValue.value);
            }
            else if (_source is IIntegerT)
            {
                return GetSpecifiedIntegerValue(baseValues, stdSingleValue.value);
            }
            else if (_source is IFloat32T)
            {
                return GetSpecifiedFloat32Value(baseValues, stdSingleValue.value);
            }
            else if (_source is IBooleanT)
            {
                return GetSpecifiedBooleanValue(baseValues, stdSingleValue.value);
            }

            // Null for any other datatype, such as strings.
            return null;
        }

        private IAbstractValueT GetSpecifiedUIntegerValue(IList<IAbstractValueT> baseValues, string value)
        {
            ulong referencedValue;

            // Integer text is parsed with the current culture's integer rules, unlike the float
            // paths, which use the invariant culture.
            if (ulong.TryParse(value, out referencedValue))
                return baseValues.FirstOrDefault(x => x is IUIntegerValueT && ((IUIntegerValueT)x).value == referencedValue);

            return null;
        }

        private IAbstractValueT GetSpecifiedIntegerValue(IList<IAbstractValueT> baseValues, string value)
        {
            long referencedValue;

            if (long.TryParse(value, out referencedValue))
                return baseValues.FirstOrDefault(x => x is IIntegerValueT && ((IIntegerValueT)x).value == referencedValue);

            return null;
        }

        private IAbstractValueT GetSpecifiedFloat32Value(IList<IAbstractValueT> baseValues, string value)
        {
            float referencedValue;

            // Float match is exact equality after parsing with the invariant culture.
            if (float.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out referencedValue))
                return baseValues.FirstOrDefault(x => x is IFloat32ValueT && ((IFloat32ValueT)x).value == referencedValue);

            return null;
        }

        private IAbstractValueT GetSpecifiedBooleanValue(IList<IAbstractValueT> baseValues, string value)
        {
            bool referencedValue;

            // bool.TryParse accepts only "True" or "False", ignoring case and surrounding
            // whitespace, so "1" or "0" find nothing.
            if (bool.TryParse(value, out referencedValue))
                return baseValues.FirstOrDefault(x => x is IBooleanValueT && ((IBooleanValueT)x).value == referencedValue);
            
            return null;
        }

        /// <summary>
        /// Creates a new named rule from the item's text instead of looking it up; null when
        /// parsing fails or the source is none of the four numeric or boolean kinds.
        /// </summary>
        private IAbstractValueT GetSpecifiedValue(IStdDataItemRefTSingleValue stdSingleValue)
        {
            if (_source is IUIntegerT)
            {
                ulong value;

                if (ulong.TryParse(stdSingleValue.value, out value))
                    return new UIntegerRule(stdSingleValue.Name, value);
            }
            else if (_source is IIntegerT)
            {
                long value;

                if (long.TryParse(stdSingleValue.value, out value))
                    return new IntegerRule(stdSingleValue.Name, value);
            }
            else if (_source is IFloat32T)
            {
                float value;

                // With the invariant culture and AllowThousands, "1,000.5" parses as 1000.5.
                if (float.TryParse(stdSingleValue.value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                    return new Float32Rule(stdSingleValue.Name, value);
            }
            else if (_source is IBooleanT)
            {
                bool value;

                if (bool.TryParse(stdSingleValue.value, out value))
                    return new BooleanRule(stdSingleValue.Name, value);
            }

            return null;
        }

        /// <summary>
        /// Both bounds must parse for a rule to be returned, and their order is not checked;
        /// boolean sources have no range branch and yield null.
        /// </summary>
        private IAbstractValueT GetSpecifiedValue(IStdDataItemRefTValueRange stdValueRange)
        {
            if (_source is IUIntegerT)
            {
                ulong lower;
                ulong upper;

                if (ulong.TryParse(stdValueRange.lowerValue, out lower) && ulong.TryParse(stdValueRange.upperValue, out upper))
                    return new UIntegerValueRangeRule(stdValueRange.Name, lower, upper);
            }
            else if (_source is IIntegerT)
            {
                long lower;
                long upper;

                if (long.TryParse(stdValueRange.lowerValue, out lower) && long.TryParse(stdValueRange.upperValue, out upper))
                    return new IntegerValueRangeRule(stdValueRange.Name, lower, upper);
            }
            else if (_source is IFloat32T)
            {
                float lower;
                float upper;

                if (float.TryParse(stdValueRange.lowerValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out lower) &&
                    float.TryParse(stdValueRange.upperValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out upper))
                    return new Float32ValueRangeRule(stdValueRange.Name, lower, upper);
            }

            return null;
        }

        private byte GetFixedLength(IStdVariableRefT stdVariableRef = null)
        {
            // A fixed-length restriction on the reference takes priority over the datatype's own
            // fixed length, which only string and octet string sources carry.
            if (stdVariableRef != null && stdVariableRef.fixedLengthRestrictionSpecified)
            {
                return stdVariableRef.fixedLengthRestriction;
            }

            var stringSource = _source as IStringT;

            if (stringSource != null)
            {
                return stringSource.fixedLength;
            }

            var octetStringSource = _source as IOctetStringT;

            if (octetStringSource != null)
            {
                return octetStringSource.fixedLength;
            }

            return 0;
        }

        private CharacterEncodingT? GetEncoding()
        {
            var stringSource = _source as IStringT;

            if (stringSource != null)
            {
                return stringSource.encodingEnumValue;
            }

            return null;
        }
    }
}
