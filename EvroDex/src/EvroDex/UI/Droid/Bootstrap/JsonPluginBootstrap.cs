/*
 * Empty subclass whose MvvmCross base type loads the Json plugin through its PluginLoader.
 */
using MvvmCross.Plugins.Json;
using MvvmCross.Platform.Plugins;

namespace EvroDex.UI.Droid.Bootstrap
{
    public class JsonPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
