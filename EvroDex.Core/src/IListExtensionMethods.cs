using System;
using System.Collections.Generic;

namespace EvroDex.Core
{
    /// <summary>
    /// Helper Methods for dealing with <see cref="IList{T}" /> collections.
    /// </summary>
    public static class IListExtensionMethods
    {
        /// <summary>
        /// Calculate the total number of bytes in a given set of byte-arrays.
        /// </summary>
        /// <param name="listOfBytes">The collection of <see cref="byte[]" />.</param>
        /// <returns>The total number of bytes.</returns>
        public static int CalculateTotalNumberOfBytes(this IList<byte[]> listOfBytes)
        {
            var totalNumberOfBytes = 0;
            // Empty list gives 0; a null element throws NullReferenceException.
            foreach (var bytes in listOfBytes)
            {
                totalNumberOfBytes += bytes.Length;
            }
            return totalNumberOfBytes;
        }

        /// <summary>
        /// Concatenate a given set of byte-arrays into a single byte-array.
        /// </summary>
        /// <param name="listOfBytes">The collection of <see cref="byte[]" />.</param>
        /// <returns>The concatenated byte array.</returns>
        public static byte[] ConcatenateBytes(this IList<byte[]> listOfBytes)
        {
            // The total is computed first so the result can be allocated once at its final size.
            var totalNumberOfBytes = CalculateTotalNumberOfBytes(listOfBytes);

            var currentOffset = 0;
            var bytes = new byte[totalNumberOfBytes];

            foreach (var byteArray in listOfBytes)
            {
                // Arrays are copied in list order; for example, arrays of 3 and 5 bytes end up at
                // offsets 0 and 3 in an 8-byte result.
                Buffer.BlockCopy(byteArray, 0, bytes, currentOffset, byteArray.Length);
                currentOffset += byteArray.Length;
            }

            return bytes;
        }
    }
}
