using MvvmCross.Platform.Plugins;

namespace EvroDex.UI.Droid.Bootstrap
{
    /// <summary>
    /// Registers the QuasaDex Bluetooth plugin with MvvmCross at startup.
    /// </summary>
    public class QuasaDexBluetoothPluginBootstrap : MvxPluginBootstrapAction<QuasaDex.Bluetooth.PluginLoader>
    {
    }
}
