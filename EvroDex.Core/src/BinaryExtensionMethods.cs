/*
 * Returns a copy of the array, reversed on little-endian hosts, and leaves the input array
 * unchanged.
 */
using System;

namespace EvroDex.Core
{
    public static class BinaryExtensionMethods
    {
        public static byte[] ConvertBcpEndianessToSystemsEndianess(this byte[] data)
        {
            var copy = new byte[data.Length];
            Array.Copy(data, copy, data.Length);

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(copy);
            }

            return copy;
        }
    }
}
