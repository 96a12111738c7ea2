using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace QuasaDex.Resources
{
    /// <summary>
    /// MvvmCross plugin entry point of QuasaDex.Resources; loading it loads the plugin's platform
    /// adaptation, which registers the platform's INMLocaleService, INMStringResourceService.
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
