/*
 * A singleton MvvmCross plugin loader whose EnsureLoaded asks the plugin manager to load this
 * plugin's platform adaptation.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.Iodd;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Iodd.Core;

namespace QuasaDex.Iodd
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
            Mvx.Resolve<IMvxPluginManager>().EnsurePlatformAdaptionLoaded<PluginLoader>();
        }
    }
}
