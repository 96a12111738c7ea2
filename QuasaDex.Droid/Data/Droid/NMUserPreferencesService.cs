using System.Collections.Generic;
using Android.App;
using Android.Content;
using Newtonsoft.Json;
using QuasaDex.Data.Core.UserPreferences;

namespace QuasaDex.Data.Droid
{
    /// <summary>
    /// User preferences kept in the app's shared preferences. Android keeps string sets without
    /// their order, so a list is stored as one JSON array string.
    /// </summary>
    public class NMUserPreferencesService : INMUserPreferencesService
    {
        private const string PreferencesName = "QuasaDex.Data.UserPreferences";

        public bool GetBool(string key, bool defaultValue)
        {
            return Preferences.GetBoolean(key, defaultValue);
        }

        public void PutBool(string key, bool value)
        {
            Preferences.Edit().PutBoolean(key, value).Apply();
        }

        public IList<string> GetList(string key, List<string> defaultValue)
        {
            string json = Preferences.GetString(key, null);
            return json == null ? defaultValue : JsonConvert.DeserializeObject<List<string>>(json);
        }

        public void PutList(string key, IList<string> value)
        {
            Preferences.Edit().PutString(key, JsonConvert.SerializeObject(value)).Apply();
        }

        private static ISharedPreferences Preferences => Application.Context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
    }
}
