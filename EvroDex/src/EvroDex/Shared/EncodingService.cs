using System.Text;
using EvroDex.Core;

namespace EvroDex.Shared
{
    /// <summary>
    /// The .NET encodings; with the exception fallback a character the encoding cannot hold throws.
    /// </summary>
    public class EncodingService : AbstractEncodingService
    {
        public override Encoding GetUTF8Encoding(bool useExceptionFallback)
        {
            return new UTF8Encoding(false, useExceptionFallback);
        }

        public override Encoding GetASCIIEncoding(bool useExceptionFallback)
        {
            return useExceptionFallback
                ? Encoding.GetEncoding("us-ascii", EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback)
                : Encoding.ASCII;
        }
    }
}
