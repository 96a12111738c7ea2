/*
 * Turns raw parameter bytes into BCP datatype objects and native .NET values, and turns native
 * values back into BCP objects for message data, with the value definition deciding the shape.
 * Reading runs from CreateNativeValue to CreateBcpDatatype. That sends records and arrays to
 * CreateRecord or CreateArray, which build defaults first and then fill them from the bytes, and
 * sends every other datatype to the byte-based CreateSimpleDatatype. Writing runs through
 * GetBcpMessageDataConvertibleFromValue, which builds records and arrays item by item from
 * byte-keyed dictionaries and falls back to per-datatype defaults. CreateInteger and
 * CreateUInteger pick integer widths from the bit length, and the class keeps no fields between
 * calls.
 */
namespace EvroDex.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using QuasaDex.Iodd.Core;

    /// <summary>
    /// Converts between raw parameter bytes, BCP datatype objects and native .NET values, guided by
    /// each value definition.
    /// </summary>
    public class BcpValueMappingService : IBcpValueMappingService
    {
        /// <summary>
        /// Takes no dependencies and sets no fields; every method works only from its arguments.
        /// </summary>
        public BcpValueMappingService()
        {
        }

        /// <summary>
        /// Dispatches on the definition's datatype. Record and Array go to builders that fill a
        /// default structure from the bytes, and any other datatype goes to the byte-based simple
        /// path, which throws ArgumentException for a datatype it does not list.
        /// </summary>
        public IBcpDatatype CreateBcpDatatype(byte[] bytes, IValueDefinition valueDefinition)
        {
            // A record or array datatype whose definition is not of the matching interface falls
            // through to the simple path.
            if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Record)
            {
                var valueDefinitionAsRecord = valueDefinition as IRecordValueDefinition;
                if (valueDefinitionAsRecord != null)
                {
                    return CreateRecord(bytes, valueDefinitionAsRecord);
                }
            }

            if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Array)
            {
                var valueDefinitionAsArray = valueDefinition as IArrayValueDefinition;
                if (valueDefinitionAsArray != null)
                {
                    return CreateArray(bytes, valueDefinitionAsArray);
                }
            }

            return CreateSimpleDatatype(bytes, valueDefinition);
        }

        /// <summary>
        /// Uses direct casts for float, bool, DateTime and TimeSpan, so a value of another runtime
        /// type throws InvalidCastException.
        /// </summary>
        public IBcpMessageDataConvertible GetBcpMessageDataConvertibleFromValueBasedOnSimpleDatatype(object value, Datatype type, int bitLength)
        {
            // The integer cases go through Convert, so any convertible value such as a boxed int
            // or a numeric string is accepted and then sized by bit length. For example, 300 as
            // UInteger with bitLength 8 ends up as a byte holding 44.
            switch (type)
            {
                case Datatype.UInteger:
                    // A negative value makes Convert.ToUInt64 throw OverflowException before any
                    // width is chosen.
                    return CreateUInteger(bitLength, System.Convert.ToUInt64(value));
                case Datatype.Integer:
                    return CreateInteger(bitLength, System.Convert.ToInt64(value));
                case Datatype.Float32:
                    return new BcpFloat32((float)value);
                case Datatype.Boolean:
                    return new BcpBoolean((bool)value);
                case Datatype.String:
                    // The bit length is divided by 8 and truncated, e.g. 20 bits gives 2 bytes;
                    // the byte cast also limits the result to 255.
                    return new BcpString((string)value, (byte)(bitLength / 8), BcpString.BcpStringEncoding.UTF8);
                case Datatype.Time:
                    return new BcpTime((DateTime)value);
                case Datatype.Timespan:
                    return new BcpTimeSpan((TimeSpan)value);
                case Datatype.OctetString:
                    // Unlike the cast-based cases, a value that is not an IList<string> is passed
                    // on as null here rather than failing with a cast exception.
                    return new BcpOctetString(value as IList<string>);
                default:
                    // Record and Array also end here, since this switch lists neither; only
                    // GetBcpMessageDataConvertibleFromValue handles them before calling this
                    // method.
                    throw new NotImplementedException($"The datatype {type.ToString()} is unknown.");
            }              
        }

        /// <summary>
        /// Mirrors CreateBcpDatatype for native values. Records and arrays are built from a
        /// byte-keyed dictionary, and any other datatype goes through the switch above with the
        /// definition's bit length.
        /// </summary>
        public IBcpMessageDataConvertible GetBcpMessageDataConvertibleFromValue(IValueDefinition valueDefinition, object value)
        {
            if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Record)
            {
                var valueDefinitionAsRecord = valueDefinition as IRecordValueDefinition;
                if (valueDefinitionAsRecord != null)
                {
                    // A value that is not a byte-keyed dictionary becomes null, and every item
                    // then takes its default.
                    var values = value as IDictionary<byte, object>;
                    return CreateRecordWithValues(valueDefinitionAsRecord, values);
                }
            }

            if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Array)
            {
                var valueDefinitionAsArray = valueDefinition as IArrayValueDefinition;
                if (valueDefinitionAsArray != null)
                {
                    // For arrays the byte keys are element positions starting at 1, so an entry
                    // keyed 0 is never read.
                    var values = value as IDictionary<byte, object>;
                    return CreateArrayWithValues(valueDefinitionAsArray, values);
                }
            }

            return GetBcpMessageDataConvertibleFromValueBasedOnSimpleDatatype(value, valueDefinition.DatatypeDefinition.Datatype, valueDefinition.DatatypeDefinition.BitLength);
        }

        public BcpRecord CreateRecordWithDefaultValue(IRecordValueDefinition valueDefinition)
        {
            // With null every item takes the default from CreateSimpleDatatype. For example,
            // integers get 0 at the width chosen from their bit length, and strings are empty with
            // the item's byte length.
            return CreateRecordWithValues(valueDefinition, null);
        }

        public BcpRecord CreateRecordWithValues(IRecordValueDefinition valueDefinition, IDictionary<byte, object> values)
        {
            if (valueDefinition.DatatypeDefinition.Datatype != Datatype.Record)
            {
                throw new ArgumentException($"Cannot create a BcpRecord with a variable definition of type {valueDefinition.DatatypeDefinition.Datatype}", nameof(valueDefinition));
            }

            var recordValues = new List<BcpRecordValue>();
            // The output order follows RecordItemValueDefinitions, not the dictionary, and
            // dictionary keys that match no item's sub-index are ignored.
            foreach (var itemValueDefinition in valueDefinition.RecordItemValueDefinitions)
            {
                IBcpSimpleDatatype recordItemValue = null;
                // Items are matched by sub-index; missing entries keep their datatype default
                // instead of failing.
                if (values == null || !values.ContainsKey(itemValueDefinition.ValueReference.SubIndex.Value))
                {
                    recordItemValue = CreateSimpleDatatypeWithDefaultValue(itemValueDefinition);
                }
                else
                {
                    // A present value of the wrong runtime type still yields the default for most
                    // datatypes, because CreateSimpleDatatype tests the type instead of casting.
                    // String is the exception, since its branch casts any non-null value.
                    recordItemValue = CreateSimpleDatatype(itemValueDefinition, values[itemValueDefinition.ValueReference.SubIndex.Value]);
                }

                // Each item carries its sub-index, its own bit length and its bit offset within
                // the record, taken from its item definition.
                recordValues.Add(new BcpRecordValue(itemValueDefinition.ValueReference.SubIndex.Value, recordItemValue, itemValueDefinition.DatatypeDefinition.BitLength, itemValueDefinition.BitOffset));
            }

            // The record's total bit length comes from the record's own definition, not from
            // adding up the items' lengths.
            return new BcpRecord(recordValues, valueDefinition.DatatypeDefinition.BitLength);
        }

        public BcpArray CreateArrayWithValues(IArrayValueDefinition valueDefinition, IDictionary<byte, object> values)
        {
            if (valueDefinition.DatatypeDefinition.Datatype != Datatype.Array)
            {
                throw new ArgumentException($"Cannot create a BcpArray with a variable definition of type {valueDefinition.DatatypeDefinition.Datatype}", nameof(valueDefinition));
            }

            // Elements come out in position order whatever order the dictionary holds, and every
            // element uses the single sub-type definition.
            var arrayValues = new List<IBcpSimpleDatatype>();
            // Array elements are keyed from 1 to NumberOfArrayElements, not from 0.
            for (int i = 1; i <= valueDefinition.NumberOfArrayElements; i++)
            {
                IBcpSimpleDatatype arrayItemValue = null;
                // Keys are bytes, so the lookup uses (byte)i. Beyond 255 elements the cast wraps,
                // for example element 256 looks up key 0.
                if (values == null || !values.ContainsKey((byte)i))
                {
                    arrayItemValue = CreateSimpleDatatypeWithDefaultValue(valueDefinition.SubTypeDatatypeDefinition);
                }
                else
                {
                    arrayItemValue = CreateSimpleDatatype(valueDefinition.SubTypeDatatypeDefinition, values[(byte)i]);
                }

                arrayValues.Add(arrayItemValue);
            }

            // The array receives the per-element bit length from the sub-type, not a total length.
            return new BcpArray(arrayValues, valueDefinition.SubTypeDatatypeDefinition.BitLength);
        }

        public object CreateNativeValue(byte[] bytes, IValueDefinition valueDefinition)
        {
            // Reading takes two steps: the bytes are decoded into a BCP object according to the
            // definition, then that object's NativeValue is returned.
            IBcpDatatype bcpDatatypeValue = CreateBcpDatatype(bytes, valueDefinition);

            return CreateNativeValue(bcpDatatypeValue);
        }

        public object CreateNativeValue(IBcpDatatype bcpDatatypeValue)
        {
            // Complex types are tried first. A value that is neither complex nor simple, including
            // null, gives null instead of throwing.
            var bcpDatatypeAsComplexDatatype = bcpDatatypeValue as IBcpComplexDatatype;
            if (bcpDatatypeAsComplexDatatype != null)
            {
                return bcpDatatypeAsComplexDatatype.NativeValue;
            }

            var bcpDatatypeAsSimpleDatatype = bcpDatatypeValue as IBcpSimpleDatatype;
            if (bcpDatatypeAsSimpleDatatype != null)
            {
                return bcpDatatypeAsSimpleDatatype.NativeValue;
            }

            return null;
        }

        private BcpRecord CreateRecord(byte[] bytes, IRecordValueDefinition valueDefinition)
        {
            // The only caller, CreateBcpDatatype, has already made the same check, so this guard
            // matters only for a new caller inside the class.
            if (valueDefinition.DatatypeDefinition.Datatype != Datatype.Record)
            {
                throw new ArgumentException($"Variable definition must be of type Record (but is {valueDefinition.DatatypeDefinition.Datatype}).", nameof(valueDefinition));
            }

            var values = new List<BcpRecordValue>();

            foreach (var subIndexValueDefinition in valueDefinition.RecordItemValueDefinitions)
            {
                // Every item starts from the default for its datatype and bit length, and the real
                // values arrive later through UpdateValuesWithBytes.
                values.Add(CreateRecordValue(subIndexValueDefinition));
            }

            var record = new BcpRecord(values, valueDefinition.DatatypeDefinition.BitLength);
            // The record is first built from defaults so each item knows its bit offset and
            // length, then the bytes fill in the values.
            record.UpdateValuesWithBytes(bytes);

            return record;
        }

        private BcpRecordValue CreateRecordValue(IRecordItemValueDefinition subIndexItemValueDefinition)
        {
            IBcpSimpleDatatype recordItemValue = CreateSimpleDatatypeWithDefaultValue(subIndexItemValueDefinition.DatatypeDefinition.Datatype, subIndexItemValueDefinition.DatatypeDefinition.BitLength);

            return CreateRecordValue(subIndexItemValueDefinition, recordItemValue);
        }

        private BcpRecordValue CreateRecordValue(IRecordItemValueDefinition subIndexValueDefinition, IBcpSimpleDatatype recordItemValue)
        {
            // Builds the item the same way as CreateRecordWithValues does, from its sub-index,
            // value, bit length and bit offset.
            return new BcpRecordValue(subIndexValueDefinition.ValueReference.SubIndex.Value, recordItemValue, subIndexValueDefinition.DatatypeDefinition.BitLength, subIndexValueDefinition.BitOffset);
        }

        private IBcpSimpleDatatype CreateSimpleDatatypeWithDefaultValue(IRecordItemValueDefinition subIndexValueDefinition)
        {
            return CreateSimpleDatatypeWithDefaultValue(subIndexValueDefinition.DatatypeDefinition.Datatype, subIndexValueDefinition.DatatypeDefinition.BitLength);
        }

        private IBcpSimpleDatatype CreateSimpleDatatype(IRecordItemValueDefinition subIndexValueDefinition, object value)
        {
            return CreateSimpleDatatype(subIndexValueDefinition.DatatypeDefinition.Datatype, subIndexValueDefinition.DatatypeDefinition.BitLength, value);
        }

        private BcpArray CreateArray(byte[] bytes, IArrayValueDefinition valueDefinition)
        {
            if (valueDefinition.DatatypeDefinition.Datatype != Datatype.Array)
            {
                throw new ArgumentException($"Variable definition must be of type Array (but is {valueDefinition.DatatypeDefinition.Datatype}).", nameof(valueDefinition));
            }

            // The element count comes from NumberOfArrayElements and the element bit length from
            // the sub-type definition.
            var value = new BcpArray(CreateArrayValues(valueDefinition, valueDefinition.NumberOfArrayElements), valueDefinition.SubTypeDatatypeDefinition.BitLength);
            // As in CreateRecord, the bytes are applied only after the array knows its element
            // count and width.
            value.UpdateValuesWithBytes(bytes);

            return value;
        }

        private IList<IBcpSimpleDatatype> CreateArrayValues(IArrayValueDefinition valueDefinition, int numberOfElements)
        {
            // Enumerable.Repeat puts the same default instance into every slot; the bytes are
            // applied only afterwards.
            return Enumerable.Repeat(CreateSimpleDatatypeWithDefaultValue(valueDefinition.SubTypeDatatypeDefinition), numberOfElements).ToList();
        }

        /// <summary>
        /// Decodes one value from the bytes according to its datatype. A Record or Array definition
        /// that is not of the matching interface ends at the final throw, since neither is listed
        /// here.
        /// </summary>
        private IBcpSimpleDatatype CreateSimpleDatatype(byte[] bytes, IValueDefinition valueDefinition)
        {
            if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Boolean)
            {
                // Boolean and Float32 are built through explicit conversions from byte[] defined
                // on those types.
                return (IBcpSimpleDatatype)(BcpBoolean)bytes;
            } 
            else if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Float32)
            {
                return (IBcpSimpleDatatype)(BcpFloat32)bytes;
            } 
            else if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Integer)
            {
                // Only the bytes are passed, so the definition's bit length plays no part in how
                // the integer is decoded here.
                return bytes.ToBcpInteger();
            } 
            else if (valueDefinition.DatatypeDefinition.Datatype == Datatype.OctetString)
            {
                return new BcpOctetString(bytes);
            } 
            else if (valueDefinition.DatatypeDefinition.Datatype == Datatype.String)
            {
                // The string is read from the bytes with UTF-8 encoding.
                return new BcpString(bytes, 0, BcpString.BcpStringEncoding.UTF8);
            } 
            else if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Time)
            {
                // The default BcpTime only serves as the receiver for CreateNewValueWithBytes, and
                // the value it returns is what this method returns.
                var value = default(BcpTime);
                return value.CreateNewValueWithBytes(bytes);
            } 
            else if (valueDefinition.DatatypeDefinition.Datatype == Datatype.Timespan)
            {
                var value = default(BcpTimeSpan);
                return value.CreateNewValueWithBytes(bytes);
            } 
            else if (valueDefinition.DatatypeDefinition.Datatype == Datatype.UInteger)
            {
                return bytes.ToBcpUInteger();
            }

            throw new ArgumentException($"Type {valueDefinition.DatatypeDefinition.Datatype} in variable definition is not supported", nameof(valueDefinition));
        }

        private IBcpSimpleDatatype CreateSimpleDatatypeWithDefaultValue(DatatypeDefinition datatypeDefinition)
        {
            return CreateSimpleDatatypeWithDefaultValue(datatypeDefinition.Datatype, datatypeDefinition.BitLength);
        }

        private IBcpSimpleDatatype CreateSimpleDatatypeWithDefaultValue(Datatype type, int bitLength)
        {
            // A null value makes every branch of CreateSimpleDatatype take its default path.
            return CreateSimpleDatatype(type, bitLength, null);
        }

        private IBcpSimpleDatatype CreateSimpleDatatype(DatatypeDefinition datatypeDefinition, object value)
        {
            return CreateSimpleDatatype(datatypeDefinition.Datatype, datatypeDefinition.BitLength, value);
        }

        /// <summary>
        /// A null value or one of the wrong type yields the datatype default rather than an error.
        /// </summary>
        private IBcpSimpleDatatype CreateSimpleDatatype(Datatype type, int bitLength, object value)
        {
            // The type tests are exact, not converting. For example, a boxed double 1.5 for a
            // Float32 item is not a float, so it yields the Float32 default.
            if (type == Datatype.Boolean)
            {
                if (value != null && value is bool)
                {
                    return new BcpBoolean((bool)value);
                }
                return default(BcpBoolean);
            } 
            else if (type == Datatype.Float32)
            {
                if (value != null && value is float)
                {
                    return new BcpFloat32((float)value);
                }
                return default(BcpFloat32);
            } 
            else if (type == Datatype.Integer)
            {
                // IsIntegerType decides which boxed types count. An accepted value goes through
                // Convert.ToInt64 and then CreateInteger, so 40000 with bitLength 16 throws
                // OverflowException rather than falling back to the default.
                if (value != null && value.IsIntegerType())
                {
                    return CreateInteger(bitLength, System.Convert.ToInt64(value));
                }
                return CreateIntegerWithDefaultValue(bitLength);
            } 
            else if (type == Datatype.OctetString)
            {
                // Only an IList<string> is accepted; anything else, null included, yields an empty
                // octet string.
                var valueAsList = value as IList<string>;
                if (valueAsList != null)
                {
                    return new BcpOctetString(valueAsList);
                }
                return new BcpOctetString(new List<string>());
            } 
            else if (type == Datatype.String)
            {
                // Any non-null value is cast to string, so a value of another type throws
                // InvalidCastException here instead of yielding the default.
                if (value != null)
                {
                    // Length in bytes is rounded up from bits, e.g. 12 bits needs 2 bytes.
                    return new BcpString((string)value, (byte)BinaryCalculations.CalculateNumberOfBytesRequiredForNumberOfBits(bitLength), BcpString.BcpStringEncoding.UTF8);
                }
                return new BcpString(string.Empty, (byte)BinaryCalculations.CalculateNumberOfBytesRequiredForNumberOfBits(bitLength), BcpString.BcpStringEncoding.UTF8);
            } 
            else if (type == Datatype.Time)
            {
                if (value != null && value is DateTime)
                {
                    return new BcpTime((DateTime)value);
                }
                // The fallback is DateTime's default, midnight on 1 January of year 1.
                return new BcpTime(default(DateTime));
            } 
            else if (type == Datatype.Timespan)
            {
                if (value != null && value is TimeSpan)
                {
                    return new BcpTimeSpan((TimeSpan)value);
                }
                return new BcpTimeSpan(default(TimeSpan));
            } 
            else if (type == Datatype.UInteger)
            {
                if (value != null && value.IsUIntegerType())
                {
                    return CreateUInteger(bitLength, System.Convert.ToUInt64(value));
                } 
                return CreateUIntegerWithDefaultValue(bitLength);
            }

            throw new ArgumentException($"Type {type} cannot be converted to IBcpBasicDatatype", nameof(type));
        }

        private IBcpSimpleDatatype CreateIntegerWithDefaultValue(int bitLength)
        {
            // Zero fits every width, so this path never reaches the overflow cases in
            // CreateInteger.
            return CreateInteger(bitLength, 0);
        }

        /// <summary>
        /// The width is chosen from the bit length, e.g. 12 bits gives a 16-bit integer. The 8-bit
        /// case truncates with an unchecked cast, while the wider cases use Convert and throw
        /// OverflowException when the value does not fit.
        /// </summary>
        private IBcpSimpleDatatype CreateInteger(int bitLength, long value)
        {
            // The bounds are inclusive: up to 8 bits gives BcpInteger8, 9 to 16 gives
            // BcpInteger16, 17 to 32 gives BcpInteger32, and anything larger, such as 40 bits,
            // gives BcpInteger64. A bit length of zero or less also lands in the 8-bit case.
            if (bitLength <= 8)
            {
                // The cast keeps the low 8 bits, so 200 becomes -56.
                return new BcpInteger8((sbyte)value);
            } 
            else if (bitLength <= 16)
            {
                // Int16 tops out at 32767, so for example 40000 throws OverflowException.
                return new BcpInteger16(System.Convert.ToInt16(value));
            }
            else if (bitLength <= 32)
            {
                return new BcpInteger32(System.Convert.ToInt32(value));
            }

            // No conversion is needed because the value is already a long.
            return new BcpInteger64(value);
        }

        private IBcpSimpleDatatype CreateUIntegerWithDefaultValue(int bitLength)
        {
            return CreateUInteger(bitLength, 0);
        }

        /// <summary>
        /// Same width choice as CreateInteger; only the 8-bit case wraps instead of throwing.
        /// </summary>
        private IBcpSimpleDatatype CreateUInteger(int bitLength, ulong value)
        {
            // The bit-length bounds match CreateInteger, so 12 bits gives BcpUInteger16.
            if (bitLength <= 8)
            {
                // The cast keeps the low 8 bits, so 300 becomes 44.
                return new BcpUInteger8((byte)value);
            }
            else if (bitLength <= 16)
            {
                // UInt16 tops out at 65535, so for example 70000 throws OverflowException.
                return new BcpUInteger16(System.Convert.ToUInt16(value));
            }
            else if (bitLength <= 32)
            {
                return new BcpUInteger32(System.Convert.ToUInt32(value));
            }

            return new BcpUInteger64(value);
        }
    }
}
