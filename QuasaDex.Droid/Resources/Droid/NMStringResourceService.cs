using Android.App;
using QuasaDex.Resources.Core;

namespace QuasaDex.Resources.Droid
{
    /// <summary>
    /// Reads the app's string resources (values/strings.xml and its translations) by name.
    /// </summary>
    public class NMStringResourceService : INMStringResourceService
    {
        public string GetString(string key)
        {
            var context = Application.Context;
            int id = context.Resources.GetIdentifier(key, "string", context.PackageName);

            // Android answers 0 for a name that has no resource.
            return id == 0 ? null : context.Resources.GetString(id);
        }
    }
}
