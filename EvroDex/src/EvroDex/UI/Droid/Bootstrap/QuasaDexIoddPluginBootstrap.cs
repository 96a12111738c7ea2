/*
 * Loads the Iodd plugin through its loader and pairs it with the Android plugin implementation.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace EvroDex.UI.Droid.Bootstrap
{
    public class QuasaDexIoddPluginBootstrap : MvxLoaderPluginBootstrapAction<QuasaDex.Iodd.PluginLoader, QuasaDex.Iodd.Droid.Plugin>
    {
    }
}
