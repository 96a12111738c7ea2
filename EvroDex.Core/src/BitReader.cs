/*
 * Extracts runs of bits. The single-byte methods count offsets from the least significant bit and
 * move the run to the bottom or the top of a byte. GetBitsRightAlignedFromLTRBytes counts from the
 * most significant bit of bytes[0] and returns the run as right-aligned big-endian bytes, which is
 * how BcpArray and BcpRecord decode their values.
 */
using System;

namespace EvroDex.Core
{
    public static class BitReader
    {
        public static Byte GetBitsRightAligned(Byte aByte, int offset, int numberOfBits)
        {
            if (offset < 0 || offset > 8)
            {
                throw new ArgumentException("The offset must be an integer between 0 and 8.", "offset");
            }

            if (numberOfBits < 0 || numberOfBits > 8)
            {
                throw new ArgumentException("The number of bits must be an integer between 0 and 8.", "numberOfBits");
            }

            if (offset + numberOfBits > 8)
            {
                throw new ArgumentException(string.Format("The number of bits ({0}) cannot be read from offset {1}.", numberOfBits, offset), "numberOfBits");
            }

            // For 0xB4 with offset 2 and 3 bits, the mask 0x1C leaves 0x14, and the shift returns
            // 5.
            var bitmask = BinaryCalculations.CalculateBitmaskForBits(offset, numberOfBits);

            //align to the right: xxx*-----, xxx -> ------*xxx
            return (byte)((byte)(aByte & bitmask) >> offset);
        }

        public static Byte GetBitsLeftAligned(Byte aByte, int offset, int numberOfBits)
        {
            if (offset < 0 || offset > 8)
            {
                throw new ArgumentException("The offset must be an integer between 0 and 8.", "offset");
            }

            if (numberOfBits < 0 || numberOfBits > 8)
            {
                throw new ArgumentException("The number of bits must be an integer between 0 and 8.", "numberOfBits");
            }

            if (offset + numberOfBits > 8)
            {
                throw new ArgumentException(string.Format("The number of bits ({0}) cannot be read from offset {1}.", numberOfBits, offset), "numberOfBits");
            }

            // For the same input (0xB4, offset 2, 3 bits), the masked 0x14 is shifted left by 3 to
            // give 0xA0.
            var bitmask = BinaryCalculations.CalculateBitmaskForBits(offset, numberOfBits);

            //align to the left: -----xxx* -> xxx*------
            return (byte)((byte)(aByte & bitmask) << (8 - offset - numberOfBits));
        }

        public static Byte[] GetBitsRightAlignedFromLTRBytes(Byte[] bytes, int offset, int numberOfBits)
        {
            if (offset < 0 || offset > (bytes.Length * 8))
            {
                throw new ArgumentException(string.Format("The offset must be an integer between 0 and the bit-length of the byte-array ({0}).", bytes.Length), "offset");
            }

            if (numberOfBits < 0 || (offset + numberOfBits) > (bytes.Length * 8))
            {
                throw new ArgumentException(string.Format("The number of bits {0} starting from the offset {1} must fit into the byte-array ({2} bytes).", numberOfBits, offset, bytes.Length), "numberOfBits");
            }
             
            // Holds numberOfBits rounded up to whole bytes, with any spare bits at the top of
            // result[0].
            var result = new Byte[BinaryCalculations.CalculateNumberOfBytesRequiredForNumberOfBits(numberOfBits)];

            var byteOffset = BinaryCalculations.CalculateByteIndexForBitOffset(offset);
            var totalBytePad = BinaryCalculations.CalculateNumberOfBytesRequiredForNumberOfBits(numberOfBits, offset);

            var temp = new Byte[totalBytePad];
            // temp covers every byte the run touches, starting with the byte that holds its first
            // bit.
            Buffer.BlockCopy(bytes, byteOffset, temp, 0, totalBytePad);

            // Positive means the run starts further right than its place in the result, so it is
            // shifted left and the leading bytes are kept; negative means it is shifted right and
            // the trailing bytes are kept. For {0xB4, 0xC0}, offset 6 and 5 bits, padDiff = (6 -
            // 3) % 8 = 3, and the left shift makes temp[0] 0xA6.
            int padDiff = (offset % 8 - (8 - (numberOfBits % 8))) % 8;
            if (padDiff > 0)
            {
                BinaryCalculations.LeftShiftBytes(temp, padDiff);
                Buffer.BlockCopy(temp, 0, result, 0, result.Length);
            }
            else if (padDiff < 0)
            {
                var padDiffAbs = Math.Abs(padDiff);
                BinaryCalculations.RightShiftBytes(temp, padDiffAbs);
                Buffer.BlockCopy(temp, (temp.Length - result.Length), result, 0, result.Length);
            }
            else
            {
                Buffer.BlockCopy(temp, 0, result, 0, result.Length);
            }

            if ((numberOfBits % 8) != 0)
            {
                //clear bits >=numberOfBits
                var bitmask = BinaryCalculations.CalculateBitmaskForBits(0, (numberOfBits % 8));
                // Clears bits above the run that came from earlier in the source, so 0xA6 & 0x1F
                // gives 0x06.
                result[0] = (byte)(result[0] & bitmask);
            }

            return result;
        }
    }
}
