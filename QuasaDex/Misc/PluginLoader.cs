using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace QuasaDex.Misc
{
    /// <summary>
    /// MvvmCross plugin entry point of QuasaDex.Misc; loading it loads the plugin's platform
    /// adaptation, which registers the platform's INMDeviceInfoService, INMUrlHelperService,
    /// INMVersionService and INMPermissionService.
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
