using System.Collections.Generic;
using MvvmCross.Platform;

namespace QuasaDex.Resources.Core
{
    /// <summary>
    /// The app's localised strings, looked up by key in the INMStringResourceService that the
    /// platform part of the Resources plugin registers.
    /// </summary>
    public static class NMResources
    {
        /// <summary>
        /// The string with the key. A missing key throws, as a missing resource does on Android.
        /// </summary>
        /// <exception cref="KeyNotFoundException">The app has no string with that key.</exception>
        public static string GetString(string key)
        {
            return Mvx.Resolve<INMStringResourceService>().GetString(key)
                ?? throw new KeyNotFoundException("No string resource has the key '" + key + "'.");
        }
    }

    /// <summary>
    /// The platform's string resources.
    /// </summary>
    public interface INMStringResourceService
    {
        /// <summary>
        /// The string with the key in the current language, or null when there is none.
        /// </summary>
        string GetString(string key);
    }
}
