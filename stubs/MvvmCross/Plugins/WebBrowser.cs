// Stands in for MvvmCross 5's WebBrowser plugin loader (MvvmCross.Plugins.WebBrowser). The app calls no web browser
// task (it opens URLs through its own URL helper), so loading it registers nothing.
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.WebBrowser
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
        }
    }
}
