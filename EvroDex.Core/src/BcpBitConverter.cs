/*
 * Converts primitive values to and from byte arrays in big-endian order, whatever the host's byte
 * order. Each GetBytes overload takes the host-order bytes from BitConverter and reverses them on
 * little-endian hosts. Each To* method decodes a fixed-width slice of a caller's array. On
 * little-endian hosts it first copies and reverses that slice, and on big-endian hosts it hands
 * the array straight to BitConverter. The class has no state, so calls can come in any order.
 */
using System;

namespace EvroDex.Core
{
    public static class BcpBitConverter
    {
        /// <summary>
        /// BitConverter gives host order, so on a little-endian host the array is reversed to put
        /// the most significant byte first. Example: 0x0102030405060708 comes back as
        /// {01,02,03,04,05,06,07,08}.
        /// </summary>
        public static byte[] GetBytes(ulong value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        /// <summary>
        /// Four bytes, most significant first. Example: 0x11223344 gives {11,22,33,44}.
        /// </summary>
        public static byte[] GetBytes(uint value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        /// <summary>
        /// Two bytes, high byte first. Example: 0x1234 gives {12,34}.
        /// </summary>
        public static byte[] GetBytes(ushort value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        /// <summary>
        /// The four IEEE 754 bytes of the float, with the sign and exponent byte first.
        /// </summary>
        public static byte[] GetBytes(float value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        public static byte[] GetBytes(long value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        public static byte[] GetBytes(int value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        public static byte[] GetBytes(short value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        /// <summary>
        /// The eight IEEE 754 bytes of the double, with the sign and exponent byte first.
        /// </summary>
        public static byte[] GetBytes(double value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        /// <summary>
        /// A char is one UTF-16 code unit, so this returns two bytes with the high byte first.
        /// </summary>
        public static byte[] GetBytes(char value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        /// <summary>
        /// BitConverter gives a single byte here, so the reversal leaves it as it is.
        /// </summary>
        public static byte[] GetBytes(bool value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        /// <summary>
        /// Reads one byte at startIndex. The one-byte copy has the same form as the wider readers,
        /// and reversing a single byte does not change it.
        /// </summary>
        public static bool ToBoolean(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
            {
                var tmp = new byte[1];
                // Copying into tmp keeps the caller's array unchanged. If fewer bytes remain after
                // startIndex than tmp needs, Buffer.BlockCopy throws.
                Buffer.BlockCopy(value, startIndex, tmp, 0, tmp.Length);
                Array.Reverse(tmp);
                return BitConverter.ToBoolean(tmp, 0);
            }
            return BitConverter.ToBoolean(value, startIndex);
        }

        /// <summary>
        /// Reads two bytes, high byte first, as a UTF-16 code unit.
        /// </summary>
        public static char ToChar(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
            {
                var tmp = new byte[2];
                Buffer.BlockCopy(value, startIndex, tmp, 0, tmp.Length);
                Array.Reverse(tmp);
                return BitConverter.ToChar(tmp, 0);
            }
            return BitConverter.ToChar(value, startIndex);
        }

        /// <summary>
        /// Reads eight bytes starting at startIndex and reverses them on little-endian hosts before
        /// decoding them as an IEEE 754 double.
        /// </summary>
        public static double ToDouble(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
            {
                var tmp = new byte[8];
                Buffer.BlockCopy(value, startIndex, tmp, 0, tmp.Length);
                Array.Reverse(tmp);
                return BitConverter.ToDouble(tmp, 0);
            }
            return BitConverter.ToDouble(value, startIndex);
        }

        /// <summary>
        /// Example: {FF,FE} at startIndex 0 is reversed to {FE,FF} on a little-endian host and
        /// decodes to -2.
        /// </summary>
        public static short ToInt16(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
            {
                var tmp = new byte[2];
                Buffer.BlockCopy(value, startIndex, tmp, 0, tmp.Length);
                Array.Reverse(tmp);
                return BitConverter.ToInt16(tmp, 0);
            }
            return BitConverter.ToInt16(value, startIndex);
        }

        /// <summary>
        /// Example: {00,00,01,00} is reversed to {00,01,00,00} and decodes to 256.
        /// </summary>
        public static int ToInt32(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
            {
                var tmp = new byte[4];
                Buffer.BlockCopy(value, startIndex, tmp, 0, tmp.Length);
                Array.Reverse(tmp);
                return BitConverter.ToInt32(tmp, 0);
            }
            return BitConverter.ToInt32(value, startIndex);
        }

        /// <summary>
        /// Reads eight bytes from startIndex, most significant first, as a signed 64-bit value.
        /// </summary>
        public static long ToInt64(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
            {
                var tmp = new byte[8];
                Buffer.BlockCopy(value, startIndex, tmp, 0, tmp.Length);
                Array.Reverse(tmp);
                return BitConverter.ToInt64(tmp, 0);
            }
            return BitConverter.ToInt64(value, startIndex);
        }

        /// <summary>
        /// Reads four IEEE 754 bytes, sign and exponent first.
        /// </summary>
        public static float ToSingle(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
            {
                var tmp = new byte[4];
                Buffer.BlockCopy(value, startIndex, tmp, 0, tmp.Length);
                Array.Reverse(tmp);
                return BitConverter.ToSingle(tmp, 0);
            }
            return BitConverter.ToSingle(value, startIndex);
        }

        /// <summary>
        /// Example: {12,34} is reversed to {34,12} and decodes to 0x1234.
        /// </summary>
        public static ushort ToUInt16(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
            {
                var tmp = new byte[2];
                Buffer.BlockCopy(value, startIndex, tmp, 0, tmp.Length);
                Array.Reverse(tmp);
                return BitConverter.ToUInt16(tmp, 0);
            }
            return BitConverter.ToUInt16(value, startIndex);
        }

        /// <summary>
        /// Reads four bytes, most significant first, as an unsigned 32-bit value.
        /// </summary>
        public static uint ToUInt32(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
            {
                var tmp = new byte[4];
                Buffer.BlockCopy(value, startIndex, tmp, 0, tmp.Length);
                Array.Reverse(tmp);
                return BitConverter.ToUInt32(tmp, 0);
            }
            return BitConverter.ToUInt32(value, startIndex);
        }

        /// <summary>
        /// Reads eight bytes, most significant first, as an unsigned 64-bit value.
        /// </summary>
        public static ulong ToUInt64(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
            {
                var tmp = new byte[8];
                Buffer.BlockCopy(value, startIndex, tmp, 0, tmp.Length);
                Array.Reverse(tmp);
                return BitConverter.ToUInt64(tmp, 0);
            }
            return BitConverter.ToUInt64(value, startIndex);
        }
    }
}
