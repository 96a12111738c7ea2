using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.Data.Core.UserPreferences;

namespace QuasaDex.Data.Droid
{
    /// <summary>
    /// Android part of the Data plugin.
    /// </summary>
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.LazyConstructAndRegisterSingleton<INMUserPreferencesService, NMUserPreferencesService>();
        }
    }
}
