using MvvmCross.Platform.Plugins;

namespace EvroDex.UI.Droid.Bootstrap
{
    /// <summary>
    /// Registers the QuasaDex Misc plugin with MvvmCross at startup.
    /// </summary>
    public class QuasaDexMiscPluginBootstrap : MvxPluginBootstrapAction<QuasaDex.Misc.PluginLoader>
    {
    }
}
