using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.Bluetooth.Core;

namespace QuasaDex.Bluetooth.Droid
{
    /// <summary>
    /// Android part of the Bluetooth plugin: the Bluetooth LE radio on Android's API.
    /// </summary>
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.LazyConstructAndRegisterSingleton<IBluetoothImplementation, BluetoothImplementation>();
        }
    }
}
