/*
 * Describes one field of a BcpRecord: its sub-index, its simple value, its bit length and its
 * offset from the record's right end. Only Value can be replaced after construction.
 */
using System;

namespace EvroDex.Core
{
    public class BcpRecordValue
    {
        public BcpRecordValue(byte subIndex, IBcpSimpleDatatype aValue, int bitLength, int offset)
        {
            SubIndex = subIndex;
            Value = aValue;
            BitLength = bitLength;
            Offset = offset;
        }

        public byte SubIndex
        {
            get;
            private set;
        }

        public IBcpSimpleDatatype Value
        {
            get;
            set;
        }

        public int Offset 
        {
            get;
            private set;
        }

        public int BitLength
        {
            get;
            private set;
        }

        public int ByteLength
        {
            get
            {
                // Rounded up to whole bytes, so 13 bits give 2.
                return BinaryCalculations.CalculateNumberOfBytesRequiredForNumberOfBits(BitLength);
            }
        }

        public override string ToString()
        {
            return string.Format("[BcpRecordValue: SubIndex={0}, Value={1}, Offset={2}, BitLength={3}]", 
                SubIndex, 
                Value, 
                Offset, 
                BitLength);
        }

        public override bool Equals(object obj)
        {
            var recordValue = obj as BcpRecordValue;
            if (recordValue == null)
            {
                return false;
            }

            // Two values are equal when all four fields match; Value is compared with its own
            // Equals, and two null Values count as equal.
            if (SubIndex != recordValue.SubIndex || 
                    !(
                        (Value != null && Value.Equals(recordValue.Value)) ||
                        (Value == null && recordValue.Value == null)
                     ) ||
                    BitLength != recordValue.BitLength ||
                    Offset != recordValue.Offset)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // The hash is built from the text of the same four fields, so it changes if Value is
            // replaced.
            return ((string.Format("{0}-{1}-{2}-{3}", SubIndex, Value, Offset, BitLength)).GetHashCode());
        }
    }
}
