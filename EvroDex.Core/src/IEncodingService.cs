/*
 * Resolves a .NET text encoding from either of two encoding enums, optionally requesting an
 * exception fallback.
 */
namespace EvroDex.Core
{
    public interface IEncodingService
    {
        System.Text.Encoding GetEncoding(QuasaDex.Iodd.CharacterEncodingT encoding, bool useExceptionFallback = false);
        System.Text.Encoding GetEncoding(BcpString.BcpStringEncoding encoding, bool useExceptionFallback = false);
    }
}
