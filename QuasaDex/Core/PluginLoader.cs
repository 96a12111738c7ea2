using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace QuasaDex.Core
{
    /// <summary>
    /// MvvmCross plugin entry point of QuasaDex.Core; loading it loads the plugin's platform
    /// adaptation, which registers the platform's services.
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
