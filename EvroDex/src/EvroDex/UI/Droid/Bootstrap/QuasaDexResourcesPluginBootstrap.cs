using MvvmCross.Platform.Plugins;

namespace EvroDex.UI.Droid.Bootstrap
{
    /// <summary>
    /// Registers the QuasaDex Resources plugin with MvvmCross at startup.
    /// </summary>
    public class QuasaDexResourcesPluginBootstrap : MvxPluginBootstrapAction<QuasaDex.Resources.PluginLoader>
    {
    }
}
