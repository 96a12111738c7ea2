using MvvmCross.Platform.Plugins;

namespace QuasaDex.Network
{
    /// <summary>
    /// MvvmCross plugin entry point of QuasaDex.Network. The app calls no network service, so
    /// there is no platform adaptation to load.
    /// </summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
        }
    }
}
