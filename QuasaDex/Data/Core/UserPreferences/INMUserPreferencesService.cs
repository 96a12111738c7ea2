using System.Collections.Generic;

namespace QuasaDex.Data.Core.UserPreferences
{
    /// <summary>
    /// Values kept by key across app starts.
    /// </summary>
    public interface INMUserPreferencesService
    {
        /// <summary>
        /// The stored value, or defaultValue when none is stored under the key.
        /// </summary>
        bool GetBool(string key, bool defaultValue);

        void PutBool(string key, bool value);

        /// <summary>
        /// The stored list in its stored order, or defaultValue when none is stored under the key.
        /// </summary>
        IList<string> GetList(string key, List<string> defaultValue);

        void PutList(string key, IList<string> value);
    }
}
