using MvvmCross.Platform.Plugins;

namespace QuasaDex.Bluetooth.Droid
{
    /// <summary>
    /// Android part of the Bluetooth plugin. It registers nothing yet: the IBluetoothImplementation
    /// on Android's Bluetooth LE API is written with the device sessions, in a later step.
    /// </summary>
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
        }
    }
}
