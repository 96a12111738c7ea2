using System;
using System.IO;
using Android.App;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Droid
{
    /// <summary>
    /// Opens the CSDD files shipped in the app's assets. A language code asks for the file's
    /// translation, "name-&lt;languageCode&gt;.extension", beside it.
    /// </summary>
    public class NMCsddFileStreamService : INMCsddFileStreamService
    {
        /// <summary>
        /// Null when the asset does not exist, which is the usual answer for a language that has
        /// no translation.
        /// </summary>
        public Stream GetStreamForCsddFile(string fileName, string fileExtension, string languageCode = null)
        {
            string assetPath = fileName + (languageCode == null ? "" : "-" + languageCode) + "." + fileExtension;

            try
            {
                return Application.Context.Assets.Open(assetPath);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
