using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace QuasaDex.Data
{
    /// <summary>
    /// MvvmCross plugin entry point of QuasaDex.Data; loading it loads the plugin's platform
    /// adaptation, which registers the platform's INMUserPreferencesService.
    /// </summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
            Mvx.Resolve<IMvxPluginManager>().EnsurePlatformAdaptionLoaded<PluginLoader>();
        }
    }
}
