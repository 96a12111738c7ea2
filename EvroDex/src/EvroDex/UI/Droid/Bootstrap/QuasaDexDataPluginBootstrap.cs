using MvvmCross.Platform.Plugins;

namespace EvroDex.UI.Droid.Bootstrap
{
    /// <summary>
    /// Registers the QuasaDex Data plugin with MvvmCross at startup.
    /// </summary>
    public class QuasaDexDataPluginBootstrap : MvxPluginBootstrapAction<QuasaDex.Data.PluginLoader>
    {
    }
}
