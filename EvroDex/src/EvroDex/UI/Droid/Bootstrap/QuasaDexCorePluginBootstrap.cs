using MvvmCross.Platform.Plugins;

namespace EvroDex.UI.Droid.Bootstrap
{
    /// <summary>
    /// Registers the QuasaDex Core plugin with MvvmCross at startup.
    /// </summary>
    public class QuasaDexCorePluginBootstrap : MvxPluginBootstrapAction<QuasaDex.Core.PluginLoader>
    {
    }
}
