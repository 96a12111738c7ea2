/*
 * Picks a text encoding for two different encoding enums. USASCII maps to the subclass's ASCII
 * encoding and every other value maps to its UTF-8 encoding. Subclasses supply the concrete
 * encodings, and the useExceptionFallback flag is passed through to them unchanged.
 */
using System.Text;
using EvroDex.Core;
using QuasaDex.Iodd;

namespace EvroDex.Core
{
    public abstract class AbstractEncodingService : IEncodingService
    {
        #region IEncodingService Members

        public abstract Encoding GetUTF8Encoding(bool useExceptionFallback);

        public abstract Encoding GetASCIIEncoding(bool useExceptionFallback);

        /// <summary>
        /// Any value other than USASCII, including unknown ones, falls back to UTF-8.
        /// </summary>
        public Encoding GetEncoding(CharacterEncodingT encoding, bool useExceptionFallback = false)
        {
            if (encoding == CharacterEncodingT.USASCII)
            {
                return GetASCIIEncoding(useExceptionFallback);
            }
            else
            {
                return GetUTF8Encoding(useExceptionFallback);
            }
        }

        /// <summary>
        /// This uses the same rule as the CharacterEncodingT overload: only USASCII selects ASCII,
        /// and any other BcpString encoding value gets UTF-8.
        /// </summary>
        public Encoding GetEncoding(BcpString.BcpStringEncoding encoding, bool useExceptionFallback = false)
        {
            if (encoding == BcpString.BcpStringEncoding.USASCII)
            {
                return GetASCIIEncoding(useExceptionFallback);
            }
            else
            {
                return GetUTF8Encoding(useExceptionFallback);
            }
        }

        #endregion
    }
}
