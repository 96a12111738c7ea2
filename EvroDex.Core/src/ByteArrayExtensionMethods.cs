using System.Collections.Generic;

namespace EvroDex.Core
{
    /// <summary>
    /// A class that defines extension methods for byte arrays.
    /// </summary>
    public static class ByteArrayExtensionMethods
    {
        //
        // PUBLIC
        //

        /// <summary>
        /// Method to convert a byte array into a BCP signed integer - the number of bytes decides which type of integer results.
        /// </summary>
        /// <returns>The bcp integer.</returns>
        public static IBcpSimpleDatatype ToBcpInteger(this byte[] bytes)
        {
            // Lengths 1, 2 and 4 map to the 8-, 16- and 32-bit types; every other length,
            // including 0, 3 and 8, falls through to the 64-bit type.
            if (bytes.Length == 1)
            {
                return (BcpInteger8)bytes;
            }
            else if (bytes.Length == 2)
            {
                return (BcpInteger16)bytes;
            }
            else if (bytes.Length == 4)
            {
                return (BcpInteger32)bytes;
            }
            // Any length not matched above ends up here, so a 3-byte input is handed to the 64-bit
            // conversion as well.
            return (BcpInteger64)bytes;
        }

        /// <summary>
        /// Method to convert a byte array into a BCP unsigned integer - the number of bytes decides which type of integer results.
        /// </summary>
        /// <returns>The bcp integer.</returns>
        public static IBcpSimpleDatatype ToBcpUInteger(this byte[] bytes)
        {
            // Same length rule as ToBcpInteger, using the unsigned types: 1, 2 and 4 bytes pick 8,
            // 16 and 32 bits, and everything else picks 64 bits.
            if (bytes.Length == 1)
            {
                return (BcpUInteger8)bytes;
            }
            else if (bytes.Length == 2)
            {
                return (BcpUInteger16)bytes;
            }
            else if (bytes.Length == 4)
            {
                return (BcpUInteger32)bytes;
            }
            return (BcpUInteger64)bytes;
        }

        /// <summary>
        /// Method to convert a byte array into a list of hex strings - each byte is transformed into a single hex string.
        /// </summary>
        /// <returns>A list of hex strings.</returns>
        /// <param name="bytes">Bytes.</param>
        public static IList<string> ToSingleByteHexStringList(this byte[] bytes)
        {
            // A null array yields an empty list rather than an exception, so callers can pass
            // unread buffers straight through.
            if (bytes == null)
            {
                return new List<string>();
            }

            List<string> stringList = new List<string>(bytes.Length);
            for (int i = 0; i < bytes.Length; i++)
            {
                // X2 pads each byte to two upper-case digits, so 0x0A becomes "0A" and 255 becomes
                // "FF".
                stringList.Add(string.Format("{0:X2}", bytes[i]));
            }
            return stringList;
        }
    }
}
