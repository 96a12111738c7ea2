/*
 * Holds simple values keyed by sub-index, each at its own bit offset inside a record of fixed bit
 * length, and converts between them and a byte buffer. Offsets count from the least significant
 * bit of the last byte, so a value at offset 0 sits at the right end. UpdateValuesWithBytes
 * decodes a buffer into new values. ConvertToBcpMessageData first checks that the values fit and
 * then packs them. Enumeration runs over a copy of the values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvroDex.Core
{
    public class BcpRecord : IBcpComplexDatatype, System.Collections.IEnumerable
    {
        /// <summary>
        /// Built by MapSubIndicesToValues; a repeated sub-index keeps only the last value given.
        /// </summary>
        private IDictionary<int, BcpRecordValue> _recordValuesBySubIndex;
        private readonly int _bitLength;

        public BcpRecord(IList<BcpRecordValue> recordValues, int bitLength)
        {
            _recordValuesBySubIndex = MapSubIndicesToValues(recordValues);
            _bitLength = bitLength;
        }

        public IList<BcpRecordValue> Values
        {
            get 
            { 
                // A copy, so callers cannot change the record through it; its order is the
                // dictionary's enumeration order.
                return new List<BcpRecordValue>(_recordValuesBySubIndex.Values);
            }
        }

        public BcpRecordValue this[int subIndex]
        {
            get 
            {
                try
                {
                    return _recordValuesBySubIndex[subIndex];
                }
                catch (KeyNotFoundException)
                {
                    // KeyNotFoundException is swapped for the record's own exception, which names
                    // the missing sub-index.
                    throw new BcpSubIndexNotFoundException(string.Format("The given sub-index {0} was not present in the record.", subIndex));
                }
            }
        }

        public void UpdateValuesWithBytes(byte[] bytes)
        {
            var updatedValues = new Dictionary<int, BcpRecordValue>();
            foreach (var recordValue in _recordValuesBySubIndex.Values)
            {
                // Converts the offset counted from the right into the left-to-right position
                // BitReader expects. With 2 bytes, offset 3 and length 4, the read starts at 16 -
                // 3 - 4 = 9 and covers bits 9 to 12.
                var valueBytes = BitReader.GetBitsRightAlignedFromLTRBytes(bytes, (bytes.Length * 8 - recordValue.Offset - recordValue.BitLength), recordValue.BitLength);
                var updatedValue = recordValue.Value.CreateNewValueWithBytes(valueBytes);
                // The new entries keep sub-index, length and offset, and the dictionary is swapped
                // only after every value has been decoded.
                updatedValues[recordValue.SubIndex] = new BcpRecordValue(recordValue.SubIndex, updatedValue, recordValue.BitLength, recordValue.Offset);
            }
            _recordValuesBySubIndex = updatedValues;
        }

        public IDictionary<byte, object> NativeValue 
        { 
            get 
            {
                return Values.ToDictionary(x => x.SubIndex, x => (x.Value.NativeValue));
            }
        }
            
        public byte[] ConvertToBcpMessageData()
        {
            var bitLengthForAllValues = CalculateBitLengthForAllValues();
            // Measured from the value with the largest offset, whose offset plus length must fit
            // within _bitLength.
            if (bitLengthForAllValues > _bitLength)
            {
                throw new InvalidCsddException(string.Format("Record values require min bit length of {0} but record only has bit length {1}", bitLengthForAllValues, _bitLength));
            }

            var byteLength = BinaryCalculations.CalculateNumberOfBytesRequiredForNumberOfBits(_bitLength);
            var recordBytes = new byte[byteLength];
                
            var shiftedTemp = new byte[byteLength];

            foreach (var recordValue in _recordValuesBySubIndex.Values)
            {
                var valueBytes = recordValue.Value.ConvertToBcpMessageData();

                // The value's bytes end dataOffset whole bytes from the right, and the shift adds
                // the remaining bits. With 2 bytes and offset 11, a one-byte value goes to index
                // 0, and a left shift of 3 puts its lowest bit at position 11 from the right.
                var dataOffset = recordValue.Offset / 8;
                Buffer.BlockCopy(valueBytes, 0, shiftedTemp, shiftedTemp.Length - dataOffset - valueBytes.Length, valueBytes.Length);

                var bitOffset = recordValue.Offset % 8;
                BinaryCalculations.LeftShiftBytes(shiftedTemp, bitOffset);

                for (int i = shiftedTemp.Length - 1; i >= 0; i--)
                {
                    recordBytes[i] |= shiftedTemp[i];
                    // shiftedTemp is reused for every value, so it is cleared here to keep one
                    // value's bits out of the next.
                    shiftedTemp[i] = 0;
                }
            }

            return recordBytes;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public BcpRecordEnumerator GetEnumerator()
        {
            // Enumerates the snapshot from Values, so later updates do not affect a running
            // enumeration.
            return new BcpRecordEnumerator(Values);
        }

        private IDictionary<int, BcpRecordValue> MapSubIndicesToValues(IList<BcpRecordValue> recordValues)
        {
            var result = new Dictionary<int, BcpRecordValue>();

            // A null list gives an empty record, whose bit length for all values is 0.
            if (recordValues == null)
            {
                return result;
            }

            foreach (var recordValue in recordValues)
            {
                result[recordValue.SubIndex] = recordValue;
            }

            return result;
        }

        private BcpRecordValue GetRecordValueWithLargestOffset()
        {
            int resultSubIndex = -1;
            int maxOffset = -1;

            foreach (var recordValue in _recordValuesBySubIndex.Values)
            {
                if (recordValue.Offset > maxOffset)
                {
                    maxOffset = recordValue.Offset;
                    resultSubIndex = recordValue.SubIndex;
                }
            }

            // Returns null when the record is empty.
            if (resultSubIndex < 0)
            {
                return null;
            }

            return _recordValuesBySubIndex[resultSubIndex];
        }

        private int CalculateBitLengthForAllValues()
        {
            var recordValue = GetRecordValueWithLargestOffset();
            if (recordValue == null)
            {
                return 0;
            }
            return recordValue.Offset + recordValue.BitLength;
        }
    }
}
