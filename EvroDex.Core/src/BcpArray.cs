/*
 * Packs a fixed number of simple values of equal bit width back to back into one byte buffer and
 * decodes them again. Bit positions run from the most significant bit of the first byte, with
 * padding bits in front so the last value ends on the buffer's last bit. UpdateValuesWithBytes and
 * ConvertToBcpMessageData both take their positions from CalculateBitOffsetForIndex, and
 * enumeration goes through BcpArrayEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace EvroDex.Core
{
    public class BcpArray : IBcpComplexDatatype, IEnumerable
    {
        /// <summary>
        /// UpdateValuesWithBytes swaps in a new list with the same count, so _bitLengthOfAllValues
        /// stays correct.
        /// </summary>
        private IList<IBcpSimpleDatatype> _arrayValues;
        private readonly int _bitLengthOfASingleValue;
        private readonly int _bitLengthOfAllValues;

        public BcpArray(IList<IBcpSimpleDatatype> arrayValues, int bitLengthOfASingleValue)
        {
            _arrayValues = arrayValues;
            _bitLengthOfASingleValue = bitLengthOfASingleValue;
            _bitLengthOfAllValues = (_bitLengthOfASingleValue * _arrayValues.Count);
        }

        public IList<IBcpSimpleDatatype> Values
        { 
            get 
            { 
                // A copy, so changes to it do not reach the array.
                return new List<IBcpSimpleDatatype>(_arrayValues);
            }
        }

        /// <summary>
        /// 1-based: this[1] is the first value, and this[0] is out of range.
        /// </summary>
        public IBcpSimpleDatatype this[int index]
        {
            get
            {
                return _arrayValues[index - 1];
            }
        }

        /// <summary>
        /// Each value builds its replacement from its own slice via CreateNewValueWithBytes. The
        /// new list replaces the old one only after every slice is read, so a failing read leaves
        /// the array as it was.
        /// </summary>
        public void UpdateValuesWithBytes(byte[] bytes)
        {
            var updatedValues = new List<IBcpSimpleDatatype>();
            for (int i = 0; i < _arrayValues.Count; i++)
            {
                var value = _arrayValues[i];
                var bitOffset = CalculateBitOffsetForIndex(i);
                var valueBytes = BitReader.GetBitsRightAlignedFromLTRBytes(bytes, bitOffset, _bitLengthOfASingleValue);
                var updatedValue = value.CreateNewValueWithBytes(valueBytes);
                updatedValues.Add(updatedValue);
            }

            _arrayValues = updatedValues;
        }

        public IDictionary<byte, object> NativeValue 
        {
            get
            {
                var result = new Dictionary<byte, object>();
                for (int i = 0; i < _arrayValues.Count; i++)
                {
                    // Keys are 1-based, like the indexer.
                    result.Add(Convert.ToByte(1+i), _arrayValues[i].NativeValue);
                }

                return result;
            }
        }

        public byte[] ConvertToBcpMessageData()
        {
            var result = new byte[BinaryCalculations.CalculateNumberOfBytesRequiredForNumberOfBits(_bitLengthOfAllValues)];

            for (int i = 0; i < _arrayValues.Count; i++)
            {
                var valueBytes = _arrayValues[i].ConvertToBcpMessageData();
                var bitOffset = CalculateBitOffsetForIndex(i); 
                // This is the number of unused high bits in a value's right-aligned bytes, and it
                // is 8 when the width is a whole number of bytes.
                int shiftOffset = 8 - (_bitLengthOfASingleValue % 8);
                var shifted = new byte[BinaryCalculations.CalculateNumberOfBytesRequiredForNumberOfBits((bitOffset % 8) + _bitLengthOfASingleValue)];

                // Negative means shift left and positive means shift right. For 3 values of 5
                // bits, value 0 at offset 1 gives (1 - 3) % 8 = -2. Value 1 at offset 6 gives 3
                // and spills into byte 1. Value 2 at offset 11 gives 0 and is used unshifted.
                int diff = ((bitOffset % 8) - shiftOffset) % 8;
                if (diff < 0)
                {
                    Buffer.BlockCopy(valueBytes, 0, shifted, (shifted.Length - valueBytes.Length), valueBytes.Length);
                    BinaryCalculations.LeftShiftBytes(shifted, Math.Abs(diff));
                }
                else if (diff > 0)
                {
                    Buffer.BlockCopy(valueBytes, 0, shifted, 0, valueBytes.Length);
                    BinaryCalculations.RightShiftBytes(shifted, diff);
                }
                else
                {
                    shifted = valueBytes;
                }

                var byteOffset = BinaryCalculations.CalculateByteIndexForBitOffset(bitOffset);
                for (int byteCounter = 0; byteCounter < shifted.Length; byteCounter++)
                {
                    // OR keeps the bits that earlier values wrote into a shared byte.
                    result[byteOffset + byteCounter] = (byte)(result[byteOffset + byteCounter] | shifted[byteCounter]);
                }
            }

            return result;
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The enumerator keeps the list that is current at this call, so a later
        /// UpdateValuesWithBytes does not change what it yields.
        /// </summary>
        public BcpArrayEnumerator GetEnumerator()
        {
            return new BcpArrayEnumerator(_arrayValues);
        }

        private int CalculateBitOffsetForIndex(int index)
        {
            // Leading padding bits come first when the total length is not a whole number of
            // bytes. For example, 3 values of 5 bits take 15 bits, so they start at bit 1 of 16.
            return (((8 - _bitLengthOfAllValues % 8) % 8) + (index * _bitLengthOfASingleValue));
        }
    }
}
