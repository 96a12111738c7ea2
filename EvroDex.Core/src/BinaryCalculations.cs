/*
 * Bit and byte helpers for the Bcp packing code. Byte arrays are treated as big-endian, with index
 * 0 holding the most significant bits, while bitmask positions count from the least significant
 * bit of a single byte. The shift helpers change arrays in place, and the sign helpers read and
 * extend two's complement values.
 */
using System;

namespace EvroDex.Core
{
    public static class BinaryCalculations
    {
        private const int MAX_BIT_BOUNDARY = 8;

        public static int CalculateNumberOfBytesRequiredForNumberOfBits(int numberOfBits)
        {
            // Rounds up: 13 bits need 2 bytes, 16 bits need 2, and 0 bits need 0.
            return (numberOfBits / 8) + ((numberOfBits % 8) == 0 ? 0 : 1);
        }

        public static int CalculateNumberOfBytesRequiredForNumberOfBits(int numberOfBits, int bitOffset)
        {
            // Adds the position inside the first byte, so 5 bits starting at offset 6 span 11 bits
            // and need 2 bytes.
            return CalculateNumberOfBytesRequiredForNumberOfBits(numberOfBits + (bitOffset % 8));
        }

        public static int CalculateByteIndexForBitOffset(int bitOffset)
        {
            return (bitOffset / 8);
        }

        public static Byte CalculateBitmaskForBits(int bitOffset, int numberOfBits)
        {
            if (bitOffset < 0 || numberOfBits < 0)
            {
                throw new ArgumentException(string.Format("The number of bits {0} and the bit offset {1} must be greater than 0", numberOfBits, bitOffset));
            }
                
            if ((bitOffset + numberOfBits) > MAX_BIT_BOUNDARY)
            {
                throw new ArgumentException(string.Format("The number of bits {0} from the bit offset {1} must be less or equal to 8", numberOfBits, bitOffset));
            }

            // The offset counts from the least significant bit: offset 2 with 3 bits gives 0x1C,
            // and 8 bits at offset 0 give 0xFF.
            return (byte)(((1 << numberOfBits) - 1) << bitOffset);
        }

        /// <summary>
        /// Shifts the whole array left as one number; bits leaving bytes[0] are lost and zeros
        /// enter at the end.
        /// </summary>
        public static void LeftShiftBytes(Byte[] bytes, int numberOfBits)
        {
            // Ascending order matters because bytes[i + 1] must still be unshifted when its high
            // bits are carried into bytes[i].
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = (byte)(bytes[i] << numberOfBits);
                if (i + 1 < bytes.Length)
                {
                    int shiftedValue = bytes[i + 1] >> (MAX_BIT_BOUNDARY - numberOfBits);
                    bytes[i] = (byte)(bytes[i] | shiftedValue);
                }
            }
        }

        public static void RightShiftBytes(Byte[] bytes, int numberOfBits)
        {
            // Descending order for the same reason: bytes[i - 1] is read before it is shifted.
            for (int i = bytes.Length - 1; i >= 0; i--)
            {
                bytes[i] = (byte)(bytes[i] >> numberOfBits);
                if (i - 1 >= 0)
                {
                    int shiftedValue = bytes[i - 1] << (MAX_BIT_BOUNDARY - numberOfBits);
                    bytes[i] = (byte)(bytes[i] | shiftedValue);
                }
            }
        }

        public static byte[] CreateNegativeSignBytes(int numberOfBytes)
        {
            if (numberOfBytes < 0)
            {
                throw new ArgumentException("The numberOfBytes-value must be greater or equal to 0", "numberOfBytes");
            }

            // Zero gives an empty array; otherwise each byte is 0xFF, the sign fill for a negative
            // two's complement number.
            var bytes = new byte[numberOfBytes];
            const int MAX_BYTE_VALUE = 255;
            for (int counter = 0; counter < numberOfBytes; counter++)
            {
                bytes[counter] = MAX_BYTE_VALUE;
            }

            return bytes;
        }

        public static int GetTwoComplementSignForBytes(byte[] bytes, bool bigEndian = false)
        {
            if (bytes == null || bytes.Length == 0)
            {
                throw new ArgumentException("The byte-array must have a length of at least 1.", "bytes");
            }   

            // This is 0x80, the sign bit of the most significant byte: bytes[0] when big-endian,
            // the last byte otherwise. Zero and positive values both give 1.
            var bitmask = BinaryCalculations.CalculateBitmaskForBits(MAX_BIT_BOUNDARY - 1, 1);
            if (bigEndian)
            {
                if ((bytes[0] & bitmask) != 0)
                {
                    return (-1);
                }

                return 1;
            }

            if ((bytes[bytes.Length - 1] & bitmask) != 0)
            {
                return (-1);
            }

            return 1;
        }

        public static byte[] PadTwoComplementBigEndianBytes(byte[] bytes, int numberOfBytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }

            if (numberOfBytes < bytes.Length)
            {
                throw new ArgumentException(string.Format("The {0}={1} must be greater than {2}.Length={3}", "numberOfBytes", numberOfBytes, "bytes", bytes.Length), "numberOfBytes");
            }

            int numberOfPadBytes = (numberOfBytes - bytes.Length);
            byte[] pad = new byte[numberOfBytes];
            Array.Copy(bytes, 0, pad, (numberOfBytes - bytes.Length), bytes.Length);

            // Sign-extends into the leading bytes. {0x80} padded to 3 gives {0xFF, 0xFF, 0x80},
            // and {0x7F} gives {0x00, 0x00, 0x7F}. An empty input throws here from the sign check.
            if (GetTwoComplementSignForBytes(bytes, true) < 0)
            {
                var negativeSignBytes = CreateNegativeSignBytes(numberOfPadBytes);
                Array.Copy(negativeSignBytes, 0, pad, 0, negativeSignBytes.Length);
            }

            return pad;
        }
    }
}
