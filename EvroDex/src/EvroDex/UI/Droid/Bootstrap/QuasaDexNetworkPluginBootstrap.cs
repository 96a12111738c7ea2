using MvvmCross.Platform.Plugins;

namespace EvroDex.UI.Droid.Bootstrap
{
    /// <summary>
    /// Registers the QuasaDex Network plugin with MvvmCross at startup.
    /// </summary>
    public class QuasaDexNetworkPluginBootstrap : MvxPluginBootstrapAction<QuasaDex.Network.PluginLoader>
    {
    }
}
