/*
 * Opens a stream for a named file and extension, optionally per language code; the stream may be
 * null.
 */
using System.IO;
using QuasaDex.Resources.Core;

namespace QuasaDex.Iodd.Csdd
{
    public interface INMCsddFileStreamService
    {
        [AllowNull]
        Stream GetStreamForCsddFile(string fileName, string fileExtension, [AllowNull] string languageCode = null);
    }
}
